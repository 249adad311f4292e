/*
 * Opens a single manufacturer library dialog from the command line. Main checks the first argument
 * against the known library names, reads an optional unit system, and treats the remaining
 * arguments as user-defined geosynthetic library files. It builds a new Project in that unit
 * system, gets the library's view model from CreateViewModel, and runs a SwellexCableStrandWindow
 * with it, returning the application's exit code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using LORRAVIA.UserInterface;

namespace LORRAVIA.Manufacturer.SupportLibraries.Start
{
    /// <summary>
    /// Opens one manufacturer library dialog of the module as the program does, on a new project:
    /// ManufacturerLibraries LIBRARY [SI|METRIC|MIXED|USCS] [user-defined geosynthetic library CSV ...]
    /// </summary>
    public class App : StagedProjectManager
    {
        private static readonly string[] Libraries =
        {
            "cable", "end-anchored", "tieback-end-anchored", "grouted-tieback", "fully-bonded-dowel",
            "soil-nail", "tieback-nuts-plates", "swellex-split", "geosynthetic"
        };

        [STAThread]
        public static int Main(string[] args)
        {
            // A missing or unknown library name shows the usage and exits with 2; names are
            // matched case-sensitively.
            if (args.Length == 0 || !Libraries.Contains(args[0]))
            {
                MessageBox.Show("usage: ManufacturerLibraries LIBRARY [SI|METRIC|MIXED|USCS] [user-defined geosynthetic library CSV ...]\n\nLIBRARY: " + string.Join(", ", Libraries));
                return 2;
            }

            List<string> rest = args.Skip(1).ToList();
            Units.UnitSystem system = Units.UnitSystem.SI;
            // Parsing ignores case and accepts aliases, so "english" gives USCS. On failure system
            // is reset to SI and the argument stays in rest as a library file.
            if (rest.Any() && Enum.TryParse(rest[0], true, out system))
            {
                rest.RemoveAt(0);
            }
            // Without a library of its own, the geosynthetic dialog gets the one shipped beside the
            // program, so that the user-defined editor has a library to open.
            if (!rest.Any())
            {
                rest.Add(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "User Defined Geosynthetics.csv"));
            }

            App app = new App();
            // View models receive these units both through the project and, for some, directly.
            Project project = new Project { Units = new Units { Unit_System = system } };
            GeneralManufacturerLibraryViewModel viewModel = CreateViewModel(args[0], project, rest);
            return app.Run(new SwellexCableStrandWindow(args[0], viewModel));
        }

        private static GeneralManufacturerLibraryViewModel CreateViewModel(string library, Project project, List<string> userDefinedLibraries)
        {
            // Main has already checked the name, so the default branch only receives
            // "geosynthetic", the one view model given the user-defined files.
            switch (library)
            {
                case "cable":
                    return new CableManufacturerLibraryViewModel(project, string.Empty);
                case "end-anchored":
                    return new EndAnchoredManufacturerLibraryViewModel(project, project.Units, string.Empty);
                case "tieback-end-anchored":
                    // Three library names share this view model and differ only in its two boolean
                    // arguments.
                    return new EndAnchoredTiebackManufacturerLibraryViewModel(project, true, false, string.Empty);
                case "grouted-tieback":
                    return new EndAnchoredTiebackManufacturerLibraryViewModel(project, false, true, string.Empty);
                case "fully-bonded-dowel":
                    return new EndAnchoredTiebackManufacturerLibraryViewModel(project, false, false, string.Empty);
                case "soil-nail":
                    // Soil nails and tieback nuts and plates share one view model, told apart by
                    // its boolean.
                    return new GroutedTiebackSoilNailManufacturerLibraryViewModel(project, true, string.Empty, string.Empty, string.Empty);
                case "tieback-nuts-plates":
                    return new GroutedTiebackSoilNailManufacturerLibraryViewModel(project, false, string.Empty, string.Empty, string.Empty);
                case "swellex-split":
                    return new SwellexSplitManufacturerLibraryViewModel(project, string.Empty);
                default:
                    return new GeosyntheticManufacturerLibraryViewModel(project, project.Units, string.Empty, 4, userDefinedLibraries);
            }
        }
    }
}
