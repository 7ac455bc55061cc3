/*
 * Code-behind for an extension detail form. It ties the form's translation to its view model and
 * keeps several text boxes to restricted numeric input as the user types. When the details grid
 * receives its data context, the view takes the view model from its DataContext, registers itself
 * as the model's translation view and triggers a translation. Each TextChanged handler checks the
 * new text and either accepts it, remembering it in a per-box field, or puts back the last
 * accepted text. Those fields are the only state carried from one keystroke to the next.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using SIPExtensionSystem.ViewModels.Dialogs;
using Telerik.Windows.Controls;
using WpfControls.Controls;
using WpfControls.Layout;
using System.Text.RegularExpressions;

namespace SIPExtensionSystem.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SIPExtensionDetailView.xaml
    /// </summary>
    public partial class SIPExtensionDetailView : UserControl, ITranslateView
    {
        private SIPExtensionSystem.ViewModels.Dialogs.SIPExtensionDetailViewModel viewModel;

        /// <summary>
        /// Last accepted text of each filtered box. A handler writes its field only when the text
        /// passes its check, and reads it back to undo a rejected edit. All of them start as null.
        /// </summary>
        private string oldValueExtension, oldValueCID, oldValueLine, oldValueTimeOut, oldValueLCREntry, oldValuePort, oldValueEnableRazor, oldValueCallLimit, oldValueHandsetRegistrationStart;

        public SIPExtensionDetailView()
        {
            InitializeComponent();
            // Translation is tied to the grid's data context changing, so it runs once the view
            // model reaches the grid and again on each later change.
            this.DetailsGrid.DataContextChanged += this.DetailsGrid_DataContextChanged;
            this.StartDateTextBox.Focus();
        }

        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // ViewModel is null when the DataContext is not an extension detail view model, and
            // then nothing is registered or translated.
            if (this.ViewModel != null)
            {
                this.ViewModel.TranslateView = this;
                this.ViewModel.TranslateNow();
            }
        }

        public SIPExtensionSystem.ViewModels.Dialogs.SIPExtensionDetailViewModel ViewModel
        {
            get
            {
                // Lazily casts and caches the DataContext. Once a non-null model is cached, later
                // DataContext changes still return that first instance. A failed cast leaves the
                // field null and is retried on the next read.
                if (this.viewModel == null)
                {
                    this.viewModel = this.DataContext as SIPExtensionSystem.ViewModels.Dialogs.SIPExtensionDetailViewModel;
                }
                return this.viewModel;
            }
        }

        public void TranslateNow()
        {
            // Translates the texts inside DetailsGrid through the shared WPF form translation
            // helper; this is the method the ITranslateView contract exposes.
            Translations.WPF.WPFFormTranslations.Translate(this.DetailsGrid);
        }

        private void TextBoxExtension_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBoxInput = sender as TextBox;

            // Matches any single non-digit character anywhere in the text, so one match is enough
            // to reject the whole edit; the atomic group changes nothing for a single character
            // class.
            Regex r = new Regex(@"(?>[^0-9])");

            // An emptied box is refilled with "0", so the box never stays blank and the following
            // Text[0] read has a character to look at. Assigning Text raises TextChanged again, so
            // the handler also runs on the new value.
            while (textBoxInput.Text.Length == 0)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = "0";
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            // Strips leading zeros one at a time while more than one character remains, so "0012"
            // becomes "012" and then "12", and a lone "0" is kept. The caret steps back one place
            // per removed character, clamped to the text length.
            while (textBoxInput.Text[0] == '0' && textBoxInput.Text.Length > 1)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = textBoxInput.Text.Substring(1);
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            // A rejected edit restores the last accepted text and moves the caret one place left,
            // clamped between 0 and the text length. For example, typing "a" at the end of "12"
            // gives "12a" with caret 3, which is reverted to "12" with caret 2. Accepted text
            // becomes the new fallback.
            if (r.IsMatch(textBoxInput.Text))
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = oldValueExtension;
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }
            else
            {
                oldValueExtension = textBoxInput.Text;
            }

        }
        private void TextBoxCID_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBoxInput = sender as TextBox;

            // Accepts an optional leading "+" followed by digits. At index 0 a "+" selects the
            // first branch, which needs a non-"+" first character and so never matches there;
            // every other position falls to the second branch and matches any non-digit. So
            // "+4912" passes, while "4+9" and "12a" fail.
            Regex rCID = new Regex(@"(?(^[+])(^[^+][^0-9])|([^0-9]))");

            // Unlike the numeric boxes, the caller ID box has no empty-to-"0" or leading-zero
            // step, so an empty text is accepted and stored.
            if (rCID.IsMatch(textBoxInput.Text))
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = oldValueCID;
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }
            else
            {
                oldValueCID = textBoxInput.Text;
            }
        }
        /// <summary>
        /// Same filtering as the extension box: refill empty with "0", strip leading zeros, reject
        /// non-digits, using the line fallback.
        /// </summary>
        private void TextBoxLine_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBoxInput = sender as TextBox;

            Regex r = new Regex(@"(?>[^0-9])");

            while (textBoxInput.Text.Length == 0)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = "0";
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            while (textBoxInput.Text[0] == '0' && textBoxInput.Text.Length > 1)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = textBoxInput.Text.Substring(1);
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            if (r.IsMatch(textBoxInput.Text))
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = oldValueLine;
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }
            else
            {
                oldValueLine = textBoxInput.Text;
            }

        }

        /// <summary>
        /// Same digit-only filtering as the extension box, with its own timeout fallback value.
        /// </summary>
        private void TextBoxTimeOut_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBoxInput = sender as TextBox;

            Regex r = new Regex(@"(?>[^0-9])");

            while (textBoxInput.Text.Length == 0)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = "0";
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            while (textBoxInput.Text[0] == '0' && textBoxInput.Text.Length > 1)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = textBoxInput.Text.Substring(1);
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            if (r.IsMatch(textBoxInput.Text))
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = oldValueTimeOut;
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }
            else
            {
                oldValueTimeOut = textBoxInput.Text;
            }

        }

        /// <summary>
        /// Same digit-only filtering as the extension box, with its own LCR entry fallback value.
        /// </summary>
        private void TextBoxLCREntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBoxInput = sender as TextBox;

            Regex r = new Regex(@"(?>[^0-9])");

            while (textBoxInput.Text.Length == 0)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = "0";
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            while (textBoxInput.Text[0] == '0' && textBoxInput.Text.Length > 1)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = textBoxInput.Text.Substring(1);
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            if (r.IsMatch(textBoxInput.Text))
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = oldValueLCREntry;
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }
            else
            {
                oldValueLCREntry = textBoxInput.Text;
            }

        }

        /// <summary>
        /// Same digit-only filtering as the extension box, with its own port fallback value.
        /// </summary>
        private void TextBoxPort_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBoxInput = sender as TextBox;

            Regex r = new Regex(@"(?>[^0-9])");

            while (textBoxInput.Text.Length == 0)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = "0";
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            while (textBoxInput.Text[0] == '0' && textBoxInput.Text.Length > 1)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = textBoxInput.Text.Substring(1);
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            if (r.IsMatch(textBoxInput.Text))
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = oldValuePort;
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }
            else
            {
                oldValuePort = textBoxInput.Text;
            }

        }

        /// <summary>
        /// Same digit-only filtering as the extension box, so this field also holds only a whole
        /// number.
        /// </summary>
        private void TextBoxEnableRazor_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBoxInput = sender as TextBox;

            Regex r = new Regex(@"(?>[^0-9])");

            while (textBoxInput.Text.Length == 0)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = "0";
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            while (textBoxInput.Text[0] == '0' && textBoxInput.Text.Length > 1)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = textBoxInput.Text.Substring(1);
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            if (r.IsMatch(textBoxInput.Text))
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = oldValueEnableRazor;
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }
            else
            {
                oldValueEnableRazor = textBoxInput.Text;
            }

        }

        /// <summary>
        /// Same digit-only filtering as the extension box, with its own call limit fallback value.
        /// </summary>
        private void TextBoxCallLimit_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBoxInput = sender as TextBox;

            Regex r = new Regex(@"(?>[^0-9])");

            while (textBoxInput.Text.Length == 0)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = "0";
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            while (textBoxInput.Text[0] == '0' && textBoxInput.Text.Length > 1)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = textBoxInput.Text.Substring(1);
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            if (r.IsMatch(textBoxInput.Text))
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = oldValueCallLimit;
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }
            else
            {
                oldValueCallLimit = textBoxInput.Text;
            }

        }

        /// <summary>
        /// Same digit-only filtering as the extension box, with its own fallback value for the
        /// handset registration start.
        /// </summary>
        private void TextBoxHandsetRegistrationStart_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBoxInput = sender as TextBox;

            Regex r = new Regex(@"(?>[^0-9])");

            while (textBoxInput.Text.Length == 0)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = "0";
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            while (textBoxInput.Text[0] == '0' && textBoxInput.Text.Length > 1)
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = textBoxInput.Text.Substring(1);
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }

            if (r.IsMatch(textBoxInput.Text))
            {
                int oldCaretIndex = textBoxInput.CaretIndex;
                textBoxInput.Text = oldValueHandsetRegistrationStart;
                textBoxInput.CaretIndex = Math.Min(Math.Max(oldCaretIndex - 1, 0), textBoxInput.Text.Length);
            }
            else
            {
                oldValueHandsetRegistrationStart = textBoxInput.Text;
            }

        }
    }
}
