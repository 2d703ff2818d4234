/*
 * Represents the aimer selection type, whose behaviour is set by a selection strategy, and keeps
 * that strategy in a factory-built implementation. The internal constructor creates the
 * implementation first and only then assigns a new manual strategy, because the setter writes
 * through Current. Public callers reach it through Create, which checks IsSupported.
 */
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// A selection type where barcodes are selected through a selection strategy.
    /// </summary>
    public class BarcodeSelectionAimerSelection : IBarcodeSelectionType
    {
        /// <summary>
        /// Replaceable factory; its IsSupported answer gates Create and the strategy setter.
        /// </summary>
        internal static BarcodeSelectionAimerSelectionFactory Factory { get; set; } = new BarcodeSelectionAimerSelectionFactory();

        private readonly BarcodeSelectionAimerSelectionAbstract? implementation;

        /// <summary>
        /// A value indicating whether Aimer Selection Type is supported in the current
        /// framework version.
        /// </summary>
        public static bool IsSupported => Factory.IsSupported;

        internal BarcodeSelectionAimerSelection()
        {
            implementation = Factory.Create(this);
            // Skipped when the factory returned null, so construction does not throw and later
            // access through Current does; constructing the default manual strategy throws if that
            // strategy is unsupported.
            if (implementation is not null)
            {
                SelectionStrategy = new BarcodeSelectionManualSelectionStrategy();
            }
        }

        /// <summary>
        /// Creates an aimer selection that uses the manual selection strategy.
        /// </summary>
        /// <returns>Created <see cref="BarcodeSelectionAimerSelection"/> instance.</returns>
        /// <exception cref="NotImplementedInFrameworkException">Thrown when this member is not
        /// implemented in the current framework.</exception>
        public static BarcodeSelectionAimerSelection Create()
        {
            if (!IsSupported)
            {
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            }

            return new BarcodeSelectionAimerSelection();
        }

        /// <summary>
        /// A selection strategy used to select barcode in the current 
        /// selection type. <see cref="BarcodeSelectionManualSelectionStrategy"/> by default.
        /// </summary>
        /// <exception cref="NotImplementedInFrameworkException">Thrown when this member is not
        /// implemented in the current framework.</exception>
        public IBarcodeSelectionStrategy SelectionStrategy
        {
            get => Current.SelectionStrategy;

            set
            {
                // Support is checked before null, so an unsupported build reports that even for a
                // null strategy.
                if (!IsSupported)
                {
                    throw ArgumentValidation.NotImplementedInReferenceAssembly();
                }

                Current.SelectionStrategy = value.RequireNotNull(nameof(SelectionStrategy));
            }
        }

        /// <summary>
        /// Returns the implementation or throws when none was created.
        /// </summary>
        internal BarcodeSelectionAimerSelectionAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();
    }
}
