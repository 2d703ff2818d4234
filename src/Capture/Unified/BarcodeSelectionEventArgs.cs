/*
 * Carries the mode, session and frame data for one SessionUpdated or SelectionUpdated
 * notification; the three values are set once in the constructor and exposed through get-only
 * properties.
 */
using System;
using Evsanix.DataCapture.Core.Data.Unified;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// Event data sent by a <see cref="BarcodeSelection"/> when its session or
    /// selection is updated.
    /// </summary>
    public class BarcodeSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// The Barcode Selection that sent this event.
        /// </summary>
        public BarcodeSelection BarcodeSelection { get; }

        /// <summary>
        /// The Barcode Selection Session that was used to receive this event of the selection process.
        /// </summary>
        public BarcodeSelectionSession Session { get; }

        /// <summary>
        /// The data of the processed frame.
        /// </summary>
        public IFrameData FrameData { get; }

        public BarcodeSelectionEventArgs(BarcodeSelection barcodeSelection, BarcodeSelectionSession session,
            IFrameData frameData)
        {
            // Values are stored exactly as passed, so handlers receive the same objects the
            // raising code supplied.
            BarcodeSelection = barcodeSelection;
            Session = session;
            FrameData = frameData;
        }
    }
}
