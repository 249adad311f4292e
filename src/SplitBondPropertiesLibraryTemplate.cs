using System.Windows;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class SplitBondPropertiesLibraryTemplate
    {
        // Properties        
        public string BitSize { get; set; }         // Bit around the middle of the Split Set.
        public string Type { get; set; }            // Hole type based upon the bit size.
        public string Strength { get; set; }        // Strength of the anchor.

        // Default Constructor
        public SplitBondPropertiesLibraryTemplate(string bitSize, string type, string strength)
        {
            BitSize = bitSize;
            Type = type;
            Strength = strength;
        }

        public static SplitBondPropertiesLibraryTemplate fromCsv(string line)
        {
            // Column 1 is skipped; the row keeps columns 0, 2 and 3 as bit size, type and
            // strength.
            var values = line.Split(CommonTypesDefinitions.CSVSPLIT);

            // Rows with fewer than four fields give null, which the collection leaves out.
            if (values.Length >= 4)
            {
                return new SplitBondPropertiesLibraryTemplate(
                    values[0],
                    values[2],
                    values[3]
                  );
            }
            return null;
        }
    }
}
