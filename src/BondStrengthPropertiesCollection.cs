using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
	/// <summary>
	/// A collection of bond strength properties libraries
	/// </summary>
	class BondStrengthPropertiesCollection
	{
		public static List<BondStrengthPropertiesLibraryTemplate> properties;

		/// <summary>
		/// Reads the bundled "Bond Stress.csv", skipping its header row; rows with fewer than 4
		/// fields are left out.
		/// </summary>
		public static bool InitializeLibrary()
		{
			properties = new List<BondStrengthPropertiesLibraryTemplate>();

			string exe_path = Assembly.GetExecutingAssembly().Location;
			string dir_path = System.IO.Path.GetDirectoryName(exe_path);

			string file_path = System.IO.Path.Combine(dir_path, "Data\\Bond Stress.csv");

			try
			{
				properties = System.IO.File.ReadAllLines(file_path)
					.Skip(1)
					.Select(v => BondStrengthPropertiesLibraryTemplate.fromCsv(v))
					.Where(p => p != null).ToList();
			}
			catch (System.IO.IOException exception)
			{
				MessageBox.Show(exception.Message);
				return false;
			}

			return true;
		}

		#region Bond Strength Properties

		/// <summary>
		/// Returns the first row matching both material and type, or null.
		/// </summary>
		public BondStrengthPropertiesLibraryTemplate GetItem(string material, string type)
		{
			for (int i = 0; i < properties.Count; i++)
			{
				if (
					properties[i].Material == material &&
					properties[i].Type == type
				)
				{
					return properties[i];
				}
			}

			return null;
		}

		#endregion

		#region Bond Strength Properties Material List

		public List<string> GetMaterial()
		{
			List<string> materialList = new List<string>();
			for (int i = 0; i < properties.Count; i++)
			{
				materialList.Add(properties[i].Material);
			}

			// After removing duplicates the last material, that of the file's closing source row,
			// is dropped, but only when at least two remain, so a single material is always kept.
			materialList = materialList.Distinct().ToList();
			if (materialList.Count >= 2)
			{
				materialList.RemoveAt(materialList.Count - 1);
			}
			return materialList;
		}

		#endregion

		#region Get Stress

		public string GetStress(string material, string type)
		{
			BondStrengthPropertiesLibraryTemplate item =
				properties.Find(r => r.Material == material && r.Type == type);
			return item?.Stress;
		}

		#endregion

		#region Bond Strength Properties Type List

		public List<string> GetType(string material)
		{
			List<string> typeList = new List<string>();
			for (int i = 0; i < properties.Count; i++)
			{
				if (properties[i].Material == material)
				{
					typeList.Add(properties[i].Type);
				}
			}
			return typeList.Distinct().ToList();
		}
		#endregion
	}
}
