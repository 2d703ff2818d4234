// The mode on frames that the context hands it, through the public API (issue 5).
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Common.Geometry.Unified;
using Evsanix.DataCapture.Core.Data.Unified;

/// <summary>
/// Each instance is a small harness with its own context and call log. NewMode puts a selection
/// mode on that context, and Frame pushes one frame through it. Other tests here and FeedbackTests
/// create extra instances to get a fresh harness.
/// </summary>
public class BarcodeSelectionTests
{
    /// <summary>
    /// NewMode enables only Ean13Upca and Qr, so Code39 stands for a barcode of a disabled
    /// symbology, which the mode should ignore.
    /// </summary>
    internal static readonly Barcode Ean = new("4006381333931", Symbology.Ean13Upca);
    internal static readonly Barcode Qr = new("item-42", Symbology.Qr);
    internal static readonly Barcode Code39 = new("PART-7", Symbology.Code39);

    internal readonly DataCaptureContext Context = new();
    /// <summary>
    /// Holds one entry per listener callback, tagged "selection" or "session". Frame clears it
    /// first, so it only holds the calls of the latest frame.
    /// </summary>
    internal readonly List<(string Update, BarcodeSelection Mode, BarcodeSelectionSession Session, IFrameData Frame)> Calls = new();

    /// <summary>
    /// Builds settings with two symbologies enabled, creates the mode on this harness's context and
    /// attaches one Listener. Each call adds another listener that writes into the same log.
    /// </summary>
    internal BarcodeSelection NewMode(IBarcodeSelectionType? selectionType = null)
    {
        var settings = BarcodeSelectionSettings.Create();
        settings.EnableSymbologies(new[] { Symbology.Ean13Upca, Symbology.Qr });
        // A null type keeps whatever Create installed, which SettingsTests checks is tap
        // selection.
        settings.SelectionType = selectionType ?? settings.SelectionType;
        var mode = BarcodeSelection.Create(Context, settings);
        mode.AddListener(new Listener(Calls));
        return mode;
    }

    /// <summary>
    /// Parameters are the frame id, the tapped barcode, then the barcodes in view. Frame(2, Qr, Qr)
    /// therefore means Qr is tapped and also in view; a tap only counts when the tapped barcode is
    /// in the in-view list too.
    /// </summary>
    internal FrameData Frame(int id, Barcode? tapped = null, params Barcode[] inView)
    {
        // The sequence id is 10 plus the frame id, so frame 4 gets 14, as
        // SessionReportsCountsIdsAndSelections expects.
        var frame = new FrameData(id, 10 + id, inView, tapped);
        Calls.Clear();
        Context.ProcessFrame(frame);
        return frame;
    }

    /// <summary>
    /// Last() throws InvalidOperationException when no callback was logged, so read this only after
    /// a frame the mode actually processed.
    /// </summary>
    private BarcodeSelectionSession LastSession => Calls.Last().Session;

    /// <summary>
    /// Captures the shared log through the primary constructor. Two Listener instances on one mode
    /// write to the same list, which ListenersGetUpdatesUntilRemoved relies on.
    /// </summary>
    private class Listener(List<(string, BarcodeSelection, BarcodeSelectionSession, IFrameData)> calls) : IBarcodeSelectionListener
    {
        public void OnSelectionUpdated(BarcodeSelection mode, BarcodeSelectionSession session, IFrameData frame) => calls.Add(("selection", mode, session, frame));

        public void OnSessionUpdated(BarcodeSelection mode, BarcodeSelectionSession session, IFrameData frame) => calls.Add(("session", mode, session, frame));
    }

    [Fact]
    public void CreateKeepsContextAndRequiresSettings()
    {
        var settings = BarcodeSelectionSettings.Create();
        Assert.Same(Context, BarcodeSelection.Create(Context, settings).Context);
        Assert.Null(BarcodeSelection.Create(settings).Context);
        // Both overloads must name the null argument "settings".
        Assert.Equal("settings", Assert.Throws<ArgumentNullException>(() => BarcodeSelection.Create(Context, null!)).ParamName);
        Assert.Equal("settings", Assert.Throws<ArgumentNullException>(() => BarcodeSelection.Create(null!)).ParamName);
    }

    /// <summary>
    /// Also checks that PointOfInterest round-trips both a value and null. While disabled, a frame
    /// with Qr tapped and in view must produce no listener call and no event.
    /// </summary>
    [Fact]
    public void DisabledModeProcessesNoFrame()
    {
        var mode = NewMode();
        var events = 0;
        mode.SessionUpdated += (_, _) => events++;
        Assert.True(mode.Enabled);
        mode.PointOfInterest = new PointWithUnit(0.5f, 0.25f);
        Assert.Equal(new PointWithUnit(0.5f, 0.25f), mode.PointOfInterest);
        mode.PointOfInterest = null;
        Assert.Null(mode.PointOfInterest);

        mode.Enabled = false;
        Assert.False(mode.Enabled);
        Frame(1, Qr, Qr);
        Assert.Empty(Calls);
        Assert.Equal(0, events);

        mode.Enabled = true;
        Frame(2, null, Qr);
        // A count of 1, not 2, shows the frame seen while disabled was not counted either.
        Assert.Equal(1, LastSession.GetCount(Qr));
    }

