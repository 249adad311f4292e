using System;
using System.Collections.Generic;
using LORRAVIA.Unit;

namespace LORRAVIA.Unit
{
    /// <summary>
    /// Kind of quantity a value holds; each kind has one unit per unit system (see Units).
    /// Force and Stress are the same kinds as FORCE and STRESS under another spelling.
    /// </summary>
    public enum UnitType
    {
        LENGTH,
        DETAILED_DIMENSION,
        SHORT_INCHES,
        CABLE_BOLT_DIAMETER,
        Area,
        FORCE,
        Force = FORCE,
        FORCE_SHORT,
        IMPERIALFORCE,
        CAPACITY,
        BOLTCAPACITY,
        STRESS,
        Stress = STRESS,
        PRESSURE,
        MODULUS,
        MODULUS_SUPPORT,
        TENSILE,
        FORCE_per_LEN,
        STIFFNESS
    }
}

namespace LORRAVIA
{
    /// <summary>
    /// The unit system of a project and the conversions between systems. Metric and mixed
    /// projects share their units.
    /// </summary>
    public class Units
    {
        /// <summary>
        /// US, English and ENGLISH are other names of USCS.
        /// </summary>
        public enum UnitSystem
        {
            SI,
            METRIC,
            MIXED,
            USCS,
            US = USCS,
            English = USCS,
            ENGLISH = USCS
        }

        public UnitSystem Unit_System { get; set; }

        /// <summary>
        /// A unit's label and its size in the base SI unit of its kind (m, m², N, Pa or N/m).
        /// </summary>
        private struct UnitDefinition
        {
            public readonly string Label;
            public readonly double Factor;

            public UnitDefinition(string label, double factor)
            {
                Label = label;
                Factor = factor;
            }
        }

        private const double POUND_FORCE = 4.4482216152605;
        private const double TONNE_FORCE = 9806.65;

        // One unit per system: SI, metric and mixed, USCS.
        private static readonly UnitDefinition[] LengthUnits = { new UnitDefinition("mm", 0.001), new UnitDefinition("mm", 0.001), new UnitDefinition("in", 0.0254) };
        private static readonly UnitDefinition[] AreaUnits = { new UnitDefinition("m²", 1), new UnitDefinition("m²", 1), new UnitDefinition("ft²", 0.09290304) };
        private static readonly UnitDefinition[] ForceUnits = { new UnitDefinition("kN", 1000), new UnitDefinition("tonnes", TONNE_FORCE), new UnitDefinition("kips", 1000 * POUND_FORCE) };
        private static readonly UnitDefinition[] BoltCapacityUnits = { new UnitDefinition("MN", 1000000), new UnitDefinition("tonnes", TONNE_FORCE), new UnitDefinition("tons", 2000 * POUND_FORCE) };
        private static readonly UnitDefinition[] StressUnits = { new UnitDefinition("kPa", 1000), new UnitDefinition("MPa", 1000000), new UnitDefinition("psi", POUND_FORCE / (0.0254 * 0.0254)) };
        private static readonly UnitDefinition[] ForcePerLengthUnits = { new UnitDefinition("kN/m", 1000), new UnitDefinition("kN/m", 1000), new UnitDefinition("lbf/ft", POUND_FORCE / 0.3048) };

        private static readonly Dictionary<UnitType, UnitDefinition[]> UnitTable = new Dictionary<UnitType, UnitDefinition[]>
        {
            { UnitType.LENGTH, LengthUnits },
            { UnitType.DETAILED_DIMENSION, LengthUnits },
            { UnitType.SHORT_INCHES, LengthUnits },
            { UnitType.CABLE_BOLT_DIAMETER, LengthUnits },
            { UnitType.Area, AreaUnits },
            { UnitType.FORCE, ForceUnits },
            { UnitType.FORCE_SHORT, ForceUnits },
            { UnitType.IMPERIALFORCE, ForceUnits },
            { UnitType.CAPACITY, ForceUnits },
            { UnitType.BOLTCAPACITY, BoltCapacityUnits },
            { UnitType.STRESS, StressUnits },
            { UnitType.PRESSURE, StressUnits },
            { UnitType.MODULUS, StressUnits },
            { UnitType.MODULUS_SUPPORT, StressUnits },
            { UnitType.TENSILE, ForcePerLengthUnits },
            { UnitType.FORCE_per_LEN, ForcePerLengthUnits },
            { UnitType.STIFFNESS, ForcePerLengthUnits }
        };

        private static UnitDefinition GetUnit(UnitType unitType, Units units)
        {
            switch (units.Unit_System)
            {
                case UnitSystem.SI:
                    return UnitTable[unitType][0];
                case UnitSystem.USCS:
                    return UnitTable[unitType][2];
                default:
                    return UnitTable[unitType][1];
            }
        }

        /// <summary>
        /// Converts a value given in the unit of `from` for this kind into the unit of `to`,
        /// rounded to `decimals` places when decimals is 0 or more.
        /// </summary>
        public static double SpecialConversions(double value, Units from, Units to, UnitType unitType, int decimals = -1)
        {
            double converted = value * GetUnit(unitType, from).Factor / GetUnit(unitType, to).Factor;
            if (decimals >= 0)
            {
                return Math.Round(converted, decimals);
            }
            return converted;
        }

        /// <summary>
        /// The label of the unit this kind of value is shown in for the given units.
        /// </summary>
        public static string GetUnitLabel(UnitType unitType, Units units)
        {
            return GetUnit(unitType, units).Label;
        }
    }
}
