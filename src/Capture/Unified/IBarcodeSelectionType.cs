/*
 * Marks the selection types that BarcodeSelectionSettings.SelectionType takes: tap and aimer
 * selection.
 */
namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// A way in which barcodes are selected.
    /// </summary>
    public interface IBarcodeSelectionType
    {
    }
}
