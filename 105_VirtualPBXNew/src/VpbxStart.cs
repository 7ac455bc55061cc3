/*
 * An abstract MDI child form that holds the state and wiring for a PBX board built from
 * components. A long run of ribbon button elements sits behind lock-synchronized accessors. The
 * board panel's setter moves mouse, paint, scroll, click and drag handlers whenever the panel
 * object changes. Field initializers set up drag, selection, company and layout state, and the
 * layout sizes are copied from settings. The constructor clears the element properties, creates
 * the board and "unused" panels, then runs InitializeComponent. FormClosing tears down the timer,
 * the listener, the websocket, the event handler, the combo handlers and the shared lists, but
 * only when the base class agrees to close.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DLLUctlNew;
using jalvoTra;
using elbeLix;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.UI;
using ThreadSafeHandler;
using static jalvoTra.Logger;
using Environment = System.Environment;
using Communicator.Light.Client;

namespace VirtualPBXNew
{
    public abstract partial class VpbxStart : mdiChild
    {
        /// <summary>
        /// A pass-through property for one ribbon button element. MethodImplOptions.Synchronized on
        /// an instance accessor locks the VpbxStart instance itself for the length of the call. As
        /// a result, this getter and setter wait on every other synchronized member running on the
        /// same form, including all the other rmi properties, PanelRad, pnlUnused and
        /// pnlUnusedCapsule. Any outside lock taken on the form object also blocks them.
        /// </summary>
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiDDI
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiDDI;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // This is a plain store. Unlike PanelRad, no handlers are moved, so replacing the
                // element leaves any handlers that were attached to the old element on the old
                // element. The new one gets none from here.
                _rmiDDI = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiExtension
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiExtension;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiExtension = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiMobile
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiMobile;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiMobile = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiExternalPhone
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiExternalPhone;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiExternalPhone = value;
            }
        }
        /// <summary>
        /// The same locked pass-through as rmiDDI. The constructor sets it to null before
        /// InitializeComponent runs.
        /// </summary>
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiQueue
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiQueue;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiQueue = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiOpeningHour
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiOpeningHour;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiOpeningHour = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiIVR
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiIVR;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiIVR = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiDate
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiDate;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiDate = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiFax
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiFax;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiFax = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiPageGroup
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiPageGroup;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiPageGroup = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiVoicemail
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiVoicemail;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiVoicemail = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiMessage
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiMessage;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiMessage = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiMeetMe
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiMeetMe;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiMeetMe = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiDISA
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiDISA;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiDISA = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiICR
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiICR;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiICR = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiLCR
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiLCR;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiLCR = value;
            }
        }
        /// <summary>
        /// Reads and writes wait for the form's instance lock, like every other rmi accessor, so a
        /// slow synchronized member elsewhere on the form delays this one too.
        /// </summary>
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiGetPhoneNumber
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiGetPhoneNumber;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiGetPhoneNumber = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiQueueCallBack
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiQueueCallBack;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiQueueCallBack = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiCallBack
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiCallBack;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiCallBack = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiSayNumber
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiSayNumber;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiSayNumber = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiAnnouncement
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiAnnouncement;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiAnnouncement = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiReadNumber
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiReadNumber;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiReadNumber = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiURLCall
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiURLCall;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiURLCall = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiDecision
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiDecision;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiDecision = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiSetVariable
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiSetVariable;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiSetVariable = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiSwitch
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiSwitch;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiSwitch = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiSwitchBox
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiSwitchBox;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiSwitchBox = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiCalendars
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiCalendars;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiCalendars = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiMusicOnHold
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiMusicOnHold;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiMusicOnHold = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiRingtone
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiRingtone;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiRingtone = value;
            }
        }
        /// <summary>
        /// The same pattern as rmiDDI. Nothing here reacts to the element being swapped or set to
        /// null.
        /// </summary>
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiArrangeComponents
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiArrangeComponents;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiArrangeComponents = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiCollapseUnusedComponents
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiCollapseUnusedComponents;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiCollapseUnusedComponents = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiRefreshData
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiRefreshData;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiRefreshData = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiFindComponent
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiFindComponent;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiFindComponent = value;
            }
        }
        /// <summary>
        /// A locked pass-through. The constructor clears it, along with the other rmi properties,
        /// in declaration order.
        /// </summary>
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiPuTTY
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiPuTTY;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiPuTTY = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiOpenVPN
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiOpenVPN;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiOpenVPN = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiDisconnectVPN
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiDisconnectVPN;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiDisconnectVPN = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiConnectToRouter
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiConnectToRouter;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiConnectToRouter = value;
            }
        }
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiCompanyLocations
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiCompanyLocations;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiCompanyLocations = value;
            }
        }
        /// <summary>
        /// The last rmi property the constructor clears before it creates PanelRad.
        /// </summary>
        internal virtual global::Telerik.WinControls.UI.RadButtonElement rmiDeleteCompany
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _rmiDeleteCompany;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rmiDeleteCompany = value;
            }
        }
        /// <summary>
        /// Unlike the element properties, this setter also owns the board panel's event wiring, so
        /// assigning a new panel moves the form's handlers with it.
        /// </summary>
        internal virtual global::elbeLix.AutoScrollPanel PanelRad
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _PanelRad;
            }

            // The whole setter runs under the instance lock, so other synchronized members never
            // see the handlers half moved between the old and new panel.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // Named handlers are removed from the outgoing panel before the field is replaced,
                // and added to the incoming one after.
                if (_PanelRad != null)
                {
                    _PanelRad.MouseEnter -= (_, __) => Event_PanelsMouseEnter();
                    _PanelRad.MouseDown -= Event_PanelsMouseDown;
                    _PanelRad.MouseMove -= Event_PanelsMouseMove;
                    _PanelRad.MouseUp -= Event_PanelsMouseUp;
                    _PanelRad.Paint -= Event_PanelsPaint;
                    _PanelRad.Scroll -= Event_PanelsScroll;
                    _PanelRad.Click -= Event_PanelsClick;
                    _PanelRad.DragEnter -= Event_PanelsDragEnter;
                    _PanelRad.DragOver -= Event_PanelsDragOver;
                    _PanelRad.DragDrop -= Event_PanelDragDrop;
                }
                _PanelRad = value;
                // Assigning null skips this block, so null only detaches.
                if (_PanelRad != null)
                {
                    // Event_PanelsMouseEnter is called with no arguments, so it is wrapped in a
                    // lambda that discards the sender and the event args.
                    _PanelRad.MouseEnter += (_, __) => Event_PanelsMouseEnter();
                    _PanelRad.MouseDown += Event_PanelsMouseDown;
                    _PanelRad.MouseMove += Event_PanelsMouseMove;
                    _PanelRad.MouseUp += Event_PanelsMouseUp;
                    _PanelRad.Paint += Event_PanelsPaint;
                    _PanelRad.Scroll += Event_PanelsScroll;
                    _PanelRad.Click += Event_PanelsClick;
                    // Sound files are dropped on the board's components.
                    _PanelRad.AllowDrop = true;
                    _PanelRad.DragEnter += Event_PanelsDragEnter;
                    _PanelRad.DragOver += Event_PanelsDragOver;
                    _PanelRad.DragDrop += Event_PanelDragDrop;
                }
            }
        }

        /// <summary>
        /// A locked pass-through like the rmi properties. The constructor creates the
        /// FlowLayoutPanel before InitializeComponent.
        /// </summary>
        internal virtual global::System.Windows.Forms.FlowLayoutPanel pnlUnused
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _pnlUnused;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _pnlUnused = value;
            }
        }

        /// <summary>
        /// The same pattern as pnlUnused. The constructor creates this Panel straight after
        /// pnlUnused.
        /// </summary>
        internal virtual global::System.Windows.Forms.Panel pnlUnusedCapsule
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return _pnlUnusedCapsule;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _pnlUnusedCapsule = value;
            }
        }

        /// <summary>
        /// An unlocked alias for HasChanges. Reading or writing it has exactly the effect of using
        /// HasChanges directly, and adds nothing of its own.
        /// </summary>
        internal bool panelHasChanges
        {
            get
            {
                return HasChanges;
            }
            set
            {
                HasChanges = value;
            }
        }

        #region Fields

        /// <summary>
        /// Starts true, unlike most flags here, which start false.
        /// </summary>
        private bool IsCompanyChange = true;

        internal bool isDragging = false;
        /// <summary>
        /// pStart and pEnd start at (0,0) because Point is a struct. They carry no meaning until
        /// code that uses them assigns them.
        /// </summary>
        internal Point pStart;
        internal Point pEnd;
        /// <summary>
        /// Declared as object, so it holds a boxed int 0. Readers must convert or unbox it before
        /// doing any numeric work with it.
        /// </summary>
        internal object maxTop = 0;
        /// <summary>
        /// ActiveCompany and NextID both start at -1 rather than 0.
        /// </summary>
        internal int ActiveCompany = -1;
        internal int NextID = -1;
        /// <summary>
        /// Built once per form from the user's Personal folder, with a hard-coded backslash and a
        /// fixed file name. For example, a Personal folder of C:\Users\x\Documents gives
        /// C:\Users\x\Documents\vPbx.xml.
        /// </summary>
        internal string SetUpFilename = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\vPbx.xml";
        /// <summary>
        /// Built the same way as SetUpFilename, in the same folder but with a different file name.
        /// </summary>
        internal string SBsetupFileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\SBsetup.xml";
        /// <summary>
        /// Created along with the form. FormClosing stops and disposes it, so it must not be
        /// restarted after a close that returned true.
        /// </summary>
        internal Timer tmr = new Timer();
        private List<string> AllMobiles = new List<string>();
        /// <summary>
        /// A list of pairs rather than a dictionary, so it keeps insertion order and accepts the
        /// same key more than once.
        /// </summary>
        private List<KeyValuePair<string, string>> deletedExtensions = new List<KeyValuePair<string, string>>();

        private bool reachableMobileExecuted = false;
        /// <summary>
        /// Microsoft.VisualBasic.Collection indexes from 1, not 0. Code that walks it by position
        /// has to start at 1.
        /// </summary>
        internal Collection ExtensionsCol = new Collection();

        internal bool isConnected = true;
        internal bool ConnectedByMe = false;
        internal bool isSelecting = false;
        internal bool haveAskedForDemo = false;
        /// <summary>
        /// Field initializers run before the constructor body, so these four values are read from
        /// settings before InitializeComponent. They are copies: later changes to the settings do
        /// not reach these fields, and changing the fields does not write back to the settings.
        /// </summary>
        internal int extColumnsHor = My.Settings.Default.extHor;
        internal int extRowsVer = My.Settings.Default.extVer;
        internal int queuesColumnsHor = My.Settings.Default.QueueHor;
        internal int queuesRowsVer = My.Settings.Default.QueueVer;
        internal bool SBpanel = true;
        /// <summary>
        /// Channels and Phonenumbers are also VB Collections, so they are 1-based as well.
        /// </summary>
        internal Collection Channels = new Collection();
        internal string myIpnumber = "";
        internal Collection Phonenumbers = new Collection();
        internal bool isStarting = false;
        internal List<elbeLix.Company> companies = new List<elbeLix.Company>();
        /// <summary>
        /// A plain List. FormClosing does not dispose it, unlike the three ThreadSafeList fields
        /// below.
        /// </summary>
        internal List<Uctl> createdControls = new List<Uctl>();        
        /// <summary>
        /// This list, CreatedUnusedPbxControls and GroupList are disposed together at the end of a
        /// successful FormClosing.
        /// </summary>
        internal ThreadSafeList<PBXComponentNAS> CreatedPbxControls = new ThreadSafeList<PBXComponentNAS>();
        internal ThreadSafeList<PBXComponentNAS> CreatedUnusedPbxControls = new ThreadSafeList<PBXComponentNAS>();
        internal ThreadSafeList<Group> GroupList = new ThreadSafeList<Group>();
        internal string nameAndSirName = "";
        internal bool IsIncomingPanel = false;

        /// <summary>
        /// One pen per form, 2 pixels wide. The reference is readonly, but the pen itself is a
        /// disposable GDI object.
        /// </summary>
        private readonly Pen currentPanelPen = new Pen(Color.LightSteelBlue, 2f);
        public string companyNameVpbx = "";
        /// <summary>
        /// Both scroll bars are created by the field initializers, so they exist before the
        /// constructor body runs.
        /// </summary>
        private readonly VScrollBar VScrl = new VScrollBar();
        private readonly HScrollBar HScrl = new HScrollBar();

        /// <summary>
        /// The two hover trackers start differently. OldHoveredComp starts null, while OldHvrBtn
        /// starts as a fresh button instance, so only the first needs a null check before it is
        /// first set.
        /// </summary>
        private PBXComponentNAS OldHoveredComp = null;
        private Color HoverTargetBgColor = Color.LightSteelBlue;
        private PBXButtonNAS OldHvrBtn = new PBXButtonNAS();
        private StackLayoutPanel rParent = null;

        #endregion

        public string PhoneTypes = "";

        #region SetupVariables

        /// <summary>
        /// Both combo indexes start at 0, the first entry.
        /// </summary>
        private int cmbDDIIndex = 0;
        private int cmbCompanyLocationIndex = 0;
        /// <summary>
        /// Readonly fixes only the reference. Items can still be added to and removed from this
        /// 1-based Collection.
        /// </summary>
        private readonly Collection lstMultiDDIGetOnlyOne = new Collection();

        private int UnUsedMaxWidth = 200;
        private int UnUsedMaxHeight = 150;
        private int treeMaxLeft = 25;
        private bool BeforeCompIsDDI = false;
        private bool pbxTreeMade = false;
        internal bool isISoLate = false;
        internal bool isCreate = false;

        private int XCoordinate = 0;
        private int YCoordinate = 0;
        internal int insertIndex = 0;

        internal List<string> TargetExtensionList = new List<string>();
        private readonly List<PBXComponentNAS> lstFoundInTreeItems = new List<PBXComponentNAS>();
        private bool CmpIsdraging = false;
        /// <summary>
        /// FocusedComp starts as a placeholder instance, but FocusedButton starts null. Code that
        /// reads FocusedButton must allow for null until a button is focused.
        /// </summary>
        private PBXComponentNAS FocusedComp = new PBXComponentNAS();
        private PBXButtonNAS FocusedButton = null;
        private bool IsToolTipShown = true;
        private bool IsDrawSelectionRect = false;
        private Point pntMove;
        private readonly PBXComponentNAS FileDropComp = null;

        private bool UnusedCmpIsdraging = false;
        /// <summary>
        /// The same split as FocusedComp and FocusedButton, kept separately for the unused
        /// components.
        /// </summary>
        private PBXComponentNAS UnusedFocusedComp = new PBXComponentNAS();
        private PBXButtonNAS UnusedFocusedButton = null;

        #endregion

        #region TestCode
        private readonly Pen currentDrawlinePen = new Pen(Color.LightSteelBlue, 2f);
        private readonly PBXButtonNAS pbtn = new PBXButtonNAS();
        /// <summary>
        /// Starts at 0 for each new form.
        /// </summary>
        private int ScrollUpDownCounter = 0;

        #endregion

        private readonly bool baseText = false;
        public string Title = "";
        /// <summary>
        /// One desktop alert object per form, created with the form and reused rather than built
        /// per message.
        /// </summary>
        private readonly RadDesktopAlert rda = new RadDesktopAlert();

        /// <summary>
        /// Sets up an empty board form. It clears the element properties, creates the board and
        /// unused panels so their setters run, lets InitializeComponent build the rest, and then
        /// records the caption as Title.
        /// </summary>
        public VpbxStart()
        {
            // Each property is first set to null through its setter. For the rmi properties this
            // only clears the backing field under the instance lock.
            rCmbDDI = null;
            cmbCompanyLocation = null;
            btnConnect = null;
            btnDisconnect = null;
            btnDDI = null;
            btnExtension = null;
            btnMobile = null;
            btnExternalPhone = null;
            btnQueue = null;
            btnOpeningHour = null;
            btnIvr = null;
            btnDate = null;
            btnFax = null;
            btnPageGroup = null;
            btnVoiceMail = null;
            btnMessage = null;
            btnMeetMe = null;
            btnDisa = null;
            btnIcr = null;
            btnLcr = null;
            btnSimulation = null;
            btnSendToCustomer = null;
            btnCaptureScreenshot = null;
            btnKeysMail = null;
            rmiSave = null;
            rmiConnectToPBX = null;
            rmiSaveSetup = null;
            rmiAutoGetConfig = null;
            rmiGetSetup = null;
            rmiNewCompany = null;
            rmiNewUserLogin = null;
            rmiDownloadSoftPhone = null;
            rmiCreateDemoPBX = null;
            rmiSpeedDials = null;
            rmiConfigureFunctionKeys = null;
            rmiExportFunctionKeys = null;
            rmiExportSetup = null;
            rmiSettings = null;
            rmiDDI = null;
            rmiExtension = null;
            rmiMobile = null;
            rmiExternalPhone = null;
            rmiQueue = null;
            rmiOpeningHour = null;
            rmiIVR = null;
            rmiDate = null;
            rmiFax = null;
            rmiPageGroup = null;
            rmiVoicemail = null;
            rmiMessage = null;
            rmiMeetMe = null;
            rmiDISA = null;
            rmiICR = null;
            rmiLCR = null;
            rmiGetPhoneNumber = null;
            rmiQueueCallBack = null;
            rmiCallBack = null;
            rmiSayNumber = null;
            rmiAnnouncement = null;
            rmiReadNumber = null;
            rmiURLCall = null;
            rmiDecision = null;
            rmiSetVariable = null;
            rmiSwitch = null;
            rmiSwitchBox = null;
            rmiCalendars = null;
            rmiMusicOnHold = null;
            rmiRingtone = null;
            rmiArrangeComponents = null;
            rmiCollapseUnusedComponents = null;
            rmiRefreshData = null;
            rmiFindComponent = null;
            rmiPuTTY = null;
            rmiOpenVPN = null;
            rmiDisconnectVPN = null;
            rmiConnectToRouter = null;
            rmiCompanyLocations = null;
            rmiDeleteCompany = null;
            // Assigning through the property, not the field, runs the PanelRad setter, so the
            // board's mouse, paint, scroll, click and drag handlers are live on this panel before
            // InitializeComponent.
            PanelRad = new AutoScrollPanel();
            pnlUnused = new FlowLayoutPanel();
            pnlUnusedCapsule = new Panel();
            // PanelRad, pnlUnused and pnlUnusedCapsule already exist at this point, so
            // InitializeComponent can configure them.
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call
            ToolTip1 = _ToolTip1;
            FolderBrowserDialog1 = _FolderBrowserDialog1;
            NotifyIcon1 = _NotifyIcon1;
            SaveFileDialog1 = _SaveFileDialog1;
            // Read after InitializeComponent, so Title takes whatever caption it set. Title stays
            // "" only if the caption is still empty.
            Title = Text;
            Text = Text;
        }

        /// <summary>
        /// Handler for the soft phone download item. It does not depend on any form state.
        /// </summary>
        internal void DownloadSoftPhone_Click(object sender, EventArgs e)
        {
            // Hands a fixed web address to Process.Start, which opens it through the shell. Any
            // exception from Process.Start goes to the caller of this handler.
            Process.Start("http://www.counterpath.net/x-lite.html");
        }

        /// <summary>
        /// Returns the base class's verdict. On false, nothing is torn down and the form stays
        /// fully usable. On true, connections, the timer, the combo handlers and the shared lists
        /// are released in the order below before true is returned.
        /// </summary>
        public override bool FormClosing()
        {
            // Teardown happens only when the base class allows the close. Otherwise this override
            // changes no state.
            if (base.FormClosing())
            {
                PanelRad.AutoScroll = false;
                // Stop ends further ticks before Dispose releases the timer.
                tmr?.Stop();
                tmr?.Dispose();
                // The listener is disconnected before the websocket and the Asterisk event handler
                // are torn down.
                DisconnectFromListener();
                // The websocket's handlers are still attached while Disconnect runs, so any
                // disconnected event it raises at that point still reaches
                // connection_OnDisconnected.
                websocket?.Disconnect();  
                asteriskEventHandler?.Dispose();
                // Setting the field to null after Dispose makes any later ?. call on it a no-op
                // instead of a call on a disposed object.
                asteriskEventHandler = null;
                // The handlers are removed only after Disconnect, and the field is cleared only
                // after the handlers are removed.
                if (websocket != null)
                {
                    websocket.OnConnectedEvent -= connection_OnConnected;
                    websocket.OnDisconnectedEvent -= connection_OnDisconnected;
                }
                websocket = null;
                RadMain.Instance.ShowLoadTime();
                
                // The detaching is wrapped so that a failure is only logged. Teardown then still
                // carries on to the list disposal and the true return.
                try
                {
                    // The constructor sets both combos to null, so these checks cover a form whose
                    // combos were never assigned.
                    if (rCmbDDI != null)
                    {
                        // Both combos share Combo_SelectedIndexChanged, so each one must be
                        // detached on its own.
                        rCmbDDI.SelectedIndexChanged -= Combo_SelectedIndexChanged;
                    }
                    if (cmbCompanyLocation != null)
                    {
                        cmbCompanyLocation.SelectedIndexChanged -= Combo_SelectedIndexChanged;
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Cannot call RemoveHandler on non initialized controls!");
                }

                // Disposed last, after the connection objects and combo handlers have been cut
                // off. Code must not use these three lists once FormClosing has returned true.
                CreatedPbxControls.Dispose();
                CreatedUnusedPbxControls.Dispose();
                GroupList.Dispose();
                // Tells the caller the close may go ahead, now that teardown has finished.
                return true;
            }
            else
                return false;
        }

    }

}
