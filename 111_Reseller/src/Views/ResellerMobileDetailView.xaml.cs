/*
 * Code-behind that lazily reads its view model from DataContext, registers itself as the model's
 * TranslateView on data-context changes, and maps keys to Cancel or Ok.
 */
using System.Windows;
using System.Windows.Input;
using Reseller.ViewModels;
using WpfControls.Layout;

namespace Reseller.Views;

public partial class ResellerMobileDetailView : ITranslateView
{
	private ResellerMobileDetailViewModel viewModel;

	public ResellerMobileDetailView()
	{
		InitializeComponent();
		DetailsGrid.DataContextChanged += DetailsGrid_DataContextChanged;
		DetailsGrid.KeyDown += DetailsGrid_KeyDown;
	}

	public ResellerMobileDetailViewModel ViewModel
	{
		get
		{
			// Cached after the first successful cast, so later DataContext changes are not
			// re-read.
			if (viewModel == null)
			{
				viewModel = DataContext as ResellerMobileDetailViewModel;
			}

			return viewModel;
		}
	}

	public void TranslateNow()
	{
		Translations.WPF.WPFFormTranslations.Translate(DetailsGrid);
	}

	private void DetailsGrid_KeyDown(object sender, KeyEventArgs e)
	{
		if (ViewModel == null)
		{
			return;
		}

		if (e.Key == Key.Escape)
		{
			ViewModel.Cancel();
		}
		else if (e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.S || e.Key == Key.Return)
		{
			// Runs for Ctrl+S, or for Return with any modifiers, because && binds tighter than ||.
			ViewModel.Ok();
		}
	}

	private void DetailsGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		if (ViewModel != null)
		{
			ViewModel.TranslateView = this;
			ViewModel.TranslateNow();
		}
	}
}
