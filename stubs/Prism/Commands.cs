// Stand-in for Prism's DelegateCommand (Prism.Core).
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// A command that can always run and runs the given action.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        readonly Action executeMethod;

        public DelegateCommand(Action executeMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            executeMethod();
        }
    }
}
