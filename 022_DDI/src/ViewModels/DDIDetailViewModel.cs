/*
 * Backs a modal detail dialog for one DisplayDDI record. ShowAsync loads the record, awaits a
 * lookup of its company's anonymous-inbound-calls setting through the client, then blocks in
 * ShowDialog until Ok, Cancel or DisposeView closes the window, and returns the response those
 * methods stored. Edits made in the view's controls reach ChangedDetails, which forwards the
 * record Id, the control's name and its value as text to the attached list view model.
 * LoadSeletedDDI re-reads the record from that list's rows by SelectedDDIId, so ListViewModel and
 * SelectedDDIId must be set before it runs.
 */
using ApiClients.CompanyServiceAPI;
using Authentication;
using CommonDTO;
using DDI.DialogResults;
using DDI.Presentation;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Dynamic;
using Caliburn.Micro;

namespace DDI.ViewModels;

public class DDIDetailViewModel : Screen
{
    private readonly IWindowManager windowManager;
    private readonly ITokenManager tokenManager;
    private readonly ICompanyAnonymousCallsClient companyAnonymousCallsClient;
    /// <summary>
    /// Set only by Ok and Cancel and returned by ShowAsync after the dialog closes, so it stays
    /// null if neither ran on this instance.
    /// </summary>
    private DialogResult<DisplayDDI>? response;
    private Telerik.Windows.Controls.Theme? telerikTheme = null;
    private bool showBusyIndicator;
    private DisplayDDI? selectedDDI;
    private List<Company>? companies;
    private List<Employee>? employees;
    private string themeColor;
    private DDIListViewModel listViewModel;
    private bool showButtons = false;
    private int selectedDDIId;
    /// <summary>
    /// Starts true; ShowAsync turns it false when the company lookup reports anonymous inbound
    /// calls, and nothing in this class turns it back.
    /// </summary>
    private bool companyAnonymousInboundCalls = true;

    public DDIDetailViewModel(IWindowManager windowManager, ITokenManager tokenManager, ICompanyAnonymousCallsClient companyAnonymousCallsClient)
    {
        this.windowManager = windowManager;
        this.tokenManager = tokenManager;
        this.companyAnonymousCallsClient = companyAnonymousCallsClient;
    }

    public WpfControls.Layout.ITranslateView? TranslateView { get; set; }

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

    public virtual Telerik.Windows.Controls.Theme TelerikTheme
    {
        get => telerikTheme;
        set
        {
            if (telerikTheme == value)
                return;

            telerikTheme = value;
            // The label color is derived from the theme's name, so changing the theme also raises
            // ThemeColor's notification before TelerikTheme's own.
            ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
            NotifyOfPropertyChange(() => TelerikTheme);
        }
    }

    public DisplayDDI? SelectedDDI
    {
        get => selectedDDI;
        set
        {
            if (selectedDDI == value)
                return;

            selectedDDI = value;
            NotifyOfPropertyChange(() => SelectedDDI);
        }
    }

    public List<Company>? Companies
    {
        get => companies;
        set
        {
            if (companies == value)
                return;

            companies = value;
            NotifyOfPropertyChange(() => Companies);
        }
    }

