/*
 * Dialog view that translates its main grid once loaded and restricts typed text to digits.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Translations.WPF;

namespace Mobiles.Views.Dialogs;

public partial class MobileEventView : UserControl
{
    public MobileEventView()
    {
        InitializeComponent();
        // Translation is deferred to Loaded rather than done right after InitializeComponent.
        Loaded += MobileEventView_Loaded;
    }

    private void MobileEventView_Loaded(object sender, RoutedEventArgs e)
    {
        WPFFormTranslations.Translate(mainGrid);
    }

    /// <summary>
    /// Any non-digit in the composed text marks the input handled, so it is rejected whole: "42"
    /// passes, "4a" is blocked.
    /// </summary>
    private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
    {
        var regex = new Regex("[^0-9]+");
        e.Handled = regex.IsMatch(e.Text);
    }
}
