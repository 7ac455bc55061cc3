/*
 * Dialog user control whose code-behind only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Mobiles.Views.Dialogs;
public partial class AcceptExportView : UserControl
{
    public AcceptExportView()
    {
        InitializeComponent();
    }
}
