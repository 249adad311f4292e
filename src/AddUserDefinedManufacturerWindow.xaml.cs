using System.Windows;
using LORRAVIA.UserInterface;

namespace LORRAVIA.Manufacturer.SupportLibraries
{
    /// <summary>
    /// Asks whether a new user-defined library is created or one is imported from a CSV file.
    /// </summary>
    public partial class AddUserDefinedManufacturerWindow : ModelessWindow
    {
        private AddUserDefinedManufacturerViewModel viewModel => DataContext as AddUserDefinedManufacturerViewModel;

        public AddUserDefinedManufacturerWindow(AddUserDefinedManufacturerViewModel vm) : base()
        {
            DataContext = vm;
            this.InitializeComponent();
        }

        /// <summary>
        /// The window stays open when the view model refuses the name or the file.
        /// </summary>
        public override void okayButtonHandler(object sender, RoutedEventArgs args)
        {
            if (viewModel.Okay())
            {
                base.okayButtonHandler(sender, args);
            }
        }
    }
}
