using System.Windows.Controls;

namespace NumberCentral.Views
{
    /// <summary>
    /// Interaction logic for NumberSearchView.xaml
    /// </summary>
    public partial class NumberSearchView : UserControl
    {
        /// <summary>
        /// The grid named rangesGrid in the markup is created by InitializeComponent, so it is null
        /// before this call.
        /// </summary>
        public NumberSearchView()
        {
            InitializeComponent();
        }
    }
}
