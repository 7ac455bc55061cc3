/*
 * Hosts a custom-placeholder list in a form and mirrors its selected placeholder into a separate
 * detail view. After load, the view model receives the current company and the form's load-time
 * and close handlers. Once the main view has loaded, OnBootStrapperViewLoaded subscribes for
 * SelectionChangedEvent, applies any layout buffered in layout, reruns a pending search and
 * creates the detail bootstrapper if none exists. Later selection messages, and the showing of the
 * details window, copy SelectedPlaceholder into the detail view model. Copying happens only while
 * that window is open.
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
public class OfferCustomPlaceholderListView : WpfForm<CustomPlaceholderListViewModel>, ISupportLayoutSerialize, Caliburn.Micro.IHandle<SelectionChangedEvent>
{
    /// <summary>
    /// Detail view host. It stays null until OnBootStrapperViewLoaded or GetCustomToolWindowContent
    /// creates it, and the code that uses it checks for null.
    /// </summary>
    protected WinformsCaliburnBootstrapper<CustomPlaceholderDetailViewModel> detailsBootStrapper;

    /// <summary>
    /// Tells SetLayoutData whether to apply layout text now or to keep it in layout for later.
    /// </summary>
    private bool bootStrapperIsReady = false;
    /// <summary>
    /// Pending layout text. It is applied and reset to null once the view has loaded.
    /// </summary>
    private string layout = null;

    private System.ComponentModel.IContainer components = null;

    public OfferCustomPlaceholderListView(Autofac.IContainer container) : base(container)
    {
        
    }

    public override void WPF_LoadCompleted()
    {
        // The view model is configured before base loading continues.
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
                        
        // The flag is set before the buffered layout is replayed, so that SetLayoutData applies
        // the text instead of storing it again.
        bootStrapperIsReady = true;
        if (!string.IsNullOrWhiteSpace(layout))
        {
            SetLayoutData(layout);
            layout = null;
        }
        OnThemeChanged();
                
        // Reapplies search-box text so the first display is already filtered. Null or whitespace
        // text skips the refresh.
        string text = RadProgram.Search;
        if (!string.IsNullOrWhiteSpace(text))
        {
            RadProgram.Search = text;
            OnRefreshBySearchBox(text);
        }

        // The detail bootstrapper is created at most once here. DetailsBootStrapperViewLoaded
        // completes its setup when its view loads.
        if (detailsBootStrapper == null)
        {
            detailsBootStrapper = new WinformsCaliburnBootstrapper<CustomPlaceholderDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
            detailsBootStrapper.DisplayView();
            detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
            detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
        }
    }

    /// <summary>
    /// Returns the view model's layout as text read from its stream. Returns an empty string if the
    /// view model or the stream is missing.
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
    /// Until the view has loaded, the text is kept in layout, and the last call wins. After that,
    /// whitespace-only text is skipped and other text goes to the view model as a UTF-8 memory
    /// stream.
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
    /// True when the view model or its placeholder list is missing, or when any placeholder's
    /// ObjectState is not Unchanged. For example, two rows in the Unchanged state give false. The
    /// setter discards values.
    /// </summary>
    public override bool HasChanges
    {
        get { return ViewModel == null || ViewModel.CustomPlaceholders == null || ViewModel.CustomPlaceholders.Any(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged); }
        set { }
    }

    private void ViewModel_CloseProgramEvent()
    {
        Close();
    }

    /// <summary>
    /// Makes the detail host visible and returns it for the tool window. When ToolWindowContent is
    /// not null, the detail bootstrapper is rebuilt in this host.
    /// </summary>
    public override Control GetCustomToolWindowContent()
    {
        RadProgram.DetailsElementHost.Visible = true;
        RadProgram.DetailsElementHost.AutoSize = false;

        if (RadProgram.ToolWindowContent != null)
        {
            detailsBootStrapper = new WinformsCaliburnBootstrapper<CustomPlaceholderDetailViewModel>(RadProgram.DetailsElementHost, IOC.diContainer);
            detailsBootStrapper.DisplayView();
            detailsBootStrapper.ViewLoaded += DetailsBootStrapperViewLoaded;
            detailsBootStrapper.KeyDownEvent += mdiChild_KeyDown_Input;
        }

        return RadProgram.DetailsElementHost;
    }

    /// <summary>
    /// Sets up the loaded detail view model with the theme, the list view model, its translation
    /// and then the current placeholder, between busy-indicator on and off.
    /// </summary>
    private void DetailsBootStrapperViewLoaded(object sender, EventArgs e)
    {
        if (detailsBootStrapper?.ViewModel != null)
        {
            detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
            detailsBootStrapper.ViewModel.TelerikTheme = ViewModel.TelerikTheme;
            detailsBootStrapper.ViewModel.ListViewModel = ViewModel;
            detailsBootStrapper.ViewModel.TranslateNow();
            detailsBootStrapper.ViewModel.SelectedPlaceholder = ViewModel.SelectedPlaceholder;
            detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }
    }

    /// <summary>
    /// Selection changes are skipped while the details window is closed, so the selection is pushed
    /// again when the window appears.
    /// </summary>
    public override void DetailsViewDisplayed()
    {
        SelectionChanged();
    }

    /// <summary>
    /// Copies SelectedPlaceholder to the detail view model under a busy indicator. Exits early if
    /// the details window is closed or the detail view model does not exist yet.
    /// </summary>
    public void SelectionChanged()
    {
        if (!RadMain.Instance.DetailsWindowOpen)
            return;

        if (detailsBootStrapper?.ViewModel != null)
        {
            detailsBootStrapper.ViewModel.ShowBusyIndicator = true;
            detailsBootStrapper.ViewModel.SelectedPlaceholder = ViewModel.SelectedPlaceholder;
            detailsBootStrapper.ViewModel.ShowBusyIndicator = false;
        }
    }

    public override void TranslateNow()
    {
        // The form is translated before the detail view model, which is translated only if it
        // exists.
        base.TranslateNow();
        if (detailsBootStrapper?.ViewModel != null)
        {
            detailsBootStrapper.ViewModel.TranslateNow();
        }
    }

    void Caliburn.Micro.IHandle<SelectionChangedEvent>.Handle(SelectionChangedEvent message)
    {
        // Only messages whose ViewModelType matches this form's view model update its detail view.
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
        Text = "OfferCustomPlaceholderListView";
    }
}
