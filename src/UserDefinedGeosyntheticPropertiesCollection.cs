/*
 * Keeps geosynthetic entries read from user CSV files, each tagged with the file it came from, and
 * lets callers browse, rename, add, remove and save them. Rows are stored in the inherited list,
 * and AddList appends the rows of one file per call. Queries narrow from file path to
 * manufacturer, production set and type. The rename methods rewrite names and rebuild GUIDs from
 * those four parts through CreateGUID, so callers must switch to the GUID a rename returns.
 * WriteLibraryToFile saves the rows of one source file to a new path.
 */
using LORRAVIA.Manufacturer.SupportLibraries;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Globalization;

namespace LORRAVIA.Manufacturer.SupportLibraries {
     public class UserDefinedGeosyntheticPropertiesCollection : GeosyntheticPropertiesCollection
    {
        /// <summary>
        /// False until the first AddList, which then clears the list; later AddList calls append.
        /// </summary>
        public bool initialized = false;

        public UserDefinedGeosyntheticPropertiesCollection()
        {
            properties = new List<GeosyntheticPropertiesLibraryTemplate>();
        }

        /// <summary>
        /// Takes over the other collection's list object itself, so additions and removals through
        /// either collection show up in both.
        /// </summary>
        public UserDefinedGeosyntheticPropertiesCollection(UserDefinedGeosyntheticPropertiesCollection other)
        {
            properties = other.properties;
            initialized = other.initialized;
        }

        /// <summary>
        /// Reading the same file twice appends its rows again; nothing here removes duplicates.
        /// </summary>
        public bool AddList(Units units, string filepath) {
            //initialize properties if it has not been initiated already
            if (!initialized) {
                properties = new List<GeosyntheticPropertiesLibraryTemplate>();
                // The flag is set before the read, so a failed first read still leaves it true
                // with an empty list.
                initialized = true;
            }
            List<UserDefinedGeosyntheticPropertiesTemplate> tmpList = new List<UserDefinedGeosyntheticPropertiesTemplate>();
            try { 
                tmpList = File.ReadAllLines(filepath)
                    .Skip(1).Select(v => UserDefinedGeosyntheticPropertiesTemplate.fromCsv(v, filepath))
                    .Where(g => g != null).ToList();
            } catch (IOException){
                // On a read failure nothing from this file is added, and rows from earlier files
                // stay in place.
                return false;
            }
            // AddRange accepts the user-defined list because it can be enumerated as the base
            // template type.
            properties.AddRange(tmpList);
            return true;
        }

        //Get GUID for full header information
        public string GetGUID(string file_path, string manufacturer, string production_set, string type) {
            string guid = properties.Find(r => r.Filepath == file_path && r.Manufacturer == manufacturer && r.ProductionSet == production_set && r.Type == type)?.GUID;
            //try again after setting GUID to first one found
            if (string.IsNullOrEmpty(guid)) {
                // The fallback skips missing and read-only files and uses the first writable
                // file's first manufacturer, set and type; with no writable file, file_path is
                // null and the empty string is returned.
                file_path = GetNonReadonlyFilepathList().FirstOrDefault();
                manufacturer = GetManufacturerList(file_path).FirstOrDefault();
                production_set = GetSetList(file_path ,manufacturer).FirstOrDefault();
                type = GetTypeList(file_path, manufacturer, production_set).FirstOrDefault();
                if (file_path != null && manufacturer != null && production_set != null && type != null) {
                    // Each fallback value comes from an existing row, so the recursive call finds
                    // a row for that combination.
                    return GetGUID(file_path, manufacturer, production_set, type);
                }
            }
            return guid ?? string.Empty;
        }

        public bool GetGUIDExists(string file_path, string manufacturer, string production_set, string type) {
            string guid = properties.Find(r => r.Filepath == file_path && r.Manufacturer == manufacturer && r.ProductionSet == production_set && r.Type == type)?.GUID;
            return !String.IsNullOrEmpty(guid);
        }

        //======================================================= FILEPATH =================================================
        public List<string> GetFilepathList() {
            List<string> filepath_list = new List<string>();

            for (int i = 0; i < properties.Count; i++) {
                filepath_list.Add(properties[i].Filepath);
            }
            return filepath_list.Distinct().ToList();
        }

        /// <summary>
        /// Builds a FileInfo for every row, not every file, so a file with many rows is checked
        /// many times; files that no longer exist are left out as well as read-only ones.
        /// </summary>
        public List<string> GetNonReadonlyFilepathList() {
            List<string> filepath_list = new List<string>();

            for (int i = 0; i < properties.Count; i++) {
                FileInfo file = new FileInfo(properties[i].Filepath);
                if (file.Exists && !file.IsReadOnly) {
                    filepath_list.Add(properties[i].Filepath);
                }
            }
            return filepath_list.Distinct().ToList();
        }

        public Dictionary<string, string> GetFilepathToNameDict() {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            List<string> filepaths = GetNonReadonlyFilepathList();
            foreach (string filepath in filepaths) {
                string name = Path.GetFileNameWithoutExtension(filepath);
                dict[filepath] = name;
            }
            return dict;
        }

