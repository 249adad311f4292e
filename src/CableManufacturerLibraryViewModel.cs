/*
 * Drives a manufacturer-library view for cable bolt products on top of
 * GeneralManufacturerLibraryViewModel, keeping a CableBoltPropertiesCollection in the base's
 * propertyCollection slot. The constructor loads the library with the project's units, turns
 * common_type into an ID the collection knows, and fills the image map. Initialize must then run
 * to fill and select the manufacturer, set the reference and current template, and build the tree.
 * Tree rebuilds switch common_type and CurrentAnchor to the first leaf's ID. Images are found by
 * joining manufacturer and type text into one key.
 */
using System.Collections.Generic;
using System.Windows;
using System;
using System.Linq;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class CableManufacturerLibraryViewModel : GeneralManufacturerLibraryViewModel
    {
        /// <summary>
        /// Resource folder inside the SupportManufacturerLibraries assembly that the file names
        /// stored in imageDictionary are relative to.
        /// </summary>
        protected override string image_path { 
            get {
                return "/SupportManufacturerLibraries;component/Icons/cable_strands/";
            }
        }

        /// <summary>
        /// The getter casts with as, so it yields null if the shared base slot holds another
        /// collection type; the setter writes straight to that base field.
        /// </summary>
        private CableBoltPropertiesCollection cableCollection
        {
            get { return propertyCollection as CableBoltPropertiesCollection; }
            set { propertyCollection = value; }
        }

        public CableBoltPropertiesLibraryTemplate CurrentCableBolt { get { return (CurrentAnchor as CableBoltPropertiesLibraryTemplate); } }

        public override bool ShowWarningText { 
            get {
                return false;
            }
        }

        #region initialization

        /// <summary>
        /// If InitializeLibrary fails, the view is closed and the constructor returns, leaving
        /// common_type as passed in and imageDictionary unset.
        /// </summary>
        public CableManufacturerLibraryViewModel(IStagedProject proj, string commonType)
        {
            _proj = proj;
            common_type = commonType;

            // Setup Cable Strand Library
            cableCollection = new CableBoltPropertiesCollection();
            if (!cableCollection.InitializeLibrary(proj.GetUnits())) //MUST HAPPEN TO GET PROPERTIES TO DISPLAY
            {
                this.Close();
                return;
            }

            // Runs before anything reads common_type; the repeat call in Initialize leaves the
            // value alone once CheckExists accepts it.
            EnsureCommonTypeGUID();

            // Bind images
            SetupCableStrandImageDictionary();
        }

        /// <summary>
        /// The ID is captured after normalising and is written back after the manufacturer is
        /// chosen, so RefreshReference and GetTemplate read the ID that was passed in.
        /// </summary>
        public override void Initialize()
        {
            EnsureCommonTypeGUID();
            var this_common_type = common_type; //Here because IsChecked on SelectedManufacturer.ItemText will overwrite the common type.

            // Populate Product Manufacturer Dropdown
            foreach (var item in cableCollection.GetManufacturerList())
            {
                ManufacturerList.Add(new ComboboxItemModel(item, false, false));
            }

            // FirstOrDefault gives null when no entry matches, and RefreshImage then returns
            // early.
            SelectedManufacturer = ManufacturerList.Where(m => m.ItemText == cableCollection.GetManufacturer(this_common_type)).FirstOrDefault(); //Here because IsChecked on SelectedManufacturer.ItemText will overwrite the common type.
            common_type = this_common_type;

            // Populate Product Reference Hyperlink
            RefreshReference();

            // Populate Selected Product Properties
            CurrentAnchor = cableCollection.GetTemplate(common_type);


            SelectInitialTreeNode();
            InstantiatePropertyGenerator();
        }

        /// <summary>
        /// A known ID passes through and returns true. Otherwise common_type is read as a
        /// manufacturer, type and designation triple by the base SplitCommonTypeString. It is then
        /// replaced by the collection's ID for that triple whether or not the triple exists, and
        /// the method returns whether it does.
        /// </summary>
        private bool EnsureCommonTypeGUID()
        {
            var exists = true;
            if (!cableCollection.CheckExists(common_type))
            {
                var manu = string.Empty;
                var type = string.Empty;
                var desg = string.Empty;
                SplitCommonTypeString(ref manu, ref type, ref desg);

                exists = cableCollection.GetGUIDExists(manu, type, desg);

                // An empty or null common_type skips the message but is still replaced below.
                if (!exists && !CommonTypesDefinitions.isEmptyValueOrEmptyStringOrNull(common_type))
                {
                    MessageBox.Show("Could not find selected common type. The manufacturer may have requested this product be removed or renamed.");
                }

                common_type = cableCollection.GetGUID(manu, type, desg); //new generated guid on constructor of properties
            }
            
            return exists;
        }
        #endregion
        #region Private Functions

        /// <summary>
        /// Keeps the previous ProductImage when nothing is selected or the template has no Type;
        /// CurrentAnchor is dereferenced, so it must already be set.
        /// </summary>
        protected override void RefreshImage()
        {
            if (SelectedManufacturer == null || CurrentAnchor.Type == null)
            {
                return;
            }
            // Manufacturer "A" with type "B" gives key "AB", the same shape as the dictionary
            // keys; the base TryToGetImage does the lookup.
            var image = TryToGetImage($"{SelectedManufacturer.ItemText}{CurrentAnchor.Type}");

            ProductImage = image;
            return;
        }

        /// <summary>
        /// Replaces any earlier map. Several keys share one file, and indexer assignment means a
        /// repeated key would keep its last value.
        /// </summary>
        public void SetupCableStrandImageDictionary()
        {
            imageDictionary = new Dictionary<string, string>();

            imageDictionary["Dywidag-Systems Int." + "Plain Cable Bolt"] = "Dywidag_PlainCableBolt.png";
            imageDictionary["Dywidag-Systems Int." + "Bulbed Cable Bolt"] = "Dywidag_BulbedCableBolt.png";
            imageDictionary["Dywidag-Systems Int." + "Passive Cable Bolt"] = "Dywidag_PassiveCableBolt.png";
            imageDictionary["Dywidag-Systems Int." + "Tensionable Cable Bolt"] = "Dywidag_TensionableCableBolt.png";
            imageDictionary["Dywidag-Systems Int." + "HI-TEN Strand Bolt"] = "Dywidag_HI-TENStrandBolt.png";
            imageDictionary["Dywidag-Systems Int." + "Dywidag Stand Anchors"] = "Dywidag_StrandAnchor.png";

            imageDictionary["Mansour Mining" + "Plain Cable Bolts"] = "Mansour_PlainCableBolt.png";
            imageDictionary["Mansour Mining" + "Bulged Cable Bolt"] = "Mansour_BulgedCableBolt.png";

            imageDictionary["Jennmar" + "Bright Cable"] = "Jennmar_BrightCable.png";
            imageDictionary["Jennmar" + "JM CABLE Non-Tensioned Cable Bolt"] = "Jennmar_Non-TensionedCableBolt.png";
            imageDictionary["Jennmar" + "JM CABLE INSTAL CC Tensionable Cable Bolt"] = "Jennmar_InstalCCTensionableCableBolt.png";
            imageDictionary["Jennmar" + "JM CABLE Post-Tensioned Cable Bolt"] = "Jennmar_Post-TensionedCableBolt.png";
            imageDictionary["Jennmar" + "JM CABLE Fully-Grouted Cable Bolt"] = "Jennmar_Fully-GroutedCableBolt.png";
            imageDictionary["Jennmar" + "JM CABLE SUMO Bolt"] = "Jennmar_SumoBolt.png";

            imageDictionary["FiRePF" + "iReP CABLEX Green Rod"] = "FiReP_CABLEX.png";
            imageDictionary["FiRePF" + "iReP CABLEX Blue Rod"] = "FiReP_CABLEX.png";
            imageDictionary["FiRePF" + "iReP CABLEX Black Rod"] = "FiReP_CABLEX.png";

            imageDictionary["Con-Tech Systems" + "Strand Anchor"] = "Con-Tech_StrandAnchor.png";

            imageDictionary["Aveng Manufacturing" + "Multi-Strand Ground Anchors"] = "Aveng_Multi-StrandGroundAnchor.png";
            imageDictionary["Aveng Manufacturing" + "Multi Bulb Passive Anchor"] = "Aveng_MultiBulbPassiveAnchor.png";

            imageDictionary["Minova" + "Cable"] = "Minova.png";
            imageDictionary["Minova" + "Superstrand"] = "Minova.png";
            imageDictionary["Minova" + "Strata Cable"] = "Minova.png";
        }

        /// <summary>
        /// Needs a selected manufacturer whose first type has at least one designation, or First
        /// throws when common_type is moved to the first leaf.
        /// </summary>
        protected override void UpdateTreeItems()
        { 
            // Create the outer Manufacturer nodes (like Anchorlok)
            var item_list = new List<string>(cableCollection.GetTypeList(SelectedManufacturer.ItemText));
            TreeItems.Clear();


            foreach (string line in item_list)
            {
                // Create a list of nodes to be added to the outer node
                List<ManufacturerTreeItem> childList = new List<ManufacturerTreeItem>();
                foreach (var value in new List<String>(cableCollection.GetDesignationList(SelectedManufacturer.ItemText, line)))
                {
                    childList.Add(new LeafManufacturerTreeItem( cableCollection.GetGUID(SelectedManufacturer.ItemText, line, value), value));
                }
                TreeItems.Add(new MainNodeManufacturerTreeItem(childList, line));
            }
            //take first node after the tree items update so that we can decouple the first guid via the templates in unit library csv from the initial grid
            common_type = ((TreeItems.First().ChildList.First() as LeafManufacturerTreeItem).ID);

            // Wraps the collection's template in a new object, unlike Initialize, which assigns
            // GetTemplate's result directly.
            CurrentAnchor = new CableBoltPropertiesLibraryTemplate(cableCollection.GetTemplate(common_type));
        }
        

        /// <summary>
        /// A null common_type leaves CurrentAnchor unchanged.
        /// </summary>
        protected override void SetCurrentAnchorFromCommonType()
        {
            if (common_type != null)
            {
                CurrentAnchor = new CableBoltPropertiesLibraryTemplate(cableCollection.GetTemplate(common_type));
            }
        }
        #endregion
    }
}
