/*
 * Code-behind for the detail dialog. Whenever DetailsGrid's data context changes, the view
 * registers itself as the view model's TranslateView and has the view model translate right away.
 * Focus starts on the company combo box.
 */
using System.Windows;
using System.Windows.Controls;
using EmployeeCompanyAccess.Presentation;
using EmployeeCompanyAccess.ViewModels.Dialogs;
using Telerik.Windows.Controls;
using Translations.WPF;
using WpfControls.Layout;

namespace EmployeeCompanyAccess.Views.Dialogs
{
    public partial class EmployeeCompanyAccessDetailView : UserControl, ITranslateView
    {
		#region Variables

		EmployeeCompanyAccessDetailViewModel viewModel;

		#endregion

		#region Constructor

		public EmployeeCompanyAccessDetailView()
        {
            InitializeComponent();

			DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
            CompaniesComboBox.Focus();
        }

        private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.TranslateView = this;
                ViewModel.TranslateNow();
            }
        }

		#endregion

		#region Properties

		public EmployeeCompanyAccessDetailViewModel ViewModel
		{
			get
			{
				// Cached on the first non-null read; later DataContext changes do not replace it.
				if (viewModel == null)
				    viewModel = this.DataContext as EmployeeCompanyAccessDetailViewModel;
				return viewModel;
			}
		}

		#endregion

		#region ITranslateView

		public void TranslateNow()
		{
			// Called back through the view model's TranslateNow.
			Translations.WPF.WPFFormTranslations.Translate(DetailsGrid);
		}

		#endregion
	}

}
