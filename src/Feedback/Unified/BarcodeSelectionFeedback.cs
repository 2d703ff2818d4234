/*
 * Exposes the feedback that barcode selection emits, by forwarding Selection to an implementation
 * that a replaceable static factory builds over the native default feedback. DefaultFeedback
 * checks IsSupported and gives a new feedback each time it is read.
 */
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Feedback.Unified
{
    /// <summary>
    /// The feedback of barcode selection, emitted when barcodes are selected.
    /// </summary>
    public class BarcodeSelectionFeedback
    {
        internal static BarcodeSelectionFeedbackFactory Factory { get; set; } = new BarcodeSelectionFeedbackFactory();

        private readonly BarcodeSelectionFeedbackAbstract? implementation;

        /// <summary>
        /// A value indicating whether Barcode Selection Feedback is supported in the current
        /// framework version.
        /// </summary>
        public static bool IsSupported => Factory.IsSupported;

        internal BarcodeSelectionFeedback()
        {
            implementation = Factory.Create(this);
        }

        /// <summary>
        /// The default feedback of barcode selection.
        /// </summary>
        /// <exception cref="NotImplementedInFrameworkException">Thrown when this member is not
        /// implemented in the current framework.</exception>
        public static BarcodeSelectionFeedback DefaultFeedback
        {
            get
            {
                if (!IsSupported)
                {
                    throw ArgumentValidation.NotImplementedInReferenceAssembly();
                }

                return new BarcodeSelectionFeedback();
            }
        }

        /// <summary>
        /// The feedback emitted when a barcode is selected.
        /// </summary>
        public Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback Selection
        {
            get => Current.Selection;
            set => Current.Selection = value.RequireNotNull(nameof(Selection));
        }

        /// <summary>
        /// Returns the implementation or throws when none was created.
        /// </summary>
        internal BarcodeSelectionFeedbackAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();
    }
}
