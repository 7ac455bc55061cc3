/*
 * Code-behind for the regenerate-token dialog control; it only builds the XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace PersonalAccessTokens.Views.Dialogs
{
    public partial class RegenerateTokenDialogView : UserControl
    {
        public RegenerateTokenDialogView()
        {
            InitializeComponent();
        }
    }
}
