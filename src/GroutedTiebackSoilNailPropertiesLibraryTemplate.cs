/*
 * One row of the nut and plate library. fromCsv splits a semicolon-separated line and takes
 * columns at fixed positions; the reference column depends on whether the file is for soil nails
 * or tiebacks. The constructor converts each numeric column from English units into the given
 * units, rounds it, and splits the reference into text and hyperlink. The copy constructor copies
 * every field one by one.
 */
using LORRAVIA.Unit;
using System;
using System.Globalization;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class GroutedTiebackSoilNailPropertiesLibraryTemplate : GenericPropertiesLibraryTemplate
    {
        /// <summary>
        /// Diameters and capacity stay strings so empty values pass through unchanged, while the
        /// nut and plate capacities become 0.0 when empty.
        /// </summary>
        public string OuterDiameter;
        public string InnerDiameter;
        public string Capacity;
        public string NutType;
        public double NutCapacity;
        public string PlateType;
        public double PlateCapacity;

        public GroutedTiebackSoilNailPropertiesLibraryTemplate(GroutedTiebackSoilNailPropertiesLibraryTemplate other)
        {
            GUID = other.GUID;
            Manufacturer = other.Manufacturer;
            Type = other.Type;
            Designation = other.Designation;
            OuterDiameter = other.OuterDiameter;
            InnerDiameter = other.InnerDiameter;
            Capacity = other.Capacity;
            NutType = other.NutType;
            PlateType = other.PlateType;
            NutCapacity = other.NutCapacity;
            PlateCapacity = other.PlateCapacity;
            Reference = other.Reference;
            ReferenceHyperlink = other.ReferenceHyperlink;
        }

        public GroutedTiebackSoilNailPropertiesLibraryTemplate(Units units, string guid, string manufacturer,
            string type, string designation, string outerDiameter, string innerDiameter, string capacity, string nutType, string plateType, string nutCapacity, string plateCapacity, string reference) :
            base(guid, manufacturer, reference)
        {
            Type = type;
            Designation = designation;
            // File values are always read as English units.
            Units sourceunits = new Units
            {
                Unit_System = Units.UnitSystem.English
            };

            if (!CommonTypesDefinitions.isEmptyValueOrEmptyStringOrNull(outerDiameter))
            {
                // A non-empty value that is not a number makes double.Parse throw a
                // FormatException. The converted value is rounded to SIGFIGS decimal places before
                // being turned into text.
                double d = Units.SpecialConversions(double.Parse(outerDiameter, CultureInfo.InvariantCulture), sourceunits, units, UnitType.SHORT_INCHES, 3);
                double outerdia = Math.Round(d, CommonTypesDefinitions.SIGFIGS);
                OuterDiameter = outerdia.ToString();
            }
            else
                OuterDiameter = outerDiameter;
            if (!CommonTypesDefinitions.isEmptyValueOrEmptyStringOrNull(innerDiameter))
            {
                double d = Units.SpecialConversions(double.Parse(innerDiameter, CultureInfo.InvariantCulture), sourceunits, units, UnitType.SHORT_INCHES, 3);
                double innerdia = Math.Round(d, CommonTypesDefinitions.SIGFIGS);
                InnerDiameter = innerdia.ToString();
            }
            else
                InnerDiameter = innerDiameter;
            if (!CommonTypesDefinitions.isEmptyValueOrEmptyStringOrNull(capacity))
            {
                double d = Units.SpecialConversions(double.Parse(capacity, CultureInfo.InvariantCulture), sourceunits, units, UnitType.IMPERIALFORCE, 3);
                double cap = Math.Round(d, CommonTypesDefinitions.SIGFIGS);

                Capacity = cap.ToString();
            }
            else
                Capacity = capacity;

            NutType = nutType;
            PlateType = plateType;

            if (!CommonTypesDefinitions.isEmptyValueOrEmptyStringOrNull(nutCapacity))
            {
                double nut_size = Units.SpecialConversions(double.Parse(nutCapacity, CultureInfo.InvariantCulture), sourceunits, units, UnitType.IMPERIALFORCE, 3);
                NutCapacity = Math.Round(nut_size, CommonTypesDefinitions.SIGFIGS);
            }
            else
                NutCapacity = 0.0;

            if (!CommonTypesDefinitions.isEmptyValueOrEmptyStringOrNull(plateCapacity))
            {
                double plate_size = Units.SpecialConversions(double.Parse(plateCapacity, CultureInfo.InvariantCulture), sourceunits, units, UnitType.IMPERIALFORCE, 3);
                PlateCapacity = Math.Round(plate_size, CommonTypesDefinitions.SIGFIGS);
            }
            else
                PlateCapacity = 0.0;
            
            // Example: "Catalog A. Available: X. [Accessed: Y]" splits into "Catalog A. ", "X" and
            // " Y]", giving Reference "Catalog A. " and hyperlink "X". Without "Available: " the
            // whole string becomes Reference and no hyperlink is set.
            string[] u = { "Available: ", ". [Accessed:" };
            string[] refs = reference.Split(u, StringSplitOptions.None);
            Reference = refs[0];
            if (refs.Length >= 2)
            {
                ReferenceHyperlink = refs[1];
            }
        }

        public static GroutedTiebackSoilNailPropertiesLibraryTemplate fromCsv(string line, bool is_soil_nail, Units units)
        {
            var parts = line.Split(CommonTypesDefinitions.SEMICOLON_SPLIT);

            if ((is_soil_nail && parts.Length >= 31) || (!is_soil_nail && parts.Length >= 34))
            {
                // Columns: 0 GUID, 1 manufacturer, 2 type, 3 designation, 5 nut, 6 nut capacity, 7
                // plate, 8 plate capacity, 10 and 11 diameters, 18 capacity.
                return new GroutedTiebackSoilNailPropertiesLibraryTemplate(units, parts[0], parts[1], parts[2], parts[3], parts[10], parts[11], parts[18], parts[5], parts[7], parts[6], parts[8], is_soil_nail ? parts[30] : parts[33]);
            }
            return null;
        }

        /// <summary>
        /// A raw row builds no tree; the view model supplies one.
        /// </summary>
        public override LORRAVIAPropertyTree buildTree(IStagedProject proj)
        {
            return null;
        }
    }
}
