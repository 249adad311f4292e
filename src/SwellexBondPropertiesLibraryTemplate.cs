using System;
using System.Windows;
using System.Globalization;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class SwellexBondPropertiesLibraryTemplate
    {
        // Properties        
        public string RockType { get; set; }        // Rock type class.
        public string Type { get; set; }            // Hole type based upon the bit size.
        public string Strength { get; set; }        // Strength of the anchor.
        public string BondShearStiffness { get; set; }  // Shear stiffness of the anchor, converted from mm to m for rockfall.

        // Default Constructor
        public SwellexBondPropertiesLibraryTemplate(string rockType, string type, string strength, string stiffness)
        {
            RockType = rockType;
            Type = type;
            // The file's decimals are read with a dot whatever the machine's culture.
            double strengthD = double.Parse(strength, CultureInfo.InvariantCulture);
            // Scaled by 1e3, e.g. a file value of 0.12 becomes "120".
            strengthD *= 1e3; // to convert to kN/m
            Strength = strengthD.ToString();

            double stiffnessD = double.Parse(stiffness, CultureInfo.InvariantCulture);
            // Same 1e3 scale, e.g. 2.5 becomes "2500".
            stiffnessD *= 1e3; // to convert to kN/m
            BondShearStiffness = stiffnessD.ToString();
        }

        public static SwellexBondPropertiesLibraryTemplate fromCsv(string line)
        {
            var values = line.Split(CommonTypesDefinitions.CSVSPLIT);

            // Short rows give null, which the collection leaves out.
            if (values.Length >= 4)
            {
                return new SwellexBondPropertiesLibraryTemplate(
                    values[0],
                    values[1],
                    values[2],
                    values[3]
                  );
            }
            return null;
        }
    }
}
