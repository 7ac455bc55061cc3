/*
 * Code-behind for the setting key detail form. It links keyboard shortcuts and translation to the
 * SettingKeyDetailViewModel found in DataContext. When the grid's data context changes, the view
 * registers itself as the view model's translate view and has it translate at once, so labels are
 * translated as soon as a view model arrives.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Translations.WPF;
using UserSettingsWPF.ViewModels;
using WpfControls.Layout;

namespace UserSettingsWPF.Views
{
	/// <summary>
	/// Interaction logic for SettingKeyDetailView.xaml
	/// </summary>
	public partial class SettingKeyDetailView : UserControl, ITranslateView
	{
		private SettingKeyDetailViewModel viewModel;

		/// <summary>
		/// Initializes a new instance of the <see cref="SettingKeyDetailView" /> class.
		/// </summary>
		public SettingKeyDetailView()
		{
			InitializeComponent();
			this.DetailsGrid.DataContextChanged += this.DetailsGrid_DataContextChanged;
			DetailsGrid.KeyDown += DetailsGrid_KeyDown;
		}


		private void DetailsGrid_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys pressed before a view model is bound are ignored.
			if (this.ViewModel == null)
			{
				return;
			}
			if (e.Key == Key.Escape)
			{
				this.ViewModel.Cancel();
			}
			else if ((e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.S) || e.Key == Key.Enter)
			{
				this.ViewModel.Ok();
			}
		}

		private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (this.ViewModel != null)
			{
				this.ViewModel.TranslateView = this;
				this.ViewModel.TranslateNow();
			}
		}



		public SettingKeyDetailViewModel ViewModel
		{
			get
			{
				// The first non-null cast is cached. A later DataContext swap keeps the old view
				// model, while a null result is tried again on each access.
				if (this.viewModel == null)
				{
					this.viewModel = this.DataContext as SettingKeyDetailViewModel;
				}
				return this.viewModel;
			}
		}

		public void TranslateNow()
		{
			WPFFormTranslations.Translate(this.DetailsGrid);
		}

	}
}
