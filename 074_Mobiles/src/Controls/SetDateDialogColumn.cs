/*
 * Grid column that never enters edit mode. An edit attempt asks a Yes/No question built from the
 * row, and on Yes runs the row action.
 */
using System;
using Telerik.Windows.Controls.GridView;
using System.Windows;

namespace Mobiles.Controls
{
    public class SetDateDialogColumn<T> : Telerik.Windows.Controls.GridViewDataColumn
    {
        private Func<T, string> _message;
        private Func<T, string> _titel;
        private Action<T> _action;

        public SetDateDialogColumn(Func<T, string> message, Func<T, string> titel, Action<T> action) : base()
        {
            _message = message;
            _titel = titel;
            _action = action;
        }
        public override bool CanEdit(object item)
        {
            T data = (T)item;
            if (data != null)
            {
                var asker = MessageBox.Show(_message(data), _titel(data), MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (asker == MessageBoxResult.Yes)
                {
                    _action(data);
                }
            }
            // The result is false even after Yes, so the grid opens no editor and the action is
            // the only effect of editing.
            return false;
        }
    }
}
