/*
 * Represents one end-anchored bolt row and converts its stored SI numbers into the caller's unit
 * system. fromCsv picks fields by fixed column position and returns null for short rows, which the
 * collection filters out. The main constructor converts each numeric field, stores it as text, and
 * leaves a "-" placeholder untouched. It also splits the reference text into a citation and a
 * link. buildTree exposes the two diameters and the capacity to the property tree by their
 * property names.
 */
using LORRAVIA.GenericViewModel;
using LORRAVIA.Unit;
using System;
using System.ComponentModel;
using System.Globalization;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class EndAnchoredPropertiesLibraryTemplate : GenericPropertiesLibraryTemplate, IRFCProperty
    {
        [DisplayProperty("Inner Diameter", "[0,inf)", UnitType.LENGTH, "InnerDiameter")]
        [ReadOnly(true)]
        public string InnerDiameter { get; private set; }

        [DisplayProperty("Outer Diameter", "[0,inf)", UnitType.LENGTH, "OuterDiameter")]
        [ReadOnly(true)]
        public string OuterDiameter { get; private set; }

        [DisplayProperty("Tensile Capacity", "[0,inf)", UnitType.FORCE, "AnchorCapacity")]
        [ReadOnly(true)]
        public string AnchorCapacity { get; private set; }

        /// <summary>
        /// A public field rather than a property, and not one of the nodes that buildTree adds.
        /// </summary>
        [DisplayProperty("Bolt Modulus, E", "[0,inf)", UnitType.MODULUS)]
        [ReadOnly(true)]
        public string BoltModulus;

        /// <summary>
        /// Copies every stored value, including the already converted strings, so no unit
        /// conversion runs again. It relies on the base's parameterless constructor.
        /// </summary>
        public EndAnchoredPropertiesLibraryTemplate(EndAnchoredPropertiesLibraryTemplate other)
        {
            this.GUID = other.GUID;
            this.Manufacturer = other.Manufacturer;
            this.Type = other.Type;
            this.Designation = other.Designation;
            this.InnerDiameter = other.InnerDiameter;
            this.OuterDiameter = other.OuterDiameter;
            this.AnchorCapacity = other.AnchorCapacity;
            this.BoltModulus = other.BoltModulus;
            this.Reference = other.Reference;
            this.ReferenceHyperlink = other.ReferenceHyperlink;
        }
        public EndAnchoredPropertiesLibraryTemplate(Units units, string guid, string manufacturer, string type, string designation, string inner, string outer,
            string anchor, string modulus, string reference) :
            base(guid, manufacturer, reference)
        {
            this.Type = type;
            this.Designation = designation;

            // The CSV values are in the SI system; each one is converted from that system into the
            // caller's units.
            Units SI_units = new Units();
            SI_units.Unit_System = Units.UnitSystem.SI;

            // Only the "-" placeholder skips conversion here. Any other text, including an empty
            // string, goes to Double.Parse and must be a number in invariant-culture format.
            if (inner != CommonTypesDefinitions.EMPTY_VALUE)
            {
                // The value is rounded to SIGFIGS decimal places, e.g. 0.0254567 becomes 0.025.
                // ToString then formats with the current culture, so the stored text may use a
                // comma as the decimal separator.
                var newInner = Math.Round(Units.SpecialConversions(Double.Parse(inner, CultureInfo.InvariantCulture), SI_units, units, UnitType.LENGTH, 3), CommonTypesDefinitions.SIGFIGS);
                this.InnerDiameter = newInner.ToString();
            }
            else
            {
                this.InnerDiameter = inner;
            }

            if (outer != CommonTypesDefinitions.EMPTY_VALUE)
            {
                var newOuter = Math.Round(Units.SpecialConversions(Double.Parse(outer, CultureInfo.InvariantCulture), SI_units, units, UnitType.LENGTH, 3), CommonTypesDefinitions.SIGFIGS);
                this.OuterDiameter = newOuter.ToString();
            }
            else
            {
                this.OuterDiameter = outer;
            }

            // A "-" or blank capacity is kept as it is.
            if (!CommonTypesDefinitions.isEmptyValueOrEmptyStringOrNull(anchor))
            {
                var newAnchor = Math.Round(Units.SpecialConversions(Double.Parse(anchor, CultureInfo.InvariantCulture), SI_units, units, UnitType.CAPACITY, 3), CommonTypesDefinitions.SIGFIGS);
                this.AnchorCapacity = newAnchor.ToString();
            }
            else
            {
                this.AnchorCapacity = anchor;
            }

            if (modulus != CommonTypesDefinitions.EMPTY_VALUE)
            {
                // The CSV modulus in GPa is multiplied by 1,000,000 before conversion, e.g. 200
                // becomes 2e8 kPa.
                var newModulus = Math.Round(Units.SpecialConversions(Convert.ToDouble(modulus, CultureInfo.InvariantCulture) * 1000000, SI_units, units, UnitType.MODULUS, 3), CommonTypesDefinitions.SIGFIGS);
                this.BoltModulus = newModulus.ToString();
            }
            else
            {
                this.BoltModulus = modulus;
            }
            // The base constructor set Reference; this line overwrites it. The text is split at
            // either marker, e.g. "Catalogue. Available: page-x. [Accessed: when]" gives Reference
            // "Catalogue. " and ReferenceHyperlink "page-x". Without "Available: " the whole text
            // stays in Reference, and ReferenceHyperlink stays null.
            string[] tempReference = reference.Split(new string[] { "Available: ", ". [Accessed:" }, StringSplitOptions.None);
            Reference = tempReference[0];

            if (tempReference.Length >= 2)
                ReferenceHyperlink = tempReference[1];
        }

        /// <summary>
        /// The line is split on ';' and needs at least 34 fields. Columns 0 to 3 give GUID,
        /// manufacturer, type and designation. Column 6 gives the inner diameter and column 5 the
        /// outer. Column 16 gives the capacity, 18 the modulus and 33 the reference. A shorter row
        /// returns null.
        /// </summary>
        public static EndAnchoredPropertiesLibraryTemplate fromCsv(string line, Units units)
        {
            string[] components = line.Split(CommonTypesDefinitions.SEMICOLON_SPLIT);
            if (components.Length >= 34)
                return new EndAnchoredPropertiesLibraryTemplate(units, components[0], components[1], components[2], components[3], components[6], components[5],
                    components[16], components[18], components[33]);

            return null;
        }

        /// <summary>
        /// Each string equals a property's name and its fourth DisplayProperty argument, so
        /// renaming a property means changing both.
        /// </summary>
        public override LORRAVIAPropertyTree buildTree(IStagedProject proj)
        {
            LORRAVIAPropertyTree lorraviaProps = new LORRAVIAPropertyTree(this);

            lorraviaProps.AddNodeToRoot("OuterDiameter");
            lorraviaProps.AddNodeToRoot("InnerDiameter");
            lorraviaProps.AddNodeToRoot("AnchorCapacity");

            return lorraviaProps;
        }
    }

}
