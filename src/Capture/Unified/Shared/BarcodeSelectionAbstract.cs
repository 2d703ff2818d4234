/*
 * Declares what a barcode selection implementation provides to the BarcodeSelection wrapper, and
 * the static delegate for the recommended camera settings, which reads the native mode's own so
 * that it works before any mode exists.
 */
using System;
using System.Threading.Tasks;
using Evsanix.DataCapture.Barcode.Selection.Feedback.Unified;
using Evsanix.DataCapture.Core.Capture.Unified;
using Evsanix.DataCapture.Core.Common.Geometry.Unified;
using Evsanix.DataCapture.Core.Source.Unified;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared
{
    internal abstract class BarcodeSelectionAbstract
    {
        public static Func<CameraSettings?>? RecommendedCameraSettings { get; set; }
            = () => PlatformImplementation.Capture.BarcodeSelection.RecommendedCameraSettings;

        public abstract bool Enabled { get; set; }

        public abstract BarcodeSelectionFeedback Feedback { get; set; }

        public abstract DataCaptureContext? Context { get; }

        public abstract PointWithUnit? PointOfInterest { get; set; }

        public abstract Task ApplySettingsAsync(BarcodeSelectionSettings settings);

        public abstract void AddListener(IBarcodeSelectionListener listener);

        public abstract void RemoveListener(IBarcodeSelectionListener listener);

        public abstract void Reset();

        public abstract void UnfreezeCamera();

        public abstract event EventHandler<BarcodeSelectionEventArgs>? SessionUpdated;

        public abstract event EventHandler<BarcodeSelectionEventArgs>? SelectionUpdated;
    }
}
