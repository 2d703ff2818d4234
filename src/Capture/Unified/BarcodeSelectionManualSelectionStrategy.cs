/*
 * Represents the manual strategy, which per its summary selects nothing on its own; like the
 * automatic strategy it is a shell around a factory-built implementation, and the aimer selection
 * creates one as its default strategy.
 */
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// A selection strategy that will not select any code by itself.
    /// </summary>
    public class BarcodeSelectionManualSelectionStrategy : IBarcodeSelectionStrategy
    {
        internal static BarcodeSelectionManualSelectionStrategyFactory Factory { get; set; } = new BarcodeSelectionManualSelectionStrategyFactory();

        private readonly BarcodeSelectionManualSelectionStrategyAbstract? implementation;

        /// <summary>
        /// A value indicating whether Barcode Selection SDK is supported in the current framework
        /// </summary>
        public static bool IsSupported => Factory.IsSupported;

        public BarcodeSelectionManualSelectionStrategy()
        {
            // The public constructor does the support check itself, so creating one in an
            // unsupported build throws at once, including inside the aimer selection's
            // constructor.
            if (!IsSupported)
            {
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            }

            implementation = Factory.Create(this);
        }

        internal BarcodeSelectionManualSelectionStrategyAbstract Current { get => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly(); }
    }
}
