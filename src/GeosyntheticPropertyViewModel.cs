/*
 * View model over one geosynthetic product. The constructor copies values from a library template
 * and keeps the collection. The collection is later used to re-resolve GUID when the connection
 * count changes and to look up strip coverage. Each reduction-factor setter raises change
 * notifications for itself and for both derived strengths, which divide tensile strength by the
 * product of the factors. buildTree lists strengths and factors, and adds a strip-coverage branch
 * only for the PARAWEB production set when the product is not user-defined.
 */
using LORRAVIA.Unit;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class GeosyntheticPropertyViewModel : GenericPropertiesLibraryTemplate, IRFCProperty
    {

        /// <summary>
        /// Backing fields for the factors; their setters store and notify even when the value is
        /// unchanged.
        /// </summary>
        private double Creep_, Installation_, Deterioration_, FactorOfSafety_;
        private int _connections;

        public string ProductionSet { get; set; }
        private GeosyntheticPropertiesCollection _props;
        /// <summary>
        /// When true, buildTree leaves out the strip-coverage branch.
        /// </summary>
        public bool user_defined;


        /// <summary>
        /// Every read builds a fresh list offering 4, 5, 6 and 8, and assignments are discarded.
        /// The attribute shows Name and links the chosen item's Connections to the Connections
        /// property.
        /// </summary>
        [DisplayProperty("# of Connections", nameof(connectionsLocalCopy))]
        [ListComboProperty(typeof(ConnectionsDisplayProperty), nameof(ConnectionsDisplayProperty.Name), nameof(Connections), nameof(ConnectionsDisplayProperty.Connections))]
        public List<ConnectionsDisplayProperty> connectionsLocalCopy
        {
            get => new List<ConnectionsDisplayProperty> { new ConnectionsDisplayProperty(4), new ConnectionsDisplayProperty(5), new ConnectionsDisplayProperty(6), new ConnectionsDisplayProperty(8) };
            set { }
        }


        [SubDialogProperty, DisplayProperty("Creep Reduction Factor (RFcr)", nameof(Creep))]
        public double Creep
        {
            // AllowableStrength and LongTermStrength are also notified because both are computed
            // from this factor.
            get=>Creep_; set
            {
                Creep_ = value;
                NotifyPropertyChanged(nameof(Creep));
                NotifyPropertyChanged(nameof(AllowableStrength));
                NotifyPropertyChanged(nameof(LongTermStrength));
            }
        }

        [SubDialogProperty, DisplayProperty("Installation Damage Factor (RFid)", nameof(Installation))]
        public double Installation

        { 
            get => Installation_; set
            {
                Installation_ = value;
                NotifyPropertyChanged(nameof(Installation));
                NotifyPropertyChanged(nameof(AllowableStrength));
                NotifyPropertyChanged(nameof(LongTermStrength));
            }
        }

        [SubDialogProperty, DisplayProperty("Deterioration in Service Factor (RFd)", nameof(Deterioration))]
        public double Deterioration
        {
            get => Deterioration_; set
            {
                Deterioration_ = value;
                NotifyPropertyChanged(nameof(Deterioration));
                NotifyPropertyChanged(nameof(AllowableStrength));
                NotifyPropertyChanged(nameof(LongTermStrength));
            }
        }

        [SubDialogProperty, DisplayProperty("Factor of Safety (Fs)", nameof(FactorOfSafety))]
        public double FactorOfSafety
        {
            get => FactorOfSafety_; set
            {
                FactorOfSafety_ = value;
                NotifyPropertyChanged(nameof(FactorOfSafety));
                NotifyPropertyChanged(nameof(AllowableStrength));
                NotifyPropertyChanged(nameof(LongTermStrength));

            }
        }

        [DisplayProperty("# of Connections", nameof(Connections))]
        [ResettingProperty]
        public int Connections { get => _connections; set { if (_connections != value) { _connections = value; GUID = _props?.GetGUID(Manufacturer, ProductionSet, Type, value); NotifyPropertyChanged(nameof(Connections)); } } }
        /// <summary>
        /// Chem, Extrap and Weather are copied or set but are not placed in the tree.
        /// </summary>
        public double Chem { get; set; }
        public double Extrap { get; set; }
        public double Weather { get; set; }

        [DisplayProperty("Strip Coverage (%)", nameof(Strip))]
        [ReadOnly(true)]
        public double Strip => _props.GetStrip(GUID);

        [DisplayProperty("Ultimate Tensile Strength", "[0,inf)", UnitType.TENSILE, nameof(TensileStrength))]
        [ReadOnly(true)]
        public double TensileStrength { get; protected set; }

        [DisplayProperty("Tensile Modulus", "[0,inf)", UnitType.STIFFNESS, nameof(TensileModulus))]
        [ReadOnly(true)]
        public double TensileModulus { get; protected set; }

        [DisplayProperty("Residual Tensile Modulus", "[0,inf)", UnitType.STIFFNESS, nameof(TensileStrengthResidual))]
        public string TensileStrengthResidual { get; set; }

        [DisplayProperty("Allowable Tensile Strength (Active)", "[0,inf)", UnitType.TENSILE, nameof(AllowableStrength))]
        [ReadOnly(true)]
        public double AllowableStrength {get => Math.Round(TensileStrength / (Creep * Installation * Deterioration * FactorOfSafety), CommonTypesDefinitions.SIGFIGS); }

        [DisplayProperty("Long Term Design Strength (Passive)", "[0,inf)", UnitType.TENSILE, nameof(LongTermStrength))]
        [ReadOnly(true)]
        public double LongTermStrength { get => Math.Round(TensileStrength / (Creep * Installation * Deterioration), CommonTypesDefinitions.SIGFIGS); }

        public GeosyntheticPropertyViewModel(GeosyntheticPropertiesLibraryTemplate other, GeosyntheticPropertiesCollection properties)
        {
            _props = properties;
            GUID = other.GUID;
            Manufacturer = other.Manufacturer;
            ProductionSet = other.ProductionSet;
            Type = other.Type;
            TensileStrength = other.TensileStrength;
            TensileModulus = other.TensileModulus;
            TensileStrengthResidual = other.TensileStrengthResidual;
            // These assignments go through the setters, so notifications are raised during
            // construction.
            Creep = other.Creep;
            Installation = other.Installation;
            Deterioration = other.Deterioration;
            FactorOfSafety = other.FactorOfSafety;
            // Weather is fixed at 1.0 rather than copied from the source.
            Weather = 1.0;
            Chem = other.Chem;
            Extrap = other.Extrap;
            // Through the setter, any non-zero count differs from the field's default 0, so GUID
            // is looked up again and replaces the one copied above. A count of 0 keeps the copied
            // GUID.
            Connections = other.Connections;
            user_defined = other.user_defined;
        }

        public override LORRAVIAPropertyTree buildTree(IStagedProject proj)
        {
            LORRAVIAPropertyTree tree = new LORRAVIAPropertyTree(this);
            tree.AddNodeToRoot(nameof(TensileStrength));
            tree.AddNodeToRoot(nameof(Creep));
            tree.AddNodeToRoot(nameof(Installation));
            tree.AddNodeToRoot(nameof(Deterioration));
            tree.AddNodeToRoot(nameof(FactorOfSafety));
            tree.AddNodeToRoot(nameof(LongTermStrength));
            tree.AddNodeToRoot(nameof(AllowableStrength));

            if (ProductionSet == CommonTypesDefinitions.M_PARAWEB && !user_defined)
            {
                // The index returned for the new root node is the parent of the two strip entries.
                int parentnode = tree.AddNodeToRoot("Strip Coverage");

                tree.AddNodeAsChild(parentnode, nameof(connectionsLocalCopy));
                tree.AddNodeAsChild(parentnode, nameof(Strip));

            }
            return tree;
        }
    }
}
