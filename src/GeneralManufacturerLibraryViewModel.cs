/*
 * Drives a manufacturer-library dialog made of a manufacturer combobox, a two-level tree of
 * product sets and types, a product image, a reference link, a warning line and a property grid
 * for the chosen product. The string common_type is the key that ties them together. Its setter
 * finds the matching tree leaf, and selecting that leaf refreshes the anchor template, the image,
 * the reference, the grid and the warning. Picking a manufacturer rebuilds the tree through
 * UpdateTreeItems. The geosynthetic subclass feeds this from a built-in collection plus
 * user-defined CSV libraries, listing built-in manufacturers first, so an index below the built-in
 * count means the built-in collection. Initialize must be called after construction, and after
 * SetFactors when preset factors should be applied.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Application = System.Windows.Application;
using LORRAVIA.UnitParsingConverter;
using Project = LORRAVIA.UserInterface.Project;
using RelayCommand = LORRAVIA.UserInterface.RelayCommand;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    #region templates
    /// <summary>
    /// Base for the manufacturer dialogs. Subclasses supply the image folder, the tree contents and
    /// how common_type becomes an anchor template, and this class runs the selection and refresh
    /// chain around those hooks.
    /// </summary>
    public abstract class GeneralManufacturerLibraryViewModel : LORRAVIA.GenericViewModel.DialogViewModelBase
    {
        #region fields
        /// <summary>
        /// Cached grid builder, reused by InstantiatePropertyGenerator while its Property is still
        /// the current anchor.
        /// </summary>
        protected LORRAVIAPropertyGenerator _propertyGenerator;
    
        /// <summary>
        /// Project used to build the grid, and cast to Project to read its Units when one is
        /// available.
        /// </summary>
        protected IStagedProject _proj;

        /// <summary>
        /// Backing field for SelectedManufacturer; assigning the field directly skips
        /// ManufacturerChanged.
        /// </summary>
        protected ComboboxItemModel _selectedManufacturer;

        private GenericPropertiesLibraryTemplate _CurrentAnchor;
        private string _reference, _referenceHyperlink;
        private BitmapSource _productImage;
        private string _warning_text = null;

        private RelayCommand _clickUserDefManufacturers;

        /// <summary>
        /// Maps an image lookup key to a file name that is appended to image_path to form a pack
        /// URI.
        /// </summary>
        protected Dictionary<string, string> imageDictionary;
        #endregion

        #region NotifyProperties
        /// <summary>
        /// Resource folder prefix placed between the pack URI authority and the file name for every
        /// product image.
        /// </summary>
        protected abstract String image_path { get; }
        protected abstract void SetCurrentAnchorFromCommonType();
        protected abstract void RefreshImage();
        /// <summary>
        /// Called from ManufacturerChanged whenever a non-null manufacturer is selected, and
        /// expected to rebuild TreeItems for it.
        /// </summary>
        protected abstract void UpdateTreeItems();
        #endregion
        #region Initialization
        public abstract void Initialize();
        public bool initialized { get; set; }
        #endregion
        #region Properties

        /// <summary>
        /// Combobox contents. The setter replaces the whole collection and raises a change, while
        /// adding or clearing items goes through the collection's own notifications.
        /// </summary>
        protected ObservableCollection<ComboboxItemModel> _manufacturerList = new ObservableCollection<ComboboxItemModel>();
        public ObservableCollection<ComboboxItemModel> ManufacturerList
        {
            get { return _manufacturerList; }
            set
            {
                _manufacturerList = value;
                this.NotifyPropertyChanged("ManufacturerList");
            }
        }
        /// <summary>
        /// Only a real change raises the notification and runs ManufacturerChanged, so assigning
        /// the same item again does not rebuild the tree.
        /// </summary>
        public ComboboxItemModel SelectedManufacturer
        {
            get { return _selectedManufacturer; }
            set
            {
                if (this._selectedManufacturer != value)
                {
                    this._selectedManufacturer = value;
                    this.NotifyPropertyChanged("SelectedManufacturer");
                    ManufacturerChanged();
                }
            }
        }
        /// <summary>
        /// Position of the selection in ManufacturerList, or -1 when nothing is selected.
        /// Subclasses compare it with the built-in count, so -1 counts as built-in.
        /// </summary>
        public int SelectedManufacturerIndex
        {
            get
            {
                if (_selectedManufacturer != null)
                {
                    return ManufacturerList.IndexOf(_selectedManufacturer);
                }
                return -1;
            }
        }

        /// <summary>
        /// Swaps the PropertyChanged subscription from the old anchor to the new one, so only the
        /// current anchor refreshes grid rows. It raises a GridItemsSource change but does not
        /// rebuild the grid; that is left to InstantiatePropertyGenerator.
        /// </summary>
        public GenericPropertiesLibraryTemplate CurrentAnchor
        {
            get { return _CurrentAnchor; }
            set
            {
                if (_CurrentAnchor != null)
                {
                    _CurrentAnchor.PropertyChanged -= _CurrentAnchor_PropertyChanged;
                }

                _CurrentAnchor = value;

                if (_CurrentAnchor != null)
                {
                    _CurrentAnchor.PropertyChanged += _CurrentAnchor_PropertyChanged;
                }

                this.NotifyPropertyChanged("GridItemsSource");
            }
        }

        /// <summary>
        /// Any property change on the anchor makes every grid row re-raise its own change, so
        /// values that depend on other fields are redrawn together.
        /// </summary>
        private void _CurrentAnchor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (DataGridDisplayProperty item in GridItemsSource)
            {
                item.NotifyChange();
            }
        }

        public string Reference
        {

            get { return _reference; }
            set
            {
                if (_reference != value)
                {
                    _reference = value;
                    this.NotifyPropertyChanged("Reference");
                }
            }
        }
        public string ReferenceHyperlink
        {
            get { return _referenceHyperlink; }
            set
            {
                if (_referenceHyperlink != value)
                {
                    _referenceHyperlink = value;
                    this.NotifyPropertyChanged("ReferenceHyperlink");
                }
            }
        }
        public BitmapSource ProductImage
        {
            get { return _productImage; }
            set
            {
                if (this._productImage != value)
                {
                    this._productImage = value;
                    this.NotifyPropertyChanged("ProductImage");
                }
            }
        }
        public string WarningText
        {
            get { return _warning_text; }
            set
            {
                if (_warning_text != value)
                {
                    _warning_text = value;
                    this.NotifyPropertyChanged("WarningText");
                }
            }

        }

        /// <summary>
        /// Subclasses override this to show the user-defined manufacturer button; the base hides
        /// it.
        /// </summary>
        public virtual Boolean ShowUserDefManufacturers => false;
        public virtual bool ShowWarningText { get; } = true;
        /// <summary>
        /// Created lazily on first read and then reused. It can always execute and forwards to the
        /// overridable OpenUserDefinedManufacturerDlg.
        /// </summary>
        public RelayCommand ClickUserDefManufacturers
        {
            get
            {
                if (_clickUserDefManufacturers == null)
                {
                    _clickUserDefManufacturers = new RelayCommand((p) => { OpenUserDefinedManufacturerDlg(); return; }, //operation
                         (p) => { return true; });//condition to execute
                }
                return _clickUserDefManufacturers;
            }
        }
        private ObservableCollection<MainNodeManufacturerTreeItem> _treeItems = new ObservableCollection<MainNodeManufacturerTreeItem>();
        public ObservableCollection<MainNodeManufacturerTreeItem> TreeItems
        {
            get
            {
                return _treeItems;
            }
        }

        /// <summary>
        /// Base grids get no sub-dialog launcher. The result is passed to the property generator
        /// only when a new generator is made.
        /// </summary>
        protected virtual LORRAVIAPropertySubDialogLauncher GetSubDialogLauncher()
        {
            return null;
        }

        /// <summary>
        /// Plain auto-property with no notification of its own, so code that replaces it raises
        /// GridItemsSource by hand.
        /// </summary>
        public ObservableCollection<DataGridDisplayProperty> GridItemsSource { get; set; }

        /// <summary>
        /// Builds a new generator only when there is none or the anchor has changed since the last
        /// one, but regenerates the rows on every call.
        /// </summary>
        protected void InstantiatePropertyGenerator()
        {
            if (_propertyGenerator == null || _propertyGenerator.Property != CurrentAnchor)
            {
                // RegenerateGrid is handed over as a callback, so the generator can ask for the
                // grid to be rebuilt. Units are null when the project is not a Project.
                _propertyGenerator = ((Application.Current as LORRAVIAApp).GetPropertyGenerator(CurrentAnchor, (_proj as Project)?.Units, RegenerateGrid, GetSubDialogLauncher()));
            }
            GridItemsSource = _propertyGenerator.GenerateDataGrid(_proj);
            this.NotifyPropertyChanged("GridItemsSource");
        }


        /// <summary>
        /// Rebuilds the rows and then lets the subclass recompute its warning against the new
        /// state.
        /// </summary>
        protected void RegenerateGrid()
        {
            InstantiatePropertyGenerator();
            RefreshWarning();
        }
        #endregion

        #region Treeview
        public override string DefaultTitle
        {
            get { return "Manufacturer Library"; }
        }
        /// <summary>
        /// Setting a different item raises the change and then runs PostUpdateSelectedTreeItem, so
        /// the common_type setter and tree clicks both enter the same refresh chain.
        /// </summary>
        public ManufacturerTreeItem selectedTreeItem
        {
            get { return selectedTreeItem_; }
            set
            {
                if (value != selectedTreeItem_)
                {
                    selectedTreeItem_ = value;
                    this.NotifyPropertyChanged("selectedTreeItem");
                    PostUpdateSelectedTreeItem();
                }
            }
        }
        private ManufacturerTreeItem selectedTreeItem_;
        /// <summary>
        /// Returns early on a null selection, which happens when common_type matches no leaf.
        /// Selecting a branch takes the ID of its first child.
        /// </summary>
        protected virtual void PostUpdateSelectedTreeItem()
        {
            if (selectedTreeItem == null)
            {
                return;
            }
            if (selectedTreeItem as MainNodeManufacturerTreeItem != null)
            {
                // Writes the backing field, not the property, so the common_type setter does not
                // search the tree again and re-enter this method.
                common_type_ = ((selectedTreeItem as MainNodeManufacturerTreeItem).ChildList.First() as LeafManufacturerTreeItem).ID;
            }
            else if (selectedTreeItem as LeafManufacturerTreeItem != null)
            {
                common_type_ = (selectedTreeItem as LeafManufacturerTreeItem).ID;
            }
            // Fixed order: the anchor comes first because the image, reference, grid and warning
            // are all computed from the new common_type and anchor.
            SetCurrentAnchorFromCommonType();
            RefreshImage();

            RefreshReference();

            RegenerateGrid();
            RefreshWarning();
        }

        /// <summary>
        /// Does nothing until a subclass has set propertyCollection.
        /// </summary>
        protected virtual void RefreshReference()
        {
            if (propertyCollection != null)
            {
                Reference = propertyCollection.GetReference(common_type);
                ReferenceHyperlink = propertyCollection.GetReferenceHyperlink(common_type);
            }
        }

        protected virtual void RefreshWarning()
        {
        }

        /// <summary>
        /// Shared collection used by the base reference lookup. The geosynthetic subclass exposes
        /// it as geo_col.
        /// </summary>
        protected IGenericManufacturerCollection propertyCollection { get; set; }

        private string common_type_;
        /// <summary>
        /// The identifier of the chosen product. Only subclasses may set it, and the setter always
        /// re-selects the tree item.
        /// </summary>
        public string common_type
        {
            get { return common_type_; }
            protected set
            {
                if (common_type_ != value)
                {
                    common_type_ = value;
                }
                // The search runs even when the value is unchanged. With an empty tree or no
                // matching leaf, the selection becomes null.
                ManufacturerTreeItem result = null;

                if (TreeItems != null)
                {
                    foreach (MainNodeManufacturerTreeItem item in TreeItems)
                    {
                        result = RecursivelyFindSelectedTreeItem(value, item.ChildList);
                        if (result != null)
                            break;
                    }
                    selectedTreeItem = result;
                }
            }
        }
        /// <summary>
        /// Depth-first search that returns the first leaf whose ID equals id, going into branches
        /// in list order. It returns null when nothing matches.
        /// </summary>
        protected ManufacturerTreeItem RecursivelyFindSelectedTreeItem(string id, IList<ManufacturerTreeItem> items)
        {
            foreach (ManufacturerTreeItem i in items)
            {
                var leaf_i = i as LeafManufacturerTreeItem;
                if (leaf_i != null && leaf_i.ID == id)
                {
                    return leaf_i;
                }

                var branch_i = i as MainNodeManufacturerTreeItem;
                if (branch_i != null)
                {
                    var rec_result = RecursivelyFindSelectedTreeItem(id, branch_i.ChildList);
                    if (rec_result != null)
                    {
                        return rec_result;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Splits common_type on the shared separator. Only when it is non-empty and has at least
        /// three parts are the first three written out (any further parts are ignored); then
        /// CheckVersioning can rename them. Otherwise the ref arguments keep what the caller
        /// passed.
        /// </summary>
        protected void SplitCommonTypeString(ref String select1, ref String select2, ref String select3)
        {
            string[] spacing = new string[] { CommonTypesDefinitions.SEPARATOR };
            var temporary_result = common_type.Split(spacing, StringSplitOptions.None);
            if (!CommonTypesDefinitions.isEmptyValueOrEmptyStringOrNull(common_type))
            {
                if (temporary_result.Length >= 3)
                {
                    select1 = temporary_result[0];
                    select2 = temporary_result[1];
                    select3 = temporary_result[2];
                    CheckVersioning(ref select1, ref select2);
                }
            }
        }
        /// <summary>
        /// Searches only two levels, expanding the parent and selecting the first leaf whose ID
        /// equals common_type.
        /// </summary>
        protected virtual void SelectInitialTreeNode()
        {
            foreach (MainNodeManufacturerTreeItem item in TreeItems)
            {
                foreach (LeafManufacturerTreeItem child in item.ChildList)
                {
                    if (child.ID == common_type)
                    {
                        item.IsExpanded = true;
                        child.IsSelected = true;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Returns null for a null or empty key, and also when a mapped file and the fallback both
        /// fail to load.
        /// </summary>
        protected BitmapImage TryToGetImage(string lookup_string)
        {
            if (String.IsNullOrEmpty(lookup_string))
            {
                return null;
            }
            // An unknown key, or a mapped file that fails to load, gives the default image.
            BitmapImage image = new BitmapImage();
            String file_path_name = null;
            if (imageDictionary.TryGetValue(lookup_string, out file_path_name))
            {
                try
                {
                    // Pack URIs address resources built into the application, so the key only
                    // picks a file name inside the image_path folder.
                    image = new BitmapImage(new Uri("pack://application:,,," + image_path + file_path_name, UriKind.Absolute));
                }
                catch (Exception)
                {
                    try
                    {
                        image = new BitmapImage(new Uri("pack://application:,,," + image_path + "1100x600_default_image.png", UriKind.Absolute));
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            else
            {
                image = new BitmapImage(new Uri("pack://application:,,," + image_path + "1100x600_default_image.png", UriKind.Absolute));
            }
            return image;
        }

        protected virtual void CheckVersioning(ref String select1, ref String select2)
        {
        }
        /// <summary>
        /// ExpandSelectedNode runs even when the selection was cleared, so the tree keeps the
        /// current product's branch open.
        /// </summary>
        protected virtual void ManufacturerChanged()
        {
            if (SelectedManufacturer != null)
            {
                UpdateTreeItems();
            }
            ExpandSelectedNode();
        }
        /// <summary>
        /// Only expands the parent of the leaf that matches common_type; it does not select
        /// anything. Each child is read as a leaf.
        /// </summary>
        protected void ExpandSelectedNode()
        {
            foreach (MainNodeManufacturerTreeItem item in TreeItems)
            {
                foreach (var child in item.ChildList)
                {
                    if (((child as LeafManufacturerTreeItem)).ID == common_type)
                    {
                        item.IsExpanded = true;
                        return;
                    }
                }
            }
        }
        #endregion
        
        /// <summary>
        /// A new command object is created on every read.
        /// </summary>
        public DevExpress.Mvvm.DelegateCommand RowDoubleClickCommand => new DevExpress.Mvvm.DelegateCommand(OnRowDoubleClick);
        /// <summary>
        /// Toggles expansion of the selected tree item on a grid row double-click, and does nothing
        /// when no item is selected.
        /// </summary>
        void OnRowDoubleClick()
        {
            if (selectedTreeItem != null)
                selectedTreeItem.IsExpanded = !selectedTreeItem.IsExpanded;
        }
        
        public virtual void ClearProperties()
        {
        }

        protected virtual void OpenUserDefinedManufacturerDlg()
        {
        }
    }

    /// <summary>
    /// One combobox entry. IsSeparator picks the separator template, and isUserDefined marks
    /// entries that come from user-defined libraries.
    /// </summary>
    public class ComboboxItemModel
    {
        public bool IsSeparator;
        public string ItemText { get; set; }
        public bool isUserDefined { get; set; }
        public ComboboxItemModel(string text, bool separator = false, bool userDefined = false)
        {
            this.IsSeparator = separator;
            this.ItemText = text;
            this.isUserDefined = userDefined;
        }
    }

    /// <summary>
    /// Chooses a combobox item template. It returns null for items that are not ComboboxItemModel,
    /// which leaves the choice to the control's default.
    /// </summary>
    public class ComboboxTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SeparatorTemplate { get; set; }
        public DataTemplate TextTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ComboboxItemModel model = item as ComboboxItemModel;
            if (model != null)
            {
                if (model.IsSeparator)
                {
                    return SeparatorTemplate;
                }
                else
                {
                    return TextTemplate;
                }
            }
            return null;
        }
    }
    #endregion

    /// <summary>
    /// Geosynthetic version of the dialog. Built-in manufacturers come from geo_col, and each
    /// loaded CSV adds its manufacturers to user_def_geo_col.
    /// </summary>
    public class GeosyntheticManufacturerLibraryViewModel : GeneralManufacturerLibraryViewModel
    { 

        protected UserDefinedGeosyntheticPropertiesCollection user_def_geo_col;

        /// <summary>
        /// Factor values kept by SetFactors until Initialize copies them onto the new template,
        /// gated by initialize_factors.
        /// </summary>
        protected double initial_creep;
        protected double initial_installation;
        protected double initial_deterioration;
        protected double initial_fos;
        protected double initial_w;
        protected double initial_extrap;
        protected double initial_chem;
        protected Boolean initialize_factors;

        /// <summary>
        /// Maps each loaded library file path to the manufacturers it holds. ManufacturerChanged
        /// walks it in enumeration order to turn a combobox index back into a file path.
        /// </summary>
        protected Dictionary<String, List<String>> _user_def_manufacturer_dict;
        public List<String> filepath_list = new List<string>();
        protected String _selected_file_path;
        /// <summary>
        /// Count of built-in manufacturers, which fill combobox indices 0 to this count minus one.
        /// Higher indices are user-defined.
        /// </summary>
        protected int num_non_user_defined;
        protected Units _units;

        /// <summary>
        /// Connection value passed to the built-in GUID lookups in EnsureCommonTypeGUID.
        /// </summary>
        private int _connection;

        #region NotifyProperties
        public override string DefaultTitle
        {
            get { return "Geosynthetic Manufacturer Library"; }
        }
        protected override String image_path => "/SupportManufacturerLibraries;component/Icons/geotextiles/";

        /// <summary>
        /// Typed view of propertyCollection; setting it also sets the base collection used by
        /// RefreshReference.
        /// </summary>
        protected GeosyntheticPropertiesCollection geo_col
        {
            get
            {
                return propertyCollection as GeosyntheticPropertiesCollection;
            }
            set
            {
                propertyCollection = value;
            }
        }
        #endregion

        #region Properties

        public GeosyntheticPropertyViewModel CurrentGeosynthetic => CurrentAnchor as GeosyntheticPropertyViewModel;
        public override bool ShowUserDefManufacturers => true;
        #endregion
        /// <summary>
        /// When the built-in library fails to initialize, the dialog closes and the rest of the
        /// setup is skipped.
        /// </summary>
        public GeosyntheticManufacturerLibraryViewModel(IStagedProject proj, Units units, string type, int connection, List<string> user_defined_filepath_list)
        {
            _proj = proj;
            common_type = type;
            _connection = connection;
            _units = units;

            // geo_col must be set before user-defined loading and before Initialize, since both
            // query it.
            geo_col = new GeosyntheticPropertiesCollection();
            if (!geo_col.InitializeLibrary(units))
            {
                Close();
                return;
            }

            // if user def filepath isn't empty, open all CSVs at file paths
            user_def_geo_col = new UserDefinedGeosyntheticPropertiesCollection();
            // filepath_list is the caller's list object, so the replacements and removals below
            // change that list too.
            filepath_list = user_defined_filepath_list;

            if (filepath_list.Any()) {
                List<string> unreadable_filepaths = new List<string>();
                // The loop runs over an array copy, so removing and adding paths in filepath_list
                // does not disturb the enumeration.
                var temp_user_def_filepath_list = user_defined_filepath_list.ToArray();
                foreach (string user_def_filepath in temp_user_def_filepath_list)
                {
                    if (!user_def_geo_col.AddList(units, user_def_filepath))
                    {
                        // A path that fails is tried again under the same file name in the
                        // temporary directory. On success that path takes the place of the
                        // original in the list.
                        string t_user_def_path = string.Format("{0}\\{1}", TemporaryPersistence.getTemporaryDirectory(), System.IO.Path.GetFileName(user_def_filepath));
                        if (!user_def_geo_col.AddList(units, t_user_def_path))
                        {
                            unreadable_filepaths.Add(System.IO.Path.GetFileName(user_def_filepath));
                            filepath_list.Remove(user_def_filepath);
                        }
                        else
                        {
                            filepath_list.Add(t_user_def_path);
                            filepath_list.Remove(user_def_filepath);
                        }
                    }
                }

                if (unreadable_filepaths.Any())
                {
                    // The same file listed twice shows up only once in the message.
                    unreadable_filepaths = unreadable_filepaths.Distinct().ToList();
                    StringBuilder sb = new StringBuilder("The following user defined geosynthetic manufacturer libraries could not be read: \r\n");
                    foreach (String path in unreadable_filepaths)
                    {
                        sb.AppendFormat("\r\n{0}", path);
                    }
                    sb.AppendFormat("\r\n\r\nThis could either be because the csv file is open in another program or it has been moved. Please ensure the csv file exists in C:\\Users\\Public\\Documents\\Dallatix\\User-Defined Manufacturers\\Slide3\\Geosynthetics.");
                    System.Windows.MessageBox.Show(sb.ToString());
                }
            }

            // Image lookups for this dialog are keyed by manufacturer text joined with production
            // set, and for some products also with type.
            imageDictionary = CommonTypesDefinitions.GeosyntheticImageDictionary;
        }

        /// <summary>
        /// Call before Initialize. The stored values override the template's factors only once
        /// Initialize has built it.
        /// </summary>
        public void SetFactors(double creep, double installation, double det, double fos, double weather, double extrap, double chem)
        {
            initial_creep = creep;
            initial_installation = installation;
            initial_deterioration = det;
            initial_fos = fos;
            initial_w = weather;
            initial_extrap = extrap;
            initial_chem = chem;
            initialize_factors = true;
        }

        /// <summary>
        /// Builds the manufacturer list, selects the manufacturer that owns common_type, and sets
        /// image, reference, warning, anchor and tree selection for it.
        /// OpenUserDefinedManufacturerDlg calls it again after clearing ManufacturerList, since
        /// this method only appends.
        /// </summary>
        public override void Initialize()
        {
            EnsureCommonTypeGUID();
            // Setting SelectedManufacturer below runs UpdateTreeItems, which resets common_type to
            // the first leaf. The local copy keeps the requested type so it can be restored
            // afterwards.
            string local_common_type = common_type;

            // add to manufacturer list (must be after ensure GUID)
            _user_def_manufacturer_dict = user_def_geo_col.GetAllManufacturers();
            // Computed before any user-defined entries are appended, so it counts exactly the
            // built-in entries at the head of the list.
            num_non_user_defined = geo_col.GetManufacturerList().Count;
            List<string> temp_list = geo_col.GetManufacturerList();
            for (int i = 0; i < temp_list.Count - 1; i++)
            {
                ManufacturerList.Add(new ComboboxItemModel(temp_list[i]));
            }
            // The last built-in entry is marked as a separator when user-defined manufacturers
            // follow, so the template selector draws it with SeparatorTemplate. Last() expects at
            // least one built-in manufacturer.
            ManufacturerList.Add(new ComboboxItemModel(temp_list.Last(), _user_def_manufacturer_dict.Any()));

            foreach (var user_def_mans in _user_def_manufacturer_dict.Values)
            {
                foreach (string man in user_def_mans)
                {
                    ManufacturerList.Add(new ComboboxItemModel(man, false, true));
                }
            }

            // An empty path means the type is built-in. Otherwise the path of the user library
            // holding it is used by the GUID, set and type lookups.
            _selected_file_path = geo_col.CheckExists(local_common_type) ? string.Empty : user_def_geo_col.GetFilepath(local_common_type);

            // set manufacturer
            if (!String.IsNullOrEmpty(_selected_file_path))
            {
                // Built-in matching below goes by name only, and built-ins come first in the list,
                // so a user-defined manufacturer with a built-in name is reached only through this
                // branch.
                SelectedManufacturer = ManufacturerList.Where(m => m.isUserDefined && m.ItemText == user_def_geo_col.GetManufacturer(local_common_type)).FirstOrDefault();
            }
            else
            {
                SelectedManufacturer = ManufacturerList.Where(m => m.ItemText == geo_col.GetManufacturer(local_common_type)).FirstOrDefault();
            }
            // Falls back to the first entry, which runs ManufacturerChanged and builds a tree for
            // it.
            if (SelectedManufacturer == null)
            {
                SelectedManufacturer = ManufacturerList.FirstOrDefault();
            }

            // set reference
            Reference = SelectedManufacturerIndex < num_non_user_defined ? geo_col.GetReference(local_common_type) : "User Defined Manufacturer Library";
            ReferenceHyperlink = SelectedManufacturerIndex < num_non_user_defined ? geo_col.GetReferenceHyperlink(local_common_type) : CommonTypesDefinitions.EMPTY_VALUE;

            // Restores the requested type. The setter finds its leaf in the rebuilt tree and
            // selecting it runs the refresh chain.
            common_type = local_common_type;

            RefreshImage();
            CheckForSpecialTypeImage();
            RefreshReference();
            // One manufacturer has warnings keyed by production set. Other built-in manufacturers
            // are keyed by name. User-defined ones get an empty warning.
            if (SelectedManufacturer.ItemText == CommonTypesDefinitions.TENSAR && CommonTypesDefinitions.GeosyntheticWarnings.ContainsKey(geo_col.GetProductionSet(common_type)))
            {
                WarningText = CommonTypesDefinitions.GeosyntheticWarnings[geo_col.GetProductionSet(common_type)];
            }
            else if (SelectedManufacturerIndex < num_non_user_defined && CommonTypesDefinitions.GeosyntheticWarnings.ContainsKey(SelectedManufacturer.ItemText))
            {
                WarningText = CommonTypesDefinitions.GeosyntheticWarnings[SelectedManufacturer.ItemText];
            }
            else
            {
                WarningText = String.Empty;
            }

            // Replaces the anchor built by the refresh chain with a fresh template, which the
            // preset factors below are written onto.
            CurrentAnchor = GetGeosyntheticTemplate();
            
            // Applied after the template is built, so these values replace the factors loaded from
            // the library.
            if (initialize_factors)
            {
                CurrentGeosynthetic.Creep = initial_creep;
                CurrentGeosynthetic.Installation = initial_installation;
                CurrentGeosynthetic.Deterioration = initial_deterioration;
                CurrentGeosynthetic.FactorOfSafety = initial_fos;
                CurrentGeosynthetic.Weather = initial_w;
                CurrentGeosynthetic.Extrap = initial_extrap;
                CurrentGeosynthetic.Chem = initial_chem;
            }

            // Must come before InstantiatePropertyGenerator, because selecting the leaf can
            // replace the anchor that the generator is built for.
            SelectInitialTreeNode();
            InstantiatePropertyGenerator();
        }
        /// <summary>
        /// Only when neither collection knows common_type is it split into manufacturer, set and
        /// type and resolved against the built-in GUIDs. The message is not shown for an empty
        /// type.
        /// </summary>
        private Boolean EnsureCommonTypeGUID()
        {
            Boolean guid_exists = true;
            if (!geo_col.CheckExists(common_type) && !user_def_geo_col.CheckExists(common_type))
            {
                String select1 = String.Empty, select2 = String.Empty, select3 = String.Empty;
                SplitCommonTypeString(ref select1, ref select2, ref select3);

                //see if the guid exists, find its closest match and set the common_type to that; print an error if it doesn't exist
                guid_exists = geo_col.GetGUIDExists(select1, select2, select3, _connection);
                if (!guid_exists && !CommonTypesDefinitions.isEmptyValueOrEmptyStringOrNull(common_type))
                {
                    System.Windows.MessageBox.Show("Could not find selected common type. The manufacturer may have requested this product be removed or renamed.");
                }
                // Assigned whether or not the lookup found a match, so common_type always ends up
                // as whatever GetGUID gives for these parts.
                common_type = geo_col.GetGUID(select1, select2, select3, _connection);
            }
            return guid_exists;
        }

        /***
         * Changes selct1 and 2 to the new names to the newer file formats for cetain geosynthetics
         * 
         */
        protected override void CheckVersioning(ref String select1, ref String select2)
        {
            // The two parts are checked independently, so a stored type with only an old set name
            // is still mapped.
            if (select1 == CommonTypesDefinitions.TENSAR_OLD)
            {
                select1 = CommonTypesDefinitions.TENSAR;
            }
            if (select2 == CommonTypesDefinitions.TENSAR_RE_OLD)
            {
                select2 = CommonTypesDefinitions.TENSAR_RE;
            }
            else if (select2 == CommonTypesDefinitions.TENSAR_BX_OLD)
            {
                select2 = CommonTypesDefinitions.TENSAR_BX;
            }
            else if (select2 == CommonTypesDefinitions.TENSAR_UX_OLD)
            {
                select2 = CommonTypesDefinitions.TENSAR_UX;
            }
        }
        /// <summary>
        /// Turns a user-defined combobox index into the library file holding it. Example: 5
        /// built-ins, libraries A with 2 manufacturers and B with 1, index 7: offset 2 is not below
        /// A's 2, so it drops to 0 and B is chosen.
        /// </summary>
        protected override void ManufacturerChanged()
        {
            if (SelectedManufacturer != null && SelectedManufacturerIndex >= num_non_user_defined)
            {
                // Offset among the user-defined entries; built-in selections leave
                // _selected_file_path as it was.
                int index = SelectedManufacturerIndex - num_non_user_defined;
                foreach (var user_def_mans in _user_def_manufacturer_dict)
                {
                    if (index < user_def_mans.Value.Count)
                    {
                        _selected_file_path = user_def_mans.Key;
                        break;
                    }
                    index -= user_def_mans.Value.Count;
                }
            }
            base.ManufacturerChanged();
        }

        /// <summary>
        /// User-defined manufacturers have no built-in reference, so a fixed label and the empty
        /// value are shown instead.
        /// </summary>
        protected override void RefreshReference()
        {
            Reference = SelectedManufacturerIndex < num_non_user_defined ? geo_col.GetReference(common_type) : "User Defined Manufacturer Library";
            ReferenceHyperlink = SelectedManufacturerIndex < num_non_user_defined ? geo_col.GetReferenceHyperlink(common_type) : CommonTypesDefinitions.EMPTY_VALUE;
        }
        /// <summary>
        /// Returns without changing the image when no manufacturer is selected. Otherwise it looks
        /// up manufacturer text joined with production set and uses the default image on a miss.
        /// </summary>
        protected override void RefreshImage()
        {
            if (SelectedManufacturer == null)
            {
                return;
            }
            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            BitmapImage bitmap = new BitmapImage();
            // The production set always comes from geo_col, so user-defined types normally fall
            // through to the default image.
            String search_string = SelectedManufacturer.ItemText + geo_col.GetProductionSet(common_type);
            String file_path_name = null;
            if (imageDictionary.TryGetValue(search_string, out file_path_name))
            {
                bitmap = new BitmapImage(new Uri("pack://application:,,," + image_path + file_path_name, UriKind.Absolute));
            }
            else
            {
                bitmap = new BitmapImage(new Uri("pack://application:,,," + image_path + "1150x400_default_image.png", UriKind.Absolute));
            }
            ProductImage = bitmap;
        }
        /// <summary>
        /// Runs after RefreshImage and replaces its image for three specific manufacturers. For all
        /// others ProductImage is left untouched.
        /// </summary>
        protected void CheckForSpecialTypeImage()
        {
            String production_set = geo_col.GetProductionSet(common_type);
            String type = geo_col.GetType(common_type);

            if (production_set != null)
            {
                // The manufacturer name checks need a selection; the production set is from
                // geo_col, so a null set skips the whole method.
                if (SelectedManufacturer.ItemText.Equals("Strata") || SelectedManufacturer.ItemText.Equals(CommonTypesDefinitions.NAUE) || SelectedManufacturer.ItemText.Equals(CommonTypesDefinitions.SYNTEEN))
                {
                    System.Windows.Controls.Image image = new System.Windows.Controls.Image();
                    BitmapImage bitmap = null;
                    if (SelectedManufacturer.ItemText.Equals("Strata"))
                    {
                        // Only three listed types in this production set get this image. Any other
                        // type falls to the fallback below.
                        if (production_set.Equals("StrataGrid") && (type.Equals("SG150") || type.Equals("SG200") || type.Equals("SG350")))
                        {
                            bitmap = new BitmapImage(new Uri("pack://application:,,,/SupportManufacturerLibraries;component/Icons/geotextiles/StrataGrid1.png", UriKind.Absolute));
                        }
                    }
                    else if (SelectedManufacturer.ItemText.Equals(CommonTypesDefinitions.NAUE) || SelectedManufacturer.ItemText.Equals(CommonTypesDefinitions.SYNTEEN))
                    {
                        String lookup_string = SelectedManufacturer.ItemText + production_set + type;
                        String file_path_name = null;
                        if (imageDictionary.TryGetValue(lookup_string, out file_path_name))
                        {
                            bitmap = new BitmapImage(new Uri("pack://application:,,," + image_path + file_path_name, UriKind.Absolute));
                        }
                    }
                    //Handles unset category
                    if (bitmap == null)
                    {
                        // Reached when no specific image matched for one of the three
                        // manufacturers.
                        bitmap = new BitmapImage(new Uri("pack://application:,,,/SupportManufacturerLibraries;component/Icons/geotextiles/StrataGrid2.png", UriKind.Absolute));
                    }
                    ProductImage = bitmap;
                }
            }
        }
        /// <summary>
        /// Rebuilds the GUID from the current template's set and type rather than reading
        /// common_type, using the fixed connection value 4 for built-in types. The user-defined
        /// GUID is looked up in the selected library file.
        /// </summary>
        protected override void SelectInitialTreeNode()
        {
            string item_guid = SelectedManufacturerIndex < num_non_user_defined ? geo_col.GetGUID(SelectedManufacturer.ItemText, CurrentGeosynthetic.ProductionSet, CurrentGeosynthetic.Type, 4) : user_def_geo_col.GetGUID(_selected_file_path, SelectedManufacturer.ItemText, CurrentGeosynthetic.ProductionSet, CurrentGeosynthetic.Type);
            //usually the item with default values if it doesnt exist or wasnt determined
            foreach (MainNodeManufacturerTreeItem item in TreeItems)
            {
                foreach (LeafManufacturerTreeItem child in item.ChildList)
                {
                    if (child.ID == item_guid)
                    {
                        item.IsExpanded = true;
                        child.IsSelected = true;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Builds one branch per production set with one leaf per type, each leaf's ID being that
        /// product's GUID. It then selects the first leaf and refreshes everything for it, and
        /// expects at least one set holding a type.
        /// </summary>
        protected override void UpdateTreeItems()
        {
            // The index test decides whether sets, types and GUIDs come from the built-in
            // collection or from the selected user library.
            var sets = new List<string>(SelectedManufacturerIndex < num_non_user_defined ? geo_col.GetSetList(SelectedManufacturer.ItemText) : user_def_geo_col.GetSetList(_selected_file_path, SelectedManufacturer.ItemText));
            TreeItems.Clear();
            foreach (string item in sets)
            {
                List<ManufacturerTreeItem> children = new List<ManufacturerTreeItem>();
                var types = new List<string>(SelectedManufacturerIndex < num_non_user_defined ? geo_col.GetTypeList(SelectedManufacturer.ItemText, item) : user_def_geo_col.GetTypeList(_selected_file_path, SelectedManufacturer.ItemText, item));
                foreach (string q in types)
                {
                    children.Add(new LeafManufacturerTreeItem(SelectedManufacturerIndex < num_non_user_defined ? geo_col.GetGUID(SelectedManufacturer.ItemText, item, q, 4) : user_def_geo_col.GetGUID(_selected_file_path, SelectedManufacturer.ItemText, item, q), q));
                }
                TreeItems.Add(new MainNodeManufacturerTreeItem(children, item));
            }
            // Through the setter this selects the first leaf, which already runs the refresh chain
            // once. The steps below repeat the image, reference and warning work and then rebuild
            // the anchor and grid.
            common_type = (TreeItems.First().ChildList.First() as LeafManufacturerTreeItem).ID;
            RefreshImage();
            CheckForSpecialTypeImage();
            RefreshReference();
            if (SelectedManufacturer.ItemText == CommonTypesDefinitions.TENSAR && CommonTypesDefinitions.GeosyntheticWarnings.ContainsKey(geo_col.GetProductionSet(common_type)))
            {
                WarningText = CommonTypesDefinitions.GeosyntheticWarnings[geo_col.GetProductionSet(common_type)];
            }
            else if (SelectedManufacturerIndex < num_non_user_defined && CommonTypesDefinitions.GeosyntheticWarnings.ContainsKey(SelectedManufacturer.ItemText))
            {
                WarningText = CommonTypesDefinitions.GeosyntheticWarnings[SelectedManufacturer.ItemText];
            }
            else
            {
                WarningText = String.Empty;
            }

            // A fresh anchor here means InstantiatePropertyGenerator in RegenerateGrid builds a
            // new generator for it.
            CurrentAnchor = GetGeosyntheticTemplate();

            RegenerateGrid();
        }

        /// <summary>
        /// Same warning rules as Initialize, except that user-defined is read from the current
        /// template instead of the combobox index. The special image is re-applied afterwards.
        /// </summary>
        protected override void RefreshWarning()
        {
            if (common_type != null && SelectedManufacturer != null)
            {
                if (SelectedManufacturer.ItemText == CommonTypesDefinitions.TENSAR && CommonTypesDefinitions.GeosyntheticWarnings.ContainsKey(geo_col.GetProductionSet(common_type)))
                {
                    WarningText = CommonTypesDefinitions.GeosyntheticWarnings[geo_col.GetProductionSet(common_type)];
                }
                else if (!CurrentGeosynthetic.user_defined && CommonTypesDefinitions.GeosyntheticWarnings.ContainsKey(SelectedManufacturer.ItemText))
                {
                    WarningText = CommonTypesDefinitions.GeosyntheticWarnings[SelectedManufacturer.ItemText];
                }
                else
                {
                    WarningText = String.Empty;
                }
                CheckForSpecialTypeImage();
            }
        }

        /// <summary>
        /// Leaves the anchor unchanged while common_type is null.
        /// </summary>
        protected override void SetCurrentAnchorFromCommonType()
        {
            if (common_type != null)
            {
                CurrentAnchor = GetGeosyntheticTemplate();
            }
        }

        /// <summary>
        /// The index picks both the collection the template is read from and the collection handed
        /// to the view model. A selection of -1 counts as built-in.
        /// </summary>
        public virtual GeosyntheticPropertyViewModel GetGeosyntheticTemplate()
        {
            return new GeosyntheticPropertyViewModel(SelectedManufacturerIndex < num_non_user_defined ? geo_col.GetTemplate(common_type) : user_def_geo_col.GetTemplate(common_type), SelectedManufacturerIndex < num_non_user_defined ? geo_col : user_def_geo_col);
        }
        /// <summary>
        /// Called by InstantiatePropertyGenerator only when a new generator is created, so the
        /// launcher stays bound to the template that was current at that moment.
        /// </summary>
        protected override LORRAVIAPropertySubDialogLauncher GetSubDialogLauncher()
        {
            return new GeosyntheticPropertySubDialogLauncher(CurrentGeosynthetic, (_proj as Project)?.Units, null, _proj);
        }
        protected override void OpenUserDefinedManufacturerDlg()
        {
            // The editor needs a library, so with none left one is added first, as DeleteLibrary
            // asks; cancelling that leaves everything as it was.
            if (user_def_geo_col.GetNumGeotextiles() == 0)
            {
                AddUserDefinedManufacturerWindow addUserCustomGeo = new AddUserDefinedManufacturerWindow(new AddUserDefinedManufacturerViewModel(_units, user_def_geo_col));
                addUserCustomGeo.ShowDialog();
                if (!addUserCustomGeo.ModelessResult)
                {
                    return;
                }
            }
            // The editor opens on the current type when it is a user-defined one.
            string selected = CurrentGeosynthetic != null && CurrentGeosynthetic.user_defined ? common_type : string.Empty;
            // Captured before the editor opens, so a Cancel can reload exactly the files that were
            // loaded at that moment.
            List<string> opened_filepaths = user_def_geo_col.GetFilepathList();
            UserDefinedManufacturerWindow userDefinedWindow = new UserDefinedManufacturerWindow(new UserDefinedManufacturerViewModel(user_def_geo_col, _proj, selected));
            userDefinedWindow.ShowDialog();
            // The editor changes the libraries in place and only OK writes them, so after Cancel
            // they are read again from the files they stood in when the editor opened.
            if (!userDefinedWindow.ModelessResult)
            {
                // A new collection is built, not the old one reset, so edits made during the
                // cancelled session are discarded.
                user_def_geo_col = new UserDefinedGeosyntheticPropertiesCollection();
                foreach (string filepath in opened_filepaths)
                {
                    user_def_geo_col.AddList(_units, filepath);
                }
            }
            // The list and tree are built again on the libraries as they now stand. The current
            // product is kept when it still exists; else the empty type resolves to the first.
            if (!geo_col.CheckExists(common_type) && !user_def_geo_col.CheckExists(common_type))
            {
                common_type = string.Empty;
            }
            // Initialize appends to ManufacturerList, so clearing it first stops entries from
            // being duplicated, and the user-defined entries are rebuilt from the reloaded
            // libraries.
            ManufacturerList.Clear();
            Initialize();
        }
    }
}
