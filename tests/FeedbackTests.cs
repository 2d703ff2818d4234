// The selection feedback and its emission (issue 6).
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified;
using Evsanix.DataCapture.Core.Additions;
using Feedback = Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback;
using NativeFeedback = Evsanix.DataCapture.Core.Common.Feedback.Feedback;

/// <summary>
/// Reaches the native feedback behind a unified Feedback through DependencyRegistry, so emissions
/// can be counted after frames pass through a mode.
/// </summary>
public class FeedbackTests
{
    [Fact]
    public void DefaultFeedbackHasSelectionFeedback()
    {
        Assert.IsType<Feedback>(BarcodeSelectionFeedback.DefaultFeedback.Selection);
    }

    [Fact]
    public void SelectionReadsBackWhatWasSet()
    {
        var feedback = BarcodeSelectionFeedback.DefaultFeedback;
        // Reading Selection twice must resolve to the same native feedback.
        Assert.Same(DependencyRegistry<NativeFeedback>.Get(feedback.Selection), DependencyRegistry<NativeFeedback>.Get(feedback.Selection));

        var selection = new Feedback();
        feedback.Selection = selection;
        Assert.Same(selection, feedback.Selection);
    }

    [Fact]
    public void ModeFeedbackReadsBackWhatWasSet()
    {
        var mode = new BarcodeSelectionTests().NewMode();
        Assert.NotNull(mode.Feedback.Selection);
        var feedback = BarcodeSelectionFeedback.DefaultFeedback;
        mode.Feedback = feedback;
        Assert.Same(feedback, mode.Feedback);
        // A null feedback is refused, with the property name as the parameter name.
        Assert.Equal("Feedback", Assert.Throws<ArgumentNullException>(() => mode.Feedback = null!).ParamName);
    }

    [Fact]
    public void NewSelectionEmitsSelectionFeedbackOnce()
    {
        var frames = new BarcodeSelectionTests();
        var mode = frames.NewMode();
        var selection = new Feedback();
        mode.Feedback.Selection = selection;
        var native = DependencyRegistry<NativeFeedback>.Get(selection);

        // Frame 1 selects nothing (0 emissions), and frame 2's tap selects Qr (1). Frame 3's tap
        // toggles Qr off under the default tap behaviour, so nothing new is selected and the count
        // stays 1.
        frames.Frame(1, null, BarcodeSelectionTests.Qr);
        Assert.Equal(0, native.EmissionCount);
        frames.Frame(2, BarcodeSelectionTests.Qr, BarcodeSelectionTests.Qr);
        Assert.Equal(1, native.EmissionCount);
        frames.Frame(3, BarcodeSelectionTests.Qr, BarcodeSelectionTests.Qr);
        Assert.Equal(1, native.EmissionCount);
    }
}
