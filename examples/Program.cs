// The host's part of barcode selection: a context, settings, a tap-selection mode and a listener,
// with frames handed in as the app's camera would (the stand-ins of stubs/ play camera and recognizer).
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Data.Unified;
using NativeFeedback = Evsanix.DataCapture.Core.Common.Feedback.Feedback;
using UnifiedFeedback = Evsanix.DataCapture.Core.Common.Feedback.Unified.Feedback;

var context = new DataCaptureContext();
var settings = BarcodeSelectionSettings.Create();
settings.EnableSymbologies(new[] { Symbology.Ean13Upca, Symbology.Qr });
var mode = BarcodeSelection.Create(context, settings);
// The listener gets the selection update and the session update that the mode reports for each
// processed frame.
mode.AddListener(new PrintingListener());
var sound = new UnifiedFeedback();
// The mode's Feedback getter maps the native feedback back to its unified wrapper, so this sets
// Selection on the feedback the mode actually uses.
mode.Feedback.Selection = sound;

// Barcode is a record, so a code with equal data and symbology counts as the same code in every
// frame where it is reused.
var ean = new Barcode("4006381333931", Symbology.Ean13Upca);
var qr = new Barcode("https://example.com/item/42", Symbology.Qr);
var code39 = new Barcode("PART-7", Symbology.Code39);
Frame("codes in view, Code 39 not enabled", new FrameData(1, 100, new[] { ean, qr, code39 }));
// The fourth argument names the tapped code; here it is the QR code.
Frame("QR code tapped", new FrameData(2, 100, new[] { ean, qr }, qr));
// This frame repeats the tap on the QR code, so the output shows what the tap behavior does to a
// code that is already selected.
Frame("QR code tapped again", new FrameData(3, 100, new[] { ean, qr }, qr));

var aimerSettings = BarcodeSelectionSettings.Create();
aimerSettings.EnableSymbologies(new[] { Symbology.Ean13Upca, Symbology.Qr, Symbology.Code39 });
var aimer = BarcodeSelectionAimerSelection.Create();
aimer.SelectionStrategy = new BarcodeSelectionAutoSelectionStrategy();
aimerSettings.SelectionType = aimer;
// The mode looks up the native settings registered for aimerSettings. Awaiting here makes frame 4
// run under the aimer settings.
await mode.ApplySettingsAsync(aimerSettings);
Frame("aimer selection with the automatic strategy", new FrameData(4, 101, new[] { ean, code39 }));

Console.WriteLine("== UnfreezeCamera and Reset");
mode.UnfreezeCamera();
mode.Reset();
Frame("nothing in view after UnfreezeCamera and Reset", new FrameData(5, 101, Array.Empty<Barcode>()));
// This looks up the native feedback registered for sound and reads how many times the mode emitted
// it.
Console.WriteLine($"selection feedback emitted {DependencyRegistry<NativeFeedback>.Get(sound).EmissionCount} times");

// Each frame is processed synchronously, so the listener's lines print under the header printed
// here.
void Frame(string title, FrameData frameData)
{
    Console.WriteLine($"== frame {frameData.FrameId}: {title}");
    context.ProcessFrame(frameData);
}

class PrintingListener : IBarcodeSelectionListener
{
    public void OnSelectionUpdated(BarcodeSelection barcodeSelection, BarcodeSelectionSession session, IFrameData frameData)
    {
        Console.WriteLine($"  selection updated: newly selected [{List(session.NewlySelectedBarcodes)}]");
    }

    public void OnSessionUpdated(BarcodeSelection barcodeSelection, BarcodeSelectionSession session, IFrameData frameData)
    {
        Console.WriteLine($"  session: frame {session.LastProcessedFrameId}, sequence {session.FrameSequenceId}; " +
            $"selected [{List(session.SelectedBarcodes)}], newly selected [{List(session.NewlySelectedBarcodes)}], " +
            $"newly unselected [{List(session.NewlyUnselectedBarcodes)}]");
        // The cast works only for FrameData; any other IFrameData would throw InvalidCastException
        // here.
        foreach (var barcode in ((FrameData)frameData).Barcodes)
        {
            Console.WriteLine($"    {barcode.Data} ({barcode.Symbology}) recognized {session.GetCount(barcode)} times");
        }
    }

    /// <summary>
    /// An empty list joins to an empty string, so it prints as "[]".
    /// </summary>
    private static string List(IList<Barcode> barcodes) => string.Join(", ", barcodes.Select(b => b.Data));
}
