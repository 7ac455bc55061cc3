/*
 * Changes Telerik grid keyboard handling so Return moves to the next cell and begins editing it.
 * Every other key keeps the base provider's commands.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Mobiles.Providers {
    public class CardListKeyboardCommandProvider : DefaultKeyboardCommandProvider {
        private GridViewDataControl parentGrid;

        public CardListKeyboardCommandProvider(GridViewDataControl grid) : base(grid) {
            this.parentGrid = grid;
        }

        public override IEnumerable<ICommand> ProvideCommandsForKey(Key key) {
            var _ret = base.ProvideCommandsForKey(key).ToList();

            if (key == Key.Return) {
                // The default Return commands are dropped so that only these two remain, listed in
                // this order: move first, then edit at the new position.
                _ret.Clear();
                _ret.Add(RadGridViewCommands.MoveNext);
                _ret.Add(RadGridViewCommands.BeginEdit);
            }

            return _ret;
        }
    }
}
