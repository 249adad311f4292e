/*
 * Hosts the user-defined manufacturer view model and passes tree selection, left and right clicks,
 * and Okay on to it.
 */
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using LORRAVIA.UserInterface;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public partial class UserDefinedManufacturerWindow : ModelessWindow
    {
        /// <summary>
        /// DataContext is read on each use, so this is null when the context is not this view model
        /// type, and every handler checks for that.
        /// </summary>
        private UserDefinedManufacturerViewModel viewModel => DataContext as UserDefinedManufacturerViewModel;

        public UserDefinedManufacturerWindow(UserDefinedManufacturerViewModel vm) : base()
        {
            DataContext = vm;

            this.InitializeComponent();

            // Runs only after InitializeComponent has built the controls from the XAML.
            vm.PostInitialized();
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {            
            viewModel?.TreeSelectionChanged(e);
        }

        private void TreeView_RightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks land on inner elements such as text, so the search climbs to the enclosing
            // item; clicks on empty tree space find none.
            TreeViewItem treeViewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);
       
            if(treeViewItem != null)
            {
                viewModel?.RightClickTree(treeViewItem);
            }
        }

        private void TreeView_LeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem treeViewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);

            if (treeViewItem != null)
            {
                viewModel?.LeftClickTree(treeViewItem);
            }
        }

        /// <summary>
        /// Returns the source itself if it is a TreeViewItem, or null after passing the root.
        /// </summary>
        static TreeViewItem VisualUpwardSearch(DependencyObject source)
        {
            while (source != null && !(source is TreeViewItem))
                source = VisualTreeHelper.GetParent(source);

            return source as TreeViewItem;
        }

        public override void okayButtonHandler(object sender, RoutedEventArgs args)
        {
            // The view model commits its edits and closes the window once they are saved.
            if (viewModel != null)
                viewModel.OnOkay(null);
            else
                base.okayButtonHandler(sender, args);
        }
    }
}
