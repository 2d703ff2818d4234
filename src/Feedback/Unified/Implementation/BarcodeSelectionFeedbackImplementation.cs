/*
 * Wraps a native barcode selection feedback and pairs it with its unified Feedback through
 * DependencyRegistry, so a feedback assigned to Selection is the one read back later rather than a
 * fresh wrapper.
 */
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Common.Feedback.Unified;
using Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared;

namespace Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Implementation
{
    internal class BarcodeSelectionFeedbackImplementation : BarcodeSelectionFeedbackAbstract
    {
        public PlatformImplementation.Feedback.BarcodeSelectionFeedback PlatformImpl { get; private set; }

        /// <summary>
        /// With no argument, wraps the platform's DefaultFeedback instance.
        /// </summary>
        public BarcodeSelectionFeedbackImplementation()
            : this(PlatformImplementation.Feedback.BarcodeSelectionFeedback.DefaultFeedback)
        {
        }

        public BarcodeSelectionFeedbackImplementation
            (PlatformImplementation.Feedback.BarcodeSelectionFeedback nativeInstance)
        {
            PlatformImpl = nativeInstance
                .RequireNotNull(nameof(nativeInstance));
        }

        public override Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback Selection
        {
            // Returns the unified wrapper registered for the current native selection feedback;
            // when none is registered, one is built from the native object with
            // FeedbackFactory.Create.
            get => DependencyRegistry<Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback>.TryGet(PlatformImpl.Selection, out Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback? result) ?
                result : FeedbackFactory.Create(PlatformImpl.Selection);
            set
            {
                // Resolves the Core.Common.Feedback.Feedback object registered for the unified
                // value, assigns it, then registers value against the object read back from
                // PlatformImpl.Selection, which is the same key the getter uses.
                var feedback = DependencyRegistry<Evsanix.DataCapture.Core.Common.Feedback.Feedback>.Get(value);
                PlatformImpl.Selection = feedback;
                DependencyRegistry<Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback>.Add(PlatformImpl.Selection, value);
            }
        }
    }
}