    [Fact]
    public async Task AppliedSettingsAreUsedForLaterFrames()
    {
        var mode = NewMode();
        Frame(1, null, Code39);
        // Code39 is not enabled by NewMode, so it is not counted.
        Assert.Equal(0, LastSession.GetCount(Code39));

        var settings = BarcodeSelectionSettings.Create();
        settings.EnableSymbology(Symbology.Code39, true);
        var aimer = BarcodeSelectionAimerSelection.Create();
        // The new settings enable only Code39 and use aimer selection with the automatic strategy,
        // so Code39 should be selected on the next frame without any tap.
        aimer.SelectionStrategy = new BarcodeSelectionAutoSelectionStrategy();
        settings.SelectionType = aimer;
        await mode.ApplySettingsAsync(settings);
        Frame(2, null, Code39);

        Assert.Equal(1, LastSession.GetCount(Code39));
        Assert.Equal(new[] { Code39 }, LastSession.SelectedBarcodes);
        // The task is discarded, so the null check has to throw on the call itself. An exception
        // stored only in the returned task would never reach Assert.Throws.
        Assert.Throws<ArgumentNullException>(() => { _ = mode.ApplySettingsAsync(null!); });
    }

    /// <summary>
    /// Swaps the static delegate for one that returns null and expects
    /// NotImplementedInFrameworkException. The finally block restores the delegate, and parallel
    /// runs are off for the assembly, so no other test sees the swap.
    /// </summary>
    [Fact]
    public void RecommendedCameraSettingsNeedTheDelegate()
    {
        Assert.NotNull(BarcodeSelection.RecommendedCameraSettings);
        var recommended = BarcodeSelectionAbstract.RecommendedCameraSettings;
        try
        {
            BarcodeSelectionAbstract.RecommendedCameraSettings = () => null;
            Assert.Throws<NotImplementedInFrameworkException>(() => BarcodeSelection.RecommendedCameraSettings);
        }
        finally
        {
            BarcodeSelectionAbstract.RecommendedCameraSettings = recommended;
        }
    }

    [Fact]
    public void ListenersGetUpdatesUntilRemoved()
    {
        var mode = NewMode();
        // NewMode already attached one listener; this second one logs into the same list, so every
        // update appears twice.
        var listener = new Listener(Calls);
        mode.AddListener(listener);
        var frame = Frame(1, null, Ean);
        // No tap means no new selection, so only session updates arrive.
        Assert.Equal(new[] { "session", "session" }, Calls.Select(c => c.Update));
        Assert.All(Calls, c => Assert.Same(mode, c.Mode));
        Assert.All(Calls, c => Assert.Same(frame, c.Frame));

        frame = Frame(2, Ean, Ean);
        // With a new selection, both selection callbacks come before both session callbacks.
        Assert.Equal(new[] { "selection", "selection", "session", "session" }, Calls.Select(c => c.Update));
        Assert.Equal(new[] { Ean }, Calls[0].Session.NewlySelectedBarcodes);

        mode.RemoveListener(listener);
        Frame(3, null, Ean);
        // Only the listener added by NewMode is left.
        Assert.Single(Calls);
        Assert.Throws<ArgumentNullException>(() => mode.AddListener(null!));
        Assert.Throws<ArgumentNullException>(() => mode.RemoveListener(null!));
    }

    [Fact]
    public void EventsCarryModeSessionAndFrame()
    {
        var mode = NewMode();
        var raised = new List<(string, object?, BarcodeSelectionEventArgs)>();
        EventHandler<BarcodeSelectionEventArgs> onSession = (sender, args) => raised.Add(("session", sender, args));
        EventHandler<BarcodeSelectionEventArgs> onSelection = (sender, args) => raised.Add(("selection", sender, args));
        mode.SessionUpdated += onSession;
        mode.SelectionUpdated += onSelection;

        Frame(1, null, Qr);
        var frame = Frame(2, Qr, Qr);
        // Frame 1 raises only SessionUpdated. Frame 2, with Qr tapped, raises SelectionUpdated
        // before SessionUpdated, so the middle entry is frame 2's selection event.
        Assert.Equal(new[] { "session", "selection", "session" }, raised.Select(r => r.Item1));
        var (_, sender, args) = raised[1];
        Assert.Same(mode, sender);
        Assert.Same(mode, args.BarcodeSelection);
        Assert.Same(frame, args.FrameData);
        Assert.Equal(new[] { Qr }, args.Session.NewlySelectedBarcodes);

        mode.SessionUpdated -= onSession;
        mode.SelectionUpdated -= onSelection;
        Frame(3, Ean, Ean);
        // After unsubscribing, frame 3 adds nothing, even though its tap on Ean would make a new
        // selection.
        Assert.Equal(3, raised.Count);
    }

