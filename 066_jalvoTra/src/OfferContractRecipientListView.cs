/*
 * Hosts a contract-recipient list in a form and keeps a separate detail view in step with the
 * list's selection. WPF_LoadCompleted gives the view model the current company and hooks its
 * load-time and close events. OnBootStrapperViewLoaded then registers for SelectionChangedEvent
 * messages, applies any layout text that arrived early, reruns a pending search and builds the
 * detail bootstrapper once. The bootStrapperIsReady flag and the layout field work together to
 * hold layout text until the list view exists. Selection changes reach the detail view model only
 * while the details window is open, and only for messages about this form's view model type.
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
public class OfferContractRecipientListView : WpfForm<ContractRecipientListViewModel>, ISupportLayoutSerialize, Caliburn.Micro.IHandle<SelectionChangedEvent>
{
    /// <summary>
    /// Hosts the detail view model. It is created in OnBootStrapperViewLoaded when still null, and
    /// replaced in GetCustomToolWindowContent. Readers check it for null first.
    /// </summary>
    protected WinformsCaliburnBootstrapper<ContractRecipientDetailViewModel> detailsBootStrapper;

    /// <summary>
    /// Set once the main view has loaded. Until then SetLayoutData stores its text in layout
    /// instead of applying it.
    /// </summary>
    private bool bootStrapperIsReady = false;
    /// <summary>
    /// Layout text received before the view was ready. OnBootStrapperViewLoaded applies it and then
    /// clears it.
    /// </summary>
    private string layout = null;

    private System.ComponentModel.IContainer components = null;

    public OfferContractRecipientListView(Autofac.IContainer container) : base(container)
    {
        
    }

    /// <summary>
    /// The company and event handlers are set on the view model before the base call runs.
    /// </summary>
    public override void WPF_LoadCompleted()
    {
        ViewModel.CompanyId = Helper.CurrentCompany;
        ViewModel.ShowLoadedEvent += ShowLoadTime;
        ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;

        base.WPF_LoadCompleted();
    }

    protected override void OnBootStrapperViewLoaded()
    {
        base.OnBootStrapperViewLoaded();
        EventSender.Subscribe(this);
        OnThemeChanged();
                        
        // The flag must be set before the buffered layout is replayed. Otherwise SetLayoutData
        // would store the text again instead of applying it.
        bootStrapperIsReady = true;
        if (!string.IsNullOrWhiteSpace(layout))
        {
            SetLayoutData(layout);
            // Cleared so the same layout is not applied a second time.
            layout = null;
        }
        OnThemeChanged();
                
        // Text already in the search box is run as a search, so the list is filtered on first
        // display. Null or whitespace text is skipped.
        string text = RadProgram.Search;
        if (!string.IsNullOrWhiteSpace(text))
        {
            RadProgram.Search = text;
            OnRefreshBySearchBox(text);
        }

        // Builds the detail view only once. Its ViewLoaded handler fills it after its own view has
        // loaded.
        if (detailsBootStrapper == null)
        {
            detailsBootStrapper = new WinformsCaliburnBootstrapper<ContractRecipientDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
            detailsBootStrapper.DisplayView();
            detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
            detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
        }
    }

    /// <summary>
    /// Reads the view model's layout stream to the end as text. Returns an empty string when there
    /// is no view model or no stream.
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
    /// Before the view is ready, the text is only buffered, and a later call overwrites an earlier
    /// one. Afterwards it is UTF-8 encoded into a memory stream for the view model. Null or
    /// whitespace text is ignored at that stage.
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
    /// True when there is no view model or no list, or when any recipient's ObjectState is not
    /// Unchanged. For example, three rows with one of them modified gives true. The setter ignores
    /// assignments.
    /// </summary>
    public override bool HasChanges
    {
        get { return ViewModel == null || ViewModel.ContractRecipients == null || ViewModel.ContractRecipients.Any(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged); }
        set { }
    }

    private void ViewModel_CloseProgramEvent()
    {
        Close();
    }

    /// <summary>
    /// Shows the detail host and returns it as the tool-window content. When ToolWindowContent is
    /// set, a new detail bootstrapper replaces any existing one.
    /// </summary>
    public override Control GetCustomToolWindowContent()
    {
        RadProgram.DetailsElementHost.Visible = true;
        RadProgram.DetailsElementHost.AutoSize = false;

        if (RadProgram.ToolWindowContent != null)
        {
            detailsBootStrapper = new WinformsCaliburnBootstrapper<ContractRecipientDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
            detailsBootStrapper.DisplayView();
            detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
            detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
        }

        return RadProgram.DetailsElementHost;
    }

    /// <summary>
    /// Fills the newly loaded detail view model with the theme, a reference back to the list view
    /// model, its translation and then the current selection. All of this runs with the busy
    /// indicator on.
    /// </summary>
    private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
    {
        if (detailsBootStrapper?.ViewModel != null)
        {
            detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
            detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
            detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
            detailsBootStrapper.ViewModel.TranslateNow();
            detailsBootStrapper.ViewModel.SelectedContractRecipient = ViewModel.SelectedContractRecipient;
            detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }
    }

    /// <summary>
    /// Selection changes are dropped while the details window is closed, so the detail view is
    /// refreshed when it is shown.
    /// </summary>
    public override void DetailsViewDisplayed()
    {
        SelectionChanged();
    }

    /// <summary>
    /// Passes the list's selection to the detail view model with the busy indicator on. Does
    /// nothing while the details window is closed or before the detail view model exists.
    /// </summary>
    public void SelectionChanged()
    {
        if (!RadMain.Instance.DetailsWindowOpen)
            return;

        if (detailsBootStrapper?.ViewModel != null)
        {
            detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
            detailsBootStrapper.ViewModel.SelectedContractRecipient = ViewModel.SelectedContractRecipient;
            detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }
    }

    public override void TranslateNow()
    {
        // Translates the form first, then the detail view model if there is one.
        base.TranslateNow();
        if (detailsBootStrapper?.ViewModel != null)
        {
            detailsBootStrapper.ViewModel.TranslateNow();
        }
    }

    void Caliburn.Micro.IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
    {
        // Messages for other view model types are ignored, so only this list's selection drives
        // this detail view.
        if (message.ViewModelType != ViewModel.GetType())
            return;

        SelectionChanged();
    }

    protected override void Dispose(bool disposing)
    {
        // The designer container is disposed only when disposal is explicit. The base dispose
        // always runs.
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
        Text = "OfferContractRecipientListView";
    }
}
