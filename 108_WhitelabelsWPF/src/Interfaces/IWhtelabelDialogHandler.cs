/*
 * Declares the two dialogs of the website config value screens. Each takes a window title and a
 * Telerik theme and returns a DialogResult: the edited value, or for ShowDuplicateValues a pair of
 * an int key and a list of values.
 */
using System.Collections.Generic;
using Telerik.Windows.Controls;
using WhitelabelService.Contracts.DTOs;
using WhitelabelsWPF.Presentations;
using WPFDialogs.DialogResults;

namespace WhitelabelsWPF.Interfaces
{
    public interface IWhtelabelDialogHandler
    {
        DialogResult<WLWebsiteConfigValue> ShowEdit(WLWebsiteConfigValue value, List<WLWebsiteConfigSimpleDTO> configs, string title, Theme theme);

        DialogResult<KeyValuePair<int, List<WLWebsiteConfigValue>>> ShowDuplicateValues(List<WLOperatorSimpleDTO> wlOperators, List<WLWebsiteConfigSimpleDTO> wlConfigs, List<WLWebsiteConfigValue> currentValues, int wlOperatorId, int websiteConfigId, string title, Theme theme);
    }
}
