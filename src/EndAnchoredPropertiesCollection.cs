/*
 * Loads end-anchored bolt rows from a semicolon-separated data file beside the executing assembly
 * into an in-memory list. It then answers lookups on that list, either by GUID or by the
 * manufacturer, type and designation triple that a cascading selection builds. InitializeLibrary
 * must run before any other member: until then the list is null, and every lookup throws
 * NullReferenceException. The manufacturer list is narrowed to enabled manufacturers unless the
 * application's ShowAllCommonTypes flag is set, and GetGUID's fallback goes through that narrowed
 * list.
 */
using LORRAVIA.GenericViewModel;
using LORRAVIA.Unit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class EndAnchoredPropertiesCollection : IGenericManufacturerCollection
    {
        #region Fields
        /// <summary>
        /// Filled only by InitializeLibrary; each entry comes from one data row that had enough
        /// fields.
        /// </summary>
        private List<EndAnchoredPropertiesLibraryTemplate> properties;
        #endregion

        #region Functions

        public bool InitializeLibrary(Units units)
        {
            // The list is reset before reading, so a failed read leaves it empty rather than
            // holding rows from an earlier call.
            properties = new List<EndAnchoredPropertiesLibraryTemplate>();

            // The path is resolved against the assembly's folder, not the working directory.
            var filepath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Data\End Anchored Properties.csv");

            // A missing file or folder raises an IOException subtype and is handled below. A value
            // that fails Double.Parse inside a row's constructor throws FormatException, which is
            // not caught here.
            try
            {
                // Skip(1) drops the header row. Rows with too few fields are left out.
                properties = File.ReadAllLines(filepath).Skip(1).Select(v => EndAnchoredPropertiesLibraryTemplate.fromCsv(v, units)).Where(p => p != null).ToList();
            }
            catch (IOException ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unknown or partial selections fall back to the first manufacturer, then its first type,
        /// then its first designation, and take that row's GUID. If any step gives null, the
        /// result is string.Empty.
        /// </summary>
        public string GetGUID(string manufacturer, string type, string designation)
        {
            var property = properties.Find(r => r.Manufacturer == manufacturer && r.Type == type && r.Designation == designation);

            var guid = property?.GUID;

            if (string.IsNullOrEmpty(guid))
            {
                manufacturer = this.GetManufacturerList().FirstOrDefault();
                type = this.GetTypeList(manufacturer).FirstOrDefault();
                designation = this.GetDesignationList(manufacturer, type).FirstOrDefault();

                // FirstOrDefault yields null when a list is empty, e.g. when no enabled
                // manufacturer has rows. This guard then skips the second search, and the method
                // returns string.Empty.
                if (manufacturer != null && type != null && designation != null)
                {
                    guid = properties.Find(r => r.Manufacturer == manufacturer && r.Type == type && r.Designation == designation)?.GUID;
                }
            }

            return guid ?? string.Empty;
        }

        /// <summary>
        /// Unlike GetGUID there is no fallback: an unknown triple, or a row whose GUID field is
        /// empty, returns false.
        /// </summary>
        public bool GetGUIDExists(string manufacturer, string type, string designation)
        {
            var property = properties.Find(r => r.Manufacturer == manufacturer && r.Type == type && r.Designation == designation);

            var guid = property?.GUID;

            return !string.IsNullOrEmpty(guid);
        }

        /// <summary>
        /// If two rows share a GUID, this method and every other GUID lookup here take the first
        /// row in file order.
        /// </summary>
        public override bool CheckExists(string guid)
        {
            return properties.Where((p) => p.GUID == guid).FirstOrDefault() != null;
        }
        public EndAnchoredPropertiesLibraryTemplate GetTemplate(string guid)
        {
            return properties.Where((p) => p.GUID == guid).FirstOrDefault();
        }

        public override List<string> GetManufacturerList()
        {
            List<string> manufacturers = new List<string>();
            // The enabled-manufacturer library is initialised on each call, before a new instance
            // is queried.
            EnabledManufacturersCollection.InitializeLibrary();
            var enab = new EnabledManufacturersCollection();
            var manufacs = enab.GetEnabledManufacturers();

            for (int i = 0; i < properties.Count; i++)
            {
                // The flag is read once per row. When it is false, a row's manufacturer is kept
                // only if it exactly equals an enabled name. For example, rows A, B, A with only A
                // enabled collect A, A, and Distinct below reduces that to one A.
                if (!(Application.Current as LORRAVIAApp).ShowAllCommonTypes)
                {
                    for (int j = 0; j < manufacs.Count; j++)
                    {
                        if (manufacs[j] == properties[i].Manufacturer)
                        {
                            manufacturers.Add(properties[i].Manufacturer);
                        }
                    }
                }
                else
                {
                    manufacturers.Add(properties[i].Manufacturer);
                }
            }

            var dis = manufacturers.Distinct();
            return dis.ToList();
        }

        public string GetManufacturer(string guid)
        {
            return properties.Find(r => r.GUID == guid)?.Manufacturer;
        }

        public List<string> GetTypeList(string manufacturer)
        {
            // An unknown or null manufacturer matches no row and yields an empty list. GetGUID's
            // fallback then turns that into a null type and returns string.Empty.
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
        #endregion
    }
}
