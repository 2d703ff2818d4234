/*
 * Connects the unified aimer selection to a native one created in the constructor, and registers
 * the pair both ways in DependencyRegistry so either side can be found from the other.
 * SelectionStrategy stores nothing itself: it translates between unified and native strategies
 * through the registry on every get and set.
 */
using Evsanix.DataCapture.Barcode.Selection.Capture;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    internal class BarcodeSelectionAimerSelectionImplementation : BarcodeSelectionAimerSelectionAbstract
    {
        public PlatformImplementation.Capture.BarcodeSelectionAimerSelection PlatformImpl { get; private set; }

        public BarcodeSelectionAimerSelectionImplementation(BarcodeSelectionAimerSelection barcodeSelectionAimerSelection)
        {
            PlatformImpl = PlatformImplementation.Capture.BarcodeSelectionAimerSelection.Create();
            DependencyRegistry<IBarcodeSelectionType>.Add(PlatformImpl, barcodeSelectionAimerSelection);
            DependencyRegistry<PlatformImplementation.Capture.IBarcodeSelectionType>.Add(barcodeSelectionAimerSelection, PlatformImpl);
        }

        /// <inheritdoc cref="BarcodeSelectionAimerSelectionAbstract.SelectionStrategy"/>
        public override IBarcodeSelectionStrategy SelectionStrategy
        {
            get => DependencyRegistry<IBarcodeSelectionStrategy>.Get(PlatformImpl.SelectionStrategy);
            // The unified strategy must already be registered, as the automatic strategy
            // implementation does in its constructor.
            set => PlatformImpl.SelectionStrategy = DependencyRegistry<PlatformImplementation.Capture.IBarcodeSelectionStrategy>.Get(value);
        }

    }
}
