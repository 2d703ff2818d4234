/*
 * Connects the unified tap selection to a native one created in the constructor and registers the
 * pair both ways, so the settings can translate the selection type either way. The behaviors are
 * converted between the unified and native enums by cast.
 */
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    internal class BarcodeSelectionTapSelectionImplementation : BarcodeSelectionTapSelectionAbstract
    {
        public PlatformImplementation.Capture.BarcodeSelectionTapSelection PlatformImpl { get; private set; }

        public BarcodeSelectionTapSelectionImplementation(BarcodeSelectionTapSelection barcodeSelectionTapSelection)
        {
            PlatformImpl = new PlatformImplementation.Capture.BarcodeSelectionTapSelection();
            DependencyRegistry<IBarcodeSelectionType>.Add(PlatformImpl, barcodeSelectionTapSelection);
            DependencyRegistry<PlatformImplementation.Capture.IBarcodeSelectionType>.Add(barcodeSelectionTapSelection, PlatformImpl);
        }

        public BarcodeSelectionTapSelectionImplementation(BarcodeSelectionFreezeBehavior freezeBehavior,
            BarcodeSelectionTapBehavior tapBehavior, BarcodeSelectionTapSelection barcodeSelectionTapSelection)
            : this(barcodeSelectionTapSelection)
        {
            FreezeBehavior = freezeBehavior;
            TapBehavior = tapBehavior;
        }

        public override BarcodeSelectionFreezeBehavior FreezeBehavior
        {
            get => (BarcodeSelectionFreezeBehavior)PlatformImpl.FreezeBehavior;
            set => PlatformImpl.FreezeBehavior = (PlatformImplementation.Capture.BarcodeSelectionFreezeBehavior)value;
        }

        public override BarcodeSelectionTapBehavior TapBehavior
        {
            get => (BarcodeSelectionTapBehavior)PlatformImpl.TapBehavior;
            set => PlatformImpl.TapBehavior = (PlatformImplementation.Capture.BarcodeSelectionTapBehavior)value;
        }
    }
}
