using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Communicator.Light.Client.Interfaces.Clients;
using Communicator.Light.Client.Interfaces.WebSockets;
using DLLUctlNew;
using elbeLix;
using Mobiles.Model;

namespace VirtualPBXNew
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public abstract partial class VpbxStart : jalvoTra.mdiChild
    {

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is not null)
                {
                    components.Dispose();
                }
            }

            finally
            {
                base.Dispose(disposing);
            }
        }
        /// <summary>
/// Required by the Windows Form Designer
/// </summary>
        private System.ComponentModel.IContainer components;
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _ToolTip1 = new System.Windows.Forms.ToolTip(components);
            _FolderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            _NotifyIcon1 = new System.Windows.Forms.NotifyIcon(components);
            _SaveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)radStatusStrip1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // radStatusStrip1
            // 
            radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // _ToolTip1
            // 
            _ToolTip1.AutoPopDelay = 5000;
            _ToolTip1.InitialDelay = 3500;
            _ToolTip1.ReshowDelay = 5000;
            // 
            // _NotifyIcon1
            // 
            _NotifyIcon1.Text = "NotifyIcon1";
            _NotifyIcon1.Visible = true;
            // 
            // VpbxStartNAS
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(830, 676);
            Name = "VpbxStartNAS";
            RootElement.ApplyShapeToControl = true;
            Text = "VpbxStartNAS";
            ((System.ComponentModel.ISupportInitialize)radStatusStrip1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            Load += new System.EventHandler(VpbxStart_Load);
            KeyDown += new System.Windows.Forms.KeyEventHandler(Event_MeKeydown);
            KeyUp += new System.Windows.Forms.KeyEventHandler(Event_MeKeyUp);
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual FolderBrowserDialog FolderBrowserDialog1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _FolderBrowserDialog1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _FolderBrowserDialog1 = value;
            }
        }

        internal virtual NotifyIcon NotifyIcon1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _NotifyIcon1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _NotifyIcon1 = value;
            }
        }

        internal virtual SaveFileDialog SaveFileDialog1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _SaveFileDialog1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _SaveFileDialog1 = value;
            }
        }

        private ToolTip ToolTip1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _ToolTip1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolTip1 = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadDropDownListElement rCmbDDI
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rCmbDDI;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rCmbDDI = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadDropDownListElement cmbCompanyLocation
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _cmbCompanyLocation;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _cmbCompanyLocation = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadToggleButtonElement btnConnect
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnConnect;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnConnect = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadToggleButtonElement btnDisconnect
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnDisconnect;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnDisconnect = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnDDI
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnDDI;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnDDI = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnExtension
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnExtension;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnExtension = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnMobile
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnMobile;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnMobile = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnExternalPhone
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnExternalPhone;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnExternalPhone = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnQueue
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnQueue;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnQueue = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnOpeningHour
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnOpeningHour;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnOpeningHour = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnIvr
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnIvr;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnIvr = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnDate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnDate;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnDate = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnFax
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnFax;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnFax = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnPageGroup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnPageGroup;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnPageGroup = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnVoiceMail
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnVoiceMail;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnVoiceMail = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnMessage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnMessage;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnMessage = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnMeetMe
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnMeetMe;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnMeetMe = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnDisa
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnDisa;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnDisa = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnIcr
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnIcr;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnIcr = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnLcr
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnLcr;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnLcr = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnSimulation
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnSimulation;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnSimulation = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnSendToCustomer
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnSendToCustomer;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnSendToCustomer = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnCaptureScreenshot
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnCaptureScreenshot;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnCaptureScreenshot = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement btnKeysMail
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnKeysMail;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnKeysMail = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement rmiSave
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiSave;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rmiSave = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadToggleButtonElement rmiConnectToPBX
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiConnectToPBX;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rmiConnectToPBX = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement rmiSaveSetup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiSaveSetup;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_rmiSaveSetup != null)
                {
                    _rmiSaveSetup.Click -= SaveSetup_Click;
                }

                _rmiSaveSetup = value;
                if (_rmiSaveSetup != null)
                {
                    _rmiSaveSetup.Click += SaveSetup_Click;
                }
            }
        }

        internal virtual Telerik.WinControls.UI.RadToggleButtonElement rmiAutoGetConfig
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiAutoGetConfig;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rmiAutoGetConfig = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement rmiGetSetup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiGetSetup;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rmiGetSetup = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement rmiNewCompany
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiNewCompany;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rmiNewCompany = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement rmiNewUserLogin
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiNewUserLogin;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rmiNewUserLogin = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement rmiDownloadSoftPhone
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiDownloadSoftPhone;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rmiDownloadSoftPhone = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement rmiCreateDemoPBX
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiCreateDemoPBX;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rmiCreateDemoPBX = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement rmiSpeedDials
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiSpeedDials;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rmiSpeedDials = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement rmiConfigureFunctionKeys
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiConfigureFunctionKeys;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rmiConfigureFunctionKeys = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement rmiExportFunctionKeys
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiExportFunctionKeys;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rmiExportFunctionKeys = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement rmiExportSetup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiExportSetup;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rmiExportSetup = value;
            }
        }

        internal virtual Telerik.WinControls.UI.RadButtonElement rmiSettings
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _rmiSettings;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _rmiSettings = value;
            }
        }

        internal Telerik.WinControls.UI.RadRibbonBarButtonGroup rrBarButtonGroup;
        private FolderBrowserDialog _FolderBrowserDialog1;
        private NotifyIcon _NotifyIcon1;
        private SaveFileDialog _SaveFileDialog1;
        private ToolTip _ToolTip1;
        private Telerik.WinControls.UI.RadDropDownListElement _rCmbDDI;
        private Telerik.WinControls.UI.RadDropDownListElement _cmbCompanyLocation;
        private Telerik.WinControls.UI.RadToggleButtonElement _btnConnect;
        private Telerik.WinControls.UI.RadToggleButtonElement _btnDisconnect;
        private Telerik.WinControls.UI.RadButtonElement _btnDDI;
        private Telerik.WinControls.UI.RadButtonElement _btnExtension;
        private Telerik.WinControls.UI.RadButtonElement _btnMobile;
        private Telerik.WinControls.UI.RadButtonElement _btnExternalPhone;
        private Telerik.WinControls.UI.RadButtonElement _btnQueue;
        private Telerik.WinControls.UI.RadButtonElement _btnOpeningHour;
        private Telerik.WinControls.UI.RadButtonElement _btnIvr;
        private Telerik.WinControls.UI.RadButtonElement _btnDate;
        private Telerik.WinControls.UI.RadButtonElement _btnFax;
        private Telerik.WinControls.UI.RadButtonElement _btnPageGroup;
        private Telerik.WinControls.UI.RadButtonElement _btnVoiceMail;
        private Telerik.WinControls.UI.RadButtonElement _btnMessage;
        private Telerik.WinControls.UI.RadButtonElement _btnMeetMe;
        private Telerik.WinControls.UI.RadButtonElement _btnDisa;
        private Telerik.WinControls.UI.RadButtonElement _btnIcr;
        private Telerik.WinControls.UI.RadButtonElement _btnLcr;
        private Telerik.WinControls.UI.RadButtonElement _btnSimulation;
        private Telerik.WinControls.UI.RadButtonElement _btnSendToCustomer;
        private Telerik.WinControls.UI.RadButtonElement _btnCaptureScreenshot;
        private Telerik.WinControls.UI.RadButtonElement _btnKeysMail;
        private Telerik.WinControls.UI.RadButtonElement _rmiSave;
        private Telerik.WinControls.UI.RadToggleButtonElement _rmiConnectToPBX;
        private Telerik.WinControls.UI.RadButtonElement _rmiSaveSetup;
        private Telerik.WinControls.UI.RadToggleButtonElement _rmiAutoGetConfig;
        private Telerik.WinControls.UI.RadButtonElement _rmiGetSetup;
        private Telerik.WinControls.UI.RadButtonElement _rmiNewCompany;
        private Telerik.WinControls.UI.RadButtonElement _rmiNewUserLogin;
        private Telerik.WinControls.UI.RadButtonElement _rmiDownloadSoftPhone;
        private Telerik.WinControls.UI.RadButtonElement _rmiCreateDemoPBX;
        private Telerik.WinControls.UI.RadButtonElement _rmiSpeedDials;
        private Telerik.WinControls.UI.RadButtonElement _rmiConfigureFunctionKeys;
        private Telerik.WinControls.UI.RadButtonElement _rmiExportFunctionKeys;
        private Telerik.WinControls.UI.RadButtonElement _rmiExportSetup;
        private Telerik.WinControls.UI.RadButtonElement _rmiSettings;
        private Telerik.WinControls.UI.RadButtonElement _rmiDDI;
        private Telerik.WinControls.UI.RadButtonElement _rmiExtension;
        private Telerik.WinControls.UI.RadButtonElement _rmiMobile;
        private Telerik.WinControls.UI.RadButtonElement _rmiExternalPhone;
        private Telerik.WinControls.UI.RadButtonElement _rmiQueue;
        private Telerik.WinControls.UI.RadButtonElement _rmiOpeningHour;
        private Telerik.WinControls.UI.RadButtonElement _rmiIVR;
        private Telerik.WinControls.UI.RadButtonElement _rmiDate;
        private Telerik.WinControls.UI.RadButtonElement _rmiFax;
        private Telerik.WinControls.UI.RadButtonElement _rmiPageGroup;
        private Telerik.WinControls.UI.RadButtonElement _rmiVoicemail;
        private Telerik.WinControls.UI.RadButtonElement _rmiMessage;
        private Telerik.WinControls.UI.RadButtonElement _rmiMeetMe;
        private Telerik.WinControls.UI.RadButtonElement _rmiDISA;
        private Telerik.WinControls.UI.RadButtonElement _rmiICR;
        private Telerik.WinControls.UI.RadButtonElement _rmiLCR;
        private Telerik.WinControls.UI.RadButtonElement _rmiGetPhoneNumber;
        private Telerik.WinControls.UI.RadButtonElement _rmiQueueCallBack;
        private Telerik.WinControls.UI.RadButtonElement _rmiCallBack;
        private Telerik.WinControls.UI.RadButtonElement _rmiSayNumber;
        private Telerik.WinControls.UI.RadButtonElement _rmiAnnouncement;
        private Telerik.WinControls.UI.RadButtonElement _rmiReadNumber;
        private Telerik.WinControls.UI.RadButtonElement _rmiURLCall;
        private Telerik.WinControls.UI.RadButtonElement _rmiDecision;
        private Telerik.WinControls.UI.RadButtonElement _rmiSetVariable;
        private Telerik.WinControls.UI.RadButtonElement _rmiSwitch;
        private Telerik.WinControls.UI.RadButtonElement _rmiSwitchBox;
        private Telerik.WinControls.UI.RadButtonElement _rmiCalendars;
        private Telerik.WinControls.UI.RadButtonElement _rmiMusicOnHold;
        private Telerik.WinControls.UI.RadButtonElement _rmiRingtone;
        private Telerik.WinControls.UI.RadButtonElement _rmiArrangeComponents;
        private Telerik.WinControls.UI.RadButtonElement _rmiCollapseUnusedComponents;
        private Telerik.WinControls.UI.RadButtonElement _rmiRefreshData;
        private Telerik.WinControls.UI.RadButtonElement _rmiFindComponent;
        private Telerik.WinControls.UI.RadButtonElement _rmiPuTTY;
        private Telerik.WinControls.UI.RadButtonElement _rmiOpenVPN;
        private Telerik.WinControls.UI.RadButtonElement _rmiDisconnectVPN;
        private Telerik.WinControls.UI.RadButtonElement _rmiConnectToRouter;
        private Telerik.WinControls.UI.RadButtonElement _rmiCompanyLocations;
        private Telerik.WinControls.UI.RadButtonElement _rmiDeleteCompany;
        private AutoScrollPanel _PanelRad;
        private FlowLayoutPanel _pnlUnused;
        private Panel _pnlUnusedCapsule;
        private const global::System.Text.RegularExpressions.RegexOptions regOptions = System.Text.RegularExpressions.RegexOptions.Compiled;

        internal AsteriskEventsHandler.AsteriskEventHandler asteriskEventHandler;
        internal IAsteriskClient asteriskClient;
        internal ICommunicatorClient communicatorClient;
        internal IAsteriskWebsocket websocket;

        internal SwitchBox.Interfaces.ISwitchBoxService switchBoxService;
        internal SwitchBox.PbxHandler.ISwitchBoxPBXHandler switchBoxScreenHandler;
        internal SwitchBox.Interfaces.ISwitchBoxDialog switchBoxDialog;

        internal const int PBX_EMPLOYEE_CFWD = 73811;
        internal string VPNname;
        internal Point userCtlPos = new(0, 0);
        internal Point posInUserCtl = new(0);

        internal PBXButtonNAS ActiveBtn;
        internal Uctl ActiveUctl;

        internal Microsoft.VisualBasic.Collection ExtensionCollection;
        internal static DataSet dsIPManager;

        internal string Role;
        internal string UserName;

        internal Color UctlBackColor;
        internal string language;
        internal Telerik.WinControls.UI.RadPanel activePanel;

        internal string queueStrategies;
        internal Dictionary<string, string> queueStrategiesWithDesc;

        private IMobileRepository mobileRepository;

        // Mouse on off:
        internal Point MouseOffset = new();
        internal Point MouseCurrent = new();

        // key on off:
        internal bool ControlKeyIsDown = false;

        internal string ParkedChannel = null;

        internal List<Communicator.Services.DTO.EmployeeStateSchedule> EmployeeStateScheduleList = new List<Communicator.Services.DTO.EmployeeStateSchedule>();

        private WpfWinforms.WinformsCaliburnBootstrapper<SwitchBox.ViewModels.SwitchBoxExtensionsPBXViewModel> detailsBootStrapper;

        internal int VscrlVal;
        internal int HscrlVal;
        private int treeMaxTop;

        internal abstract void MakeComponents(ActionType refreshType = ActionType.Refresh);

        internal abstract PBXComponentNAS CreateDDIcontrolPbx(DataRow DDIRow);

        internal abstract PBXComponentNAS CreateDDIcontrolPbx(DataSet DataSet);

        internal abstract DataSet CreateDDIDataSet(DataRow DDIRow);

        internal abstract PBXComponentNAS CreateQueueControlPbx(DataRow QueuesRow);

        internal abstract PBXComponentNAS CreateSIPExtensionControlPbx(DataRow SIPExtensionsRow);

        internal abstract PBXComponentNAS CreateMobileNumbersControlPbx(DataRow MobileNumbersRow);

        internal abstract PBXComponentNAS CreateOpeningHourControlPbx(DataRow row);

        internal abstract PBXComponentNAS CreateNextUctlPbx(DataRow[] rows);

        internal abstract PBXComponentNAS CreateSwitchBoxControl(List<DataRow> SwitchesBoxExtensionRows);

        private NAudio.Wave.IWavePlayer waveOutDevice;

        private NAudio.Wave.AudioFileReader audioFileReader;
        internal int ActivePanelOldWidth;

        internal const int defaultbuttonsize = 16;

        private PBXComponentNAS DropPbxComp;
        private int OldX;
        private int OldY;
        private int UnusedOldX;
        private int UnusedOldY;
    }
}
