/*
 * Drives a modal dialog that copies a set of website-config values to a chosen website. Show seeds
 * the operator and website lists and selections and stores the values to copy. It then opens the
 * window through Caliburn's window manager and returns the response field once the window closes.
 * Changing the operator reloads its websites from the config service. Ok clones each value onto
 * the selected website and returns them with the operator id, while Cancel returns the same pair
 * marked Cancel.
 */
using AutoMapper;
using Caliburn.Micro;
using Telerik.Windows.Controls;
using WhitelabelService.Contracts.DTOs;
using WhitelabelsWPF.Interfaces.Services;
using WhitelabelsWPF.Presentations;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Layout;
using WpfControls.Locators;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace WhitelabelsWPF.ViewModels.Dialogs;

public class CopyWLWebsiteConfigValuesViewModel : Screen
{
    #region Private variables

    private readonly IWindowManager windowManager;
    private readonly IWLWebsiteConfigService configService;
    /// <summary>
    /// Set only by Ok and Cancel; if the window closes any other way, Show returns whatever this
    /// holds, which is null on a fresh instance.
    /// </summary>
    private DialogResult<KeyValuePair<int, List<WLWebsiteConfigValue>>> response;

    private bool showBusyIndicator;
    private string themeColor;
    private Theme telerikTheme = null;

    private List<WLOperatorSimpleDTO> wlOperators;
    private WLOperatorSimpleDTO selectedWLOperator;
    private List<WLWebsiteConfigSimpleDTO> wlConfigs = new();
    private WLWebsiteConfigSimpleDTO selectedWLConfig;

    /// <summary>
    /// Receives the copies built in Ok and is returned in both Ok's and Cancel's result.
    /// </summary>
    private List<WLWebsiteConfigValue> websiteConfigValues = new();
    /// <summary>
    /// Values to copy, supplied by Show and read in Ok.
    /// </summary>
    private List<WLWebsiteConfigValue> currentWebsiteConfigValues = new();
    #endregion

    #region Constructors

    public CopyWLWebsiteConfigValuesViewModel(IWindowManager windowManager, IWLWebsiteConfigService configService)
    {
        this.windowManager = windowManager;
        this.configService = configService;
    }
    #endregion

    #region Public properties

    public ITranslateView TranslateView { get; set; }

    public bool ShowBusyIndicator
    {
        get => showBusyIndicator;
        set
        {
            if (showBusyIndicator == value)
                return;
            showBusyIndicator = value;
            NotifyOfPropertyChange(() => ShowBusyIndicator);
        }
    }

    public virtual Theme TelerikTheme
    {
        get => telerikTheme;
        set
        {
            if (Equals(telerikTheme, value))
                return;
            telerikTheme = value;
            // ThemeColor is recomputed from the theme's string name before the TelerikTheme change
            // is announced.
            ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
            NotifyOfPropertyChange(() => TelerikTheme);
        }
    }

    public string ThemeColor
    {
        get => themeColor;
        set
        {
            if (themeColor == value)
                return;
            themeColor = value;
            NotifyOfPropertyChange(() => ThemeColor);
        }
    }

    public List<WLOperatorSimpleDTO> WLOperators
    {
        get => wlOperators;
        set
        {
            if (Equals(wlOperators, value)) return;
            wlOperators = value;
            NotifyOfPropertyChange(() => WLOperators);
        }
    }

    public WLOperatorSimpleDTO SelectedWLOperator
    {
        get => selectedWLOperator;
        set
        {
            if (value == selectedWLOperator) return;
            selectedWLOperator = value;
            NotifyOfPropertyChange(() => SelectedWLOperator);
        }
    }

    public List<WLWebsiteConfigSimpleDTO> WLConfigs
    {
        get => wlConfigs;
        set
        {
            if (Equals(wlConfigs, value)) return;
            wlConfigs = value;
            NotifyOfPropertyChange(() => WLConfigs);
        }
    }

