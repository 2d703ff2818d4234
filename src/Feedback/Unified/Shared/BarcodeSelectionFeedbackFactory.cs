/*
 * Decides whether BarcodeSelectionFeedback is supported and builds its implementation over the
 * native default feedback, registering the unified and native feedback both ways so that the mode
 * can translate its Feedback either way.
 */
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Implementation;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Shared
{
    internal class BarcodeSelectionFeedbackFactory
    {
        public virtual bool IsSupported => true;

        public virtual BarcodeSelectionFeedbackAbstract? Create(BarcodeSelectionFeedback owner)
        {
            var implementation = new BarcodeSelectionFeedbackImplementation();
            DependencyRegistry<BarcodeSelectionFeedback>.Add(implementation.PlatformImpl, owner);
            DependencyRegistry<PlatformImplementation.Feedback.BarcodeSelectionFeedback>.Add(owner, implementation.PlatformImpl);
            return implementation;
        }
    }
}
