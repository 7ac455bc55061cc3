/*
 * Supplies a fixed text for the grid search panel caption key and passes every other key to the
 * Telerik base manager.
 */
using Telerik.Windows.Controls;

namespace Mobiles.Localization {
    public class CustomLocalizationManager : LocalizationManager {
        public override string GetStringOverride(string key) {
            switch (key) {
                case "GridViewSearchPanelTopText":
                    return "Søg";
                default:
                    return base.GetStringOverride(key);
            }
        }
    }
}
