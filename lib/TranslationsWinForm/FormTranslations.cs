using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Translations;

namespace TranslationsWinForm
{
    /// <summary>
    /// Translates the fixed texts of WinForms screens: the texts set in the designer are the keys.
    /// The key of each text is kept beside its control or item, so translating again after a
    /// language change starts from the key, not from the previous translation.
    /// </summary>
    public static class FormTranslations
    {
        private class Key
        {
            public string Value;
            public string Text;
        }

        private static readonly ConditionalWeakTable<object, Key> keys = new ConditionalWeakTable<object, Key>();

        /// <summary>
        /// The translation of the text last set from a key; a text changed since then is the new key.
        /// </summary>
        private static string Translate(object owner, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            Key key = keys.GetValue(owner, o => new Key());
            if (key.Text != text)
            {
                key.Value = text;
            }

            key.Text = Translation.GetTranslation(key.Value);
            return key.Text;
        }

        /// <summary>
        /// Translates the control, its grid column headers and everything below it.
        /// </summary>
        public static void TranslateForm(this Control control)
        {
            control.Text = Translate(control, control.Text);
            if (control is RadGridView grid)
            {
                foreach (GridViewColumn column in grid.Columns)
                {
                    column.HeaderText = Translate(column, column.HeaderText);
                }
            }

            TranslateForm(control.Controls);
        }

        public static void TranslateForm(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                TranslateForm(control);
            }
        }

        public static void TranslateMenus(RadItemOwnerCollection items)
        {
            TranslateItems(items);
        }

        public static void TranslateRibbon(RadItemOwnerCollection tabs)
        {
            TranslateItems(tabs);
        }

        /// <summary>
        /// Translates the tool windows that exist; the shell passes those it hasn't made yet as null.
        /// </summary>
        public static void TranslateDockWindows(params ToolWindow[] windows)
        {
            foreach (ToolWindow window in windows)
            {
                if (window != null)
                {
                    TranslateForm(window);
                }
            }
        }

        /// <summary>
        /// The pivot writes its aggregated values in the culture of the current language.
        /// </summary>
        public static void SetPivotDataProviderCulture(RadPivotGrid pivotGrid)
        {
            if (pivotGrid.DataProvider != null)
            {
                pivotGrid.DataProvider.Culture = Translation.CurrentCulture;
            }
        }

        private static void TranslateItems(RadItemCollection items)
        {
            foreach (RadItem item in items)
            {
                TranslateElement(item);
            }
        }

        private static void TranslateElement(RadElement element)
        {
            if (element is RadItem item)
            {
                item.Text = Translate(item, item.Text);
            }

            foreach (RadElement child in element.Children)
            {
                TranslateElement(child);
            }
        }
    }
}
