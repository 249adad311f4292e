/*
 * Lets the user pick a grouted tieback or soil nail product from a manufacturer library, where
 * each product is keyed by a GUID built from manufacturer, type, designation, nut type and plate
 * type. The constructor loads the property collection for the chosen kind and fills an image
 * lookup. Initialize then runs in a fixed order: it turns common_type into a GUID, fills and
 * selects the manufacturer, reads reference data, optionally builds the current anchor from the
 * caller's nut and plate choices, selects a tree node and creates the property generator.
 * UpdateTreeItems rebuilds the type/designation tree and rewrites CurrentAnchor and common_type
 * from its first leaf. RefreshWarning derives the governing capacity from the nut and plate
 * capacities of the current anchor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;


namespace LORRAVIA.Manufacturer.SupportLibraries
{
    /// <summary>
    /// Specializes the general manufacturer library for bars whose key carries a nut type and a
    /// plate type besides manufacturer, type and designation; one class serves both soil nails and
    /// grouted tiebacks, switched by the flag set in the constructor.
    /// </summary>
    public class GroutedTiebackSoilNailManufacturerLibraryViewModel: GeneralManufacturerLibraryViewModel
    {

        /// <summary>
        /// Chooses which library InitializeLibrary loads, which icon folder image_path returns and
        /// which image dictionary is filled; the constructor always overwrites the default.
        /// </summary>
        private bool is_soil_nail = true;

        /// <summary>
        /// Written only by RefreshWarning: the smaller of plate and nut capacity when both are
        /// nonzero, the nonzero one when the other is zero, and 0 when both are zero.
        /// </summary>
        public double resultingPlateCapacity;
        /// <summary>
        /// Nut and plate choices passed by the caller; EnsureCommonTypeGUID combines them with the
        /// split common type to find a GUID, and Initialize copies them onto the current anchor
        /// when both are non-empty.
        /// </summary>
        public string selected_nutCapacityType;
        public string selected_plateCapacityType;

        /// <summary>
        /// Set by UpdateTreeItems for the first leaf it builds only, and reset to false at the
        /// start of each rebuild; true when that leaf's nut or plate is the NONE_SELECTED marker.
        /// </summary>
        public bool nut_is_none;
        public bool plate_is_none;

        /// <summary>
        /// Typed view of the base propertyCollection; the getter uses 'as', so it yields null if
        /// the base field holds a collection of another type, and the setter writes straight to the
        /// base field.
        /// </summary>
        protected GroutedTiebackSoilNailPropertiesCollection propertyCol { get { return propertyCollection as GroutedTiebackSoilNailPropertiesCollection; } set { propertyCollection = value; } }

        /// <summary>
        /// Same 'as' cast over CurrentAnchor, giving null when no anchor is set; RefreshWarning
        /// reads both capacities through it.
        /// </summary>
        public GroutedTiebackSoilNailPropertyViewModel CurrentGroutedTieback { get { return CurrentAnchor as GroutedTiebackSoilNailPropertyViewModel; } }
        /// <summary>
        /// Resource folder prefix for product icons; is_soil_nail picks between two folders, so the
        /// two product kinds take their images from separate folders.
        /// </summary>
        protected override string image_path
        {
            get
            {
                return is_soil_nail ? "/SupportManufacturerLibraries;component/Icons/soil_nails/" : "/SupportManufacturerLibraries;component/Icons/grouted_tiebacks/";
            }
        }

        /// <summary>
        /// Fields are stored before the collection is built because InitializeLibrary needs the
        /// kind and the project's units; if it fails, Close is called and the constructor returns
        /// before the image dictionary is created. Initialize is not called here, so the caller
        /// must call it.
        /// </summary>
        public GroutedTiebackSoilNailManufacturerLibraryViewModel(IStagedProject proj, bool isSoilNail, string commonType, string nutCapacityType, string plateCapacityType)
        {
            _proj = proj;
            common_type = commonType;
            is_soil_nail = isSoilNail;
            selected_nutCapacityType = nutCapacityType;
            selected_plateCapacityType = plateCapacityType;
            // Goes through the propertyCol setter, so the new collection becomes the base
            // propertyCollection that the base class works with.
            propertyCol = new GroutedTiebackSoilNailPropertiesCollection();
            // Loads the soil nail or grouted tieback data in the project's units; a false result
            // ends construction here.
            if (!propertyCol.InitializeLibrary(is_soil_nail, proj.GetUnits()))
            {
                Close();
                return;
            }
            // Keys are the manufacturer name written directly before the type name with no
            // separator, which is the same string RefreshImage builds for its lookup.
            imageDictionary = new Dictionary<string, string>();
            if (isSoilNail)
            {
                SetupSoilImageDictionary();
            }
            else
            {
                SetupGroutedTiebackImageDictionary();
            }
        }

        /// <summary>
        /// EnsureCommonTypeGUID must run first so that GetManufacturer, GetReference and
        /// GetTemplate below receive a GUID rather than a raw or empty common type string.
        /// </summary>
        public override void Initialize()
        {
            EnsureCommonTypeGUID();
            // The resolved GUID is captured before SelectedManufacturer is assigned and written
            // back after it, so the reference and template lookups use that GUID even if anything
            // run by the assignment changes common_type.
            var type = common_type;

            foreach (var manufacturer in propertyCol.GetManufacturerList())
            {
                // Adds one combobox item per manufacturer name in the collection's order.
                ManufacturerList.Add(new ComboboxItemModel(manufacturer, false, false));
            }

            // Matches on display text against the manufacturer stored for the resolved GUID;
            // FirstOrDefault leaves SelectedManufacturer null when no item matches.
            SelectedManufacturer = ManufacturerList.Where(m => m.ItemText == propertyCol.GetManufacturer(type)).FirstOrDefault();

            common_type = type;
            Reference = propertyCol.GetReference(common_type);
            ReferenceHyperlink = propertyCol.GetReferenceHyperlink(common_type);

            // Builds the anchor only when both caller-supplied choices differ from string.Empty,
            // and then overrides the template's nut and plate with them; a null value also passes
            // this check, because only string.Empty is excluded.
            if (selected_nutCapacityType != string.Empty && selected_plateCapacityType != string.Empty)
            {
                CurrentAnchor = new GroutedTiebackSoilNailPropertyViewModel(propertyCol.GetTemplate(common_type), propertyCol);
                CurrentGroutedTieback.NutType = selected_nutCapacityType;
                CurrentGroutedTieback.PlateType = selected_plateCapacityType;
            }

            // Selection uses CurrentAnchor's Type and Designation, so the anchor must be set
            // before this call.
            SelectInitialTreeNode();

            InstantiatePropertyGenerator();
        }

        /// <summary>
        /// Returns true when common_type is already a known key, or when the parts split from it
        /// plus the selected nut and plate name an existing GUID; returns false otherwise. A null
        /// common_type is treated as empty. Whenever the key is unknown, common_type is replaced
        /// with the GUID that GetGUID returns for those parts, even if the check failed.
        /// </summary>
        private bool EnsureCommonTypeGUID()
        {
            bool check = true;
            if (common_type == null)
                common_type = string.Empty;

            if (!propertyCol.CheckExists(common_type))
            {
                string manufac = string.Empty;
                string familyType = string.Empty;
                string designation = string.Empty;
                // The three parts start empty and are passed by ref to the base splitter; any part
                // it does not assign stays empty.
                SplitCommonTypeString(ref manufac, ref familyType, ref designation);
                check = propertyCol.GetGUIDExists(manufac, familyType, designation, selected_nutCapacityType, selected_plateCapacityType);
                // The message appears only when the lookup failed and the incoming value was not
                // empty-like, so an empty common type on a fresh pick stays silent while an
                // unmatched saved value is reported.
                if (!check && !CommonTypesDefinitions.isEmptyValueOrEmptyStringOrNull(common_type))
                {
                    System.Windows.MessageBox.Show("Could not find selected common type. The manufacturer may have requested this product be removed or renamed.");
                }
                // Runs on both outcomes of the check above, so after this method common_type holds
                // whatever GetGUID returns for these five values.
                common_type = propertyCol.GetGUID(manufac, familyType, designation, selected_nutCapacityType, selected_plateCapacityType);
            }
            return check;
        }


        /// <summary>
        /// Skips the update when there is no selected manufacturer or the current anchor has no
        /// type. Otherwise the key is the manufacturer text joined to the type of common_type; for
        /// example, manufacturer "M" with type "Rock Bolt" looks up "MRock Bolt".
        /// </summary>
        protected override void RefreshImage()
        {
            if (SelectedManufacturer == null || CurrentAnchor.Type == null)
            {
                return;
            }
            ProductImage = TryToGetImage(SelectedManufacturer.ItemText + propertyCol.GetType(common_type));
        }

        /// <summary>
        /// Fills the grouted tieback lookup from manufacturer-plus-type keys to icon file names;
        /// several grades of one bar family share a single file. The indexer is used, so assigning
        /// an existing key replaces its value and does not throw.
        /// </summary>
        private void SetupGroutedTiebackImageDictionary()
        {
            imageDictionary["Con-Tech SystemsCTS/TITAN IBO Hollow Bar"] = "Con-Tech IBO Hollow Bar.png";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 60"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 75"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 80"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 97"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 100"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 150"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 160"] = "CTS Hot Rolled.jpg";
            imageDictionary["FiReP RebarPowerthread"] = "FiReP Powerthread.png";
            imageDictionary["FiReP RebarSpinmax"] = "FiReP Spinmax.png";
            imageDictionary["FiReP RebarTielock"] = "FiReP Tielock.png";
            imageDictionary["DextraGEOTEC GFRP Rockbolt"] = "Dextra_GEOTEC_Rockbolt.png";
            imageDictionary["DextraGEOTEC GFRP Self Drilling Anchor"] = "Dextra_GEOTEC_Self_Drilling.png";
            imageDictionary["DextraASTEC GFRP Injected Thread Rockbolt"] = "Dextra_ASTEC_Injected_Bolt.png";
            imageDictionary["DextraASTEC GFRP Thrust Bolt"] = "Dextra_ASTEC_Thrust_Bolt.png";
            imageDictionary["DextraASTEC Combination Bolt"] = "Dextra_ASTEC_Combination_Bolt.png";
            imageDictionary["DextraASTEC Soil Nail Grade 50"] = "Dextra_ASTEC_Soil_Nail.png";
            imageDictionary["DextraASTEC Active Anchor TB3"] = "Dextra_ASTEC_Active_Anchor.png";

            imageDictionary["Dywidag-Systems Int.DYWI Drill Hollow Bar"] = "DYWI Drill Hollow Bar.png";
            imageDictionary["Dywidag-Systems Int.Dywidag Threadbar Grade 75"] = "Dywidag Threadbar.JPG";
            imageDictionary["Dywidag-Systems Int.Dywidag Threadbar Grade 80"] = "Dywidag Threadbar.JPG";
            imageDictionary["Dywidag-Systems Int.Dywidag Threadbar Grade 100"] = "Dywidag Threadbar.JPG";
            imageDictionary["Dywidag-Systems Int.Dywidag Rock Bolt"] = "Dywidag Rock Bolt.png";
            imageDictionary["Dywidag-Systems Int.CMP Hollow Bar System"] = "CMP hollow bar system.JPG";
            imageDictionary["Dywidag-Systems Int.CMP Fibre Glass Anchor Bolt-Solid Bar"] = "CMP Fibre Glass Anchor Bolt.JPG";
            imageDictionary["Dywidag-Systems Int.CMP Fibre Glass Anchor Bolt-Hollow Bar"] = "CMP Fibre Glass Anchor Bolt.JPG";
            imageDictionary["Dywidag-Systems Int.CMP Fibre Glass Anchor Bolt-Self Drilling Bolt"] = "CMP Fibre Glass Anchor Bolt.JPG";
            imageDictionary["Dywidag-Systems Int.Dywidag Y1050H Prestressing Steel"] = "Dywidag Y1050H Prestressing Steel.JPG";
            imageDictionary["Dywidag-Systems Int.GEWI B500B Threadbar"] = "GEWI Threadbar.JPG";
            imageDictionary["Dywidag-Systems Int.GEWI S555/700 Threadbar"] = "GEWI Threadbar.JPG";
            imageDictionary["Dywidag-Systems Int.GEWI Plus S670/800 Threadbar"] = "GEWI Threadbar.JPG";

            imageDictionary["Williams Form Engineering150 KSI All-Thread-Bar"] = "150_ksi_all-thread_bar.jpg";
            imageDictionary["Williams Form EngineeringGrade 75 All-Thread Rebar"] = "WFE-75_all-thread-rebar.jpg";
            imageDictionary["Williams Form EngineeringGrade 100 All-Thread Rebar"] = "r61-grade_75_all-thread_rebar.jpg";
            imageDictionary["Williams Form EngineeringGrade 60 Reinforcing Bar"] = "150_ksi_all-thread_bar.jpg";
            imageDictionary["Williams Form EngineeringGrade 60 All-Thread Rebar"] = "r61-grade_75_all-thread_rebar.jpg";
            imageDictionary["Williams Form EngineeringGrade 90 All-Thread Rebar"] = "r61-grade_75_all-thread_rebar.jpg";
            imageDictionary["Williams Form EngineeringGeo-Drill Hollow Injection Bar"] = "WFE-geo-drill-hollow-injection-bar.jpg";
            imageDictionary["Williams Form EngineeringB8V Grade B-7 High Impact Bar"] = "grade_b7_threaded_bar.jpg";

            imageDictionary["SinorockSelf-Drilling Anchor Bolt (R thread)"] = "sinorock-self-drilling-anchor-bolt-R.jpg";
            imageDictionary["SinorockSelf-Drilling Anchor Bolt (T thread)"] = "sinorock-self-drilling-anchor-bolt-T.jpg";
            imageDictionary["SinorockStainless Hollow Anchor Bar"] = "sinorock-stainless-hollow-anchor-bar.jpg";

            imageDictionary["Aveng ManufacturingDuraset Rock Bolt"] = "Duraset Rock Bolt.jpg";
            imageDictionary["Aveng ManufacturingDuraset Thread Bar 600"] = "Duraset Thread Bar 600.jpg";
            imageDictionary["Aveng ManufacturingDuraset Thread Bar 950"] = "Duraset Thread Bar 500.gif";
            imageDictionary["Aveng ManufacturingSelf Drilling Hollow Anchor"] = "aveng-self-drilling-hollow-anchor.jpg";

            imageDictionary["Antop Global TechnologySolid GFRP Rock Bolt Soil Nail"] = "antop-gfrp-rockbolt-soil-nail-frp.jpg";
            imageDictionary["Antop Global TechnologyGeneral Hollow Rockbolt/Soil Nail"] = "antop-general-hollow-rockbolt-soil-nail.jpg";
            imageDictionary["Antop Global TechnologySelf-Drilling Hollow Rockbolt"] = "antop-self-drilling-hollow-rockbolt.jpg";
            imageDictionary["Antop Global TechnologyShuttering Concrete Forming Steel Tie Rods"] = "antop-shuttering-concrete.jpg";

            // The key holds literal double-quote characters, so only a type name that contains
            // those quotes will match it.
            imageDictionary["Nucor Skyline\"R\" Threaded Hollow Bar"] = "Nucor T Threaded.jpg";
            imageDictionary["Nucor Skyline\"T\" Threaded Hollow Bar Systems"] = "Nucor T Threaded.jpg";
            imageDictionary["Nucor SkylineCold Rolled Threaded Bar Grade 75"] = "Nucor Cold Rolled Threaded Bar-Grade 75, 80.png";
            imageDictionary["Nucor SkylineCold Rolled Threaded Bar Grade 80"] = "Nucor Cold Rolled Threaded Bar-Grade 75, 80.png";
            imageDictionary["Nucor SkylineCold Rolled Threaded Bar Grade 150"] = "Nucor Cold Rolled Threaded Bar-Grade 150.png";
            imageDictionary["Nucor SkylineHot Rolled Threaded Bar Grade 75"] = "Nucor Hot Rolled Threaded Bar.png";
            imageDictionary["Nucor SkylineHot Rolled Threaded Bar Grade 76"] = "Nucor Hot Rolled Threaded Bar.png";
            imageDictionary["Nucor SkylineHot Rolled Threaded Bar Grade 77"] = "Nucor Hot Rolled Threaded Bar.png";
            imageDictionary["Nucor SkylineHot Rolled Threaded Bar Grade 100"] = "Nucor Hot Rolled Threaded Bar.png";

            imageDictionary["BBR VT International LtdBBR H930 Bar System"] = "BBR H Bar System.png";
            imageDictionary["BBR VT International LtdBBR H830 Bar System"] = "BBR H Bar System.png";
            imageDictionary["BBR VT International LtdBBR H670 Bar System"] = "BBR H Bar System.png";
            imageDictionary["BBR VT International LtdBBR H500 Bar System"] = "BBR H Bar System.png";
            imageDictionary["BBR VT International LtdBBR Self-Drilling Hollow Bar R Range"] = "BBR Self Drilling.png";
            imageDictionary["BBR VT International LtdBBR Self-Drilling Hollow Bar T Range"] = "BBR Self Drilling.png";

            imageDictionary["Srons EngineersThreaded Rods Grade 830/1030"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersThreaded Rods Grade 930/1080"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersThreaded Rods Grade 1080/1230"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersThreaded Rods Grade 525/575"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersThreaded Rods Grade 835/1035"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersThreaded Rods Grade 935/1085"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersTie Rods Grade 355/510"] = "srons-tie-rods.jpg";
            imageDictionary["Srons EngineersTie Rods Grade 500/660"] = "srons-tie-rods.jpg";
            imageDictionary["Srons EngineersTie Rods Grade 700/900"] = "srons-tie-rods.jpg";
            imageDictionary["Srons EngineersSelf Drilling Anchor Bolt"] = "srons-self-drilling-anchor-bolt-system.jpg";
            imageDictionary["Srons EngineersSN Rock Bolt System"] = "srons-sn-rock-bolt-system.JPG";
        }
            
        /// <summary>
        /// Fills the soil nail lookup the same way. Some keys add a hyphenated nut, coupler or
        /// material suffix to a base type, and these map to the base type's image so either form of
        /// the type string finds a picture.
        /// </summary>
        private void SetupSoilImageDictionary()
        {
            imageDictionary["Dywidag-Systems Int.DYWI Drill Hollow Bar"] = "DYWI Drill Hollow Bar.png";
            imageDictionary["Dywidag-Systems Int.Dywidag Threadbar Grade 75"] = "Dywidag Threadbar Soil Nail.png";
            imageDictionary["Dywidag-Systems Int.Dywidag Threadbar Grade 80"] = "Dywidag Threadbar Soil Nail.png";
            imageDictionary["Dywidag-Systems Int.Dywidag Threadbar Grade 100"] = "Dywidag Threadbar Soil Nail.png";
            imageDictionary["Dywidag-Systems Int.Dywidag Soil Nail"] = "Dywidag Soil Nail.png";
            imageDictionary["Dywidag-Systems Int.Dywidag Rock Bolt"] = "Dywidag Rock Bolt.png";

            imageDictionary["DextraGEOTEC GFRP Rockbolt"] = "Dextra_GEOTEC_Rockbolt.png";
            imageDictionary["DextraGEOTEC GFRP Self Drilling Anchor"] = "Dextra_GEOTEC_Self_Drilling.png";
            imageDictionary["DextraASTEC GFRP Injected Thread Rockbolt"] = "Dextra_ASTEC_Injected_Bolt.png";
            imageDictionary["DextraASTEC GFRP Thrust Bolt"] = "Dextra_ASTEC_Thrust_Bolt.png";
            imageDictionary["DextraASTEC Combination Bolt"] = "Dextra_ASTEC_Combination_Bolt.png";
            imageDictionary["DextraASTEC Soil Nail Grade 50"] = "Dextra_ASTEC_Soil_Nail.png";
            imageDictionary["DextraASTEC Active Anchor TB3"] = "Dextra_ASTEC_Active_Anchor.png";

            imageDictionary["SinorockR25 Self Drilling Soil Nail"] = "Sinorock R25.jpg";
            imageDictionary["SinorockR32 Self Drilling Soil Nail"] = "Sinorock R32.jpg";
            imageDictionary["SinorockR38 Self Drilling Soil Nail"] = "Sinorock R38.jpg";
            imageDictionary["SinorockR51 Self Drilling Soil Nail"] = "Sinorock R51.jpg";
            imageDictionary["SinorockT30 Self Drilling Soil Nail"] = "Sinorock T30.JPG";
            imageDictionary["SinorockT40 Self Drilling Soil Nail"] = "Sinorock T40.jpg";
            imageDictionary["SinorockT52 Self Drilling Soil Nail"] = "Sinorock T52.jpg";
            imageDictionary["SinorockT73 Self Drilling Soil Nail"] = "Sinorock T73.JPG";
            imageDictionary["SinorockT76 Self Drilling Soil Nail"] = "Sinorock T76.JPG";
            imageDictionary["SinorockT103 Self Drilling Soil Nail"] = "Sinorock T103.jpg";
            imageDictionary["SinorockT111 Self Drilling Soil Nail"] = "Sinorock T111.JPG";
            imageDictionary["SinorockT127 Self Drilling Soil Nail"] = "Sinorock T127.JPG";
            imageDictionary["SinorockT130 Self Drilling Soil Nail"] = "Sinorock T130.jpg";
            imageDictionary["SinorockStainless Soil Nail"] = "Sinorock Stainless Soil Nail.jpg";

            imageDictionary["SIRIVESelf-Drilling Anchor"] = "Sirive-self-drilling-anchor.jpg";

            imageDictionary["Nucor Skyline\"R\" Threaded Hollow Bar"] = "Nucor T Threaded.jpg";
            imageDictionary["Nucor Skyline\"T\" Threaded Hollow Bar Systems"] = "Nucor T Threaded.jpg";
            imageDictionary["Nucor SkylineCold Rolled Threaded Bar Grade 75"] = "Nucor Cold Rolled Threaded Bar-Grade 75, 80.png";
            imageDictionary["Nucor SkylineCold Rolled Threaded Bar Grade 80"] = "Nucor Cold Rolled Threaded Bar-Grade 75, 80.png";
            imageDictionary["Nucor SkylineCold Rolled Threaded Bar Grade 150"] = "Nucor Cold Rolled Threaded Bar-Grade 150.png";
            imageDictionary["Nucor SkylineHot Rolled Threaded Bar Grade 75"] = "Nucor Hot Rolled Threaded Bar.png";
            imageDictionary["Nucor SkylineHot Rolled Threaded Bar Grade 76"] = "Nucor Hot Rolled Threaded Bar.png";
            imageDictionary["Nucor SkylineHot Rolled Threaded Bar Grade 77"] = "Nucor Hot Rolled Threaded Bar.png";
            imageDictionary["Nucor SkylineHot Rolled Threaded Bar Grade 80"] = "Nucor Hot Rolled Threaded Bar.png";
            imageDictionary["Nucor SkylineHot Rolled Threaded Bar Grade 100"] = "Nucor Hot Rolled Threaded Bar.png";

            imageDictionary["Antop Global TechnologySolid GFRP Rock Bolt Soil Nail"] = "antop-gfrp-rockbolt-soil-nail-frp.jpg";
            imageDictionary["Antop Global TechnologySolid GFRP Rock Bolt Soil Nail-Steel"] = "antop-gfrp-rockbolt-soil-nail-frp.jpg";
            imageDictionary["Antop Global TechnologySolid GFRP Rock Bolt Soil Nail-FRP"] = "antop-gfrp-rockbolt-soil-nail-frp.jpg";
            imageDictionary["Antop Global TechnologyGeneral Hollow Rockbolt/Soil Nail-Steel Nut"] = "antop-general-hollow-rockbolt-soil-nail.jpg";
            imageDictionary["Antop Global TechnologyGeneral Hollow Rockbolt/Soil Nail"] = "antop-general-hollow-rockbolt-soil-nail.jpg";
            imageDictionary["Antop Global TechnologyGeneral Hollow Rockbolt/Soil Nail-FRP Nut"] = "antop-general-hollow-rockbolt-soil-nail.jpg";
            imageDictionary["Antop Global TechnologySelf-Drilling Hollow Rockbolt-Steel Nut"] = "antop-self-drilling-hollow-rockbolt.jpg";
            imageDictionary["Antop Global TechnologySelf-Drilling Hollow Rockbolt"] = "antop-self-drilling-hollow-rockbolt.jpg";
            imageDictionary["Antop Global TechnologySelf-Drilling Hollow Rockbolt-Steel Coupling"] = "antop-self-drilling-hollow-rockbolt.jpg";
            imageDictionary["Antop Global TechnologyShuttering Concrete Forming Steel Tie Rods"] = "antop-shuttering-concrete.jpg";

            imageDictionary["Srons EngineersThreaded Rods Grade 830/1030"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersThreaded Rods Grade 930/1080"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersThreaded Rods Grade 1080/1230"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersThreaded Rods Grade 525/575"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersThreaded Rods Grade 835/1035"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersThreaded Rods Grade 935/1085"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersThreaded Rods Grade 355/510"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersThreaded Rods Grade 500/660"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersThreaded Rods Grade 700/900"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons EngineersTie Rods Grade 355/510"] = "srons-tie-rods.jpg";
            imageDictionary["Srons EngineersTie Rods Grade 500/660"] = "srons-tie-rods.jpg";
            imageDictionary["Srons EngineersTie Rods Grade 700/900"] = "srons-tie-rods.jpg";

            imageDictionary["BBR VT International LtdBBR H930 Bar System"] = "BBR H Bar System.png";
            imageDictionary["BBR VT International LtdBBR H830 Bar System"] = "BBR H Bar System.png";
            imageDictionary["BBR VT International LtdBBR H670 Bar System"] = "BBR H Bar System.png";
            imageDictionary["BBR VT International LtdBBR H500 Bar System"] = "BBR H Bar System.png";
            imageDictionary["BBR VT International LtdBBR Self-Drilling Hollow Bar R Range"] = "BBR Self Drilling.png";
            imageDictionary["BBR VT International LtdBBR Self-Drilling Hollow Bar T Range"] = "BBR Self Drilling.png";

            imageDictionary["FiReP RebarPowerthread"] = "FiReP Powerthread.png";
            imageDictionary["FiReP RebarPowerthread-Steel Nut L=100mm"] = "FiReP Powerthread.png";
            imageDictionary["FiReP RebarPowerthread-Steel Nut L=150mm"] = "FiReP Powerthread.png";
            imageDictionary["FiReP RebarPowerthread-GFRP POWER Nut"] = "FiReP Powerthread.png";
            imageDictionary["FiReP RebarPowerthread-Steel Duo Nut"] = "FiReP Powerthread.png";
            imageDictionary["FiReP RebarPowerthread-Steel Coupler L=200mm"] = "FiReP Powerthread.png";
            imageDictionary["FiReP RebarSpinmax"] = "FiReP Spinmax.png";
            imageDictionary["FiReP RebarSpinmax-Steel Nut L=45mm"] = "FiReP Spinmax.png";
            imageDictionary["FiReP RebarSpinmax-Steel Nut L=100mm"] = "FiReP Spinmax.png";
            imageDictionary["FiReP RebarSpinmax-Coupling L=200mm"] = "FiReP Spinmax.png";

            imageDictionary["Con-Tech SystemsCTS/TITAN IBO Hollow Bar"] = "Con-Tech IBO Hollow Bar.png";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 60"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 75"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 80"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 97"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 100"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 150"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech SystemsCTS Hot Rolled Thread Bar Grade 160"] = "CTS Hot Rolled.jpg";

            imageDictionary["Aveng ManufacturingDuraset Rock Bolt"] = "Duraset Rock Bolt.jpg";
            imageDictionary["Aveng ManufacturingDuraset Thread Bar 600"] = "Duraset Thread Bar 600.jpg";
            imageDictionary["Aveng ManufacturingDuraset Thread Bar 950"] = "Duraset Thread Bar 500.gif";
            imageDictionary["Aveng ManufacturingSelf Drilling Hollow Anchor"] = "aveng-self-drilling-hollow-anchor.jpg";

            imageDictionary["Williams Form Engineering150 KSI All-Thread-Bar"] = "150_ksi_all-thread_bar.jpg";
            imageDictionary["Williams Form EngineeringR61 Grade 75 All-Thread Rebar"] = "r61-grade_75_all-thread_rebar.jpg";
            imageDictionary["Williams Form EngineeringR31 Grade 100 All-Thread Rebar"] = "150_ksi_all-thread_bar.jpg";
            imageDictionary["Williams Form EngineeringR4J Grade 60 Reinforcing Bar"] = "150_ksi_all-thread_bar.jpg";
            imageDictionary["Williams Form EngineeringR6J Grade 60 Reinforcing Bar"] = "150_ksi_all-thread_bar.jpg";
            imageDictionary["Williams Form EngineeringGeo-Drill Hollow Injection Bar"] = "hollow-core_threaded_bar.jpg";
            imageDictionary["Williams Form EngineeringB8V Grade B-7 High Impact Bar"] = "grade_b7_threaded_bar.jpg";
        }


        /// <summary>
        /// Returns the first entry that is not the NONE_SELECTED marker. If every entry is the
        /// marker, it returns the last one, which is the marker itself, and an empty list gives
        /// null. For example, [marker, "A", "B"] gives "A" and [marker] gives the marker.
        /// </summary>
        private string getFirstNotNoneItem(IList<string> list)
        {
            for (int i = 0; i < list.Count; i++)
                if (list[i] != CommonTypesDefinitions.NONE_SELECTED)
                    return list[i];
            return list.LastOrDefault();
        }
        /// <summary>
        /// Rebuilds the tree for SelectedManufacturer, which must be non-null because it is
        /// dereferenced throughout. Each designation leaf is keyed by the GUID for a specific nut
        /// and plate pair. The first leaf also becomes CurrentAnchor and the new common_type. t is
        /// the template of the current common_type and may be null.
        /// </summary>
        protected override void UpdateTreeItems()
        {
            var t = propertyCol.GetTemplate(common_type);
            // The type list, and each designation list below, are copied into new lists, so the
            // loops iterate over snapshots of what the collection returns.
            var typeList = new List<string>(propertyCol.GetTypeList(SelectedManufacturer.ItemText));

            TreeItems.Clear();
            bool first = true;
            nut_is_none = false;
            plate_is_none = false;
            string selectedGUID = null;

            foreach (var type in typeList)
            {
                List<ManufacturerTreeItem> designationList = new List<ManufacturerTreeItem>();
                foreach (var designation in new List<string>(propertyCol.GetDesignationList(SelectedManufacturer.ItemText, type)))
                {
                    // The default nut is the first real nut, and the plate list is queried for
                    // that nut, so the plates offered depend on the nut chosen.
                    var nutList = new List<string>(propertyCol.GetNutTypeList(SelectedManufacturer.ItemText, type, designation));
                    var nut = getFirstNotNoneItem(nutList);
                    var plateList = new List<string>(propertyCol.GetPlateTypeList(SelectedManufacturer.ItemText, type, designation, nut));
                    var plate = getFirstNotNoneItem(plateList);

                    // For the leaf matching the current template, the template's own nut and plate
                    // replace the defaults, so that leaf's GUID still points to the variant
                    // already in use.
                    if (t != null && t.Designation == designation && t.Type == type && t.Manufacturer == SelectedManufacturer.ItemText)
                    {
                        // get the GUID corresponding to the current nut/plate if it should exist
                        nut = t.NutType;
                        plate = t.PlateType;
                    }

                    // Only the first designation of the first type, in list order, enters this
                    // block. After a rebuild, CurrentAnchor and common_type therefore point at
                    // that leaf, even when the template matched a later one.
                    if (first)
                    {
                        selectedGUID = propertyCol.GetGUID(SelectedManufacturer.ItemText, type, designation, nut, plate);
                        CurrentAnchor = new GroutedTiebackSoilNailPropertyViewModel(propertyCol.GetTemplate(selectedGUID), propertyCol); ;
                        first = false;
                        if (nut == CommonTypesDefinitions.NONE_SELECTED)
                        {
                            nut_is_none = true;
                        }
                        if (plate == CommonTypesDefinitions.NONE_SELECTED)
                        {
                            plate_is_none = true;
                        }
                    }
                    // The leaf's identifier is the GUID for the resolved nut and plate, and its
                    // label is the designation alone, so two nut or plate variants are never shown
                    // as separate leaves.
                    designationList.Add(new LeafManufacturerTreeItem(propertyCol.GetGUID(SelectedManufacturer.ItemText, type, designation, nut, plate), designation));
                }
                // One main node is added per type, even when the type has no designations.
                TreeItems.Add(new MainNodeManufacturerTreeItem(designationList, type));
            }

            // set the common type for the current data set up.
            if (selectedGUID != null)
                common_type = selectedGUID;
        }

        /// <summary>
        /// Walks types and then their designations; the first node whose type name and designation
        /// name equal CurrentAnchor's is expanded and selected. If none matches, only the first
        /// type node is expanded, and an empty tree is left as it is. Nut and plate do not take
        /// part in the match. CurrentAnchor must be non-null here.
        /// </summary>
        protected override void SelectInitialTreeNode()
        {
            foreach (var type in TreeItems)
            {
                foreach (var designation in type.ChildList)
                {
                    if (CurrentAnchor.Type == type.Name && CurrentAnchor.Designation == designation.Name)
                    {
                        type.IsExpanded = true;
                        designation.IsSelected = true;
                        return;
                    }
                }
            }
            if (TreeItems.Count > 0)
                TreeItems.First().IsExpanded = true;
        }

        /// <summary>
        /// Because each GUID already encodes a nut and plate pair, the anchor built from its
        /// template carries those choices with no further step; a null common_type leaves the
        /// current anchor as it was.
        /// </summary>
        protected override void SetCurrentAnchorFromCommonType()
        {
            if (common_type != null)
                CurrentAnchor = new GroutedTiebackSoilNailPropertyViewModel(propertyCol.GetTemplate(common_type), propertyCol); // guid is nut/plate specific.
        }

        /// <summary>
        /// A capacity of exactly 0 is read as missing data. Worked cases: plate 50 with nut 40
        /// gives 40 and no warning; plate 0 with nut 40 gives 40 with the plate warning; plate 50
        /// with nut 0 gives 50 with the nut warning; both 0 give 0. CurrentGroutedTieback must be
        /// non-null.
        /// </summary>
        protected override void RefreshWarning()
        {
            if (CurrentGroutedTieback.PlateCapacity == 0 || CurrentGroutedTieback.NutCapacity == 0)
            {
                if (CurrentGroutedTieback.PlateCapacity == 0 && CurrentGroutedTieback.NutCapacity == 0)
                {
                    WarningText = "*Data for the plate capacity and the nut capacity are unavailable.";
                    resultingPlateCapacity = 0;
                }

                else if (CurrentGroutedTieback.NutCapacity == 0)
                {
                    WarningText = "*Data for nut capacity is unavailable, so plate capacity will be used.";
                    resultingPlateCapacity = CurrentGroutedTieback.PlateCapacity;
                }

                else
                {
                    WarningText = "*Data for plate capacity is unavailable, so nut capacity will be used.";
                    resultingPlateCapacity = CurrentGroutedTieback.NutCapacity;
                }
            }
            else
            {
                WarningText = string.Empty;
                // Keeps the smaller of the two capacities. When they are equal, the nut value is
                // taken, which is the same number.
                resultingPlateCapacity = CurrentGroutedTieback.PlateCapacity >= CurrentGroutedTieback.NutCapacity ? CurrentGroutedTieback.NutCapacity : CurrentGroutedTieback.PlateCapacity;
            }
        }

    }
}
