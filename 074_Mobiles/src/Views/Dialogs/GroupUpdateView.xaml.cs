/*
 * Code-behind for a dialog that translates its main grid once loaded and opens the company combo
 * box's drop-down when the user starts typing. Three radio-button handlers switch between an IP
 * text box and a public-IP combo box, and one of them also disables and clears the text box. Typed
 * input is filtered to digits and spaces.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using TextSearch = Telerik.Windows.Controls.TextSearch;

namespace Mobiles.Views.Dialogs
{
	/// <summary>
	/// Interaction logic for GroupUpdateView.xaml
	/// </summary>
	public partial class GroupUpdateView : UserControl
	{

		public GroupUpdateView()
		{
			InitializeComponent();
			// AutoCompleteTimeout is a static setting, so this two-second window for joining
			// keystrokes into one search term applies to every Telerik control using TextSearch,
			// not only this view.
			TextSearch.AutoCompleteTimeout = TimeSpan.FromSeconds(2);
			cmbCompany.KeyDown += CmbCompany_KeyDown;
			Loaded += GroupUpdateView_Loaded;
		}

		private void GroupUpdateView_Loaded(object sender, RoutedEventArgs e)
		{
			Translations.WPF.WPFFormTranslations.Translate(mainGrid);
		}

		private void CmbCompany_KeyDown(object sender, KeyEventArgs e)
		{
			if (sender is RadComboBox cmb)
			{
				if (!cmb.IsDropDownOpen)
				{
					// Return, Tab and Escape are left alone so they can still confirm, move focus
					// or cancel; any other key opens the list so the typed text is shown against
					// the matches.
					if (e.Key != Key.Return && e.Key != Key.Tab && e.Key != Key.Escape)
					{
						cmb.IsDropDownOpen = true;
					}
				}
			}
		}

		private void rbApnDataAPN_Checked(object sender, RoutedEventArgs e)
		{
            txtIPNumber.Visibility = Visibility.Visible;
            cbbPublicIpNumber.Visibility = Visibility.Hidden;
            txtIPNumber.IsEnabled = true;
		}

		private void rbApnDataPublicIP_Checked(object sender, RoutedEventArgs e)
		{
            txtIPNumber.Visibility = Visibility.Hidden;
            cbbPublicIpNumber.Visibility = Visibility.Visible;
            txtIPNumber.IsEnabled = true;
		}

		private void rbApnDataNone_Checked(object sender, RoutedEventArgs e)
		{
            txtIPNumber.Visibility = Visibility.Visible;
            cbbPublicIpNumber.Visibility = Visibility.Hidden;
            // Disabling and clearing both inputs leaves no address from an earlier choice in
            // either control.
            txtIPNumber.IsEnabled = false;
            txtIPNumber.Text = "";
            cbbPublicIpNumber.SelectedItem = null;
        }

		private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
		{
			if (String.IsNullOrEmpty(e.Text) || String.IsNullOrWhiteSpace(e.Text))
			{
				e.Handled = false; // Zapewnienie możliwości usunięcia całej zawartości TextBox
			}

			// The pattern accepts text of only digits and spaces, including empty text, so "7" or
			// a space goes through while "a" or "." is blocked; this check sets Handled in every
			// case.
			Regex regex = new Regex(@"^[0-9 ]*$"); // Dopuszczalne znaki: cyfry i spacja
			if (regex.IsMatch(e.Text))
			{
				e.Handled = false; // Znaki są dopuszczalne, pozwól na wpisanie
			}
			else
			{
				e.Handled = true; // Znaki są niedopuszczalne, zablokuj wpisanie
			}
		}
	}
}
