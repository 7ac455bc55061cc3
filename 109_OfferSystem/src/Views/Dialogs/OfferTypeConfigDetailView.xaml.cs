/*
 * Code-behind for an offer type settings view that keeps a bound text box to digits only.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace OfferSystem.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for OfferTypeConfigDetailView.xaml
    /// </summary>
    public partial class OfferTypeConfigDetailView : UserControl
    {
        private readonly Regex number = new Regex("[^0-9]+", RegexOptions.Compiled);
        public OfferTypeConfigDetailView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Marking the event handled drops the typed text if it holds any non-digit: '7' goes
        /// through, '7a' is refused.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = number.IsMatch(e.Text);
        }
    }
}
