/*
 * Opens a reduction factor dialog for one of four factors of a geosynthetic view model and writes
 * the chosen value back to it. The launcher keeps the model given at construction, and
 * LaunchSubDialog picks the factor from the name of the property it is passed. Each case fills the
 * window with the current value and the model's ProductionSet and shows it modally. The value is
 * copied back only when ShowDialog returns a value and the window's ModelessResult is true.
 */
using System;
using System.Linq;
using System.Windows;
using System.Reflection;


namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public class GeosyntheticPropertySubDialogLauncher : LORRAVIAPropertySubDialogLauncher
    {
        private GeosyntheticPropertyViewModel _backingClass;

        public GeosyntheticPropertySubDialogLauncher(GeosyntheticPropertyViewModel geo, Units lorraviaUnits, Window parent,
            IStagedProject project) : base(lorraviaUnits, parent, project)
        {
            _backingClass = geo;
        }

        public override void LaunchSubDialog(PropertyInfo targetProperty, object subTreeRoot, Point? targetPoint = null)
        {
            // Matching is by exact, case-sensitive name; any other property name opens no window
            // and changes nothing.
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

                    // The three partial factors are loaded into the window before it is shown, so
                    // the dialog opens with the values the model already holds.
                    rfw.FactorCH = _backingClass.Chem;
                    rfw.FactorFS = _backingClass.Extrap;
                    rfw.FactorRFW = _backingClass.Weather;

                    if (rfw.ShowDialog().HasValue && rfw.ModelessResult)
                    {
                        // For production sets in the custom list, Deterioration is taken from
                        // CalcFactor and the three partial factors are stored back. For any other
                        // set only Factor is kept, and Chem, Extrap and Weather stay as they were.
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