    public List<Employee>? Employees
    {
        get => employees;
        set
        {
            if (employees == value) return;
            employees = value;
            NotifyOfPropertyChange(() => Employees);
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

    public DDIListViewModel ListViewModel
    {
        get => listViewModel;
        set
        {
            // Raises no change notification, because it is only a reference used by ChangedDetails
            // and LoadSeletedDDI, not a bound value.
            if (listViewModel == value) return;
            listViewModel = value;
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

    public int SelectedDDIId
    {
        get => selectedDDIId;
        set => selectedDDIId = value;
    }

    public bool CanUserNotChangeInvoiceDate
    {
        // Inverted permission: true locks the invoice date, which is the result when there is no
        // token manager or the employee lacks the function; the setter discards any value.
        get { return tokenManager==null? true: !tokenManager.ValidateEmployeeAccessToFunction(EmployeeFunctionality.UserCanChangeDDIInvoiceDate); }
        set { }
    }

    public bool CompanyAnonymousInboundCalls { get { return companyAnonymousInboundCalls; } set { companyAnonymousInboundCalls = value;} }
    
    public void ChangedDetails(FrameworkElement element)
    {
        // Edits are dropped while no record is shown or while the busy indicator is up.
        if (SelectedDDI == null || ShowBusyIndicator)
            return;

        string Property = null;
        string NewValue = null;

        // The control's Name is used as the property name; for a control of any other type both
        // stay null and are still forwarded.
        if (element as TextBox is TextBox textBox)
        {
            Property = textBox.Name;
            NewValue = textBox.Text;
        }
        else if (element as CheckBox is CheckBox checkBox)
        {
            Property = checkBox.Name;
            // An indeterminate checkbox (IsChecked null) is reported as "False", the same as
            // unchecked.
            NewValue = checkBox.IsChecked.HasValue ? checkBox.IsChecked.Value.ToString() : false.ToString();
        }
        else if (element as RadComboBox is RadComboBox comboBox)
        {
            Property = comboBox.Name;
            NewValue = comboBox.SelectedValue?.ToString();
        }
        else if (element as RadDateTimePicker is RadDateTimePicker dateTimePicker)
        {
            Property = dateTimePicker.Name;
            NewValue = dateTimePicker.SelectedValue.ToString();
        }

        // Without an attached list the edit is not recorded anywhere.
        if(ListViewModel != null) { 
            ListViewModel.HandleDetailChanged(SelectedDDI.Id, Property, NewValue);
        }
    }

    public void Ok()
    {
        response = new DialogResult<DisplayDDI>(System.Windows.Forms.DialogResult.OK, SelectedDDI);

        // Ok closes with dialog result true, while Cancel closes without one.
        TryClose(true);
    }

    public void Cancel()
    {
        response = new DialogResult<DisplayDDI>(System.Windows.Forms.DialogResult.Cancel, SelectedDDI);

        TryClose();
    }

    public void DisposeView()
    {
        // Stores no response, so ShowAsync returns whatever response this instance already held.
        SelectedDDI = null;

        TryClose();
    }

    public void TranslateNow()
    {
        TranslateView.TranslateNow();
    }

    public async Task<DialogResult<DisplayDDI>?> ShowAsync( DisplayDDI? value, string title, Theme theme)
    {
        SelectedDDI = value;
        ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor("");
        ShowButtons = true;

        // Caliburn applies each member of this object to the window as a property of the same
        // name.
        dynamic settings = new ExpandoObject();
        settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
        settings.ShowInTaskbar = true;
        settings.Title = title;
        settings.WindowState = WindowState.Normal;

        settings.ResizeMode = ResizeMode.NoResize;
        settings.MinWidth = 350;
        settings.MaxHeight = 450;

        // The lookup finishes before the window opens, so the flag is settled when bindings first
        // read it; value must not be null here.
        var isAnonymous = await CheckCompanyAnonymousInboundCalls(value.company);

        if (isAnonymous)
        {
            CompanyAnonymousInboundCalls = false;
        }
        // ShowDialog blocks until the window closes, by which time Ok or Cancel has set response.
        windowManager.ShowDialog(this, null, settings);
        
        return response;
    }

    public Task LoadSeletedDDI()
    {
        // Clearing first makes the setter notify even when the lookup finds the same instance,
        // because it returns early on an equal reference.
        SelectedDDI = null;
        // FirstOrDefault leaves SelectedDDI null when no row has the requested Id.
        SelectedDDI = ListViewModel != null? ListViewModel.DDIRows.Where(e => e.Id == SelectedDDIId).FirstOrDefault() :null;
        return Task.FromResult(SelectedDDI);
    }

    public async Task<bool> CheckCompanyAnonymousInboundCalls(int companyID)
    {
        var response = await companyAnonymousCallsClient.GetCompanyAnonymousCalls(companyID);

        // A failed call is treated like a company without anonymous inbound calls and yields
        // false.
        if (response.Success)
        {
            return response.Data.AnonymousInboundCalls;
        }

        return false;
    }
}
