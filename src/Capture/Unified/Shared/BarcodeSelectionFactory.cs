/*
 * Decides whether BarcodeSelection is supported and builds its implementation; the wrapper holds it in a
 * settable static so that another factory can be swapped in.
 */
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation;
using Evsanix.DataCapture.Core.Capture.Unified;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared
{
    internal class BarcodeSelectionFactory
    {
        public virtual bool IsSupported => true;

        public virtual BarcodeSelectionAbstract? Create(DataCaptureContext? context, BarcodeSelectionSettings settings, BarcodeSelection owner)
        {
            return new BarcodeSelectionImplementation(context, settings, owner);
        }
    }
}
