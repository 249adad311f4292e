using System;
using System.Windows;

namespace LORRAVIA
{
    /// <summary>
    /// The program's application. Unless ShowAllCommonTypes is set, the libraries list only the
    /// manufacturers enabled in Data\Master.csv.
    /// </summary>
    public class LORRAVIAApp : Application
    {
        public bool ShowAllCommonTypes { get; set; }

        public LORRAVIAPropertyGenerator GetPropertyGenerator(IRFCProperty property, Units units, Action regenerate, LORRAVIAPropertySubDialogLauncher launcher,
            IStagedProject proj = null, eLORRAVIAPropertyTreeFilters filters = eLORRAVIAPropertyTreeFilters.AllAllowed)
        {
            return new LORRAVIAPropertyGenerator(property, units, regenerate, launcher, proj, filters);
        }
    }

    /// <summary>
    /// The program's application class, which manages its staged projects.
    /// </summary>
    public class StagedProjectManager : LORRAVIAApp
    {
    }
}
