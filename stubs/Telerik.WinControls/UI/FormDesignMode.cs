// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): the form's design-mode flag.
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    public partial class RadFormControlBase
    {
        /// <summary>True while the form is open in a designer rather than running.</summary>
        public bool IsDesignMode => DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime;
    }
}
