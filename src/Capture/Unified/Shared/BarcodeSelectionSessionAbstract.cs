/*
 * Declares what a session implementation provides to the BarcodeSelectionSession wrapper.
 */
using System.Collections.Generic;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared
{
    using Barcode = Evsanix.DataCapture.Barcode.Data.Unified.Barcode;

    /// <summary>
    /// A unified session forwards to an implementation of this contract, and all of its members are
    /// read-only apart from Reset.
    /// </summary>
    internal abstract class BarcodeSelectionSessionAbstract
    {
        public abstract IList<Barcode> NewlySelectedBarcodes { get; }

        public abstract IList<Barcode> NewlyUnselectedBarcodes { get; }

        public abstract IList<Barcode> SelectedBarcodes { get; }

        public abstract void Reset();

        public abstract int GetCount(Barcode barcode);

        /// <summary>
        /// FrameSequenceId is a long, while LastProcessedFrameId is an int.
        /// </summary>
        public abstract long FrameSequenceId { get; }

        public abstract int LastProcessedFrameId { get; }
    }
}
