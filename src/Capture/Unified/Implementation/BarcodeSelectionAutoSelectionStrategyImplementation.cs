/*
 * Creates the native automatic selection strategy and registers it with its unified wrapper in
 * DependencyRegistry in both directions, which lets the aimer selection translate the strategy
 * either way.
 */
using Evsanix.DataCapture.Barcode.Selection.Capture;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    /// <summary>
    /// Platform implementation of the automatic selection strategy.
    /// </summary>
    internal class BarcodeSelectionAutoSelectionStrategyImplementation : BarcodeSelectionAutoSelectionStrategyAbstract
    {
        public PlatformImplementation.Capture.BarcodeSelectionAutoSelectionStrategy PlatformImpl { get; private set; }

        public BarcodeSelectionAutoSelectionStrategyImplementation(BarcodeSelectionAutoSelectionStrategy barcodeSelectionAutoSelectionStrategy)
        {
            PlatformImpl = new PlatformImplementation.Capture.BarcodeSelectionAutoSelectionStrategy();
            // The first pair lets a native strategy resolve to its unified wrapper; the second
            // lets an assigned unified strategy resolve to the native object.
            DependencyRegistry<IBarcodeSelectionStrategy>.Add(PlatformImpl, barcodeSelectionAutoSelectionStrategy);
            DependencyRegistry<PlatformImplementation.Capture.IBarcodeSelectionStrategy>.Add(barcodeSelectionAutoSelectionStrategy, PlatformImpl);
        }
    }
}
