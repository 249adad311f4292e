/*
 * Loads the geosynthetic library from a semicolon-separated CSV beside the running assembly and
 * answers lookups on it by GUID or by the manufacturer, production set and type chain.
 * InitializeLibrary must run first: it fills the shared properties list, and each row's US values
 * are converted into the caller's units by the template's parsing constructor. Every query below
 * reads that list. The list methods narrow step by step: manufacturers, then sets for one
 * manufacturer, then types for both. GetGUID falls back to the first entry of each list when its
 * arguments match no row, and manufacturers are filtered by the enabled set unless the application
 * shows all.
 */
using LORRAVIA.Manufacturer.SupportLibraries;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Globalization;

namespace LORRAVIA.Manufacturer.SupportLibraries {
    // These are specific to GeosyntheticPropertiesLibraryTemplate, if we want to make it generic we need to make
    // some more generic definitions
    public class GeosyntheticPropertiesCollection : IGenericManufacturerCollection
    {
        /// <summary>
        /// Holds every parsed row; the lookups below search it linearly and take the first match.
        /// It is protected so the user-defined subclass can fill it with its own rows.
        /// </summary>
        protected List<GeosyntheticPropertiesLibraryTemplate> properties = new List<GeosyntheticPropertiesLibraryTemplate>();

        /// <summary>
        /// Replaces the list on each call, so calling it again with other units reloads and
        /// reconverts every row rather than adding to the old ones.
        /// </summary>
        public bool InitializeLibrary(Units units)
        {
            properties = new List<GeosyntheticPropertiesLibraryTemplate>();
            // The CSV is looked for in a Data folder beside the executing assembly, not in the
            // working directory.
            string csv_filepath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Data\Geosynthetic Properties.csv");           
            try {
                // Skip(1) drops the header row. Rows with fewer than 32 fields come back from
                // fromCsv as null and are left out.
                properties = File.ReadAllLines(csv_filepath).Skip(1).Select(v => GeosyntheticPropertiesLibraryTemplate.fromCsv(v, units)).Where(p => p != null).ToList();
            } catch (IOException e) {
                // Only IOException is caught, so a missing file leaves the list empty and returns
                // false; a FormatException from a malformed number in a row is not caught here and
                // reaches the caller.
                MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        public string GetGUID(string manufacturer, string production_set, string type, int connections = 4) {
            // Connections narrows the match only for the M_PARAWEB production set. For example,
            // with production_set equal to M_PARAWEB and connections 4, a row with Connections 3
            // is skipped; for any other set a row matches whatever its count.
            string guid = properties.Find(r => r.Manufacturer == manufacturer && r.ProductionSet == production_set && r.Type == type && (production_set != CommonTypesDefinitions.M_PARAWEB || (production_set == CommonTypesDefinitions.M_PARAWEB && r.Connections == connections)))?.GUID;
            //try again after setting GUID to first one found
            if (String.IsNullOrEmpty(guid)) {
                // The fallback ignores every argument: it takes the first listed manufacturer, its
                // first set and that set's first type, so the GUID returned can belong to a
                // different product than the one asked for.
                manufacturer = GetManufacturerList().FirstOrDefault();
                production_set = GetSetList(manufacturer).FirstOrDefault();
                type = GetTypeList(manufacturer, production_set).FirstOrDefault();
                if(manufacturer != null && type != null && production_set != null) { 
                    // The fallback takes the first entry of that type, whatever its connection
                    // count. If nothing matches at all, the result is an empty string, never null.
                    guid = properties.Find(r => r.Manufacturer == manufacturer && r.ProductionSet == production_set && r.Type == type)?.GUID;
                }
            }
            return guid ?? String.Empty;
        }

        /// <summary>
        /// Uses the same match rule as the first search in GetGUID but has no fallback, so false
        /// means this exact combination is absent.
        /// </summary>
        public bool GetGUIDExists(string manufacturer, string production_set, string type, int connections) {
            string guid = properties.Find(r => r.Manufacturer == manufacturer && r.ProductionSet == production_set && r.Type == type && (production_set != CommonTypesDefinitions.M_PARAWEB || (production_set == CommonTypesDefinitions.M_PARAWEB && r.Connections == connections)))?.GUID;
            return !String.IsNullOrEmpty(guid);
        }

        /// <summary>
        /// True when at least one row has this GUID; duplicate GUIDs in the CSV are not detected,
        /// and the lookups return the first of them.
        /// </summary>
        public override bool CheckExists(string guid) {
            return properties.Where(p => p.GUID == guid).FirstOrDefault() != null;
        }

        /// <summary>
        /// Returns the stored object itself, so changes made through it show up in every later
        /// lookup; null when no row has the GUID.
        /// </summary>
        public GeosyntheticPropertiesLibraryTemplate GetTemplate(string guid) {
            return properties.Where(p => p.GUID == guid).FirstOrDefault();
        }

        /// <summary>
        /// Calls the static EnabledManufacturersCollection.InitializeLibrary on every call before
        /// filtering, so the enabled list is rebuilt each time the manufacturers are listed.
        /// </summary>
        public override List<string> GetManufacturerList() {
            List<string> manufacturer_list = new List<string>();
            // repopulate the enabled manufacturers
            EnabledManufacturersCollection.InitializeLibrary();
            EnabledManufacturersCollection enabled_collection = new EnabledManufacturersCollection();
            List<string> enabledManufacturers = enabled_collection.GetEnabledManufacturers();

            for (int i = 0; i < properties.Count; i++)
            {
                // This assumes the running WPF application is an LORRAVIAApp. When ShowAllCommonTypes
                // is true, every manufacturer is listed whether it is enabled or not.
                if (!(Application.Current as LORRAVIAApp).ShowAllCommonTypes) {
                    for (int j = 0; j < enabledManufacturers.Count; j++) {
                        if (enabledManufacturers[j] == properties[i].Manufacturer) {
                            manufacturer_list.Add(properties[i].Manufacturer);
                        }
                    }
                } else {
                    manufacturer_list.Add(properties[i].Manufacturer);
                }
                
            }
            // A manufacturer is added once per row, and once per matching enabled entry, so
            // Distinct is what leaves one entry each.
            return manufacturer_list.Distinct().ToList();
        }

        public string GetManufacturer(string guid) {
            return properties.Find(r => r.GUID == guid)?.Manufacturer;
        }

        /// <summary>
        /// Matches the manufacturer name exactly; an unknown name yields an empty list, which
        /// leaves production_set null in GetGUID's fallback so no second search runs.
        /// </summary>
        public List<string> GetSetList(string manufacturer) { 
            List<string> set_list = new List<string>();
            return (from prop in properties
                    where prop.Manufacturer == manufacturer
                    select prop.ProductionSet).ToList<string>().Distinct().ToList();
        }
        public string GetProductionSet(string guid) {
            return properties.Find(r => r.GUID == guid)?.ProductionSet;
        }
        /// <summary>
        /// Type names are only grouped within one manufacturer and production set, so both are
        /// needed to list them.
        /// </summary>
        public List<string> GetTypeList(string manufacturer, string production_set) {
            List<string> type_list = new List<string>();
            return (from prop in properties
                    where prop.Manufacturer == manufacturer && prop.ProductionSet == production_set
                    select prop.Type).ToList<string>().Distinct().ToList();
        }
        public string GetType(string guid) {
            return properties.Find(r => r.GUID == guid)?.Type;
        }
        /// <summary>
        /// Returns the strip coverage, which is 0 when the CSV cell held EMPTY_VALUE.
        /// </summary>
        public double GetStrip(string guid) {
            return properties.Find(r => r.GUID == guid).Strip;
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

    /// <summary>
    /// Identity and reference values go through the base constructor, and Type and
    /// ReferenceHyperlink are inherited. This class adds strength values in the caller's units and
    /// the reduction factors, which are parsed as read without conversion.
    /// </summary>
    public class GeosyntheticPropertiesLibraryTemplate : GenericPropertiesLibraryTemplate, IRFCProperty
    {
        /// <summary>
        /// The four factors below are auto-properties marked with the sub-dialog and display
        /// attributes; the other values are plain fields and carry no such marking.
        /// </summary>
        [SubDialogProperty, DisplayProperty("Creep Reduction Factor (RFcr)", "Creep")]
        public double Creep
        {
            get; set;
        }
        [SubDialogProperty, DisplayProperty("Installation Damage Factor (RFid)", "Installation")]
        public double Installation
        {
            get; set;
        }
        [SubDialogProperty, DisplayProperty("Deterioration in Service Factor (RFd)", "Deterioration")]
        public double Deterioration
        {
            get; set;
        }
        [SubDialogProperty, DisplayProperty("Factor of Safety (Fs)", "FactorOfSafety")]
        public double FactorOfSafety
        {
            get; set;
        }

        /// <summary>
        /// Neither constructor here sets Filepath.
        /// </summary>
        public string Filepath;
        public string ProductionSet;
        public int Connections;
        public double Chem;
        public double Extrap;
        public double Weather;
        public double Strip;
        public double TensileStrength;
        public double TensileModulus;
        /// <summary>
        /// Kept as text so an absent residual strength can keep the raw empty marker from the CSV;
        /// otherwise it holds the converted, rounded number formatted with the current culture.
        /// </summary>
        public string TensileStrengthResidual;

        public bool user_defined;

        public GeosyntheticPropertiesLibraryTemplate()
        {
            
        }

        /// <summary>
        /// Copies the identity, strength and factor values, but sets Weather to 1.0 instead of
        /// copying it and leaves Filepath and user_defined at their defaults.
        /// </summary>
        public GeosyntheticPropertiesLibraryTemplate(GeosyntheticPropertiesLibraryTemplate other)
        {
            GUID = other.GUID;
            Manufacturer = other.Manufacturer;
            ProductionSet = other.ProductionSet;
            Type = other.Type;
            TensileStrength = other.TensileStrength;
            TensileModulus = other.TensileModulus;
            TensileStrengthResidual = other.TensileStrengthResidual;
            Creep = other.Creep;
            Installation = other.Installation;
            Deterioration = other.Deterioration;
            FactorOfSafety = other.FactorOfSafety;
            Weather = 1.0;
            Chem = other.Chem;
            Extrap = other.Extrap;
            Connections = other.Connections;
            Strip = other.Strip;
            Reference = other.Reference;
            ReferenceHyperlink = other.ReferenceHyperlink;
        }

        /// <summary>
        /// All numbers arrive as CSV text. Strength values go through unit conversion, while the
        /// factors are parsed as they are with the invariant culture, so a decimal point is
        /// expected whatever the machine's locale.
        /// </summary>
        public GeosyntheticPropertiesLibraryTemplate(Units units, string guid, string manufacturer, string productionSet, string type,
            string tensileStrength, string tensileStrengthRes, string tensileModulus, string creep, string installation, string deterioration,
            string chemistry, string extrapolation, string connections, string strip_coverage, string factor_of_safety, 
            string reference, string reference_hyperlink = "") : base(guid, manufacturer, reference)
        {
            ProductionSet = productionSet;
            Type = type;

            // CSV values are stored in US units and converted into the caller's unit system. For
            // example, the tensile strength in column 17 (a force per length) is converted and
            // then rounded to SIGFIGS digits.
            Units user_units = new Units();
            user_units.Unit_System = Units.UnitSystem.US;
            double tmp = Units.SpecialConversions(double.Parse(tensileStrength, CultureInfo.InvariantCulture), user_units, units, LORRAVIA.Unit.UnitType.TENSILE, 3);
            TensileStrength = Math.Round(tmp, CommonTypesDefinitions.SIGFIGS);

            // An empty modulus becomes 0 rather than reaching double.Parse.
            if (CommonTypesDefinitions.isEmptyValueOrNull(tensileModulus))
            {
                TensileModulus = 0;
            } else
            {
                tmp = Units.SpecialConversions(double.Parse(tensileModulus, CultureInfo.InvariantCulture), user_units, units, LORRAVIA.Unit.UnitType.FORCE_per_LEN, 3);
                TensileModulus = Math.Round(tmp, CommonTypesDefinitions.SIGFIGS);
            }

            if (CommonTypesDefinitions.isEmptyValueOrNull(tensileStrengthRes))
            {
                TensileStrengthResidual = tensileStrengthRes;
            }  else
            {
                tmp = Units.SpecialConversions(double.Parse(tensileStrengthRes, CultureInfo.InvariantCulture), user_units, units, LORRAVIA.Unit.UnitType.FORCE_per_LEN, 3);
                TensileStrengthResidual = Math.Round(tmp, CommonTypesDefinitions.SIGFIGS).ToString();
            }

            Creep = double.Parse(creep, CultureInfo.InvariantCulture);
            Installation = double.Parse(installation, CultureInfo.InvariantCulture);
            Deterioration = double.Parse(deterioration, CultureInfo.InvariantCulture);
            FactorOfSafety = double.Parse(factor_of_safety, CultureInfo.InvariantCulture);
            Weather = 1.0;
            // Chem, Extrap and Strip treat only EMPTY_VALUE as absent and default to 0, while
            // Connections also accepts an empty string and defaults to 4.
            Chem = chemistry == CommonTypesDefinitions.EMPTY_VALUE ? 0 : double.Parse(chemistry, CultureInfo.InvariantCulture);
            Extrap = extrapolation == CommonTypesDefinitions.EMPTY_VALUE ? 0 : double.Parse(extrapolation, CultureInfo.InvariantCulture);
            // short.Parse here uses the current culture, unlike the double parses above.
            Connections = (connections == CommonTypesDefinitions.EMPTY_VALUE || connections == String.Empty) ? 4 : short.Parse(connections);
            Strip = strip_coverage == CommonTypesDefinitions.EMPTY_VALUE ? 0 : double.Parse(strip_coverage, CultureInfo.InvariantCulture);
            ReferenceHyperlink = reference_hyperlink;
        }                                       

        // Gets the relevant information from a csv line of fabric properties
        public static GeosyntheticPropertiesLibraryTemplate fromCsv(string line, Units units)
        {
            string[] values = line.Split(CommonTypesDefinitions.SEMICOLON_SPLIT);
            // A row needs at least 32 fields so that index 31 exists; a 33rd field, when present,
            // becomes the hyperlink, otherwise the hyperlink is empty.
            if (values.Length >= 32)
            {
                // Columns map by position: 0 GUID, 1 manufacturer, 2 set, 3 type, 17 strength, 18
                // residual strength, 23 modulus, 5 creep, 12 installation, 7 deterioration, 8
                // chemistry, 9 extrapolation, 14 connections, 15 strip coverage, 13 factor of
                // safety, 31 reference and 32 the optional hyperlink.
                return new GeosyntheticPropertiesLibraryTemplate(units, values[0], values[1], values[2], values[3], values[17],  //  tensile strength
                    values[18], values[23], values[5], values[12], values[7], values[8], values[9], values[14], values[15], values[13], values[31], 
                    values.Length >= 33 ? values[32] : string.Empty); 
            }
            return null;
        }

        /// <summary>
        /// These templates provide no property tree; callers get null.
        /// </summary>
        public override LORRAVIAPropertyTree buildTree(IStagedProject proj) {
           return null;
        }
    }
}
