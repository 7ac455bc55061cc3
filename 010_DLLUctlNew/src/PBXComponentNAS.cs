/*
 * Keeps the layout, colours, caption and label text of one painted box, together with its
 * PBXButtonNAS items, which are held in a ThreadSafeHandler.ThreadSafeList. Draw subtracts the
 * caller's scroll offsets, paints shadow, border, body, caption strip and label strip in that
 * order on the Graphics it is given, and stores the body rectangle for MainRectangle.
 * ComponentType moves a MultiDDINAS in and out of the Controls list; that list is plain and is
 * never attached to a form here. DicKey joins Type and Extension into one string key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DLLUctlNew
{
    public class PBXComponentNAS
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
        public PBXButtonNAS SelectedSoundFile;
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
        /// GetButtons hands out this same list instance, so callers add to or remove from Buttons
        /// directly.
        /// </summary>
        public ThreadSafeHandler.ThreadSafeList<PBXButtonNAS> Buttons = new ThreadSafeHandler.ThreadSafeList<PBXButtonNAS>();
        public ThreadSafeHandler.ThreadSafeList<PBXButtonNAS> GetButtons()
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

        private Font Fnt = new System.Drawing.Font("Arial", 8.5F);
        public bool IsComboMultiDDI;

        public string Mobile;

        private MultiDDINAS _MultiDDI;
        public object Tag;

        public MultiDDINAS MultiDDI
        {
            get
            {
                return _MultiDDI;
            }
        }
        private System.Drawing.Rectangle _MainRect;

        public string DicKey
        {
            // The two parts are joined with no separator, so Type "A" with Extension "12" gives
            // "A12", and so do "A1" with "2". A null part counts as an empty string.
            get { return Type + Extension; }
        }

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
                switch (value)
                {
                    case ComponentType.Combo:
                        // Only the first Combo assignment creates a MultiDDINAS; later ones find
                        // the field already set and do nothing.
                        if (_MultiDDI == null)
                        {
                            AddMultiDDI();
                        }
                        break;
                    default:
                        // The loop compares references and calls Remove inside itself, so break
                        // must follow right away to avoid enumerating a list that has changed.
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
          
            // The new control is stored in the field before it is added to Controls, and only its
            // Left is set, to 3 pixels; its vertical position is left as is.
            _MultiDDI = new MultiDDINAS();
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

            // With Location (40, 200), HscrlVal 0 and VscrlVal 150, the box is drawn at X 40, Y
            // 50. Negative results are accepted and simply place the box partly off the top or
            // left edge.
            int Y = this.Location.Y - VscrlVal;
            int X = this.Location.X - HscrlVal;
            Size Sz = new Size(this.Width, (this.Height));
            Size BorderSize = new Size(Sz.Width + 1, Sz.Height + 1);

            Rectangle M = new Rectangle(new Point(X, Y), Sz);
            // The shadow has the box's size and is offset by 3 pixels in each direction; since it
            // is painted before the body, only its right and bottom margins stay visible.
            Rectangle S = new Rectangle(new Point(X + 3, Y + 3), Sz);
            SolidBrush Bk = new SolidBrush(this.BackColor);

            Pen P = new Pen(Color.Black, 1);
            // Selection switches to a red 2-pixel pen and enlarges the border rectangle by 2
            // instead of 1. For example, a 100 by 60 box gets a 102 by 62 border when selected and
            // a 101 by 61 border otherwise.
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
            // MainRectangle receives the body rectangle M, not the larger border or the shadow.
            _MainRect = M;
            Rectangle Border = new Rectangle(new Point(X - 1, Y - 1), BorderSize);
            g.FillRectangle(new SolidBrush(Color.FromArgb(50, Color.Black)), S);
            g.DrawRectangle(P, Border);
            g.FillRectangle(Bk, M);

            // The caption fills a 16-pixel strip along the top edge, and Format centres the
            // caption text horizontally and vertically inside it.
            Size CptionSz = new Size(Sz.Width, 16);
            Point CptionP = new Point(X, Y);
            Rectangle CptionR = new Rectangle(CptionP, CptionSz);

            StringFormat Format = new StringFormat();
            Format.Alignment = StringAlignment.Center;
            Format.LineAlignment = StringAlignment.Center;
            g.FillRectangle(new SolidBrush(this.CaptionBackColor), CptionR);
            g.DrawString(this.Caption, Fnt, new SolidBrush(this.CaptionForeColor), CptionR, Format);

            Size LblSz = new Size(Sz.Width, this.LblHeight);
            // The label strip always starts 16 pixels down and is 16 pixels high. With Height 80
            // this leaves the lower 48 pixels showing the plain body colour.
            Rectangle LblRect = new Rectangle(new Point(X, Y + 16), new Size(Sz.Width, (16)));
            g.FillRectangle(new SolidBrush(this.lblDescriptionBackColor), LblRect);
            if (this.IconVisible == true)
            {
                // When IconVisible is set, the expand image covers the last 16 pixels of the label
                // strip, and the text rectangle is cut by 10 pixels so the centred text sits left
                // of the image.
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
