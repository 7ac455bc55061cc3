using System.Windows.Controls;

namespace BulkMailing.Views
{
    /// <summary>
    /// Only loads the XAML; the named controls bind to the view model by naming convention.
    /// </summary>
    public partial class BulkMailContentView : UserControl
    {
        public BulkMailContentView()
        {
            InitializeComponent();
        }
    }
}
