/*
 * Modal dialog for changing the product group of a WLSummarySetting. Show loads the groups and the
 * setting, preselects the group whose Id matches the setting's ProductGroupId, then blocks in the
 * window manager. While it is open, the selection handler writes straight into the setting object
 * the caller passed in, and Ok or Cancel records the result that Show returns after the window
 * closes.
 */
using Butterfly.Contracts.DTOs;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;

using Caliburn.Micro;
using CustomerContracts.Layout;
using CustomerContracts.Model;
using WPFDialogs;
using WPFDialogs.DialogResults;

namespace CustomerContracts.ViewModels.Dialogs;

public  class WLSummaryViewModel : Screen
{
    private readonly IWindowManager windowManager;
    /// <summary>
    /// Stays null until Ok or Cancel runs, so closing the window another way on first use makes
    /// Show return null.
    /// </summary>
    private DialogResult<WLSummarySetting> response;

    private ObservableCollection<ProductGroupDTO> productGroups;
    private WLSummarySetting setting;
    private ProductGroupDTO selectedProductGroup;

    public WLSummaryViewModel(IWindowManager windowManager)
    {
        this.windowManager = windowManager;        
    }
    public ObservableCollection<ProductGroupDTO> ProductGroups
    {
        get { return productGroups; }
        set
        {
            if (productGroups == value)
                return;

            productGroups = value;
            NotifyOfPropertyChange(() => ProductGroups);
        }
    }    
    public ProductGroupDTO SelectedProductGroup
    {
        get { return selectedProductGroup; }
        set
        {
            if (selectedProductGroup == value)
                return;

            selectedProductGroup = value;
            NotifyOfPropertyChange(() => SelectedProductGroup);            
        }
    }

    /// <summary>
    /// Writes the chosen group into the setting and marks it Modified. Settings in the Added state
    /// take the new id but keep that state, so a new setting is still saved as an insert.
    /// </summary>
    public void ProductGroupSelectionChanged(RadComboBox combobox, System.Windows.Controls.SelectionChangedEventArgs e)
    {
        // Null when Show found no matching group or the selection was cleared; the setting then
        // keeps its old group id.
        if (SelectedProductGroup == null)
            return;

        Setting.ProductGroupId = SelectedProductGroup.Id;
        if (Setting.ObjectState == ObjectState.Added)
            return;

        Setting.ObjectState = ObjectState.Modified;

    }
    public WLSummarySetting Setting
    {
        get { return setting; }
        set
        {
            if (setting == value)
                return;

            setting = value;
            NotifyOfPropertyChange(() => Setting);
        }
    }

    public string LabelProductGroup
    {
        get { return Translations.Translation.GetTranslation("Product Group"); }        
    }

    public void Ok()
    {
        response = new DialogResult<WLSummarySetting>(System.Windows.Forms.DialogResult.OK, this.Setting);
        TryClose(true);
    }

    public void Cancel()
    {
        // Cancel still returns the same Setting instance, and any group change made by the
        // selection handler has already been written to it, so a caller reading the setting after
        // Cancel sees that edit.
        response = new DialogResult<WLSummarySetting>(System.Windows.Forms.DialogResult.Cancel, this.Setting);
        TryClose(false);
    }


    public DialogResult<WLSummarySetting> Show(ObservableCollection<ProductGroupDTO> productGroups, string title, WLSummarySetting setting)
    {
        this.ProductGroups = productGroups;
        this.Setting = setting;

        // FirstOrDefault yields null when no group has the setting's ProductGroupId, so no group
        // is preselected.
        this.SelectedProductGroup = productGroups.Where(x => x.Id == setting.ProductGroupId).FirstOrDefault();
        this.Setting.ObjectState = setting.ObjectState;
        dynamic dialogSettings = new System.Dynamic.ExpandoObject();
        dialogSettings.WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
        dialogSettings.ShowInTaskbar = true;
        dialogSettings.Title = title;
        dialogSettings.WindowState = System.Windows.WindowState.Normal;
        dialogSettings.ResizeMode = System.Windows.ResizeMode.NoResize;
        dialogSettings.MinWidth = 300;
        // Returns only after the window closes, by which time Ok or Cancel has set response if
        // either was used.
        windowManager.ShowDialog(this, null, dialogSettings);
        return this.response;
    }
}
