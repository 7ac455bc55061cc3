/*
 * A company picker built on iRadDropDownList that shows a hosted control, normally a
 * CompanySearchControl, inside a RibbonCompanyPopupControl instead of its own item list. A click,
 * a mouse press, the Down arrow or a typed key opens the popup through ShowDropDown. Typed
 * characters collect in strKey, and a 10 ms timer later moves focus into the hosted control and
 * passes that text to it through IPopupControlVisiblity. Every selection goes through
 * SetSelectedItem, which stores the item in SelectedItem2, sets Text, hides the popup and raises
 * SelectedValueChanged. Company lookups and sizing act through DropDownControl, and DisposeMe
 * releases the handlers, timer and popup before disposing the combo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using System.ComponentModel;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using elbeLix;


namespace elbeLix
{
    #region RadDropDownList
    [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public class RadCompanyCombo : iRadDropDownList, IPopupControlHost
    {
        #region Enums
        /// <summary>
        /// Chooses how AutoSizeDropDown sizes the hosted control: UseComboSize gives width 150 and
        /// DropSize's height, UseControlSize restores the size the control had when assigned, and
        /// UseDropDownSize applies DropSize unchanged.
        /// </summary>
        public enum SizeMode
        {
            UseComboSize,
            UseControlSize,
            UseDropDownSize
        }
        #endregion

        #region Members
        /// <summary>
        /// One popup serves every opening of this combo; after DisposeMe sets it to null,
        /// ShowDropDown and HideDropDown do nothing.
        /// </summary>
        private RibbonCompanyPopupControl m_ribbonCompanyPopupControl = new RibbonCompanyPopupControl();
        private Control m_dropDownCtrl = null;
        /// <summary>
        /// Created on the first ShowDropDown and reused for every later opening.
        /// </summary>
        private Timer m_timerAutoFocus;
        /// <summary>
        /// Backing value of DropSize; the constructor sets it to 310 by 350.
        /// </summary>
        private Size m_sizeCombo;
        /// <summary>
        /// When true, ShowDropDown returns at once, so no click or key opens the popup, though code
        /// can still set the selection.
        /// </summary>
        public bool ReadOnly = false;
        #endregion

        #region Constructor / Destructor
        public RadCompanyCombo()
            : base()
        {
            // The mouse wheel starts off, and the popup's Closing handler turns it off again each
            // time the popup closes.
            EnableMouseWheel = false;

            Telerik.WinControls.RadControl rc = new RadControl();

            m_sizeCombo = new Size(310, 350);

            m_ribbonCompanyPopupControl.Closing += new ToolStripDropDownClosingEventHandler(RibbonCompanyPopupControl_Closing);

            // All four input handlers lead to ShowDropDown, which ignores calls while the popup is
            // open, so a click that also raises MouseDown opens it only once.
            this.KeyPress += new KeyPressEventHandler(RadCompanyCombo_KeyPress);
            this.KeyDown += new KeyEventHandler(RadCompanyCombo_KeyDown);
            this.Click += new EventHandler(RadCompanyCombo_Click);
            this.MouseDown += new MouseEventHandler(RadCompanyCombo_MouseDown);
        }

        /// <summary>
        /// Runs the default setup, then records dropControl and its current size through
        /// AssignControl.
        /// </summary>
        public RadCompanyCombo(Control dropControl)
            : this()
        {
            DropDownControl = dropControl;
        }

        /// <summary>
        /// Clearing the selection first goes through SetSelectedItem, which hides an open popup and
        /// raises SelectedValueChanged with a null new value, so this must happen while the popup
        /// still exists.
        /// </summary>
        public void DisposeMe()
        {
            SelectedItem = null;
            if (m_dropDownCtrl != null)
            {
                // The exact type test means a control derived from CompanySearchControl is dropped
                // without its DisposeMe being called.
                if (m_dropDownCtrl.GetType() == typeof(CompanySearchControl))
                {
                    ((CompanySearchControl)m_dropDownCtrl).DisposeMe();
                }
                m_dropDownCtrl = null;
            }

            if (m_ribbonCompanyPopupControl != null)
            {
                // Removing a new delegate instance works because delegates compare equal by target
                // and method.
                m_ribbonCompanyPopupControl.Closing -= new ToolStripDropDownClosingEventHandler(RibbonCompanyPopupControl_Closing);
                m_ribbonCompanyPopupControl.PopupControlHost = null;
                m_ribbonCompanyPopupControl.DisposeMe();
                m_ribbonCompanyPopupControl = null;
            }
            if (m_timerAutoFocus != null)
            {
                m_timerAutoFocus.Tick -= new EventHandler(TimerAutoFocus_Tick);
                m_timerAutoFocus.Enabled = false;
                m_timerAutoFocus = null;
            }
            this.KeyPress -= new KeyPressEventHandler(RadCompanyCombo_KeyPress);
            this.KeyDown -= new KeyEventHandler(RadCompanyCombo_KeyDown);
            this.Click -= new EventHandler(RadCompanyCombo_Click);
            this.MouseDown -= new MouseEventHandler(RadCompanyCombo_MouseDown);
            
            this.Dispose();
        }

        #endregion

        #region Events Implementation

        private void RadCompanyCombo_Click(object sender, EventArgs e)
        {
            ShowDropDown();
        }

        private void RadCompanyCombo_MouseDown(object sender, MouseEventArgs e)
        {
            ShowDropDown();
        }

        private void RadCompanyCombo_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Down arrow opens the popup here; other keys are handled in KeyPress.
            if( e.KeyCode == Keys.Down )
            {
                ShowDropDown();
            }
        }

        /// <summary>
        /// Holds characters typed into the combo until the first timer tick that focuses the hosted
        /// control hands them over and clears them.
        /// </summary>
        public string strKey;
        private void RadCompanyCombo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Characters typed with Shift, Ctrl or Alt held are neither buffered nor marked
            // handled.
            if (Control.ModifierKeys == Keys.None)
            {
                strKey = strKey + e.KeyChar.ToString();

                // The first key on a closed combo clears the hosted control's text, so the search
                // starts from the typed characters alone; while open, later keys only append, e.g.
                // typing "a" then "b" before the tick yields "ab".
                if (!IsDroppedDown)
                {
                    IPopupControlVisiblity ipopdropdown = DropDownControl as IPopupControlVisiblity;
                    if (ipopdropdown != null)
                    {
                        ipopdropdown.ClearText();
                    }
                }
                ShowDropDown();
                e.Handled = true;
            }
        }

        private void RibbonCompanyPopupControl_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            EnableMouseWheel = false;
        }

        /// <summary>
        /// Repeats every 10 ms until the popup is visible, then focuses the hosted control, hands
        /// over strKey and stops itself; if the control does not implement IPopupControlVisiblity,
        /// strKey is kept.
        /// </summary>
        private void TimerAutoFocus_Tick(object sender, EventArgs e)
        {
            if (m_ribbonCompanyPopupControl.Visible && !DropDownControl.Focused)
            {
                DropDownControl.Focus();
                IPopupControlVisiblity ipopdropdown = DropDownControl as IPopupControlVisiblity;
                if (ipopdropdown != null)
                {
                    ipopdropdown.OnYouVisible(strKey);
                    strKey = null;
                }
                m_timerAutoFocus.Enabled = false;
            }
        }

        #endregion

        #region Custom events

        public event EventHandler DropDown;
        public event EventHandler DropDownClosed;
        public event OldNewEventHandler<object> SelectedValueChanged;

        /// <summary>
        /// Raised by ShowDropDown before the hosted control is sized, and by HideDropDown after the
        /// popup is hidden.
        /// </summary>
        public void RaiseDropDownEvent()
        {
            if (DropDown != null)
            {
                DropDown(this, EventArgs.Empty);
            }
        }
        public void RaiseDropDownClosedEvent()
        {
            if (DropDownClosed != null)
            {
                DropDownClosed(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// SetSelectedItem always passes null as the old value, so handlers cannot read the
        /// previous selection from these arguments.
        /// </summary>
        public void RaiseSelectedValueChangedEvent(object oldValue, object newValue)
        {
            if (SelectedValueChanged != null)
                SelectedValueChanged(this, new OldNewEventArgs<Object>(oldValue, newValue));
        }

        #endregion Custom events

        /// <summary>
        /// -1 clears the selection and returns true; any other id is looked up in the hosted
        /// control's companies, so SetCompany(42) with no company 42 returns false and leaves the
        /// selection unchanged.
        /// </summary>
        public bool SetCompany(int companyid)
        {
            if (companyid == -1)
            {
                SetSelectedItem(null);
                return true;
            }
            Company compa = (from comp in ComboCompanySearchControl.Companies where comp.Id == companyid select comp).FirstOrDefault();
            if (compa != null)
            {
                SetSelectedItem(compa);
                return true;
            }
            return false;
        }
        /// <summary>
        /// DataRowView and DataRow items show their DisplayMember column, and any other item, such
        /// as a Company, shows its ToString result; the popup is hidden and the event raised even
        /// if the item was already selected.
        /// </summary>
        public void SetSelectedItem(object item)
        {
            SelectedItem2 = item;
            if (item != null)
            {
                if (item is DataRowView)
                {
                    Text = ((DataRowView)item)[ComboCompanySearchControl.DisplayMember].ToString();
                }
                else if (item is DataRow)
                {
                    Text = ((DataRow)item)[ComboCompanySearchControl.DisplayMember].ToString();
                }
                else
                {
                    Text = item.ToString();
                }
            }
            else
            {
                Text = null;
            }
            HideDropDown();
            RaiseSelectedValueChangedEvent(null, item);
        }

        #region DropDown

        // Note: will be processed only when SizeMode is set to 'UseDropDownSize'
        [Category("Custom Drop-Down")]
        public Size DropSize
        {
            get { return m_sizeCombo; }
            // Resizes at once only in UseDropDownSize mode; otherwise the value is just stored,
            // though its height still feeds UseComboSize on the next AutoSizeDropDown.
            set
            {
                m_sizeCombo = value;
                if (DropDownSizeMode == SizeMode.UseDropDownSize)
                {
                    AutoSizeDropDown();
                }
            }
        }

        [Category("Custom Drop-Down"), Browsable(false)]
        public Size ControlSize
        {
            get { return m_sizeOriginal; }
            // AssignControl overwrites this with the new control's size whenever a different
            // control is assigned.
            set { m_sizeOriginal = value; if (DropDownSizeMode == SizeMode.UseControlSize) AutoSizeDropDown(); }
        }

        private SizeMode m_sizeMode = SizeMode.UseComboSize;

        [Category("Custom Drop-Down"), DefaultValue(SizeMode.UseComboSize), Description("Indicates current sizing mode.")]
        public SizeMode DropDownSizeMode
        {
            get { return m_sizeMode; }
            set
            {
                // Setting the current mode again does nothing; a real change resizes the hosted
                // control immediately.
                if (value != m_sizeMode)
                {
                    m_sizeMode = value;
                    AutoSizeDropDown();
                }
            }
        }

        [Category("Custom Drop-Down"), Description("Indicates if drop-down is resizable.")]
        public bool AllowResizeDropDown
        {
            get { return m_bIsResizable; }
            set { m_bIsResizable = value; }
        }

        [Browsable(false)]
        public Control DropDownControl
        {
            get { return m_dropDownCtrl; }
            set { AssignControl(value); }
        }

        private bool m_bDroppedDown = false;

        [Browsable(false)]
        public bool IsDroppedDown
        {
            get { return m_bDroppedDown; }
        }

        private Size m_sizeOriginal = new Size(1, 1);

        /// <summary>
        /// DropDown handlers run before AutoSizeDropDown, so a handler that changes DropSize or the
        /// mode affects this opening; the popup is placed 19 pixels below the combo's top-left
        /// corner on screen.
        /// </summary>
        public override void ShowDropDown()
        {
            if (ReadOnly)
            {
                return;
            }
            if (m_ribbonCompanyPopupControl != null && !IsDroppedDown)
            {
                RaiseDropDownEvent();
                AutoSizeDropDown();

                Point ptToShow = PointToScreen(new Point(0, 19));
                PopupResizeMode resizeMode = m_bIsResizable ? PopupResizeMode.Vertical | PopupResizeMode.Horizontal : PopupResizeMode.None;
                m_ribbonCompanyPopupControl.Show(DropDownControl, ptToShow.X, ptToShow.Y, 310, 19, resizeMode);

                m_bDroppedDown = true;

                m_ribbonCompanyPopupControl.PopupControlHost = this;
                if (m_timerAutoFocus == null)
                {
                    m_timerAutoFocus = new Timer();
                    m_timerAutoFocus.Interval = 10;
                    m_timerAutoFocus.Tick += new EventHandler(TimerAutoFocus_Tick);
                }
                // Enabled again on every opening so that focus and typed text are handed over each
                // time.
                m_timerAutoFocus.Enabled = true;
            }
        }

        /// <summary>
        /// Does nothing when the popup is closed; it stops a pending focus timer so a hidden
        /// control is not focused later.
        /// </summary>
        public virtual void HideDropDown()
        {
            if (m_ribbonCompanyPopupControl != null && IsDroppedDown)
            {
                m_ribbonCompanyPopupControl.Hide();
                m_bDroppedDown = false;

                if (m_timerAutoFocus != null && m_timerAutoFocus.Enabled)
                {
                    m_timerAutoFocus.Enabled = false;
                }

                RaiseDropDownClosedEvent();
            }
        }

        /// <summary>
        /// Does nothing without a hosted control; with the default DropSize of 310 by 350 in
        /// UseComboSize mode, the control becomes 150 by 350.
        /// </summary>
        protected void AutoSizeDropDown()
        {
            if (DropDownControl != null)
            {
                switch (DropDownSizeMode)
                {
                    case SizeMode.UseComboSize:
                        DropDownControl.Size = new Size(150, m_sizeCombo.Height);
                        break;
                    case SizeMode.UseControlSize:
                        DropDownControl.Size = new Size(m_sizeOriginal.Width, m_sizeOriginal.Height);
                        break;
                    case SizeMode.UseDropDownSize:
                        DropDownControl.Size = m_sizeCombo;
                        break;
                }
            }
        }

        /// <summary>
        /// Reassigning the same control keeps its recorded size; a different control must not be
        /// null, because its Size is read to become ControlSize.
        /// </summary>
        protected virtual void AssignControl(Control control)
        {
            if (control != DropDownControl)
            {
                m_sizeOriginal = control.Size;
                m_dropDownCtrl = control;
            }
        }
        #endregion DropDown

        #region Custom implementation

        private bool m_bIsResizable = true;

        #endregion Custom implementation

        #region Properties
        /// <summary>
        /// Writing this field directly changes the selection without updating Text, hiding the
        /// popup or raising SelectedValueChanged.
        /// </summary>
        public object SelectedItem2 = null;
        public object SelectedItem
        {
            get
            {
                return SelectedItem2;
            }
            set
            {
                // A null value goes through SelectedValue's setter, which also ends in
                // SetSelectedItem(null).
                if (value == null)
                    SelectedValue = null;
                else
                    SetSelectedItem(value);
            }
        }
        public object SelectedValue
        {
            get
            {
                if (SelectedItem == null)
                    return null;
                // A Company yields its Id, DataRow and DataRowView items their ValueMember column.
                // Any other item gives null.
                if (SelectedItem is Company)
                    return ((Company)SelectedItem).Id;
                if (SelectedItem is System.Data.DataRowView)
                    return ((System.Data.DataRowView)SelectedItem)[ComboCompanySearchControl.ValueMember];
                if (SelectedItem is System.Data.DataRow)
                    return ((System.Data.DataRow)SelectedItem)[ComboCompanySearchControl.ValueMember];
                return null;
            }
            set
            {
                if (value != null)
                {
                    // A key selects the company with that Id; a key no company has clears the selection.
                    SetSelectedItem(Companies.FirstOrDefault(c => c.Id == Convert.ToInt32(value)));
                }
                else
                    SetSelectedItem(null);
            }
        }
        public void OnCompanyRefreshed(List<Company> newlist)
        {
        }
        /// <summary>
        /// The cast passes null through as null, and any hosted control that is not a
        /// CompanySearchControl throws InvalidCastException here.
        /// </summary>
        private CompanySearchControl ComboCompanySearchControl
        {
            get
            {
                return (CompanySearchControl)DropDownControl;
            }
        }
        public List<Company> Companies
        {
            get
            {
                // Without a hosted control, a new empty list is returned on each call.
                if (ComboCompanySearchControl == null)
                    return new List<Company>();
                return ComboCompanySearchControl.Companies;
            }
        }
        #endregion
    }
    #endregion
}
