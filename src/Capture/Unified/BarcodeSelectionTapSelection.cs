/*
 * Represents the tap selection type, configured by a freeze behavior and a tap behavior held in a
 * factory-built implementation. Two Create overloads mirror two internal constructors: one passes
 * no behaviors, the other passes both in. Each overload checks IsSupported first; after
 * construction the two properties read and write through Current. BarcodeSelectionSettings
 * installs an instance from the parameterless Create as its default selection type.
 */
using Evsanix.DataCapture.Barcode.Selection.Capture.Unified.Shared;
using Evsanix.DataCapture.Core.Additions;

namespace Evsanix.DataCapture.Barcode.Selection.Capture.Unified
{
    /// <summary>
    /// A selection type based on tapping individual captured barcodes in the viewfinder.
    /// </summary>
    public class BarcodeSelectionTapSelection : IBarcodeSelectionType
    {
        /// <summary>
        /// Replaceable factory whose IsSupported answer gates both Create overloads.
        /// </summary>
        internal static BarcodeSelectionTapSelectionFactory Factory { get; set; } = new BarcodeSelectionTapSelectionFactory();

        private readonly BarcodeSelectionTapSelectionAbstract? implementation;

        /// <summary>
        /// A value indicating whether Tap Selection Type is supported in the current
        /// framework version.
        /// </summary>
        public static bool IsSupported => Factory.IsSupported;

        internal BarcodeSelectionTapSelection()
        {
            // No behaviors are passed, so their initial values are whatever the factory chooses.
            implementation = Factory.Create(this);
        }

        internal BarcodeSelectionTapSelection(BarcodeSelectionFreezeBehavior freezeBehavior, BarcodeSelectionTapBehavior tapBehavior)
        {
            // Passes this last so the implementation is tied to the wrapper that owns it.
            implementation = Factory.Create(freezeBehavior, tapBehavior, this);
        }

        /// <summary>
        /// Initializes a tap selection with the default settings.
        /// </summary>
        /// <returns>Created <see cref="BarcodeSelectionTapSelection"/> instance.</returns>
        /// <exception cref="NotImplementedInFrameworkException">Thrown when this member is not
        /// implemented in the current framework.</exception>
        public static BarcodeSelectionTapSelection Create()
        {
            if (!IsSupported)
            {
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            }

            return new BarcodeSelectionTapSelection();
        }

        /// <summary>
        /// Creates a tap selection type with the given freeze and tap behavior.
        /// </summary>
        /// <returns>Created <see cref="BarcodeSelectionTapSelection"/> instance.</returns>
        /// <exception cref="NotImplementedInFrameworkException">Thrown when this member is not
        /// implemented in the current framework.</exception>
        public static BarcodeSelectionTapSelection Create(BarcodeSelectionFreezeBehavior freezeBehavior, BarcodeSelectionTapBehavior tapBehavior)
        {
            // Same check as the parameterless overload, made before either behavior value is used.
            if (!IsSupported)
            {
                throw ArgumentValidation.NotImplementedInReferenceAssembly();
            }

            return new BarcodeSelectionTapSelection(freezeBehavior, tapBehavior);
        }
        /// <summary>
        /// The behavior to use for freezing the viewfinder on tap.
        /// </summary>
        public BarcodeSelectionFreezeBehavior FreezeBehavior
        {
            get => Current.FreezeBehavior;

            // Unlike SelectionType on the settings, these setters do no support check of their
            // own; an unsupported build fails through Current.
            set => Current.FreezeBehavior = value;
        }

        /// <summary>
        /// The behavior to use when the user taps on a barcode.
        /// </summary>
        public BarcodeSelectionTapBehavior TapBehavior
        {
            get => Current.TapBehavior;
            set => Current.TapBehavior = value;
        }

        /// <summary>
        /// Returns the implementation or throws when none was created.
        /// </summary>
        internal BarcodeSelectionTapSelectionAbstract Current => implementation ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();
    }
}
