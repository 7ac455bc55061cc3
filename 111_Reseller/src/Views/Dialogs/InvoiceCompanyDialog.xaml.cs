/*
 * Code-behind for the InvoiceCompanyDialog user control, which only loads its XAML-defined content
 * when constructed.
 */
using System.Windows;
using System.Windows.Controls;

using Reseller.ViewModels.Dialogs;

namespace Reseller.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for InvoiceCompanyDialog.xaml
    /// </summary>
    public partial class InvoiceCompanyDialogView : UserControl
    {
        public InvoiceCompanyDialogView()
        {
            InitializeComponent();
        }
    }
}
