/*
 * Decides whether BarcodeSelectionTapSelection is supported and builds its implementation; the wrapper holds it in a
 * settable static so that another factory can be swapped in.
 */
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared
{
    internal class BarcodeSelectionTapSelectionFactory
    {
        public virtual bool IsSupported => true;

        public virtual BarcodeSelectionTapSelectionAbstract? Create(BarcodeSelectionTapSelection owner)
        {
            return new BarcodeSelectionTapSelectionImplementation(owner);
        }

        public virtual BarcodeSelectionTapSelectionAbstract? Create
            (BarcodeSelectionFreezeBehavior freezeBehavior, BarcodeSelectionTapBehavior tapBehavior, BarcodeSelectionTapSelection owner)
        {
            return new BarcodeSelectionTapSelectionImplementation(freezeBehavior, tapBehavior, owner);
        }
    }
}
