// Stand-in for Telerik's WinForms ShapedForm: the theme name the screens set (themes have no
// effect in the stand-in). Needs "public partial class ShapedForm" in UI/Forms.cs.
namespace Telerik.WinControls.UI
{
    public partial class ShapedForm
    {
        public string ThemeName { get; set; }
    }
}