        /// <summary>
        /// Two writable files with the same name in different folders, such as a\Lib.csv and
        /// b\Lib.csv, both map to "Lib"; the indexer keeps the later one without throwing.
        /// </summary>
        public Dictionary<string, string> GetNameToFilepathDict() {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            List<string> filepaths = GetNonReadonlyFilepathList();
            foreach (string filepath in filepaths) {
                string name = Path.GetFileNameWithoutExtension(filepath);
                dict[name] = filepath;
            }

            return dict;
        }


        public string GetFilepath(string guid) {
            return properties.Find(r => r.GUID == guid)?.Filepath;
        }

        public List<string> GetManufacturerList(string filepath) {
            List<string> manufacturer_list = new List<string>();

            return (from prop in properties
                        where prop.Filepath == filepath
                        select prop.Manufacturer).ToList<string>().Distinct().ToList();
        }
        //======================================================== Production Set ======================================================
        public List<string> GetSetList(string filepath, string manufacturer) {
            List<string> set_list = new List<string>();

            return (from prop in properties
                    where prop.Filepath == filepath && prop.Manufacturer == manufacturer
                    select prop.ProductionSet).ToList<string>().Distinct().ToList();
        }

        //========================================================= Type =================================================================
        public List<string> GetTypeList(string filepath, string manufacturer, string production_set) {
            List<string> type_list = new List<string>();

            return (from prop in properties
                    where prop.Filepath == filepath && prop.Manufacturer == manufacturer && prop.ProductionSet == production_set
                    select prop.Type).ToList<string>().Distinct().ToList();
        }

        /// <summary>
        /// The new entry is not checked against existing GUIDs; if it repeats one, the GUID lookups
        /// keep returning the earlier entry.
        /// </summary>
        public void AddGeotextile(UserDefinedGeosyntheticPropertiesTemplate new_prop) {
            if (properties == null) {
                properties = new List<GeosyntheticPropertiesLibraryTemplate>();
            }
            properties.Add(new_prop);
        }

        public int GetNumGeotextiles() {
            if (properties == null) {
                properties = new List<GeosyntheticPropertiesLibraryTemplate>();
            }
            return properties.Count;
        }

        //======================================================= CHANGE DATA ============================================================
        public void RemoveAtFilepath(string filepath) {
            // Removes every row loaded from that file; the file on disk is untouched.
            properties.RemoveAll(p => p.Filepath == filepath);
        }

        public void RemoveEntireManufacturer(string filepath, string manufacturer) {
            properties.RemoveAll(p => p.Filepath == filepath && p.Manufacturer == manufacturer);
        }

        public void RemoveEntireProductionSet(string filepath, string manufacturer, string production_set) {
            properties.RemoveAll(p => p.Filepath == filepath && p.Manufacturer == manufacturer && p.ProductionSet == production_set);
        }

        /// <summary>
        /// Removes every row with that GUID, not only the first.
        /// </summary>
        public void RemoveType(string guid){
            properties.RemoveAll(p => p.GUID == guid);
        }

        public string GetNextTypeName(string filepath, string manufacturer, string production_set)   {
            // The name is based on the current count. For example, with two types the suggestion
            // is "Type 3"; with only "Type 2" left it is "Type 3" too.
            return GetNextFreeName("Type", GetTypeList(filepath, manufacturer, production_set));
        }

        /// <summary>
        /// "prefix N" with N the count plus one, stepped on while that name is already taken.
        /// </summary>
        private static string GetNextFreeName(string prefix, List<string> current_list) {
            int next = current_list.Count + 1;
            while (current_list.Contains($"{prefix} {next}")) {
                next++;
            }
            return $"{prefix} {next}";
        }

        /// <summary>
        /// The loop appends at least once: "Grid" becomes "Grid (Copy)", and if that name is taken
        /// it becomes "Grid (Copy) (Copy)".
        /// </summary>
        public string GetNextTypeName(string filepath, string manufacturer, string production_set, string copy_type_name) {
            // Append copy_type_name with (Copy) until you get an unused name
            List<string> current_list = GetTypeList(filepath, manufacturer, production_set);
            do {
                copy_type_name = $"{copy_type_name} (Copy)";
            } while (current_list.Contains(copy_type_name));
            return copy_type_name;
        }

        /// <summary>
        /// Only this entry is renamed; its GUID is rebuilt from its file path, manufacturer, set
        /// and new type, so the old GUID no longer finds it.
        /// </summary>
        public string UpdateTypeName(string guid, string new_type) {
            //also have to update guid 
            UserDefinedGeosyntheticPropertiesTemplate type = GetTemplate(guid) as UserDefinedGeosyntheticPropertiesTemplate ;
            type.Type = new_type;
            type.GUID = UserDefinedGeosyntheticPropertiesTemplate.CreateGUID(type.Filepath, type.Manufacturer, type.ProductionSet, type.Type);
            return type.GUID;
        }

