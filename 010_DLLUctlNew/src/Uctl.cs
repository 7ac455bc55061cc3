/*
 * Shows a caption band, a description label and VButton children inside a user control, with an
 * optional MultiDDI row. OnPaintBackground paints the caption from a format and rectangle that are
 * static and so shared by every instance. Setting ComponentType to Combo appends a MultiDDI below
 * the most recently added child and makes the control taller, and any other value removes it and
 * shrinks the control by the same amount. IsCollapsible shortens the label and adds an expand
 * image. DisposeMe clears button, menu and tooltip references before disposing the control.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace DLLUctlNew
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class Uctl : System.Windows.Forms.UserControl
    {

        private System.Windows.Forms.Label _lblDescription;
        private System.Windows.Forms.ToolTip _ToolTip;
        private static System.Drawing.StringFormat format;
        private static System.Drawing.Rectangle rect;
        private object _DUALtag;
        private object _CFWDtag;
        private string _Type;
        public System.Drawing.Brush CaptionForeColor = Brushes.Black;
        public System.Drawing.Brush CaptionBackColor = Brushes.LightGray;
        public State State = State.Undefined;
        public string Caption;
        private bool _CanCollapsed;
        private ComponentType _ComponentType = ComponentType.Normal;

        public System.Collections.Generic.Dictionary<string, DataSet> PropertList = new System.Collections.Generic.Dictionary<string, DataSet>();

        /// <summary>
        /// InitializeComponent must run first because it creates _lblDescription and _ToolTip,
        /// which the next lines pass through the virtual properties and then rename.
        /// </summary>
        public Uctl()
        {
            InitializeComponent();
            lblDescription = _lblDescription;
            ToolTip = _ToolTip;
            this._lblDescription.Name = "lblDescription";

        }

        /// <summary>
        /// format and rect are static, so every instance paints its caption in the same 91 by 15
        /// box at the top-left corner. The text is centred horizontally only, because LineAlignment
        /// keeps its default of Near.
        /// </summary>
        static Uctl()
        {

            format = new System.Drawing.StringFormat();
            rect = new System.Drawing.Rectangle(0, 0, 91, 15);
            format.Alignment = System.Drawing.StringAlignment.Center;

        }

        public object DUALtag
        {
            get
            {
                return _DUALtag;
            }
            set
            {
                _DUALtag = value;
            }
        }
        public object CFWDtag
        {
            get
            {
                return _CFWDtag;
            }
            set
            {
                _CFWDtag = value;
            }
        }

        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                this._Type = value;
            }
        }
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            // The caption band is drawn after the base background fill, and child controls, being
            // separate windows, appear over it where they overlap.
            e.Graphics.FillRectangle(CaptionBackColor, rect);
            e.Graphics.DrawString(this.Caption, this.Font, CaptionForeColor, rect, format);
        }

        /// <summary>
        /// GetButtons builds a new list, so disposing each button, which detaches it from Controls,
        /// does not disturb this loop.
        /// </summary>
        public void DisposeMe()
        {
            PropertyDataset = null;
            foreach (VButton button in this.GetButtons().ToArray())
            {
                button.Tag = null;
                button.Row = null;
                button.Dispose();
            }

            // Menu item tags are cleared only when a ContextMenu has been assigned.
            if (this.ContextMenu != null)
            {
                foreach (MenuItem itm in this.ContextMenu.MenuItems)
                    itm.Tag = null ;
            }

            this.Tag = null;
            // The tooltip text for this control is cleared before the ToolTip is disposed. ToolTip
            // ends up null, so nothing may use it after DisposeMe.
            ToolTip.SetToolTip(this, null);
            ToolTip.Dispose();
            base.Dispose();
            Controls.Clear();
            ToolTip = null;
        }

        public ComponentType ComponentType
        {
            get
            {
                return _ComponentType;

            }
            set
            {
                this._ComponentType = value;
                switch (value)
                {
                    case ComponentType.Combo:
                        if (_MultiDDI == null)
                        {

                            AddMultiDDI();
                        }
                        break;
                    default:
                        // Foreach stops right after the removal, so Controls is not enumerated
                        // further once it has been modified.
                        foreach (System.Windows.Forms.Control itm in this.Controls)
                        {
                            if (itm == _MultiDDI)
                            {
                                RemoveMultiDDI(_MultiDDI);
                                // The height shrinks by the row height plus 1, matching
                                // AddMultiDDI: with Height 60 and a 21-pixel MultiDDI, adding the
                                // row gives 82 and removing it gives 60 again. The field is then
                                // set to null so the next Combo assignment builds a new row.
                                this.Height = this.Height - _MultiDDI.Height - 1;
                                _MultiDDI = null;
                                break;
                            }
                        }
                        break;
                }

            }
        }

        public bool CanCollapsed
        {
            get
            {
                return _CanCollapsed;
            }
        }


        public void IsCollapsible(object IsCollapsed)
        {
            // The VB conversion turns the argument into a bool and accepts values such as
            // booleans, numbers or the string "True"; a value it cannot convert throws.
            _CanCollapsed = global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(IsCollapsed);

            if (global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(IsCollapsed))
            {
                // Text longer than 9 characters is copied in full into the label's tooltip and cut
                // to its first 9, so a 13-character text loses its last 4. Text of 9 or fewer
                // characters stays as it is and gets no tooltip.
                if (this.lblDescription.Text.Length > 9)
                {
                    ToolTip.SetToolTip(this.lblDescription, this.lblDescription.Text);
                    this.lblDescription.Text = this.lblDescription.Text.Substring(0, 9);
                }
                this.lblDescription.Image = My.Resources.Resources.expand;
                this.lblDescription.ImageAlign = ContentAlignment.MiddleRight;
                this.lblDescription.Cursor = Cursors.Hand;

            }
            else
            {
                // This branch centres the text and removes the image and hand cursor; it does not
                // change Text or the tooltip.
                this.lblDescription.TextAlign = ContentAlignment.MiddleCenter;
                this.lblDescription.Image = null;
                this.lblDescription.Cursor = Cursors.Default;

            }

        }

        #region "MultiDDI"
        private void AddMultiDDI()
        {
            // The most recently added child anchors the new row, which is placed 1 pixel below it.
            // Controls[Count - 1] throws on an empty collection, but InitializeComponent adds the
            // description label, so the collection starts non-empty.
            var LastControl = this.Controls[this.Controls.Count - 1];
            _MultiDDI = new MultiDDI();
            _MultiDDI.BackColor = this.BackColor;
            // The control grows by the row height plus 1 before the row is added, and this is the
            // same amount the ComponentType setter takes off on removal.
            this.Height = this.Height + _MultiDDI.Height + 1;
            this.Controls.Add(_MultiDDI);
            _MultiDDI.Left = 3;
            _MultiDDI.Top = LastControl.Location.Y + LastControl.Height + 1;
        }

        private void RemoveMultiDDI(System.Windows.Forms.Control MultiDDI)
        {
            this.Controls.Remove(MultiDDI);
        }
        #endregion
        public List<VButton> GetButtons()
        {
            List<VButton> Buttons = new List<VButton>();
            foreach (var c in this.Controls)
            {
                if (c is VButton)
                {
                    Buttons.Add((VButton)c);
                }

            }
            // Only direct VButton children are collected, and they are sorted by Top, so the list
            // follows their top-to-bottom order on screen rather than the order in which they were
            // added.
            return Buttons.OrderBy(obj => obj.Top).ToList();
        }
        private string _Extension;
        public string Extension
        {
            get
            {
                return _Extension;
            }
            set
            {
                _Extension = value;
            }
        }

        private MultiDDI _MultiDDI;
        private string _Mobile;
        public string Mobile
        {
            get
            {
                return _Mobile;
            }
            set
            {
                _Mobile = value;
            }
        }
        public delegate void DelegateButtonClick(bool Value);
        public event DelegateButtonClick OnHasChanged;

        public MultiDDI MultiDDI
        {
            get
            {
                return _MultiDDI;
            }
        }
        public bool HasChanges
        {
            get
            {
                return _HasChanges;
            }
            set
            {
                // OnHasChanged fires on every assignment, even when the value does not change, and
                // only when a handler is attached.
                _HasChanges = value;
                if (OnHasChanged != null)
                    OnHasChanged(value);

            }
        }


        private bool _HasChanges;
        private System.Data.DataSet _PropertyDataset;

        public System.Data.DataSet PropertyDataset
        {
            get
            {
                return this._PropertyDataset;
            }
            set
            {
                this._PropertyDataset = value;
            }
        }
    }
}
