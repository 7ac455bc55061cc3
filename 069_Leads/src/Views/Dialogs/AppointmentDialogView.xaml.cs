/*
 * Code-behind for the appointment details dialog. When a data context arrives, it registers itself
 * with the dialog's view model as the translation target and translates the details grid.
 * Double-clicking a text box copies its contents to the clipboard.
 */
using Leads.ViewModels.Dialogs;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Translations.WPF;
using WpfControls.Layout;

namespace Leads.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for AppointmentDialogView.xaml
    /// </summary>
    public partial class AppointmentDialogView : UserControl, ITranslateView
    {
        AppointmentDialogViewModel viewModel;
        public AppointmentDialogView()
        {
            InitializeComponent();
            DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
        }

        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.TranslateView = this as ITranslateView;
                this.ViewModel.TranslateNow();
            }
        }
        public AppointmentDialogViewModel ViewModel
        {
            get
            {
                // The first non-null cast is kept, so once a view model has been found, a later
                // DataContext change is not reflected here.
                if (viewModel == null)
                {
                    viewModel = this.DataContext as AppointmentDialogViewModel;
                }
                return viewModel;
            }
        }

        #region ITranslateView Members

        public void TranslateNow()
        {
            this.DetailsGrid.Translate();
        }

        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a text box with non-empty text is copied; any other sender, or empty or null
            // text, leaves the clipboard unchanged.
            var txtBox = sender as TextBox;
            if (txtBox == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(txtBox.Text))
            {
                return;
            }

            Clipboard.SetText(txtBox.Text);
        }

        #endregion
    }
}
