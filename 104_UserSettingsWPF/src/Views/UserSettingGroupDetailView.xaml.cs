/*
 * Code-behind for the user setting group detail form, bound to a UserSettingGroupDetailViewModel
 * taken from DataContext. Escape cancels. Ctrl+S or Enter confirms. Each data context change that
 * yields a view model sets this view as its translate view and triggers translation. TranslateNow
 * translates the controls under DetailsGrid.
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
	/// Interaction logic for UserSettingGroupDetailView.xaml
	/// </summary>
	public partial class UserSettingGroupDetailView : UserControl, ITranslateView
	{
		private UserSettingGroupDetailViewModel viewModel;

		/// <summary>
		/// Initializes a new instance of the <see cref="UserSettingGroupDetailView" /> class.
		/// </summary>
		public UserSettingGroupDetailView()
		{
			InitializeComponent();
			this.DetailsGrid.DataContextChanged += this.DetailsGrid_DataContextChanged;
			DetailsGrid.KeyDown += DetailsGrid_KeyDown;
		}


		private void DetailsGrid_KeyDown(object sender, KeyEventArgs e)
		{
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
			// Reading ViewModel here also fills the cache the first time a matching data context
			// appears.
			if (this.ViewModel != null)
			{
				this.ViewModel.TranslateView = this;
				this.ViewModel.TranslateNow();
			}
		}



		public UserSettingGroupDetailViewModel ViewModel
		{
			get
			{
				// Once set, the cached view model is never refreshed. If the DataContext is not
				// this type, the cast gives null and the lookup is repeated on the next access.
				if (this.viewModel == null)
				{
					this.viewModel = this.DataContext as UserSettingGroupDetailViewModel;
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
