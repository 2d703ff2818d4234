/*
 * Connects the unified mode to a native mode created in the constructor over the native settings
 * registered for the unified settings, and registers the pair both ways. It listens to the native
 * mode and turns each native update into calls on the unified listeners and into the
 * SelectionUpdated and SessionUpdated events, with a unified session over the native one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Common.Geometry.Unified;
using Evsanix.DataCapture.Core.Data.Unified;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    /// <summary>
    /// Implementing the native listener lets the native mode call this object back, and it passes
    /// each callback on to the unified side.
    /// </summary>
    internal class BarcodeSelectionImplementation : BarcodeSelectionAbstract, PlatformImplementation.Capture.IBarcodeSelectionListener
    {
        /// <summary>
        /// The same listener may be added twice, and then it is called twice; RemoveListener
        /// removes one occurrence per call.
        /// </summary>
        private readonly List<IBarcodeSelectionListener> listeners = new();

        public PlatformImplementation.Capture.BarcodeSelection PlatformImpl { get; private set; }

        /// <summary>
        /// The settings must already have a registered native counterpart, which their
        /// implementation's constructor adds. The mode pair is registered before AddListener(this),
        /// so any callback can map the native mode back to this wrapper.
        /// </summary>
        public BarcodeSelectionImplementation(DataCaptureContext? context, BarcodeSelectionSettings settings, BarcodeSelection barcodeSelection)
        {
            PlatformImpl = PlatformImplementation.Capture.BarcodeSelection.Create(context,
                DependencyRegistry<PlatformImplementation.Capture.BarcodeSelectionSettings>.Get(settings));
            DependencyRegistry<BarcodeSelection>.Add(PlatformImpl, barcodeSelection);
            DependencyRegistry<PlatformImplementation.Capture.BarcodeSelection>.Add(barcodeSelection, PlatformImpl);
            PlatformImpl.AddListener(this);
            // Each read of DefaultFeedback builds a new feedback, and its factory registers the
            // native pair that the Feedback getter relies on.
            Feedback = BarcodeSelectionFeedback.DefaultFeedback;
        }

        public override bool Enabled
        {
            get => PlatformImpl.Enabled;
            set => PlatformImpl.Enabled = value;
        }

        /// <inheritdoc cref="BarcodeSelectionAbstract.Feedback"/>
        public override BarcodeSelectionFeedback Feedback
        {
            // The unified feedback's factory registered it with its native feedback both ways.
            get => DependencyRegistry<BarcodeSelectionFeedback>.Get(PlatformImpl.Feedback);
            // The value must be a feedback that the feedback factory registered; any other
            // instance has no native counterpart.
            set => PlatformImpl.Feedback = DependencyRegistry<PlatformImplementation.Feedback.BarcodeSelectionFeedback>.Get(value);
        }

        public override DataCaptureContext? Context => PlatformImpl.Context;

        public override PointWithUnit? PointOfInterest
        {
            get => PlatformImpl.PointOfInterest;
            set => PlatformImpl.PointOfInterest = value;
        }

        public override Task ApplySettingsAsync(BarcodeSelectionSettings settings)
        {
            return PlatformImpl.ApplySettingsAsync(DependencyRegistry<PlatformImplementation.Capture.BarcodeSelectionSettings>.Get(settings));
        }

        public override void AddListener(IBarcodeSelectionListener listener) => listeners.Add(listener);

        public override void RemoveListener(IBarcodeSelectionListener listener) => listeners.Remove(listener);

        public override void Reset() => PlatformImpl.Reset();

        public override void UnfreezeCamera() => PlatformImpl.UnfreezeCamera();

        public override event EventHandler<BarcodeSelectionEventArgs>? SessionUpdated;

        public override event EventHandler<BarcodeSelectionEventArgs>? SelectionUpdated;

        public void OnSelectionUpdated(PlatformImplementation.Capture.BarcodeSelection barcodeSelection,
            PlatformImplementation.Capture.BarcodeSelectionSession session, IFrameData frameData)
        {
            var args = CreateEventArgs(barcodeSelection, session, frameData);
            // ToList takes a copy, so a listener that adds or removes listeners during the
            // callback doesn't break the loop. Listeners run before the event.
            listeners.ToList().ForEach(l => l.OnSelectionUpdated(args.BarcodeSelection, args.Session, frameData));
            // The event's sender is the unified wrapper, not the native mode.
            SelectionUpdated?.Invoke(args.BarcodeSelection, args);
        }

        public void OnSessionUpdated(PlatformImplementation.Capture.BarcodeSelection barcodeSelection,
            PlatformImplementation.Capture.BarcodeSelectionSession session, IFrameData frameData)
        {
            var args = CreateEventArgs(barcodeSelection, session, frameData);
            listeners.ToList().ForEach(l => l.OnSessionUpdated(args.BarcodeSelection, args.Session, frameData));
            SessionUpdated?.Invoke(args.BarcodeSelection, args);
        }

        /// <summary>
        /// Each callback gets a new session wrapper over the native session, so the two calls for
        /// one frame share no wrapper state.
        /// </summary>
        private static BarcodeSelectionEventArgs CreateEventArgs(PlatformImplementation.Capture.BarcodeSelection barcodeSelection,
            PlatformImplementation.Capture.BarcodeSelectionSession session, IFrameData frameData)
        {
            // The native mode is mapped to the wrapper that the constructor registered for it.
            return new BarcodeSelectionEventArgs(DependencyRegistry<BarcodeSelection>.Get(barcodeSelection),
                new BarcodeSelectionSession(new BarcodeSelectionSessionImplementation(session)), frameData);
        }
    }
}
