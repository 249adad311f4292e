/*
 * Drives a dialog that adds a user-defined geosynthetic manufacturer library to the shared
 * collection. The library is either a new CSV with one row of defaults or a copy of a CSV the user
 * picks, stored in the common user-defined folder. The constructor picks a default name that the
 * collection's filepath-to-name map does not already hold. BrowseFiles, reached through
 * ClickBrowseFiles, vets the chosen file and records its name and path. Okay then runs the branch
 * picked by CreateNewLibrary and returns false on a name clash or failed import, true otherwise.
 */
using LORRAVIA.GenericViewModel;
using LORRAVIA.Unit;
using LORRAVIA.UserInterface;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using File = Alphaleonis.Win32.Filesystem.File;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
	public class AddUserDefinedManufacturerViewModel : DialogViewModelBase
	{
		public override string DefaultTitle { get => "Add User Defined Manufacturer Library"; }

		/// <summary>
		/// Folder that holds every library Okay creates or imports, each saved as
		/// "&lt;name&gt;.csv"; Okay creates the folder if it is missing.
		/// </summary>
		public static string USER_DEFINED_FILEPATH = @"C:\Users\Public\Documents\Dallatix\User-Defined Manufacturers\Slide3\Geosynthetics";
		public static string USER_DEFINED_IMPORT_ERROR = "No valid user defined geosynthetic manufacturers were read from the file. Please double check the format of your file and try again.";

		#region Properties

        /// <summary>
        /// Picks Okay's branch: true, the default, builds a fresh library named NewLibraryName;
        /// false imports the file chosen through BrowseFiles under ChosenLibraryName.
        /// </summary>
        public bool CreateNewLibrary
		{
			get { return _createNewLibrary; }
			set
			{
				if (_createNewLibrary != value)
				{
					_createNewLibrary = value;
					NotifyPropertyChanged(nameof(CreateNewLibrary));
				}
			}
		}

		public string NewLibraryName
		{
			get { return _newLibraryName; }
			set
			{
				if (_newLibraryName != value)
				{
					_newLibraryName = value;
					NotifyPropertyChanged(nameof(NewLibraryName));
				}
			}
		}

		/// <summary>
		/// Shows the chosen file's name without extension, or "No file chosen." until BrowseFiles
		/// succeeds; Okay uses it as the imported library's name.
		/// </summary>
		public string ChosenLibraryName
		{
			get { return _chosenLibraryName; }
			set
			{
				if (_chosenLibraryName != value)
				{
					_chosenLibraryName = value;
					NotifyPropertyChanged(nameof(ChosenLibraryName));
				}
			}
		}

		#endregion

		#region Bools for Radio Buttons

		private bool _createNewLibrary = true;

		#endregion

		#region Members For Chosen File

		private string _newLibraryName;
		private string _chosenLibraryName = "No file chosen.";
		/// <summary>
		/// Source path after browsing, and after a successful Okay the path of the library inside
		/// USER_DEFINED_FILEPATH. If nothing was browsed it stays empty, so the copy in Okay throws
		/// and is reported as "Could not open the file."
		/// </summary>
		public string selected_file_path = string.Empty;

		#endregion

		#region Constructor(s)

		private RelayCommand _browseFiles;
		private UserDefinedGeosyntheticPropertiesCollection _propertiesCollection;
		private Units _units;

		/// <summary>
		/// Creates the command on first access and reuses it afterwards; it can always execute.
		/// </summary>
		public RelayCommand ClickBrowseFiles
		{
			get
			{
				if (_browseFiles is null)
				{
					_browseFiles = new RelayCommand(
						param => BrowseFiles(),
						param => true
					);
				}
				return _browseFiles;
			}
		}

		public AddUserDefinedManufacturerViewModel(Units units, UserDefinedGeosyntheticPropertiesCollection props)
		{
			_propertiesCollection = props;

			_units = units;

			// get a new default library name that does not conflict with existing libraries
			string baseName = "User Defined Manufacturer Library";
			bool fileChosen = false;
			int i = 2;
			// Tries the unnumbered name first, then numbers from 2: if "User Defined Manufacturer
			// Library" and "... 2" are both taken, the loop moves to "... 3" (i is then 4) and
			// stops there. The map is fetched again on every pass.
			while (!fileChosen)
			{
				fileChosen = !props.GetFilepathToNameDict().ContainsValue(baseName);
				if (!fileChosen)
				{
					baseName = $"User Defined Manufacturer Library {i}";
					i++;
				}
			}

			_newLibraryName = baseName;
		}
		#endregion

		#region File Operations For Importing Libraries

		private void BrowseFiles()
		{
			// create a file dialog window
			Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
			dialog.Multiselect = false;
			dialog.Filter = "Comma Delimited Text Files|*.csv|All Files (*.*)|*.*";

			// don't try and read any files if the user doesn't select a file
			bool? result = dialog.ShowDialog();
			// Null and false both mean the dialog was cancelled, so nothing is recorded.
			if (result == null || result == false)
			{
				return;
			}

			string filename = Path.GetFileNameWithoutExtension(dialog.FileName);

			// Checks the raw file name; Okay checks again after turning underscores into spaces,
			// so "My_Lib" passes here but is rejected there if "My Lib" already exists.
			if (_propertiesCollection.GetFilepathToNameDict().ContainsValue(filename))
			{
				MessageBox.Show("Cannot have multiple files with the same name.");
				return;
			}
			
			// don't try and read files that can't be read
			try
			{
				// Opening and closing the file at once tests that it can be read; only IOException
				// and UnauthorizedAccessException are caught, so other exceptions reach the
				// caller.
				System.IO.File.OpenRead(dialog.FileName).Close();
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				MessageBox.Show("Could not open file.");
				return;
			}

			// Runs only after every check passes, so a rejected choice leaves the previous name
			// and path in place.
			ChosenLibraryName = filename;
			selected_file_path = dialog.FileName;
		}

		public bool Okay()
		{
			Directory.CreateDirectory(USER_DEFINED_FILEPATH);
			if (CreateNewLibrary)
			{
				// Underscores become spaces before the clash check and the file name, e.g.
				// "My_Lib" is saved as "My Lib.csv".
				NewLibraryName = NewLibraryName.Replace('_', ' ');
				if (_propertiesCollection.GetFilepathToNameDict().ContainsValue(NewLibraryName))
				{
					MessageBox.Show("Cannot have multiple files with the same name.");
					return false;
				}

                string new_filepath = $@"{USER_DEFINED_FILEPATH}\{NewLibraryName}.csv";

                // create the new file
                File.Create(new_filepath).Close();

                // The new library starts as one row of default values tied to the new file's path,
                // added to the shared collection.
                UserDefinedGeosyntheticPropertiesTemplate newLine = new UserDefinedGeosyntheticPropertiesTemplate(
                    $@"{USER_DEFINED_FILEPATH}\{NewLibraryName}.csv", "Manufacturer 1", "Set 1", "Type 1", 40, 1.1, 1.1, 1.1, 1.1);

				// add the new line with the defaults
                _propertiesCollection.AddGeotextile(newLine);

				selected_file_path = new_filepath;
            }
			else
			{
				// The same underscore rule applies to imports; the copy is stored under the
				// cleaned name, not the source file's name.
				ChosenLibraryName = ChosenLibraryName.Replace('_', ' ');
				if (_propertiesCollection.GetFilepathToNameDict().ContainsValue(ChosenLibraryName))
				{
					MessageBox.Show("Cannot have multiple files with the same name.");
					return false;
				}

				string new_filepath = $@"{USER_DEFINED_FILEPATH}\{ChosenLibraryName}.csv";

				try
				{
                    // Overwrite is true, so any existing file at the target path is replaced.
                    System.IO.File.Copy(selected_file_path, new_filepath, true);
				}
				catch (Exception)
				{
					MessageBox.Show("Could not open the file.");
					return false;
				}
				// If AddList leaves the row count unchanged, no valid rows were read; the entries
				// for that path are then removed from the collection and the import is refused.
				int numGeotextilesCurr = _propertiesCollection.GetNumGeotextiles();
				_propertiesCollection.AddList(_units, new_filepath);

				if (numGeotextilesCurr == _propertiesCollection.GetNumGeotextiles())
				{
					MessageBox.Show(USER_DEFINED_IMPORT_ERROR);
					_propertiesCollection.RemoveAtFilepath(new_filepath);
					return false;
				}

				selected_file_path = new_filepath;
            }
			return true;
		}

		#endregion
	}
}
