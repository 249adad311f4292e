/*
 * Holds one cable bolt catalogue row. The four numeric properties are stored as display strings
 * already converted from SI into the project's units and rounded. fromCsv picks eleven of at least
 * 28 semicolon-separated fields, the constructor converts each non-empty value, and buildTree
 * exposes the four properties for display.
 */
using LORRAVIA.Unit;
using System;
using System.Globalization;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
	public class CableBoltPropertiesLibraryTemplate : GenericPropertiesLibraryTemplate
	{
		[DisplayProperty("Borehole Diameter", "[0,inf)", UnitType.CABLE_BOLT_DIAMETER, "BoreholeDiameter")]
		[System.ComponentModel.ReadOnly(true)]
		public string BoreholeDiameter { get; private set; }
		[DisplayProperty("Cable Diameter", "[0,inf)", UnitType.CABLE_BOLT_DIAMETER, "CableDiameter")]
		[System.ComponentModel.ReadOnly(true)]
		public string CableDiameter { get; private set; }
		[DisplayProperty("Cable Modulus", "[0,inf)", UnitType.MODULUS_SUPPORT, "CableModulus")]
		[System.ComponentModel.ReadOnly(true)]
		public string CableModulus { get; private set; }
		[DisplayProperty("Cable Peak", "[0,inf)", UnitType.BOLTCAPACITY, "CablePeak")]
		[System.ComponentModel.ReadOnly(true)]
		public string CablePeak { get; private set; }

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="other"></param>
		public CableBoltPropertiesLibraryTemplate(CableBoltPropertiesLibraryTemplate other)
		{
            // Copies every property by assignment; all are strings, so the copy shares no mutable
            // state with the source.
            GUID = other.GUID;
            Manufacturer = other.Manufacturer;
            Type = other.Type;
            Designation = other.Designation;
            BoreholeDiameter = other.BoreholeDiameter;
            CableDiameter = other.CableDiameter;
            CableModulus = other.CableModulus;
			CablePeak = other.CablePeak;
            Reference = other.Reference;
            ReferenceHyperlink = other.ReferenceHyperlink;
        }

        /// <summary>
        /// The CSV values are taken as SI: cableUnits is an SI unit set passed as the source of
        /// every conversion, and units is the target.
        /// </summary>
        public CableBoltPropertiesLibraryTemplate(Units units, string guid, string manufacturer, string type, string designation, string boreholeDiameter,
            string cableDiameter, string modulus, string peak, string reference, string referenceHyperlink) : base(guid, manufacturer, reference)
        {
            Type = type;
            Designation = designation;

            Units cableUnits = new Units();
            cableUnits.Unit_System = Units.UnitSystem.SI;

			// Would throw a format exception without the check
			// Cannot not inlcuded empty value in csv
			if (cableDiameter != CommonTypesDefinitions.EMPTY_VALUE)
			{
				// Parsing uses the invariant culture, so "22.5" reads the same in every locale.
				// ToString uses the current culture, so the stored string may carry a decimal
				// comma.
				double convertedCableDiameter = Math.Round(Units.SpecialConversions(double.Parse(cableDiameter, CultureInfo.InvariantCulture),
				cableUnits, units, LORRAVIA.Unit.UnitType.CABLE_BOLT_DIAMETER), CommonTypesDefinitions.SIGFIGS);
				CableDiameter = convertedCableDiameter.ToString();
			}
			else
			{
				CableDiameter = cableDiameter;
			}

            if (modulus != CommonTypesDefinitions.EMPTY_VALUE)
            {
                // The modulus is multiplied by 1,000,000 before conversion, e.g. a CSV value of
                // 200 enters the conversion as 200,000,000; the other three values are converted
                // as read.
                double convertedCableModulus = Math.Round(Units.SpecialConversions(Convert.ToDouble(modulus, CultureInfo.InvariantCulture) * 1000000,
                cableUnits, units, LORRAVIA.Unit.UnitType.MODULUS_SUPPORT), CommonTypesDefinitions.SIGFIGS);
                CableModulus = convertedCableModulus.ToString();
            }
			else
			{
				CableModulus = modulus;
			}

			// An empty-value marker is stored unchanged instead of being parsed, which keeps blank
			// catalogue cells blank.
			if (peak != CommonTypesDefinitions.EMPTY_VALUE)
			{
				double convertedCablePeak = Math.Round(Units.SpecialConversions(double.Parse(peak, CultureInfo.InvariantCulture),
				cableUnits, units, LORRAVIA.Unit.UnitType.BOLTCAPACITY), CommonTypesDefinitions.SIGFIGS);
				CablePeak = convertedCablePeak.ToString();
			}	
			else
			{
				CablePeak = peak;
			}

			// Uses the same conversion type as the cable diameter, so both diameters end up in the
			// same unit.
			if (boreholeDiameter != CommonTypesDefinitions.EMPTY_VALUE)
			{
				double convertedBoreholeDiameter = Math.Round(Units.SpecialConversions(double.Parse(boreholeDiameter, CultureInfo.InvariantCulture),
				cableUnits, units, LORRAVIA.Unit.UnitType.CABLE_BOLT_DIAMETER), CommonTypesDefinitions.SIGFIGS);
				BoreholeDiameter = convertedBoreholeDiameter.ToString();
			}	
			else
			{
				BoreholeDiameter = boreholeDiameter;
			}

			// represents CableBoltComparisonReferenceHyperlink, just named for consistency with rester of columns in CSV
			ReferenceHyperlink = referenceHyperlink;
        }
		public static CableBoltPropertiesLibraryTemplate fromCsv(string line, Units units)
        {
            string[] values = line.Split(CommonTypesDefinitions.SEMICOLON_SPLIT);
			if (values.Length >= 28)
			{
				// Mapping: 0 GUID, 1 manufacturer, 2 type, 3 designation, 14 borehole diameter, 15
				// cable diameter, 19 modulus, 18 peak, 26 reference, 27 hyperlink; modulus and
				// peak are read from columns in reverse order.
				return new CableBoltPropertiesLibraryTemplate(units, values[0], values[1], values[2], values[3], values[14], values[15], values[19], values[18], values[26], values[27]);
			}

			return null;

		}
		/*******************************
		*   * LORRAVIAPropertyStore methods	*
		********************************/
		public override LORRAVIAPropertyTree buildTree(IStagedProject proj)
		{
			// The node names match the property names and the last DisplayProperty argument of
			// each property.
			LORRAVIAPropertyTree pTree = new LORRAVIAPropertyTree(this);
			pTree.AddNodeToRoot("BoreholeDiameter");
			pTree.AddNodeToRoot("CableDiameter");
			pTree.AddNodeToRoot("CableModulus");
			pTree.AddNodeToRoot("CablePeak");
			return pTree;
		}
	}
}
