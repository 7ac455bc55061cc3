/*
 * Lets a bindable boolean move keyboard focus to the associated control: when HasFocus changes,
 * the change callback calls SetFocus, which focuses the control only if the new value is true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace RoleSystem
{
    public class BindableFocusBehavior : Behavior<Control>
    {
        public static readonly DependencyProperty HasFocusProperty = DependencyProperty.Register("HasFocus", typeof(bool), typeof(BindableFocusBehavior), new PropertyMetadata(false, HasFocusUpdated));

        public bool HasFocus
        {
            get
            {
                return (bool)GetValue(HasFocusProperty);
            }
            set
            {
                SetValue(HasFocusProperty, value);
            }
        }

        private static void HasFocusUpdated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((BindableFocusBehavior) d).SetFocus();
        }
        private void SetFocus()
        {
            // A change to false does nothing, so focus is not taken away, and setting true when it
            // is already true raises no change.
            if (HasFocus)
            {
                AssociatedObject.Focus();
            }
        }
    }
}
