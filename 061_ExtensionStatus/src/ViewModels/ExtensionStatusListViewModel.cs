/*
 * Backs the extension status grid. LoadData fills the rows from the SIP extension service,
 * overlays current peer states keyed by extension, opens a SignalR hub connection if none is live,
 * and finally runs the base load. Once connected, pushed PeerStateEvent messages update matching
 * rows in place, and a 60-second DispatcherTimer started in ViewLoaded calls LoadData again. The
 * connection, its status text and the one-shot closed warning are shared by the connect method and
 * the reconnecting, reconnected and closed handlers.
 */
using Caliburn.Micro;

using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Configuration;
using System;
using ExtensionStatus.Interfaces.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using System.Reflection;

using System.Threading.Tasks;
using Telerik.Windows.Controls;
using System.Text.Json;
using static SelnoNex.Contracts.Constants;
using WpfControls;
using SelnoNex.Contracts.DTOs;
using PhoneStateAsteriskService.Contracts.Events;
using System.Collections;
using System.Windows;
using System.Windows.Threading;

namespace ExtensionStatus.ViewModels
{
    public class ExtensionStatusListViewModel : CommonListViewModel
    {
        private readonly Authentication.ITokenManager tokenManager;
        private readonly ISIPExtensionSystemService sipExtensionService;
        private readonly IIdentityService identityService;
        private readonly IExtensionStatusServiceService extensionStatusService;
        #region fields

        DispatcherTimer dispatcherTimer = null;
        Telerik.Windows.Controls.Theme telerikTheme = null;

        private ObservableCollection<Presentation.ExtensionStatus> extensionStatuses = new ObservableCollection<Presentation.ExtensionStatus>();
        private List<Presentation.ExtensionStatus> selectedExtensionStatuses = new List<Presentation.ExtensionStatus>();
        #endregion

        #region properties
        public override Theme TelerikTheme
        {
            get
            {
                return telerikTheme;
            }
            set
            {
                if (telerikTheme == value)
                {
                    return;
                }

                telerikTheme = value;
                ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor(telerikTheme.ToString());
                NotifyOfPropertyChange(() => TelerikTheme);
            }
        }

        public ObservableCollection<Presentation.ExtensionStatus> ExtensionStatuses
        {
            get
            {
                return extensionStatuses;
            }
            set
            {
                if (extensionStatuses == value)
                {
                    return;
                }

                extensionStatuses = value;
                // The row count is recomputed only when the collection object is replaced. Items
                // that LoadExtensionStatusList adds to the existing collection do not pass through
                // this setter.
                SetRowCountText();
                NotifyOfPropertyChange(() => ExtensionStatuses);
            }
        }

        public List<Presentation.ExtensionStatus> SelectedExtensionStatuses
        {
            get
            {
                return selectedExtensionStatuses;
            }
            set
            {
                if (selectedExtensionStatuses == value)
                {
                    return;
                }

                selectedExtensionStatuses = value;
                SetRowCountText();
                NotifyOfPropertyChange(() => SelectedExtensionStatuses);
            }
        }

        private string signalRConnectionStatusText = "Disconnected";
        public virtual string SignalRConnectionStatusText
        {
            get
            {
                return signalRConnectionStatusText;
            }
            set
            {
                if (signalRConnectionStatusText == value)
                {
                    return;
                }

                signalRConnectionStatusText = value;
                NotifyOfPropertyChange(() => SignalRConnectionStatusText);
            }
        }

        /// <summary>
        /// Arms the single warning in OnClosedEvent. It is true only between a completed
        /// ConnectToSelnoNexHub and the next close.
        /// </summary>
        private bool showConnectionClosedMessage = false;
        public virtual bool ShowConnectionClosedMessage
        {
            get
            {
                return showConnectionClosedMessage;
            }
            set
            {
                if (showConnectionClosedMessage == value)
                {
                    return;
                }

                showConnectionClosedMessage = value;
                NotifyOfPropertyChange(() => ShowConnectionClosedMessage);
            }
        }

        private HubConnection signalRConnection = null;
        public HubConnection SignalRConnection
        {
            get
            {
                return signalRConnection;
            }
            set
            {
                if (signalRConnection == value)
                {
                    return;
                }

                signalRConnection = value;
            }
        }
        public DispatcherTimer DispatcherTimer
        {
            get
            {
                return dispatcherTimer;
            }
            set
            {
                if (dispatcherTimer == value)
                {
                    return;
                }

                dispatcherTimer = value;
            }
        }

        #endregion

        #region events
        /// <summary>
        /// Runs on the dispatcher every 60 seconds. The timer does not wait for the async load, so
        /// a load longer than the interval can overlap the next one.
        /// </summary>
        async void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            await LoadData();
        }
        #endregion


