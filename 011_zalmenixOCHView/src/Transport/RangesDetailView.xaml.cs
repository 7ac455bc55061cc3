/*
 * Code-behind for a WPF view with no logic beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace zalmenix.OCH.View.Transport
{
    /// <summary>
    /// Interaction logic for RangesDetailView.xaml
    /// </summary>
    public partial class RangesDetailView : UserControl
    {
        public RangesDetailView()
        {
            InitializeComponent();
        }
    }
}
