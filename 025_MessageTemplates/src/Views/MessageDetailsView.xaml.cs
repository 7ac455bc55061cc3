/*
 * Code-behind for the message editor view. Once the view loads, it gives the view model a callback
 * through AddPrefixAction that inserts a value at the text box caret and copies the result back
 * into the view model. Key presses, checkbox clicks and the placeholder buttons mark unsaved
 * changes, and the buttons also return focus to the text box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Communicator.Services.DTO;
using MessageTemplates.ViewModels;

namespace MessageTemplates.Views
{
    /// <summary>
    /// Interaction logic for MessageDetailsView.xaml
    /// </summary>
    public partial class MessageDetailsView
    {
        MessageDetailsViewModel viewModel;

        public MessageDetailsView()
        {
            InitializeComponent();
            Loaded += MessageDetailsView_Loaded;
        }

        private void MessageDetailsView_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model is read when the view loads; if the DataContext is not a
            // MessageDetailsViewModel, no callback is registered.
            viewModel = DataContext as MessageDetailsViewModel;
            if (viewModel != null)
            {
                viewModel.AddPrefixAction = AddToText;
            }
        }

        private void AddToText(string value)
        {
            var caretIndex = txt.CaretIndex;
            // A caret at the very end equals Text.Length, so it takes the append branch. Example:
            // "Hi there" with caret 3 and value "X" gives "Hi X there".
            if (caretIndex < txt.Text.Length && caretIndex > -1)
            {
                txt.Text = txt.Text.Insert(caretIndex, value + " ");
                // The caret lands after the value but before the added space, at 4 in the example
                // above.
                txt.CaretIndex = caretIndex + value.Length;
            }
            else
            {
                txt.Text += value + " ";
                txt.CaretIndex = txt.Text.Length;
            }
            // Writing txt.Text directly goes around the view model, so the result is copied to
            // Text here.
            viewModel.Text = txt.Text;
        }

        void SetTextBlockFocus()
        {
            txt.Focus();
            viewModel.HasUnSavedChanges = true;
        }

        void CallerName_Click(object sender, RoutedEventArgs e) { SetTextBlockFocus(); }

        void CallerNumber_Click(object sender, RoutedEventArgs e) { SetTextBlockFocus(); }

        void OwnName_Click(object sender, RoutedEventArgs e) { SetTextBlockFocus(); }

        void OwnNumber_Click(object sender, RoutedEventArgs e) { SetTextBlockFocus(); }

        void Date_Click(object sender, RoutedEventArgs e) { SetTextBlockFocus(); }

        void Time_Click(object sender, RoutedEventArgs e) { SetTextBlockFocus(); }

        void DateTime_Click(object sender, RoutedEventArgs e) { SetTextBlockFocus(); }

        private void TextBox_KeyDown(object sender, KeyEventArgs e) => viewModel.HasUnSavedChanges = true;

        private void CheckBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) => viewModel.HasUnSavedChanges = true;
    }
}
