/*
 * Gives event handlers a read view of the selection state for the last processed frame, plus Reset
 * and per-barcode counts, by forwarding each member to an implementation passed into the internal
 * constructor. Unlike the other wrappers it has no factory: sessions are created inside the
 * library from an existing implementation, and IsSupported is fixed at true.
 */
using System.Collections.Generic;
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    using Barcode = Evsanix.DataCapture.Barcode.Data.Unified.Barcode;

    /// <summary>
    /// Public but with an internal constructor, so callers obtain sessions from
    /// BarcodeSelectionEventArgs rather than creating them.
    /// </summary>
    public class BarcodeSelectionSession
    {
        internal BarcodeSelectionSession(BarcodeSelectionSessionAbstract implementation)
        {
            // The implementation must be non-null, and the field is readonly, so a session stays
            // bound to one implementation for its lifetime.
            this.implementation = implementation.RequireNotNull(nameof(implementation));
        }

        /// <summary>
        /// A value indicating whether Barcode Selection SDK is supported in the current framework
        /// </summary>
        public static bool IsSupported => true;

        /// <summary>
        /// All newly selected barcodes since last processed frame.
        /// If the <see cref="BarcodeSelection.Feedback"/> are defined, they were triggered
        /// with the new selection.
        /// </summary>
        public IList<Barcode> NewlySelectedBarcodes => Current.NewlySelectedBarcodes;

        /// <summary>
        /// All newly unselected barcodes since last processed frame.
        /// </summary>
        public IList<Barcode> NewlyUnselectedBarcodes => Current.NewlyUnselectedBarcodes;

        /// <summary>
        /// All of currently selected barcodes during scanning.
        /// </summary>
        public IList<Barcode> SelectedBarcodes => Current.SelectedBarcodes;

        /// <summary>
        /// Deselects all barcodes that are currently selected.
        /// This function can be used as a general way to reset the mode to its original state.
        /// </summary>
        public void Reset()
        {
            Current.Reset();
        }

        /// <summary>
        /// Returns how many times the given barcode was recognized in barcode selection.
        /// </summary>
        /// <param name="barcode">Barcode</param>
        public int GetCount(Barcode barcode)
        {
            // The barcode is passed through unchecked; how a null or unknown barcode is counted is
            // up to the implementation.
            return Current.GetCount(barcode);
        }

        /// <summary>
        /// Sequence id of the last processed frame.
        /// </summary>
        public long FrameSequenceId => Current.FrameSequenceId;

        /// <summary>
        /// Id the last processed frame.
        /// </summary>
        public int LastProcessedFrameId => Current.LastProcessedFrameId;

        /// <summary>
        /// Returns the implementation or throws if it is null.
        /// </summary>
        internal BarcodeSelectionSessionAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();
        private readonly BarcodeSelectionSessionAbstract implementation;
    }
}
