/*
 * View-model nodes for a two-level manufacturer tree. The abstract base holds the name and the
 * selected, expanded and editing flags, and raises a change notification only when a value
 * actually changes. Leaves carry a string ID, which the library view model fills with the product
 * GUID. Main nodes hold their children in an ObservableCollection.
 */
using LORRAVIA.GenericViewModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public abstract class ManufacturerTreeItem : ViewModelBase
    {
        protected ManufacturerTreeItem() { }

        private string _name;
        private bool _isSelected;
        private bool _isExpanded;
        private bool _isEditing;

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    NotifyPropertyChanged("IsSelected");
                }
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    NotifyPropertyChanged("IsExpanded");
                }
            }
        }

        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                if (_isEditing != value)
                {
                    _isEditing = value;
                    NotifyPropertyChanged("IsEditing");
                }
            }
        }
    }

    public class LeafManufacturerTreeItem : ManufacturerTreeItem
    {
        /// <summary>
        /// Public field rather than a property, so it raises no change notification. It is set once
        /// in the constructor.
        /// </summary>
        public string ID;
        public LeafManufacturerTreeItem(string id, string name)
        {
            this.ID = id;
            this.Name = name;
        }
    }

    public class MainNodeManufacturerTreeItem : ManufacturerTreeItem
    {
        public ObservableCollection<ManufacturerTreeItem> ChildList { get; set; }
        /// <summary>
        /// The children are copied into a new ObservableCollection, so later changes to the list
        /// that was passed in are not reflected here.
        /// </summary>
        public MainNodeManufacturerTreeItem(List<ManufacturerTreeItem> props, string type_description)
        {
            ChildList = new ObservableCollection<ManufacturerTreeItem>(props);
            Name = type_description;
        }
    }
}
