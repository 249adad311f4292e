using System.Collections.Generic;
using System;
using System.Linq;
using System.IO;
using System.Windows;
using System.Reflection;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    /// <summary>
    /// Holds the tieback or dowel products read from one data file and answers lookups by GUID or
    /// by manufacturer, type and designation.
    /// </summary>
    public class GroutedTiebackFullyBondedPropertiesCollection : IGenericManufacturerCollection
    {
        private List<GroutedTiebackFullyBondedPropertiesLibraryTemplate> properties;

        /// <summary>
        /// Initializes properties based on csv file.
        /// </summary>
        public bool InitializeLibrary(bool is_tieback, Units units)
        {
            // The list is reset first so that a failed read leaves it empty rather than null.
            properties = new List<GroutedTiebackFullyBondedPropertiesLibraryTemplate>();
            string basePath = System.Reflection.Assembly.GetExecutingAssembly().Location;

            // The data file is looked up in the Data folder next to the running assembly, not in
            // the working directory.
            string path = Path.Combine(Path.GetDirectoryName(basePath), is_tieback ?
                @"Data\Grouted Tieback Properties.csv" : @"Data\Grouted Dowels_Fully Bonded Properties.csv");

            try
            {
                // The first line is a header and is skipped. fromCsv returns null for lines that
                // have too few fields, and those are left out.
                properties = File.ReadAllLines(path).Skip(1).Select(v => GroutedTiebackFullyBondedPropertiesLibraryTemplate.fromCsv(v, is_tieback, units)).Where(p => p != null).ToList();
            }
            catch (IOException e)
            {
                // Only IOException is caught; a parse error in a row is thrown to the caller.
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Gets GUID based off an unique manufacturer, type, and designation.
        /// </summary>
        public string GetGUID(string manufacturer, string type, string designation)
        {
            var guid = properties.Find(r => r.Manufacturer == manufacturer && r.Type == type && r.Designation == designation)?.GUID;

            // When there is no match, it falls back to the first manufacturer, then its first
            // type, then that type's first designation, so the result points to a real product.
            if (String.IsNullOrEmpty(guid)) //Add defensive check because of changes in the CommonTypes JSON. This will default to the first available designation if some unforeseen errors occur.
            {
                manufacturer = GetManufacturerList().FirstOrDefault();
                type = GetTypeList(manufacturer).FirstOrDefault();
                designation = GetDesignationList(manufacturer, type).FirstOrDefault();

                // The fallback values are taken from the list, so they name a row; an empty list
                // returns an empty string.
                if (manufacturer != null && type != null && designation != null)
                    guid = properties.Find(r => r.Manufacturer == manufacturer && r.Type == type && r.Designation == designation)?.GUID;
            }

            // Callers get an empty string, never null.
            return guid ?? string.Empty;
        }

        public bool GetGUIDExists(string manufacturer, string type, string designation)
        {
            var guid = properties.Find(r => r.Manufacturer == manufacturer && r.Type == type && r.Designation == designation)?.GUID;
            return !String.IsNullOrEmpty(guid);
        }

        /// <summary>
        /// Checks to see if the provided GUID exists within the current database of Supports.
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public override bool CheckExists(string guid)
        {
            return (from p in properties
                    where p.GUID == guid
                    select p).FirstOrDefault() != null;  
        }

        /// <summary>
        /// Gets a template based on the provided GUID.
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public GroutedTiebackFullyBondedPropertiesLibraryTemplate GetTemplate(string guid)
        {
            return (from p in properties
                    where p.GUID == guid
                    select p).FirstOrDefault();
        }
        /// <summary>
        /// Gets list of known manufacturers.
        /// </summary>
        public override List<string> GetManufacturerList()
        {
            List<string> list = new List<string>();

            for (int i = 0; i < properties.Count; i++)
            {
                // Unless all common types are shown, only enabled manufacturers are listed; the
                // enabled list is read again for every product row.
                if (!((LORRAVIAApp)Application.Current).ShowAllCommonTypes)
                {
                    EnabledManufacturersCollection.InitializeLibrary();
                    EnabledManufacturersCollection eml = new EnabledManufacturersCollection();
                    List<string> enabledList = eml.GetEnabledManufacturers();

                    for (int j = 0; j < enabledList.Count; j++)
                    {
                        if (enabledList[j] == properties[i].Manufacturer)
                            list.Add(properties[i].Manufacturer);
                    }
                }
                else
                    list.Add(properties[i].Manufacturer);
            }

            // Products from the same manufacturer would add duplicates, so they are removed here
            // while keeping first-seen order.
            return list.Distinct().ToList();
        }
        /// <summary>
        /// Gets manufacturer based on the provided GUID.
        /// </summary>
        public string GetManufacturer(string guid)
        {
            return properties.Find(r => r.GUID == guid)?.Manufacturer;
        }
        /// <summary>
        /// Gets the type based on the provided GUID.
        /// </summary>
        public string GetType(string guid)
        {
            return properties.Find(r => r.GUID == guid)?.Type;
        }
        /// <summary>
        /// Gets the list of types for a manufacturer provided
        /// </summary>
        public List<string> GetTypeList(string manufacturer)
        {
            return (from prop in properties
                    where prop.Manufacturer == manufacturer
                    select prop.Type).ToList().Distinct().ToList();
        }
        /// <summary>
        /// Gets a list of designations based on the proivded manufacturer and geogrid type.
        /// </summary>
        public List<string> GetDesignationList(string manufacturer, string type)
        {
            return (from prop in properties
                    where prop.Manufacturer == manufacturer && prop.Type == type
                    select prop.Designation).ToList().Distinct().ToList();
        }

        public override string GetReference(string guid)
        {
            return properties.Find(r => r.GUID == guid)?.Reference;
        }

        public override string GetReferenceHyperlink(string guid)
        {
            return properties.Find(r => r.GUID == guid)?.ReferenceHyperlink;
        }
    }
}
