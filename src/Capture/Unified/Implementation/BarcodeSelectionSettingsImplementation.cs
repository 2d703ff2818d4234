/*
 * Connects the unified settings to native settings created in the constructor and registered for
 * the unified object, so that the mode and ApplySettingsAsync can find them. SelectionType
 * translates between unified and native selection types through the registry on every get and set.
 */
using System;
using System.Collections.Generic;
using Evsanix.DataCapture.Barcode.Capture.Unified;
using Evsanix.DataCapture.Barcode.Data.Unified;
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Implementation
{
    internal class BarcodeSelectionSettingsImplementation : BarcodeSelectionSettingsAbstract
    {
        public PlatformImplementation.Capture.BarcodeSelectionSettings PlatformImpl { get; private set; }

        public BarcodeSelectionSettingsImplementation(BarcodeSelectionSettings barcodeSelectionSettings)
        {
            PlatformImpl = new PlatformImplementation.Capture.BarcodeSelectionSettings();
            DependencyRegistry<PlatformImplementation.Capture.BarcodeSelectionSettings>.Add(barcodeSelectionSettings, PlatformImpl);
        }

        public override SymbologySettings GetSymbologySettings(Symbology symbology) => PlatformImpl.GetSymbologySettings(symbology);

        public override TimeSpan CodeDuplicateFilter
        {
            get => PlatformImpl.CodeDuplicateFilter;
            set => PlatformImpl.CodeDuplicateFilter = value;
        }

        public override ICollection<Symbology> EnabledSymbologies => PlatformImpl.EnabledSymbologies;

        public override void EnableSymbologies(ICollection<Symbology> symbologies) => PlatformImpl.EnableSymbologies(symbologies);

        public override void EnableSymbology(Symbology symbology, bool enabled) => PlatformImpl.EnableSymbology(symbology, enabled);

        public override bool SingleBarcodeAutoDetection
        {
            get => PlatformImpl.SingleBarcodeAutoDetection;
            set => PlatformImpl.SingleBarcodeAutoDetection = value;
        }

        /// <inheritdoc cref="BarcodeSelectionSettingsAbstract.SelectionType"/>
        public override IBarcodeSelectionType SelectionType
        {
            get => DependencyRegistry<IBarcodeSelectionType>.Get(PlatformImpl.SelectionType);
            set => PlatformImpl.SelectionType = DependencyRegistry<PlatformImplementation.Capture.IBarcodeSelectionType>.Get(value);
        }

        public override void SetProperty(string name, object value) => PlatformImpl.SetProperty(name, value);

        public override object GetProperty(string name) => PlatformImpl.GetProperty(name)!;

        public override T GetProperty<T>(string name) => (T)PlatformImpl.GetProperty(name)!;

        public override bool TryGetProperty<T>(string name, out T result)
        {
            // A stored null casts to a nullable T, as the wrapper's documentation asks of callers.
            var found = PlatformImpl.TryGetProperty(name, out var value);
            result = found ? (T)value! : default!;
            return found;
        }
    }
}
