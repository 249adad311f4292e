using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

using LORRAVIA.UserInterface;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    public partial class SwellexCableStrandWindow : ModelessWindow
    {
        public SwellexCableStrandWindow(string support, GeneralManufacturerLibraryViewModel viewModel) : base()
        {
            DataContext = viewModel;
            // The view model is set up before InitializeComponent so bindings created by the XAML
            // see initialized data.
            viewModel.Initialize();
            this.InitializeComponent();
            this.Title = "Manufacturer Library - " + support;
        }


        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // The link is opened in the system's default handler for the URI, outside this window.
            // A link that is no absolute URI, such as the "-" of user-defined products, does
            // nothing.
            if (e.Uri.IsAbsoluteUri)
            {
                ProcessStartInfo sInfo = new ProcessStartInfo(e.Uri.AbsoluteUri);
                Process.Start(sInfo);
            }
            // Marking the event handled stops WPF from also trying to navigate the hyperlink
            // itself.
            e.Handled = true;
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            (DataContext as GeneralManufacturerLibraryViewModel).selectedTreeItem = e.NewValue as ManufacturerTreeItem;
        }

        private void WindowInitialized(object sender, RoutedEventArgs e)
        {   
            (DataContext as GeneralManufacturerLibraryViewModel).initialized = true;
        }
    }
}
