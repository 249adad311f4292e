/*
 * View model over one bar's nut and plate choice, plus a display item that holds only a name.
 * Diameters and capacity are copied as already-converted strings from a library row. The nut and
 * plate combo lists come from the collection, filtered by manufacturer, type and designation, and
 * for plates also by the current nut. NutCapacity and PlateCapacity read their values by GUID from
 * the collection, so the collection passed to the constructor must be present before lists or
 * capacities are read.
 */
using LORRAVIA.Unit;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    /// <summary>
    /// View model over one nut and plate combination. Changing NutType or PlateType re-resolves
    /// GUID, so the capacities follow the selection.
    /// </summary>
    public class GroutedTiebackSoilNailPropertyViewModel : GenericPropertiesLibraryTemplate, IRFCProperty
    {
        private string _nutType;
        private string _plateType;
        /// <summary>
        /// Used with null-conditional calls in the setters, but directly in the capacity getters.
        /// </summary>
        private GroutedTiebackSoilNailPropertiesCollection _props;

        [DisplayProperty("Nut Type", nameof(nutsLocalCopy))]
        [ListComboProperty(typeof(NutPlateDisplayProperty), nameof(NutPlateDisplayProperty.Name), nameof(NutType), nameof(NutPlateDisplayProperty.Name))]
        public List<NutPlateDisplayProperty> nutsLocalCopy 
        { 
            get 
            {
                List<NutPlateDisplayProperty> list = new List<NutPlateDisplayProperty>();
                // The collection puts NONE_SELECTED first, followed by the distinct nut types of
                // this bar.
                foreach (string n in _props?.GetNutTypeList(Manufacturer, Type, Designation))
                {
                    list.Add(new NutPlateDisplayProperty(n));
                }
                return list;
            }
            // Assignments are ignored; the attribute routes the chosen Name into NutType instead.
            set { }
        }

        [DisplayProperty("Plate Type", nameof(platesLocalCopy))]
        [ListComboProperty(typeof(NutPlateDisplayProperty), nameof(NutPlateDisplayProperty.Name), nameof(PlateType), nameof(NutPlateDisplayProperty.Name))]
        public List<NutPlateDisplayProperty> platesLocalCopy
        {
            get
            {
                List<NutPlateDisplayProperty> list = new List<NutPlateDisplayProperty>();
                // Filtered by the current NutType, so the offered plates change after every nut
                // change.
                foreach (string pl in _props?.GetPlateTypeList(Manufacturer, Type, Designation, NutType))
                {
                    list.Add(new NutPlateDisplayProperty(pl));
                }

                return list;
            }
            set { }
        }


        [DisplayProperty("Outer Diameter", "[0,inf)", UnitType.SHORT_INCHES, nameof(OuterDiameter))]
        [ReadOnly(true)]
        public string OuterDiameter { get; private set; }


        [DisplayProperty("Inner Diameter", "[0,inf)", UnitType.SHORT_INCHES, nameof(InnerDiameter))]
        [ReadOnly(true)]
        public string InnerDiameter { get; private set; }


        /// <summary>
        /// Already converted to the display units and rounded by the library row.
        /// </summary>
        [DisplayProperty("Tensile Capacity", "[0,inf)", UnitType.IMPERIALFORCE, nameof(Capacity))]
        public string Capacity { get; private set; }

        [ResettingProperty]
        public string NutType
        {
            get => _nutType; set
            {
                // An unchanged value causes neither a lookup nor a notification.
                if (_nutType != value)
                {
                    _nutType = value;
                    // The row with the new nut and the current plate; when that nut has no such
                    // plate, the first row of this bar with the new nut, whose plate is taken.
                    bool keepsPlate = _props?.GetGUIDExists(Manufacturer, Type, Designation, value, PlateType) ?? false;
                    GUID = _props?.GetGUID(Manufacturer, Type, Designation, value, keepsPlate ? PlateType : CommonTypesDefinitions.NONE_SELECTED);
                    if (!keepsPlate)
                        _plateType = _props?.GetTemplate(GUID)?.PlateType ?? _plateType;
                    NotifyPropertyChanged(nameof(NutType));
                }
            }
        }

        [DisplayProperty("Nut Capacity", "[0,inf)", UnitType.IMPERIALFORCE, nameof(NutCapacity))]
        public double NutCapacity 
        { 
            get 
            {
                // NONE_SELECTED gives 0 without a lookup; any other nut reads the capacity of the
                // row GUID points to, and 0 when no row matches.
                if (NutType != CommonTypesDefinitions.NONE_SELECTED)
                    return _props.GetNutCapacity(GUID);
                return 0.0;
            } 
        }

        [ResettingProperty]
        public string PlateType
        {
            get => _plateType; set
            {
                if (_plateType != value)
                {
                    _plateType = value;
                    // Unlike NutType, this does not check that the combination exists; when it
                    // does not, the collection falls back to the bar's first row.
                    GUID = _props?.GetGUID(Manufacturer, Type, Designation, NutType, value);
                    NotifyPropertyChanged(nameof(PlateType));
                }
            }
        }

        [DisplayProperty("Plate Capacity", "[0,inf)", UnitType.IMPERIALFORCE, nameof(PlateCapacity))]
        public double PlateCapacity 
        {
            get 
            {
                // Same rule as NutCapacity, applied to the plate.
                if (PlateType != CommonTypesDefinitions.NONE_SELECTED)
                    return _props.GetPlateCapacity(GUID);
                return 0.0;
            } 
        }


        public GroutedTiebackSoilNailPropertyViewModel(GroutedTiebackSoilNailPropertiesLibraryTemplate other, GroutedTiebackSoilNailPropertiesCollection properties)
        {
            _props = properties;

            // The GUID is taken as-is from the row this view model was built from.
            GUID = other.GUID;
            Manufacturer = other.Manufacturer;
            Type = other.Type;
            Designation = other.Designation;
            Capacity = other.Capacity;
            OuterDiameter = other.OuterDiameter;
            InnerDiameter = other.InnerDiameter;
            // These assign the fields directly, bypassing the setters, so construction keeps the
            // source GUID instead of looking it up again.
            _nutType = other.NutType;
            _plateType = other.PlateType;
        }
        /// <summary>
        /// Each nut or plate list is followed by its capacity; proj is not used.
        /// </summary>
        public override LORRAVIAPropertyTree buildTree(IStagedProject proj)
        {
            LORRAVIAPropertyTree tree = new LORRAVIAPropertyTree(this);

            tree.AddNodeToRoot( nameof(OuterDiameter));
            tree.AddNodeToRoot(nameof(InnerDiameter));
            tree.AddNodeToRoot(nameof(Capacity));
            tree.AddNodeToRoot(nameof(nutsLocalCopy));
            tree.AddNodeToRoot(nameof(NutCapacity));
            tree.AddNodeToRoot(nameof(platesLocalCopy));
            tree.AddNodeToRoot(nameof(PlateCapacity));

            return tree;
        }

    }

    /// <summary>
    /// The name is both the shown text and the value bound to NutType or PlateType.
    /// </summary>
    public class NutPlateDisplayProperty
    {
        public string Name { get; set; }
        public NutPlateDisplayProperty(string name)
        {
            Name = name;
        }

    }

}
