/*
 * Stand-in for the maker's barcode package: symbologies, the recognized barcode and per-symbology
 * settings.
 */
namespace Evsanix.DataCapture.Barcode.Data.Unified
{
    public enum Symbology
    {
        Ean13Upca,
        Code128,
        Code39,
        Qr,
        DataMatrix
    }

    /// <summary>
    /// A recognized code; two with the same data and symbology are the same code.
    /// </summary>
    public record Barcode(string Data, Symbology Symbology);
}

namespace Evsanix.DataCapture.Barcode.Capture.Unified
{
    using Evsanix.DataCapture.Barcode.Data.Unified;

    public class SymbologySettings(Symbology symbology)
    {
        public Symbology Symbology { get; } = symbology;
        public bool Enabled { get; set; }
    }
}
