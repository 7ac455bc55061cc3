// Stand-in for DevExpress's WinForms library (DevExpress.Utils): colours, font style and wrapping of an appearance.
using System.Drawing;

namespace DevExpress.Utils
{
    public enum WordWrap { Default, Wrap, NoWrap }

    public partial class TextOptions
    {
        public WordWrap WordWrap { get; set; }
    }

    public partial class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
    }

    public partial class AppearanceObject
    {
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        /// <summary>Style added to the control's font when drawing, e.g. Strikeout.</summary>
        public FontStyle FontStyleDelta { get; set; } = FontStyle.Regular;
    }
}
