/*
 * Opens the whitelabel dialogs for editing one config value and for duplicating config values.
 * Each method builds a new dialog view model with the injected window manager, plus the config
 * service for the copy dialog. It then returns whatever that view model's Show call returns. No
 * dialog state is shared between calls.
 */
using Caliburn.Micro;
using WhitelabelService.Contracts.DTOs;
using WhitelabelsWPF.Interfaces;
using WhitelabelsWPF.Interfaces.Services;
using WhitelabelsWPF.Presentations;
using WhitelabelsWPF.ViewModels;
using WhitelabelsWPF.ViewModels.Dialogs;
using WPFDialogs.DialogResults;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using System.Windows;

namespace WhitelabelsWPF
{
    public class WhtelabelDialogHandler : IWhtelabelDialogHandler
    {
        private readonly IWindowManager windowManager;
        private readonly IWLWebsiteConfigService configService;

        public WhtelabelDialogHandler(IWindowManager windowManager, IWLWebsiteConfigService configService)
        {
            this.windowManager = windowManager;
            this.configService = configService;
        }

        public DialogResult<WLWebsiteConfigValue> ShowEdit(WLWebsiteConfigValue value, List<WLWebsiteConfigSimpleDTO> configs, string title, Theme theme)
        {
            // A new view model is created for each call, so no state from an earlier edit is
            // carried over.
            var viewModel = new WLWebsiteConfigValueDetailsViewModel(windowManager);
            return viewModel.Show(value, configs, title, theme);
        }

        public DialogResult<KeyValuePair<int, List<WLWebsiteConfigValue>>> ShowDuplicateValues(List<WLOperatorSimpleDTO> wlOperators, List<WLWebsiteConfigSimpleDTO> wlConfigs, List<WLWebsiteConfigValue> currentValues, int wlOperatorId, int websiteConfigId, string title, Theme theme)
        {
            // The config service is passed only to this dialog.
            var viewModel = new CopyWLWebsiteConfigValuesViewModel(windowManager, configService);
            return viewModel.Show(wlOperators, wlConfigs, currentValues, wlOperatorId, websiteConfigId, title, theme);
        }
    }
}
