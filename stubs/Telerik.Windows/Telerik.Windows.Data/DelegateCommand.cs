// Stand-in for Telerik's WPF controls: Telerik's DelegateCommand, an ICommand around an
// Action<object> and an optional Predicate<object>; a plain class, so the view models load under Mono.
using System;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Runs the given action with the command parameter; without a predicate it can always run.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public DelegateCommand(Action<object> execute) : this(execute, null)
        {
        }

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }

        public void InvalidateCanExecute()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
