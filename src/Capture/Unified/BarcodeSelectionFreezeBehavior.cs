/*
 * When the tap selection freezes the camera; converted by cast to the native enum.
 */
namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// The behavior to use for freezing the viewfinder.
    /// </summary>
    public enum BarcodeSelectionFreezeBehavior
    {
        /// <summary>
        /// Freeze on manual selection only.
        /// </summary>
        Manual,

        /// <summary>
        /// Freeze on manual and automatic selection.
        /// </summary>
        ManualAndAutomatic
    }
}
