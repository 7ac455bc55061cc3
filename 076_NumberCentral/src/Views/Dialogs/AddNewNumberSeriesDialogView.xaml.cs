/*
 * Code-behind for a WPF user control whose constructor only builds the layout declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace NumberCentral.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for AddNewNumberSeriesDialogView.xaml
    /// </summary>
    public partial class AddNewNumberSeriesDialogView : UserControl
    {
        public AddNewNumberSeriesDialogView()
        {
            InitializeComponent();
        }
    }
}
