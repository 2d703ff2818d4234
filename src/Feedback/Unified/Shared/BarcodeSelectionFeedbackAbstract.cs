/*
 * Declares the one member each feedback implementation must provide: a readable and writable
 * unified Selection feedback.
 */
using Evsanix.DataCapture.Core.Common.Feedback.Unified;

namespace Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Shared
{
    internal abstract class BarcodeSelectionFeedbackAbstract
    {
        public abstract Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback Selection { get; set; }
    }

}