        public ExtensionStatusListViewModel(IConfiguration configuration,
            IEventAggregator eventAggregator,
            Authentication.ITokenManager tokenManager,
            ISIPExtensionSystemService sipExtensionService,
            IIdentityService identityService,
            IExtensionStatusServiceService extensionStatusService
            ) : base(configuration, eventAggregator)
        {
            this.tokenManager = tokenManager;
            this.sipExtensionService = sipExtensionService;
            this.identityService = identityService;
            this.extensionStatusService = extensionStatusService;
            ThemeColor = WpfControls.WpfHelperMethods.GetLabelColor("");
        }

        #region methods
        /// <summary>
        /// The steps run strictly in order: rows must exist before peer statuses can be matched to
        /// them, and the hub is joined only after both. The finally block clears the busy
        /// indicator, records EndTime and ends the first-load phase even when a step throws, and
        /// the exception still reaches the caller.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                StartTime = Environment.TickCount;
                ShowBusyIndicator = true;

                await LoadExtensionStatusList();
                await LoadPeerStatuses();
                await ConnectToSelnoNexHub();
                await base.LoadData();
            }
            finally
            {
                ShowBusyIndicator = false;
                EndTime = Environment.TickCount;
                ShowLoadedTime();
                IsFirstLoad = false;
            }
        }
        /// <summary>
        /// Merges by Id instead of replacing. A row already present keeps its object and only gets
        /// the new LastConfig, a new Id is appended, and rows missing from the result are not
        /// removed here. Example: the grid holds A and B and the service returns B and C, so B is
        /// updated, C is added and A stays. A null result leaves the grid untouched.
        /// </summary>
        private async Task LoadExtensionStatusList()
        {
            List<Presentation.ExtensionStatus> extensions = await sipExtensionService.GetSIPExtensions(CompanyId);
            if (extensions == null)
            {
                return;
            }

            foreach (Presentation.ExtensionStatus newExt in extensions)
            {
                Presentation.ExtensionStatus oldExt = ExtensionStatuses.FirstOrDefault(x => x.Id == newExt.Id);
                if (oldExt != null)
                {
                    oldExt.LastConfig = newExt.LastConfig;
                }

                else
                {
                    ExtensionStatuses.Add(newExt);
                }
            }
        }

        /// <summary>
        /// Keeps only rows that have a peer status. Each matched row is filled and copied into a
        /// new collection, which replaces ExtensionStatuses in one assignment. Example: rows 101,
        /// 102 and 103 with statuses for 101 and 103 leave two rows. The next
        /// LoadExtensionStatusList adds 102 back, since it is no longer in the collection, and it
        /// is dropped here again if it still has no status.
        /// </summary>
        private async Task LoadPeerStatuses()
        {
            Dictionary<string, ExtensionStatusService.Contracts.DTOs.PeerStatusDTO> peerStatuses = await extensionStatusService.GetPeerStatuses(CompanyId);
            if (peerStatuses == null)
            {
                return;
            }

            ObservableCollection<Presentation.ExtensionStatus> extensions = new ObservableCollection<Presentation.ExtensionStatus>();

            foreach(Presentation.ExtensionStatus extensionStatus in ExtensionStatuses)
            {
                // Dictionary.TryGetValue throws on a null key, so every row needs a non-null
                // Extension. A missing key just leaves peerStatus null.
                peerStatuses.TryGetValue(extensionStatus.Extension, out ExtensionStatusService.Contracts.DTOs.PeerStatusDTO peerStatus);
                if (peerStatus != null)
                {
                    extensionStatus.EmployeeName = peerStatus.CallerId;
                    extensionStatus.Status = peerStatus.Status;
                    extensionStatus.UserAgent = peerStatus.PhoneType;
                    // UserAgent is PhoneType plus "/" and the firmware when one is given.
                    // PhoneType "DeskPhone" with Firmware "2.1" gives "DeskPhone/2.1"; with a
                    // blank Firmware it is just "DeskPhone". PrivateIP is never set from the
                    // status.
                    if (!String.IsNullOrWhiteSpace(peerStatus.Firmware))
                    {
                        extensionStatus.UserAgent += "/" + peerStatus.Firmware;
                    }
                    extensionStatus.PublicIP = peerStatus.IpAddress;
                    extensionStatus.CodecOrder = peerStatus.Codec;
                    extensions.Add(extensionStatus);
                }
            }
            ExtensionStatuses = extensions;
        }

        /// <summary>
        /// Swaps in a new empty collection so the setter recomputes the row count and notifies the
        /// view.
        /// </summary>
        private void ClearExtensionStatusList()
        {
            ExtensionStatuses = new ObservableCollection<Presentation.ExtensionStatus>();
        }
        /// <summary>
        /// Does nothing while a connection exists in any state other than Disconnected, so the
        /// periodic LoadData calls only build a new connection after the client has given up. Each
        /// new connection reads the access token from tokenManager on every request, uses
        /// WebSockets alone with negotiation skipped, and sends fixed User-Agent and Origin
        /// headers. Handlers are attached before StartAsync so they are in place for the first
        /// reconnect, close or message.
        /// </summary>
        private async Task ConnectToSelnoNexHub()
        {
            if (SignalRConnection == null || SignalRConnection.State == HubConnectionState.Disconnected)
            {
                SignalRConnectionStatusText = "Connecting";

                // The User-Agent restriction is lifted before the connection with its custom
                // User-Agent header is built and started, and it is restored after StartAsync
                // returns. If StartAsync throws, the restore and the status updates below are
                // skipped, and the exception goes to LoadData.
                EnableDirtyWorkaround();

                SignalRConnection = new HubConnectionBuilder()
                    .WithUrl("https://selnonex.hub.example/Hub", x =>
                    {
                        x.AccessTokenProvider = () => Task.FromResult(tokenManager.GetAccessToken());
                        x.Transports = HttpTransportType.WebSockets;
                        // The SignalR client accepts SkipNegotiation only with WebSockets as the
                        // sole transport, so these two settings must change together.
                        x.SkipNegotiation = true;
                        x.Headers["User-Agent"] = "ipoffice";
                        x.Headers["Origin"] = "ipoffice";
                    })
                    .WithAutomaticReconnect()
                    .Build();

                signalRConnection.Reconnected += async (_) => await OnReconnectedEvent();
                signalRConnection.Reconnecting += (ex) => OnReconnectingEvent();
                signalRConnection.Closed += (ex) => OnClosedEvent();
                signalRConnection.On<string>("OnReceiveEvent", (json) => OnReceiveEvent(json));

                await SignalRConnection.StartAsync();

                DisableDirtyWorkaround();
                // A cancelled join is swallowed, so the status still becomes Connected even if the
                // company group was not joined.
                try
                {
                    await SignalRConnection.InvokeAsync("JoinGroupWithCompanyId", "PhoneStateEvents", CompanyId);
                }
                catch (TaskCanceledException)
                {
                }

                SignalRConnectionStatusText = "Connected";
                ShowConnectionClosedMessage = true;
            }
        }

        /// <summary>
        /// SignalR group membership does not carry over a reconnect, so the company group is joined
        /// again. The User-Agent restriction lifted in OnReconnectingEvent is then restored.
        /// </summary>
        private async Task OnReconnectedEvent()
        {
            await SignalRConnection.InvokeAsync("JoinGroupWithCompanyId", "PhoneStateEvents", CompanyId);
            SignalRConnectionStatusText = "Connected";
            DisableDirtyWorkaround();
        }

        /// <summary>
        /// Refreshes the tokens, which the AccessTokenProvider picks up on its next call, and lifts
        /// the User-Agent restriction again for the reconnect handshake.
        /// </summary>
        private async Task OnReconnectingEvent()
        {
            SignalRConnectionStatusText = "Reconnecting";
            await identityService.RefreshTokens();
            EnableDirtyWorkaround();
        }

        /// <summary>
        /// The message box shows once per successful connect. The flag is cleared after showing and
        /// set again only by ConnectToSelnoNexHub.
        /// </summary>
        private Task OnClosedEvent()
        {
            SignalRConnectionStatusText = "Disconnected";
            if (ShowConnectionClosedMessage)
            {
                // MessageBox.Show blocks this handler until the user dismisses the warning.
                MessageBox.Show(ProgramDefinition.ProgramName + " has lost connection to SelnoNex Hub", ProgramDefinition.ProgramName, MessageBoxButton.OK, MessageBoxImage.Warning);
                ShowConnectionClosedMessage = false;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Uses reflection on the non-public header table in the assembly that holds
        /// HttpWebRequest. It finds the User-Agent entry and sets that entry's IsRequestRestricted
        /// field to false. The connect and reconnect paths call this before building or
        /// re-establishing the connection, and call DisableDirtyWorkaround afterwards.
        /// </summary>
        private void EnableDirtyWorkaround()
        {
            Assembly assembly = typeof(System.Net.HttpWebRequest).Assembly;
            foreach (FieldInfo field in assembly.GetType("System.Net.HeaderInfoTable").GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            {
                if (field.Name == "HeaderHashTable")
                {
                    Hashtable headerHashTable = field.GetValue(null) as Hashtable;
                    object userAgentHeaderInfo = headerHashTable["User-Agent"];
                    foreach (FieldInfo field2 in assembly.GetType("System.Net.HeaderInfo").GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                    {
                        if (field2.Name == "IsRequestRestricted")
                        {
                            field2.SetValue(userAgentHeaderInfo, false);
                            break;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Makes the same reflection walk as EnableDirtyWorkaround, but sets the flag back to true.
        /// </summary>
        private void DisableDirtyWorkaround()
        {
            Assembly assembly = typeof(System.Net.HttpWebRequest).Assembly;
            foreach (FieldInfo field in assembly.GetType("System.Net.HeaderInfoTable").GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            {
                if (field.Name == "HeaderHashTable")
                {
                    Hashtable headerHashTable = field.GetValue(null) as Hashtable;
                    object userAgentHeaderInfo = headerHashTable["User-Agent"];
                    foreach (FieldInfo field2 in assembly.GetType("System.Net.HeaderInfo").GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                    {
                        if (field2.Name == "IsRequestRestricted")
                        {
                            field2.SetValue(userAgentHeaderInfo, true);
                            break;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Handles each OnReceiveEvent push. Only messages whose EventType is "PeerStateEvent" are
        /// applied, and the row must match both extension and company. An event for another
        /// company's extension with the same number is ignored, as is one for an extension not in
        /// the grid. Fields are filled as in LoadPeerStatuses, and each row's own notifications
        /// update the grid without replacing the collection.
        /// </summary>
        private void OnReceiveEvent(string json)
        {
            EventDTO<PeerStateEvent> peerStateEvent = JsonSerializer.Deserialize<EventDTO<PeerStateEvent>>(json);
            if (peerStateEvent.EventType == nameof(PeerStateEvent))
            {
                Presentation.ExtensionStatus extensionStatus = ExtensionStatuses.FirstOrDefault(x => x.Extension == peerStateEvent.Data.Extension && x.Company == peerStateEvent.CompanyId);
                if (extensionStatus != null)
                {
                    extensionStatus.EmployeeName = peerStateEvent.Data.CallerId;
                    extensionStatus.Status = peerStateEvent.Data.Status;
                    extensionStatus.UserAgent = peerStateEvent.Data.PhoneType;
                    if (!string.IsNullOrWhiteSpace(peerStateEvent.Data.Firmware))
                    {
                        extensionStatus.UserAgent += "/" + peerStateEvent.Data.Firmware;
                    }
                    extensionStatus.PublicIP = peerStateEvent.Data.IpAddress;
                    extensionStatus.CodecOrder = peerStateEvent.Data.Codec;
                }
            }
        }

        /// <summary>
        /// With more than one row selected the text is "selected/total", so 3 of 40 gives "3/40".
        /// With zero or one selected it is just the total, "40".
        /// </summary>
        public override void SetRowCountText()
        {
            if (SelectedExtensionStatuses.Count > 1)
            {
                RowCountText = string.Format("{0}/{1}", SelectedExtensionStatuses.Count, ExtensionStatuses.Count);
            }

            else
            {
                RowCountText = ExtensionStatuses.Count.ToString();
            }
        }
        /// <summary>
        /// Empties the grid first. With a live connection it leaves the group for the current
        /// CompanyId and joins the incoming company's group, before base.Handle runs. When not
        /// Connected, no group change is sent, and a later connect joins with whatever CompanyId
        /// then holds. Because this is async void, a failed invoke is not seen by the event's
        /// publisher.
        /// </summary>
        public override async void Handle(Events.CompanyChangedEvent message)
        {
            ClearExtensionStatusList();

            if (SignalRConnection != null && SignalRConnection.State == HubConnectionState.Connected)
            {
                await SignalRConnection.InvokeAsync("LeaveGroupWithCompanyId", "PhoneStateEvents", CompanyId);
                await SignalRConnection.InvokeAsync("JoinGroupWithCompanyId", "PhoneStateEvents", message.CompanyId);
            }

            base.Handle(message);
        }
        /// <summary>
        /// Any earlier timer is stopped and its handler removed first, so loading the view again
        /// does not leave two timers calling LoadData. The first tick comes 60 seconds after Start.
        /// </summary>
        public override void ViewLoaded()
        {
            if (DispatcherTimer != null)
            {
                DispatcherTimer.Stop();
                DispatcherTimer.Tick -= DispatcherTimer_Tick;
            }
            DispatcherTimer = new DispatcherTimer();
            DispatcherTimer.Interval = TimeSpan.FromSeconds(60);
            DispatcherTimer.Tick += DispatcherTimer_Tick;
            DispatcherTimer.Start();
            base.ViewLoaded();
        }
        #endregion
    }  
}
