/*
 * Drives the manufacturer-library view for end-anchored products on
 * GeneralManufacturerLibraryViewModel, storing an EndAnchoredPropertiesCollection in the base's
 * propertyCollection. The constructor loads that collection with the units it receives and builds
 * the image map. Initialize then turns common_type into a known ID, fills the manufacturer list
 * and selection, sets the reference, hyperlink and current template, and builds the tree. Tree
 * rebuilds move common_type and CurrentAnchor to the first leaf. RefreshImage turns the selected
 * manufacturer and current type into a pack URI for the product picture.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using System;
using System.Linq;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class EndAnchoredManufacturerLibraryViewModel : GeneralManufacturerLibraryViewModel
    {
        protected override string image_path { 
            get {
                return "/SupportManufacturerLibraries;component/Icons/end_anchor/";
            }
        }

        /// <summary>
        /// The getter casts with as, so it yields null if the base slot holds a different
        /// collection type; the setter writes to the shared base field.
        /// </summary>
        private EndAnchoredPropertiesCollection ea_col
        {
            get { return propertyCollection as EndAnchoredPropertiesCollection; }
            set { propertyCollection = value; }
        }

        /// <summary>
        /// Null while CurrentAnchor is unset or holds another template type.
        /// </summary>
        public EndAnchoredPropertiesLibraryTemplate CurrentEndAnchor { get { return (CurrentAnchor as EndAnchoredPropertiesLibraryTemplate); } }
        
        public override bool ShowWarningText
        {
            get
            {
                return false;
            }
        }


        #region initialization

        /// <summary>
        /// Unlike the cable view, units arrive as an argument and common_type is not normalised
        /// until Initialize. On load failure the view closes and imageDictionary is never assigned.
        /// </summary>
        public EndAnchoredManufacturerLibraryViewModel(IStagedProject proj, Units units, string type)
        {
            _proj = proj;
            common_type = type;
            // Set End Anchored Properties Library
            ea_col = new EndAnchoredPropertiesCollection();
            if (!ea_col.InitializeLibrary(units)) //MUST HAPPEN TO GET PROPERTIES TO DISPLAY
            {
                this.Close();
                return;
            }

            imageDictionary = SetupEndAnchorImageDictionary();
            
        }

        /// <summary>
        /// The ID captured after normalising feeds every lookup below directly. It is also written
        /// back to common_type after the manufacturer is chosen, so later code sees the ID passed
        /// in.
        /// </summary>
        public override void Initialize()
        {
            EnsureCommonTypeGUID();
            var this_common_type = common_type; //Here because IsChecked on SelectedManufacturer.ItemText will overwrite the common type.

            // Populate Product Manufacturer Dropdown
            foreach (var item in ea_col.GetManufacturerList())
            {
                ManufacturerList.Add(new ComboboxItemModel(item, false, false));
            }

            // FirstOrDefault yields null when no entry matches the ID's manufacturer; RefreshImage
            // then returns without changing the picture.
            SelectedManufacturer = ManufacturerList.Where(m => m.ItemText == ea_col.GetManufacturer(this_common_type)).FirstOrDefault(); //Here because IsChecked on SelectedManufacturer.ItemText will overwrite the common type.
            common_type = this_common_type;

            // Populate Product Reference Hyperlink
            Reference = ea_col.GetReference(this_common_type);
            // Reference text and hyperlink come straight from the collection for the saved ID
            // rather than through the base RefreshReference.
            ReferenceHyperlink = ea_col.GetReferenceHyperlink(this_common_type);

            // Populate Selected Product Properties
            CurrentAnchor = ea_col.GetTemplate(this_common_type);


            // Runs only after SelectedManufacturer and CurrentAnchor have been assigned above.
            SelectInitialTreeNode();
            InstantiatePropertyGenerator();
        }

        /// <summary>
        /// A known ID passes through and returns true. Otherwise common_type is split into
        /// manufacturer, type and designation by the base SplitCommonTypeString and replaced by the
        /// collection's ID for that triple. The result is whether the triple exists.
        /// </summary>
        private bool EnsureCommonTypeGUID()
        {
            var exists = true;
            if (!ea_col.CheckExists(common_type))
            {
                var manu = string.Empty;
                var type = string.Empty;
                var desg = string.Empty;
                SplitCommonTypeString(ref manu, ref type, ref desg);

                exists = ea_col.GetGUIDExists(manu, type, desg);

                // An empty or null common_type gets no message but is still replaced below.
                if (!exists && !CommonTypesDefinitions.isEmptyValueOrEmptyStringOrNull(common_type))
                {
                    MessageBox.Show("Could not find selected common type. The manufacturer may have requested this product be removed or renamed.");
                }

                // Runs even when the triple was not found, so common_type is overwritten on every
                // pass through this branch.
                common_type = ea_col.GetGUID(manu, type, desg); //new generated guid on constructor of properties
            }       
            
            return exists;
        }
        #endregion
        #region Private Functions

        /// <summary>
        /// Keeps the previous ProductImage when no manufacturer is selected or the template's Type
        /// is null; CurrentAnchor is dereferenced, so it must be set first.
        /// </summary>
        protected override void RefreshImage()
        {
            if (SelectedManufacturer == null || CurrentAnchor.Type == null)
            {
                return;
            }

            var image = new BitmapImage();
            // Manufacturer text and the collection's type for common_type are joined with no
            // separator, so "A" and "B" give key "AB", the same shape as the map's keys.
            string tmp1 = SelectedManufacturer.ItemText + ea_col.GetType(common_type);
            string val;
            if (imageDictionary.TryGetValue(tmp1, out val))
            {
                image = new BitmapImage(new Uri("pack://application:,,," + image_path + val, UriKind.Absolute));
            }
            else
            {
                // An unknown key falls back to the default image.
                image = new BitmapImage(new Uri("pack://application:,,," + image_path + "800x300_default_image.png", UriKind.Absolute));
            }
            // Assigned in both branches, so a missing key still replaces the old picture with the
            // default image.
            ProductImage = image;
            return;
        }


        /// <summary>
        /// Returns a fresh map from a manufacturer+type key to an image file under image_path.
        /// Several keys share one file, and since the initializer uses indexer assignment, a
        /// repeated key would keep its last value.
        /// </summary>
        private Dictionary<string, string> SetupEndAnchorImageDictionary()
        {
            return new Dictionary<string, string>()
            {
                ["Dywidag-Systems Int." + "GEWI Mining Anchors"] = "EA-dywidag-GEWI-Mining-Anchors.jpg",
                ["Dywidag-Systems Int." + "Mechanical Anchor"] = "EA-dywidag-mechanical-anchors.jpg",
                ["Dywidag-Systems Int." + "Mechanical Rock Bolt"] = "EA-dywidag-mechanical-rock-bolt.jpg",
                ["Dywidag-Systems Int." + "DYWI Drill Hollow Bar with Expansion Shell"] = "EA-dywidag-dywi-drill-hollow-bar.jpg",

                ["Williams Form Engineering" + "R1H Hollow-Core Spin-Lock Anchor"] = "WFE-R1H-Hollow-Core.jpg",
                ["Williams Form Engineering" + "R1J Solid Rebar Spin-Lock Rock Anchor"] = "WFE-r1j_spin-lock.jpg",
                ["Williams Form Engineering" + "R7S 150 KSI Spin-Lock Rock Anchor"] = "WFE-R7S_spin-lock.jpg",
                ["Williams Form Engineering" + "R1S High Tensile Spin-Lock Rock Anchor"] = "WFE-r1s-spin-lock.jpg",
                ["Williams Form Engineering" + "RV1 High Impact Spin-Lock Rock Anchor"] = "WFE-r1v_spin-lock.jpg",
                ["Williams Form Engineering" + "B7S Coil All-Thread Spin-Lock Rock Anchor"] = "WFE-b7s_coil_all-thread_spin_lock.jpg",
                ["Williams Form Engineering" + "B1S Smooth Rod with Sledge Drive Anchor Systems"] = "WFE-sledge_drive_anchors_b1s_b7s.jpg",
                ["Williams Form Engineering" + "B7S All-Thread Coil Rod with Sledge Drive Anchor Systems"] = "WFE-sledge_drive_anchors_b1s_b7s.jpg",
                ["Williams Form Engineering" + "B8S All-Thread N.C. Rod with Sledge Drive Anchor Systems"] = "WFE-sledge_drive_anchors_b1s_b7s.jpg",
                ["Williams Form Engineering" + "R50 Grade 60 All-Thread Rebar with Sledge Drive Anchor Systems"] = "WFE-r50_grade_60_all-thread_rebar.jpg",
                ["Williams Form Engineering" + "Bail Anchor with Grade 75 Threaded Rebar"] = "WFE-grade_75_all-thread_rebar.jpg",
                ["Williams Form Engineering" + "Bail Anchor with UNC Threaded Rebar"] = "WFE-r5m-d20_bail_anchor.jpg",

                ["Mansour Mining" + "Mechanical Rock Bolt with Expansion Shells"] = "Mansour-Mining-mechanical-rock-bolt.jpg",

                ["Aveng Manufacturing" + "Duraset Thread Bar 600 with Expansion Shell"] = "AM-thread-bar-600.jpg",
                ["Aveng Manufacturing" + "Surelock Mechanical Anchors"] = "AM-surelock-mechanical-anchors.gif",

                ["SAS Systems" + "Threadbar Grade 75 with Expansion Shell"] = "SAS-grade-60-75.PNG",
                ["SAS Systems" + "Threadbar Grade 60 with Expansion Shell"] = "SAS-grade-60-75.PNG",
                ["SAS Systems" + "Threadbar Grade 90 with Expansion Shell"] = "SAS-grade-90.PNG",
                ["SAS Systems" + "Threadbar Grade 97 with Expansion Shell"] = "SAS-grade-97.PNG",

                ["National Concrete Accessories" + "Hollow Deformed Rebar with Mechanical Anchor"] = "NCA-hollow-deformed-rebar.jpg",
                ["National Concrete Accessories" + "Solid Deformed Rebar with Mechanical Anchor"] = "NCA-solid-deformed-rebar.jpg",
                ["National Concrete Accessories" + "Solid Continuous Threaded Unified"] = "NCA-solid-continuous-threaded-unified.PNG",
                ["National Concrete Accessories" + "Solid Continuous Threaded Lag"] = "NCA-solid-continuous-threaded-lag.PNG",
                ["National Concrete Accessories" + "SCT-N-B7 All Thread Bar"] = "NCA-sct-n-b7-all-thread-bar.PNG",
                ["National Concrete Accessories" + "Consolidation Rockbolt"] = "NCA-consolidation-rock-bolt.PNG",
                ["National Concrete Accessories" + "Solid Smooth Threaded"] = "NCA-solid-smooth-threaded.PNG",

                ["SIRIVE" + "Self-Drilling Anchor"] = "Sirive-self-drilling-anchor.png",
            };
        }


        /// <summary>
        /// Builds one main node per type of the selected manufacturer, each holding one leaf per
        /// designation. SelectedManufacturer must be non-null and the first type must have a
        /// designation, or First throws when common_type moves to the first leaf.
        /// </summary>
        protected override void UpdateTreeItems()
        {
            // Create the outer Manufacturer nodes (like Anchorlok)
            var item_list = new List<string>(ea_col.GetTypeList(SelectedManufacturer.ItemText));
            // Cleared only after the new type list is fetched, so nodes from the previous
            // manufacturer are not kept alongside the new ones.
            TreeItems.Clear();

            foreach (string line in item_list)
            {
                // Create a list of nodes to be added to the outer node
                List<ManufacturerTreeItem> childList = new List<ManufacturerTreeItem>();
                foreach (var value in new List<String>(ea_col.GetDesignationList(SelectedManufacturer.ItemText, line)))
                {
                    // The leaf ID is the collection's GUID for this manufacturer, type and
                    // designation, the same kind of value EnsureCommonTypeGUID writes into
                    // common_type.
                    childList.Add(new LeafManufacturerTreeItem( ea_col.GetGUID(SelectedManufacturer.ItemText, line, value), value));
                }
                TreeItems.Add(new MainNodeManufacturerTreeItem(childList, line));
            }
            //take first node after the tree items update so that we can decouple the first guid via the templates in unit library csv from the initial grid
            common_type = ((TreeItems.First().ChildList.First() as LeafManufacturerTreeItem).ID);

            // Wraps the collection's template in a new object, while Initialize assigns
            // GetTemplate's result directly.
            CurrentAnchor = new EndAnchoredPropertiesLibraryTemplate(ea_col.GetTemplate(common_type));
        }
        

        /// <summary>
        /// Rebuilds CurrentAnchor from the current ID with the same wrapping; a null common_type
        /// leaves CurrentAnchor as it was.
        /// </summary>
        protected override void SetCurrentAnchorFromCommonType()
        {
            if (common_type != null)
            {
                CurrentAnchor = new EndAnchoredPropertiesLibraryTemplate(ea_col.GetTemplate(common_type));
            }
        }
        #endregion
    }
}
