/*
 * Declares what a settings implementation provides to the BarcodeSelectionSettings wrapper.
 */
using System;
using System.Collections.Generic;
using Evsanix.DataCapture.Barcode.Capture.Unified;
using Evsanix.DataCapture.Barcode.Data.Unified;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared
{
    /// <summary>
    /// The settings wrapper forwards each member to an implementation of this contract.
    /// SelectionType and the property accessors carry most of the rules for callers.
    /// </summary>
    internal abstract class BarcodeSelectionSettingsAbstract
    {
        public abstract SymbologySettings GetSymbologySettings(Symbology symbology);

        public abstract TimeSpan CodeDuplicateFilter { get; set; }

        public abstract ICollection<Symbology> EnabledSymbologies { get; }

        public abstract void EnableSymbologies(ICollection<Symbology> symbologies);

        public abstract void EnableSymbology(Symbology symbology, bool enabled);

        public abstract bool SingleBarcodeAutoDetection { get; set; }

        /// <summary>
        /// Both get and set translate through the registry, so only selection types whose
        /// implementations registered a native pair can be used.
        /// </summary>
        public abstract IBarcodeSelectionType SelectionType { get; set; }

        public abstract void SetProperty(string name, object value);

        public abstract object GetProperty(string name);

        /// <summary>
        /// The stored value is cast to T, so a wrong T throws InvalidCastException instead of
        /// returning a default.
        /// </summary>
        public abstract T GetProperty<T>(string name);

        /// <summary>
        /// Returns false with a default result when the name is absent; when it is found, the
        /// stored value is cast to T.
        /// </summary>
        public abstract bool TryGetProperty<T>(string name, out T result);
    }
}
