/*
 * Overrides Telerik grid localization: the search panel's top text and the always-visible new-row
 * text get fixed strings, and any other key falls back to the base manager's lookup.
 */
using Telerik.Windows.Controls;

namespace CustomerContracts.Layout.Localization
{
    public class CustomLocalizationManager : LocalizationManager
    {
        public override string GetStringOverride(string key)
        {
            switch(key)
            {
                case "GridViewSearchPanelTopText":
                    return $"Søg";
                case "GridViewAlwaysVisibleNewRow":
                    return $"Tilføj ny";
            }
            return base.GetStringOverride(key);
        }
    }
}
