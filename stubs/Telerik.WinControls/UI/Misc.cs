// Stand-in for Telerik's WinForms controls (Telerik.WinControls.UI): the expression editor dialog,
// clipboard-copy arguments, and the export/localization namespaces that the callers import.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class GridViewCellValueEventArgs : EventArgs
    {
        public GridViewCellValueEventArgs(GridViewRowInfo row, GridViewColumn column, object value) { Row = row; Column = column; Value = value; }
        public GridViewRowInfo Row { get; }
        public GridViewColumn Column { get; }
        public object Value { get; set; }
        public int RowIndex => Row?.Index ?? -1;
        public int ColumnIndex => Column?.Index ?? -1;
    }
    public delegate void GridViewCellValueEventHandler(object sender, GridViewCellValueEventArgs e);

    /// <summary>Edits a column's expression (a DataColumn expression) in a text box.</summary>
    public class RadExpressionEditorForm : RadForm
    {
        private readonly TextBox expression = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly GridViewColumn column;
        /// <summary>
        /// The dialog is only a multi-line text box, with no function lists or syntax check as in
        /// Telerik's expression editor. OK writes the text, unchecked, to the column's Expression.
        /// </summary>
        public RadExpressionEditorForm(GridViewColumn column)
        {
            this.column = column;
            Text = "Expression Editor";
            ClientSize = new Size(420, 220);
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(cancel); buttons.Controls.Add(ok);
            Controls.Add(expression); Controls.Add(buttons);
            AcceptButton = ok; CancelButton = cancel;
            expression.Text = column?.Expression;
            ok.Click += (s, e) => { if (this.column != null) this.column.Expression = expression.Text; };
        }
        public string Expression { get => expression.Text; set => expression.Text = value; }
    }
}

namespace Telerik.WinControls.Export { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.UI.Export { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.UI.Export.ExcelML { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.UI.Data.Export { internal static class NamespaceMarker { } }
namespace Telerik.WinControls.UI.Localization { internal static class NamespaceMarker { } }

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// ThemeName is only stored and applies no theme to the plain scroll bar.
    /// </summary>
    public class RadHScrollBar : System.Windows.Forms.HScrollBar { public string ThemeName { get; set; } }
    public class RadVScrollBar : System.Windows.Forms.VScrollBar { public string ThemeName { get; set; } }

    /// <summary>An element that shows a web page (a WebBrowser, made when first used).</summary>
    public class RadWebBrowserElement : RadItem
    {
        public RadWebBrowserItem WebBrowserItem { get; } = new RadWebBrowserItem();
        protected internal override System.Windows.Forms.Control CreateView() => WebBrowserItem.WebBrowserControl;
        public string DocumentText { get => WebBrowserItem.WebBrowserControl.DocumentText; set => WebBrowserItem.WebBrowserControl.DocumentText = value; }
    }
    public class RadWebBrowserItem : RadItem
    {
        private System.Windows.Forms.WebBrowser browser;
        public System.Windows.Forms.WebBrowser WebBrowserControl => browser ?? (browser = new System.Windows.Forms.WebBrowser { ScriptErrorsSuppressed = true });
    }
}
