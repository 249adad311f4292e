/*
 * Loads manufacturer rows from Data\Master.csv beside the executing assembly into a static list
 * shared by every instance, then reports which manufacturers and common types are enabled.
 * InitializeLibrary must run before either query, because both read that list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class EnabledManufacturersCollection
    {
        public static List<EnabledManufacturersLibraryTemplate> properties;
        public static bool InitializeLibrary()
        {
            properties = new List<EnabledManufacturersLibraryTemplate>();
            string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string file = Path.Combine(folder, @"Data\Master.csv");

            try
            {
                // Skip(1) drops the header row. Lines with fewer than three fields become null
                // entries, which the queries skip through the null-conditional. A non-numeric
                // Enabled field throws FormatException, which this catch does not handle.
                properties = File.ReadAllLines(file).Skip(1).Select(v => EnabledManufacturersLibraryTemplate.fromCsv(v)).ToList();
            }
            catch (IOException exc)
            {
                MessageBox.Show(exc.Message);
                return false;
            }
            return true;
        }

        public List<string> GetEnabledManufacturers()
        {
            var enabledManufacturers = new List<string>();
            for (int i = 0; i < properties.Count; i++)
            {
                if (properties[i]?.Enabled == 1)
                {
                    enabledManufacturers.Add(properties[i]?.Manufacturer);
                }
            }
            return enabledManufacturers;
        }

        public List<string> GetCommonTypesEnabled()
        {
            var commonTypesEnabled = new List<string>();
            for (int i = 0; i < properties.Count; i++)
            {
                if (properties[i]?.Enabled == 1)
                {
                    for (int j = 0; j < properties[i].CommonTypes.Count; j++)
                    {
                        commonTypesEnabled.Add(properties[i].CommonTypes[j]);
                    }
                }
            }
            // Distinct removes common types listed by several enabled rows; manufacturer names are
            // not deduplicated.
            return commonTypesEnabled.Distinct().ToList();
        }
    }
}
