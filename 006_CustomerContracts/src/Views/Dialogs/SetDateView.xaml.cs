/*
 * Code-behind for a user control that only loads its XAML content.
 */
using System.Windows.Controls;

namespace CustomerContracts.Views.Dialogs
{
    public partial class SetDateView : UserControl
    {
        public SetDateView()
        {
            InitializeComponent();
        }
    }
}
