// Stand-in for DevExpress.XtraEditors.Controls.EditorButton (DevExpress WinForms): a button of an editor (the drop-down arrow).
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo, Ellipsis, Glyph, Close, OK, Delete }

    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public class EditorButton
    {
        public ButtonPredefines Kind { get; set; } = ButtonPredefines.Combo;
    }

    public class EditorButtonCollection : List<EditorButton>
    {
        public void AddRange(EditorButton[] buttons) => base.AddRange(buttons);
    }
}
