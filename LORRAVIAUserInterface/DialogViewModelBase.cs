using System;

namespace LORRAVIA.GenericViewModel
{
    /// <summary>
    /// View model of a dialog. Close and OnOkay ask the hosting window to close, with the result
    /// false or true.
    /// </summary>
    public abstract class DialogViewModelBase : ViewModelBase
    {
        public abstract string DefaultTitle { get; }

        /// <summary>
        /// Raised with the dialog's result when the view model asks its window to close.
        /// </summary>
        public event Action<bool> CloseRequested;

        protected void Close()
        {
            CloseRequested?.Invoke(false);
        }

        public virtual void OnOkay(object parameter)
        {
            CloseRequested?.Invoke(true);
        }
    }
}
