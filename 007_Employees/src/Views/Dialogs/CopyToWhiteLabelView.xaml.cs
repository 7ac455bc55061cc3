/*
 * Code-behind for a dialog that translates the text inside its PageGrid. When the DataContext
 * becomes a CopyToWhiteLabelViewModel, the view registers itself as that view model's
 * TranslateView and asks it to translate. It translates again whenever emloyeeInfo raises
 * DataLoaded.
 */
using Employees.ViewModels.Dialogs;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Translations.WPF;
using WpfControls.Layout;

namespace Employees.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for CopyToWhiteLabelView.xaml
    /// </summary>
    public partial class CopyToWhiteLabelView : UserControl, ITranslateView
    {
        private CopyToWhiteLabelViewModel viewModel = null;

        public CopyToWhiteLabelView()
        {
            InitializeComponent();
            this.DataContextChanged += CopyToWhiteLabelView_DataContextChanged;
            // The grid is translated again after this control loads its data, not just when the
            // view model is attached.
            emloyeeInfo.DataLoaded += EmloyeeInfo_DataLoaded;
        }

        private void EmloyeeInfo_DataLoaded(object? sender, System.EventArgs e)
        {
            TranslateNow();
        }

        private void CopyToWhiteLabelView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext type gives null here, so the view skips registration and
            // translation.
            viewModel = this.DataContext as CopyToWhiteLabelViewModel;
            if (viewModel != null)
            {
                viewModel.TranslateView = this;
                viewModel.TranslateNow();
            }
        }

        public void TranslateNow()
        {
            WPFFormTranslations.Translate(this.PageGrid);
        }
    }
}