    public WLWebsiteConfigSimpleDTO SelectedWLConfig
    {
        get => selectedWLConfig;
        set
        {
            if (value == selectedWLConfig) return;
            selectedWLConfig = value;
            NotifyOfPropertyChange(() => SelectedWLConfig);
        }
    }
    #endregion

    #region Public functions

    public async void WLOperatorChanged()
    {
        // SelectedWLOperator must be non-null; if the service reports failure, the previous
        // website list and selection stay as they were.
        var response = await configService.GetWLWebsiteConfigSimples(SelectedWLOperator.Id);
        if (!response.Success) return;

        WLConfigs = response.Data;
        // FirstOrDefault yields null for an operator with no websites, and Ok then does nothing
        // until a website is selected.
        SelectedWLConfig = response.Data.FirstOrDefault();
    }

    /// <summary>
    /// Method ok: Multi purpose method that has all the businessLogic run on Ok button clicked
    /// </summary>
    public void Ok()
    {
        // Without a target website there is nothing to point the copies at, so Ok leaves the
        // dialog open.
        if (SelectedWLConfig == null) return;

        foreach (var item in currentWebsiteConfigValues)
        {
            var newValue = new WLWebsiteConfigValue();
            ObjectManipulator.CopyProperties(item, newValue);
            // Id is reset to 0 so a copy does not carry the source record's identity, and it is
            // retargeted to the selected website. For example, three values from website 4 with
            // website 9 selected yield three copies with Id 0 and WLWebsiteConfigId 9.
            newValue.Id = 0;
            newValue.WLWebsiteConfigId = SelectedWLConfig.Id;
            newValue.WLWebsiteConfigName = SelectedWLConfig.Subdomain;
            websiteConfigValues.Add(newValue);
        }

        // Pairs the selected operator's id with the copies; TryClose(true) closes the window with
        // a true dialog result.
        response = new(System.Windows.Forms.DialogResult.OK, new(SelectedWLOperator.Id, websiteConfigValues));

        TryClose(true);
    }

    /// <summary>
    /// Method Cancel: Multi purpose method that has all the businessLogic run on Cancel button clicked
    /// </summary>
    public void Cancel()
    {
        // Returns the operator id and the copy list here too, so callers tell the outcomes apart
        // by the Cancel result; SelectedWLOperator must be non-null.
        response = new(System.Windows.Forms.DialogResult.Cancel, new(SelectedWLOperator.Id, websiteConfigValues));

        TryClose();
    }

    public void TranslateNow()
    {
        // TranslateView has no default and must be assigned before this is called.
        TranslateView.TranslateNow();
    }

    public DialogResult<KeyValuePair<int, List<WLWebsiteConfigValue>>> Show(
        List<WLOperatorSimpleDTO> wlOperators,
        List<WLWebsiteConfigSimpleDTO> wlConfigs,
        List<WLWebsiteConfigValue> currentValues,
        int wlOperatorId,
        int websiteConfigId,
        string title,
        Theme theme)
    {
        // An id that is not in its list leaves that selection null; a null website makes Ok do
        // nothing until one is picked.
        SelectedWLOperator = wlOperators.Where(x => x.Id == wlOperatorId).FirstOrDefault();
        SelectedWLConfig = wlConfigs.Where(x => x.Id == websiteConfigId).FirstOrDefault();
        WLOperators = wlOperators;
        WLConfigs = wlConfigs;
        currentWebsiteConfigValues = currentValues;

        ThemeColor = WpfHelperMethods.GetLabelColor("");

        // Caliburn applies these dynamic settings as properties on the created Window, and
        // NoResize with MinWidth 300 fixes its sizing.
        dynamic settings = new System.Dynamic.ExpandoObject();
        settings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
        settings.ShowInTaskbar = true;
        settings.Title = title;
        settings.WindowState = System.Windows.WindowState.Normal;
        settings.ResizeMode = System.Windows.ResizeMode.NoResize;
        settings.MinWidth = 300;

        // ShowDialog returns only after the window closes, so response is read after Ok, Cancel or
        // any other close.
        windowManager.ShowDialog(this, null, settings);

        return response;
    }
    #endregion
}
