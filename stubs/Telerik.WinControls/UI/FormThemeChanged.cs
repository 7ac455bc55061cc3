// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): the form's theme-changed hook.
namespace Telerik.WinControls.UI
{
    public partial class RadFormControlBase
    {
        /// <summary>
        /// Called when the form's theme changes; a form that restyles itself overrides it. (This
        /// stand-in's ThemeName is a plain property, so nothing calls it yet.)
        /// </summary>
        protected virtual void OnThemeChanged()
        {
        }
    }
}
