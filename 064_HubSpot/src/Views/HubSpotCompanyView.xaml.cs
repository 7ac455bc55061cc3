using HubSpot.Interfaces;

namespace HubSpot.Views
{
    /// <summary>
    /// Interaction logic for HubSpotCompanyView.xaml
    /// </summary>
    public partial class HubSpotCompanyView
    {
        /// <summary>
        /// The view has no code of its own; its buttons reach the view model by name through
        /// Caliburn message attachment.
        /// </summary>
        public HubSpotCompanyView()
        {
            InitializeComponent();
        }
    }
}
