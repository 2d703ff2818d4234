/*
 * Receives the two updates a BarcodeSelection reports for a processed frame, the same ones its
 * SelectionUpdated and SessionUpdated events carry.
 */
using Evsanix.DataCapture.Core.Data.Unified;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// Listener for barcode selection updates; see <see cref="BarcodeSelection.AddListener"/>.
    /// </summary>
    public interface IBarcodeSelectionListener
    {
        /// <summary>
        /// Called when a processed frame changed the selection.
        /// </summary>
        void OnSelectionUpdated(BarcodeSelection barcodeSelection, BarcodeSelectionSession session, IFrameData frameData);

        /// <summary>
        /// Called for every processed frame.
        /// </summary>
        void OnSessionUpdated(BarcodeSelection barcodeSelection, BarcodeSelectionSession session, IFrameData frameData);
    }
}
