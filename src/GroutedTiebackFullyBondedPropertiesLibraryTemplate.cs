/*
 * Represents one row of the grouted tieback or fully bonded dowel library, with bolt diameter,
 * modulus and tensile capacity held as display strings. fromCsv splits a line and picks column
 * positions by which file it came from, returning null when the line has too few fields. The main
 * constructor converts each numeric field from English units into the caller's Units and rounds
 * it. The copy constructor copies the stored strings as they are. buildTree then shows the three
 * values as read-only nodes in a property tree.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class GroutedTiebackFullyBondedPropertiesLibraryTemplate : GenericPropertiesLibraryTemplate
    {
        #region Public Properties, 
        [DisplayProperty("Bolt Diameter", "[0,inf)", Unit.UnitType.DETAILED_DIMENSION, "BoltDiameter")]
        [ReadOnly(true)]
        public string BoltDiameter { get; private set; }

        [DisplayProperty("Bolt Modulus, E", "[0,inf)", Unit.UnitType.PRESSURE, "BoltModulus")]
        [ReadOnly(true)]
        public string BoltModulus { get; private set; }

        [DisplayProperty("Tensile Capacity", "[0,inf)", Unit.UnitType.FORCE_SHORT, "Capacity")]
        [ReadOnly(true)]
        public string Capacity { get; private set; }
        #endregion
        #region Constructors, 
        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="other"></param>
        public GroutedTiebackFullyBondedPropertiesLibraryTemplate(GroutedTiebackFullyBondedPropertiesLibraryTemplate other)
        {
            // Values are copied as stored strings, so the copy keeps the units of the original and
            // no conversion runs again.
            this.GUID = other.GUID;
            this.Manufacturer = other.Manufacturer;
            this.Type = other.Type;
            this.Designation = other.Designation;
            this.BoltDiameter = other.BoltDiameter;
            this.BoltModulus = other.BoltModulus;
            this.Capacity = other.Capacity;
            this.Reference = other.Reference;
            this.ReferenceHyperlink = other.ReferenceHyperlink;
        }

        /// <summary>
        /// Uses a CSV entry to generate material properties.
        /// </summary>
        public GroutedTiebackFullyBondedPropertiesLibraryTemplate(Units units, string guid, string manufacturer, string type, string designation, string boltDiameter, string modulus, string capacity, string reference, string referenceHyperlink) : base(guid, manufacturer, reference)
        {
            this.Type = type;
            this.Designation = designation;

            // The source values are treated as English units, and SpecialConversions maps them
            // from this Units object to the caller's units.
            Units wholeArea = new Units();
            wholeArea.Unit_System = Units.UnitSystem.ENGLISH;

            // A field equal to EMPTY_VALUE is stored verbatim instead of being parsed, so entries
            // without a value keep the marker string.
            if (boltDiameter != CommonTypesDefinitions.EMPTY_VALUE)
            {
                // The data file's decimals are read with a dot whatever the machine's culture.
                double db = Math.Round(Units.SpecialConversions(Double.Parse(boltDiameter, CultureInfo.InvariantCulture), wholeArea, units, Unit.UnitType.DETAILED_DIMENSION, 3), CommonTypesDefinitions.SIGFIGS);
                this.BoltDiameter = db.ToString();
            }
            else
                this.BoltDiameter = boltDiameter;

            if (modulus != CommonTypesDefinitions.EMPTY_VALUE)
            {
                // The file's modulus is multiplied by 1,000,000 before conversion, so a value of
                // 29 enters SpecialConversions as 29000000.
                double mod = Math.Round(Units.SpecialConversions(Convert.ToDouble(modulus, CultureInfo.InvariantCulture) * 1000000, wholeArea, units, Unit.UnitType.PRESSURE, 3), CommonTypesDefinitions.SIGFIGS);
                this.BoltModulus = mod.ToString();
            }
            else
                this.BoltModulus = modulus;

            if(capacity != CommonTypesDefinitions.EMPTY_VALUE)
            {
                double cap = Math.Round(Units.SpecialConversions(Double.Parse(capacity, CultureInfo.InvariantCulture), wholeArea, units, Unit.UnitType.FORCE_SHORT, 3), CommonTypesDefinitions.SIGFIGS);
                this.Capacity = cap.ToString();
            }
            else
                this.Capacity = capacity;

            this.ReferenceHyperlink = referenceHyperlink;
        }
        #endregion
        #region User Input

        public static GroutedTiebackFullyBondedPropertiesLibraryTemplate fromCsv(string line, bool is_tieback, Units units)
        {
            string[] values = line.Split(CommonTypesDefinitions.SEMICOLON_SPLIT);

            // Tieback rows need at least 27 fields and use column 5 for diameter, 14 for modulus
            // and 13 for capacity, with reference and link in columns 25 and 26. A tieback line
            // with 26 fields returns null.
            if (is_tieback && values.Length >= 27)
            {

                var result = new GroutedTiebackFullyBondedPropertiesLibraryTemplate(units,
                    values[0],
                    values[1],
                    values[2],
                    values[3],
                    values[5],
                    values[14],
                    values[13],
                    values[25],
                    values[26]);
                return result;
            }
            else if (!is_tieback && values.Length >= 36)
            {
                var result = new GroutedTiebackFullyBondedPropertiesLibraryTemplate(units,
                    values[0],
                    values[1],
                    values[2],
                    values[3],
                    values[14],
                    values[22],
                    values[23],
                    values[35],
                    values.Length >= 37 ? values[36] : string.Empty);
                return result;
            }

            return null;
        }
        #endregion
        #region Properties Tree, 
        public override LORRAVIAPropertyTree buildTree(IStagedProject proj)
        {
            var t = new LORRAVIAPropertyTree(this);
            // Adds the three unit-converted values under the root by property name, each with no
            // filter.
            t.AddNodeToRoot("BoltDiameter", eLORRAVIAPropertyTreeFilters.NONE);
            t.AddNodeToRoot("BoltModulus", eLORRAVIAPropertyTreeFilters.NONE);
            t.AddNodeToRoot("Capacity", eLORRAVIAPropertyTreeFilters.NONE);
            return t;
        }
        #endregion
    }
}
