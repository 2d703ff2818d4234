/*
 * Decides whether BarcodeSelectionManualSelectionStrategy is supported and builds its implementation; the wrapper holds it in a
 * settable static so that another factory can be swapped in.
 */
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared
{
    internal class BarcodeSelectionManualSelectionStrategyFactory
    {
        public virtual bool IsSupported => true;

        public virtual BarcodeSelectionManualSelectionStrategyAbstract? Create(BarcodeSelectionManualSelectionStrategy owner)
        {
            return new BarcodeSelectionManualSelectionStrategyImplementation(owner);
        }
    }
}
