/*
 * Builds a library entry holding three read-only display values (tributary area, bolt modulus and
 * capacity) from one row of a delimited library file. fromCsv splits the row, picks fields by one
 * of two fixed column layouts and passes them to the main constructor. The constructor converts
 * each numeric field from metric into the caller's units and stores it as text. buildTree exposes
 * the three values as root nodes of a property tree, and the copy constructor duplicates an
 * existing entry field by field.
 */
using LORRAVIA.Unit;
using System;
using System.ComponentModel;
using System.Runtime.Remoting.Channels;
using System.Globalization;

namespace LORRAVIA.Manufacturer.SupportLibraries
{ 
    public class SwellexSplitPropertiesLibraryTemplate : GenericPropertiesLibraryTemplate
    { 
        /// <summary>
        /// Held as text so the empty-value marker from the file can be kept in place of a number.
        /// The private setter means only the constructors assign it.
        /// </summary>
        [DisplayProperty("Tributary Area", "[0,inf)", UnitType.Area, "TributaryArea")]
        [ReadOnly(true)]
        public string TributaryArea { get; private set; }

        

        [DisplayProperty("Bolt Modulus", "[0,inf)", UnitType.Stress, "BoltModulus")]
        [ReadOnly(true)]
        public string BoltModulus { get; private set; }



        /// <summary>
        /// The shown label reads Tensile Strength, but the tree and the copy constructor refer to
        /// this value by the name Capacity.
        /// </summary>
        [DisplayProperty("Tensile Strength", "[0,inf)", UnitType.Force, "Capacity")]
        [ReadOnly(true)]
        public string Capacity { get; private set; }

        

        /// <summary>
        /// Copies every stored field, including the already converted strings, so no unit
        /// conversion or rounding runs a second time.
        /// </summary>
        public SwellexSplitPropertiesLibraryTemplate(SwellexSplitPropertiesLibraryTemplate other) 
        { 
            this.GUID = other.GUID;
            this.Manufacturer = other.Manufacturer;
            this.Type = other.Type;
            this.Designation = other.Designation;
            this.TributaryArea  = other.TributaryArea ;
            this.BoltModulus = other.BoltModulus;
            this.Capacity = other.Capacity;
            this.Reference = other.Reference;
            this.ReferenceHyperlink = other.ReferenceHyperlink;
        }
        /// <summary>
        /// Every numeric argument is text in metric units, read with the invariant culture, or else
        /// the empty-value marker. Each one is converted into the supplied units and then rounded
        /// to CommonTypesDefinitions.SIGFIGS decimal places, since Math.Round counts fractional
        /// digits. A non-numeric string other than the marker makes the parse throw.
        /// </summary>
        public SwellexSplitPropertiesLibraryTemplate(Units units, string guid, string manufacturer, string type, 
            string designation, string tributaryArea, string modulus, 
            string capacity, string reference, string referenceHyperlink) : base(
                guid, manufacturer, reference)
        { 
            this.Manufacturer = manufacturer;
            this.Type = type;
            this.Designation = designation;
            // Describes the units of the incoming values: the file data is always taken as metric,
            // whatever the project uses.
            Units csv_units = new Units();
            csv_units.Unit_System = Units.UnitSystem.METRIC;

            // The empty-value marker is stored unchanged, which keeps a blank cell blank instead
            // of turning it into zero.
            if (tributaryArea != CommonTypesDefinitions.EMPTY_VALUE)
            {
                double temp = Math.Round(Units.SpecialConversions(double.Parse(tributaryArea, CultureInfo.InvariantCulture), 
                    csv_units, units, UnitType.Area, 3), CommonTypesDefinitions.SIGFIGS);
                // The parse uses the invariant culture, but ToString uses the current culture. A
                // result of 1.5 is therefore shown as "1,5" under a culture that uses a decimal
                // comma.
                this.TributaryArea = temp.ToString();
            }
            else 
            { 
                this.TributaryArea = tributaryArea;
            }

            if (modulus != CommonTypesDefinitions.EMPTY_VALUE)
            {
                // The file value is multiplied by 1000 before conversion, so a file value of 2
                // enters the conversion as 2000.
                double temp = Math.Round(Units.SpecialConversions(Convert.ToDouble(modulus, CultureInfo.InvariantCulture)*1000, 
                    csv_units, units, UnitType.Stress, 3), CommonTypesDefinitions.SIGFIGS);
                this.BoltModulus = temp.ToString();
            }
            else 
            { 
                this.BoltModulus = modulus;
            }

            if (capacity != CommonTypesDefinitions.EMPTY_VALUE)
            {
                double temp = Math.Round(Units.SpecialConversions(double.Parse(capacity, CultureInfo.InvariantCulture), 
                    csv_units, units, UnitType.Force, 3), CommonTypesDefinitions.SIGFIGS);
                this.Capacity = temp.ToString();
            }
            else 
            { 
                this.Capacity = capacity;
            }

            
            this.ReferenceHyperlink = referenceHyperlink;
        }

        /// <summary>
        /// Returns null when the row has too few fields for the chosen layout, so callers must
        /// check the result. For example, a 24-field row fails the Swellex layout, which needs 25
        /// fields.
        /// </summary>
        public static SwellexSplitPropertiesLibraryTemplate fromCsv(string line,bool is_swellex, Units units)
        {
            string[] values = line.Split(CommonTypesDefinitions.SEMICOLON_SPLIT);
            if (is_swellex == true && values.Length >= 25) 
            { 
                // In this layout tributary area comes from column 11, modulus from column 14 and
                // capacity from column 13. The modulus column comes after the capacity column.
                return new SwellexSplitPropertiesLibraryTemplate(units, values[0],values[1],values[2],
                    values[3],values[11],values[14],values[13],values[23], values[24]);
            }
            else if (is_swellex == false && values.Length >= 28)
            { 
                // The other layout needs at least 28 fields and reads tributary area, modulus and
                // capacity from columns 9, 16 and 14, with the reference fields in columns 26 and
                // 27.
                return new SwellexSplitPropertiesLibraryTemplate(units, values[0], values[1], values[2],
                    values[3], values[9], values[16], values[14], values[26], values[27]);
            }
            else 
            { 
                return null;
            }
        }
         /// <summary>
         /// The nodes are added in a fixed order: capacity first, then tributary area, then bolt
         /// modulus.
         /// </summary>
         public override LORRAVIAPropertyTree buildTree(IStagedProject proj)
        { 
            LORRAVIAPropertyTree tree = new LORRAVIAPropertyTree(this);
            tree.AddNodeToRoot(nameof(this.Capacity));
            tree.AddNodeToRoot(nameof(this.TributaryArea));
            tree.AddNodeToRoot(nameof(this.BoltModulus));
            return tree;
        }
    }
}
