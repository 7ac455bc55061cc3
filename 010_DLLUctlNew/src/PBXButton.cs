/*
 * A lightweight button record, not a real control, that paints itself onto a Graphics surface
 * supplied by the caller. Its vertical position comes from its own Location, while its left edge
 * and width come from the Parent component, so a button always spans its parent's width. Draw
 * subtracts the scroll offsets passed in, then fills a 16-pixel-high box, centres the text, and
 * outlines it. The remaining fields carry data for other code to read and set.
 */
using System.Collections.Generic;
using System.Data;

namespace DLLUctlNew
{
    public class PBXButton
    {

        public event System.Windows.Forms.MouseEventHandler MouseDown;
        public event System.Windows.Forms.MouseEventHandler MouseMove;
        public event System.Windows.Forms.MouseEventHandler MouseUp;
        public event System.Windows.Forms.MouseEventHandler MouseEnter;
        public event System.Windows.Forms.MouseEventHandler MouseLeave;

        public int Width = 91;
        public int Height = 16;

        public System.Drawing.Point Location;
        public string Name;
        public string Text;
        public System.Drawing.Size BtnSize;
        public object Tag;
        public object SubID;
        public string AccessibleDescription;
        public System.Drawing.Color BackColor;
        public System.Drawing.Color BackColor2;
        public System.Drawing.Color BackColor3;
        public System.Drawing.Color BackColor4;
        public System.Drawing.Color ForeColor;
        /// <summary>
        /// Each instance creates its own Label.
        /// </summary>
        public System.Windows.Forms.Label LabelForToolTip = new System.Windows.Forms.Label();
        public PBXComponent Parent;
        public string ToolTipText;
        public DataRow Row;

        /// <summary>
        /// False by default, so a new button draws nothing until this is set.
        /// </summary>
        public bool IsVisible = false;
        public bool IsOpeningHoursButton = false;
        public bool IsDateButton = false;
        public bool IsDecisionButton = false;
        public bool IsICRButton = false;
        public bool IsSelected = false;
        public string MultiCompExtension;
        private Dictionary<string, object> _SoundFiles = new Dictionary<string, object>();

        /// <summary>
        /// The setter replaces the whole dictionary, so callers holding the old one no longer see
        /// changes.
        /// </summary>
        public Dictionary<string, object> SoundFiles
        {
            get
            {
                return _SoundFiles;
            }
            set
            {
                _SoundFiles = value;
            }
        }

        /// <summary>
        /// Parent must be set whenever IsVisible is true, because its Location and Width are read.
        /// </summary>
        public void Draw(System.Drawing.Graphics g, int VscrlVal, int HscrlVal)
        {

            if (IsVisible)
            {

                PBXComponent PBX = Parent;

                // Example: Location.Y 100, VscrlVal 30, Parent.Location.X 50, HscrlVal 10,
                // Parent.Width 95 gives y 70 and x 40.
                int y = this.Location.Y - VscrlVal;
                int x = PBX.Location.X - HscrlVal;

                // With the example values, the box starts at (42, 72) and measures 91 by 16, inset
                // 2 pixels from the parent's edges; the Width and Height fields are not used here.
                System.Drawing.Rectangle OutlineRect = new System.Drawing.Rectangle(new System.Drawing.Point(x + 2, y + 2), new System.Drawing.Size(PBX.Width - 4, 16));
                // The first non-empty color wins: BackColor, then BackColor2, then BackColor3,
                // else ButtonFace. IsEmpty is true only for an unset Color, not for Transparent or
                // black.
                if (!BackColor.IsEmpty)
                {
                    g.FillRectangle(new System.Drawing.SolidBrush(BackColor), OutlineRect);
                }
                else if (!BackColor2.IsEmpty)
                {
                    g.FillRectangle(new System.Drawing.SolidBrush(BackColor2), OutlineRect);
                }
                else if (!BackColor3.IsEmpty)
                {
                    g.FillRectangle(new System.Drawing.SolidBrush(BackColor3), OutlineRect);
                }
                else
                {
                    g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.SystemColors.ButtonFace), OutlineRect);
                }

                System.Drawing.StringFormat drawFormat = new System.Drawing.StringFormat();
                drawFormat.Alignment = System.Drawing.StringAlignment.Center;
                drawFormat.LineAlignment = System.Drawing.StringAlignment.Center;

                // Text is centred both horizontally and vertically within the fill box.
                g.DrawString(Text, new System.Drawing.Font("Arial", 8.5f), new System.Drawing.SolidBrush(ForeColor), OutlineRect, drawFormat);

                // The border grows one pixel up and left, so with the example it covers (41, 71)
                // with size 92 by 17 and encloses the fill.
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(OutlineRect.Location.X - 1, OutlineRect.Location.Y - 1, OutlineRect.Width + 1, OutlineRect.Height + 1);
                g.DrawRectangle(new System.Drawing.Pen(System.Drawing.SystemColors.ButtonShadow, 1), rect);

            }

        }

    }
}
