/*
 * Holds one nut catalogue row as eight unconverted strings. fromCsv splits on CSVSPLIT and keeps
 * fields 0 to 2, 4 to 7 and 11, so fields 3, 8, 9 and 10 are never read.
 */
using System;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class NutPropertiesLibraryTemplate
    {
        public string Manufacturer { get; set; }
        public string Type { get; set; }
        public string Designation { get; set; }
        public string Diameter { get; set; }
        public string WidthAcrossFlats { get; set; }
        public string WidthAcrossCorners { get; set; }
        public string Thickness { get; set; }
        public string Capacity { get; set; }

        public NutPropertiesLibraryTemplate(string manufacturer, string type, string designation, string diameter,
            string widthAcrossFlats, string widthAcrossCorners, string thickness, string capacity)
        {
            Manufacturer = manufacturer;
            Type = type;
            Designation = designation;
            Diameter = diameter;
            WidthAcrossFlats = widthAcrossFlats;
            WidthAcrossCorners = widthAcrossCorners;
            Thickness = thickness;
            Capacity = capacity;
        }

        public static NutPropertiesLibraryTemplate fromCsv(string line)
        {
            string[] values = line.Split(CommonTypesDefinitions.CSVSPLIT);
            // Short rows yield null rather than throwing; the collection leaves them out.
            if (values.Length >= 12)
            {
                // Mapping: 0 manufacturer, 1 type, 2 designation, 4 diameter, 5 width across
                // flats, 6 width across corners, 7 thickness, 11 capacity.
                return new NutPropertiesLibraryTemplate(values[0], values[1], values[2], values[4], values[5], values[6], values[7], values[11]);
            }

            return null;
        }
    }
}
