/*
 * Code-behind for a dialog that sets the static two-second Telerik text-search timeout when it is
 * constructed and, once loaded, runs the form translation over its main grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using TextSearch = Telerik.Windows.Controls.TextSearch;

namespace Mobiles.Views.Dialogs
{
	public partial class InternalPortMobileView : UserControl
	{
		public InternalPortMobileView()
		{
			InitializeComponent();
            TextSearch.AutoCompleteTimeout = TimeSpan.FromSeconds(2);
            Loaded += InternalPortMobileView_Loaded;
        }

        private void InternalPortMobileView_Loaded(object sender, RoutedEventArgs e)
        {
            Translations.WPF.WPFFormTranslations.Translate(mainGrid);
        }
    }
}
