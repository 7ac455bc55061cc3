/*
 * Code-behind for the group link detail form. Its key handling and translation are driven by the
 * UserSettingGroupLinkDetailViewModel found in DataContext. Escape calls Cancel, and Ctrl+S or
 * Enter calls Ok. The view registers itself as the view model's translate view whenever the grid's
 * data context changes and a view model is present, and it translates the DetailsGrid controls
 * right away.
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
	/// Interaction logic for UserSettingGroupLinkDetailView.xaml
	/// </summary>
	public partial class UserSettingGroupLinkDetailView : UserControl, ITranslateView
	{
		private UserSettingGroupLinkDetailViewModel viewModel;

		/// <summary>
		/// Initializes a new instance of the <see cref="UserSettingGroupLinkDetailView" /> class.
		/// </summary>
		public UserSettingGroupLinkDetailView()
		{
			InitializeComponent();
			this.DetailsGrid.DataContextChanged += this.DetailsGrid_DataContextChanged;
			DetailsGrid.KeyDown += DetailsGrid_KeyDown;
		}


		private void DetailsGrid_KeyDown(object sender, KeyEventArgs e)
		{
			// Without a bound view model there is nothing to cancel or confirm, so the key is
			// dropped.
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



		public UserSettingGroupLinkDetailViewModel ViewModel
		{
			get
			{
				// Cached after the first successful cast. Replacing DataContext later will not
				// change which view model this returns.
				if (this.viewModel == null)
				{
					this.viewModel = this.DataContext as UserSettingGroupLinkDetailViewModel;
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
