/*
 * Drives the manufacturer-library view over two catalogues, one loaded with is_swellex true and
 * one with it false, each held in its own SwellexSplitPropertiesCollection filled in the
 * constructor. SelectedSwellexSplit decides which catalogue every lookup uses, and changing it
 * after Initialize rebuilds the manufacturer list from the other catalogue. Initialize first
 * repairs common_type with EnsureCommonTypeGUID. It then fills the manufacturer list, picks the
 * manufacturer that owns that GUID, and loads the reference, template and tree. UpdateTreeItems
 * and SetCurrentAnchorFromCommonType then keep CurrentAnchor in step with the GUID chosen in the
 * tree.
 */
using LORRAVIA.Libraries;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    //Selectin Swellex / split set 

    public class SwellexSplitManufacturerLibraryViewModel : GeneralManufacturerLibraryViewModel
    {
        /// <summary>
        /// Catalogue loaded with is_swellex true, used whenever SelectedSwellexSplit is SWELLEX.
        /// </summary>
        private SwellexSplitPropertiesCollection swellexPropertiesCollection;
        /// <summary>
        /// Catalogue loaded with is_swellex false, used whenever SelectedSwellexSplit is SPLIT.
        /// </summary>
        private SwellexSplitPropertiesCollection splitPropertiesCollection;

        #region Constructor
        /// <summary>
        /// Both catalogues must load before the image dictionary and enabled types are set up. If
        /// either load fails, Close is called and construction stops early, leaving the later setup
        /// undone.
        /// </summary>
        public SwellexSplitManufacturerLibraryViewModel(IStagedProject proj, string commonType) : base()
        {
            _proj = proj;
            common_type = commonType;
            swellexPropertiesCollection = new SwellexSplitPropertiesCollection();
            bool valid = swellexPropertiesCollection.InitializeLibrary(true, proj.GetUnits());
            if (!valid)
            {
                // Shut down, libraries unavailable.
                Close();
                return;
            }

            splitPropertiesCollection = new SwellexSplitPropertiesCollection();
            valid = splitPropertiesCollection.InitializeLibrary(false, proj.GetUnits());
            if (!valid)
            {
                // Shut down, libraries unavailable.
                Close();
                return;
            }

            SetupSwellexImageDictionary();

            // May set SelectedSwellexSplit from the enabled common types, but EnsureCommonTypeGUID
            // in Initialize can still override that choice.
            GetEnabledCommonTypes();
        }
        #endregion

        #region Properties
        /// <summary>
        /// SWELLEX is the first member, so it is the default value of the backing field and the
        /// starting selection until something sets SPLIT.
        /// </summary>
        public enum eSwellexSplit
        {
            [DescriptionWithFileLabel("Swellex", "Swellex")]
            SWELLEX,
            [DescriptionWithFileLabel("Split", "Split")]
            SPLIT
        }
        public eSwellexSplit SelectedSwellexSplit
        {
            get => _selectedSwellexSplit;
            set
            {
                // Equal values are ignored, so repeated assignments neither notify nor rebuild the
                // manufacturer list.
                if (_selectedSwellexSplit != value)
                {
                    _selectedSwellexSplit = value;
                    NotifyPropertyChanged(nameof(SelectedSwellexSplit));

                    // Because there are two types of properties collections, need to rest this.
                    if (initialized)
                    {
                        // Skipped before Initialize sets initialized, so the selection changes
                        // made by the constructor and by EnsureCommonTypeGUID do not rebuild the
                        // list early.
                        RefreshManufacturerList();
                    }
                }
            }
        }
        private eSwellexSplit _selectedSwellexSplit;

        /// <summary>
        /// True only when both catalogues may be shown (see GetEnabledCommonTypes); otherwise the
        /// choice between them is fixed.
        /// </summary>
        public bool EnableSwellexSplit
        {
            get => _enableSwellexSplit;
            set
            {
                if (_enableSwellexSplit != value)
                {
                    _enableSwellexSplit = value;
                    NotifyPropertyChanged(nameof(EnableSwellexSplit));
                }
            }
        }
        private bool _enableSwellexSplit;

        public SwellexSplitPropertiesLibraryTemplate CurrentSwellexSplit
        {
            get
            {
                // The as cast gives null when CurrentAnchor is null or is not this template type.
                return CurrentAnchor as SwellexSplitPropertiesLibraryTemplate;
            }
        }

        // Image folder path
        protected override string image_path => "/SupportManufacturerLibraries;component/Icons/swellex_split/";

        // Suppressing this because it doesn't add anything.
        public override bool ShowWarningText => false;
        #endregion

        #region Functions
        // Set up the initial node. After this, the "refresh" will reset it.
        public override void Initialize()
        {
            // Runs before initialized is set here, so the selection changes it makes do not
            // trigger RefreshManufacturerList; it may also replace common_type.
            EnsureCommonTypeGUID();
            initialized = true;

            var guid = common_type;

            // ManufacturerList is appended to here, not cleared; later rebuilds go through
            // RefreshManufacturerList, which clears first.
            if (SelectedSwellexSplit == eSwellexSplit.SWELLEX)
            {
                // Swellex list
                foreach (var manufacturer in swellexPropertiesCollection.GetManufacturerList())
                {
                    ManufacturerList.Add(new ComboboxItemModel(manufacturer, false));
                }
            }
            else
            {
                // Split list
                foreach (var manufacturer in splitPropertiesCollection.GetManufacturerList())
                {
                    ManufacturerList.Add(new ComboboxItemModel(manufacturer, false));
                }
            }

            // Picks the manufacturer that owns the GUID in the selected catalogue. The result is
            // null when that manufacturer is not in the list, for example when GetManufacturerList
            // left it out as not enabled.
            SelectedManufacturer = ManufacturerList.Where(m =>
            {
                if (SelectedSwellexSplit == eSwellexSplit.SWELLEX)
                {
                    return m.ItemText == swellexPropertiesCollection.GetManufacturer(guid);
                }

                return m.ItemText == splitPropertiesCollection.GetManufacturer(guid);
            }).FirstOrDefault();

            // Puts back the GUID captured above, so the reference and template lookups below use
            // it.
            common_type = guid;

            RefreshReference();

            // Unlike UpdateTreeItems, this assigns the catalogue template directly; it is null
            // when common_type matches no row.
            CurrentAnchor = SelectedSwellexSplit == eSwellexSplit.SWELLEX
                ? swellexPropertiesCollection.GetTemplate(common_type)
                : splitPropertiesCollection.GetTemplate(common_type);

            SelectInitialTreeNode();
            InstantiatePropertyGenerator();
        }

        // In the event that the common_type does not exists in the collection, we need to figure out what the
        // setting is meant to be intended to guess the next best thing.
        // Start with a look for the type/manu/designation. If it's not found, look for what currently is checked.
        // If they have the same setting, then it needs to be corrected.
        // If it's different, but the setting exists, then see about the manufacturing names
        private bool EnsureCommonTypeGUID()
        {
            bool found = false;

            string manuLook = string.Empty;
            string typeLook = string.Empty;
            string desigLook = string.Empty;

            // Outcomes: a GUID found in the SWELLEX catalogue selects SWELLEX, and one found only
            // in SPLIT selects SPLIT. A GUID in neither is matched by its manufacturer, type and
            // designation names, first in SWELLEX and then in SPLIT. A name match replaces
            // common_type with the matched row's GUID.
            var hasSwellexGUID = swellexPropertiesCollection.CheckExists(common_type);
            var hasSplitGUID = splitPropertiesCollection.CheckExists(common_type);

            if (!hasSwellexGUID && !hasSplitGUID)
            {
                // Fills the three lookup names, which start as empty strings, through the ref
                // parameters.
                SplitCommonTypeString(ref manuLook, ref typeLook, ref desigLook);
                found = swellexPropertiesCollection.GetGUIDExists(manuLook, typeLook, desigLook);

                // A miss selects SPLIT only provisionally; the block below retries the names in
                // the SPLIT catalogue.
                SelectedSwellexSplit = found ? eSwellexSplit.SWELLEX : eSwellexSplit.SPLIT;
                if (found)
                {
                    common_type = swellexPropertiesCollection.GetGUID(manuLook, typeLook, desigLook);
                }
            }
            else if (hasSwellexGUID)
            {
                found = true;
                SelectedSwellexSplit = eSwellexSplit.SWELLEX;
            }

            if (!found)
            {
                // This block is reached in two cases: the GUID was in neither catalogue and the
                // SWELLEX name lookup missed, or the GUID is only in SPLIT. hasSplitGUID tells the
                // two apart.
                if (!hasSplitGUID)
                {
                    SplitCommonTypeString(ref manuLook, ref typeLook, ref desigLook);
                    found = splitPropertiesCollection.GetGUIDExists(manuLook, typeLook, desigLook);
                    if (found)
                    {
                        common_type = splitPropertiesCollection.GetGUID(manuLook, typeLook, desigLook);
                    }
                    // If the SPLIT name lookup also misses, the selection goes back to SWELLEX,
                    // and that catalogue then supplies the default GUID below.
                    SelectedSwellexSplit = found ? eSwellexSplit.SPLIT : eSwellexSplit.SWELLEX;
                }
                else
                {
                    found = true;
                    SelectedSwellexSplit = eSwellexSplit.SPLIT;
                }
            }

            // The warning appears only when there was a saved common type to lose; an empty or
            // null value means nothing was chosen yet, so the default is taken silently.
            if (!found && !CommonTypesDefinitions.isEmptyValueOrEmptyStringOrNull(common_type))
            {
                MessageBox.Show("Could not find selected common type. The manufacturer may have requested this product be removed or renamed.");
            }

            if (!found)
            {
                // If the names match no row, GetGUID falls back to the first manufacturer, type
                // and designation of the selected catalogue, or returns an empty string if there
                // is none.
                common_type = SelectedSwellexSplit == eSwellexSplit.SWELLEX
                    ? swellexPropertiesCollection.GetGUID(manuLook, typeLook, desigLook)
                    : splitPropertiesCollection.GetGUID(manuLook, typeLook, desigLook);
            }

            return found;
        }

        /// <summary>
        /// Rebuilds the list from the catalogue SelectedSwellexSplit now points to and selects its
        /// first entry, so a manufacturer from the other catalogue is not kept.
        /// </summary>
        protected void RefreshManufacturerList()
        {
            _manufacturerList.Clear();

            if (SelectedSwellexSplit == eSwellexSplit.SWELLEX)
            {
                // Swellex list
                foreach (var manufacturer in swellexPropertiesCollection.GetManufacturerList())
                {
                    _manufacturerList.Add(new ComboboxItemModel(manufacturer, false));
                }
            }
            else
            {
                // Split list
                foreach (var manufacturer in splitPropertiesCollection.GetManufacturerList())
                {
                    _manufacturerList.Add(new ComboboxItemModel(manufacturer, false));
                }
            }

            // With an empty list, SelectedManufacturer keeps its previous value.
            if (ManufacturerList.Any())
            {
                SelectedManufacturer = ManufacturerList[0];        // Select first, optionally Reset all to none.
            }

            // Raised after the list is refilled, so bindings read the new entries.
            NotifyPropertyChanged(nameof(ManufacturerList));
        }

        protected override void RefreshReference()
        {
            // Both values come from the row with the current common_type in the selected
            // catalogue; each is null when no row matches.
            Reference = _selectedSwellexSplit == eSwellexSplit.SWELLEX
                ? swellexPropertiesCollection.GetReference(common_type)
                : splitPropertiesCollection.GetReference(common_type);

            ReferenceHyperlink = _selectedSwellexSplit == eSwellexSplit.SWELLEX
                ? swellexPropertiesCollection.GetReferenceHyperlink(common_type)
                : splitPropertiesCollection.GetReferenceHyperlink(common_type);
        }

        protected override void RefreshImage()
        {
            // Skips the image when no manufacturer is selected; CurrentAnchor itself must be
            // non-null for the Type check.
            if (SelectedManufacturer == null || CurrentAnchor.Type == null) return;

            // The key is the manufacturer name joined directly to the type, as in
            // SetupSwellexImageDictionary: manufacturer "M" with type "T" gives "MT".
            ProductImage = TryToGetImage(SelectedManufacturer.ItemText
                + (_selectedSwellexSplit == eSwellexSplit.SWELLEX
                    ? swellexPropertiesCollection.GetType(common_type)
                    : splitPropertiesCollection.GetType(common_type)));
        }

        // Function to access EnabledManufacturersCollection.cs and get CommonTypes that are enabled
        private void GetEnabledCommonTypes()
        {
            // The library is initialized before the collection instance is created and queried.
            EnabledManufacturersCollection.InitializeLibrary();
            EnabledManufacturersCollection enabledManufacturersCollection = new EnabledManufacturersCollection();
            List<string> commonTypesEnabled = enabledManufacturersCollection.GetCommonTypesEnabled();
            bool swellexEnabled = false;
            bool splitEnabled = false;

            // When the application shows all common types, the enabled list is ignored and both
            // catalogues stay selectable.
            bool showAll = ((LORRAVIAApp)Application.Current).ShowAllCommonTypes;
            if (!showAll)
            {
                // Only the exact strings "Split" and "Swellex" count; any other entry is ignored.
                for (int ii = 0; ii < commonTypesEnabled.Count; ii++)
                {
                    if (commonTypesEnabled[ii] == "Split")
                    {
                        splitEnabled = true;
                    }
                    else if (commonTypesEnabled[ii] == "Swellex")
                    {
                        swellexEnabled = true;
                    }
                }

                // Only enabled one common type, so pick that one.
                if (!swellexEnabled || !splitEnabled)
                {
                    // Enabled {"Split"} selects SPLIT, and enabled {"Swellex"} selects SWELLEX;
                    // with neither present, the current selection is left as it is.
                    if (splitEnabled)
                    {
                        SelectedSwellexSplit = eSwellexSplit.SPLIT;
                    }
                    else if (swellexEnabled)
                    {
                        SelectedSwellexSplit = eSwellexSplit.SWELLEX;
                    }
                }
            }

            // Switching between catalogues is offered only when both are enabled or all types are
            // shown; with a single enabled type, the selection made above stays fixed.
            EnableSwellexSplit = (showAll || (splitEnabled && swellexEnabled));
        }

        // Dictionary key is the manufacturer name followed directly by the type,
        // and the value is the corresponding image file name.
        public void SetupSwellexImageDictionary()
        {

            // Initialize the dictionary
            imageDictionary = new Dictionary<string, string>();

            // Establish known manufacturers with expected images
            imageDictionary["Atlas Copco Ltd.Swellex Premium line"] = "atlas-copco-premium.png";
            // Keys must match the catalogue's manufacturer and type text exactly, including
            // spacing and punctuation, because RefreshImage builds them by plain concatenation.
            imageDictionary["Atlas Copco Ltd.Swellex Manganese line"] = "atlas-copco-manganese.png";
            imageDictionary["Dywidag-Systems Int.Friction Stabilizer"] = "dywidag-friction-stabilizer.png";
            imageDictionary["Dywidag-Systems Int.OMEGA-BOLT"] = "dywidag-omega-bolt.png";
            imageDictionary["Dywidag-Systems Int.Dynamic OMEGA-BOLT"] = "dywidag-dynamic-omega-bolt.png";
            imageDictionary["Fero StrataFriction Stabiliser"] = "fero-strata-friction-stabiliser.png";
            imageDictionary["International Rollforms IncSplit Set"] = "international-rollforms-split-set.jpg";
            imageDictionary["JennmarM3 Expandable Rock Bolts"] = "jennmar-m3-expandable-rock-bolts.png";
            imageDictionary["JennmarFRICTION_LOK Stabilizer System"] = "jennmar-friction-lok-stabilizer-system.png";
            imageDictionary["Metal ServiceSplit Set"] = "metal-service-split-set.png";
            imageDictionary["Mansour MiningFriction Set Stabilizers"] = "mansour-mining-friction-set-stabilizers.png";
            imageDictionary["Mansour MiningExpanbol"] = "mansour-mining-expanbol.png";
            imageDictionary["SSABExpandable Rock Bolt with Fully Wide Gap"] = "ssab-expandable-rock-bolt.png";
            imageDictionary["Split Set Mining SystemsSplit Set"] = "split-set-mining-systems-split-set.png";
            imageDictionary["Split Set Mining SystemsSupHulk Rock Bolt"] = "split-set-mining-system-suphulk.png";
            imageDictionary["Nantong SupAnchor Geotechnical SystemsSupHulk Swell Friction Bolts"] = "nantong-suphulk-swell-friction-bolts.jpg";
            imageDictionary["DextraExpandable Friction Bolt"] = "dextra-expandable-friction-bolt.png";
            imageDictionary["WECAND Enterprise Co. Ltd.TITANEX Swell Friction Bolt"] = "wecand-titanex.png";
            imageDictionary["Panchvaktram Engineering Private LimitedSwellex (Python Bolts)"] = "panchvaktram-swellex-python-bolts.png";
            imageDictionary["Shandong Tongrui Mining Technology Co Ltd.Friction Rock Bolt"] = "shandong-tongrui-mining-technology-friction-rock-bolt.jpg";
            imageDictionary["Thiessen TeamFriction Stabilizers"] = "thiessen-team-friction-stabilizers.png";
            imageDictionary["MinovaExpandable Rock Bolts"] = "minova-expandable-rock-bolts.jpg";
            imageDictionary["MinovaFriction Bolt"] = "minova-friction-bolt.jpg";
            imageDictionary["Rocbolt TechnologiesFriction Bolt"] = "rocbolt-friction-bolt.png";
        }

        // Update TreeItems
        protected override void UpdateTreeItems()
        {
            // SelectedManufacturer must be non-null here; the types come back in first-seen
            // catalogue order.
            List<string> types = SelectedSwellexSplit == eSwellexSplit.SWELLEX
                ? new List<string>(swellexPropertiesCollection.GetTypeList(SelectedManufacturer.ItemText))
                : new List<string>(splitPropertiesCollection.GetTypeList(SelectedManufacturer.ItemText));
            TreeItems.Clear();
            foreach (var type in types)
            {
                var designations = new List<ManufacturerTreeItem>();
                var designationStrings = SelectedSwellexSplit == eSwellexSplit.SWELLEX
                    ? new List<string>(swellexPropertiesCollection.GetDesignationList(SelectedManufacturer.ItemText, type))
                    : new List<string>(splitPropertiesCollection.GetDesignationList(SelectedManufacturer.ItemText, type));
                foreach (var designation in designationStrings)
                {
                    // Each leaf carries the row's GUID as its ID, found again through GetGUID from
                    // the three names, and shows the designation as its text.
                    designations.Add(new LeafManufacturerTreeItem(
                        SelectedSwellexSplit == eSwellexSplit.SWELLEX
                            ? swellexPropertiesCollection.GetGUID(SelectedManufacturer.ItemText, type, designation)
                            : splitPropertiesCollection.GetGUID(SelectedManufacturer.ItemText, type, designation),
                        designation
                    ));
                }

                // One parent node per type, holding that type's designations.
                TreeItems.Add(new MainNodeManufacturerTreeItem(designations, type));
            }

            // Selects the first designation of the first type; First throws when the manufacturer
            // has no types or the first type has no designations.
            common_type = (TreeItems.First().ChildList.First() as LeafManufacturerTreeItem).ID;
            // CurrentAnchor becomes a new SwellexSplitPropertiesLibraryTemplate built from the
            // catalogue template, not the catalogue object itself.
            CurrentAnchor = new SwellexSplitPropertiesLibraryTemplate(
                SelectedSwellexSplit == eSwellexSplit.SWELLEX
                ? swellexPropertiesCollection.GetTemplate(common_type)
                : splitPropertiesCollection.GetTemplate(common_type));
        }

        protected override void SetCurrentAnchorFromCommonType()
        {
            // A null common_type leaves CurrentAnchor unchanged.
            if (common_type != null)
            {
                CurrentAnchor = new SwellexSplitPropertiesLibraryTemplate(
                    SelectedSwellexSplit == eSwellexSplit.SWELLEX
                    ? swellexPropertiesCollection.GetTemplate(common_type)
                    : splitPropertiesCollection.GetTemplate(common_type));
            }
        }
        #endregion

    }
}
