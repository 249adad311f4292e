// Stand-in for the DevExpress MVVM package (DevExpress.Mvvm), which no package registry here
// serves. It holds only what this module calls: DelegateCommand(Action), an ICommand that runs
// the action.
using System;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;

        public DelegateCommand(Action execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }
}
