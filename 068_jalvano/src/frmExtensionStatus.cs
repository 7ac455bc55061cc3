/*
 * Shows a live status table of the current company's phone extensions, filled from peer-state
 * events pushed over a websocket and enriched with last-contact times from a SIP extension list
 * that is re-fetched every minute. Loading the form binds the grid to a binding list and connects
 * the socket. Once connected, OnRefresh clears the rows, moves the subscription to the current
 * company, reloads the SIP list and subscribes to peer-state events. Each event is marshalled to
 * the UI thread by prepareGrid, which updates or adds an ExtensionStatus row whose change
 * notifications update the grid. Closing the form stops the timer and disconnects the socket.
 */
using Communicator.Light.Client.Interfaces.Clients;
using Communicator.Light.Client.Interfaces.WebSockets;
using Communicator.Services.DTO;
using jalvoTra;
using PhoneConfig;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Translations;
using elbeLix;
using Economic.ThirdPartyModels.Models;
using CommonDTO;
using AsteriskService.Services.DTO.Events;
using Autofac;

namespace jalvano
{
    public partial class frmExtensionStatus : jalvoTra.mdiChild
    {
        private readonly ICommunicatorClient communicatorClient;
        private readonly IAsteriskWebsocket asteriskWebsocket;
        /// <summary>
        /// Grid data source; rows are keyed by extension number and added only on the UI thread.
        /// </summary>
        private BindingList<ExtensionStatus> listExtensionStatus = new BindingList<ExtensionStatus>();
        /// <summary>
        /// Latest SIP extension list; replaced on each fetch and read by prepareGrid to fill
        /// LastConfig and to decide whether a new row is shown.
        /// </summary>
        private List<SIPExtension> sipExtensions = new List<SIPExtension>();
        private System.Windows.Forms.Timer timer_SIPExtension = new System.Windows.Forms.Timer();

        /// <summary>
        /// Company whose events are subscribed; kept apart from the helper's current company so
        /// OnRefresh can unsubscribe the previous one before switching.
        /// </summary>
        private int company = 0;
        /// <summary>
        /// Captured at construction, so it is the context of the thread that created the form;
        /// OnRefresh uses it to clear the bound list there.
        /// </summary>
        private readonly SynchronizationContext _context = SynchronizationContext.Current;

        public frmExtensionStatus()
        {
            InitializeComponent();

            communicatorClient = IOC.diContainer.Resolve<ICommunicatorClient>();
            asteriskWebsocket = IOC.diContainer.Resolve<IAsteriskWebsocket>();

            company = jalvoTra.Helper.company.Id;

            // Started without awaiting; the first fetch runs before the timer exists.
            Timer_SIPExtension_Start();

            jalvoTra.Helper.LogAction("frmExtensionStatus", 305, "WebSocket Credential UserName - " + jalvoTra.Helper.Username + " Company - " + jalvoTra.Helper.company.Id.ToString());
            asteriskWebsocket.OnConnectedEvent += WebSocket_OnConnectedEvent;
            asteriskWebsocket.OnDisconnectedEvent += WebSocket_OnDisconnectedEvent;
        }

        private async void Timer_SIPExtension_Start()
        {
            // The timer starts only after the first fetch completes, so ticks come every 60000 ms
            // (one minute) from then on.
            await this.GetSipExtensions();

            timer_SIPExtension.Interval = 60000;
            timer_SIPExtension.Tick += Timer_SIPExtension_Tick;
            timer_SIPExtension.Start();
        }

        private async void Timer_SIPExtension_Tick(object sender, EventArgs e)
        {
            await this.GetSipExtensions();
        }

        private async Task<List<SIPExtension>> GetSipExtensions()
        {
            try
            {
                // Any failure here, including in the conversions below, is swallowed;
                // sipExtensions keeps whatever it held when the exception was thrown.
                var result = await this.communicatorClient.GetSipExtensions(company);
                sipExtensions = result.Data;
                foreach (var item in sipExtensions)
                {
                    if (!string.IsNullOrEmpty(item.LastContact))
                    {
                        // Parsed and rewritten in place as a local-time string, so the list holds
                        // display text from here on.
                        item.LastContact = Convert.ToDateTime(item.LastContact).ToLocalTime().ToString();
                    }
                }

                foreach (var exStatus in listExtensionStatus)
                {
                    // Rows already in the grid get LastConfig refreshed from the new list; rows
                    // created later get it in prepareGrid.
                    exStatus.LastConfig = sipExtensions.Where(x => x.Company == company && x.Extension == exStatus.Extension.Value)?.FirstOrDefault()?.LastContact;
                }
            }
            catch (Exception)
            {
            }

            return sipExtensions;
        }
        private void WebSocket_OnDisconnectedEvent()
        {
            jalvoTra.Helper.LogAction("frmExtensionStatus", 305, "WebSocket OnDisconnectedEvent - " + jalvoTra.Helper.Username + " Company - " + jalvoTra.Helper.company.Id.ToString());
        }

