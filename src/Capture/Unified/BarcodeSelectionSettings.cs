/*
 * Holds the configuration for barcode selection, namely symbologies, duplicate filter, single
 * barcode auto detection, selection type and named properties, by forwarding each instance member
 * to an implementation built by a replaceable static factory. Create checks IsSupported before
 * calling the internal constructor, which builds the implementation and then installs a default
 * tap selection through the SelectionType setter. If the factory yields no implementation, the
 * default is skipped and instance members throw through Current. BarcodeSelection.Create and
 * ApplySettingsAsync take this object.
 */
using System;
using System.Collections.Generic;
using Evsanix.DataCapture.Barcode.Capture.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// An object containing information about barcode capture mode.
    /// Use the settings object to customize what barcode mode should track.
    /// </summary>
    public class BarcodeSelectionSettings
    {
        /// <summary>
        /// Swappable factory; IsSupported reads it, and Create and the SelectionType setter depend
        /// on that answer.
        /// </summary>
        internal static BarcodeSelectionSettingsFactory Factory { get; set; } = new BarcodeSelectionSettingsFactory();

        /// <summary>
        /// The constructor is internal, so this is the public entry point and where support is
        /// checked before any implementation is built.
        /// </summary>
        public static BarcodeSelectionSettings Create()
        {
            if (!IsSupported)
            {
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            }

            return new BarcodeSelectionSettings();
        }

        /// <summary>
        /// A value indicating whether Barcode Selection is supported in the current
        /// framework version.
        /// </summary>
        public static bool IsSupported => Factory.IsSupported;

        #region DataCaptureContext

        /// <summary>
        /// Get symbology settings for provided symbology that'll be used when creating
        /// barcode selection.
        /// </summary>
        /// <param name="symbology">Symbology for which settings will be returned.</param>
        /// <returns>
        /// Symbology settings for provided <see cref="Symbology"/>.
        /// </returns>
        public SymbologySettings GetSymbologySettings(Symbology symbology)
        {
            // Passed through unchecked; which symbologies have settings is decided by the
            // implementation.
            return Current.GetSymbologySettings(symbology);
        }

        /// <summary>
        /// Sets duplicate filter for barcode Selection.
        /// </summary>
        public TimeSpan CodeDuplicateFilter
        {
            // The TimeSpan goes to the implementation as is; no range, such as a negative span, is
            // checked here.
            get => Current.CodeDuplicateFilter;
            set => Current.CodeDuplicateFilter = value;
        }

        /// <summary>
        /// List of enabled Symbologies.
        /// </summary>
        public ICollection<Symbology> EnabledSymbologies => Current.EnabledSymbologies;

        /// <summary>
        /// Enables all symbologies provided in the collection.
        /// </summary>
        /// <param name="symbologies">Symbologies that will be enabled.</param>
        public void EnableSymbologies(ICollection<Symbology> symbologies)
        {
            // The collection is handed over unchanged; only the property methods below check their
            // arguments in this class.
            Current.EnableSymbologies(symbologies);
        }

        /// <summary>
        /// Enables or disables the provided symbology.
        /// </summary>
        /// <param name="symbology">Symbology for which to enable/disable.</param>
        /// <param name="enabled">Whether symbology should be enabled/disabled.</param>
        public void EnableSymbology(Symbology symbology, bool enabled)
        {
            // Passing false disables the symbology, so this one method covers both directions.
            Current.EnableSymbology(symbology, enabled);
        }

        /// <summary>
        /// Shortcut property to manage the single barcode auto detection feature.
        /// </summary>
        public bool SingleBarcodeAutoDetection
        {
            get => Current.SingleBarcodeAutoDetection;
            set => Current.SingleBarcodeAutoDetection = value;
        }

        #endregion

        #region BarcodeSelectionSettings

        /// <summary>
        /// Configures how barcodes are selected when in the recticle.
        /// </summary>
        /// <exception cref="NotImplementedInFrameworkException">Thrown when this member is not
        /// implemented in the current framework.</exception>
        public IBarcodeSelectionType SelectionType
        {
            get => Current.SelectionType;
            set
            {
                // Support is checked before null, so an unsupported build throws the support
                // exception even for a null value.
                if (!IsSupported)
                {
                    throw ArgumentValidation.NotImplementedInReferenceAssembly();
                }

                Current.SelectionType = value
                    .RequireNotNull(nameof(SelectionType));
            }
        }

        /// <summary>
        /// Sets a property on the settings object.
        /// Only used to set properties that are not part of the core API.
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="value">Value of the property</param>
        public void SetProperty(string name, object value)
        {
            // Only the name is required; value is forwarded even when null.
            Current.SetProperty(name.RequireNotNull(nameof(name)), value);
        }

        /// <summary>
        /// Gets a property from the barcode selection settings instance.
        /// This functionality mostly supports getting values that are not part of the
        /// public API.
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <returns>Value of the property</returns>
        public object GetProperty(string name)
        {
            return Current.GetProperty(name.RequireNotNull(nameof(name)));
        }

        /// <summary>
        /// Gets a property from the barcode selection settings instance.
        /// See <see cref="GetProperty(string)"/>
        /// </summary>
        /// <typeparam name="T">Type of the property</typeparam>
        /// <param name="name">Name of the property</param>
        /// <returns>Value of the property</returns>
        public T GetProperty<T>(string name)
        {
            // Conversion to T happens in the implementation; this overload only validates the
            // name.
            return Current.GetProperty<T>(name.RequireNotNull(nameof(name)));
        }

        /// <summary>
        /// Tries to get the property from the settings object.
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="result">Output result of the property</param>
        /// <typeparam name="T">Type of the property, must be nullable type if expecting null value</typeparam>
        /// <returns>true if value is found, false if not</returns>
        public bool TryGetProperty<T>(string name, out T result)
        {
            // The out value comes straight from the implementation; per the doc, T must be
            // nullable when a stored null is expected.
            return Current.TryGetProperty(name.RequireNotNull(nameof(name)), out result);
        }
        #endregion

        /// <summary>
        /// Returns the implementation or throws when the factory produced none.
        /// </summary>
        internal BarcodeSelectionSettingsAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();
        private readonly BarcodeSelectionSettingsAbstract? implementation;

        internal BarcodeSelectionSettings()
        {
            implementation = Factory.Create(this);

            // Skipped when the factory returned null, so construction does not throw and later
            // members fail through Current instead.
            if (implementation is not null)
            {
                // Assigned after the implementation exists because the setter writes through
                // Current; BarcodeSelectionTapSelection.Create throws here if tap selection is
                // unsupported.
                SelectionType = BarcodeSelectionTapSelection.Create();
            }
        }
    }
}
