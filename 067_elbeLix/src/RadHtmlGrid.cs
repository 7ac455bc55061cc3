/*
 * Renders HTML or plain-text cell values in embedded web browsers inside a Telerik grid.
 * SetDataSource swaps the named fields for WebBrowserColumn, whose GetCellType makes data rows and
 * the new row use WebBrowserCellElement. That cell writes its value into a RadWebBrowserElement.
 * On each DocumentCompleted it sizes its row, clips the browser window to the visible grid area
 * and wires click handlers. Mouse, link and key activity inside a browser is forwarded to the
 * grid's OnWebCellClicked, HyperlinkClicked and OnKeyDownClicked events. Static flags shared by
 * every cell and grid limit the first-row reload and the ClientSizeChanged subscription, and each
 * row's Tag keeps its browser so SetRowsHeight can resize rows later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

namespace elbeLix
{
    public class RadHtmlGrid : RadGridView
    {
        /// <summary>
        /// Native calls that clip the hosted browser window: CreateRectRgn builds a rectangle
        /// region and SetWindowRgn makes it the window's visible area, while passing IntPtr.Zero as
        /// the region removes the clipping.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw);
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateRectRgn(int x1, int y1, int x2, int y2);
        /// <summary>
        /// Raised with the key and modifiers pressed while focus is inside a cell's browser.
        /// </summary>
        public event Action<KeyEventArgs> OnKeyDownClicked;
        /// <summary>
        /// Raised with the cell's row index when the only link in a cell document is clicked.
        /// </summary>
        public event Action<int> HyperlinkClicked;
        /// <summary>
        /// Raised with the row index on a left-button mouse-up in a cell document that does not
        /// hold exactly one link.
        /// </summary>
        public event Action<int> OnWebCellClicked = null;
        /// <summary>
        /// Grid cell that renders its value in a RadWebBrowserElement child; handlers on the inner
        /// WebBrowser drive row sizing, clipping and click forwarding.
        /// </summary>
        private class WebBrowserCellElement : GridDataCellElement
        {
            private RadWebBrowserElement webBrowserElement;

            public WebBrowserCellElement(GridViewColumn column, GridRowElement row)
                : base(column, row)
            {
            }

            protected override void CreateChildElements()
            {
                // Setting the shared flag here lets the next first-row DocumentCompleted reload
                // its content once.
                _isHappenOnce = true;
                base.CreateChildElements();

                // Every handler below reaches the grid through WebBrowserControl.Parent, so each
                // one is a no-op until the browser control is parented to a grid.
                this.webBrowserElement = new RadWebBrowserElement();
                this.webBrowserElement.WebBrowserItem.WebBrowserControl.DocumentCompleted += webBrowserElement_DocumentCompleted;
                this.webBrowserElement.WebBrowserItem.WebBrowserControl.LocationChanged += webBrowserElement_LocationChanged;
                this.webBrowserElement.WebBrowserItem.WebBrowserControl.Navigating += webBrowserElement_Navigating;
                this.webBrowserElement.WebBrowserItem.WebBrowserControl.PreviewKeyDown += WebBrowserControl_PreviewKeyDown;
                this.webBrowserElement.WebBrowserItem.WebBrowserControl.SizeChanged += WebBrowserControl_SizeChanged;
                this.webBrowserElement.ShowBorder = false;

                this.Children.Add(this.webBrowserElement);
            }

            private void WebBrowserControl_SizeChanged(object sender, EventArgs e)
            {
                // Re-scroll only once a document exists, since ScrollTo dereferences
                // Document.Window.
                if (this.webBrowserElement.WebBrowserItem.WebBrowserControl.Document != null)
                    ScrollTo(this.webBrowserElement.WebBrowserItem.WebBrowserControl);
            }

            private void WebBrowserControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
            {
                var grid = webBrowserElement.WebBrowserItem.WebBrowserControl.Parent as RadHtmlGrid;
                if (grid == null) return;

                // KeyCode and Modifiers are OR-ed into one Keys value, e.g. Ctrl+C becomes Keys.C
                // | Keys.Control, so receivers see the full combination.
                var kargs = new KeyEventArgs(e.KeyCode | e.Modifiers);
                if (grid.OnKeyDownClicked != null)
                    grid.OnKeyDownClicked(kargs);
            }

            private void webBrowserElement_Navigating(object sender, WebBrowserNavigatingEventArgs e)
            {
                // Detach MouseUp from the outgoing document; DocumentCompleted attaches it to the
                // new one, so each document carries a single handler.
                if (webBrowserElement.WebBrowserItem.WebBrowserControl.Document != null)
                    webBrowserElement.WebBrowserItem.WebBrowserControl.Document.MouseUp -= Document_MouseUp;

                // Any row other than the first that navigates re-arms the static flag shared by
                // all cells, so the first row reloads again on its next completion.
                if (this.RowInfo != null && this.RowInfo.Index != 0)
                    _isHappenOnce = true;


            }
            private void webBrowserElement_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
            {
                var wbElem = this.webBrowserElement.WebBrowserItem.WebBrowserControl;
                // MouseUp is attached per document because every navigation produces a new
                // document object.
                wbElem.Document.MouseUp += Document_MouseUp;
                SizeRow();
                var grid = webBrowserElement.WebBrowserItem.WebBrowserControl.Parent as RadGridView;
                // Subscribe to the grid's ClientSizeChanged once: per RadHtmlGrid through its
                // instance flag, or once per process for any other RadGridView through the static
                // flag. The handler attached is that of whichever cell completes first.
                if ((grid is RadHtmlGrid) && (((RadHtmlGrid)grid)._isFirstTime))
                {
                    ((RadHtmlGrid)grid).ClientSizeChanged += radGridView_ClientSizeChanged;
                    ((RadHtmlGrid)grid)._isFirstTime = false;
                }
                else if (grid != null && _isFirstTime_Genral)
                {
                    grid.ClientSizeChanged += radGridView_ClientSizeChanged;
                    _isFirstTime_Genral = false;
                }
                // Apply clipping for the current position right away instead of waiting for the
                // browser to move.
                this.webBrowserElement_LocationChanged(null, null);

                // While the shared flag is set, a first-row cell rewrites its content once;
                // SetContentCore navigates again, so a second DocumentCompleted follows with the
                // flag already cleared.
                if (_isHappenOnce && this.RowInfo != null && this.RowInfo.Index == 0)
                {
                    this.SetContentCore(this.Value);
                    _isHappenOnce = false;
                }

                // A single link in the document is treated as the cell's hyperlink, and
                // Document_MouseUp skips OnWebCellClicked in that case.
                if (wbElem.Document.Links.Count == 1)
                    wbElem.Document.Links[0].Click += Hyperlink_Click;

                ScrollTo(wbElem);

                if (this.RowInfo != null)
                {
                    // The row Tag keeps the browser so SetRowsHeight can measure its document
                    // later.
                    this.RowInfo.Tag = wbElem;
                }

            }

            private void Hyperlink_Click(object sender, HtmlElementEventArgs e)
            {
                var grid = webBrowserElement.WebBrowserItem.WebBrowserControl.Parent as RadHtmlGrid;
                if (grid != null && grid.HyperlinkClicked != null)
                    grid.HyperlinkClicked(this.RowIndex);
            }
            /// <summary>
            /// Derives the row height from the rendered body height plus 15. Expanded mode adds 40,
            /// and 10 more above 440: body 100 gives 155, body 400 gives 465. Otherwise the height
            /// is clamped to 55..180: body 20 gives 55, body 300 gives 180.
            /// </summary>
            private void SizeRow()
            {
                if (this.webBrowserElement != null && this.webBrowserElement.WebBrowserItem.WebBrowserControl.Document != null && this.webBrowserElement.WebBrowserItem.WebBrowserControl.Document.Body != null)
                {
                    RadGridView grid = webBrowserElement.WebBrowserItem.WebBrowserControl.Parent as RadGridView;
                    if (grid != null)
                    {
                        if (this.RowInfo != null)
                        {
                            int height = this.webBrowserElement.WebBrowserItem.WebBrowserControl.Document.Body.ClientRectangle.Height + 15;
                            if (ShowRealCommentsHeight)
                            {
                                height += 40;
                                if (height > 440)
                                {
                                    height += 10;
                                }
                            }
                            else
                            {
                                // Collapsed mode clears the browser Tag so SetRowsHeight may apply
                                // its height again, and marks the element so the next expanded
                                // pass is allowed to grow the row.
                                webBrowserElement.WebBrowserItem.WebBrowserControl.Tag = null;
                                this.webBrowserElement.Tag = "ShowRealComments";
                                height = Math.Max(Math.Min(height, 180), 55);

                            }
                            // The height changes while the row is still at -1, when the new height
                            // is smaller, or once after a switch from collapsed to expanded while
                            // the marker is set; otherwise a taller existing height is kept.
                            if (this.RowInfo.Height == -1 || this.RowInfo.Height > height || (ShowRealCommentsHeight && this.webBrowserElement.Tag != null))
                            {
                                // The marker is cleared only when this pass grows the row, so
                                // later expanded passes can only shrink it.
                                if (ShowRealCommentsHeight && this.webBrowserElement.Tag != null && this.RowInfo.Height < height)
                                {

                                    this.webBrowserElement.Tag = null;
                                }
                                // Row auto sizing is switched off for the whole grid before the
                                // explicit height is assigned.
                                grid.AutoSizeRows = false;
                                this.RowInfo.Height = height;
                            }
                        }
                    }
                }
            }
            private bool ShowRealCommentsHeight
            {
                get
                {
                    bool test;
                    // True only when the stored ExpandComments value parses as the boolean true; a
                    // missing or unparsable value counts as false.
                    return bool.TryParse(IRadMainProvider.Default.ReadFromRegistry("ExpandComments"), out test) && test;
                }
            }
            private void ScrollTo(WebBrowser webBrowser)
            {
                // Scrolls the document to 10 pixels from the top after each load and resize.
                webBrowser.Document.Window.ScrollTo(0, 10);
            }
            /// <summary>
            /// A null, disposed or disposing item counts as invalid.
            /// </summary>
            public static bool IsControlValid(RadItem myControl)
            {
                if (myControl == null) return false;
                if (myControl.IsDisposed) return false;
                if (myControl.IsDisposing) return false;
                return true;
            }
            private void Document_MouseUp(object sender, HtmlElementEventArgs e)
            {
                // Each layer is checked in turn because this handler stays attached to the
                // document and can run after the cell element or browser has been disposed.
                if (!IsControlValid(webBrowserElement)) return;
                if (!IsControlValid(webBrowserElement.WebBrowserItem)) return;

                var wbElem = this.webBrowserElement.WebBrowserItem.WebBrowserControl;
                if (wbElem == null || wbElem.IsDisposed || wbElem.Disposing || !wbElem.IsHandleCreated) return;

                var grid = wbElem.Parent as RadGridView;
                if (grid != null && this.RowInfo != null && this.ColumnInfo != null)
                {
                    string columnName = this.ColumnInfo.Name;
                    // A click inside a browser makes its row current and starts editing the cell
                    // before any event is raised.
                    grid.CurrentRow = this.RowInfo;
                    GridViewCellInfo cell = grid.CurrentRow.Cells[columnName];
                    if (cell != null)
                    {
                        cell.BeginEdit();
                    }

                    // Documents with exactly one link leave click handling to Hyperlink_Click.
                    if (wbElem.Document != null && wbElem.Document.Links != null && wbElem.Document.Links.Count == 1) return;

                    // Only a left-button release raises OnWebCellClicked.
                    if (grid is RadHtmlGrid && e != null && e.MouseButtonsPressed == MouseButtons.Left)
                    {
                        if (((RadHtmlGrid)grid).OnWebCellClicked != null)
                        {
                            ((RadHtmlGrid)grid).OnWebCellClicked(this.RowIndex);
                        }
                    }
                }
            }

            /// <summary>
            /// The browser is inset 5 pixels from the left and top, 1 pixel short on the right and
            /// 5 at the bottom: a 200 by 100 cell gives the rectangle (5, 5, 194, 90).
            /// </summary>
            protected override SizeF ArrangeOverride(SizeF finalSize)
            {
                if (this.Children.Count == 1)
                {
                    RectangleF rect = new RectangleF(5, 5, finalSize.Width - 6f, finalSize.Height - 10f);
                    this.Children[0].Arrange(rect);
                }

                return finalSize;
            }

            protected override void DisposeManagedResources()
            {
                this.webBrowserElement.WebBrowserItem.WebBrowserControl.DocumentCompleted -= webBrowserElement_DocumentCompleted;
                this.webBrowserElement.WebBrowserItem.WebBrowserControl.LocationChanged -= webBrowserElement_LocationChanged;
                this.webBrowserElement.WebBrowserItem.WebBrowserControl.ClientSizeChanged -= radGridView_ClientSizeChanged;
                this.webBrowserElement.WebBrowserItem.WebBrowserControl.PreviewKeyDown -= WebBrowserControl_PreviewKeyDown;
                base.DisposeManagedResources();
            }

            /// <summary>
            /// Clips the browser's native window so it does not paint over the top 30 pixels of the
            /// grid or, when the horizontal scroll bar shows, the bottom 20 pixels. A null sender,
            /// as passed from DocumentCompleted and the grid resize handler, means this cell's own
            /// browser.
            /// </summary>
            private void webBrowserElement_LocationChanged(object sender, EventArgs e)
            {
                var parentWb = webBrowserElement.WebBrowserItem.WebBrowserControl;
                if (sender != null) parentWb = (WebBrowser)sender;

                bool isHscrollBarVisible = false;
                if (parentWb.Parent != null)
                {
                    isHscrollBarVisible = ((RadGridView)parentWb.Parent).TableElement.HScrollBar.IsElementVisible;
                }
                var locationY = parentWb.Location.Y;
                var topOffset = 30;
                var bottomOffset = 20;


                //we don't have positive Y location,so we need to image that the browser has less height.
                if (topOffset >= locationY)
                {
                    // Example: a browser at Y = 10 gives diffY = 20, so the region starts 20
                    // pixels down and that top strip is hidden.
                    var diffY = topOffset - locationY;
                    //we are hiding the content by applying new region to the target control.
                    //We specify the boundaries of its region and everything else is hidden.
                    if (parentWb.IsHandleCreated)
                        SetWindowRgn(parentWb.Handle, CreateRectRgn(0, diffY, parentWb.Width, parentWb.Height), true);
                }
                //if we have horizontal scroll bar visible, we need to hide everything that is
                //under the scrollbar, because otherwise this will cause scrolling
                //to be messed up
                else if (isHscrollBarVisible)
                {
                    //we will hide from the bottom,part of the browser control
                    if (locationY + parentWb.Height >= parentWb.Parent.Height - bottomOffset)
                    {
                        //the total browser height minus the current location plus some offset
                        var diffY = parentWb.Parent.Height - (locationY + bottomOffset);
                        // Example: with a grid 500 high and a browser at Y = 400 that is 120 high,
                        // 520 is at least 480, so diffY = 500 - 420 = 80 and only the browser's
                        // top 80 pixels stay visible.
                        if (parentWb.IsHandleCreated)
                            SetWindowRgn(parentWb.Handle, CreateRectRgn(0, 0, parentWb.Width, diffY), true);
                    }
                    else
                    {
                        //this is done so that the region can be correctly updated.
                        if (parentWb.IsHandleCreated)
                            SetWindowRgn(parentWb.Handle, IntPtr.Zero, true);
                    }


                }
                else
                {
                    //this is done so that the region can be correctly updated.
                    //if we remove horizontal scroll bar and resize the column,the region will be wrong
                    //so we need to specify IntrPtr.Zero to fix this issue.
                    if (parentWb.IsHandleCreated)
                        SetWindowRgn(parentWb.Handle, IntPtr.Zero, true);
                }
                // The row is re-measured after each clipping pass, once the window handle exists.
                if (parentWb.IsHandleCreated)
                    SizeRow();

            }

            private static bool IsHtml(string text)
            {
                return IRadMainProvider.Default.IsHtml(text);
            }

            /// <summary>
            /// Grid resizes re-run the clipping for this cell's browser.
            /// </summary>
            private void radGridView_ClientSizeChanged(object sender, EventArgs e)
            {
                webBrowserElement_LocationChanged(null, null);
            }

            protected override void SetContentCore(object value)
            {
                // Reads this.Value rather than the argument; null and DBNull leave the browser
                // unchanged. Text shorter or longer than 200000 characters is written as is, while
                // text of exactly that length becomes a load link if it is HTML or gets a Read
                // more link appended if it is plain.
                if (this.Value != null && this.Value != DBNull.Value)
                {
                    var wb = this.webBrowserElement.WebBrowserItem.WebBrowserControl;
                    var val = this.Value.ToString();
                    int MAX_TEXT_LENGTH = 200000;
                    if (val.Length < MAX_TEXT_LENGTH)
                        SetWebBrowserValue(wb, val);
                    else if (val.Length > MAX_TEXT_LENGTH)
                        SetWebBrowserValue(wb, val);
                    else if (val.Length == MAX_TEXT_LENGTH)
                    {
                        if (IsHtml(val))
                            SetWebBrowserValue(wb, @"<a href=""#"">Click here to load content</a>");
                        else
                        {
                            val += @" <a href=""#"">Read more ...</a>";
                            SetWebBrowserValue(wb, val);
                        }
                    }

                }
            }

            private void SetWebBrowserValue(WebBrowser webBrowser, string text)
            {
                // Navigating to about:blank first gives the browser a Document to write to, and
                // the empty write clears it before DocumentText is set.
                webBrowser.Navigate("about:blank");
                var doc = webBrowser.Document;
                doc.Write(string.Empty);

                if (IsHtml(text))
                {
                    webBrowser.DocumentText = text;
                }
                else
                {
                    // Plain text keeps its line breaks as tags: "line1" + NewLine + "line2"
                    // becomes "line1<br/>line2".
                    webBrowser.DocumentText = text.Replace(Environment.NewLine, "<br/>");
                }
            }

            protected override Type ThemeEffectiveType
            {
                get
                {
                    // Theme lookup uses the standard data cell type so this cell gets the grid's
                    // data cell styling.
                    return typeof(GridDataCellElement);
                }
            }

            public override bool IsCompatible(GridViewColumn data, object context)
            {
                // Recycled cell elements are reused only for WebBrowserColumn cells in data rows.
                return data is WebBrowserColumn && context is GridDataRowElement;
            }
        }

        /// <summary>
        /// Static flags are shared by every cell and every grid in the process: the first limits
        /// non-RadHtmlGrid parents to one ClientSizeChanged subscription, and the second gates the
        /// first-row content reload.
        /// </summary>
        static bool _isFirstTime_Genral = true;
        static bool _isHappenOnce = true;
        /// <summary>
        /// Per-grid flag so this grid gets only one ClientSizeChanged handler.
        /// </summary>
        private bool _isFirstTime = true;

        public class WebBrowserColumn : GridViewDataColumn
        {
            public WebBrowserColumn(string fieldName)
                : base(fieldName)
            {
            }

            /// <summary>
            /// Data rows and the new row get the web browser cell, while other row kinds fall back
            /// to the base cell type.
            /// </summary>
            public override Type GetCellType(GridViewRowInfo row)
            {
                if (row is GridViewDataRowInfo || row is GridViewNewRowInfo)
                {
                    return typeof(WebBrowserCellElement);
                }

                return base.GetCellType(row);
            }
        }

        private System.ComponentModel.IContainer components = null;

        public RadHtmlGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the Datasource object and the datatable with the grid
        /// </summary>
        public void SetDataSource(DataTable dataTable, params string[] htmlFields)
        {
            // Binding a schema-only Clone first makes the grid create its columns without rows, so
            // the listed fields can be swapped before any data is shown.
            DataSource = dataTable.Clone();
            int index = 0;
            foreach (string fieldname in htmlFields)
            {
                // Fields that are missing or already WebBrowserColumn are skipped; any other field
                // is replaced at the same index, e.g. a field at index 2 is removed, re-added at
                // the end and moved back to 2.
                if (Columns.Contains(fieldname) && Columns[fieldname].GetType() != typeof(WebBrowserColumn))
                {
                    index = Columns.IndexOf(Columns[fieldname]);
                    this.Columns.Remove(fieldname);
                    WebBrowserColumn webbrowserCol = new WebBrowserColumn(fieldname);
                    webbrowserCol.HeaderText = fieldname;
                    this.Columns.Add(webbrowserCol);
                    this.Columns.Move(this.Columns.IndexOf(webbrowserCol), index);
                }
            }
            // Binding the full table now fills the rows, with the swapped columns already in
            // place.
            DataSource = dataTable;
        }

        /// <summary>
        /// Applies the expanded height formula to each row whose Tag holds a grid-parented browser:
        /// body 100 gives 155. The browser's Tag records the applied height, so each row is set
        /// once until SizeRow's collapsed branch clears that Tag.
        /// </summary>
        public void SetRowsHeight()
        {
            foreach (GridViewRowInfo rowInfo in this.Rows)
            {
                WebBrowser browser = rowInfo.Tag as WebBrowser;
                if (browser != null)
                {
                    RadGridView gridView = browser.Parent as RadGridView;
                    if (gridView != null)
                    {
                        int height = browser.Document.Body.ClientRectangle.Height + 15;
                        height += 40;
                        if (height > 440)
                        {
                            height += 10;

                        }
                        if (browser.Tag == null)
                        {
                            browser.Tag = height;
                            gridView.AutoSizeRows = false;
                            rowInfo.Height = height;
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
