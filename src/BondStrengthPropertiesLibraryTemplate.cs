/*
 * Holds one row of the bond stress catalogue as strings. fromCsv splits a line on the semicolon
 * separator, keeps the first, second and fourth fields as material, type and stress, and returns
 * null for rows with fewer than four fields.
 */
using System;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
	/// <summary>
	/// Acts as template for reading "Bond Stress.csv"
	/// </summary>
	public class BondStrengthPropertiesLibraryTemplate
	{
		public string Material { get; set; }
		public string Type { get; set; }
		public string Stress { get; set; }

		public BondStrengthPropertiesLibraryTemplate(string material, string type, string stress)
		{
			Material = material;
			Type = type;
			Stress = stress;
		}

		public static BondStrengthPropertiesLibraryTemplate fromCsv(string line)
		{
			string[] values = line.Split(CommonTypesDefinitions.SEMICOLON_SPLIT);
			if (values.Length >= 4)
			{
				return new BondStrengthPropertiesLibraryTemplate(values[0], values[1], values[3]);
			}

			return null;
		}
	}
}
