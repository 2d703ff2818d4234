/*
 * Stand-in for the native barcode selection layer that the unified implementations wrap. Its mode
 * does the selection work on each frame that its DataCaptureContext hands it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evsanix.DataCapture.Barcode.Capture.Unified;
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Common.Geometry.Unified;
using Evsanix.DataCapture.Core.Data.Unified;
using Evsanix.DataCapture.Core.Source.Unified;

namespace Evsanix.DataCapture.Barcode.Selection.Capture
{
    using Barcode = Evsanix.DataCapture.Barcode.Data.Unified.Barcode;
    using SelectionFeedback = Evsanix.DataCapture.Barcode.Selection.Feedback.BarcodeSelectionFeedback;

    public interface IBarcodeSelectionType
    {
    }

    public interface IBarcodeSelectionStrategy
    {
    }

    public enum BarcodeSelectionFreezeBehavior
    {
        Manual,
        ManualAndAutomatic
    }

    public enum BarcodeSelectionTapBehavior
    {
        ToggleSelection,
        RepeatSelection
    }

    public class BarcodeSelectionTapSelection : IBarcodeSelectionType
    {
        public BarcodeSelectionFreezeBehavior FreezeBehavior { get; set; }
        public BarcodeSelectionTapBehavior TapBehavior { get; set; }
    }

    public class BarcodeSelectionAimerSelection : IBarcodeSelectionType
    {
        public static BarcodeSelectionAimerSelection Create() => new();

        public IBarcodeSelectionStrategy SelectionStrategy { get; set; } = new BarcodeSelectionManualSelectionStrategy();
    }

    public class BarcodeSelectionAutoSelectionStrategy : IBarcodeSelectionStrategy
    {
    }

    public class BarcodeSelectionManualSelectionStrategy : IBarcodeSelectionStrategy
    {
    }

    public class BarcodeSelectionSettings
    {
        private readonly Dictionary<Symbology, SymbologySettings> symbologySettings = new();
        private readonly Dictionary<string, object?> properties = new();

        public TimeSpan CodeDuplicateFilter { get; set; }
        public bool SingleBarcodeAutoDetection { get; set; }
        public IBarcodeSelectionType SelectionType { get; set; } = new BarcodeSelectionTapSelection();

        public ICollection<Symbology> EnabledSymbologies
            => symbologySettings.Values.Where(s => s.Enabled).Select(s => s.Symbology).ToList();

        public SymbologySettings GetSymbologySettings(Symbology symbology)
        {
            if (!symbologySettings.TryGetValue(symbology, out var settings))
            {
                symbologySettings[symbology] = settings = new SymbologySettings(symbology);
            }

            return settings;
        }

        public void EnableSymbology(Symbology symbology, bool enabled) => GetSymbologySettings(symbology).Enabled = enabled;

        public void EnableSymbologies(ICollection<Symbology> symbologies)
        {
            foreach (var symbology in symbologies)
            {
                EnableSymbology(symbology, true);
            }
        }

        public void SetProperty(string name, object? value) => properties[name] = value;

        public object? GetProperty(string name) => properties[name];

        public bool TryGetProperty(string name, out object? value) => properties.TryGetValue(name, out value);
    }

    public class BarcodeSelectionSession
    {
        private readonly Dictionary<Barcode, int> counts = new();

        public IList<Barcode> NewlySelectedBarcodes { get; } = new List<Barcode>();
        public IList<Barcode> NewlyUnselectedBarcodes { get; } = new List<Barcode>();
        public IList<Barcode> SelectedBarcodes { get; } = new List<Barcode>();
        public long FrameSequenceId { get; internal set; }
        public int LastProcessedFrameId { get; internal set; }

        public int GetCount(Barcode barcode) => counts.GetValueOrDefault(barcode);

        internal void Count(Barcode barcode) => counts[barcode] = GetCount(barcode) + 1;

        public void Reset() => SelectedBarcodes.Clear();
    }

    public interface IBarcodeSelectionListener
    {
        void OnSelectionUpdated(BarcodeSelection barcodeSelection, BarcodeSelectionSession session, IFrameData frameData);

        void OnSessionUpdated(BarcodeSelection barcodeSelection, BarcodeSelectionSession session, IFrameData frameData);
    }

    public class BarcodeSelection : IDataCaptureMode
    {
        private readonly List<IBarcodeSelectionListener> listeners = new();
        private readonly List<Barcode> autoSelected = new();
        private readonly BarcodeSelectionSession session = new();
        private BarcodeSelectionSettings settings;

        private BarcodeSelection(DataCaptureContext? context, BarcodeSelectionSettings settings)
        {
            Context = context;
            this.settings = settings;
            context?.AddMode(ProcessFrame);
        }

        public static BarcodeSelection Create(DataCaptureContext? context, BarcodeSelectionSettings settings) => new(context, settings);

        public static CameraSettings RecommendedCameraSettings => new();

        public DataCaptureContext? Context { get; }
        public bool Enabled { get; set; } = true;
        public PointWithUnit? PointOfInterest { get; set; }
        public SelectionFeedback Feedback { get; set; } = SelectionFeedback.DefaultFeedback;

        public Task ApplySettingsAsync(BarcodeSelectionSettings settings)
        {
            this.settings = settings;
            return Task.CompletedTask;
        }

        public void AddListener(IBarcodeSelectionListener listener) => listeners.Add(listener);

        public void RemoveListener(IBarcodeSelectionListener listener) => listeners.Remove(listener);

        public void Reset() => session.Reset();

        public void UnfreezeCamera()
        {
            foreach (var barcode in autoSelected)
            {
                session.SelectedBarcodes.Remove(barcode);
            }

            autoSelected.Clear();
        }

        private void ProcessFrame(FrameData frameData)
        {
            if (!Enabled)
            {
                return;
            }

            var enabled = settings.EnabledSymbologies;
            var inView = frameData.Barcodes.Where(b => enabled.Contains(b.Symbology)).ToList();
            session.NewlySelectedBarcodes.Clear();
            session.NewlyUnselectedBarcodes.Clear();
            inView.ForEach(session.Count);
            session.FrameSequenceId = frameData.SequenceId;
            session.LastProcessedFrameId = frameData.FrameId;

            if (settings.SelectionType is BarcodeSelectionAimerSelection { SelectionStrategy: BarcodeSelectionAutoSelectionStrategy })
            {
                foreach (var barcode in inView.Where(b => !session.SelectedBarcodes.Contains(b)))
                {
                    Select(barcode);
                    autoSelected.Add(barcode);
                }
            }

            var tapped = frameData.TappedBarcode;
            if (tapped is not null && inView.Contains(tapped))
            {
                var tap = settings.SelectionType as BarcodeSelectionTapSelection;
                if (tap?.TapBehavior == BarcodeSelectionTapBehavior.ToggleSelection && session.SelectedBarcodes.Remove(tapped))
                {
                    session.NewlyUnselectedBarcodes.Add(tapped);
                }
                else if (tap is not null || !session.SelectedBarcodes.Contains(tapped))
                {
                    Select(tapped);
                }
            }

            var current = listeners.ToList();
            if (session.NewlySelectedBarcodes.Count > 0)
            {
                Feedback.Selection.Emit();
                current.ForEach(l => l.OnSelectionUpdated(this, session, frameData));
            }

            current.ForEach(l => l.OnSessionUpdated(this, session, frameData));
        }

        private void Select(Barcode barcode)
        {
            if (!session.SelectedBarcodes.Contains(barcode))
            {
                session.SelectedBarcodes.Add(barcode);
            }

            session.NewlySelectedBarcodes.Add(barcode);
        }
    }
}

namespace Evsanix.DataCapture.Barcode.Selection.Feedback
{
    public class BarcodeSelectionFeedback
    {
        public static BarcodeSelectionFeedback DefaultFeedback => new();

        public Evsanix.DataCapture.Core.Common.Feedback.Feedback Selection { get; set; } = new();
    }
}
