/*
 * A modal editor for one Mobile item: Show copies the item, the company and product lists and the
 * theme into bindable properties, opens a window through the window manager, then returns the
 * response field once the dialog closes. Ok and Cancel store the response before closing.
 * DisposeView clears the item and closes without touching the response, so Show returns whatever
 * response already holds. The two cost handlers hand recalculation to the Mobile itself.
 */
using System.Collections.Generic;
using System.Windows;
using Caliburn.Micro;
using CashReseller.Contracts.DTOs;
using CompanyService.Contracts.DTOs;
using Reseller.Presentations;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Layout;

namespace Reseller.ViewModels;

public class ResellerMobileDetailViewModel : Screen
{
    public ResellerMobileDetailViewModel(IWindowManager windowManager)
    {
        this.windowManager = windowManager;
    }

    public ITranslateView TranslateView { get; set; }

    public bool ShowBusyIndicator
    {
        get => showBusyIndicator;
        set
        {
            // Skips the change notification when the value is unchanged; the other setters follow
            // the same pattern.
            if (showBusyIndicator == value) return;
            showBusyIndicator = value;
            NotifyOfPropertyChange(() => ShowBusyIndicator);
        }
    }

    public virtual Theme TelerikTheme
    {
        get => telerikTheme;
        set
        {
            if (telerikTheme == value) return;
            telerikTheme = value;
            // A theme change also recomputes the label colour from the theme's name, before
            // TelerikTheme itself is announced.
            ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
            NotifyOfPropertyChange(() => TelerikTheme);
        }
    }

    public Mobile SelectedConfigValue
    {
        get => selectedConfigValue;
        set
        {
            if (selectedConfigValue == value) return;
            selectedConfigValue = value;
            NotifyOfPropertyChange(() => SelectedConfigValue);
        }
    }

    public List<CompanySimpleDTO> Companies
    {
        get => companies;
        set
        {
            if (companies == value) return;
            companies = value;
            NotifyOfPropertyChange(() => Companies);
        }
    }

    public List<ProductDTO> Products
    {
        get => products;
        set
        {
            if (products == value) return;
            products = value;
            NotifyOfPropertyChange(() => Products);
        }
    }

    public string ThemeColor
    {
        get => themeColor;
        set
        {
            if (themeColor == value) return;
            themeColor = value;
            NotifyOfPropertyChange(() => ThemeColor);
        }
    }

    public bool ShowButtons
    {
        get => showButtons;
        set
        {
            if (value == showButtons) return;
            showButtons = value;
            NotifyOfPropertyChange(() => ShowButtons);
        }
    }

    public void Ok()
    {
        // The OK result carries the edited item back to the caller of Show.
        response =
            new DialogResult<Mobile>(System.Windows.Forms.DialogResult.OK,
                SelectedConfigValue);

        TryClose(true);
    }

    public void Cancel()
    {
        response =
            new DialogResult<Mobile>(System.Windows.Forms.DialogResult.Cancel,
                SelectedConfigValue);
        // Cancel still returns the item, so callers must check the result code, not just the
        // value.
        TryClose(null);
    }

    public void DisposeView()
    {
        // Clearing the item before closing leaves the window with no edited value bound.
        SelectedConfigValue = null;
        TryClose(null);
    }

    public void TranslateNow()
    {
        TranslateView.TranslateNow();
    }

    public DialogResult<Mobile> Show(Mobile value, List<CompanySimpleDTO> companies, List<ProductDTO> products, string title,
        Theme theme)
    {
        SelectedConfigValue = value;
        Companies = companies;
        Products = products;
        TelerikTheme = theme;
        // This runs after TelerikTheme is set, so it replaces the colour that setter derived from
        // the theme.
        ThemeColor = WpfHelperMethods.GetLabelColor("");
        ShowButtons = true;
        // The window manager applies each property of this object to the window it creates.
        dynamic settings = new System.Dynamic.ExpandoObject();
        settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
        settings.ShowInTaskbar = true;
        settings.Title = title;
        settings.WindowState = WindowState.Normal;
        settings.ResizeMode = ResizeMode.NoResize;
        settings.MinWidth = 300;
        // ShowDialog blocks until the window closes, so response has been written by Ok or Cancel
        // when it is read next.
        windowManager.ShowDialog(this, null, settings);
        return response;
    }

    public void CostPriceChanged()
    {
        // Does nothing when no item is loaded.
        SelectedConfigValue?.CalculateCostPricePercentage();
    }

    public void CostPricePercentChanged()
    {
        SelectedConfigValue?.CalculateCostPrice();
    }

    private readonly IWindowManager windowManager;
    /// <summary>
    /// Not reset at the start of Show, so it can carry a result from an earlier dialog.
    /// </summary>
    private DialogResult<Mobile> response;
    private bool showBusyIndicator;
    private Mobile selectedConfigValue;
    private List<CompanySimpleDTO> companies;
    private List<ProductDTO> products = new();
    private string themeColor;
    private bool showButtons = false;

    #region TelerikTheme

    private Theme telerikTheme = null;

    #endregion
}
