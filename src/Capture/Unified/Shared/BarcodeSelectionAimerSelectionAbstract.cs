/*
 * Declares what an aimer selection implementation provides: its selection strategy.
 */
namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared
{
    internal abstract class BarcodeSelectionAimerSelectionAbstract
    {
        public abstract IBarcodeSelectionStrategy SelectionStrategy { get; set; }
    }
}
