using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    // Performs the grunt work of the library template functions
    public class SplitBondPropertiesCollection : IBondPropertiesCollection
    {
        /// <summary>
        /// Shared by every instance; stays null until InitializeLibrary runs, so the lookups below
        /// throw if called first.
        /// </summary>
        public static List<SplitBondPropertiesLibraryTemplate> properties;

        // Initializes the library of bond strengths. Should be called before using the lookup functions.
        public static bool InitializeLibrary()
        {
            // Reset first so a failed read leaves an empty list rather than a previous load.
            properties = new List<SplitBondPropertiesLibraryTemplate>();

            // Resolved beside the executing assembly, not the working directory, so the file must
            // ship in a Data folder next to the DLL.
            var path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Data\\Split Set Bond Strength.csv");

            // Only IOException is caught; other exceptions from reading or parsing propagate to
            // the caller.
            try
            {
                // Import bond strengths from .csv file
                properties = File.ReadAllLines(path)
                                     .Skip(1)
                                     .Select(v => SplitBondPropertiesLibraryTemplate.fromCsv(v)).Where(p => p != null).ToList();
            }
            catch (IOException exception)
            {
                MessageBox.Show(exception.Message);
                return false;
            }

            return true;
        }

        #region Functions
        // Function to get SplitBondPropertiesLibraryTemplate item based on bit size and type.
        public SplitBondPropertiesLibraryTemplate GetItem(string material, string type)
        {
            for (int ii = 0; ii < properties.Count; ii++)
            {
                // Returns the first match in file order, so for a duplicate bit size and type pair
                // later rows are never seen.
                if (properties[ii].BitSize == material && properties[ii].Type == type)
                {
                    return properties[ii];
                }
            }

            return null;
        }

        // Function to get a list of unique bit sizes.
        public List<string> GetMaterial()
        {
            List<string> uniqueBitSizes = new List<string>();
            for (int ii = 0; ii < properties.Count; ii++)
            {
                uniqueBitSizes.Add(properties[ii].BitSize);
            }
            uniqueBitSizes = uniqueBitSizes.Distinct().ToList();
            return uniqueBitSizes;
        }

        // Function to get bond strength value from SplitBondPropertiesCollection.
        public string GetBondStrength(string material, string type)
        {
            // Null when no row matches, rather than throwing.
            return properties.Find(r => r.BitSize == material && r.Type == type)?.Strength;
        }

        // Function to get a list of unique types based on a bit size.
        public List<string> GetType(string material)
        {
            List<string> uniqueTypes = new List<string>();
            for (int ii = 0; ii < properties.Count; ii++)
            {
                if (properties[ii].BitSize == material)
                {
                    uniqueTypes.Add(properties[ii].Type);
                }
            }
            // Distinct keeps first-seen order, so types appear in file order.
            return uniqueTypes.Distinct().ToList();
        }
        #endregion
    }
}
