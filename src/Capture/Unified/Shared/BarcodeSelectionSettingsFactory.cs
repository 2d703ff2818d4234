/*
 * Decides whether BarcodeSelectionSettings is supported and builds its implementation; the wrapper holds it in a
 * settable static so that another factory can be swapped in.
 */
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared
{
    internal class BarcodeSelectionSettingsFactory
    {
        public virtual bool IsSupported => true;

        public virtual BarcodeSelectionSettingsAbstract? Create(BarcodeSelectionSettings owner)
        {
            return new BarcodeSelectionSettingsImplementation(owner);
        }
    }
}
