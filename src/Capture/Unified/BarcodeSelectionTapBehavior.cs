/*
 * What a tap on an already selected barcode does; converted by cast to the native enum.
 */
namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// The behavior to use when the user taps on a barcode.
    /// </summary>
    public enum BarcodeSelectionTapBehavior
    {
        /// <summary>
        /// A tap on a selected barcode unselects it.
        /// </summary>
        ToggleSelection,

        /// <summary>
        /// A tap on a selected barcode selects it again.
        /// </summary>
        RepeatSelection
    }
}
