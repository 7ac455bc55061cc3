/*
 * Code-behind for the run program details view. It caches the view model from DataContext and
 * gives it an AddPrefixAction delegate, which inserts variable text into a text box chosen by the
 * selected program type. Focus events record the last focused text box, which is the insertion
 * target for web requests. Variable buttons, key presses and checkbox clicks set
 * HasUnSavedChanges. Job type radio handlers are attached in the constructor and detached on
 * Unloaded; when WebRequest is chosen, they push the URL and body text to their binding sources.
 */
using ProgramType = BackendService.Contracts.Enums.RunProgramSettings.ProgramType;
using RunPrograms.ViewModels;
using Caliburn.Micro;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace RunPrograms.Views
{
    /// <summary>
    /// Interaction logic for RunProgramDetailsView.xaml
    /// </summary>
    public partial class RunProgramDetailsView : UserControl
    {
        /// <summary>
        /// Null whenever DataContext is not a RunProgramDetailsViewModel.
        /// </summary>
        private RunProgramDetailsViewModel viewModel = null;
        /// <summary>
        /// Set by TextBox_GotFocus; it stays null until some text box has had focus.
        /// </summary>
        private TextBox _textBox = null;
        public RunProgramDetailsView()
        {
            // Subscribed before InitializeComponent so that a DataContext assigned while the XAML
            // loads is also caught.
            DataContextChanged += RunProgramDetailsView_DataContextChanged;
            InitializeComponent();
            Loaded += RunProgramDetailsView_Loaded;
            Unloaded += RunProgramDetailsView_Unloaded;

            // Uses radio buttons created by InitializeComponent, so it must come after that call.
            Enable_JobType_RadioButton_Change_Events();
        }

        private void RunProgramDetailsView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            viewModel = this.DataContext as RunProgramDetailsViewModel; //Required to recatch view model each time I move away from this view and then back to it, else newly chnaged data is lost
        }
        private void RunProgramDetailsView_Unloaded(object sender, RoutedEventArgs e)
        {
            Disable_JobType_RadioButton_Change_Events();
        }
        private void btnSelectProgram_Click(object sender, RoutedEventArgs e)
        {
            if (viewModel != null)
            {
                System.Windows.Forms.OpenFileDialog open = new System.Windows.Forms.OpenFileDialog();
                System.Windows.Forms.DialogResult result = open.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    var programPath = open.FileName;
                    // The model and the text box are both written directly, because the text is
                    // set in code rather than typed.
                    viewModel.RunProgram.Uri = programPath;
                    TextBoxUri.Text = programPath; //Manually bind
                    // Raises PropertyChanged under the name "btnSelectProgram_Click", not under
                    // Uri.
                    viewModel.NotifyOfPropertyChange("btnSelectProgram_Click");
                }
            }
        }

        private void RunProgramDetailsView_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel = this.DataContext as RunProgramDetailsViewModel; // Required to recatch view model each time I move away from this view and then back to it, else newly chnaged data is lost

            // The view model invokes AddPrefixAction to insert a variable, and the lambda routes
            // the call to AddToText on this view.
            if (viewModel != null)
                viewModel.AddPrefixAction = (value) => AddToText(value);
        }
        /// <summary>
        /// Dispatches on viewModel.Choice: WebRequest uses the last focused box, RunProgram uses
        /// txtBox, and RunWebSite uses TextBoxUri; any other type does nothing.
        /// </summary>
        private void AddToText(string value)
        {
            if (viewModel.Choice == ProgramType.WebRequest)
            {
                HandleVariableInsertionForWebRequestTextBoxes(value);
            }
            else if (viewModel.Choice == ProgramType.RunProgram)
            {
                var carretIndex = txtBox.CaretIndex;
                // With the caret inside the text, the value and a trailing space are inserted
                // there; for example, "abc" with caret 1 and value "X" becomes "aX bc" with the
                // caret at 2. A caret at the end (index equal to length) takes the append branch
                // instead.
                if (carretIndex < txtBox.Text.Length && carretIndex > -1)
                {
                    txtBox.Text = txtBox.Text.Insert(carretIndex, value + " ");
                    txtBox.CaretIndex = carretIndex + value.Length;
                }
                else
                {
                    txtBox.Text = txtBox.Text + value + " ";
                    txtBox.CaretIndex = txtBox.Text.Length;
                }
                // Writes the new text back to the model because setting Text in code is followed
                // here by an explicit model update.
                viewModel.RunProgram.Parameter = txtBox.Text;
            }
            else if (viewModel.Choice == ProgramType.RunWebSite)
            {
                var carretIndex = TextBoxUri.CaretIndex;
                if (carretIndex < TextBoxUri.Text.Length && carretIndex > -1)
                {
                    TextBoxUri.Text = TextBoxUri.Text.Insert(carretIndex, value + " ");
                    TextBoxUri.CaretIndex = carretIndex + value.Length;
                }
                else
                {
                    TextBoxUri.Text = TextBoxUri.Text + value + " ";
                    TextBoxUri.CaretIndex = TextBoxUri.Text.Length;
                }
                // Same insertion rule as the RunProgram branch, but the result is stored in the
                // model's Uri.
                viewModel.RunProgram.Uri = TextBoxUri.Text;
            }
        }
        private void HandleVariableInsertionForWebRequestTextBoxes(string parameterTemplateText)
        {
            // Acts only if the cached box is visible and named like one of the three web request
            // boxes, so nothing is inserted into a hidden or unrelated box.
            if (_textBox != null
                && _textBox.IsVisible
                && (_textBox.Name == _txt_WebRequestUrl.Name
                   || _textBox.Name == _txt_WebRequestHeader.Name
                   || _textBox.Name == _txt_WebRequestBody.Name)
                   )
            {
                var selectedTextLength = _textBox.SelectedText?.Length ?? 0;
                // A selection is replaced by the template; otherwise the template is inserted at
                // the caret with no trailing space, unlike the other program types.
                if (selectedTextLength > 0)
                {
                    _textBox.SelectedText = parameterTemplateText;
                }
                else
                {
                    var currentCarretIndex = _textBox.CaretIndex;
                    _textBox.Text = _textBox.Text.Insert(currentCarretIndex, parameterTemplateText);
                }
            }
        }
        private void SetTextBlockFocus()
        {
            // A box is focused only if none has had focus yet, and WebRequest gets no box here;
            // afterwards the cached box remains the target.
            if (_textBox == null)
            {
                if (viewModel.Choice == ProgramType.RunProgram)
                    txtBox.Focus();
                else if (viewModel.Choice == ProgramType.RunWebSite)
                    TextBoxUri.Focus();
            }
            // Marks the details as changed on every variable button click, whether or not any text
            // ends up inserted.
            viewModel.HasUnSavedChanges = true;
        }
        /// <summary>
        /// All seven variable button handlers share this body.
        /// </summary>
        private void CallerName_Click(object sender, RoutedEventArgs e)
        {
            SetTextBlockFocus();
        }
        private void CallerNumber_Click(object sender, RoutedEventArgs e)
        {
            SetTextBlockFocus();
        }
        private void OwnName_Click(object sender, RoutedEventArgs e)
        {
            SetTextBlockFocus();
        }
        private void OwnNumber_Click(object sender, RoutedEventArgs e)
        {
            SetTextBlockFocus();
        }
        private void Date_Click(object sender, RoutedEventArgs e)
        {
            SetTextBlockFocus();
        }
        private void Time_Click(object sender, RoutedEventArgs e)
        {
            SetTextBlockFocus();
        }
        private void DateTime_Click(object sender, RoutedEventArgs e)
        {
            SetTextBlockFocus();
        }

        /// <summary>
        /// Any key press counts as an edit, including keys that leave the text unchanged.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            viewModel.HasUnSavedChanges = true;
        }

        private void CheckBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            viewModel.HasUnSavedChanges = true;
        }
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            // A sender that is not a TextBox stores null, which lets SetTextBlockFocus choose a
            // box again.
            _textBox = textBox;
        }
        private void Enable_JobType_RadioButton_Change_Events()
        {
            rb_ChangePhoneStatus.Checked += JobType_RadioButton_Checked;
            rb_RunProgram.Checked += JobType_RadioButton_Checked;
            rb_RunWebSite.Checked += JobType_RadioButton_Checked;
            rb_WebRequest.Checked += JobType_RadioButton_Checked;
        }
        private void Disable_JobType_RadioButton_Change_Events()
        {
            rb_ChangePhoneStatus.Checked -= JobType_RadioButton_Checked;
            rb_RunProgram.Checked -= JobType_RadioButton_Checked;
            rb_RunWebSite.Checked -= JobType_RadioButton_Checked;
            rb_WebRequest.Checked -= JobType_RadioButton_Checked;
        }

        /* Small things in life. This produces Intellisense for the textboxes in the WebReqest job Type. 
         * To achieve this all we need is to update the source of the texbox upon which the intellisense
         * is sitting */
        private void JobType_RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Runs whenever any job type is checked, but acts only once the view model reports
            // WebRequest. UpdateSource pushes the URL and body text to their sources and reruns
            // their validation rules; the header box is not refreshed.
            if (viewModel.Choice == ProgramType.WebRequest)
            {
                var bindingExp = _txt_WebRequestUrl.GetBindingExpression(TextBox.TextProperty);
                bindingExp.UpdateSource();
                bindingExp = _txt_WebRequestBody.GetBindingExpression(TextBox.TextProperty);
                bindingExp.UpdateSource();
            }
        }
    }
}
