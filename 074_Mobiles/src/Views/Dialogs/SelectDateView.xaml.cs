/*
 * Code-behind for the date selection dialog; it only loads its XAML.
 */
using Mobiles.ViewModels;
using System.Windows;

namespace Mobiles.Views.Dialogs
{
    public partial class SelectDateView
    {
        public SelectDateView()
        {
            InitializeComponent();
        }
    }
}
