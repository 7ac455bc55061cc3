/*
 * Code-behind for a WPF user control; its constructor does nothing beyond building the
 * XAML-declared layout.
 */
using System.Windows.Controls;

namespace NumberCentral.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for MoveNumberWLDialogView.xaml
    /// </summary>
    public partial class MoveNumberWLDialogView : UserControl
    {
        public MoveNumberWLDialogView()
        {
            InitializeComponent();
        }
    }
}
