/*
 * Exposes barcode selection as a data capture mode by forwarding its instance members to an
 * implementation that a replaceable static factory builds in the constructor. Callers go through
 * the static Create overloads, which check IsSupported and then require non-null settings before
 * constructing. After that, properties, listeners, events, Reset and UnfreezeCamera all reach the
 * implementation through Current. When the factory yields no implementation, Current throws, so
 * instance members fail when used rather than at construction. Recommended camera settings come
 * from a static delegate on the abstract implementation instead of from the factory.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Common.Geometry.Unified;
using Evsanix.DataCapture.Core.Source.Unified;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// A <c>IDataCaptureMode</c> implementation that allows selecting
    /// barcodes matching the symbologies activated in
    /// <c>BarcodeSelectionSettings</c>.
    ///<para>Although it lives in its own module, it is a vital part of the overall
    /// <see cref="DataCaptureContext"/> that allows simple pausing and resuming
    /// of the recognition. Barcode selection needs a mode of a
    /// capture context to run.</para>
    /// <para>Once created, barcode selection can be disabled and enabled
    /// repeatedly via its <c>Enabled</c> property.If disabled, its mode will
    /// not process a single frame and will immediately return.</para>
    /// </summary> 
    public class BarcodeSelection : IDataCaptureMode
    {
        /// <summary>
        /// Internal and settable, so the factory that decides support and builds implementations
        /// can be swapped; IsSupported and the constructor both read it.
        /// </summary>
        internal static BarcodeSelectionFactory Factory { get; set; } = new BarcodeSelectionFactory();

        /// <summary>
        /// Null when the factory produced nothing; read only through Current, which turns null into
        /// an exception.
        /// </summary>
        private readonly BarcodeSelectionAbstract? implementation;

        internal BarcodeSelection
            (DataCaptureContext? context, BarcodeSelectionSettings settings)
        {
            // Passes this so the implementation is built with a reference to the public wrapper
            // that owns it; context may be null here.
            implementation = Factory.Create(context, settings, this);
        }

        /// <summary>
        /// A value indicating whether Barcode Selection is supported in the current
        /// framework version.
        /// </summary>
        public static bool IsSupported => Factory.IsSupported;

        /// <summary>
        /// Method allows to create a new Barcode Selection instance and add it to the
        /// <see cref="DataCaptureContext"/>.
        /// </summary>
        /// <param name="context">Context to which <see cref="BarcodeSelection"/> will be added.</param>
        /// <param name="settings">Barcode Selection settings.</param>
        /// <returns>Created <see cref="BarcodeSelection"/> instance.</returns>
        /// <exception cref="NotImplementedInFrameworkException">Thrown when this member is not
        /// implemented in the current framework.</exception>
        public static BarcodeSelection Create(DataCaptureContext? context, BarcodeSelectionSettings settings)
        {
            // Support is checked before settings, so an unsupported build throws the support
            // exception even when settings is null.
            if (!IsSupported)
            {
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            }

            return new BarcodeSelection(context, settings
                .RequireNotNull(nameof(settings)));
        }

        /// <summary>
        /// A method that creates instance of Barcode Selection mode given
        /// provided parameters.
        /// </summary>
        /// <param name="settings">Barcode Selection settings.</param>
        /// <returns>Created <see cref="BarcodeSelection"/> instance.</returns>
        /// <exception cref="NotImplementedInFrameworkException">Thrown when this member is not
        /// implemented in the current framework.</exception>
        public static BarcodeSelection Create(BarcodeSelectionSettings settings)
        {
            if (!IsSupported)
            {
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            }

            // Same as the two-argument overload with a null context, so the mode starts without a
            // context.
            return new BarcodeSelection(null, settings
                .RequireNotNull(nameof(settings)));
        }

        /// <summary>
        /// Whether the Barcode Selection is currently enabled or not. If set to
        /// <see langword="false"/>, the mode
        /// will not process any frames and return immediately. Enabled is a
        /// synchronous call.
        /// </summary>
        public bool Enabled
        {
            // No IsSupported check here; an unsupported build fails through Current instead.
            get => Current.Enabled;
            set => Current.Enabled = value;
        }

        /// <summary>
        /// The feedback that is emitted when barcodes are selected.
        /// </summary>
        /// <exception cref="NotImplementedInFrameworkException">Thrown when this member is not
        /// implemented in the current framework.</exception>
        public BarcodeSelectionFeedback Feedback
        {
            get => Current.Feedback;
            set
            {
                // Checked before the null check, as in Create; the property name Feedback, not
                // value, is reported for a null argument.
                if (!IsSupported)
                {
                    throw ArgumentValidation.NotImplementedInReferenceAssembly();
                }

                Current.Feedback = value
                    .RequireNotNull(nameof(Feedback));
            }
        }

        /// <summary>
        /// Gets the capture context in which the mode is used. It is <see langword="null"/>
        /// when the
        /// component is not added to a context.
        /// </summary>
        public DataCaptureContext? Context => Current.Context;

        /// <summary>
        /// The point of interest used by barcode selection.
        /// </summary>
        public PointWithUnit? PointOfInterest
        {
            // PointWithUnit is nullable, and null is passed straight to the implementation.
            get => Current.PointOfInterest;
            set => Current.PointOfInterest = value;
        }

        /// <summary>
        /// Asynchronous method to change the settings currently active for barcode
        /// selection.
        /// </summary>
        /// <param name="settings">New settings that will be applied.</param>
        public Task ApplySettingsAsync(BarcodeSelectionSettings settings)
        {
            // RequireNotNull runs before any task exists, so null settings throw from this call
            // itself rather than through the returned task.
            return Current.ApplySettingsAsync(settings.RequireNotNull(nameof(settings)));
        }

        /// <summary>
        /// A set of camera settings optimized for barcode selection that an
        /// application can use.
        /// </summary>
        /// <exception cref="NotImplementedInFrameworkException">Thrown when this member is not
        /// implemented in the current framework.</exception>
        public static CameraSettings RecommendedCameraSettings
        {
            get
            {
                // The delegate itself may be unset; an unset delegate and a null result both end
                // in the same exception.
                var recommendedCameraSettings = BarcodeSelectionAbstract.RecommendedCameraSettings?.Invoke();

                if (recommendedCameraSettings is null)
                {
                    throw ArgumentValidation.NotImplementedInReferenceAssembly();
                }

                return recommendedCameraSettings;
            }
        }

        /// <summary>
        /// Add a listener that will listen for updates that this mode has.
        /// </summary>
        /// <param name="listener">Listener that will be added.</param>
        public void AddListener(IBarcodeSelectionListener listener)
        {
            // Listeners are stored by the implementation; this wrapper keeps no list of its own.
            Current.AddListener(listener.RequireNotNull(nameof(listener)));
        }

        /// <summary>
        /// Removes the given listener from this mode as to not receive any
        /// further updates.
        /// </summary>
        /// <param name="listener">Listener that will be removed.</param>
        public void RemoveListener(IBarcodeSelectionListener listener)
        {
            Current.RemoveListener(listener.RequireNotNull(nameof(listener)));
        }

        /// <summary>
        /// Manually deselects all barcodes that are currently selected.
        /// </summary>
        public void Reset()
        {
            Current.Reset();
        }

        /// <summary>
        /// Makes the camera feed viable again by unfreezing and clearing all auto
        /// selected barcodes.
        /// </summary>
        public void UnfreezeCamera()
        {
            Current.UnfreezeCamera();
        }

        /// <summary>
        /// Handlers are attached to and detached from the implementation's event, so raising
        /// happens there and removal needs a delegate equal to the one added.
        /// </summary>
        public event EventHandler<BarcodeSelectionEventArgs> SessionUpdated
        {
            add
            {
                Current.SessionUpdated += value;
            }

            remove
            {
                Current.SessionUpdated -= value;
            }
        }

        /// <summary>
        /// Forwarded like SessionUpdated; the two events are separate, so a handler must subscribe
        /// to each one it needs.
        /// </summary>
        public event EventHandler<BarcodeSelectionEventArgs> SelectionUpdated
        {
            add
            {
                Current.SelectionUpdated += value;
            }

            remove
            {
                Current.SelectionUpdated -= value;
            }
        }

        /// <summary>
        /// Single gate for every instance member: returns the implementation, or throws the
        /// exception built by ArgumentValidation.NotImplementedInReferenceAssembly when the factory
        /// produced none.
        /// </summary>
        internal BarcodeSelectionAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();
    }
}
