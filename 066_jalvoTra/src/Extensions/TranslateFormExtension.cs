using System.Windows.Forms;
using TranslationsWinForm;

namespace jalvoTra
{
    /// <summary>The forms' `this.TranslateForm()`: translates the texts of a form or control and its children.</summary>
    public static class TranslateFormExtension
    {
        public static void TranslateForm(this Control control)
        {
            FormTranslations.TranslateForm(control);
        }
    }
}
