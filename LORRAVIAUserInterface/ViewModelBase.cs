/*
 * Base for view models: derived classes call NotifyPropertyChanged with a property's name so that
 * bindings re-read it.
 */
using System.ComponentModel;

namespace LORRAVIA.GenericViewModel
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
