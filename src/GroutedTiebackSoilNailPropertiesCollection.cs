/*
 * Loads nut and plate rows from one of two CSV files in a Data folder beside the executing
 * assembly, then answers lookups by GUID or by manufacturer, type, designation, nut and plate.
 * Every query is a linear search that takes the first match. InitializeLibrary must run first,
 * because the list is null until then. The list methods feed cascading selection from manufacturer
 * to type, designation, nut and plate. The nut and plate lists are led by NONE_SELECTED.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows;
using LORRAVIA.Unit;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class GroutedTiebackSoilNailPropertiesCollection : IGenericManufacturerCollection
    {
        /// <summary>
        /// Null until InitializeLibrary runs; row order follows the file.
        /// </summary>
        private List<GroutedTiebackSoilNailPropertiesLibraryTemplate> properties;

        public bool InitializeLibrary(bool is_soil_nail, Units units)
        {
            // Set to an empty list first, so a failed read leaves no rows rather than a null list.
            properties = new List<GroutedTiebackSoilNailPropertiesLibraryTemplate>();

            // is_soil_nail chooses between the soil nail file and the grouted tieback file.
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), is_soil_nail ? @"Data\Soil Nail Properties (with Nut and Bearing Plate).csv" : @"Data\Grouted Tiebacks Properties (with Nuts and Bearing Plates).csv");

            try
            {
                // Skip(1) drops the header row, and rows with too few fields (null from fromCsv)
                // are dropped. Only IOException is caught, so a parse error in a row propagates to
                // the caller.
                properties = File.ReadAllLines(path)
                .Skip(1)
                .Select(v => GroutedTiebackSoilNailPropertiesLibraryTemplate.fromCsv(v, is_soil_nail, units))
                .Where(p => p != null).ToList();
            }
            catch (IOException E)
            {
                // The user sees the error and the caller gets false, with an empty library.
                MessageBox.Show(E.Message);
                return false;
            }
            return true;
        }

        public string GetGUID(string manufacturer, string type,  string designation, string nut_type = CommonTypesDefinitions.NONE_SELECTED, string plate_type = CommonTypesDefinitions.NONE_SELECTED)
        {
            // A nut or plate argument for which isEmptyValueOrNull holds matches any row.
            var property = properties.Find(r => ((r.Manufacturer == manufacturer) && (r.Type == type) && (r.Designation == designation) && (r.NutType == nut_type || CommonTypesDefinitions.isEmptyValueOrNull(nut_type)) && (r.PlateType == plate_type || CommonTypesDefinitions.isEmptyValueOrNull(plate_type))))?.GUID;

            // When no row of this bar has that nut and plate, its first row is taken.
            if (string.IsNullOrEmpty(property))
                property = properties.Find(r => r.Manufacturer == manufacturer && r.Type == type && r.Designation == designation)?.GUID;

            // When the bar is unknown, the lookup falls back to the first manufacturer, type and
            // designation with wildcard nut and plate, which come from existing rows.
            if (string.IsNullOrEmpty(property))
            {
                //The default manufacturer, type, and designation
                manufacturer = GetManufacturerList().FirstOrDefault();
                type = GetTypeList(manufacturer).FirstOrDefault();
                designation = GetDesignationList(manufacturer, type).FirstOrDefault();

                // With an empty library every FirstOrDefault is null, no search runs, and an empty
                // string is returned.
                if (manufacturer != null && type != null && designation != null)
                    property = properties.Find(r => r.Manufacturer == manufacturer && r.Type == type && r.Designation == designation)?.GUID;
            }

            // Never null: a caller gets either a GUID or an empty string.
            return property ?? string.Empty;
        }

        public bool GetGUIDExists(string manufacturer, string type, string designation, string nut_type = CommonTypesDefinitions.NONE_SELECTED, string plate_type = CommonTypesDefinitions.NONE_SELECTED)
        {
            // Unlike GetGUID, the plate is a wildcard only when it is exactly NONE_SELECTED, and
            // there is no fallback, so this tells whether the requested combination itself exists.
            return !string.IsNullOrEmpty(properties.Find(r => ((r.Manufacturer == manufacturer) && (r.Type == type) && (r.Designation == designation) && (r.NutType == nut_type || CommonTypesDefinitions.isEmptyValueOrNull(nut_type)) && (r.PlateType == plate_type || plate_type == CommonTypesDefinitions.NONE_SELECTED)))?.GUID);
        }

        public override bool CheckExists(string guid)
        {
            return properties.Where(p => p.GUID == guid).FirstOrDefault() != null;
        }

        public GroutedTiebackSoilNailPropertiesLibraryTemplate GetTemplate(string guid)
        {
            return properties.Where(p => p.GUID == guid).FirstOrDefault();
        }

        public override List<string> GetManufacturerList()
        {
            List<string> manufacturerList = new List<string>();
            for (int i = 0; i < properties.Count; i++)
            {
                // Requires Application.Current to be a LORRAVIAApp. When not every type is shown,
                // the enabled list is reloaded for each row and only enabled manufacturers are
                // kept.
                if (!((Application.Current as LORRAVIAApp).ShowAllCommonTypes))
                {
                    EnabledManufacturersCollection.InitializeLibrary();
                    EnabledManufacturersCollection e = new EnabledManufacturersCollection();
                    List<string> mlist = e.GetEnabledManufacturers();
                    for (int j = 0; j < mlist.Count; j++)
                    {
                        if (mlist[j] == properties[i].Manufacturer)
                        {
                            manufacturerList.Add(properties[i].Manufacturer);
                        }
                    }
                }
                else
                {
                    manufacturerList.Add(properties[i].Manufacturer);
                }
                
            }
            
            // Distinct keeps the order of first appearance in the file.
            return manufacturerList.Distinct().ToList();
        }

        public string GetManufacturer(string guid)
        {
            return properties.Find(r => r.GUID==guid)?.Manufacturer;
        }

        public string GetType(string guid)
        {
            return properties.Find(r => r.GUID == guid)?.Type;
        }

        public List<string> GetTypeList(string manufacturer)
        {
            // Types of the manufacturer, in file order without repeats.
            return properties.Where(p => p.Manufacturer == manufacturer).ToList().Select(prop => prop.Type).Distinct().ToList();
        }

        public List<string> GetDesignationList(string manufacturer, string type)
        {
            return properties.Where(p => p.Manufacturer == manufacturer && p.Type == type).ToList().Select(prop => prop.Designation).Distinct().ToList();
        }

        public List<string> GetNutTypeList(string manufacturer, string type, string designation)
        {
            // NONE_SELECTED always comes first; Distinct also removes a row value equal to it.
            List<string> nutList = new List<string>
            {
                CommonTypesDefinitions.NONE_SELECTED
            };
            nutList.AddRange(properties.Where(p => p.Manufacturer == manufacturer && p.Designation == designation && p.Type == type).ToList().Select(prop => prop.NutType).ToList());

            return nutList.Distinct().ToList();
        }

        public List<string> GetPlateTypeList(string manufacturer, string type, string designation, string nutType)
        {
            List<string> plateList = new List<string>
            {
                CommonTypesDefinitions.NONE_SELECTED
            };
            // A nut of NONE_SELECTED matches only rows whose nut is literally that value, so the
            // list is usually just NONE_SELECTED.
            plateList.AddRange(properties.Where(p => p.Manufacturer == manufacturer && p.Type == type && p.Designation == designation && p.NutType == nutType).ToList().Select(prop => prop.PlateType).ToList());

            return plateList.Distinct().ToList();
        }

        public double GetNutCapacity(string guid)
        {
            // An unknown GUID has no capacity.
            return properties.Find(r => r.GUID == guid)?.NutCapacity ?? 0.0;
        }

        public double GetPlateCapacity(string guid)
        {
            // An unknown GUID gives 0.
            return properties.Find(r => r.GUID == guid)?.PlateCapacity ?? 0.0;
        }

        public override string GetReference(string guid)
        {
            // Null for an unknown GUID, as for the hyperlink below.
            return properties.Find(r => r.GUID == guid)?.Reference;
        }

        public override string GetReferenceHyperlink(string guid)
        {
            return properties.Find(r => r.GUID == guid)?.ReferenceHyperlink;
        }
    }
}
