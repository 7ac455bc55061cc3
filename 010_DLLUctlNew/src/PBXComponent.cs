/*
 * Holds the state of one box that is painted onto a shared surface rather than hosted as a real
 * control: position, size, colours, caption, label text, a selection flag and a list of PBXButton
 * items. Draw paints the box with a Graphics supplied by the caller, shifted by the caller's
 * scroll offsets, and records the painted rectangle for MainRectangle. Setting ComponentType to
 * Combo creates a MultiDDI and puts it in the Controls list, and any other value takes it out
 * again. Controls is a plain list, and nothing in this class attaches its entries to a form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DLLUctlNew
{
    public class PBXComponent
    {
        public string Name;
        public string Text;
        public string Type;
        public System.Data.DataSet PropertyDataset;
        public System.Drawing.Point Location;
        public int Width;
        public int Height;
        public System.Drawing.Color BackColor;
        public string Extension;
        public ContextMenu CntxMenu;
        public ContextMenu CntxMenuSoundFile;
        public PBXButton SelectedSoundFile;
        public string AccessibleDescription;
        public Object DUALtag;
        public Object CFWDtag;
        public string ToolTipText;
        public State State;
        public bool IsSelected = false;
        public int LblWidth;
        public int LblHeight;
        public Point LblPoint;
        public string LblText;
        public Color LblBackColor;
        public string lblDescription;
        public bool HasChanges;
        public bool HasScheduledAction = false;
        public string AccessibleName;
        public DateTime ExpirationDateTime;
        /// <summary>
        /// GetButtons returns this same list instance, not a copy, so anything a caller adds or
        /// removes changes Buttons itself.
        /// </summary>
        public List<PBXButton> Buttons = new List<PBXButton>();
        public List<PBXButton> GetButtons()
        {
            return this.Buttons;
        }
        public bool CanCollapsed = false;
        public bool IsTreeComplate = false;
        public bool IsUnUsed = false;
        public System.Windows.Forms.Control Parent = null;

        public event System.Windows.Forms.MouseEventHandler MouseDown;
        public event System.Windows.Forms.MouseEventHandler MouseMove;
        public event System.Windows.Forms.MouseEventHandler MouseUp;
        public event System.Windows.Forms.MouseEventHandler MouseEnter;
        public event System.Windows.Forms.MouseEventHandler DoubleClick;
        public event System.Windows.Forms.DragEventHandler DragEnter;
        public event System.Windows.Forms.DragEventHandler DragDrop; 
        public object lblDescriptionTag;
        public Color lblDescriptionBackColor = Color.White;
        public Color lblDescriptionForeColor = Color.Black;
        private ToolTip _ToolTip;
        public System.Windows.Forms.ToolTip ToolTip
        {
            get
            {
                return _ToolTip;
            }
            set
            {
                _ToolTip = value;
            }
        }
        public Color CaptionBackColor;
        public Color CaptionForeColor;
        public string Caption;
        public bool IconVisible = false;
        public Color BorderColor = Color.Black;

        /// <summary>
        /// The caption and the label text both use this one font, and each instance creates its
        /// own.
        /// </summary>
        private Font Fnt = new System.Drawing.Font("Arial", 8.5F);
        public bool IsComboMultiDDI;

        public string Mobile;

        private MultiDDI _MultiDDI;
        public object Tag;

        public MultiDDI MultiDDI
        {
            get
            {
                return _MultiDDI;
            }
        }
        /// <summary>
        /// This is an empty rectangle until Draw first runs; after that it holds the body of the
        /// box in scrolled coordinates.
        /// </summary>
        private System.Drawing.Rectangle _MainRect;

        public System.Drawing.Rectangle MainRectangle
        {
            get { return _MainRect; }
        }
        public System.Collections.Generic.Dictionary<string, DataSet> PropertList = new Dictionary<string, DataSet>();

        public System.Collections.Generic.List<System.Windows.Forms.Control> Controls = new System.Collections.Generic.List<System.Windows.Forms.Control>();

        private ComponentType _ComponentType = ComponentType.Normal;

        public ComponentType ComponentType
        {
            get
            {
                return _ComponentType;
            }
            set
            {
                this._ComponentType = value;
                // Combo creates a MultiDDI only when none exists yet, so repeated Combo
                // assignments never produce a second one.
                switch (value)
                {
                    case ComponentType.Combo:
                        if (_MultiDDI == null)
                        {
                            AddMultiDDI();
                        }
                        break;
                    default:
                        // The removal happens inside the loop, and break follows at once so the
                        // list is not enumerated again after it changes, which would throw.
                        foreach (System.Windows.Forms.Control itm in this.Controls)
                        {
                            if (itm == (System.Windows.Forms.Control)_MultiDDI)
                            {
                                RemoveMultiDDI((System.Windows.Forms.Control)_MultiDDI);
                                break;
                            }
                        }

                        break;
                }

            }
        }


        #region "MultiDDI"
        private void AddMultiDDI()
        {
          
            _MultiDDI = new MultiDDI();
            // The MultiDDI is only recorded in Controls, and only its Left is set, to 3; no Top is
            // assigned here.
            Controls.Add(_MultiDDI);
            _MultiDDI.Left = 3;
        }

        private void RemoveMultiDDI(System.Windows.Forms.Control MultiDDI)
        {
            Controls.Remove(MultiDDI);
        }
        #endregion


        public void Draw(Graphics g, int VscrlVal, int HscrlVal)
        {

            // Subtracting the scroll offsets moves the box against the scroll direction: Location
            // (100, 50) with VscrlVal 20 and HscrlVal 10 draws at X 90, Y 30.
            int Y = this.Location.Y - VscrlVal;
            int X = this.Location.X - HscrlVal;
            Size Sz = new Size(this.Width, (this.Height));
            Size BorderSize = new Size(Sz.Width + 1, Sz.Height + 1);

            Rectangle M = new Rectangle(new Point(X, Y), Sz);
            // The shadow is the same size as the box but shifted 3 pixels right and down. It is
            // painted first in 50-alpha black, so the body covers all of it except a strip along
            // the right and bottom edges.
            Rectangle S = new Rectangle(new Point(X + 3, Y + 3), Sz);
            SolidBrush Bk = new SolidBrush(this.BackColor);

            Pen P = new Pen(Color.Black, 1);
            // A selected box gets a 2-pixel red border, and any other box uses BorderColor at 1
            // pixel. For a 120 by 80 box the border rectangle starts at (X-1, Y-1) and is 122 by
            // 82 when selected, 121 by 81 otherwise.
            if (this.IsSelected)
            {
                P.Color = Color.Red;
                P.Width = 2;
                BorderSize.Width = Sz.Width + 2;
                BorderSize.Height = Sz.Height + 2;
            }
            else
            {
                P.Color = this.BorderColor;
                P.Width = 1;
                BorderSize.Width = Sz.Width + 1;
                BorderSize.Height = Sz.Height + 1;
            }
            _MainRect = M;
            Rectangle Border = new Rectangle(new Point(X - 1, Y - 1), BorderSize);
            g.FillRectangle(new SolidBrush(Color.FromArgb(50, Color.Black)), S);
            g.DrawRectangle(P, Border);
            // The body is filled after the border, so it paints over the border's inner edge; the
            // order shadow, border, body, caption, label decides which layer stays visible.
            g.FillRectangle(Bk, M);

            // The caption strip is always 16 pixels high across the full width, with its text
            // centred both ways.
            Size CptionSz = new Size(Sz.Width, 16);
            Point CptionP = new Point(X, Y);
            Rectangle CptionR = new Rectangle(CptionP, CptionSz);

            StringFormat Format = new StringFormat();
            Format.Alignment = StringAlignment.Center;
            Format.LineAlignment = StringAlignment.Center;
            g.FillRectangle(new SolidBrush(this.CaptionBackColor), CptionR);
            g.DrawString(this.Caption, Fnt, new SolidBrush(this.CaptionForeColor), CptionR, Format);

            // Only the width of LblSz is used below. The label strip is fixed at 16 pixels high
            // directly under the caption, whatever LblHeight holds.
            Size LblSz = new Size(Sz.Width, this.LblHeight);
            Rectangle LblRect = new Rectangle(new Point(X, Y + 16), new Size(Sz.Width, (16)));
            g.FillRectangle(new SolidBrush(this.lblDescriptionBackColor), LblRect);
            if (this.IconVisible == true)
            {
                // The expand image takes the rightmost 16 by 16 pixels of the label strip. The
                // text area is 10 pixels narrower, so the centred text moves left, away from the
                // image.
                var IconIndicatorRect = new Rectangle(new Point(X + LblSz.Width - 16, Y + 16), new Size(16, 16));
                var Pic = My.Resources.Resources.expand;
                g.DrawImage(Pic, IconIndicatorRect);
                g.DrawString(this.LblText, Fnt, new SolidBrush(this.lblDescriptionForeColor), new Rectangle(LblRect.Location, new Size(LblRect.Width - 10, LblRect.Height)), Format);

            }
            else
            {
                g.DrawString(this.LblText, Fnt, new SolidBrush(this.lblDescriptionForeColor), new Rectangle(LblRect.Location, new Size(LblRect.Width, LblRect.Height)), Format);
            }


        }

    }
}
