/*
 * Code-behind for StandardTextView that only loads its XAML through InitializeComponent and adds
 * no behavior of its own.
 */
using System.Windows.Controls;
using System.Windows;
using Telerik.Windows.Controls;
using BulkMailing.ViewModels;

namespace BulkMailing.Views
{
    /// <summary>
    /// Interaction logic for StandardTextView.xaml
    /// </summary>
    public partial class StandardTextView : UserControl
    {
        public StandardTextView()
        {
            InitializeComponent();
        }
    }
}
