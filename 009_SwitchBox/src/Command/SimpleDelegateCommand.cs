using System;

namespace SwitchBox.Command
{
    /// <summary>
    /// The switch box dialogs' command: runs the given action and carries the shortcut key
    /// (GestureKey, GestureModifier) shown for it. It is the shared WpfControls command.
    /// </summary>
    public class SimpleDelegateCommand : WpfControls.Commands.SimpleDelegateCommand
    {
        public SimpleDelegateCommand(Action<object> executeAction) : base(executeAction)
        {
        }
    }
}
