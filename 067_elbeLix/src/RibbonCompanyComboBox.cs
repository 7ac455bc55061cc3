/*
 * Turns a Telerik drop-down list element into a host for a custom popup control, such as the
 * CompanySearchControl that SetCompany expects, shown in a RibbonCompanyPopupControl. Clicks,
 * mouse-downs, the Down key and typed keys open the popup through ShowDropDown. ShowDropDown lets
 * OnShowingDropDown cancel, sizes the hosted control and starts a 10 ms timer, whose tick focuses
 * the control and hands it the typed keys or clipboard text through IPopupControlVisiblity.
 * Choosing an item goes through SetSelectedItem, which stores it in SelectedItem2, widens the
 * element to fit its text, hides the popup and raises SelectedValueChanged. DisposeMe tears down
 * the hosted control, popup, timer and handlers in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Paint;
using Telerik.WinControls.UI;
using Control = System.Windows.Forms.Control;

namespace elbeLix
{
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public class RibbonCompanyComboBox : RadDropDownListElement, IPopupControlHost
    {
        /// <summary>
        /// Keys typed since the popup last took them; TimerAutoFocus_Tick hands them to the
        /// drop-down control and resets this to null.
        /// </summary>
        public string strKey;
        /// <summary>
        /// Current selection; SelectedItem reads and writes this same field.
        /// </summary>
        public Object SelectedItem2 = null;
        /// <summary>
        /// True when the latest key down was Ctrl+V, so the next timer tick passes clipboard text
        /// instead of the typed keys.
        /// </summary>
        private bool copyPaste = false;

        public RibbonCompanyComboBox()
        {
            // The mouse wheel stays off while closed; RaiseDropDownEvent and
            // RaiseDropDownClosedEvent toggle it.
            this.EnableMouseWheel = false;
            AutoSize = false;
            // 140 by 20 is the empty size that SetSelectedItemRaw restores when the selection is
            // cleared, and 310 by 350 is the default DropSize.
            Size = new Size(140, 20);
            m_sizeCombo = new Size(310, 350);
            m_popupCtrl.Closing += DropDown_Closing;
            this.TextBox.TextBoxItem.GotFocus += TextBoxItem_GotFocus;
            KeyPress += CustomComboBox_KeyPress;
            KeyDown += CustomComboBox_KeyDown;
            Click += MyCustomComboBox_Click;
            MouseDown += CustomComboBox_MouseDown;
        }
        /// <summary>
        /// When true, ShowDropDown returns without opening, though OnShowingDropDown has already
        /// run.
        /// </summary>
        public bool ReadOnly = false;

        public RibbonCompanyComboBox(Control dropControl)
            : this()
        {
            DropDownControl = dropControl;


        }

        private void TextBoxItem_GotFocus(object sender, EventArgs e)
        {
            // SelectAll is queued through the provider's BeginInvoke instead of running inside the
            // focus event.
            IRadMainProvider.Default.BeginInvoke(new Action(() =>
            {
                this.TextBox.TextBoxItem.SelectAll();
            }));

        }

        protected override Type ThemeEffectiveType
        {
            get
            {
                return typeof(RadDropDownListElement);
            }
        }

        /// <summary>
        /// cleans up the control
        /// </summary>
        public void DisposeMe()
        {
            SelectedItem = null;

            if (m_dropDownCtrl != null)
            {

                // A hosted CompanySearchControl is disposed along with the element; any other
                // control type is only released.
                if (m_dropDownCtrl.GetType() == typeof(CompanySearchControl))
                {
                    ((CompanySearchControl)m_dropDownCtrl).DisposeMe();
                }
                m_dropDownCtrl = null;
            }

            if (m_popupCtrl != null)
            {
                // The popup is unhooked and detached from this host before its own disposal.
                m_popupCtrl.Closing -= DropDown_Closing;
                m_popupCtrl.PopupControlHost = null;
                m_popupCtrl.DisposeMe();
                m_popupCtrl = null;
            }

            if (m_timerAutoFocus != null)
            {
                m_timerAutoFocus.Tick -= TimerAutoFocus_Tick;
                m_timerAutoFocus.Enabled = false;
                m_timerAutoFocus = null;
            }
            this.TextBox.TextBoxItem.GotFocus -= TextBoxItem_GotFocus;

            this.KeyPress -= CustomComboBox_KeyPress;
            this.KeyDown -= CustomComboBox_KeyDown;
            this.Click -= MyCustomComboBox_Click;
            this.MouseDown -= CustomComboBox_MouseDown;

            base.Dispose();
        }

        private void MyCustomComboBox_Click(object sender, EventArgs e)
        {
            ShowDropDown();
        }

        private void CustomComboBox_MouseDown(object sender, MouseEventArgs e)
        {
            ShowDropDown();
        }

        private void CustomComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key down resets the flag unless it is Ctrl+V.
            copyPaste = e.Control && e.KeyCode == Keys.V;

            if (e.KeyCode == Keys.Down)
            {
                ShowDropDown();

            }
        }

        private void CustomComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Characters accumulate until the timer delivers them; when the popup is closed, the
            // control's search text is cleared first so the keys start a fresh search. Handled
            // keeps the character out of the text box.
            strKey += e.KeyChar.ToString();
            if (!IsDroppedDown)
            {
                IPopupControlVisiblity ss = DropDownControl as IPopupControlVisiblity;
                if (ss != null)
                {
                    ss.ClearText();
                }
            }
            ShowDropDown();
            e.Handled = true;
        }
        #region Event handler 
        private void DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            m_lastHideTime = DateTime.Now;
        }

        private void TimerAutoFocus_Tick(object sender, EventArgs e)
        {
            // Ticks repeat every 10 ms until the popup is visible and the control lacks focus;
            // only then are the keys handed over and the timer stopped.
            if (m_popupCtrl.Visible && !DropDownControl.Focused)
            {
                DropDownControl.Focus();

                #region Custom drop down events

                IPopupControlVisiblity ss = DropDownControl as IPopupControlVisiblity;
                if (ss != null)
                {

                    if (copyPaste)
                    {
                        // After Ctrl+V the clipboard text replaces the typed keys.
                        strKey = Clipboard.GetText();
                        copyPaste = false;
                    }

                    // Keys are delivered once and cleared, so the next opening starts empty.
                    ss.OnYouVisible(strKey);
                    strKey = null;
                }

                #endregion
                m_timerAutoFocus.Enabled = false;
            }
        }
        #endregion


        #region Events
        public event EventHandler DropDown;
        public void RaiseDropDownEvent()
        {
            // Opening enables the mouse wheel before notifying subscribers.
            this.EnableMouseWheel = true;
            EventHandler handler = DropDown;
            if (handler != null)
                DropDown(this, EventArgs.Empty);
        }

        public event EventHandler DropDownClosed;


        public event System.Action<System.ComponentModel.CancelEventArgs> OnShowingDropDown;
        /// <summary>
        /// A single CancelEventArgs instance is reused; ShowDropDown resets Cancel to false before
        /// each raise.
        /// </summary>
        private CancelEventArgs cancelEventArg = new CancelEventArgs();

        public void RaiseDropDownClosedEvent()
        {
            this.EnableMouseWheel = false;
            EventHandler handler = DropDownClosed;
            if (handler != null)
                DropDownClosed(this, EventArgs.Empty);
        }

        public event OldNewEventHandler<Object> SelectedValueChanged;
        
        public void RaiseSelectedValueChangedEvent(Object oldValue, Object newValue)
        {
            // SetSelectedItem passes null as oldValue, so handlers get only the new item on that
            // path.
            var handler = SelectedValueChanged;
            if (handler != null)
                SelectedValueChanged(this, new OldNewEventArgs<Object>(oldValue, newValue));
        }

        #endregion
        /// <summary>
        /// Basically only used to set value based on key
        /// </summary>

        public void SetCompany(int companyid)
        {
            // Set it to null
            if (companyid == -1)
            {
                // Id -1 clears the selection, closes the popup and raises SelectedValueChanged
                // with null.
                this.SetSelectedItem(null);
            }
            else
            {
                // Looks the id up in the CompanySearchControl's list, so DropDownControl must be
                // one; an unknown id leaves the selection and popup untouched.
                Company temp = ((CompanySearchControl)DropDownControl).Companies.Where(x => x.Id == companyid).FirstOrDefault();
                if (temp != null)
                {
                    this.SetSelectedItem(temp);
                }
            }
        }

        #region overridden funcs
        public void SetSelectedItem(Object item)
        {
            // Unlike SetSelectedItemRaw, this also closes the popup and notifies listeners.
            this.SetSelectedItemRaw(item);
            HideDropDown();
            RaiseSelectedValueChangedEvent(null, item);
        }

        public void SetSelectedItemRaw(Object item)
        {
            // Updates the selection and display without closing the popup or raising events.
            this.SelectedItem2 = item;
            if (item != null)
            {
                this.Text = item.ToString();
                this.ToolTipText = item.ToString();
                // Example: text measuring 250.3 pixels gives width 291; very long text is capped
                // at 401 pixels, and short text stays at 140.
                int extra_width = GetWidth(this.Text);
                if (extra_width > 401) { extra_width = 401; } //just be sure the max combobox size is not over 401.
                this.Size = new Size(extra_width, this.Size.Height);
            }
            else
            {
                this.Text = null;
                this.ToolTipText = null;
                this.Size = new Size(140, 20);// set it back to its orginal state
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        public int GetWidth(string text)
        {
            // Measures the text in the element's font, adds 40 pixels of padding and never returns
            // less than 140: 80.2 pixels gives 140, 150.5 gives 191.
            SizeF size = RadGdiGraphics.MeasurementGraphics.MeasureString(text, this.Font);
            return Math.Max(140, (int)Math.Ceiling(size.Width) + 40);
        }

        /// <summary>
        /// Show drop-down
        /// </summary>
        public override void ShowPopup()
        {
            ShowDropDown();
        }

        /// <summary>
        /// Show drop-down
        /// </summary>
        public void ShowDropDown()
        {
            // Nothing opens at design time.
            if (!DesignMode)
            {
                if(OnShowingDropDown != null)
                {
                    // Resetting Cancel first keeps an earlier cancellation from blocking this
                    // opening.
                    cancelEventArg.Cancel = false;
                    OnShowingDropDown(this.cancelEventArg);
                    if(cancelEventArg.Cancel)
                    {
                        return;
                    }
                }
                if (ReadOnly) { return; }
                // An already open popup is left alone, so Click and MouseDown on the same press
                // open it only once.
                if (m_popupCtrl != null && !IsDroppedDown)
                {
                    RaiseDropDownEvent();
                    // Set the size of the control
                    AutoSizeDropDown();

                    // Show the popup
                    Point pos = PointToScreen(new Point(0, 19));
                    // The popup sits 19 pixels below the element's top-left corner and is shown at
                    // 310 by 350 pixels, with a bottom-right grip when AllowResizeDropDown is
                    // true.
                    PopupResizeMode resizeMode = m_bIsResizable ? PopupResizeMode.BottomRight : PopupResizeMode.None;
                    m_popupCtrl.Show(DropDownControl, pos.X, pos.Y, 310, 350, resizeMode);
                    m_bDroppedDown = true;

                    // Set up control host
                    m_popupCtrl.PopupControlHost = this;

                    // Set initial focus
                    if (m_timerAutoFocus == null)
                    {
                        // The timer is created on first opening and reused; its ticks move focus
                        // into the popup after it opens.
                        m_timerAutoFocus = new Timer();
                        m_timerAutoFocus.Interval = 10;
                        m_timerAutoFocus.Tick += TimerAutoFocus_Tick;
                    }
                    m_timerAutoFocus.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Hide drop-down
        /// </summary>
        public virtual void HideDropDown()
        {
            // Does nothing when already closed, so DropDownClosed fires at most once per opening.
            if (m_popupCtrl != null && IsDroppedDown)
            {
                m_popupCtrl.Hide();
                m_bDroppedDown = false;

                if (m_timerAutoFocus != null)
                {
                    if (m_timerAutoFocus.Enabled)
                    {
                        m_timerAutoFocus.Enabled = false;
                    }
                }
                RaiseDropDownClosedEvent();
            }
        }
        #endregion


        #region Drop size

        protected void AutoSizeDropDown()
        {
            if (DropDownControl != null)
            {
                // UseComboSize gives 150 wide by the DropSize height (350 by default),
                // UseControlSize restores the size captured when the control was assigned, and
                // UseDropDownSize uses DropSize as is (310 by 350 by default).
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
        /// Assign drop-down content
        /// </summary>
        protected virtual void AssignControl(Control control)
        {
            {
                // Reassigning the same control is ignored; a new control has its current size
                // captured for UseControlSize.
                if (control != DropDownControl)
                {
                    m_sizeOriginal = control.Size;

                    // Store control
                    m_dropDownCtrl = control;
                }
            }
        }

        #endregion

        public void OnCompanyRefreshed(List<Company> newlist)
        {
            // Points the selection at the item with the same Id in a refreshed list; no match
            // clears it and resets the size. No event is raised.
            if (SelectedItem2 != null && SelectedItem2 is Company)
            {
                SetSelectedItemRaw(newlist.FirstOrDefault(w => w.Id == ((Company)SelectedItem2).Id));
            }
        }

        #region Properties
        [Browsable(false)]
        public Control DropDownControl
        {
            get { return m_dropDownCtrl; }
            set
            {
                AssignControl(value);
            }
        }


        [Browsable(false)]
        public bool IsDroppedDown
        {
            get { return m_bDroppedDown; }
        }


        [Category("Custom Drop-Down")]
        [Description("Indicates if drop-down is resizable.")]
        public bool AllowResizeDropDown
        {
            get { return m_bIsResizable; }
            set { m_bIsResizable = value; }
        }


        [Category("Custom Drop-Down")]
        [Description("Indicates current sizing mode.")]
        [DefaultValue(SizeMode.UseComboSize)]
        public SizeMode DropDownSizeMode
        {
            get { return m_sizeMode; }
            set
            {
                // The control is resized only when the mode actually changes.
                if (value != m_sizeMode)
                {
                    m_sizeMode = value;
                    AutoSizeDropDown();
                }
            }
        }


        [Category("Custom Drop-Down")]
        public Size DropSize
        {
            get { return m_sizeCombo; }
            set
            {
                m_sizeCombo = value;
                // The new size is applied at once only in the mode that uses it.
                if (DropDownSizeMode == SizeMode.UseDropDownSize)
                    AutoSizeDropDown();
            }
        }
        [Category("Custom Drop-Down")]
        [Browsable(false)]
        public Size ControlSize
        {
            get { return m_sizeOriginal; }
            set
            {
                // The new size is applied at once only in UseControlSize mode.
                m_sizeOriginal = value;
                if (DropDownSizeMode == SizeMode.UseControlSize)
                    AutoSizeDropDown();
            }
        }


        #endregion

        public object SelectedItem
        {
            get
            {
                return SelectedItem2;
            }

            set
            {
                SelectedItem2 = value;
            }
        }
        /// <summary>
        /// Mode under which the size of the drop-down control is handled
        /// </summary>
        public enum SizeMode
        {
            /// <summary>
            /// A fixed width and the height of the drop size are used for drop-down
            /// </summary>
            UseComboSize,
            /// <summary>
            /// Size of custom control is used as size for drop-down
            /// </summary>
            UseControlSize,
            /// <summary>
            /// Size of drop-down is based on the specified drop-down size
            /// </summary>
            UseDropDownSize
        }



        /// <summary>
        /// Drop-down size used whole by UseDropDownSize and for its height by UseComboSize; set to
        /// 310 by 350 in the constructor.
        /// </summary>
        Size m_sizeCombo;

        SizeMode m_sizeMode = SizeMode.UseComboSize;

        /// <summary>
        /// Size of the hosted control when it was assigned; 1 by 1 until then.
        /// </summary>
        Size m_sizeOriginal = new Size(1, 1);

        bool m_bIsResizable = true;

        Control m_dropDownCtrl = null;

        /// <summary>
        /// Created with the element; DisposeMe disposes it and sets it to null, after which
        /// ShowDropDown and HideDropDown do nothing.
        /// </summary>
        RibbonCompanyPopupControl m_popupCtrl = new RibbonCompanyPopupControl();

        bool m_bDroppedDown = false;

        DateTime m_lastHideTime = DateTime.Now;

        /// <summary>
        /// Created lazily by the first ShowDropDown that opens the popup.
        /// </summary>
        Timer m_timerAutoFocus = null;
    }
}
