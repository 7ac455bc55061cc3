/*
 * Code-behind for a WPF user control with no logic of its own beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace zalmenix.OCH.View.OperatorInformation
{
    /// <summary>
    /// Interaction logic for OperatorInformationUserControl.xaml
    /// </summary>
    public partial class OperatorInformationUserControl : UserControl
    {
        public OperatorInformationUserControl()
        {
            InitializeComponent();
        }
    }
}
