using System.ComponentModel;
using System.Windows;
using LORRAVIA.GenericViewModel;

namespace LORRAVIA.UserInterface
{
    /// <summary>
    /// A dialog window of the program. ModelessResult tells whether it was closed with OK. Its
    /// title defaults to its view model's DefaultTitle, and it closes when that view model asks.
    /// </summary>
    public class ModelessWindow : Window, INotifyPropertyChanged
    {
        private bool _closing;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool ModelessResult { get; private set; }

        public ModelessWindow()
        {
            DataContextChanged += ModelessWindow_DataContextChanged;
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void okayButtonHandler(object sender, RoutedEventArgs args)
        {
            CloseWithResult(true);
        }

        public void cancelButtonHandler(object sender, RoutedEventArgs args)
        {
            CloseWithResult(false);
        }

        /// <summary>
        /// A close asked while the window is already closing is ignored.
        /// </summary>
        private void CloseWithResult(bool result)
        {
            if (_closing)
            {
                return;
            }
            ModelessResult = result;
            Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            _closing = !e.Cancel;
        }

        private void ModelessWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            DialogViewModelBase oldViewModel = e.OldValue as DialogViewModelBase;
            if (oldViewModel != null)
            {
                oldViewModel.CloseRequested -= CloseWithResult;
            }
            DialogViewModelBase viewModel = e.NewValue as DialogViewModelBase;
            if (viewModel != null)
            {
                viewModel.CloseRequested += CloseWithResult;
                if (string.IsNullOrEmpty(Title))
                {
                    Title = viewModel.DefaultTitle;
                }
            }
        }
    }
}
