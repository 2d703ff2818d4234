/*
 * Forwards the unified session's members to the native session that the mode reports a frame with.
 */
using System.Collections.Generic;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    using Barcode = Evsanix.DataCapture.Barcode.Data.Unified.Barcode;

    /// <summary>
    /// It holds only the native session, so every member reads that session when it is called, not
    /// when the wrapper was made.
    /// </summary>
    internal class BarcodeSelectionSessionImplementation : BarcodeSelectionSessionAbstract
    {
        public PlatformImplementation.Capture.BarcodeSelectionSession PlatformImpl { get; private set; }

        public BarcodeSelectionSessionImplementation(PlatformImplementation.Capture.BarcodeSelectionSession nativeInstance)
        {
            PlatformImpl = nativeInstance;
        }

        /// <summary>
        /// The native lists are passed on as they are; this code makes no copy of them.
        /// </summary>
        public override IList<Barcode> NewlySelectedBarcodes => PlatformImpl.NewlySelectedBarcodes;

        public override IList<Barcode> NewlyUnselectedBarcodes => PlatformImpl.NewlyUnselectedBarcodes;

        public override IList<Barcode> SelectedBarcodes => PlatformImpl.SelectedBarcodes;

        /// <summary>
        /// Reset acts on the native session, so it affects what later reads of that session return.
        /// </summary>
        public override void Reset() => PlatformImpl.Reset();

        /// <summary>
        /// The count is for one code; with record equality, any Barcode with the same data and
        /// symbology finds the same count.
        /// </summary>
        public override int GetCount(Barcode barcode) => PlatformImpl.GetCount(barcode);

        public override long FrameSequenceId => PlatformImpl.FrameSequenceId;

        public override int LastProcessedFrameId => PlatformImpl.LastProcessedFrameId;
    }
}
