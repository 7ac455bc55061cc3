using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;

namespace WpfControls.CommandProviders
{
    /// <summary>
    /// Custom keyboard command provider that prevents default F5 behavior.
    /// </summary>
    public class CustomKeyboardCommandProvider : DefaultKeyboardCommandProvider
    {
        private GridViewDataControl parentGrid;

        public CustomKeyboardCommandProvider(GridViewDataControl grid) : base(grid)
        {
            parentGrid = grid;
        }

        /// <summary>
        /// Every command the grid binds to F5 is dropped, so the grid runs nothing on F5. Other
        /// keys keep the default commands.
        /// </summary>
        public override IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            var commands = base.ProvideCommandsForKey(key).ToList();

            // Clear operations bound to F5 key
            if (key == Key.F5)
            {
                commands.Clear();
            }

            return commands;
        }
    }
}
