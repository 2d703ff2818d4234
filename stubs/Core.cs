/*
 * Stand-in for the maker's Core package: the capture context (ProcessFrame stands for the camera),
 * frame data as the camera and recognizer would hand it, geometry, camera settings and feedback.
 */
using System;
using System.Collections.Generic;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Data.Unified;

namespace Evsanix.DataCapture.Core.Capture.Unified
{
    public interface IDataCaptureMode
    {
    }

    public class DataCaptureContext
    {
        private readonly List<Action<FrameData>> modes = new();

        internal void AddMode(Action<FrameData> processFrame) => modes.Add(processFrame);

        /// <summary>
        /// Hands one frame to each mode added to this context.
        /// </summary>
        public void ProcessFrame(FrameData frameData)
        {
            foreach (var processFrame in modes)
            {
                processFrame(frameData);
            }
        }
    }
}

namespace Evsanix.DataCapture.Core.Data.Unified
{
    using Barcode = Evsanix.DataCapture.Barcode.Data.Unified.Barcode;

    public interface IFrameData
    {
    }

    /// <summary>
    /// A frame: its ids, the barcodes in view and the one the user taps (or aims at and confirms).
    /// </summary>
    public class FrameData(int frameId, long sequenceId, IList<Barcode> barcodes, Barcode? tappedBarcode = null) : IFrameData
    {
        public int FrameId { get; } = frameId;
        public long SequenceId { get; } = sequenceId;
        public IList<Barcode> Barcodes { get; } = barcodes;
        public Barcode? TappedBarcode { get; } = tappedBarcode;
    }
}

namespace Evsanix.DataCapture.Core.Common.Geometry.Unified
{
    public record PointWithUnit(float X, float Y);
}

namespace Evsanix.DataCapture.Core.Source.Unified
{
    public class CameraSettings
    {
    }
}

namespace Evsanix.DataCapture.Core.Common.Feedback
{
    /// <summary>
    /// Native feedback; Emit stands for sound and vibration and is counted.
    /// </summary>
    public class Feedback
    {
        public int EmissionCount { get; private set; }

        public void Emit() => EmissionCount++;
    }
}

namespace Evsanix.DataCapture.Core.Common.Feedback.Unified
{
    /// <summary>
    /// Unified feedback, registered with its native feedback.
    /// </summary>
    public class Feedback
    {
        public Feedback()
            : this(new Evsanix.DataCapture.Core.Common.Feedback.Feedback())
        {
        }

        internal Feedback(Evsanix.DataCapture.Core.Common.Feedback.Feedback nativeInstance)
        {
            DependencyRegistry<Evsanix.DataCapture.Core.Common.Feedback.Feedback>.Add(this, nativeInstance);
        }
    }
}

namespace Evsanix.DataCapture.Core.Common.Feedback.Unified.Shared
{
    public static class FeedbackFactory
    {
        public static Feedback Create(Evsanix.DataCapture.Core.Common.Feedback.Feedback nativeInstance) => new(nativeInstance);
    }
}
