/*
 * Drives the dialog for editing user-defined geosynthetic libraries: a library picker, a
 * three-level tree of manufacturer, production set and type, and a property grid for one type. All
 * data lives in the shared geo_col collection. common_type holds the GUID of the focused type, and
 * CurrentGeosynthetic is the template fetched for that GUID. Each add, rename or delete first
 * changes geo_col, then rebuilds the tree, then sets common_type again, refetches the template,
 * regenerates the grid and reselects the node. PostInitialized must run after construction, before
 * the tree and grid hold anything.
 */
using DevExpress.Mvvm;
using Microsoft.Win32;
using LORRAVIA.Manufacturer;
using LORRAVIA.UserInterface;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class UserDefinedManufacturerViewModel : LORRAVIA.GenericViewModel.DialogViewModelBase
    {
        #region properties

        //for internal logic
        public bool initialized = false;
        /// <summary>
        /// Cached and reused while its Property still matches CurrentGeosynthetic;
        /// InstantiatePropertyGenerator replaces it when the template changes.
        /// </summary>
        protected LORRAVIAPropertyGenerator _propertyGenerator;
        protected IStagedProject _proj;
        protected UserDefinedGeosyntheticPropertiesCollection geo_col;
        /// <summary>
        /// GUID of the type the grid and commands act on, used as the key for geo_col.GetTemplate.
        /// UpdateTreeItems overwrites it with the library's first type, so callers must set it
        /// again after any rebuild.
        /// </summary>
        public string common_type;

        public override string DefaultTitle
        {
            get { return "User Defined Manufacturers"; }
        }


        #region binded to view
        /// <summary>
        /// The setter replaces the whole collection and raises the change notice, so the view
        /// rebinds to the new list.
        /// </summary>
        public ObservableCollection<string> LibraryList
        { 
            get 
            { 
                return this._libraryList;
            } 
            set
            { 
                this._libraryList = value;
                NotifyPropertyChanged("LibraryList");
            }
        }

        private string _selected_manufacturer;
        private string _selected_production_set;
        private string _selected_type;

        /// <summary>
        /// Target of the rename commands and of DeleteTreeItem. Set by clicks and by node
        /// selection, and it can be a manufacturer, set or type node.
        /// </summary>
        private ManufacturerTreeItem last_selected_tree_item = null;

        private string _selectedLibrary;
        /// <summary>
        /// Holds a library's display name; geo_col maps it to a file path. Assigning the same name
        /// does nothing. A different name rebuilds the tree through LibraryChanged.
        /// </summary>
        public string SelectedLibrary
        {
            get { return _selectedLibrary; }
            set
            {
                if (_selectedLibrary != value)
                {
                    _selectedLibrary = value;
                    NotifyPropertyChanged("SelectedLibrary");
                    LibraryChanged();
                }
            }
        }

        private ObservableCollection<MainNodeManufacturerTreeItem> _treeItems;
        public ObservableCollection<MainNodeManufacturerTreeItem> TreeItems
        {
            get { return _treeItems; }
            set
            {
                _treeItems = value;
                NotifyPropertyChanged("TreeItems");
            }
        }

        public bool SingleLayerTree
        {
            get;
            set;
        } = true;

        public ObservableCollection<DataGridDisplayProperty> GridItemsSource { get; set; }
        public GeosyntheticPropertiesLibraryTemplate CurrentGeosynthetic { get; set; }
        #endregion

        #region Command Fields
        private RelayCommand _clickAddLibrary;
        private RelayCommand _clickDeleteLibrary;
        private RelayCommand _clickAdd;
        private RelayCommand _clickDelete;
        private RelayCommand _clickButtonDelete;
        private RelayCommand _clickExport;
        private RelayCommand _addManufacturerCommand;
        private RelayCommand _addSetCommand;
        private RelayCommand _deleteManufacturerCommand;
        private RelayCommand _deleteSetCommand;
        private RelayCommand _duplicateTypeCommand;
        private RelayCommand _renameManufacturerCommand;
        private RelayCommand _renameSetCommand;
        private RelayCommand _renameTypeCommand;
        #endregion

        /// <summary>
        /// Every command below is created on first read and cached, and every one can always
        /// execute.
        /// </summary>
        public RelayCommand ClickAddLibrary
        {
            get
            {
                if (_clickAddLibrary == null)
                {
                    _clickAddLibrary = new RelayCommand((p) => { AddLibrary(); }, (p) => { return true; });
                }
                return _clickAddLibrary;
            }
        }
        public RelayCommand ClickDeleteLibrary
        {
            get
            {
                if (_clickDeleteLibrary == null)
                {
                    _clickDeleteLibrary = new RelayCommand((p) => { DeleteLibrary(); }, (p) => { return true; });
                }
                return _clickDeleteLibrary;
            }
        }
        public RelayCommand ClickAdd
        {
            get
            {
                if (_clickAdd == null)
                {
                    _clickAdd = new RelayCommand((p) => { AddTreeItem(); }, (p) => { return true; });
                }
                return _clickAdd;
            }
        }
        /// <summary>
        /// Always deletes the focused type, while ClickButtonDelete chooses what to delete by the
        /// level of the last selected node.
        /// </summary>
        public RelayCommand ClickDelete
        {
            get
            {
                if (_clickDelete == null)
                {
                    _clickDelete = new RelayCommand((p) => { DeleteType(); }, (p) => { return true; });
                }
                return _clickDelete;
            }
        }
        public RelayCommand ClickButtonDelete
        {
            get
            {
                if (_clickButtonDelete == null)
                {
                    _clickButtonDelete = new RelayCommand((p) => { DeleteTreeItem(); }, (p) => { return true; });
                }
                return _clickButtonDelete;
            }
        }
        public RelayCommand ClickExport
        {
            get
            {
                if (_clickExport == null)
                {
                    _clickExport = new RelayCommand((p) => { ExportLibrary(); }, (p) => { return true; });
                }
                return _clickExport;
            }
        }
        public RelayCommand AddManufacturerCommand
        {
            get
            {
                if (_addManufacturerCommand == null)
                {
                    _addManufacturerCommand = new RelayCommand((p) => { AddManufacturer(); }, (p) => { return true; });
                }
                return _addManufacturerCommand;
            }
        }
        public RelayCommand AddSetCommand
        {
            get
            {
                if (_addSetCommand == null)
                {
                    _addSetCommand = new RelayCommand((p) => { AddSet(); }, (p) => { return true; });
                }
                return _addSetCommand;
            }
        }
        public RelayCommand DeleteManufacturerCommand
        {
            get
            {
                if (_deleteManufacturerCommand == null)
                {
                    _deleteManufacturerCommand = new RelayCommand((p) => { DeleteManufacturer(); }, (p) => { return true; });
                }
                return _deleteManufacturerCommand;
            }
        }
        public RelayCommand DeleteSetCommand
        {
            get
            {
                if (_deleteSetCommand == null)
                {
                    _deleteSetCommand = new RelayCommand((p) => { DeleteSet(); }, (p) => { return true; });
                }
                return _deleteSetCommand;
            }
        }
        public RelayCommand DuplicateTypeCommand
        {
            get
            {
                if (_duplicateTypeCommand == null)
                {
                    _duplicateTypeCommand = new RelayCommand((p) => { DuplicateType(); }, (p) => { return true; });
                }
                return _duplicateTypeCommand;
            }
        }
        public RelayCommand RenameManufacturerCommand
        {
            get
            {
                if (_renameManufacturerCommand == null)
                {
                    _renameManufacturerCommand = new RelayCommand((p) => { RenameManufacturer(); }, (p) => { return true; });
                }
                return _renameManufacturerCommand;
            }
        }
        public RelayCommand RenameSetCommand
        {
            get
            {
                if (_renameSetCommand == null)
                {
                    _renameSetCommand = new RelayCommand((p) => { RenameSet(); }, (p) => { return true; });
                }
                return _renameSetCommand;
            }
        }
        public RelayCommand RenameTypeCommand
        {
            get
            {
                if (_renameTypeCommand == null)
                {
                    _renameTypeCommand = new RelayCommand((p) => { RenameType(); }, (p) => { return true; });
                }
                return _renameTypeCommand;
            }
        }
        #endregion

        /// <summary>
        /// Only stores its inputs and creates an empty tree. selected may be empty, in which case
        /// PostInitialized picks a default.
        /// </summary>
        public UserDefinedManufacturerViewModel(UserDefinedGeosyntheticPropertiesCollection col, IStagedProject proj, string selected)
        {
            this.geo_col = col;
            this._proj = proj;
            this.common_type = selected;
            TreeItems = new ObservableCollection<MainNodeManufacturerTreeItem>();
        }

        public void PostInitialized()
        {
            // When no type was passed, a default GUID is requested from the collection.
            this.common_type = this.common_type == string.Empty ? 
                this.geo_col.GetGUID("", "", "", "") : this.common_type;
            // Assigning SelectedLibrary below runs UpdateTreeItems, which overwrites common_type
            // with the library's first type. The GUID is saved here and restored afterwards.
            string temp = this.common_type;
            LibraryList = new ObservableCollection<string>(geo_col.GetNameToFilepathDict().Keys);
            // Finds the library that owns the requested type by mapping its GUID to a file path
            // and the path to a display name.
            SelectedLibrary = geo_col.GetFilepathToNameDict()[geo_col.GetFilepath(temp)];
            this.common_type = temp;
            // Fetches the template again for the restored GUID, because LibraryChanged loaded the
            // first type of the library.
            CurrentGeosynthetic = geo_col.GetTemplate(this.common_type);
            // Runs while initialized is still false and searches by the template's four keys, so
            // the requested type ends up expanded and selected.
            SelectInitialTreeNode();
            InstantiatePropertyGenerator();
            initialized = true;
        }

        protected ObservableCollection<string> _libraryList = new ObservableCollection<string>();

        /// <summary>
        /// Does nothing when the selection was cleared. Otherwise it rebuilds the tree, which
        /// focuses the first type of the new library, and loads that type's template.
        /// </summary>
        protected void LibraryChanged()
        {
            if (SelectedLibrary != null)
            {
                UpdateTreeItems();
                CurrentGeosynthetic = geo_col.GetTemplate(this.common_type);
                if (initialized)
                {
                    SelectCurrentNode();
                }
            }
        }
        
        /// <summary>
        /// Rebuilds the search GUID from the current template's path, manufacturer, set and type,
        /// then walks the three tree levels. Ancestors of the first match are expanded and the
        /// match is selected; with no match the tree stays as it is. The typed foreach loops cast
        /// each child, so a set that holds sets, or a manufacturer that holds types, throws
        /// InvalidCastException.
        /// </summary>
        protected void SelectInitialTreeNode()
        {
            string filepath = geo_col.GetNameToFilepathDict()[SelectedLibrary];
            string search_guid = geo_col.GetGUID(filepath, CurrentGeosynthetic.Manufacturer, CurrentGeosynthetic.ProductionSet, CurrentGeosynthetic.Type);
            foreach (MainNodeManufacturerTreeItem manufacturer in TreeItems)
            {
                foreach (MainNodeManufacturerTreeItem productionSet in manufacturer.ChildList)
                {
                    foreach (LeafManufacturerTreeItem type in productionSet.ChildList)
                    {
                        if (type.ID == search_guid)
                        {
                            manufacturer.IsExpanded = true;
                            productionSet.IsExpanded = true;
                            type.IsSelected = true;
                            last_selected_tree_item = type;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like SelectInitialTreeNode but matches node IDs directly against common_type, so
        /// it must run after common_type has been set for the rebuilt tree.
        /// </summary>
        protected void SelectCurrentNode()
        {
            foreach (MainNodeManufacturerTreeItem manufacturer in TreeItems)
            {
                foreach (MainNodeManufacturerTreeItem productionSet in manufacturer.ChildList)
                {
                    foreach (LeafManufacturerTreeItem type in productionSet.ChildList)
                    {
                        if (type.ID == common_type)
                        {
                            manufacturer.IsExpanded = true;
                            productionSet.IsExpanded = true;
                            type.IsSelected = true;
                            last_selected_tree_item = type;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole tree for the selected library from geo_col, copying each name list
        /// before iterating it.
        /// </summary>
        private void UpdateTreeItems()
        {
            TreeItems.Clear();
            string filepath = geo_col.GetNameToFilepathDict()[SelectedLibrary];
            foreach (string manufacturer in new List<string>(geo_col.GetManufacturerList(filepath)))
            {
                List<ManufacturerTreeItem> ms = new List<ManufacturerTreeItem>();
                foreach (string current_set in new List<string>(geo_col.GetSetList(filepath, manufacturer)))
                {
                    List<ManufacturerTreeItem> ts = new List<ManufacturerTreeItem>();
                    foreach (string current_type in new List<string>(geo_col.GetTypeList(filepath, manufacturer, current_set)))
                    {
                        ts.Add(new LeafManufacturerTreeItem(geo_col.GetGUID(filepath, manufacturer, current_set, current_type), current_type));
                    }
                    ms.Add(new MainNodeManufacturerTreeItem(ts, current_set));
                }
                TreeItems.Add(new MainNodeManufacturerTreeItem(ms, manufacturer));
            }
            // Resets the focus to the first type of the first set of the first manufacturer. An
            // empty library makes First throw.
            this.common_type = ((TreeItems.First().ChildList.First() as MainNodeManufacturerTreeItem).ChildList.First() as LeafManufacturerTreeItem).ID;
            // CurrentGeosynthetic is not changed here, so this regenerates the grid for whichever
            // template was current before the rebuild.
            RegenerateGrid();
        }

        /// <summary>
        /// Moves the focus to the right-clicked node so context-menu commands act on it. A
        /// manufacturer node, whose children are sets, focuses its first set's first type. A set
        /// node focuses its first type, and a leaf focuses itself. The grid is not regenerated.
        /// </summary>
        public void RightClickTree(TreeViewItem treeItem)
        {
            last_selected_tree_item = treeItem.DataContext as ManufacturerTreeItem;
            if (treeItem.DataContext as MainNodeManufacturerTreeItem != null)
            {
                MainNodeManufacturerTreeItem mnmti = treeItem.DataContext as MainNodeManufacturerTreeItem;
                if (mnmti.ChildList.Any(c => c is MainNodeManufacturerTreeItem))
                {
                    MainNodeManufacturerTreeItem productionSet = mnmti.ChildList[0] as MainNodeManufacturerTreeItem;
                    common_type = (productionSet.ChildList[0] as LeafManufacturerTreeItem).ID;
                    CurrentGeosynthetic = geo_col.GetTemplate(common_type);
                }
                else
                {
                    common_type = (mnmti.ChildList[0] as LeafManufacturerTreeItem).ID;
                    CurrentGeosynthetic = geo_col.GetTemplate(common_type);
                }
            }
            else if (treeItem.DataContext as LeafManufacturerTreeItem != null)
            {
                LeafManufacturerTreeItem lmti = treeItem.DataContext as LeafManufacturerTreeItem;
                common_type = lmti.ID;
                CurrentGeosynthetic = geo_col.GetTemplate(common_type);
            }
        }

        /// <summary>
        /// Keeps the node being renamed as last_selected_tree_item while its edit is open, so a
        /// click elsewhere does not redirect the rename. With a null item the first test yields
        /// false, and the second test lets the assignment run.
        /// </summary>
        public void LeftClickTree(TreeViewItem treeItem)
        {
            if(last_selected_tree_item?.IsEditing == false || last_selected_tree_item == null)
            { 
                last_selected_tree_item = treeItem.DataContext as ManufacturerTreeItem;
            }

            
        }

        /// <summary>
        /// Nodes whose children are nodes are manufacturers; other inner nodes are sets. Selecting
        /// either one focuses the type reached by following first children down to a leaf.
        /// Selecting manufacturer A, for example, focuses the first type of A's first set.
        /// </summary>
        public void TreeSelectionChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue is MainNodeManufacturerTreeItem)
            {
                if ((e.NewValue as MainNodeManufacturerTreeItem).ChildList.Any(c => c is MainNodeManufacturerTreeItem))
                {
                    _selected_manufacturer = (e.NewValue as MainNodeManufacturerTreeItem).Name;
                }
                else
                {
                    _selected_production_set = (e.NewValue as MainNodeManufacturerTreeItem).Name;
                }
                // grab the type
                ManufacturerTreeItem lowest_item = (e.NewValue as MainNodeManufacturerTreeItem).ChildList.First();
                while (lowest_item is MainNodeManufacturerTreeItem)
                {
                    lowest_item = (lowest_item as MainNodeManufacturerTreeItem).ChildList.First();
                }
                if (lowest_item is LeafManufacturerTreeItem)
                {
                    common_type = (lowest_item as LeafManufacturerTreeItem).ID;
                }

            }
            else if (e.NewValue is LeafManufacturerTreeItem)
            {
                _selected_type = (e.NewValue as LeafManufacturerTreeItem).Name;
                common_type = (e.NewValue as LeafManufacturerTreeItem).ID;
            }
            // select the geonet
            CurrentGeosynthetic = geo_col.GetTemplate(common_type);
            
            if (e.NewValue != null)
            {
                RegenerateGrid();
            }
            
        }



        /// <summary>
        /// The generator is rebuilt only when it is missing or describes another template, and it
        /// receives RegenerateGrid as its callback. The grid itself is rebuilt on every call, and
        /// the notice is raised by hand because GridItemsSource is a plain auto property.
        /// </summary>
        private void InstantiatePropertyGenerator()
        {
            if (_propertyGenerator == null || _propertyGenerator.Property != CurrentGeosynthetic)
            {
                // Units are null when the project is not a Project.
                _propertyGenerator = (Application.Current as LORRAVIAApp).GetPropertyGenerator(CurrentGeosynthetic, (_proj as Project)?.Units, RegenerateGrid, new UserDefGeosyntheticPropertySubDialogLauncher(CurrentGeosynthetic, (_proj as Project)?.Units, null, (LORRAVIA.IStagedProject)_proj), _proj, eLORRAVIAPropertyTreeFilters.AllAllowed); 
            }
            GridItemsSource = _propertyGenerator.GenerateDataGrid();
            NotifyPropertyChanged(nameof(GridItemsSource));
        }

        public void RegenerateGrid()
        {
            InstantiatePropertyGenerator();
        }

        /// <summary>
        /// Opens the add-library window modally and returns false if the user cancels. On success
        /// the list is rebuilt and the new library is selected by its file path, which runs
        /// LibraryChanged and rebuilds the tree.
        /// </summary>
        public bool AddLibrary()
        {
            //$NOTE: pointless variable, just incase we need it in the future
            StagedProjectManager stagedProjectManagerWindow = Application.Current as StagedProjectManager;
            AddUserDefinedManufacturerViewModel vM = new AddUserDefinedManufacturerViewModel((_proj as Project)?.Units, geo_col);
            AddUserDefinedManufacturerWindow addUserCustomGeo = new AddUserDefinedManufacturerWindow(vM);
            addUserCustomGeo.ShowDialog();
            if (addUserCustomGeo.ModelessResult)
            {
                LibraryList = new ObservableCollection<string>(geo_col.GetFilepathToNameDict().Values);
                SelectedLibrary = geo_col.GetFilepathToNameDict()[vM.selected_file_path];
            }
            else
            { 
                return false;
            }
            return true;
        }
        /// <summary>
        /// If removing the library leaves none, the user is asked to add one. Cancelling that
        /// closes the dialog through OnOkay, which saves the remaining libraries first, and
        /// nothing more is done.
        /// </summary>
        public void DeleteLibrary()
        {
            // Removes the selected library's entries by its file path before checking whether any
            // geosynthetics remain in the collection.
            geo_col.RemoveAtFilepath(geo_col.GetNameToFilepathDict()[SelectedLibrary]);
            if (geo_col.GetNumGeotextiles() == 0)
            {
                bool bvr = AddLibrary();
                if (bvr == false) //user exited the adding window
                {
                    this.OnOkay(null);
                    return;
                }
            }
            LibraryList = new ObservableCollection<string>(geo_col.GetFilepathToNameDict().Values);
            // Selecting the first remaining library rebuilds the tree through LibraryChanged.
            SelectedLibrary = LibraryList.First();
        }

        // Adding
        private void AddManufacturer()
        {

            string filepath = geo_col.GetNextManufacturerName(CurrentGeosynthetic.Filepath);
            string this_set = "Set 1";
            string type_name = "Type 1";
            geo_col.AddGeotextile(new UserDefinedGeosyntheticPropertiesTemplate(CurrentGeosynthetic.Filepath, filepath, this_set, type_name, 40,1.1,1.1,1.1,1.1));
            UpdateTreeItems();
            // The GUID is looked up after UpdateTreeItems, because that rebuild resets common_type
            // to the library's first type.
            common_type = geo_col.GetGUID(CurrentGeosynthetic.Filepath, filepath, this_set, type_name);
            CurrentGeosynthetic = geo_col.GetTemplate(common_type);
            RegenerateGrid();
            SelectCurrentNode();
        }

        /// <summary>
        /// Adds a new set holding one default type under the focused manufacturer, in the same
        /// library.
        /// </summary>
        private void AddSet()
        {
            string set = geo_col.GetNextSetName(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer);
            string type_name = "Type 1";
            geo_col.AddGeotextile(new UserDefinedGeosyntheticPropertiesTemplate(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer, set, type_name, 40,1.1,1.1,1.1,1.1));
            UpdateTreeItems();
            common_type = geo_col.GetGUID(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer, set, type_name);
            CurrentGeosynthetic = geo_col.GetTemplate(common_type);
            RegenerateGrid();
            SelectCurrentNode();
        }
        /// <summary>
        /// Adds a default type to the focused set under the next free type name.
        /// </summary>
        public void AddTreeItem()
        {
            string type_name = geo_col.GetNextTypeName(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer, CurrentGeosynthetic.ProductionSet);
            geo_col.AddGeotextile(new UserDefinedGeosyntheticPropertiesTemplate(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer, CurrentGeosynthetic.ProductionSet, type_name, 40,1.1,1.1,1.1,1.1));
            UpdateTreeItems();
            common_type = geo_col.GetGUID(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer, CurrentGeosynthetic.ProductionSet, type_name);
            CurrentGeosynthetic = geo_col.GetTemplate(common_type);
            RegenerateGrid();
            SelectCurrentNode();
        }

        /// <summary>
        /// Copies the focused type's five property values into a new type in the same set. The
        /// current type name is passed to GetNextTypeName as an extra argument.
        /// </summary>
        public void DuplicateType()
        {
            string type_name = geo_col.GetNextTypeName(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer, CurrentGeosynthetic.ProductionSet, CurrentGeosynthetic.Type);
            geo_col.AddGeotextile(new UserDefinedGeosyntheticPropertiesTemplate(CurrentGeosynthetic.Filepath, 
                CurrentGeosynthetic.Manufacturer, CurrentGeosynthetic.ProductionSet, type_name, CurrentGeosynthetic.TensileStrength,
                CurrentGeosynthetic.Creep, CurrentGeosynthetic.Installation, CurrentGeosynthetic.Deterioration, 
                CurrentGeosynthetic.FactorOfSafety));
            UpdateTreeItems();
            common_type = geo_col.GetGUID(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer, CurrentGeosynthetic.ProductionSet, type_name);
            CurrentGeosynthetic = geo_col.GetTemplate(common_type);
            RegenerateGrid();
            SelectCurrentNode();
        }


        //Renaming
        public void RenameType()
        {
            if (last_selected_tree_item.IsEditing)
            {
                last_selected_tree_item.IsEditing = false;
                // The rename returns a GUID that is stored in both common_type and the node's ID,
                // so the tree is patched in place and not rebuilt.
                common_type = geo_col.UpdateTypeName(common_type, (last_selected_tree_item as LeafManufacturerTreeItem).Name);
                (last_selected_tree_item as LeafManufacturerTreeItem).ID = common_type;
                CurrentGeosynthetic = geo_col.GetTemplate(common_type);
            }
            else
            {
                last_selected_tree_item.IsEditing = true;
            }
        }

        /// <summary>
        /// Uses the same two-call toggle as RenameType but for a set node, and rebuilds the tree
        /// after committing.
        /// </summary>
        public void RenameSet()
        {
            if (last_selected_tree_item.IsEditing)
            {
                last_selected_tree_item.IsEditing = false;
                string guid = geo_col.UpdateSetName(common_type, (last_selected_tree_item as MainNodeManufacturerTreeItem).Name);
                CurrentGeosynthetic = geo_col.GetTemplate(common_type);
                UpdateTreeItems();
                // The returned GUID is assigned only after UpdateTreeItems, which would otherwise
                // overwrite it with the library's first type.
                common_type = guid;
                CurrentGeosynthetic = geo_col.GetTemplate(common_type);
                RegenerateGrid();
                SelectCurrentNode();
            }
            else
            {
                last_selected_tree_item.IsEditing = true;
            }
        }

        /// <summary>
        /// Uses the same two-call toggle as RenameSet, applied to the manufacturer that holds the
        /// focused type.
        /// </summary>
        public void RenameManufacturer()
        {
            if (last_selected_tree_item.IsEditing)
            {
                last_selected_tree_item.IsEditing = false;
                string guid = geo_col.UpdateManufacturerName(common_type, (last_selected_tree_item as MainNodeManufacturerTreeItem).Name);
                CurrentGeosynthetic = geo_col.GetTemplate(common_type);
                UpdateTreeItems();
                common_type = guid;
                CurrentGeosynthetic = geo_col.GetTemplate(common_type);
                RegenerateGrid();
                SelectCurrentNode();
            }
            else
            {
                last_selected_tree_item.IsEditing = true;
            }
        }

        //Deleting
        public void DeleteManufacturer()
        {
            if (geo_col.GetManufacturerList(CurrentGeosynthetic.Filepath).Count == 1)
            {
                MessageBox.Show("Cannot remove the last manufacturer in the library. If you would like to remove the library, please click the Remove Library button.");
                return;
            }
            geo_col.RemoveEntireManufacturer(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer);
            UpdateTreeItems();
            CurrentGeosynthetic = geo_col.GetTemplate(common_type);
            RegenerateGrid();
            SelectCurrentNode();
        }

        /// <summary>
        /// Refuses to remove the manufacturer's only set. After removal, the focus moves to the
        /// first type of the first set that remains under the same manufacturer.
        /// </summary>
        public void DeleteSet()
        {
            if (geo_col.GetSetList(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer).Count == 1)
            {
                MessageBox.Show("Cannot remove the last set in the library. If you would like to remove the library, please click the Remove Library button.");
                return;
            }
            geo_col.RemoveEntireProductionSet(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer, CurrentGeosynthetic.ProductionSet);
            // This GUID is computed before the rebuild, which would reset common_type. The
            // variable named filepath holds that GUID.
            List<string> sets = new List<string>(geo_col.GetSetList(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer));
            List<string> types = new List<string>(geo_col.GetTypeList(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer, sets[0]));
            string filepath = geo_col.GetGUID(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer, sets[0], types[0]);
            UpdateTreeItems();
            common_type = filepath;
            CurrentGeosynthetic = geo_col.GetTemplate(common_type);
            RegenerateGrid();
            SelectCurrentNode();
        }

        /// <summary>
        /// Chooses the delete by node level: a leaf deletes its type, a node with leaf children
        /// deletes its set, and any other node deletes its manufacturer. Each delete acts on the
        /// focused template, which RightClickTree and selection keep in line with this node.
        /// </summary>
        public void DeleteTreeItem()
        {
            if (last_selected_tree_item == null)
            { 
                return; 
            }
            if (last_selected_tree_item is LeafManufacturerTreeItem)
            { 
                DeleteType();
                return;
            }
            else if ((last_selected_tree_item as MainNodeManufacturerTreeItem).ChildList.Any(c => c is LeafManufacturerTreeItem) == true)
            { 
                DeleteSet();
                return;
            }
            else
            {
                DeleteManufacturer();
                return;
            }
        }

        /// <summary>
        /// The focus target is the first type left in the set, read after removal. When the set has
        /// none left, it is the first type of the library that UpdateTreeItems picks.
        /// </summary>
        public void DeleteType()
        {
            // Counts every geosynthetic in the library file, not just those in this set.
            if (geo_col.GetNumGeotextilesAtFilepath(CurrentGeosynthetic.Filepath) == 1)
            {
                MessageBox.Show("Cannot remove the last geosynthetic in the library. If you would like to remove the library, please click the Remove Library button.");
                return;
            }
            // CurrentGeosynthetic still holds the removed template, so its keys name the set whose
            // remaining types are read next.
            geo_col.RemoveType(common_type);
            List<string> types = new List<string>(geo_col.GetTypeList(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer, CurrentGeosynthetic.ProductionSet));
            string filepath = types.Any() ? geo_col.GetGUID(CurrentGeosynthetic.Filepath, CurrentGeosynthetic.Manufacturer, CurrentGeosynthetic.ProductionSet, types[0]) : null;
            UpdateTreeItems();
            common_type = filepath ?? common_type;
            CurrentGeosynthetic = geo_col.GetTemplate(common_type);
            RegenerateGrid();
            SelectCurrentNode();
        }

        /// <summary>
        /// Suggests the library name as the file name. Returns silently when the dialog is
        /// cancelled or closed, which gives false or null. Otherwise it writes the focused
        /// library's contents to the chosen file.
        /// </summary>
        public void ExportLibrary()
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.FileName = SelectedLibrary;
            saveFileDialog.Filter = "Comma Delimited Text Files|*.csv|All Files (*.*)|*.*";
            bool? result = saveFileDialog.ShowDialog();
            if (result == false || result == null)
            {
                return;
            }
            if (!geo_col.WriteLibraryToFile(saveFileDialog.FileName, CurrentGeosynthetic.Filepath))
            {
                MessageBox.Show("Could not open the file.");
            }
        }
        #region dialog window

        /// <summary>
        /// Every non-read-only library is written back to its own path before the dialog closes.
        /// When one cannot be written, its error is shown and the dialog stays open.
        /// </summary>
        public override void OnOkay(object parameter)
        {
            bool saved = true;
            foreach(string current_filepath in geo_col.GetNonReadonlyFilepathList())
            {
                // The non-short-circuit &= attempts every library even after one fails, while
                // still recording the failure.
                saved &= geo_col.WriteLibraryToFile(current_filepath, current_filepath);
            }
            if (saved)
                base.OnOkay(parameter);
        }

        #endregion //dialog window
    }
}
