using System;
using System.Windows.Input;

namespace WpfControls.Commands
{
    /// <summary>
    /// A command that runs the given action with the command parameter. It can always execute.
    /// GestureKey and GestureModifier name the keyboard shortcut the dialog shows for it
    /// (Escape for Cancel, Ctrl+S for Ok).
    /// </summary>
    public class SimpleDelegateCommand : ICommand
    {
        private readonly Action<object> executeAction;

        public SimpleDelegateCommand(Action<object> executeAction)
        {
            this.executeAction = executeAction;
        }

        public Key GestureKey { get; set; }

        public ModifierKeys GestureModifier { get; set; }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            executeAction?.Invoke(parameter);
        }
    }
}
