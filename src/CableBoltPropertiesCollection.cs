/*
 * Loads the bundled cable bolt CSV into templates converted to the caller's units, then answers
 * lookups by GUID or by the manufacturer, type and designation triple. The lists form a cascade:
 * manufacturers filtered by the enabled set unless the application shows all common types, then
 * types for a manufacturer, then designations for both. InitializeLibrary must run before any
 * other member, because properties stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using LORRAVIA.Unit;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
	/// <summary>
	/// A collection of cable bolt properties libraries
	/// </summary>
	class CableBoltPropertiesCollection : IGenericManufacturerCollection
	{
		private List<CableBoltPropertiesLibraryTemplate> properties;

		public bool InitializeLibrary(Units units)
		{
			properties = new List<CableBoltPropertiesLibraryTemplate>();

			string exe_path = Assembly.GetExecutingAssembly().Location;
			string dir_path = System.IO.Path.GetDirectoryName(exe_path);
			string file_path = System.IO.Path.Combine(dir_path, "Data\\Cable Bolt Properties.csv");

			try
			{
				// Skips the header row and drops rows with fewer than 28 fields; only IOException
				// is caught, so a parse error thrown while building a template propagates.
				properties = System.IO.File.ReadAllLines(file_path)
					.Skip(1)
					.Select(v => CableBoltPropertiesLibraryTemplate.fromCsv(v, units))
					.Where(p => p != null).ToList();
			}
			catch (System.IO.IOException exception)
			{
				MessageBox.Show(exception.Message);
				return false;
			}

			return true;
		}

		#region GUID

		public string GetGUID(string manufacturer, string type, string designation)
		{
			// With no matching entry, falls back to the first manufacturer, type and designation
			// on offer and takes that row's GUID.
			string GUID = properties.Find(r => r.Manufacturer == manufacturer && r.Type == type && r.Designation == designation)?.GUID;

			if (string.IsNullOrEmpty(GUID))
			{
				manufacturer = GetManufacturerList().FirstOrDefault();
				type = GetTypeList(manufacturer).FirstOrDefault();
				designation = GetDesignationList(manufacturer, type).FirstOrDefault();

				// The fallback lookup runs only when each level produced a value; an empty
				// catalogue or no enabled manufacturer yields string.Empty.
				if(!(manufacturer is null || type is null || designation is null))
					GUID = properties.Find(r => r.Manufacturer == manufacturer && r.Type == type && r.Designation == designation)?.GUID;
			}

			if (GUID is not null)
				return GUID;

			return string.Empty;
		}

		/// <summary>
		/// Checks whether a GUID exists within the properties for the given manufacturer, type and designation
		/// </summary>
		public bool GetGUIDExists(string manufacturer, string type, string designation)
		{
			return !string.IsNullOrEmpty(
				properties.Find(r => r.Manufacturer == manufacturer && r.Type == type && r.Designation == designation)
				?.GUID);
		}

        /// <summary>
        /// True when any row has exactly this GUID; a null guid matches only rows whose GUID is
        /// null.
        /// </summary>
        public override bool CheckExists(string guid)
        {
            return properties.Where(p => p.GUID == guid).FirstOrDefault() is not null;
        }

        public CableBoltPropertiesLibraryTemplate GetTemplate(string guid)
        {
            return properties.Where(p => p.GUID == guid).FirstOrDefault();
        }

        #endregion

        #region Manufacturer

        /// <summary>
        /// Re-reads the enabled-manufacturer library on every call. A row is added once per
        /// matching enabled entry, so duplicates are possible until Distinct, which keeps
        /// first-appearance order from the file.
        /// </summary>
        public override List<string> GetManufacturerList()
		{
			List<string> manuList = new List<string>();
			EnabledManufacturersCollection.InitializeLibrary();
			EnabledManufacturersCollection enabled_manu_collection = new EnabledManufacturersCollection();
			List<string> allowedManufacturers = enabled_manu_collection.GetEnabledManufacturers();
			for (int i = 0; i < properties.Count; i++)
			{
				// The application setting is read per row; when true, every manufacturer in the
				// catalogue is listed unfiltered.
				if (!(Application.Current as LORRAVIAApp).ShowAllCommonTypes)
				{
					for (int j = 0; j < allowedManufacturers.Count; j++)
					{
						if (allowedManufacturers[j] == properties[i].Manufacturer)
						{
							manuList.Add(properties[i].Manufacturer);
						}
					}
				}
				else
				{
					manuList.Add(properties[i].Manufacturer);
				}

			}
			return manuList.Distinct().ToList();
		}

		public string GetManufacturer(string guid)
		{
			CableBoltPropertiesLibraryTemplate item = properties.Find(r => r.GUID == guid);
			return item?.Manufacturer;
		}

		#endregion

		#region Type

		/// <summary>
		/// Types come back in the order they first appear for that manufacturer; an unknown
		/// manufacturer gives an empty list.
		/// </summary>
		public List<string> GetTypeList(string manufacturer)
		{
			return properties.Where(p => p.Manufacturer == manufacturer).ToList().Select(prop => prop.Type).Distinct().ToList();
		}

		public string GetType(string guid)
		{
			CableBoltPropertiesLibraryTemplate item = properties.Find(r => r.GUID == guid);
			return item?.Type;
		}

		#endregion

		#region Designation

		public List<string> GetDesignationList(string manufacturer, string type)
		{
			return properties.Where(p => p.Manufacturer == manufacturer && p.Type == type).ToList().Select(prop => prop.Designation).Distinct().ToList();
		}

		#endregion

		#region Reference

		/// <summary>
		/// Both reference lookups return null when no row has the GUID.
		/// </summary>
		public override string GetReference(string guid)
		{
			CableBoltPropertiesLibraryTemplate item = properties.Find(r => r.GUID == guid);

			return item?.Reference;
		}

		public override string GetReferenceHyperlink(string guid)
		{
			CableBoltPropertiesLibraryTemplate item = properties.Find(r => r.GUID == guid);

			return item?.ReferenceHyperlink;
		}


		#endregion
	}
}
