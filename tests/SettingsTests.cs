// Settings and selection types through the public wrappers (issue 4).
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified;
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Most tests round-trip values through the settings and selection-type wrappers; the last one
/// swaps each wrapper's static Factory. The assembly-level CollectionBehavior attribute turns off
/// xUnit's parallel test runs for the whole assembly. Both this swapping and the delegate swap in
/// BarcodeSelectionTests change static state that other tests read, so they need that.
/// </summary>
public class SettingsTests
{
    [Fact]
    public void CreateInstallsTapSelection()
    {
        // Settings start with tap selection unless SelectionType is set.
        Assert.IsType<BarcodeSelectionTapSelection>(BarcodeSelectionSettings.Create().SelectionType);
    }

    [Fact]
    public void SymbologiesAreEnabledAndDisabled()
    {
        var settings = BarcodeSelectionSettings.Create();
        settings.EnableSymbology(Symbology.Ean13Upca, true);
        settings.EnableSymbology(Symbology.Qr, true);
        // Disabling a symbology after enabling it leaves it out of EnabledSymbologies;
        // EnableSymbologies only ever switches symbologies on.
        settings.EnableSymbology(Symbology.Qr, false);
        settings.EnableSymbologies(new[] { Symbology.Code128, Symbology.Code39 });

        // Order() sorts the set so the check does not depend on how the settings enumerate it. The
        // expected array must therefore follow the sorted order of the Symbology values.
        Assert.Equal(new[] { Symbology.Ean13Upca, Symbology.Code128, Symbology.Code39 }, settings.EnabledSymbologies.Order());
        Assert.False(settings.GetSymbologySettings(Symbology.Qr).Enabled);
        // DataMatrix was never touched, yet its settings can be fetched and read as disabled.
        Assert.False(settings.GetSymbologySettings(Symbology.DataMatrix).Enabled);
        var code128 = settings.GetSymbologySettings(Symbology.Code128);
        Assert.Equal(Symbology.Code128, code128.Symbology);
        Assert.True(code128.Enabled);
    }

    [Fact]
    public void DuplicateFilterAndAutoDetectionReadBack()
    {
        var settings = BarcodeSelectionSettings.Create();
        settings.CodeDuplicateFilter = TimeSpan.FromSeconds(2);
        settings.SingleBarcodeAutoDetection = true;

        Assert.Equal(TimeSpan.FromSeconds(2), settings.CodeDuplicateFilter);
        Assert.True(settings.SingleBarcodeAutoDetection);
    }

    [Fact]
    public void PropertiesAreSetAndRead()
    {
        var settings = BarcodeSelectionSettings.Create();
        settings.SetProperty("zoom", 3);
        // A stored null is kept apart from a missing name: TryGetProperty gives true with null for
        // "label" but false for "unknown".
        settings.SetProperty("label", null!);

        // The untyped getter returns the stored boxed value, while the typed getter and
        // TryGetProperty return it as the requested type.
        Assert.Equal(3, settings.GetProperty("zoom"));
        Assert.Equal(3, settings.GetProperty<int>("zoom"));
        Assert.True(settings.TryGetProperty("zoom", out int zoom));
        Assert.Equal(3, zoom);
        Assert.True(settings.TryGetProperty("label", out string? label));
        Assert.Null(label);
        Assert.False(settings.TryGetProperty("unknown", out object? _));
        // Each accessor rejects a null name with an ArgumentNullException naming "name".
        Assert.Equal("name", Assert.Throws<ArgumentNullException>(() => settings.SetProperty(null!, 1)).ParamName);
        Assert.Equal("name", Assert.Throws<ArgumentNullException>(() => settings.GetProperty<int>(null!)).ParamName);
        Assert.Equal("name", Assert.Throws<ArgumentNullException>(() => settings.TryGetProperty(null!, out int _)).ParamName);
    }

    [Fact]
    public void TapSelectionKeepsItsBehaviors()
    {
        var tap = BarcodeSelectionTapSelection.Create();
        // Create without arguments gives Manual freeze and ToggleSelection tap behaviour.
        Assert.Equal(BarcodeSelectionFreezeBehavior.Manual, tap.FreezeBehavior);
        Assert.Equal(BarcodeSelectionTapBehavior.ToggleSelection, tap.TapBehavior);

        tap = BarcodeSelectionTapSelection.Create(BarcodeSelectionFreezeBehavior.ManualAndAutomatic, BarcodeSelectionTapBehavior.RepeatSelection);
        Assert.Equal(BarcodeSelectionFreezeBehavior.ManualAndAutomatic, tap.FreezeBehavior);
        Assert.Equal(BarcodeSelectionTapBehavior.RepeatSelection, tap.TapBehavior);
        tap.FreezeBehavior = BarcodeSelectionFreezeBehavior.Manual;
        tap.TapBehavior = BarcodeSelectionTapBehavior.ToggleSelection;
        Assert.Equal(BarcodeSelectionFreezeBehavior.Manual, tap.FreezeBehavior);
        Assert.Equal(BarcodeSelectionTapBehavior.ToggleSelection, tap.TapBehavior);

        var settings = BarcodeSelectionSettings.Create();
        settings.SelectionType = tap;
        // The settings keep the very instance assigned, not a copy.
        Assert.Same(tap, settings.SelectionType);
    }

