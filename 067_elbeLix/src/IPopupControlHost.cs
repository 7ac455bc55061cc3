using System.Collections.Generic;

namespace elbeLix
{
    /// <summary>
    /// A combo that shows a company search control in a RibbonCompanyPopupControl. The search
    /// control hands the picked company back through it, and the popup tells it when it closed.
    /// </summary>
    public interface IPopupControlHost
    {
        object SelectedItem { get; }

        void SetSelectedItem(object item);

        void OnCompanyRefreshed(List<Company> newlist);

        void HideDropDown();
    }
}
