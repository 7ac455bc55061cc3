/*
 * Walks a panel's children and replaces display text in place with the result of
 * Translation.GetTranslation. Nested Grid panels are handled by recursing into their Children, but
 * no other container type is entered. It translates RadGridView column headers, the Content of
 * CheckBox and both Label types, and the RadComboBox clear-selection button content. Any other
 * element is left unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Translations;

namespace WpfControls.Layout
{
    public static class TranslationExtension
    {
        public static void Translate(this UIElementCollection children)
        {
            foreach (UIElement ui in children)
            {
                if (ui is Grid)
                {
                    var item = ui as Grid;
                    item.Children.Translate();
                }
                else if (ui is RadGridView)
                {
                    var item = ui as RadGridView;
                    foreach (var col in item.Columns)
                    {
                        // Columns without a header are skipped, so GetTranslation is never called
                        // for them.
                        if (col.Header == null) continue;
                        col.Header = Translation.GetTranslation(col.Header);
                    }
                }
                else if (ui is CheckBox)
                {
                    var item = ui as CheckBox;
                    item.Content = Translation.GetTranslation(item.Content);
                }
                else if (ui is RadComboBox)
                {
                    var item = ui as RadComboBox;
                    item.ClearSelectionButtonContent = Translation.GetTranslation(item.ClearSelectionButtonContent);
                }
                else if (ui is System.Windows.Controls.Label)
                {
                    var item = ui as System.Windows.Controls.Label;
                    item.Content = Translation.GetTranslation(item.Content);
                }
                else if (ui is Telerik.Windows.Controls.Label)
                {
                    var item = ui as Telerik.Windows.Controls.Label;
                    item.Content = Translation.GetTranslation(item.Content);
                }
            }
        }
    }
}
