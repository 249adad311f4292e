/*
 * Keeps the bundled nut catalogue in a static list shared by every instance and filled by
 * InitializeLibrary. Instance methods serve cascading lists of manufacturers, types and
 * designations, plus lookups of dimensions by designation. InitializeLibrary must run first, since
 * properties is null before it. Values are returned as read from the file, without unit
 * conversion.
 */
using LORRAVIA.Unit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
	public class NutPropertiesCollection
	{
		public static List<NutPropertiesLibraryTemplate> properties;

		public static bool InitializeLibrary()
		{
			properties = new List<NutPropertiesLibraryTemplate>();

			string exe_path = Assembly.GetExecutingAssembly().Location;
			string dir_path = System.IO.Path.GetDirectoryName(exe_path);
			string file_path = System.IO.Path.Combine(dir_path, "Data\\Nut Properties.csv");

			try
			{
				// The first line is a header row. Lines with fewer than 12 fields are left out.
				properties = System.IO.File.ReadAllLines(file_path)
					.Skip(1)
					.Select(v => NutPropertiesLibraryTemplate.fromCsv(v))
					.Where(p => p != null).ToList();
			}
			catch (System.IO.IOException exception)
			{
				MessageBox.Show(exception.Message);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Linear scan returning the first row that matches all three keys, or null.
		/// </summary>
		public NutPropertiesLibraryTemplate GetItem(string manufacturer, string type, string designation)
		{
			for (int i = 0; i < properties.Count; i++)
			{
				if (
					properties[i].Manufacturer == manufacturer &&
					properties[i].Type == type &&
					properties[i].Designation == designation
				)
				{
					return properties[i];
				}
			}

			return null;
		}

		public List<string> GetManufacturer()
		{
			List<string> manuList = new List<string>();
			for (int i = 0; i < properties.Count; i++)
			{
				manuList.Add(properties[i].Manufacturer);
			}
			// The last collected manufacturer, that of the file's closing note row, is dropped
			// before duplicates are removed; an empty catalogue gives an empty list.
			if (manuList.Count > 0)
				manuList.RemoveAt(manuList.Count - 1);
			return manuList.Distinct().ToList();
		}

		/// <summary>
		/// Types are listed in first-appearance order; an unknown manufacturer gives an empty list.
		/// </summary>
		public List<string> GetType(string manufacturer)
		{
			List<string> typeList = new List<string>();
			for (int i = 0; i < properties.Count; i++)
			{
				if (properties[i].Manufacturer == manufacturer)
				{
					typeList.Add(properties[i].Type);
				}
			}
			return typeList.Distinct().ToList();
		}

		public List<string> GetDesignation(string manufacturer, string type)
		{
			List<string> desList = new List<string>();
			for (int i = 0; i < properties.Count; i++)
			{
				if (properties[i].Manufacturer == manufacturer && properties[i].Type == type)
				{
					desList.Add(properties[i].Designation);
				}
			}
			return desList.Distinct().ToList();
		}

		/// <summary>
		/// The dimension getters match on designation alone, so when two manufacturers share a
		/// designation the earlier row wins; each returns null when none matches.
		/// </summary>
		public string getDiameter(string designation)
		{
			NutPropertiesLibraryTemplate item = properties.Find(r => r.Designation == designation);
			return item?.Diameter;
		}

		public string getWidthAcrossFlats(string designation)
		{
			NutPropertiesLibraryTemplate item = properties.Find(r => r.Designation == designation);
			return item?.WidthAcrossFlats;
		}

		public string getWidthAcrossCorners(string designation)
		{
			NutPropertiesLibraryTemplate item = properties.Find(r => r.Designation == designation);
			return item?.WidthAcrossCorners;
		}

		public string getThickness(string designation)
		{
			NutPropertiesLibraryTemplate item = properties.Find(r => r.Designation == designation);
			return item?.Thickness;
		}

		public string getCapacity(string designation)
		{
			NutPropertiesLibraryTemplate item = properties.Find(r => r.Designation == designation);
			return item?.Capacity;
		} 
	}
}