    [Fact]
    public void SessionReportsCountsIdsAndSelections()
    {
        NewMode();
        // Trace with Ean13Upca and Qr enabled: Ean is in view in all four frames (count 4), Qr in
        // frames 1 and 4 (count 2), and Code39 is never counted. The tap on Code39 in frame 2
        // selects nothing because its symbology is off. The tap on Qr in frame 3 selects nothing
        // because Qr is not in view, so only frame 4 selects Qr.
        Frame(1, null, Ean, Qr, Code39);
        Frame(2, Code39, Ean, Code39);
        Assert.Empty(LastSession.SelectedBarcodes);
        Frame(3, Qr, Ean);
        Assert.Empty(LastSession.SelectedBarcodes);
        Frame(4, Qr, Ean, Qr);

        var session = LastSession;
        Assert.Equal(4, session.LastProcessedFrameId);
        Assert.Equal(14, session.FrameSequenceId);
        Assert.Equal(4, session.GetCount(Ean));
        // A separately built barcode with the same data and symbology must count as the same one.
        Assert.Equal(2, session.GetCount(new Barcode("item-42", Symbology.Qr)));
        Assert.Equal(0, session.GetCount(Code39));
        Assert.Equal(new[] { Qr }, session.NewlySelectedBarcodes);
        Assert.Equal(new[] { Qr }, session.SelectedBarcodes);
        Assert.Empty(session.NewlyUnselectedBarcodes);
    }

    [Fact]
    public void TapAndAimerSelectAsTheirBehaviorSays()
    {
        NewMode();
        // Default tap selection toggles: frame 1 selects Qr, and the second tap in frame 2 removes
        // it and reports it as newly unselected.
        Frame(1, Qr, Ean, Qr);
        Frame(2, Qr, Ean, Qr);
        Assert.Empty(LastSession.SelectedBarcodes);
        Assert.Empty(LastSession.NewlySelectedBarcodes);
        Assert.Equal(new[] { Qr }, LastSession.NewlyUnselectedBarcodes);

        var repeating = new BarcodeSelectionTests();
        // With RepeatSelection, tapping an already selected barcode keeps it selected and reports
        // it as newly selected again.
        repeating.NewMode(BarcodeSelectionTapSelection.Create(BarcodeSelectionFreezeBehavior.Manual, BarcodeSelectionTapBehavior.RepeatSelection));
        repeating.Frame(1, Qr, Qr);
        repeating.Frame(2, Qr, Qr);
        Assert.Equal(new[] { Qr }, repeating.LastSession.NewlySelectedBarcodes);
        Assert.Equal(new[] { Qr }, repeating.LastSession.SelectedBarcodes);

        var aiming = new BarcodeSelectionTests();
        // The aimer's default strategy is manual, so a barcode in view is not selected until a tap
        // confirms it. A second confirmation neither toggles it off nor reports it as unselected.
        aiming.NewMode(BarcodeSelectionAimerSelection.Create());
        aiming.Frame(1, null, Ean, Qr);
        Assert.Empty(aiming.LastSession.SelectedBarcodes);
        aiming.Frame(2, Qr, Ean, Qr);
        aiming.Frame(3, Qr, Ean, Qr);
        Assert.Equal(new[] { Qr }, aiming.LastSession.SelectedBarcodes);
        Assert.Empty(aiming.LastSession.NewlyUnselectedBarcodes);
    }

    [Fact]
    public async Task ResetAndUnfreezeCameraDeselect()
    {
        var mode = NewMode();
        Frame(1, Qr, Qr);
        // mode.Reset clears the selection, so Qr stays unselected in frame 2, where it is only in
        // view.
        mode.Reset();
        Frame(2, null, Qr);
        Assert.Empty(LastSession.SelectedBarcodes);

        Frame(3, Qr, Qr);
        // Resetting the session handed to the listener has the same effect as resetting the mode.
        LastSession.Reset();
        Frame(4, null, Qr);
        Assert.Empty(LastSession.SelectedBarcodes);

        Frame(5, Qr, Qr);
        var aimer = BarcodeSelectionAimerSelection.Create();
        aimer.SelectionStrategy = new BarcodeSelectionAutoSelectionStrategy();
        var settings = BarcodeSelectionSettings.Create();
        settings.EnableSymbologies(new[] { Symbology.Ean13Upca, Symbology.Qr });
        settings.SelectionType = aimer;
        await mode.ApplySettingsAsync(settings);
        // Qr stays selected from frame 5's tap. The automatic strategy then adds Ean, which first
        // enters view in frame 6, after it.
        Frame(6, null, Ean);
        Assert.Equal(new[] { Qr, Ean }, LastSession.SelectedBarcodes);
        // UnfreezeCamera drops only the automatically selected Ean. The empty frame 7 is there
        // just to produce a session update to read.
        mode.UnfreezeCamera();
        Frame(7);
        Assert.Equal(new[] { Qr }, LastSession.SelectedBarcodes);
    }
}
