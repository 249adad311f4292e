/*
 * Drives a manufacturer library picker for anchors and bolts in one of two modes, end-anchored or
 * grouted tieback, chosen once in the constructor by is_end_anchored. That flag picks which
 * property collection is loaded, which icon folder and image dictionary are used, and which
 * template type CurrentAnchor holds. The constructor loads the collection. Initialize then fills
 * the manufacturer list, repairs the stored common type and picks the starting anchor. When a
 * manufacturer is chosen, UpdateTreeItems rebuilds a type-then-designation tree from the
 * collection. common_type is the shared key that every lookup (template, reference, image) goes
 * through, and RefreshMainProperties turns the chosen diameter into a length in metres or feet.
 */
using DevExpress.Mvvm;
using LORRAVIA.GenericViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class EndAnchoredTiebackManufacturerLibraryViewModel : GeneralManufacturerLibraryViewModel
    {
        /// <summary>
        /// Set from the constructor argument. Every branch in the class reads it to decide which
        /// collection accessor and which template type is valid, so it must not change after
        /// construction.
        /// </summary>
        protected bool is_end_anchored = true;

        /// <summary>
        /// Filled once from the project in the constructor and passed to the library loader, so the
        /// loaded data matches the project's unit system.
        /// </summary>
        private Units _units;
        public Units units
        {
            get { return _units; }
            set
            {
                if (_units != value)
                {
                    _units = value;
                    NotifyPropertyChanged("units");
                }
            }
        }

        /// <summary>
        /// Returns a WPF pack-URI folder under the icons resource, one folder per mode. The file
        /// names stored in imageDictionary are relative to it.
        /// </summary>
        protected override string image_path
        {
            get
            {
                return is_end_anchored ? "/SupportManufacturerLibraries;component/Icons/end_anchor/" : "/SupportManufacturerLibraries;component/Icons/grouted_tiebacks/";
            }
        }

        /// <summary>
        /// Diameter of the current anchor as a length in metres (metric, mixed or SI projects) or
        /// feet (other systems). RefreshMainProperties writes it, and it keeps its old value when
        /// the source diameter is empty.
        /// </summary>
        public double boltDiameterCalc { get; set; }

        /// <summary>
        /// Both accessors are typed views over the single propertyCollection field. Because of the
        /// as cast, only the one that matches is_end_anchored returns non-null, and the other
        /// yields null and throws on member access.
        /// </summary>
        private GroutedTiebackFullyBondedPropertiesCollection groutedTiebackFullyBondedCol { get { return propertyCollection as GroutedTiebackFullyBondedPropertiesCollection; } set { propertyCollection = value; } }
        private EndAnchoredPropertiesCollection endAnchoredCol { get { return propertyCollection as EndAnchoredPropertiesCollection; } set { propertyCollection = value; } }

        /// <summary>
        /// Argument order matters inside the body. Units must be read from the project before the
        /// library is initialised because InitializeLibrary takes them, and is_tieback is only used
        /// in grouted mode.
        /// </summary>
        public EndAnchoredTiebackManufacturerLibraryViewModel(IStagedProject proj, bool is_end_anchored_, bool is_tieback, string commonType)
        {
            _proj = proj;

            is_end_anchored = is_end_anchored_;

            units = proj.GetUnits();
            common_type = commonType;

            if (is_end_anchored)
            {
                // The collection is assigned before it is initialised, so on failure
                // propertyCollection still holds it but no image dictionary is built. Close is
                // called and construction stops early.
                endAnchoredCol = new EndAnchoredPropertiesCollection();
                if(!endAnchoredCol.InitializeLibrary(units))
                {
                    Close();
                    return;
                }

                SetupEndAnchorImageDictionary();
            }
            else
            {
                groutedTiebackFullyBondedCol = new GroutedTiebackFullyBondedPropertiesCollection();
                if (!groutedTiebackFullyBondedCol.InitializeLibrary(is_tieback, units))
                {
                    Close();
                    return;
                }

                SetupTiebackDictionary();
            }
        }

        public override bool ShowWarningText => false;

        /// <summary>
        /// Expects the constructor to have loaded the collection for the current mode. The common
        /// type is validated first, so the manufacturer lookup and template fetch below use a key
        /// the collection recognises.
        /// </summary>
        public override void Initialize()
        {
            EnsureCommonTypeGUID();
            // The copy is taken after EnsureCommonTypeGUID and written back after
            // SelectedManufacturer is assigned. The selection therefore keeps this common type
            // even if code run by that assignment changes common_type, as UpdateTreeItems does
            // when it picks the first leaf.
            string common_type_ = common_type;

            if (is_end_anchored)
            {
                foreach (string man in endAnchoredCol.GetManufacturerList())
                  ManufacturerList.Add(new ComboboxItemModel(man, false, false));
            }
            else
            {
                foreach (string man in groutedTiebackFullyBondedCol.GetManufacturerList())
                  ManufacturerList.Add(new ComboboxItemModel(man, false, false));
            }

            // Picks the combobox entry whose text equals the manufacturer stored for the common
            // type. If none matches, FirstOrDefault leaves SelectedManufacturer null.
            SelectedManufacturer = ManufacturerList.Where(m => m.ItemText == (is_end_anchored ? endAnchoredCol.GetManufacturer(common_type_) : groutedTiebackFullyBondedCol.GetManufacturer(common_type_))).FirstOrDefault();

            common_type = common_type_;
            if (is_end_anchored)
            {
                 CurrentAnchor = endAnchoredCol.GetTemplate(common_type);
            }
            else
            {
                CurrentAnchor = groutedTiebackFullyBondedCol.GetTemplate(common_type);
            }

            // These two run only after CurrentAnchor and common_type are final, so they see the
            // restored selection.
            SelectInitialTreeNode();
            InstantiatePropertyGenerator();
        }

        /// <summary>
        /// When the GUID is no longer in the active collection, it is rebuilt from its parts.
        /// SplitCommonTypeString fills the three ref strings, and the GUID is looked up again by
        /// manufacturer, type and designation.
        /// </summary>
        private bool EnsureCommonTypeGUID()
        {
            bool success = true;
            //Make sure common type GUID is still valid - manufacturers may make edits to their product names/descriptions over time
            if ((is_end_anchored && !endAnchoredCol.CheckExists(common_type)) || (!is_end_anchored && !groutedTiebackFullyBondedCol.CheckExists(common_type)))
            {
                string manufacturer = string.Empty;
                string type = string.Empty;
                string designation = string.Empty;
                SplitCommonTypeString(ref manufacturer, ref type, ref designation);
                success = is_end_anchored ? endAnchoredCol.GetGUIDExists(manufacturer, type, designation) : groutedTiebackFullyBondedCol.GetGUIDExists(manufacturer, type, designation);
                // The message is skipped when common_type was empty or null to begin with, so a
                // fresh selection with no stored type shows no warning.
                if(!success && !CommonTypesDefinitions.isEmptyValueOrEmptyStringOrNull(common_type))
                {
                    MessageBox.Show("Could not find selected common type. The manufacturer may have requested this product be removed or renamed.");
                }
                // common_type is replaced by the lookup result even when the lookup failed, so the
                // caller's stale value is never kept past this point.
                common_type = is_end_anchored ? endAnchoredCol.GetGUID(manufacturer, type, designation) : groutedTiebackFullyBondedCol.GetGUID(manufacturer, type, designation);
            }
            return success;
        }

        /// <summary>
        /// Reads the diameter field for the active mode: OuterDiameter for end anchors and
        /// BoltDiameter for grouted tiebacks. CurrentAnchor must be the template type that matches
        /// is_end_anchored, or the as cast gives null and this throws.
        /// </summary>
        private void RefreshMainProperties()
        {
            if (units.Unit_System == Units.UnitSystem.METRIC || units.Unit_System == Units.UnitSystem.MIXED || units.Unit_System == Units.UnitSystem.SI)
            {
                // Worked example for a metric project: a stored diameter of "25" gives 25 / 1000 =
                // 0.025. double.Parse throws if the text is not a number.
                if (!CommonTypesDefinitions.isEmptyValueOrNull(is_end_anchored ? (CurrentAnchor as EndAnchoredPropertiesLibraryTemplate).OuterDiameter : (CurrentAnchor as GroutedTiebackFullyBondedPropertiesLibraryTemplate).BoltDiameter))
                    boltDiameterCalc = (double.Parse(is_end_anchored ? (CurrentAnchor as EndAnchoredPropertiesLibraryTemplate).OuterDiameter : (CurrentAnchor as GroutedTiebackFullyBondedPropertiesLibraryTemplate).BoltDiameter)) / 1000.0; //mm in database, so convert to m
            }
            else
            {
                // Worked example for an imperial project: a stored diameter of "1.5" gives 1.5 /
                // 12 = 0.125.
                if (!CommonTypesDefinitions.isEmptyValueOrNull(is_end_anchored ? (CurrentAnchor as EndAnchoredPropertiesLibraryTemplate).OuterDiameter : (CurrentAnchor as GroutedTiebackFullyBondedPropertiesLibraryTemplate).BoltDiameter))
                    boltDiameterCalc = (double.Parse(is_end_anchored ? (CurrentAnchor as EndAnchoredPropertiesLibraryTemplate).OuterDiameter : (CurrentAnchor as GroutedTiebackFullyBondedPropertiesLibraryTemplate).BoltDiameter)) / 12.0; //inches in database, so convert to feet
            }
        }

        /// <summary>
        /// Both values are looked up by common_type in the collection for the active mode, so they
        /// follow whatever anchor is currently selected.
        /// </summary>
        protected override void RefreshReference()
        {
            Reference = is_end_anchored ? endAnchoredCol.GetReference(common_type) : groutedTiebackFullyBondedCol.GetReference(common_type);
            ReferenceHyperlink = is_end_anchored ? endAnchoredCol.GetReferenceHyperlink(common_type) : groutedTiebackFullyBondedCol.GetReferenceHyperlink(common_type);
        }

        /// <summary>
        /// Returns early and leaves the previous ProductImage in place when no manufacturer is
        /// selected or the template has no type.
        /// </summary>
        protected override void RefreshImage()
        {
            if (SelectedManufacturer == null || (is_end_anchored ? (CurrentAnchor as EndAnchoredPropertiesLibraryTemplate).Type : (CurrentAnchor as GroutedTiebackFullyBondedPropertiesLibraryTemplate).Type) == null)
                return;
            // The lookup key is the manufacturer text and the type joined with no separator, the
            // same form used to build imageDictionary. For example, manufacturer "A" and type "B"
            // give the key "AB".
            ProductImage = TryToGetImage(SelectedManufacturer.ItemText + (is_end_anchored ? endAnchoredCol.GetType(common_type) : groutedTiebackFullyBondedCol.GetType(common_type)));
        }

        /// <summary>
        /// These read-only properties hold no state of their own. Each get casts CurrentAnchor for
        /// the active mode and returns the raw string from the template.
        /// </summary>
        public string TensileCapacity
        {
            // In end-anchored mode the capacity comes from AnchorCapacity. In grouted mode it
            // comes from Capacity.
            get { return is_end_anchored ? (CurrentAnchor as EndAnchoredPropertiesLibraryTemplate).AnchorCapacity : (CurrentAnchor as GroutedTiebackFullyBondedPropertiesLibraryTemplate).Capacity; }
        }

        public string BoltDiameter
        {
            // End anchors expose OuterDiameter under this name, the same field
            // RefreshMainProperties converts.
            get { return is_end_anchored ? (CurrentAnchor as EndAnchoredPropertiesLibraryTemplate).OuterDiameter : (CurrentAnchor as GroutedTiebackFullyBondedPropertiesLibraryTemplate).BoltDiameter; }
        }

        public string BoltModulus
        {
            get { return is_end_anchored ? (CurrentAnchor as EndAnchoredPropertiesLibraryTemplate).BoltModulus : (CurrentAnchor as GroutedTiebackFullyBondedPropertiesLibraryTemplate).BoltModulus; }
        }

        public string SelectedDesignation
        {
            get { return is_end_anchored ? (CurrentAnchor as EndAnchoredPropertiesLibraryTemplate).Designation : (CurrentAnchor as GroutedTiebackFullyBondedPropertiesLibraryTemplate).Designation; }
        }

        public string SelectedType
        {
            get { return is_end_anchored ? (CurrentAnchor as EndAnchoredPropertiesLibraryTemplate).Type : (CurrentAnchor as GroutedTiebackFullyBondedPropertiesLibraryTemplate).Type; }
        }

        /// <summary>
        /// Replaces imageDictionary with a new map from manufacturer-plus-type keys to file names
        /// in the end-anchor icon folder. Assigning through the indexer overwrites a duplicate key
        /// instead of throwing.
        /// </summary>
        public void SetupEndAnchorImageDictionary()
        {
            imageDictionary = new Dictionary<string, string>();
            // Each key is two literals joined with no separator, so it must match exactly what
            // RefreshImage builds from the manufacturer text and the collection's type string.
            imageDictionary["Dywidag-Systems Int." + "GEWI Mining Anchors"] = "EA-dywidag-GEWI-Mining-Anchors.jpg";
            imageDictionary["Dywidag-Systems Int." + "Mechanical Anchor"] = "EA-dywidag-mechanical-anchors.jpg";
            imageDictionary["Dywidag-Systems Int." + "Mechanical Rock Bolt"] = "EA-dywidag-mechanical-rock-bolt.jpg";
            imageDictionary["Dywidag-Systems Int." + "DYWI Drill Hollow Bar with Expansion Shell"] = "EA-dywidag-dywi-drill-hollow-bar.jpg";

            imageDictionary["Williams Form Engineering" + "R1H Hollow-Core Spin-Lock Anchor"] = "WFE-R1H-Hollow-Core.jpg";
            imageDictionary["Williams Form Engineering" + "R1J Solid Rebar Spin-Lock Rock Anchor"] = "WFE-r1j_spin-lock.jpg";
            imageDictionary["Williams Form Engineering" + "R7S 150 KSI Spin-Lock Rock Anchor"] = "WFE-R7S_spin-lock.jpg";
            imageDictionary["Williams Form Engineering" + "R1S High Tensile Spin-Lock Rock Anchor"] = "WFE-r1s-spin-lock.jpg";
            imageDictionary["Williams Form Engineering" + "RV1 High Impact Spin-Lock Rock Anchor"] = "WFE-r1v_spin-lock.jpg";
            imageDictionary["Williams Form Engineering" + "B7S Coil All-Thread Spin-Lock Rock Anchor"] = "WFE-b7s_coil_all-thread_spin_lock.jpg";
            // These three keys share one file name, so different product types can show the same
            // picture.
            imageDictionary["Williams Form Engineering" + "B1S Smooth Rod with Sledge Drive Anchor Systems"] = "WFE-sledge_drive_anchors_b1s_b7s.jpg";
            imageDictionary["Williams Form Engineering" + "B7S All-Thread Coil Rod with Sledge Drive Anchor Systems"] = "WFE-sledge_drive_anchors_b1s_b7s.jpg";
            imageDictionary["Williams Form Engineering" + "B8S All-Thread N.C. Rod with Sledge Drive Anchor Systems"] = "WFE-sledge_drive_anchors_b1s_b7s.jpg";
            imageDictionary["Williams Form Engineering" + "R50 Grade 60 All-Thread Rebar with Sledge Drive Anchor Systems"] = "WFE-r50_grade_60_all-thread_rebar.jpg";
            imageDictionary["Williams Form Engineering" + "Bail Anchor with Grade 75 Threaded Rebar"] = "WFE-grade_75_all-thread_rebar.jpg";
            imageDictionary["Williams Form Engineering" + "Bail Anchor with UNC Threaded Rebar"] = "WFE-r5m-d20_bail_anchor.jpg";

            imageDictionary["Mansour Mining" + "Mechanical Rock Bolt with Expansion Shells"] = "Mansour-Mining-mechanical-rock-bolt.jpg";

            imageDictionary["Aveng Manufacturing" + "Duraset Thread Bar 600 with Expansion Shell"] = "AM-thread-bar-600.jpg";
            imageDictionary["Aveng Manufacturing" + "Surelock Mechanical Anchors"] = "AM-surelock-mechanical-anchors.gif";

            imageDictionary["SAS Systems" + "Threadbar Grade 75 with Expansion Shell"] = "SAS-grade-60-75.PNG";
            imageDictionary["SAS Systems" + "Threadbar Grade 60 with Expansion Shell"] = "SAS-grade-60-75.PNG";
            imageDictionary["SAS Systems" + "Threadbar Grade 90 with Expansion Shell"] = "SAS-grade-90.PNG";
            imageDictionary["SAS Systems" + "Threadbar Grade 97 with Expansion Shell"] = "SAS-grade-97.PNG";

            imageDictionary["National Concrete Accessories" + "Hollow Deformed Rebar with Mechanical Anchor"] = "NCA-hollow-deformed-rebar.jpg";
            imageDictionary["National Concrete Accessories" + "Solid Deformed Rebar with Mechanical Anchor"] = "NCA-solid-deformed-rebar.jpg";
            imageDictionary["National Concrete Accessories" + "Solid Continuous Threaded Unified"] = "NCA-solid-continuous-threaded-unified.PNG";
            imageDictionary["National Concrete Accessories" + "Solid Continuous Threaded Lag"] = "NCA-solid-continuous-threaded-lag.PNG";
            imageDictionary["National Concrete Accessories" + "SCT-N-B7 All Thread Bar"] = "NCA-sct-n-b7-all-thread-bar.PNG";
            imageDictionary["National Concrete Accessories" + "Consolidation Rockbolt"] = "NCA-consolidation-rock-bolt.PNG";
            imageDictionary["National Concrete Accessories" + "Solid Smooth Threaded"] = "NCA-solid-smooth-threaded.PNG";

            // A manufacturer or type string missing from this map has no entry for RefreshImage to
            // find.
            imageDictionary["SIRIVE" + "Self-Drilling Anchor"] = "Sirive-self-drilling-anchor.png";

        }

        /// <summary>
        /// Builds the grouted tieback counterpart of the end-anchor map with the same key format.
        /// It is installed in the constructor only when is_end_anchored is false.
        /// </summary>
        public void SetupTiebackDictionary()
        {
            imageDictionary = new Dictionary<string, string>();

            // Keys must match the manufacturer and type strings stored in the grouted tieback
            // collection character for character, including spacing and punctuation.
            imageDictionary["Con-Tech Systems" + "CTS/TITAN IBO Hollow Bar"] = "Con-Tech IBO Hollow Bar.png";
            // Every grade of this product line points at the same image file.
            imageDictionary["Con-Tech Systems" + "CTS Hot Rolled Thread Bar Grade 60"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech Systems" + "CTS Hot Rolled Thread Bar Grade 75"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech Systems" + "CTS Hot Rolled Thread Bar Grade 80"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech Systems" + "CTS Hot Rolled Thread Bar Grade 97"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech Systems" + "CTS Hot Rolled Thread Bar Grade 100"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech Systems" + "CTS Hot Rolled Thread Bar Grade 150"] = "CTS Hot Rolled.jpg";
            imageDictionary["Con-Tech Systems" + "CTS Hot Rolled Thread Bar Grade 160"] = "CTS Hot Rolled.jpg";

            // Variants of one bar that differ only in nut or coupler length all map to the bar's
            // single image.
            imageDictionary["FiReP Rebar" + "Powerthread"] = "FiReP Powerthread.png";
            imageDictionary["FiReP Rebar" + "Powerthread-GFRP Nut L=70mm"] = "FiReP Powerthread.png";
            imageDictionary["FiReP Rebar" + "Powerthread-Steel Nut L=100mm"] = "FiReP Powerthread.png";
            imageDictionary["FiReP Rebar" + "Powerthread-Steel Nut L=150mm"] = "FiReP Powerthread.png";
            imageDictionary["FiReP Rebar" + "Powerthread-GFRP POWER Nut"] = "FiReP Powerthread.png";
            imageDictionary["FiReP Rebar" + "Powerthread-Steel Duo Nut"] = "FiReP Powerthread.png";
            imageDictionary["FiReP Rebar" + "Powerthread-Steel Coupler L=200mm"] = "FiReP Powerthread.png";
            imageDictionary["FiReP Rebar" + "Spinmax"] = "FiReP Spinmax.png";
            imageDictionary["FiReP Rebar" + "Spinmax-Steel Nut L=45mm"] = "FiReP Spinmax.png";
            imageDictionary["FiReP Rebar" + "Spinmax-Steel Nut L=100mm"] = "FiReP Spinmax.png";
            imageDictionary["FiReP Rebar" + "Spinmax-Coupling L=200mm"] = "FiReP Spinmax.png";
            imageDictionary["FiReP Rebar" + "Tielock"] = "FiReP Tielock.png";
            imageDictionary["FiReP Rebar" + "Tielock-Steel GEWI Nut L=60mm"] = "FiReP Tielock.png";
            imageDictionary["FiReP Rebar" + "Tielock-Steel GEWI Nut L=70mm"] = "FiReP Tielock.png";

            imageDictionary["Dextra" + "GEOTEC GFRP Rockbolt"] = "Dextra_GEOTEC_Rockbolt.png";
            imageDictionary["Dextra" + "GEOTEC GFRP Self Drilling Anchor"] = "Dextra_GEOTEC_Self_Drilling.png";
            imageDictionary["Dextra" + "ASTEC GFRP Injected Thread Rockbolt"] = "Dextra_ASTEC_Injected_Bolt.png";
            imageDictionary["Dextra" + "ASTEC GFRP Thrust Bolt"] = "Dextra_ASTEC_Thrust_Bolt.png";
            imageDictionary["Dextra" + "ASTEC Combination Bolt"] = "Dextra_ASTEC_Combination_Bolt.png";
            imageDictionary["Dextra" + "ASTEC Soil Nail Grade 50"] = "Dextra_ASTEC_Soil_Nail.png";
            imageDictionary["Dextra" + "ASTEC Active Anchor TB3"] = "Dextra_ASTEC_Active_Anchor.png";

            // Entries for one manufacturer can sit in both dictionaries under different types,
            // because the two maps are never combined.
            imageDictionary["Dywidag-Systems Int." + "DYWI Drill Hollow Bar"] = "DYWI Drill Hollow Bar.png";
            imageDictionary["Dywidag-Systems Int." + "Dywidag Threadbar Grade 75"] = "Dywidag Threadbar.JPG";
            imageDictionary["Dywidag-Systems Int." + "Dywidag Threadbar Grade 80"] = "Dywidag Threadbar.JPG";
            imageDictionary["Dywidag-Systems Int." + "Dywidag Threadbar Grade 100"] = "Dywidag Threadbar.JPG";
            imageDictionary["Dywidag-Systems Int." + "Dywidag Rock Bolt"] = "Dywidag Rock Bolt.png";
            imageDictionary["Dywidag-Systems Int." + "Dywidag Soil Nail"] = "Dywidag Soil Nail.png";
            imageDictionary["Dywidag-Systems Int." + "CMP Hollow Bar System"] = "CMP hollow bar system.JPG";
            imageDictionary["Dywidag-Systems Int." + "CMP Fibre Glass Anchor Bolt-Solid Bar"] = "CMP Fibre Glass Anchor Bolt.JPG";
            imageDictionary["Dywidag-Systems Int." + "CMP Fibre Glass Anchor Bolt-Hollow Bar"] = "CMP Fibre Glass Anchor Bolt.JPG";
            imageDictionary["Dywidag-Systems Int." + "CMP Fibre Glass Anchor Bolt-Self Drilling Bolt"] = "CMP Fibre Glass Anchor Bolt.JPG";
            imageDictionary["Dywidag-Systems Int." + "Dywidag Y1050H Prestressing Steel"] = "Dywidag Y1050H Prestressing Steel.JPG";
            imageDictionary["Dywidag-Systems Int." + "GEWI Threadbar"] = "GEWI Threadbar.JPG";
            imageDictionary["Dywidag-Systems Int." + "GEWI Plus Threadbar"] = "GEWI Threadbar.JPG";
            imageDictionary["Dywidag-Systems Int." + "GEWI B500B Threadbar"] = "GEWI Threadbar.JPG";
            imageDictionary["Dywidag-Systems Int." + "GEWI S555/700 Threadbar"] = "GEWI Threadbar.JPG";
            imageDictionary["Dywidag-Systems Int." + "GEWI Plus S670/800 Threadbar"] = "GEWI Threadbar.JPG";

            imageDictionary["Williams Form Engineering" + "150 KSI All-Thread-Bar"] = "150_ksi_all-thread_bar.jpg";
            imageDictionary["Williams Form Engineering" + "Grade 75 All-Thread Rebar"] = "WFE-75_all-thread-rebar.jpg";
            imageDictionary["Williams Form Engineering" + "Grade 100 All-Thread Rebar"] = "r61-grade_75_all-thread_rebar.jpg";
            imageDictionary["Williams Form Engineering" + "Grade 60 Reinforcing Bar"] = "150_ksi_all-thread_bar.jpg";
            imageDictionary["Williams Form Engineering" + "Grade 60 All-Thread Rebar"] = "r61-grade_75_all-thread_rebar.jpg";
            imageDictionary["Williams Form Engineering" + "Grade 90 All-Thread Rebar"] = "r61-grade_75_all-thread_rebar.jpg";
            imageDictionary["Williams Form Engineering" + "Geo-Drill Hollow Injection Bar"] = "WFE-geo-drill-hollow-injection-bar.jpg";
            imageDictionary["Williams Form Engineering" + "B8V Grade B-7 High Impact Bar"] = "grade_b7_threaded_bar.jpg";

            imageDictionary["Sinorock" + "Self-Drilling Anchor Bolt (R thread)"] = "sinorock-self-drilling-anchor-bolt-R.jpg";
            imageDictionary["Sinorock" + "Self-Drilling Anchor Bolt (T thread)"] = "sinorock-self-drilling-anchor-bolt-T.jpg";
            imageDictionary["Sinorock" + "Stainless Hollow Anchor Bar"] = "sinorock-stainless-hollow-anchor-bar.jpg";

            imageDictionary["Aveng Manufacturing" + "Duraset Rock Bolt"] = "Duraset Rock Bolt.jpg";
            imageDictionary["Aveng Manufacturing" + "Duraset Thread Bar 600"] = "Duraset Thread Bar 600.jpg";
            imageDictionary["Aveng Manufacturing" + "Duraset Thread Bar 950"] = "Duraset Thread Bar 500.gif";
            imageDictionary["Aveng Manufacturing" + "Self Drilling Hollow Anchor"] = "aveng-self-drilling-hollow-anchor.jpg";

            imageDictionary["Antop Global Technology" + "Solid GFRP Rock Bolt Soil Nail-Steel"] = "antop-gfrp-rockbolt-soil-nail-frp.jpg";
            imageDictionary["Antop Global Technology" + "Solid GFRP Rock Bolt Soil Nail-FRP"] = "antop-gfrp-rockbolt-soil-nail-frp.jpg";
            imageDictionary["Antop Global Technology" + "General Hollow Rockbolt/Soil Nail-Steel Nut"] = "antop-general-hollow-rockbolt-soil-nail.jpg";
            imageDictionary["Antop Global Technology" + "General Hollow Rockbolt/Soil Nail-FRP Nut"] = "antop-general-hollow-rockbolt-soil-nail.jpg";
            imageDictionary["Antop Global Technology" + "Self-Drilling Hollow Rockbolt-Steel Nut"] = "antop-self-drilling-hollow-rockbolt.jpg";
            imageDictionary["Antop Global Technology" + "Self-Drilling Hollow Rockbolt-Steel Coupling"] = "antop-self-drilling-hollow-rockbolt.jpg";
            imageDictionary["Antop Global Technology" + "Shuttering Concrete Forming Steel Tie Rods"] = "antop-shuttering-concrete.jpg";

            // The escaped quotes are part of the key, so the collection's type string must contain
            // the same quote characters.
            imageDictionary["Nucor Skyline" + "\"R\" Threaded Hollow Bar"] = "Nucor T Threaded.jpg";
            imageDictionary["Nucor Skyline" + "\"T\" Threaded Hollow Bar Systems"] = "Nucor T Threaded.jpg";
            imageDictionary["Nucor Skyline" + "Cold Rolled Threaded Bar Grade 75"] = "Nucor Cold Rolled Threaded Bar-Grade 75, 80.png";
            imageDictionary["Nucor Skyline" + "Cold Rolled Threaded Bar Grade 80"] = "Nucor Cold Rolled Threaded Bar-Grade 75, 80.png";
            imageDictionary["Nucor Skyline" + "Cold Rolled Threaded Bar Grade 150"] = "Nucor Cold Rolled Threaded Bar-Grade 150.png";
            imageDictionary["Nucor Skyline" + "Hot Rolled Threaded Bar Grade 75"] = "Nucor Hot Rolled Threaded Bar.png";
            imageDictionary["Nucor Skyline" + "Hot Rolled Threaded Bar Grade 76"] = "Nucor Hot Rolled Threaded Bar.png";
            imageDictionary["Nucor Skyline" + "Hot Rolled Threaded Bar Grade 77"] = "Nucor Hot Rolled Threaded Bar.png";
            imageDictionary["Nucor Skyline" + "Hot Rolled Threaded Bar Grade 100"] = "Nucor Hot Rolled Threaded Bar.png";

            imageDictionary["BBR VT International Ltd" + "BBR H930 Bar System"] = "BBR H Bar System.png";
            imageDictionary["BBR VT International Ltd" + "BBR H830 Bar System"] = "BBR H Bar System.png";
            imageDictionary["BBR VT International Ltd" + "BBR H670 Bar System"] = "BBR H Bar System.png";
            imageDictionary["BBR VT International Ltd" + "BBR H500 Bar System"] = "BBR H Bar System.png";
            imageDictionary["BBR VT International Ltd" + "BBR Self-Drilling Hollow Bar R Range"] = "BBR Self Drilling.png";
            imageDictionary["BBR VT International Ltd" + "BBR Self-Drilling Hollow Bar T Range"] = "BBR Self Drilling.png";

            // Grade pairs in these keys are part of the type text, not parsed values.
            imageDictionary["Srons Engineers" + "Threaded Rods Grade 830/1030"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons Engineers" + "Threaded Rods Grade 930/1080"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons Engineers" + "Threaded Rods Grade 1080/1230"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons Engineers" + "Threaded Rods Grade 525/575"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons Engineers" + "Threaded Rods Grade 835/1035"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons Engineers" + "Threaded Rods Grade 935/1085"] = "srons-threaded-rods.jpg";
            imageDictionary["Srons Engineers" + "Tie Rods Grade 355/510"] = "srons-tie-rods.jpg";
            imageDictionary["Srons Engineers" + "Tie Rods Grade 500/660"] = "srons-tie-rods.jpg";
            imageDictionary["Srons Engineers" + "Tie Rods Grade 700/900"] = "srons-tie-rods.jpg";
            imageDictionary["Srons Engineers" + "Self Drilling Anchor Bolt"] = "srons-self-drilling-anchor-bolt-system.jpg";
            imageDictionary["Srons Engineers" + "SN Rock Bolt System"] = "srons-sn-rock-bolt-system.JPG";

            imageDictionary["Jennmar" + "Grade 75 JM Hot Rolled Thread Bar"] = "jennmar-hot-rolled-thread-bar.jpg";
            imageDictionary["Jennmar" + "Grade 60 Rebar"] = "jennmar-grade-60-rebar.jpg";
            imageDictionary["Jennmar" + "Grade 150 JM Thread Bar"] = "jennmar-hot-rolled-thread-bar.jpg";

            imageDictionary["Mansour Mining" + "Rebar Rock Bolt Resin Anchor"] = "mansour-mining-rebar-rock-bolt-resin-anchor.jpg";
            imageDictionary["Mansour Mining" + "Williams Rebar Grade 75 Resin Anchor"] = "mansour-mining-williams-rebar-grade-75.jpg";
            imageDictionary["Mansour Mining" + "Williams Rebar 150 KSI Resin Anchor"] = "mansour-mining-williams-rebar-150-ksi.jpg";

            imageDictionary["Thiessen Team" + "Gr. 75 Threadbar with Lokset Resin"] = "thiessen-team-threadbar.jpg";
            imageDictionary["Thiessen Team" + "Gr. 60 Threadbar with Lokset Resin"] = "thiessen-team-threadbar.jpg";

            // The last group of entries. Nothing is added outside this method for grouted mode.
            imageDictionary["Minova" + "Rebar Bolt"] = "minova-rebar-bolt.jpg";
            imageDictionary["Minova" + "Rock Bolt"] = "minova-rock-bolt.jpg";
            imageDictionary["Minova" + "M24 Rock Bolt"] = "minova-rock-bolt.jpg";
        }

        /// <summary>
        /// Rebuilds the tree for SelectedManufacturer, which must not be null. Types become main
        /// nodes and their designations become leaves whose ID is the GUID for manufacturer, type
        /// and designation.
        /// </summary>
        protected override void UpdateTreeItems()
        {
            List<string> node_categories = new List<string>(is_end_anchored ? endAnchoredCol.GetTypeList(SelectedManufacturer.ItemText) : groutedTiebackFullyBondedCol.GetTypeList(SelectedManufacturer.ItemText));

            // Cleared after the type list is fetched and before nodes are added, so the old tree
            // is never mixed with the new one.
            TreeItems.Clear();

            foreach (string node_cat_name in node_categories)
            {
                List<ManufacturerTreeItem> children = new List<ManufacturerTreeItem>();

                List<string> child_names = new List<string>(is_end_anchored ? endAnchoredCol.GetDesignationList(SelectedManufacturer.ItemText, node_cat_name) : groutedTiebackFullyBondedCol.GetDesignationList(SelectedManufacturer.ItemText, node_cat_name));

                foreach (string child_name in child_names)
                {
                    children.Add(new LeafManufacturerTreeItem(is_end_anchored ? endAnchoredCol.GetGUID(SelectedManufacturer.ItemText, node_cat_name, child_name) : groutedTiebackFullyBondedCol.GetGUID(SelectedManufacturer.ItemText, node_cat_name, child_name), child_name));
                }

                TreeItems.Add(new MainNodeManufacturerTreeItem(children, node_cat_name));
            }
            // Selects the first designation of the first type. First throws if the manufacturer
            // has no types or the first type has no designations.
            this.common_type = (TreeItems.First().ChildList.First() as LeafManufacturerTreeItem).ID;

            if (is_end_anchored)
            {
                // CurrentAnchor is set before RefreshMainProperties, which reads it to compute
                // boltDiameterCalc.
                CurrentAnchor = new EndAnchoredPropertiesLibraryTemplate((endAnchoredCol.GetTemplate(common_type)));
            }
            else
            {
                CurrentAnchor = new GroutedTiebackFullyBondedPropertiesLibraryTemplate((groutedTiebackFullyBondedCol.GetTemplate(common_type)));
            }

            RefreshMainProperties();
        }

        /// <summary>
        /// Runs the base handling first, then recomputes the converted diameter, and only when a
        /// common type is set.
        /// </summary>
        protected override void PostUpdateSelectedTreeItem()
        {
            base.PostUpdateSelectedTreeItem();
            if (common_type != null)
            {
                RefreshMainProperties();
            }
        }

        /// <summary>
        /// Builds a new template object around the one stored for common_type, using the class that
        /// matches the active mode.
        /// </summary>
        protected override void SetCurrentAnchorFromCommonType()
        {
            if (is_end_anchored)
            {
                CurrentAnchor = new EndAnchoredPropertiesLibraryTemplate(endAnchoredCol.GetTemplate(common_type));
            }
            else
            {
                CurrentAnchor = new GroutedTiebackFullyBondedPropertiesLibraryTemplate(groutedTiebackFullyBondedCol.GetTemplate(common_type));
            }
        }
    }
}
