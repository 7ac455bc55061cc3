/*
 * Code-behind for the event management screen that only loads its XAML in the constructor.
 */
using System.Windows.Controls;
using EventManagement.ViewModels;

namespace EventManagement.Views
{
    /// <summary>
    /// Interaction logic for EventManagementView.xaml
    /// </summary>
    public partial class EventManagementView : UserControl
    {
        public EventManagementView()
        {
            InitializeComponent();
        }
    }
}
