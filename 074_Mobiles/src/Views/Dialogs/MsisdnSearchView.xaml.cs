/*
 * Initializes the MSISDN search dialog and installs a custom localization manager for Telerik
 * controls.
 */
using Telerik.Windows.Controls;

namespace Mobiles.Views.Dialogs
{
    public partial class MsisdnSearchView
    {
        public MsisdnSearchView()
        {
            InitializeComponent();
            LocalizationManager.Manager = new Localization.CustomLocalizationManager();
        }
    }
}
