/*
 * Grid column whose cells are RadButtons: textFunction turns each row's data item into the button
 * content, and clickAction receives the button's DataContext when it is clicked. The parameterless
 * constructor leaves an empty caption and no click action.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace WpfControls.Controls
{
    /// <summary>
    /// Telerik GridView column with a clickable button.
    /// </summary>
    public class ButtonColumn : GridViewDataColumn
    {
        private Action<object> clickAction = null;
        private Func<object, object> textFunction = o => "";

        public ButtonColumn() { }

        public ButtonColumn(Func<object, object> textFunction, Action<object> clickAction)
        {
            this.textFunction = textFunction;
            this.clickAction = clickAction;
        }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var button = new RadButton();
            button.Content = textFunction(dataItem);
            button.CommandParameter = dataItem;

            // Every cell button shares this one handler, which finds the row through the sender
            // instead of keeping per-cell state.
            button.Click += new RoutedEventHandler(this.Button_Click);
            button.MinHeight = 20;

            return button;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // With no clickAction the click is ignored.
            if (clickAction != null)
            {
                var button = sender as RadButton;
                if (button != null)
                {
                    clickAction(button.DataContext);
                }
            }
        }
    }
}
