/*
 * Code-behind for a view with three list boxes (locations, location numbers and numbers) that
 * copies each selection into a view model taken from DataContext. It also runs a prefix search
 * across all three lists and translates the grid once a view model is attached. Choosing a
 * location stores it on the view model, sets the label and then reloads the location numbers, in
 * that order.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WpfControls;
using CompanyService.Contracts;
using CompanyService.Contracts.DTOs;
using Telerik.Windows.Controls;
using Telerik.WinControls;
using WpfControls.Layout;
using CompanyLocationNumber.ViewModels;
using Telerik.Windows.Controls.RadialMenu;
using System.Text.Json;
using System;
using Events.Contracts;

namespace CompanyLocationNumber.Views
{
	/// <summary>
	/// Interaction logic for CompanyLocationNumberView.xaml
	/// </summary>
	public partial class CompanyLocationNumberView : WPFGridCommonControl
	{
		#region Constructor
		/// <summary>
		/// InitializeComponent must run first, because mainGrid only exists after it; TranslateNow
		/// reads MainGrid and does nothing while it is null.
		/// </summary>
		public CompanyLocationNumberView()
		{

			// Initialisation
			InitializeComponent();

			//needed for the search by
			MainGrid = mainGrid;
		}
		#endregion
	

		private CompanyLocationNumberViewModel? viewModel;

		public CompanyLocationNumberViewModel ViewModel
		{
			// The cast result is kept once it is non-null, so a later DataContext change is not
			// seen here; while DataContext is another type, the cast is retried on each get.
			get {
				if (viewModel == null)
				{
					viewModel = DataContext as CompanyLocationNumberViewModel;
				}

				return viewModel;
			}
		}

		public override void ApplySearchByText(string searchText)
		{
			if (string.IsNullOrWhiteSpace(searchText))
			{
				return;
			}

			// StartsWith is case-sensitive, so "12" matches "1234" but "ab" does not match "AB1".
			CompanyLocationSimpleDTO? gr = ViewModel.Locations.FirstOrDefault(X => X.Location.StartsWith(searchText));

			CompanyLocationNumberDTO? asg = ViewModel.DisplayLocationNumbers.FirstOrDefault(X => X.Phone.StartsWith(searchText));

			string? dd = ViewModel.AllNumbers.FirstOrDefault(X => X.StartsWith(searchText));

			int groupIndex =		this.ListBoxLocations.Items.IndexOf(gr);
			int assetGroupIndex =	this.ListBoxLocationNumbers.Items.IndexOf(asg);
			int assetIndex =	this.ListBoxNumbers.Items.IndexOf(dd);

			// A location match wins over a location-number match, while the numbers list is
			// searched and selected on its own.
			if (groupIndex != -1)
			{
				this.ListBoxLocations.SelectedItems.Clear();
				this.ListBoxLocations.SelectedIndex = groupIndex;
			}
			else if (assetGroupIndex != -1)
			{
				this.ListBoxLocationNumbers.SelectedItems.Clear();
				this.ListBoxLocationNumbers.SelectedIndex = assetGroupIndex;
			}

			if (assetIndex != -1)
			{
				this.ListBoxNumbers.SelectedItems.Clear();
				this.ListBoxNumbers.SelectedIndex = assetIndex;
			}

			// The message box is shown only when none of the three lists had a match.
			if(assetIndex==-1&& assetGroupIndex==-1&& groupIndex==-1)
			{
				RadMessageBox.Show(Translations.Translation.GetTranslation("The search string did not match any items in the list"), ViewModel.ProgramDefinition.ProgramName, System.Windows.Forms.MessageBoxButtons.OK, RadMessageIcon.Exclamation);
			}
		}


		private void ListBoxLocations_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (ViewModel == null)
			{
				return;
			}

			// The as-cast gives null when the selection is cleared, and then the view model is
			// left unchanged.
			var selectedLoaction = ListBoxLocations.SelectedItem as CompanyLocationSimpleDTO;

			
			if (selectedLoaction == null)
			{
				return;
			}

			ViewModel.SelectedLocation = selectedLoaction;


			((CompanyLocationNumberViewModel)ViewModel).SetCompanyLocationNumberLabel();

			ViewModel.UpdateLocationNumbers();
		}



		private void ListBoxLocationNumbers_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (ViewModel == null)
			{
				return;
			}

			// The whole multi-selection is copied into a new list on every change, so clearing the
			// selection stores an empty list.
			var selectedLoctionNumbers = ListBoxLocationNumbers.SelectedItems.Cast<CompanyLocationNumberDTO>().ToList();

			if (selectedLoctionNumbers == null)
			{
				return;
			}

			ViewModel.SelectedLocationNumbers = selectedLoctionNumbers;
		}

		private void ListBoxNumbers_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (ViewModel == null)
			{
				return;
			}

			var selectedNumbers = ListBoxNumbers.SelectedItems.Cast<string>().ToList();

			if (selectedNumbers == null)
			{
				return;
			}

			ViewModel.SelectedNumbers = selectedNumbers;
		}

		private void mainGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (ViewModel == null)
			{
				return;
			}


			// The view is handed to the view model before translation is triggered.
			ViewModel.TranslateView = this;
			ViewModel.TranslateNow();

		}

		public override void TranslateNow()
		{
			var gr = MainGrid;

			if (gr == null)
			{
				return;
			}

			Translations.WPF.WPFFormTranslations.Translate(gr);
		}

	
	}


}
