/*
 * Builds the property grid's rows for one IRFCProperty. GenerateDataGrid asks the property for its
 * tree, then AddRows walks each root node depth first, making one DataGridDisplayProperty per
 * node. Each row gets the tree's owner, the node's depth as its level and the resolved units. The
 * regenerate action and launcher given at construction pass unchanged into every row, so a
 * resetting write or a sub-dialog reaches back to whoever made the generator.
 */
using System;
using System.Collections.ObjectModel;

namespace LORRAVIA
{
    /// <summary>
    /// Makes the rows of the property grid for one object from the tree it builds.
    /// </summary>
    public class LORRAVIAPropertyGenerator
    {
        private readonly Units _units;
        private readonly Action _regenerate;
        private readonly LORRAVIAPropertySubDialogLauncher _launcher;
        private readonly IStagedProject _proj;
        private readonly eLORRAVIAPropertyTreeFilters _filters;

        public IRFCProperty Property { get; }

        public LORRAVIAPropertyGenerator(IRFCProperty property, Units units, Action regenerate, LORRAVIAPropertySubDialogLauncher launcher,
            IStagedProject proj, eLORRAVIAPropertyTreeFilters filters)
        {
            Property = property;
            _units = units;
            _regenerate = regenerate;
            _launcher = launcher;
            _proj = proj;
            _filters = filters;
        }

        /// <summary>
        /// One row per node of the property's tree, in order, each heading followed by its
        /// children. Units are the generator's, else the project's.
        /// </summary>
        public ObservableCollection<DataGridDisplayProperty> GenerateDataGrid(IStagedProject proj = null)
        {
            ObservableCollection<DataGridDisplayProperty> rows = new ObservableCollection<DataGridDisplayProperty>();
            // A project passed to this call wins over the one given at construction.
            IStagedProject project = proj ?? _proj;
            // A null Property, or a null tree from buildTree, yields an empty collection rather
            // than an exception.
            LORRAVIAPropertyTree tree = Property?.buildTree(project);
            if (tree == null)
            {
                return rows;
            }
            // Units given at construction take precedence over the project's; with neither, units
            // stays null and rows show no unit label.
            Units units = _units ?? project?.GetUnits();
            foreach (LORRAVIAPropertyTree.Node node in tree.RootNodes)
            {
                AddRows(rows, tree.Owner, node, 0, units);
            }
            return rows;
        }

        private void AddRows(ObservableCollection<DataGridDisplayProperty> rows, object owner, LORRAVIAPropertyTree.Node node, int level, Units units)
        {
            // A node is skipped, together with all its children, when its filter holds any flag
            // the generator's filters lack: a NONE node always passes, and an AllAllowed generator
            // passes every node.
            if ((node.Filter & ~_filters) != 0)
            {
                return;
            }
            rows.Add(new DataGridDisplayProperty(owner, node.Name, level, units, _regenerate, _launcher));
            foreach (LORRAVIAPropertyTree.Node child in node.Children)
            {
                AddRows(rows, owner, child, level + 1, units);
            }
        }
    }
}
