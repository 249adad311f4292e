/*
 * Holds one parsed row of the master manufacturer file: a name, an integer enabled flag and a
 * semicolon-separated list of common types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class EnabledManufacturersLibraryTemplate
    {
        public string Manufacturer { get; set; }
        public int Enabled { get; set; }
        public List<string> CommonTypes { get; set; }

        public EnabledManufacturersLibraryTemplate(string manufacturer, string enabled, string common_types)
        {
            Manufacturer = manufacturer;
            // "1" becomes 1 and null becomes 0; non-numeric text throws FormatException.
            Enabled = Convert.ToInt32(enabled);
            // "a;b" gives two entries, and an empty string gives one empty entry.
            var arrCommonTypes = common_types.Split(';');
            CommonTypes = new List<string>();
            CommonTypes = arrCommonTypes.ToList();
        }

        public static EnabledManufacturersLibraryTemplate fromCsv(string line)
        {
            var values = line.Split(CommonTypesDefinitions.CSVSPLIT);
            // Fields beyond the third are ignored.
            if (values.Length >= 3)
            {
                return new EnabledManufacturersLibraryTemplate(values[0], values[1], values[2]);
            }
            return null;
        }
    }
}
