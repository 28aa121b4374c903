/*
 * Wraps one delegate as a WPF ICommand so a binding can call a view-model method with its
 * CommandParameter; the command always reports itself as executable.
 */
using System;
using System.Windows.Input;

namespace ProLEED.ViewModel.Commands
{
    class CommandBase : ICommand
    {
        private Action<object> _execute; // enables the possibility to execute any method with any parameters

        public CommandBase(Action<object> execute)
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
            // Passes the parameter through unchanged; a null delegate given to the constructor
            // surfaces here as a NullReferenceException.
            _execute(parameter);
        }
    }
}
