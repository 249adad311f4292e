using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class SwellexBondPropertiesCollection : IBondPropertiesCollection
    {
        /// <summary>
        /// Static and shared; null until InitializeLibrary has run.
        /// </summary>
        public static List<SwellexBondPropertiesLibraryTemplate> properties;

        // Initializes the library of bond properties. Should be called before using the lookup functions.
        public static bool InitializeLibrary()
        {
            properties = new List<SwellexBondPropertiesLibraryTemplate>();

            // Resolved beside the executing assembly, so the file must ship in its Data folder.
            var path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Data\\Swellex Bond Strength.csv");

            // Only IOException is caught; a FormatException from double.Parse in the template
            // escapes this method.
            try
            {
                // Import bond properties from .csv file
                properties = File.ReadAllLines(path)
                                     .Skip(1)
                                     .Select(v => SwellexBondPropertiesLibraryTemplate.fromCsv(v)).Where(p => p != null).ToList();
            }
            catch (IOException exception)
            {
                MessageBox.Show(exception.Message);
                return false;
            }

            return true;
        }

        #region Functions
        // Function to get SwellexBondPropertiesLibraryTemplate item based on rock type and type.
        public SwellexBondPropertiesLibraryTemplate GetItem(string material, string type)
        {
            for (int ii = 0; ii < properties.Count; ii++)
            {
                // First match wins for duplicate rock type and type rows.
                if (properties[ii].RockType == material && properties[ii].Type == type)
                {
                    return properties[ii];
                }
            }
            return null;
        }

        // Function to return a list of unique rock types.
        public List<string> GetMaterial()
        {
            List<string> uniqueRockTypes = new List<string>();
            for (int ii = 0; ii < properties.Count; ii++)
            {
                uniqueRockTypes.Add(properties[ii].RockType);
            }
            uniqueRockTypes = uniqueRockTypes.Distinct().ToList();
            return uniqueRockTypes;
        }

        // Function to get bond strength value from SwellexBondPropertiesCollection.
        public string GetBondStrength(string material, string type)
        {
            // Returns the strength already scaled by 1e3 in the template, as a string.
            return properties.Find(r => r.RockType == material && r.Type == type)?.Strength;
        }

        // Function to get bond shear stiffness value from SwellexBondPropertiesCollection.
        public string GetStiffness(string material, string type)
        {
            // Null when no row matches.
            return properties.Find(r => r.RockType == material && r.Type == type)?.BondShearStiffness;
        }

        // Function to return a list of unique Types based on a rock type.
        public List<string> GetType(string material)
        {
            List<string> uniqueTypes = new List<string>();
            for (int ii = 0; ii < properties.Count; ii++)
            {
                if (properties[ii].RockType == material)
                {
                    uniqueTypes.Add(properties[ii].Type);
                }
            }
            return uniqueTypes.Distinct().ToList();
        }
        #endregion
    }
}
