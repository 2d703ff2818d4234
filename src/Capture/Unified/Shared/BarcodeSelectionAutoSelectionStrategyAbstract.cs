/*
 * Base of the automatic strategy's implementation; the strategy has no members of its own.
 */
namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared
{
    internal abstract class BarcodeSelectionAutoSelectionStrategyAbstract
    {
    }
}
