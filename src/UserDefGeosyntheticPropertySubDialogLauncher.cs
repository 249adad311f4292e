/*
 * Lets the user edit the creep, installation, deterioration and safety factors of a user-defined
 * geosynthetic library template through a reduction factor window. Every call reads from and
 * writes to the template passed to the constructor. For each of the four property names, the
 * window is built from the current value and ProductionSet and shown modally. Its value is copied
 * back only if ShowDialog returns a value and ModelessResult is true; otherwise the template is
 * left unchanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Reflection;


namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class UserDefGeosyntheticPropertySubDialogLauncher : LORRAVIAPropertySubDialogLauncher
    {
        private GeosyntheticPropertiesLibraryTemplate _backingClass;

        public UserDefGeosyntheticPropertySubDialogLauncher(GeosyntheticPropertiesLibraryTemplate geo, Units lorraviaUnits, Window parent,
            IStagedProject project) : base(lorraviaUnits, parent, project)
        {
            _backingClass = geo;
        }

        public override void LaunchSubDialog(PropertyInfo targetProperty, object subTreeRoot, Point? targetPoint = null)
        {
            // Names outside these four cases fall through the switch with no dialog and no change.
            switch (targetProperty.Name)
            {
                case "Creep":
                    ReductionFactorsWindow rfw = new ReductionFactorsWindow(CommonTypesDefinitions.ReductionFactor.CREEP,
                        _backingClass.Creep, _backingClass.ProductionSet);

                    if (rfw.ShowDialog().HasValue && rfw.ModelessResult)
                    {
                        _backingClass.Creep = rfw.Factor;
                    }
                    break;
                case "Installation":
                    rfw = new ReductionFactorsWindow(CommonTypesDefinitions.ReductionFactor.INSTALLATION,
                        _backingClass.Installation, _backingClass.ProductionSet);

                    if (rfw.ShowDialog().HasValue && rfw.ModelessResult)
                    {
                        _backingClass.Installation = rfw.Factor;
                    }
                    break;
                case "Deterioration":
                    rfw = new ReductionFactorsWindow(CommonTypesDefinitions.ReductionFactor.DETERIORATION,
                        _backingClass.Deterioration, _backingClass.ProductionSet);

                    // Filling FactorCH, FactorFS and FactorRFW from Chem, Extrap and Weather lets
                    // the window show the template's current partial factors.
                    rfw.FactorCH = _backingClass.Chem;
                    rfw.FactorFS = _backingClass.Extrap;
                    rfw.FactorRFW = _backingClass.Weather;

                    if (rfw.ShowDialog().HasValue && rfw.ModelessResult)
                    {
                        // When ProductionSet is in
                        // GeosyntheticCustomDeteriorationFactorManufacturers, the window's
                        // CalcFactor becomes Deterioration and its edited partial factors are
                        // saved. Otherwise only Factor is stored, and the partial factors are not
                        // written back.
                        if (CommonTypesDefinitions.GeosyntheticCustomDeteriorationFactorManufacturers.Contains(_backingClass.ProductionSet))
                        {
                            _backingClass.Deterioration = rfw.CalcFactor;

                            _backingClass.Chem = rfw.FactorCH;
                            _backingClass.Extrap = rfw.FactorFS;
                            _backingClass.Weather = rfw.FactorRFW;
                        }
                        else
                        {
                            _backingClass.Deterioration = rfw.Factor;
                        }
                    }
                    break;
                case "FactorOfSafety":
                    rfw = new ReductionFactorsWindow(CommonTypesDefinitions.ReductionFactor.FACTOR_OF_SAFETY,
                        _backingClass.FactorOfSafety, _backingClass.ProductionSet);

                    if (rfw.ShowDialog().HasValue && rfw.ModelessResult)
                    {
                        _backingClass.FactorOfSafety = rfw.Factor;
                    }
                    break;
            }
        }
    }
}
