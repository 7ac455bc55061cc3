/*
 * Code-behind for a WPF view that has no logic beyond loading its markup in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace zalmenix.OCH.View.Transport
{
    /// <summary>
    /// Interaction logic for TransactionDetailedView.xaml
    /// </summary>
    public partial class TransactionDetailedView : UserControl
    {
        public TransactionDetailedView()
        {
            InitializeComponent();
        }
    }
}
