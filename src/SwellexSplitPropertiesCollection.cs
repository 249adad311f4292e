/*
 * Loads one product catalogue from a CSV file beside the assembly and answers lookups over it,
 * either by GUID or by the manufacturer, type and designation triple. InitializeLibrary must run
 * first, because every other method reads the list it fills. The view model holds two instances,
 * one per catalogue file, and switches between them. Manufacturer lists are filtered by the
 * enabled manufacturers unless the application shows all common types. GetGUID falls back to the
 * first listed product when its names match nothing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    // Performs the grunt work of the library template functions
    public class SwellexSplitPropertiesCollection : IGenericManufacturerCollection
    {
        #region properties

        /// <summary>
        /// Null until InitializeLibrary runs; each entry is one product row.
        /// </summary>
        private List<SwellexSplitPropertiesLibraryTemplate> properties;

        #endregion properties

        #region Methods

        // Initializes the library of templates. Should be called 
        // before using the lookup functions to build a database of possible products
        // which users can create instances from.
        public bool InitializeLibrary(bool is_swellex, Units units)
        {
            // Reset first, so a failed read leaves an empty catalogue rather than earlier rows.
            properties = new List<SwellexSplitPropertiesLibraryTemplate>();

            // is_swellex picks the file, and units is passed on to every row parse.
            var append = is_swellex
                    ? "Data\\Swellex Properties.csv"
                    : "Data\\Split Set Properties.csv"
                ;

            var path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), append);

            try
            {
                // Import product properties from .csv file
                properties = File.ReadAllLines(path)
                                     .Skip(1)
                                     .Select(v => SwellexSplitPropertiesLibraryTemplate.fromCsv(
                                         v,
                                         is_swellex,
                                         units
                                         )).Where(p => p != null).ToList();
            }
            catch (IOException exception)
            {
                // Only IOException is caught: the message is shown, and false tells the caller the
                // catalogue is unavailable.
                MessageBox.Show(exception.Message);
                return false;
            }

            return true;
        }

        public string GetGUID(string manufacturer, string type, string designation)
        {
            // Exact match on all three names; with duplicate rows, the first one found wins.
            var rtnVal = properties.Find(r =>
                r.Manufacturer == manufacturer &&
                r.Type == type &&
                r.Designation == designation
            )?.GUID;

            if (string.IsNullOrEmpty(rtnVal))
            {
                // Falls back to the first product: the first manufacturer in GetManufacturerList,
                // its first type and its first designation. With an empty catalogue or no enabled
                // manufacturer, these come out null and the result is an empty string.
                manufacturer = GetManufacturerList().FirstOrDefault();
                type = GetTypeList(manufacturer).FirstOrDefault();
                designation = GetDesignationList(manufacturer, type).FirstOrDefault();
                if (manufacturer != null && type != null && designation != null)
                {
                    // The fallback names come from the catalogue, so they name a row.
                    rtnVal = properties.Find(r =>
                        r.Manufacturer == manufacturer &&
                        r.Type == type &&
                        r.Designation == designation
                    )?.GUID;
                }
            }

            // Never returns null; callers get an empty string when nothing matches.
            return rtnVal != null ? rtnVal : string.Empty;
        }

        /// <summary>
        /// Same match as GetGUID but without the fallback, so it reports whether the exact triple
        /// exists.
        /// </summary>
        public bool GetGUIDExists(string manufacturer, string type, string designation)
        {
            var rtnVal = properties.Find(r =>
                r.Manufacturer == manufacturer &&
                r.Type == type &&
                r.Designation == designation
            )?.GUID;

            return !string.IsNullOrEmpty(rtnVal);
        }

        public SwellexSplitPropertiesLibraryTemplate GetTemplate(string guid)
        {
            // Null when no row has this GUID.
            return properties.Where(p => p.GUID == guid).FirstOrDefault();
        }

        public override bool CheckExists(string guid)
        {
            return properties.Where(p => p.GUID == guid).FirstOrDefault() != null;
        }

        public override List<string> GetManufacturerList()
        {
            List<string> listOfTypes = new List<string>();

            // Trim listOfTypes based on the enabled manufacturers
            EnabledManufacturersCollection.InitializeLibrary();
            EnabledManufacturersCollection enabledManufacturersCollection = new EnabledManufacturersCollection();
            List<string> commonTypesEnabled = enabledManufacturersCollection.GetEnabledManufacturers();

            for (int ii = 0; ii < properties.Count; ii++)
            {
                // The flag is read for each row; when it is set, every manufacturer is listed.
                bool showAll = ((LORRAVIAApp)Application.Current).ShowAllCommonTypes;
                if (!showAll)
                {
                    // A manufacturer is added once per matching enabled entry; Distinct below
                    // removes the repeats.
                    for (int j = 0; j < commonTypesEnabled.Count; j++)
                    {
                        if (commonTypesEnabled[j] == properties[ii].Manufacturer)
                        {
                            listOfTypes.Add(properties[ii].Manufacturer);
                        }
                    }
                }
                else
                {
                    listOfTypes.Add(properties[ii].Manufacturer);
                }

            }

            // Distinct keeps first-seen order, so the manufacturer of the first listed row heads
            // the list.
            return listOfTypes.Distinct().ToList();
        }

        public string GetManufacturer(string guid)
        {
            return properties.Find(r => r.GUID == guid)?.Manufacturer;
        }

        public List<string> GetTypeList(string manufacturer)
        {
            // Types in first-seen order without repeats; the first one is the default for the tree
            // and for the GetGUID fallback.
            return properties.Where(p => p.Manufacturer == manufacturer).Select(prop => prop.Type).ToList().Distinct().ToList();
        }

        public string GetType(string guid)
        {
            return properties.Find(r => r.GUID == guid)?.Type;
        }

        public List<string> GetDesignationList(string manufacturer, string type)
        {
            return properties.Where(p => p.Manufacturer == manufacturer && p.Type == type).Select(prop => prop.Designation).ToList().Distinct().ToList();
        }

        public override string GetReference(string guid)
        {
            return properties.Find(r => r.GUID == guid)?.Reference;
        }

        public override string GetReferenceHyperlink(string guid)
        {
            return properties.Find(r => r.GUID == guid)?.ReferenceHyperlink;
        }

        #endregion Methods

    }
}
