/*
 * Code-behind for the card selection dialog; it only loads its XAML.
 */
namespace Mobiles.Views.Dialogs
{
    public partial class SelectCardsView
    {
        public SelectCardsView()
        {
            InitializeComponent();
        }
    }
}