        private void WebSocket_OnConnectedEvent()
        {
            // Each connection rebuilds the table, because OnRefresh is where the subscription for
            // the company is made.
            this.OnRefresh();
            jalvoTra.Helper.LogAction("frmExtensionStatus", 305, "WebSocket OnConnectedEvent - " + jalvoTra.Helper.Username + " Company - " + jalvoTra.Helper.company.Id.ToString());
        }

        private void frmExtensionStatus_Load(object sender, EventArgs e)
        {
            dataGridView1.DataSource = listExtensionStatus;
            dataGridView1.BestFitColumns();

            // The wait icon stays until prepareGrid handles the first event for an extension found
            // in the SIP list.
            RadProgram?.ShowWaitIcon();

            this.Connect();
        }

        public override void OnCompanyChanged()
        {
            // An inactive company closes the form instead of reloading it.
            if (!jalvoTra.Helper.company.isActive)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Company is not active. Please contact system administrator"));
                this.Close();
                return;
            }
            else
            {
                this.OnRefresh();
            }

        }


        /// <summary>
        /// Always reports no unsaved changes; the setter only forwards to the base class.
        /// </summary>
        public override bool HasChanges { get { return false; } set => base.HasChanges = value; }

        private void Connect()
        {
            // If not connected, the socket is first disconnected and disposed by Disconnect, then
            // connected.
            if (this.asteriskWebsocket.IsConnected)
            {
                return;
            }
            this.Disconnect();

            this.asteriskWebsocket.Connect();
        }

        public override async void OnRefresh(jalvoTra.ipoRefreshReason reason)
        {

            // Send runs the clear synchronously on the captured context, so the list is empty
            // before events for the new company are subscribed.
            _context.Send(o => this.listExtensionStatus.Clear(), null);
            // Unsubscribes with the old company value, which is why company is reassigned only
            // afterwards.
            asteriskWebsocket.Unsubscribe(new[] { company });

            company = jalvoTra.Helper.company.Id;

            RadProgram?.ShowWaitIcon();

            // The SIP list is reloaded before subscribing so incoming events for the new company
            // can be matched against it.
            await this.GetSipExtensions();

            asteriskWebsocket.Subscribe(new[] { company }, new[] { typeof(AsteriskService.Services.DTO.Events.PeerStateEvent) }, Subscribed);
        }

        private void Subscribed(AsteriskService.Services.DTO.Events.AsteriskEvent asteriskEvent)
        {
            // Only peer-state events are acted on; other event types are ignored.
            if (asteriskEvent.Type == "PeerStateEvent")
            {
                prepareGrid((AsteriskService.Services.DTO.Events.PeerStateEvent)asteriskEvent);
            }
        }

