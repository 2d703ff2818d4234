/*
 * Creates the native manual selection strategy and registers it with its unified wrapper in
 * DependencyRegistry in both directions, which lets the aimer selection translate the strategy
 * either way.
 */
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    /// <summary>
    /// Platform implementation of the manual selection strategy.
    /// </summary>
    internal class BarcodeSelectionManualSelectionStrategyImplementation : BarcodeSelectionManualSelectionStrategyAbstract
    {
        public PlatformImplementation.Capture.BarcodeSelectionManualSelectionStrategy PlatformImpl { get; private set; }

        public BarcodeSelectionManualSelectionStrategyImplementation(BarcodeSelectionManualSelectionStrategy barcodeSelectionManualSelectionStrategy)
        {
            PlatformImpl = new PlatformImplementation.Capture.BarcodeSelectionManualSelectionStrategy();
            DependencyRegistry<IBarcodeSelectionStrategy>.Add(PlatformImpl, barcodeSelectionManualSelectionStrategy);
            DependencyRegistry<PlatformImplementation.Capture.IBarcodeSelectionStrategy>.Add(barcodeSelectionManualSelectionStrategy, PlatformImpl);
        }
    }
}
