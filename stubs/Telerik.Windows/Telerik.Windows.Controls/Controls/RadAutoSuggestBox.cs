// Stand-in for Telerik's WPF controls: the auto-suggest box, built on WPF's ComboBox in editable
// mode; TextChanged tells whether the user typed the text.
using System;
using System.Windows.Controls;
using Telerik.Windows.Controls.AutoSuggestBox;

namespace Telerik.Windows.Controls
{
    public class RadAutoSuggestBox : ComboBox
    {
        private bool settingText;

        public RadAutoSuggestBox()
        {
            IsEditable = true;
            // Reason here is only UserInput or ProgrammaticChange, so picking an item never gives
            // SuggestionChosen, as it does in Telerik's auto-suggest box.
            AddHandler(System.Windows.Controls.Primitives.TextBoxBase.TextChangedEvent,
                new System.Windows.Controls.TextChangedEventHandler((s, e) =>
                    TextChanged?.Invoke(this, new AutoSuggestBox.TextChangedEventArgs(IsKeyboardFocusWithin && !settingText ? TextChangeReason.UserInput : TextChangeReason.ProgrammaticChange))));
        }

        public event EventHandler<AutoSuggestBox.TextChangedEventArgs> TextChanged;

        public new string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                settingText = true;
                try
                {
                    base.Text = value;
                }
                finally
                {
                    settingText = false;
                }
            }
        }
    }
}

namespace Telerik.Windows.Controls.AutoSuggestBox
{
    public enum TextChangeReason
    {
        UserInput,
        ProgrammaticChange,
        SuggestionChosen
    }

    public class TextChangedEventArgs : RadRoutedEventArgs
    {
        public TextChangedEventArgs(TextChangeReason reason)
        {
            Reason = reason;
        }

        public TextChangeReason Reason { get; }
    }
}
