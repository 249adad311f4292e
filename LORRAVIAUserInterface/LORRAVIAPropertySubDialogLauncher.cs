using System.Reflection;
using System.Windows;

namespace LORRAVIA
{
    /// <summary>
    /// Opens the sub-dialog of a property grid row and writes its result back.
    /// </summary>
    public abstract class LORRAVIAPropertySubDialogLauncher
    {
        protected Units LorraviaUnits { get; }
        protected Window ParentWindow { get; }
        protected IStagedProject StagedProject { get; }

        protected LORRAVIAPropertySubDialogLauncher(Units units, Window parent, IStagedProject project)
        {
            LorraviaUnits = units;
            ParentWindow = parent;
            StagedProject = project;
        }

        public abstract void LaunchSubDialog(PropertyInfo targetProperty, object subTreeRoot, Point? targetPoint = null);
    }
}