        private void prepareGrid(AsteriskService.Services.DTO.Events.PeerStateEvent info)
        {
            try
            {
                // Events arrive on the websocket thread and are handled on the UI thread, where the
                // bound rows and the list are read and changed.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action(() => prepareGrid(info)));
                    return;
                }

                // Events for another company or with no attributes leave the table unchanged.
                if (company != info.CompanyID || info.Attributes.Count() <= 0) return;

                bool isNew = false;

                // Rows are matched by comparing the text of the stored number with the event's
                // extension string.
                var exStatus = listExtensionStatus.Where(x => x.Extension.ToString() == info.Extension).FirstOrDefault();

                if (exStatus == null)
                {
                    isNew = true;
                    exStatus = new ExtensionStatus();
                }

                // Combines extension and company, e.g. extension 101 of company 5 gives 101_5.
                exStatus.Id = $"{info.Extension}_{info.CompanyID}";
                exStatus.Extension = info.Extension != null ? (int?)Convert.ToInt32(info.Extension) : null;

                exStatus.CallerId = info.Attributes["CallerId"] ?? "";
                // A raw status of Registered is shown as OK and any other raw status as is; e.g.
                // Registered with state Unreachable ends as UNREACHABLE through the next check.
                exStatus.Status = (info.Attributes["RawStatus"] ?? "") == "Registered" ? "OK" : info.Attributes["RawStatus"] ?? "";
                if (exStatus.Status.Contains("OK") && info.State == AsteriskService.Services.DTO.PeerState.Unreachable)
                    exStatus.Status = "UNREACHABLE";
                exStatus.UserAgent = info.Attributes["UserAgent"] ?? "";
                exStatus.IntIp = info.IpAddress ?? "";
                exStatus.ExtIp = info.Attributes["ExternalIpAddress"] ?? "";
                exStatus.LastConfig = sipExtensions.Where(x => x.Company == company && x.Extension.ToString() == info.Extension)?.FirstOrDefault()?.LastContact;
                exStatus.CodecOrder = info.Attributes["Codec"] ?? "";

                // Extensions missing from the SIP list never get a new row; an existing row's
                // fields have already been updated above before this return.
                var sip = sipExtensions.FirstOrDefault(s => s.Extension == exStatus?.Extension);
                if (sip == null)
                    return;

                // New rows are added here on the UI thread. For existing rows, the
                // property-change notifications alone update the grid.
                if (this.IsHandleCreated)
                {
                    if (isNew)
                        this.listExtensionStatus.Add(exStatus);
                    dataGridView1.BestFitColumns();
                }

                // Hides the wait icon after the first event that gets this far.
                if (RadProgram?.IsWaitIconVisible ?? false)
                    RadProgram.HideWaitIcon();
            }
            catch (Exception ex)
            {
                // Errors are logged and the event is dropped, leaving the table as it was.
                jalvoTra.Logger.Log.Error(ex, ex.Message);
            }
        }
        public override void OnFormClosed()
        {
            base.OnFormClosed();
            jalvoTra.Helper.LogAction("frmExtensionStatus", 305, "FormClosed UserName - " + jalvoTra.Helper.Username + " Company - " + jalvoTra.Helper.company.Id.ToString());
            // Ends the periodic SIP fetches once the form is closed.
            timer_SIPExtension.Stop();
            this.Disconnect();
        }

        private void Disconnect()
        {
            try
            {
                // Errors from disconnecting or disposing are logged and not rethrown.
                if (asteriskWebsocket != null)
                {
                    asteriskWebsocket.Disconnect();
                    asteriskWebsocket.Dispose();
                }
            }
            catch (Exception ex)
            {
                jalvoTra.Logger.Log.Error(ex, ex.Message);
            }

        }

        /// <summary>
        /// Row model for one extension; each setter raises PropertyChanged only when the value
        /// actually changes, with CallerMemberName supplying the property name, so the bound grid
        /// picks up single-field updates.
        /// </summary>
        public class ExtensionStatus : INotifyPropertyChanged
        {
            private string id;
            public string Id
            {
                get { return this.id; }
                set { if (this.id != value) { this.id = value; RaisePropertyChanged(); } }
            }

            private string callerId;
            private string status;
            private string userAgent;
            private string intIp;
            private string extIp;
            private string lastContact;
            private string codecOrder;
            private int? extension;

            public int? Extension
            {
                get { return this.extension; }
                set
                {
                    if (this.extension != value)
                    {
                        this.extension = value;
                        RaisePropertyChanged();
                    }
                }

            }
            public string CallerId { get { return this.callerId; } set { if (this.callerId != value) { this.callerId = value; RaisePropertyChanged(); } } }
            public string Status { get { return this.status; } set { if (this.status != value) { this.status = value; RaisePropertyChanged(); } } }
            public string UserAgent { get { return this.userAgent; } set { if (this.userAgent != value) { this.userAgent = value; RaisePropertyChanged(); } } }
            public string IntIp { get { return this.intIp; } set { if (this.intIp != value) { this.intIp = value; RaisePropertyChanged(); } } }
            public string ExtIp { get { return this.extIp; } set { if (this.extIp != value) { this.extIp = value; RaisePropertyChanged(); } } }
            /// <summary>
            /// Backed by the lastContact field; holds the local-time last-contact text taken from
            /// the SIP list.
            /// </summary>
            public string LastConfig { get { return this.lastContact; } set { if (this.lastContact != value) { this.lastContact = value; RaisePropertyChanged(); } } }
            public string CodecOrder { get { return this.codecOrder; } set { if (this.codecOrder != value) { this.codecOrder = value; RaisePropertyChanged(); } } }

            public event PropertyChangedEventHandler PropertyChanged;
            protected void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
