/*
 * Hosts an employee-signer list in a form and keeps a separate detail view showing the selected
 * signer together with the list's Employees. After load, the view model receives the current
 * company, the whitelabel company and the form's load-time and close handlers. Once the main view
 * has loaded, OnBootStrapperViewLoaded subscribes for SelectionChangedEvent, applies layout text
 * held in layout, reruns a pending search and creates the detail bootstrapper if none exists.
 * Employees and the selected signer are passed to the detail view model when its view loads and on
 * each selection change while the details window is open.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autofac;
using Events;
using Events.Delegates;
using OfferSystem.ViewModels;
using OfferSystem.ViewModels.Dialogs;
using WpfWinforms;

namespace jalvoTra;
public class OfferEmployeeSignerListView : WpfForm<EmployeeSignerListViewModel>, ISupportLayoutSerialize, Caliburn.Micro.IHandle<SelectionChangedEvent>
{
    /// <summary>
    /// Hosts the detail view model. It is null until OnBootStrapperViewLoaded or
    /// GetCustomToolWindowContent creates it, so callers check it first.
    /// </summary>
    protected WinformsCaliburnBootstrapper<EmployeeSignerDetailViewModel> detailsBootStrapper;

    /// <summary>
    /// Set once the main view has loaded. Until then SetLayoutData only buffers its text.
    /// </summary>
    private bool bootStrapperIsReady = false;
    /// <summary>
    /// Layout text held until the view is ready, then applied and cleared.
    /// </summary>
    private string layout = null;

    private System.ComponentModel.IContainer components = null;

    public OfferEmployeeSignerListView(Autofac.IContainer container) : base(container)
    {
        
    }

    public override void WPF_LoadCompleted()
    {
        ViewModel.CompanyId = Helper.CurrentCompany;
        // Besides the current company, this list also needs the whitelabel company id before base
        // loading runs.
        ViewModel.WhitelabelCompanyId = Helper.GetWhitelabelCompanyId();
        ViewModel.ShowLoadedEvent += ShowLoadTime;
        ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;

        base.WPF_LoadCompleted();
    }

    protected override void OnBootStrapperViewLoaded()
    {
        base.OnBootStrapperViewLoaded();
        EventSender.Subscribe(this);
        OnThemeChanged();
                        
        // The flag is set before the buffered layout is replayed, so SetLayoutData applies it
        // instead of storing it again.
        bootStrapperIsReady = true;
        if (!string.IsNullOrWhiteSpace(layout))
        {
            SetLayoutData(layout);
            layout = null;
        }
        OnThemeChanged();
                
        // Search-box text present at load is rerun, so the list opens filtered. Blank text is
        // skipped.
        string text = RadProgram.Search;
        if (!string.IsNullOrWhiteSpace(text))
        {
            RadProgram.Search = text;
            OnRefreshBySearchBox(text);
        }

        // The detail bootstrapper is built only once here, and its ViewLoaded handler finishes the
        // setup.
        if (detailsBootStrapper == null)
        {
            detailsBootStrapper = new WinformsCaliburnBootstrapper<EmployeeSignerDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
            detailsBootStrapper.DisplayView();
            detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
            detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
        }
    }

    /// <summary>
    /// Reads the view model's layout stream as text. Returns an empty string without a view model
    /// or stream.
    /// </summary>
    public string GetLayoutData()
    {
        string layoutSettings = "";

        if(ViewModel != null)
        {
            Stream stream = ViewModel.GetLayout();

            if(stream != null )
            {
                StreamReader sr = new StreamReader(stream);
                layoutSettings = sr.ReadToEnd();
            }
        }
                                                
        return layoutSettings;
    }

    /// <summary>
    /// Before the view is ready, the text is only kept, and the newest call replaces the older one.
    /// Afterwards, non-blank text is passed on as a UTF-8 memory stream.
    /// </summary>
    public void SetLayoutData(string layoutData)
    {
        if (!bootStrapperIsReady)
        {
            layout = layoutData;
        }
        else
        {
            if(ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                byte[] byteArray = Encoding.UTF8.GetBytes(layoutData);
                MemoryStream memoryStream = new MemoryStream(byteArray);

                ViewModel.SetLayout(memoryStream);
            }            
        }
    }

    /// <summary>
    /// True when the view model or signer list is missing, or when any signer's ObjectState is not
    /// Unchanged. For example, one deleted row among five gives true. The setter does nothing.
    /// </summary>
    public override bool HasChanges
    {
        get { return ViewModel == null || ViewModel.EmployeeSigners == null || ViewModel.EmployeeSigners.Any(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged); }
        set { }
    }

    private void ViewModel_CloseProgramEvent()
    {
        Close();
    }

    /// <summary>
    /// Shows the detail host and returns it for the tool window. When ToolWindowContent is set, it
    /// builds a new detail bootstrapper and hands it the list's Employees right away.
    /// </summary>
    public override Control GetCustomToolWindowContent()
    {
        RadProgram.DetailsElementHost.Visible = true;
        RadProgram.DetailsElementHost.AutoSize = false;

        if (RadProgram.ToolWindowContent != null)
        {
            detailsBootStrapper = new WinformsCaliburnBootstrapper<EmployeeSignerDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
            detailsBootStrapper.DisplayView();
            detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
            detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
            detailsBootStrapper.ViewModel.Employees = ViewModel.Employees;
        }

        return RadProgram.DetailsElementHost;
    }

    /// <summary>
    /// Sets the theme, the list view model and Employees, translates, and then sets the selected
    /// signer, all with the busy indicator on.
    /// </summary>
    private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
    {
        if (detailsBootStrapper?.ViewModel != null)
        {
            detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
            detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
            detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
            // Employees is assigned here, on tool-window creation and on each selection change, so
            // the detail view always works from the list view model's current Employees.
            detailsBootStrapper.ViewModel.Employees = ViewModel.Employees;
            detailsBootStrapper.ViewModel.TranslateNow();
            detailsBootStrapper.ViewModel.SelectedEmployeeSigner = ViewModel.SelectedEmployeeSigner;
            detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }
    }

    /// <summary>
    /// Selection changes are dropped while the details window is closed, so it is refreshed when
    /// shown.
    /// </summary>
    public override void DetailsViewDisplayed()
    {
        SelectionChanged();
    }

    /// <summary>
    /// Updates Employees and the selected signer in the detail view model under a busy indicator.
    /// Skips the update while the details window is closed or before the detail view model exists.
    /// </summary>
    public void SelectionChanged()
    {
        if (!RadMain.Instance.DetailsWindowOpen)
            return;

        if (detailsBootStrapper?.ViewModel != null)
        {
            detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
            detailsBootStrapper.ViewModel.Employees = ViewModel.Employees;
            detailsBootStrapper.ViewModel.SelectedEmployeeSigner = ViewModel.SelectedEmployeeSigner;
            detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }
    }

    /// <summary>
    /// Translates the form, then the detail view model if one exists.
    /// </summary>
    public override void TranslateNow()
    {
        base.TranslateNow();
        if (detailsBootStrapper?.ViewModel != null)
        {
            detailsBootStrapper.ViewModel.TranslateNow();
        }
    }

    void Caliburn.Micro.IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
    {
        // Ignores messages about other view model types, so only this list's selection reaches its
        // detail view.
        if (message.ViewModelType != ViewModel.GetType())
            return;

        SelectionChanged();
    }

    protected override void Dispose(bool disposing)
    {
        // Disposes the designer container only on explicit disposal, then always calls the base.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(800, 450);
        Text = "OfferEmployeeSignerListView";
    }
}
