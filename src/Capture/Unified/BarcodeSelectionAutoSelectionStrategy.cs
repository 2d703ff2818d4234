/*
 * Represents the automatic selection strategy as a shell whose only state is a factory-built
 * implementation; it can be passed wherever an IBarcodeSelectionStrategy is taken, such as the
 * aimer selection's SelectionStrategy.
 */
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// A selection strategy that selects barcodes automatically.
    /// </summary>
    public class BarcodeSelectionAutoSelectionStrategy : IBarcodeSelectionStrategy
    {
        internal static BarcodeSelectionAutoSelectionStrategyFactory Factory { get; set; } = new BarcodeSelectionAutoSelectionStrategyFactory();

        private readonly BarcodeSelectionAutoSelectionStrategyAbstract? implementation;

        /// <summary>
        /// A value indicating whether Barcode Selection SDK is supported in the current framework
        /// </summary>
        public static bool IsSupported => Factory.IsSupported;

        public BarcodeSelectionAutoSelectionStrategy()
        {
            // The constructor is public, so the support check lives here and throws before the
            // factory runs.
            if (!IsSupported)
            {
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            }

            implementation = Factory.Create(this);
        }

        internal BarcodeSelectionAutoSelectionStrategyAbstract Current { get => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly(); }
    }
}