        public string UpdateSetName(string guid, string new_set) {
            //also have to update all guids that use this name
            UserDefinedGeosyntheticPropertiesTemplate type = GetTemplate(guid) as UserDefinedGeosyntheticPropertiesTemplate;

            // The old name is saved first because the loop renames the selected entry itself,
            // after which type.ProductionSet would no longer match the entries still to be
            // visited.
            string oldSetName = type.ProductionSet;

            foreach (UserDefinedGeosyntheticPropertiesTemplate template in properties)  {
                if (template.ProductionSet == oldSetName && template.Manufacturer == type.Manufacturer &&
                    template.Filepath == type.Filepath) {
                    template.ProductionSet = new_set;
                    template.GUID = UserDefinedGeosyntheticPropertiesTemplate.CreateGUID(type.Filepath, type.Manufacturer, new_set, template.Type);
                }
            }

            // The selected entry is among those renamed, so this is its new GUID.
            return type.GUID;
        }

        public string UpdateManufacturerName(string guid, string new_manufacturer) {
            //also have to update all guids that use this name
            UserDefinedGeosyntheticPropertiesTemplate type = GetTemplate(guid) as UserDefinedGeosyntheticPropertiesTemplate;

            // Saved before the loop for the same reason as in UpdateSetName; every set and type of
            // this manufacturer in this file is renamed, and each GUID is rebuilt.
            string oldManufacturerName = type.Manufacturer;

            foreach (UserDefinedGeosyntheticPropertiesTemplate template in properties) {
                if (template.Manufacturer == oldManufacturerName && template.Filepath == type.Filepath) {
                    template.Manufacturer = new_manufacturer;
                    template.GUID = UserDefinedGeosyntheticPropertiesTemplate.CreateGUID(type.Filepath, new_manufacturer, template.ProductionSet, template.Type);
                }
            }

            return type.GUID;
        }

         /// <summary>
         /// With "Set 1" and "Set 2" present this gives "Set 3"; manufacturers are counted the same
         /// way.
         /// </summary>
         public string GetNextSetName(string filepath, string manufacturer) {
            return GetNextFreeName("Set", GetSetList(filepath, manufacturer));
        }

        public string GetNextManufacturerName(string filepath) {
            return GetNextFreeName("Manufacturer", GetManufacturerList(filepath));
        }

        //======================================================== Misc ========================================================
        public int GetNumGeotextilesAtFilepath(string filepath) {
            return properties.Count(p => p.Filepath == filepath);
        }

        /// <summary>
        /// Uses every file path, including read-only and missing files, unlike the name
        /// dictionaries.
        /// </summary>
        public Dictionary<string, List<string>> GetAllManufacturers() {
            Dictionary<string, List<string>> all = new Dictionary<string, List<string>>();
            List<string> filepaths = new List<string>();
            filepaths = GetFilepathList();
            foreach(var filepath in filepaths) {
                all[filepath] = GetManufacturerList(filepath);
            }
            return all;
        }

        public List<UserDefinedGeosyntheticPropertiesTemplate> GetGeotextilesForFilepath(string filepath) {
            // OfType keeps only user-defined entries and returns the stored objects, so edits to
            // them change this collection.
            return properties.Where(p => p.Filepath == filepath).OfType<UserDefinedGeosyntheticPropertiesTemplate>().ToList(); 
        }

        /// <summary>
        /// file_name is the destination and og_file_name picks the rows to write by their source
        /// Filepath; File.Create replaces any existing file at the destination.
        /// </summary>
        public bool WriteLibraryToFile(string file_name, string og_file_name) {
            try {
                using (var outputFile = new StreamWriter(Alphaleonis.Win32.Filesystem.File.Create(file_name))) {
                    List<UserDefinedGeosyntheticPropertiesTemplate> geotextiles = GetGeotextilesForFilepath(og_file_name);
                    // The output has 8 comma-separated columns: manufacturer, set, type, strength
                    // and the four factors. Numbers are written with a dot whatever the culture, as
                    // the file is read back.
                    outputFile.WriteLine("Manufacturer, Production Set, Type, Tensile Strength, Creep, Installation, Deterioration, Factor of Safety");
                    foreach (UserDefinedGeosyntheticPropertiesTemplate geotextile in geotextiles) {
                        // Only these eight values are written; modulus, residual strength,
                        // connections and the GUID are not saved.
                        outputFile.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5},{6},{7}", 
                                               geotextile.Manufacturer, geotextile.ProductionSet, geotextile.Type, geotextile.TensileStrength, geotextile.Creep, geotextile.Installation, geotextile.Deterioration, geotextile.FactorOfSafety));
                    }
                    outputFile.Close();
                }
            } catch (Exception e) {
                // Every exception is caught here, shown in a Windows Forms message box and
                // reported to the caller as false.
                System.Windows.Forms.MessageBox.Show("Error saving file.\n" + e.Message);
                return false;
            }
            return true;
        }
    }
}
