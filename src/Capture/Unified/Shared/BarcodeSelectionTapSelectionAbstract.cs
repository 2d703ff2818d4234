/*
 * Declares what a tap selection implementation provides: its two behaviors.
 */
namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared
{
    internal abstract class BarcodeSelectionTapSelectionAbstract
    {
        public abstract BarcodeSelectionFreezeBehavior FreezeBehavior { get; set; }

        public abstract BarcodeSelectionTapBehavior TapBehavior { get; set; }
    }
}
