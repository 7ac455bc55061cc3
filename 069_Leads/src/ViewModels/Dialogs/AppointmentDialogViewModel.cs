/*
 * Shows one appointment in a modal dialog and reports which follow-up action the user chose. Show
 * stores the appointment and its detail, applies theme and window settings, loads the related lead
 * and, depending on status, the cancellation or reschedule record, builds keyboard commands, then
 * blocks in the window manager until the view closes. Each action method records a DialogResult
 * carrying an AppointmentDialogAction before closing, and Show hands that stored result back to
 * its caller. Reschedule and cancel permissions come from the function codes held by the token
 * manager.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Authentication;
using Caliburn.Micro;
using Leads.Enums;
using Leads.Interfaces.Services;
using Leads.Presentation;
using LeadSystem.Contracts.Enums;
using Telerik.Windows.Controls;
using WPFDialogs.DialogResults;
using WpfControls;
using WpfControls.Commands;
using ApiClients.LeadAPI.Interfaces;
using CommonDTO;
using WpfControls.Layout;
using AppointmentStatus = LeadSystem.Contracts.Enums.AppointmentStatus;

namespace Leads.ViewModels.Dialogs;

public class AppointmentDialogViewModel : Screen
{
    #region Variables

    private readonly IEventAggregator eventHandler;
    private readonly IWindowManager windowManager;
    private readonly ITokenManager tokenManager;
    private readonly IAppointmentClient appointmentClient;
    private readonly ILeadService leadService;
    /// <summary>
    /// Result returned by Show; set by an action method just before closing. If the window closes
    /// any other way, it keeps its earlier value, which is null on a fresh instance.
    /// </summary>
    private DialogResult<AppointmentDialogAction> response;

    private bool showBusyIndicator;
    private LeadSystem.Contracts.DTOs.AppointmentDetailDTO appointmentDetail;
    private CustomAppointment appointment;
    private LeadSystem.Contracts.DTOs.AppointmentRescheduleDTO reschedule;
    private LeadSystem.Contracts.DTOs.AppointmentCancellationDTO cancellation;
    private SimpleDelegateCommand cancelCommand;
    private SimpleDelegateCommand mapsCommand;
    private SimpleDelegateCommand leadCommand;
    private Theme telerikTheme = null;
    private string themeColor = WpfHelperMethods.GetLabelColor("");
    /// <summary>
    /// Starting width only; Show raises it to 150 before the view opens.
    /// </summary>
    private int gridColumnOneWidth = 130;
    private Lead lead;

    #endregion

    public AppointmentDialogViewModel(IEventAggregator eventAggregator, IWindowManager windowManager, ITokenManager tokenManager, IAppointmentClient appointmentClient, ILeadService leadService)
    {
        eventHandler = eventAggregator;
        eventHandler.Subscribe(this);
        this.windowManager = windowManager;
        this.tokenManager = tokenManager;
        this.appointmentClient = appointmentClient;
        this.leadService = leadService;
    }

    #region Properties

    public ITranslateView TranslateView { get; set; }

    public bool ShowBusyIndicator
    {
        get { return showBusyIndicator; }
        set
        {
            // Equality guard so bindings are not notified when the same value is assigned again.
            if (showBusyIndicator == value) return;
            showBusyIndicator = value;
            NotifyOfPropertyChange(() => ShowBusyIndicator);
        }
    }

    public virtual Theme TelerikTheme
    {
        get { return telerikTheme; }
        set
        {
            if (telerikTheme == value) return;
            telerikTheme = value;
            
            // A non-null theme recomputes ThemeColor from the theme's name; assigning null keeps
            // the previous color.
            if (value != null)
            {
                ThemeColor = WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
            }
            
            NotifyOfPropertyChange(() => TelerikTheme);
        }
    }

    public string ThemeColor
    {
        get { return themeColor; }
        set
        {
            if (themeColor == value) return;

            themeColor = value;
            NotifyOfPropertyChange(() => ThemeColor);
        }
    }
    
    public LeadSystem.Contracts.DTOs.AppointmentDetailDTO AppointmentDetail
    {
        get { return appointmentDetail; }
        set
        {
            if (appointmentDetail == value) return;

            appointmentDetail = value;
            NotifyOfPropertyChange(() => AppointmentDetail);
        }
    }

    public CustomAppointment Appointment
    {
        get { return appointment; }
        set
        {
            if (appointment == value) return;

            appointment = value;
            NotifyOfPropertyChange(() => Appointment);
        }
    }
    
    public LeadSystem.Contracts.DTOs.AppointmentRescheduleDTO Reschedule
    {
        get { return reschedule; }
        set
        {
            if (reschedule == value) return;

            reschedule = value;
            NotifyOfPropertyChange(() => Reschedule);
        }
    }
    
    public LeadSystem.Contracts.DTOs.AppointmentCancellationDTO Cancellation
    {
        get { return cancellation; }
        set
        {
            if (cancellation == value) return;

            cancellation = value;
            NotifyOfPropertyChange(() => Cancellation);
        }
    }
    
    public int GridColumnOneWidth
    {
        get { return gridColumnOneWidth; }
        set
        {
            if (value == gridColumnOneWidth) return;

            gridColumnOneWidth = value;
            NotifyOfPropertyChange(() => GridColumnOneWidth);
        }
    }
    
    public bool CanReschedule
    {
        get
        {
            // Needs function code 10836 among the token functions; once a detail is loaded, an
            // appointment already REBOOKED is refused. Example: status CANCELED with 10836 present
            // gives true.
            if (AppointmentDetail != null)
                return tokenManager.AuthTokenFunctions.Any(x => x == 10836) && AppointmentDetail.Status != AppointmentStatus.REBOOKED;
            
            return tokenManager.AuthTokenFunctions.Any(x => x == 10836);
        }
    }
    public bool CanCancel
    {
        get
        {
            // Same pattern with code 10837; an appointment already CANCELED cannot be cancelled
            // again.
            if (AppointmentDetail != null)
                return tokenManager.AuthTokenFunctions.Any(x => x == 10837) && AppointmentDetail.Status != AppointmentStatus.CANCELED;

            return tokenManager.AuthTokenFunctions.Any(x => x == 10837);
        }
    }
    #endregion

    #region Methods
    public void OpenMaps()
    {
        var mapsUrl = "https://maps.google.com/";

        // Without an appointment or a location nothing is opened and the method returns quietly.
        if (string.IsNullOrEmpty(Appointment?.Location))
            return;

        // Encoding keeps the location a single query value, e.g. "Main St 5" becomes "Main+St+5".
        var encodedLocation = System.Net.WebUtility.UrlEncode(Appointment.Location);

        var mapsUrlWithQuery = mapsUrl + "?q=" + encodedLocation;
    
        System.Diagnostics.Process.Start(mapsUrlWithQuery);
    }

    public void OpenLead()
    {
        // Unlike the other actions, this one closes with a true dialog result.
        response = new DialogResult<AppointmentDialogAction>(System.Windows.Forms.DialogResult.OK,
            AppointmentDialogAction.OPEN_LEAD);

        TryClose(true);
    }

    public void RescheduleAppointment()
    {
        response = new DialogResult<AppointmentDialogAction>(System.Windows.Forms.DialogResult.OK,
            AppointmentDialogAction.RESCHEDULE);

        TryClose();
    }

    public void CancelAppointment()
    {
        response = new DialogResult<AppointmentDialogAction>(System.Windows.Forms.DialogResult.OK,
            AppointmentDialogAction.CANCEL);

        TryClose();
    }

    public void Cancel()
    {
        // A plain cancel still reports OK; callers tell it apart by the NOTHING action, not by the
        // dialog result.
        response = new DialogResult<AppointmentDialogAction>(System.Windows.Forms.DialogResult.OK,
            AppointmentDialogAction.NOTHING);

        TryClose();
    }

    public void DisposeView()
    {
        // Clears the backing field without change notification and closes without setting
        // response.
        appointmentDetail = null;
        
        TryClose();
    }

    public void TranslateNow()
    {
        // Does nothing when no translator has been assigned.
        if (TranslateView == null)
            return;

        TranslateView.TranslateNow();
    }
    #endregion

    #region Commands

    /// <summary>
    /// The three command properties stay null until Show creates the commands.
    /// </summary>
    public SimpleDelegateCommand CancelCommand
    {
        get { return cancelCommand; }
    }


    public SimpleDelegateCommand MapsCommand
    {
        get { return mapsCommand; }
    }


    public SimpleDelegateCommand LeadCommand
    { 
        get { return leadCommand; }
    }


    public Lead Lead
    {
        get { return lead; }
        set
        {
            if (lead == value)
                return;

            lead = value;
            NotifyOfPropertyChange(() => Lead);
        }
    } 
    #endregion

    /// <summary>
    /// Requires AppointmentDetail to be set, since every request reads its operator and ids. A
    /// failed lead request leaves Lead as it was; statuses other than CANCELED and REBOOKED load no
    /// extra record and leave Cancellation and Reschedule untouched.
    /// </summary>
    private async Task GetData()
    {
        ResponseDTO<Lead> leadResponse = await leadService.GetLead(AppointmentDetail.WLOperatorId, AppointmentDetail.LeadId);

        if (leadResponse.Success)
        {
            Lead = leadResponse.Data;
        }

        if (AppointmentDetail.Status == AppointmentStatus.CANCELED)
        {
            ResponseDTO<LeadSystem.Contracts.DTOs.AppointmentCancellationDTO> response = await appointmentClient.GetAppointmentCancellation(AppointmentDetail.WLOperatorId, AppointmentDetail.Id);
            // A failed request clears any earlier cancellation record instead of keeping it.
            Cancellation = response.Success ? response.Data : null;
        }
        else if (AppointmentDetail.Status == AppointmentStatus.REBOOKED)
        {
            ResponseDTO<LeadSystem.Contracts.DTOs.AppointmentRescheduleDTO> response = await appointmentClient.GetAppointmentReschedule(AppointmentDetail.WLOperatorId, AppointmentDetail.Id);
            // Same rule for the reschedule record: failure sets it to null.
            Reschedule = response.Success ? response.Data : null;
        }
    }

    public async Task<DialogResult<AppointmentDialogAction>> Show(LeadSystem.Contracts.DTOs.AppointmentDetailDTO detail, CustomAppointment appointment, Theme telerikTheme, string title)
    {
        // Appointment and detail are set first because GetData and the Can properties read them.
        Appointment = appointment;
        AppointmentDetail = detail;

        GridColumnOneWidth = 150;
        
        TelerikTheme = telerikTheme;
        // Runs after the TelerikTheme setter, so ThemeColor ends up as the color for an empty name
        // whatever theme was passed.
        ThemeColor = WpfHelperMethods.GetLabelColor("");

        // Window properties collected on an ExpandoObject and passed to the window manager, which
        // applies them to the dialog window.
        dynamic settings = new System.Dynamic.ExpandoObject();
        settings.WindowStyle = WindowStyle.ThreeDBorderWindow;
        settings.ShowInTaskbar = true;
        settings.Title = title;
        settings.WindowState = WindowState.Normal;
        settings.ResizeMode = ResizeMode.NoResize;
        settings.MinWidth = 300;
        settings.MaxWidth = 600;
        settings.MaxHeight = 750;

        // Data is loaded before the window opens, so the view binds to the filled lead and
        // records; exceptions from the services reach the caller of Show.
        await GetData();
        
        #region ShortCuts

        // Commands are built after loading but before ShowDialog so the view finds them non-null:
        // Escape runs Cancel, Ctrl+M opens the map search, Ctrl+L opens the lead.
        cancelCommand = new SimpleDelegateCommand(x => Cancel()) { GestureKey = Key.Escape };
        mapsCommand = new SimpleDelegateCommand(x => OpenMaps()) { GestureKey = Key.M, GestureModifier = ModifierKeys.Control };
        leadCommand = new SimpleDelegateCommand(x => OpenLead()) { GestureKey = Key.L, GestureModifier = ModifierKeys.Control };
        #endregion

        // Modal call; execution waits here until the dialog closes.
        windowManager.ShowDialog(this, null, settings);

        // Whatever the last action method stored is returned.
        return response;
    }
}
