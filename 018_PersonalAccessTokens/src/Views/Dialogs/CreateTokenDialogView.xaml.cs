/*
 * Code-behind for the dialog control used to create or edit a token. The constructor builds the
 * XAML content, and the two context-menu handlers take no action here.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace PersonalAccessTokens.Views.Dialogs
{
    public partial class CreateTokenDialogView : UserControl
    {
        public CreateTokenDialogView()
        {
            InitializeComponent();
        }

        private void TokenContextMenu_Opened(object sender, RoutedEventArgs e)
        {
           
        }

        private void TokenContextMenu_ItemClick(object sender, RadRoutedEventArgs e)
        {
           
        }
    }
}
