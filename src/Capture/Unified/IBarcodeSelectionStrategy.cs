/*
 * Marks the strategies that BarcodeSelectionAimerSelection.SelectionStrategy takes: manual and
 * automatic selection.
 */
namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// A strategy by which the aimer selection selects barcodes.
    /// </summary>
    public interface IBarcodeSelectionStrategy
    {
    }
}
