// Stand-in for Telerik's WPF controls: the grid's commands and the keyboard command provider that
// maps keys to them.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public static class RadGridViewCommands
    {
        public static ICommand BeginEdit { get; } = Create("BeginEdit");

        public static ICommand CommitEdit { get; } = Create("CommitEdit");

        public static ICommand CancelRowEdit { get; } = Create("CancelRowEdit");

        public static ICommand SelectCurrentUnit { get; } = Create("SelectCurrentUnit");

        public static ICommand MoveDown { get; } = Create("MoveDown");

        public static ICommand MoveUp { get; } = Create("MoveUp");

        public static ICommand MoveLeft { get; } = Create("MoveLeft");

        public static ICommand MoveRight { get; } = Create("MoveRight");

        public static ICommand MoveNext { get; } = Create("MoveNext");

        public static ICommand SearchByText { get; } = Create("SearchByText");

        public static ICommand TogglePinnedRowState { get; } = Create("TogglePinnedRowState");

        private static RoutedUICommand Create(string name)
        {
            return new RoutedUICommand(name, name, typeof(RadGridViewCommands));
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public interface IKeyboardCommandProvider
    {
        IEnumerable<ICommand> ProvideCommandsForKey(Key key);
    }

    /// <summary>
    /// The grid's default key handling: Enter commits and moves down, Tab moves to the next cell,
    /// F2 begins editing, Escape cancels, arrows move.
    /// </summary>
    public class DefaultKeyboardCommandProvider : IKeyboardCommandProvider
    {
        public DefaultKeyboardCommandProvider(GridViewDataControl grid)
        {
            Grid = grid;
        }

        protected GridViewDataControl Grid { get; }

        public virtual IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            // Maps only these eight keys to fixed lists, whatever the state of Grid; Telerik's
            // provider also handles keys such as Home, End, Page Up, Page Down and Delete, and its
            // Escape cancels the cell edit before the row edit.
            switch (key)
            {
                case Key.Enter:
                    return new[] { RadGridViewCommands.CommitEdit, RadGridViewCommands.MoveDown };
                case Key.Tab:
                    return new[] { RadGridViewCommands.CommitEdit, RadGridViewCommands.MoveNext };
                case Key.F2:
                    return new[] { RadGridViewCommands.BeginEdit };
                case Key.Escape:
                    return new[] { RadGridViewCommands.CancelRowEdit };
                case Key.Down:
                    return new[] { RadGridViewCommands.MoveDown };
                case Key.Up:
                    return new[] { RadGridViewCommands.MoveUp };
                case Key.Left:
                    return new[] { RadGridViewCommands.MoveLeft };
                case Key.Right:
                    return new[] { RadGridViewCommands.MoveRight };
                default:
                    return Enumerable.Empty<ICommand>();
            }
        }
    }
}