    [Fact]
    public void AimerSelectionKeepsItsStrategy()
    {
        var aimer = BarcodeSelectionAimerSelection.Create();
        // A new aimer selection starts with the manual strategy.
        Assert.IsType<BarcodeSelectionManualSelectionStrategy>(aimer.SelectionStrategy);
        var automatic = new BarcodeSelectionAutoSelectionStrategy();
        aimer.SelectionStrategy = automatic;
        Assert.Same(automatic, aimer.SelectionStrategy);
        // A null strategy is refused, with the property name as the parameter name.
        Assert.Equal("SelectionStrategy", Assert.Throws<ArgumentNullException>(() => aimer.SelectionStrategy = null!).ParamName);

        var settings = BarcodeSelectionSettings.Create();
        settings.SelectionType = aimer;
        Assert.Same(aimer, settings.SelectionType);
        // As with the strategy, a null selection type is refused under its property name.
        Assert.Equal("SelectionType", Assert.Throws<ArgumentNullException>(() => settings.SelectionType = null!).ParamName);
    }

    /// <summary>
    /// Each subclass overrides only IsSupported, so the matching wrapper behaves as if the current
    /// framework lacked that type.
    /// </summary>
    private class NoSelection : BarcodeSelectionFactory { public override bool IsSupported => false; }
    private class NoSettings : BarcodeSelectionSettingsFactory { public override bool IsSupported => false; }
    private class NoTap : BarcodeSelectionTapSelectionFactory { public override bool IsSupported => false; }
    private class NoAimer : BarcodeSelectionAimerSelectionFactory { public override bool IsSupported => false; }
    private class NoAuto : BarcodeSelectionAutoSelectionStrategyFactory { public override bool IsSupported => false; }
    private class NoManual : BarcodeSelectionManualSelectionStrategyFactory { public override bool IsSupported => false; }
    private class NoFeedback : BarcodeSelectionFeedbackFactory { public override bool IsSupported => false; }

    [Fact]
    public void UnsupportedFactoriesMakeCreateConstructorsAndSettersThrow()
    {
        // With the default factories, all seven types report support.
        Assert.True(BarcodeSelection.IsSupported && BarcodeSelectionSettings.IsSupported && BarcodeSelectionTapSelection.IsSupported
            && BarcodeSelectionAimerSelection.IsSupported && BarcodeSelectionAutoSelectionStrategy.IsSupported
            && BarcodeSelectionManualSelectionStrategy.IsSupported && BarcodeSelectionFeedback.IsSupported);
        // These are built before the swap because creating them afterwards would throw.
        var settings = BarcodeSelectionSettings.Create();
        var mode = BarcodeSelection.Create(settings);
        var aimer = BarcodeSelectionAimerSelection.Create();
        var feedback = BarcodeSelectionFeedback.DefaultFeedback;
        try
        {
            BarcodeSelection.Factory = new NoSelection();
            BarcodeSelectionSettings.Factory = new NoSettings();
            BarcodeSelectionTapSelection.Factory = new NoTap();
            BarcodeSelectionAimerSelection.Factory = new NoAimer();
            BarcodeSelectionAutoSelectionStrategy.Factory = new NoAuto();
            BarcodeSelectionManualSelectionStrategy.Factory = new NoManual();
            BarcodeSelectionFeedback.Factory = new NoFeedback();

            // With support switched off, a null settings gives NotImplementedInFrameworkException.
            // With the default factory it gives ArgumentNullException instead, so the support
            // check must come before the null check.
            Assert.Throws<NotImplementedInFrameworkException>(() => BarcodeSelection.Create(null!));
            Assert.Throws<NotImplementedInFrameworkException>(() => BarcodeSelection.Create(null, settings));
            Assert.Throws<NotImplementedInFrameworkException>(() => mode.Feedback = feedback);
            Assert.Throws<NotImplementedInFrameworkException>(() => BarcodeSelectionSettings.Create());
            Assert.Throws<NotImplementedInFrameworkException>(() => settings.SelectionType = aimer);
            Assert.Throws<NotImplementedInFrameworkException>(() => BarcodeSelectionTapSelection.Create());
            Assert.Throws<NotImplementedInFrameworkException>(() => BarcodeSelectionTapSelection.Create(
                BarcodeSelectionFreezeBehavior.Manual, BarcodeSelectionTapBehavior.ToggleSelection));
            Assert.Throws<NotImplementedInFrameworkException>(() => BarcodeSelectionAimerSelection.Create());
            // Likewise, a null strategy reports the missing support rather than the null.
            Assert.Throws<NotImplementedInFrameworkException>(() => aimer.SelectionStrategy = null!);
            // Plain constructors check support too, not only the Create methods.
            Assert.Throws<NotImplementedInFrameworkException>(() => new BarcodeSelectionAutoSelectionStrategy());
            Assert.Throws<NotImplementedInFrameworkException>(() => new BarcodeSelectionManualSelectionStrategy());
            // DefaultFeedback is refused as well.
            Assert.Throws<NotImplementedInFrameworkException>(() => BarcodeSelectionFeedback.DefaultFeedback);
        }
        finally
        {
            // Fresh default factories are put back even when an assertion fails. Without this,
            // later tests would get NotImplementedInFrameworkException.
            BarcodeSelection.Factory = new BarcodeSelectionFactory();
            BarcodeSelectionSettings.Factory = new BarcodeSelectionSettingsFactory();
            BarcodeSelectionTapSelection.Factory = new BarcodeSelectionTapSelectionFactory();
            BarcodeSelectionAimerSelection.Factory = new BarcodeSelectionAimerSelectionFactory();
            BarcodeSelectionAutoSelectionStrategy.Factory = new BarcodeSelectionAutoSelectionStrategyFactory();
            BarcodeSelectionManualSelectionStrategy.Factory = new BarcodeSelectionManualSelectionStrategyFactory();
            BarcodeSelectionFeedback.Factory = new BarcodeSelectionFeedbackFactory();
        }
    }
}
