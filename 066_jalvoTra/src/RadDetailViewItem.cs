/*
 * A WinForms user control that shows one DataColumn of a DataRow as a label plus one editor, and
 * writes the user's edits back into the row. SetColumn is called once and builds the editor from
 * the column's type and name. SetRow then loads each row's value into the editor. While it does
 * so, bCancelChange is set so the editor's change handlers do not write back. When the user edits,
 * those handlers write into currow and set HasChanges on rad3program.MdiChild. Combo, Datasource,
 * rad3program, IsMultiLine and IsNewRow must be set before SetColumn, because PopulateItems reads
 * them then.
 */
using AutoMapper;
using TaldeFen.Enums;
using jalvoTra.Classes;
using elbeLix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Translations;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// After PopulateItems, RadLabel1 holds the column name and exactly one of the editor fields
    /// below is non-null, or none when the column type is not handled.
    /// </summary>
    public class RadDetailViewItem : UserControl
    {
        /// <summary>
        /// When non-null at SetColumn time, the column is edited through a lookup built from
        /// Datasource. That lookup is a company combo when Datasource.TableName is "Companies",
        /// otherwise a drop-down list.
        /// </summary>
        public MyjalvoTraCombo Combo;
        /// <summary>
        /// Callback passed to SetColumn; it is invoked only by the drop-down handler, with table
        /// name, column name and the selected display text.
        /// </summary>
        private Action<string, string, object> valueChangedEvent;

        /// <summary>
        /// Placeholder shown in an empty masked box when IsNullable is false.
        /// </summary>
        internal string NullableMessage = Translation.GetTranslation("<Can not be empty!>");
        /// <summary>
        /// Assigned only once, by the first SetColumn call.
        /// </summary>
        private DataColumn _Column = null;
        /// <summary>
        /// Editor fields: PopulateItems creates at most one of these, and SetRow, UpdateData and
        /// DisposeMe test each one for null to find which editor is in use.
        /// </summary>
        iRadDropDownList radDropDownList = null;
        RadCheckBox radCheckBox = null;
        RadMaskedEditBox radMask = null;
        RadColorBox radColorBox = null;
        RadTimePicker radTimePicker = null;
        RadTextBox radTextBox = null;
        DevHtmlEditor devHtmlEditor = null;
        RadDateTimePicker radCalender = null;
        RadButton radButton = null;
        ImageEditor imageEditor = null;

        RadCompanyCombo rdCombo = null;
        /// <summary>
        /// Parent view; after each lookup selection its UpdateDataValueFilters is called so
        /// dependent lookups can refilter.
        /// </summary>
        public RadDetailView detailView = null;

        /// <summary>
        /// Cleared for audit and Id columns; HasNullableError treats a disabled item as never in
        /// error.
        /// </summary>
        public bool IsEnabled = true;

        /// <summary>
        /// Supplies the program ID, the read-only rules and the MdiChild whose HasChanges flag
        /// every handler sets. PopulateItems dereferences it, so it must be assigned before
        /// SetColumn.
        /// </summary>
        internal Rad3Program rad3program = null;

        /// <summary>
        /// Only the label exists after construction; the editor is added later by SetColumn.
        /// </summary>
        public RadDetailViewItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read only in PopulateItems, to decide whether the Login column stays editable, so it
        /// must be set before SetColumn.
        /// </summary>
        public bool IsNewRow
        {
            get;
            set;
        }
        private void RadDetailViewItem_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Must be set before SetColumn. It makes a text column use a multi-line box placed under
        /// the label instead of beside it.
        /// </summary>
        public bool IsMultiLine { get; set; }
        /// <summary>
        /// Drives the masked box's null text, HasNullableError, and whether UpdateData turns an
        /// empty masked value into DBNull.
        /// </summary>
        public bool IsNullable { get; set; }

        /// <summary>
        /// Detaches every handler that PopulateItems subscribed and drops all references. It then
        /// disposes the control and clears its children, so the item must not be used afterwards.
        /// </summary>
        internal void DisposeMe()
        {
            currow = null;

            detailView = null;
            Datasource = null;

            if (radMask != null)
            {
                radMask.ValueChanged -= radMask_ValueChanged;
                radMask = null;
            }
            if (radButton != null)
            {
                radButton.Click -= ctl_Accesslevel;
                radButton = null;
            }
            if (imageEditor != null)
            {
                imageEditor.Editor.DialogClosed -= Editor_DialogClosed;
                imageEditor.OnClearImage -= imageEditor_OnClearImage;
                imageEditor = null;
            }

            if (rdCombo != null)
            {
                rdCombo.SelectedValueChanged -= rdCombo_SelectedValueChanged;
                rdCombo.DisposeMe();
                rdCombo = null;
            }

            if (radDropDownList != null)
            {
                radDropDownList.SelectedIndexChanged -= RadDropDownListSelectedIndexChanged;
                // Clears the binding to the DataView before the list is disposed.
                radDropDownList.DataSource = null;
                radDropDownList.Dispose();
                radDropDownList = null;
            }

            if (radTextBox != null)
            {
                radTextBox.TextChanged -= radTextBox_TextChanged;
                radTextBox.LostFocus -= radTextBox_LostFocus;
                radTextBox = null;
            }

            if (devHtmlEditor != null)
            {
                devHtmlEditor.TextChanged -= devHtmlEditor_TextChanged;
                devHtmlEditor = null;
            }

            if (radCheckBox != null)
            {
                radCheckBox.ToggleStateChanged -= radCheckBox_ToggleStateChanged;
                radCheckBox = null;
            }

            if (radCalender != null)
            {
                radCalender.ValueChanged -= radCalender_ValueChanged;
                radCalender = null;
            }

            if (radTimePicker != null)
            {
                radTimePicker.ValueChanged -= radTimePicker_ValueChanged;
                radTimePicker = null;
            }

            if (radColorBox != null)
            {
                radColorBox.ValueChanged -= RadColorBox_ValueChanged;
                radColorBox = null;
            }


            currow = null;
            _Column = null;
            Combo = null;
            rad3program = null;

            base.Dispose();
            Controls.Clear();
        }

        /// <summary>
        /// Null until SetColumn has been called.
        /// </summary>
        public DataColumn Column
        {
            get
            {
                return _Column;
            }
        }

        /// <summary>
        /// Passed to DatePeriodsRules when a date editor is formatted; nothing else here reads it.
        /// </summary>
        public string DataType
        {
            get;
            set;
        }

        /// <summary>
        /// Only the first call takes effect. Later calls with another column or callback are
        /// ignored, so an item cannot be re-targeted.
        /// </summary>
        public void SetColumn(DataColumn column, Action<string, string, object> valueChanged)
        {
            if (_Column == null)
            {
                _Column = column;
                valueChangedEvent = valueChanged;
                PopulateItems();
            }
        }

        /// <summary>
        /// Single-line editors sit at x = 120 and are 160 wide; the label is stretched to end where
        /// the editor starts.
        /// </summary>
        private const int Control_LEFT = 120;
        private const int Control_WIDTH = 160;

        /// <summary>
        /// True when the current row's value converts to a non-empty string. A DBNull value counts
        /// as no value, since its string form is empty. Requires SetRow to have supplied a row.
        /// </summary>
        public bool hasDefaultValue()
        {
            return !string.IsNullOrEmpty(currow[Column].ToString());
        }


        /// <summary>
        /// Loads the row's value into the editor. bCancelChange stays true for the whole method, so
        /// ValueChanged events raised by these assignments neither write back nor mark changes. The
        /// finally block resets it even when a cast throws. A null row or a DBNull value resets the
        /// editor to an empty or default state.
        /// </summary>
        public void SetRow(DataRow row)
        {
            try
            {
                currow = row;
                bCancelChange = true;
                if (row == null || row.IsNull(Column.ColumnName))
                {
                    // The drop-down list is handled apart from the else-if chain below, because it
                    // is never combined with the other editors.
                    if (radDropDownList != null)
                    {
                        radDropDownList.SelectedValue = null;
                    }
                    if (rdCombo != null)
                    {
                        rdCombo.SetCompany(-1);
                    }
                    else if (radTextBox != null || devHtmlEditor != null)
                    {
                        if (radTextBox != null)
                        {
                            // For program 14's DDI column, the text is not cleared. Instead a
                            // click handler that opens the number chooser is attached. Removing it
                            // first keeps repeated SetRow calls from stacking the handler.
                            if (rad3program.program.ID == 14 && Column.ColumnName == "DDI")
                            {
                                radTextBox.Click -= RadTextBox_Click;
                                radTextBox.Click += RadTextBox_Click;
                            }
                            else
                            radTextBox.Text = string.Empty;
                        }
                        else if (devHtmlEditor != null)
                        {
                            devHtmlEditor.Text = string.Empty;
                        }
                    }
                    else if (radMask != null)
                    {
                        radMask.Value = null;

                        if (!IsNullable)
                            radMask.NullText = NullableMessage;
                    }
                    else if (radCheckBox != null)
                    {
                        radCheckBox.Checked = false;
                    }
                    else if (radCalender != null)
                    {
                        radCalender.NullableValue = null;
                        // Turns off mouse-wheel editing of the date text while the value is empty.
                        radCalender.DateTimePickerElement.TextBoxElement.EnableMouseWheel = false;
                        DatePeriodsRules.ApplyColumnFormatting(radCalender, _Column.ColumnName, rad3program.program.ID, DataType);
                    }
                    else if (radTimePicker != null)
                    {
                        radTimePicker.Value = DateTime.Today;
                    }
                    else if (radColorBox != null)
                    {
                        radColorBox.Value = Color.Black;
                    }
                    else if (radButton != null)
                    {
                        // With a Combo the button keeps whatever text the previous row left.
                        if (Combo == null)
                            radButton.Text = "";
                    }
                    else if (imageEditor != null)
                    {
                        imageEditor.SetImage(null);
                        imageEditor.Editor.Text = string.Empty;
                    }
                }
                else
                {
                    if (radDropDownList != null)
                    {
                        // First tries the raw value. If the column is a string holding integer
                        // text and the selection did not take or differs from it
                        // (case-insensitive), it retries with the parsed int. For example, "5" may
                        // match no item when the lookup's value member is numeric; then the
                        // selection becomes 5.
                        radDropDownList.SelectedValue = row[Column.ColumnName];
                        string s = row[Column.ColumnName].ToString();
                        int i;

                        if (row.Table.Columns[Column.ColumnName].DataType == typeof(string)
                            && s.Length > 0
                            && int.TryParse(s, out i)
                            && (radDropDownList.SelectedValue == null
                            || string.Compare(s, radDropDownList.SelectedValue.ToString(), true) != 0))
                        {
                            radDropDownList.SelectedValue = i;
                        }
                    }

                    if (rdCombo != null)
                    {
                        // The stored value is converted to the company id that SetCompany selects.
                        rdCombo.SetCompany(Convert.ToInt32(row[Column.ColumnName]));
                    }
                    else if (imageEditor != null)
                    {
                        // PopulateItems creates the image editor only for byte[] columns, so the
                        // cast matches the column type.
                        imageEditor.SetImage((byte[])row[Column.ColumnName]);
                    }
                    else if (radButton != null)
                    {
                        if (Combo != null)
                        {
                            // Finds the lookup row whose ValueMember equals this row's value and
                            // shows its DisplayMember. Both values are unboxed as int, so both
                            // columns must hold ints. If no row matches, the button text is left
                            // unchanged.
                            foreach (DataRow r in Datasource.Rows)
                            {
                                if (
                                    ((int)row[Column.ColumnName] == (int)r[Combo.ValueMember])
                                )
                                {
                                    radButton.Text = r[Combo.DisplayMember].ToString();
                                    break;
                                }
                            }
                        }
                    }
                    else if (radTextBox != null || devHtmlEditor != null)
                    {
                        if (devHtmlEditor != null)
                        {
                            // Plain text is turned into HTML by replacing Environment.NewLine with
                            // <br/>. For example, "a\r\nb" becomes "a<br/>b" on Windows. Only for
                            // such non-HTML text is the default font applied afterwards.
                            var html = row[Column.ColumnName].ToString();
                            var isHtml = Helper.IsHtml(html);
                            if (!isHtml)
                            {
                                html = html.Replace(Environment.NewLine, "<br/>");
                            }
                            devHtmlEditor.SetValue(html);
                            devHtmlEditor.ScrollToStart();
                            if (!isHtml)
                            {
                                devHtmlEditor.ChangeFontText(Helper
                                    .GetDefaultFont(Helper.loginResult.System.WLOperatorId));
                            }
                        }
                        else
                        {
                            // Date columns can reach a text box through the lastedit and created
                            // names. They are shown as short date, a space, and short time in the
                            // current culture.
                            if (row.Table.Columns[Column.ColumnName].DataType == typeof(DateTime))
                            {
                                radTextBox.Text =
                                    ((DateTime)row[Column.ColumnName]).ToShortDateString() + " " +
                                    ((DateTime)row[Column.ColumnName]).ToShortTimeString();
                            }
                            else
                            {
                                radTextBox.Text = row[Column.ColumnName].ToString();
                                radTextBox.ScrollBars = ScrollBars.Both;
                                radTextBox.AutoScroll = true;
                            }
                        }
                    }
                    else if (radTimePicker != null)
                    {
                        if (row[Column.ColumnName] != null && row[Column.ColumnName] is TimeSpan)
                        {
                            // The stored time of day is added to today's date, because the picker
                            // holds a DateTime.
                            radTimePicker.Value = DateTime.Today.Add((TimeSpan)row[Column.ColumnName]);
                        }
                        else
                        {
                            radTimePicker.Value = DateTime.Today;
                        }
                    }
                    else if (radColorBox != null)
                    {
                        if (row[Column.ColumnName] != null && row[Column.ColumnName] is int)
                        {
                            // The int is read as a packed ARGB value. For example, -16777216
                            // (0xFF000000) gives opaque black.
                            radColorBox.Value = Color.FromArgb((int)row[Column.ColumnName]);
                        }
                        else
                        {
                            this.radColorBox.Value = Color.Black;
                        }
                    }
                    else if (radMask != null)
                    {
                        radMask.Value = row[Column.ColumnName];
                    }
                    else if (radCheckBox != null)
                    {
                        // Unboxing cast; the column must hold bool values.
                        radCheckBox.Checked = (bool)row[Column.ColumnName];
                    }
                    else if (radCalender != null)
                    {
                        radCalender.NullableValue = (DateTime)row[Column.ColumnName];
                        DatePeriodsRules.ApplyColumnFormatting(radCalender, _Column.ColumnName, rad3program.program.ID, DataType);
                    }
                }
            }
            finally
            {
                bCancelChange = false;
            }
        }

        /// <summary>
        /// Runs the stored procedure for the current operator's ID and lists the results with the
        /// ID and SeriesEnd columns visible. On OK it copies the second cell of the chosen row into
        /// the text box. The resulting TextChanged event then writes it to the row.
        /// </summary>
        private void RadTextBox_Click(object sender, EventArgs e)
        {
            DataTable freeDdiId = MDIMain.GetDataTable("EXEC [GetAvailableSYSAZAFixedNumbers] " + Helper.WLOperatorID);
            List<string> visibleColumns = new List<string> { "ID", "SeriesEnd" };
            AvailiableDDIForm availiableDDIForm = new AvailiableDDIForm(freeDdiId, visibleColumns);
            DialogResult result = availiableDDIForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                radTextBox.Text = availiableDDIForm.selectedDDI.Cells[1].Value.ToString();
            }
        }
        /// <summary>
        /// Null when the program has no MDI child. PopulateItems passes the result to the read-only
        /// check.
        /// </summary>
        public MyjalvoTraSystem ChildProgramIfBelongViewActive
        {
            get
            {
                if (rad3program.MdiChild == null)
                    return null;

                return rad3program.GetChildProgramIfBelongViewActive(rad3program.program, rad3program.MdiChild.RadGrid);
            }
        }

        /// <summary>
        /// Decides read-only state, sizes the label, then picks the editor by the first matching
        /// rule. The order is: AccessLevelID button, image, Combo lookup,
        /// string/Guid/lastedit/created, bool, DateTime, int/extension, double/decimal, TimeSpan.
        /// Other types get no editor. Tall editors (image, HTML, multi-line text) go under the
        /// label and grow Height. The others are placed beside the label at the end.
        /// </summary>
        private void PopulateItems()
        {
            Control ctl = null;

            bool bReadOnly = (rad3program.IsColumnReadOnly(_Column.ColumnName, ChildProgramIfBelongViewActive));

            MyjalvoTraColumnFormatting currentColumnFormatting = Helper.loginResult.ColumnFormattings.Where(x => x.ColumnName == _Column.ColumnName && rad3program.program.ID == x.jalvoTraID).FirstOrDefault();
            // These two columns take their read-only state from employee rights, overriding the
            // column rule in both directions.
            if (_Column.ColumnName == "InvoiceDate")
            {
                bReadOnly = !Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_EditInvoiceDate);
            }
            if (_Column.ColumnName == "LastEmailNo")
            {
                bReadOnly = !Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_EditMailNo);
            }

            RadLabel1.Text = _Column.ColumnName;
            RadLabel1.LabelElement.ToolTipText = _Column.ColumnName;
            // With the designer's label left of 3, the label becomes 117 wide and the item 3 + 117
            // + 160 = 280 wide.
            RadLabel1.Width = Control_LEFT - RadLabel1.Left;
            this.Width = RadLabel1.Left + RadLabel1.Width + Control_WIDTH;


            if (_Column.ColumnName.Equals("AccessLevelID"))
            {
                // The button opens the access level dialog; the value is never typed in directly.
                radButton = new RadButton();
                ctl = radButton;
                ctl.Height = 20;
                ctl.Click += ctl_Accesslevel;
            }
            else if (Helper.ImageColumns.Contains(_Column.ColumnName) && _Column.DataType == typeof(byte[]))
            {
                // Placed one pixel under the label and spanning the item's width; the item's
                // Height grows to contain it.
                imageEditor = new ImageEditor();
                imageEditor.Left = RadLabel1.Left;
                imageEditor.Top = RadLabel1.Height + RadLabel1.Top + 1;
                imageEditor.MinimumSize = new Size(Width - 1 - RadLabel1.Left, imageEditor.Height);
                imageEditor.Width = Width - 1 - RadLabel1.Left;
                Height = imageEditor.Top + imageEditor.Height + 1;
                imageEditor.Visible = true;
                imageEditor.Editor.Enabled = !bReadOnly;
                imageEditor.Editor.DialogClosed += Editor_DialogClosed;
                imageEditor.OnClearImage += imageEditor_OnClearImage;
                Controls.Add(imageEditor);
            }
            else if (Combo != null)
            {
                // Lookups on the Companies table get a company combo whose drop-down is a search
                // control over the non-null lookup rows. Its 194-pixel width is later replaced by
                // Control_WIDTH, because the combo is assigned to ctl.
                if (this.Datasource.TableName == "Companies")
                {
                    rdCombo = new RadCompanyCombo();
                    rdCombo.AllowResizeDropDown = true;
                    rdCombo.Size = new Size(194, 20);

                    ctl = rdCombo;
                    List<Company> companies = new List<Company>();
                    foreach (DataRow row in Datasource.Rows)
                    {
                        if (!row.IsNull(Combo.ValueMember.Trim()))
                        {
                            companies.Add(new Company(1, Convert.ToInt32(row[Combo.ValueMember.Trim()]), row[Combo.DisplayMember.Trim()].ToString(), true, ""));
                        }
                    }

                    CompanySearchControl scc = new CompanySearchControl();
                    scc.BorderStyle = BorderStyle.None;
                    scc.customcombo = rdCombo;
                    scc.Companies = companies;

                    rdCombo.DropDownControl = scc;
                    // Gives the combo its own binding context so its position is not tracked
                    // together with other controls bound to the same source.
                    rdCombo.BindingContext = new BindingContext();
                    rdCombo.SelectedValueChanged += new OldNewEventHandler<object>(rdCombo_SelectedValueChanged);
                    rdCombo.Enabled = !bReadOnly;
                }
                else
                {
                    radDropDownList = new iRadDropDownList();
                    ctl = radDropDownList;
                    radDropDownList.ListElement.ToolTipText = _Column.ColumnName;
                    radDropDownList.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

                    // Wrapping the table in a DataView lets UpdateDataViewFilter set a RowFilter
                    // for this list without altering Datasource.
                    radDropDownList.DataSource = new DataView(Datasource);
                    radDropDownList.BindingContext = new BindingContext();
                    radDropDownList.DisplayMember = Combo.DisplayMember.Trim();
                    radDropDownList.ValueMember = Combo.ValueMember.Trim();
                    radDropDownList.SelectedIndexChanged += RadDropDownListSelectedIndexChanged;
                    radDropDownList.Enabled = !bReadOnly;
                }
            }
            else if (
                typeof(String) == _Column.DataType
                || typeof(Guid) == _Column.DataType
                || _Column.ColumnName.ToLower().Equals("lastedit")
                || _Column.ColumnName.ToLower().Equals("created")
            )
            {
                // An HTML editor is used when the program is not read-only and lists this column
                // among its HtmlColumns, or for the Description column of the Tasks table.
                if (
                    (!rad3program.program.ReadOnly && rad3program.program.HtmlColumns != null && rad3program.program.HtmlColumns.Contains(_Column.ColumnName))
                    ||
                    (_Column.Table.TableName.Equals("Tasks") && _Column.ColumnName.Equals("Description"))
                   )
                {
                        devHtmlEditor = new DevHtmlEditor();
                        devHtmlEditor.Left = RadLabel1.Left;
                        devHtmlEditor.BarManagerVisible = false;
                        devHtmlEditor.RichControlDefaultFont = Helper.GetDefaultFont(Helper.loginResult.System.WLOperatorId);
                        devHtmlEditor.Top = RadLabel1.Height + RadLabel1.Top + 1;
                        devHtmlEditor.Height = 220;
                        devHtmlEditor.AutoScroll = true;
                        devHtmlEditor.Width = Width - 1 - RadLabel1.Left;
                        // The item grows to the editor's fixed 220-pixel height plus the label.
                        Height = devHtmlEditor.Top + devHtmlEditor.Height + 1;
                        devHtmlEditor.Visible = true;
                        Controls.Add(devHtmlEditor);
                        devHtmlEditor.ReadOnly = bReadOnly;
                        devHtmlEditor.TextChanged += devHtmlEditor_TextChanged;
                
                
                }
                else {
                    radTextBox = new RadTextBox();
                    radTextBox.TextChanged += radTextBox_TextChanged;
                    radTextBox.LostFocus += radTextBox_LostFocus;

                    if (IsMultiLine)
                    {
                        radTextBox.Left = RadLabel1.Left;
                        radTextBox.Multiline = true;
                        radTextBox.Top = RadLabel1.Height + RadLabel1.Top + 1;
                        // Height comes from column formatting, defaulting to 140.
                        radTextBox.Height = GetHeightValue(rad3program.program.ID, _Column.ColumnName);
                        radTextBox.Width = Width - 1 - RadLabel1.Left;
                        Height = radTextBox.Top + radTextBox.Height + 1;
                        radTextBox.Visible = true;
                        Controls.Add(radTextBox);
                    }
                    else
                        ctl = radTextBox;

                    radTextBox.ReadOnly = bReadOnly;
                    // For existing rows, the Login column is locked unless the user has the
                    // user-admin function, even when the column itself is editable.
                    if (_Column.ColumnName.ToLower().Equals("login") && !Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_isUserAdmin) && !IsNewRow)
                    {
                        radTextBox.ReadOnly = true;
                    }                   
                    radTextBox.TextBoxElement.ToolTipText = _Column.ColumnName;
                }
            }
            else if (typeof(bool) == _Column.DataType)
            {
                radCheckBox = new RadCheckBox();
                radCheckBox.Text = string.Empty;
                radCheckBox.ButtonElement.ToolTipText = _Column.ColumnName;

                ctl = radCheckBox;
                ctl.Enabled = !bReadOnly;
                radCheckBox.ToggleStateChanged += radCheckBox_ToggleStateChanged;
            }
            else if (typeof(DateTime) == _Column.DataType)
            {
                radCalender = new RadDateTimePicker();
                radCalender.DateTimePickerElement.ToolTipText = _Column.ColumnName;

                ctl = radCalender;
                ctl.Enabled = !bReadOnly;
                radCalender.ValueChanged += radCalender_ValueChanged;
            }
            else if (typeof(int) == _Column.DataType || _Column.ColumnName.ToLower().Equals("extension"))
            {
                // An int column named colorargb stores a packed color, so it gets a color box
                // instead of a numeric field.
                if (_Column.ColumnName.ToLower().Equals("colorargb"))
                {
                    radColorBox = new RadColorBox();
                    radColorBox.ValueChanged += RadColorBox_ValueChanged;
                    radColorBox.Enabled = !bReadOnly;
                    ctl = radColorBox;
                }
                else
                {
                    radMask = new RadMaskedEditBox();
                    radMask.MaskType = MaskType.Numeric;
                    // Numeric mask "g" keeps general formatting for integer values.
                    radMask.Mask = "g";
                    radMask.MaskedEditBoxElement.ToolTipText = _Column.ColumnName;
                    radMask.TextAlign = HorizontalAlignment.Right;
                    radMask.ValueChanged += radMask_ValueChanged;
                    radMask.ReadOnly = bReadOnly;
                    ctl = radMask;
                }
            }
            else if (typeof(double) == _Column.DataType || typeof(decimal) == _Column.DataType)
            {
                radMask = new RadMaskedEditBox();
                radMask.MaskType = MaskType.Numeric;
                radMask.MaskedEditBoxElement.ToolTipText = _Column.ColumnName;
                radMask.TextAlign = HorizontalAlignment.Right;
                radMask.ValueChanged += radMask_ValueChanged;
                // The four rate columns (compared case-insensitively) show four decimals; all
                // other double and decimal columns show two.
                if (String.Compare("InclusionFee", _Column.ColumnName, true) == 0)
                    radMask.Mask = "N4";
                else if (String.Compare("ConnectRate", _Column.ColumnName, true) == 0)
                    radMask.Mask = "N4";
                else if (String.Compare("DataRate", _Column.ColumnName, true) == 0)
                    radMask.Mask = "N4";
                else if (String.Compare("Rate", _Column.ColumnName, true) == 0)
                    radMask.Mask = "N4";
                else
                    radMask.Mask = "N2";

                radMask.ReadOnly = bReadOnly;
                ctl = radMask;
            }
            else if (typeof(TimeSpan) == _Column.DataType)
            {
                radTimePicker = new RadTimePicker();
                radTimePicker.ValueChanged += radTimePicker_ValueChanged;
                radTimePicker.Enabled = !bReadOnly;
                ctl = radTimePicker;
            }

            // Audit and Id columns are never editable. Tall editors leave ctl null, so for them
            // only IsEnabled is cleared and the editor stays enabled.
            if (
                _Column.ColumnName.ToLower().Equals("lastedit")
                || _Column.ColumnName.ToLower().Equals("created")
                || _Column.ColumnName.ToLower().Equals("Id".ToLower())
                || _Column.ColumnName.IsEquals("CreatedDate")
                || _Column.ColumnName.ToLower().Equals("createduser")
                || _Column.ColumnName.ToLower().Equals("lastedituser")
                )
            {
                IsEnabled = false;
                if (ctl != null)
                {
                    ctl.Enabled = false;
                }
            }


            // Single-line editors sit at the top, beside the label, at the fixed left and width.
            if (ctl != null)
            {
                ctl.Left = Control_LEFT;
                ctl.Margin = new System.Windows.Forms.Padding(0, 1, 1, 0);
                ctl.Top = 0;
                ctl.Width = Control_WIDTH;
                ctl.Visible = true;

                Controls.Add(ctl);
            }
        }

        /// <summary>
        /// Returns 140 unless a formatting entry exists for this program and column (name compared
        /// ignoring case) whose FormattingValue parses as an int. For example, "300" gives 300,
        /// while "abc" or no entry gives 140.
        /// </summary>
        private int GetHeightValue(int erpProgramId, string columnName)
        {
            var defaultHeight = 140;
            if (Helper.loginResult.ColumnFormattings == null)
            {
                return defaultHeight;
            }

            var columnFormatting = Helper.loginResult.ColumnFormattings
                .Where(w => w.jalvoTraID == erpProgramId && string.Equals(w.ColumnName, columnName, StringComparison.CurrentCultureIgnoreCase))
                .FirstOrDefault();
            int result = 0;
            if (columnFormatting != null)
            {
                defaultHeight = int.TryParse(columnFormatting.FormattingValue, out result)
                ? result
                : defaultHeight;
            }

            return defaultHeight;
        }

        /// <summary>
        /// Blank text becomes DBNull when the column allows it. Otherwise the HTML markup, not the
        /// plain text, is stored.
        /// </summary>
        void devHtmlEditor_TextChanged()
        {
            if (bCancelChange || currow == null) return;

            if (String.IsNullOrWhiteSpace(devHtmlEditor.Text) && currow.Table.Columns[Column.ColumnName].AllowDBNull)
            {
                currow[Column.ColumnName] = DBNull.Value;
            }
            else
                currow[Column.ColumnName] = devHtmlEditor.HtmlValue;

            rad3program.MdiChild.HasChanges = true;
        }

        /// <summary>
        /// Stores DBNull and clears the preview; the column's AllowDBNull is not checked here.
        /// </summary>
        void imageEditor_OnClearImage()
        {
            if (currow == null)
                return;

            currow[Column.ColumnName] = DBNull.Value;
            imageEditor.SetImage(null);
            rad3program.MdiChild.HasChanges = true;
        }

        /// <summary>
        /// Without a row, the chosen path is cleared and nothing is stored. On OK, the file at the
        /// chosen path is read into both the preview and the row.
        /// </summary>
        void Editor_DialogClosed(object sender, DialogClosedEventArgs e)
        {
            if (currow == null)
            {
                imageEditor.Editor.Text = string.Empty;
                return;
            }

            if (e.DialogResult == DialogResult.OK)
            {
                imageEditor.SetImage(File.ReadAllBytes(imageEditor.Editor.Value));
                currow[Column.ColumnName] = File.ReadAllBytes(imageEditor.Editor.Value);
                rad3program.MdiChild.HasChanges = true;
            }
        }

        void ctl_Accesslevel(object sender, EventArgs e)
        {
            HandleAccessLevelClick();
        }

        /// <summary>
        /// Public so it can run apart from the button. The dialog starts on the current level and
        /// is titled from the Name or MenuName column when present. On OK the level is written, and
        /// SetRow reloads it so the button shows the new level's text. Without enough access a
        /// message is shown, using ParentForm's title, so the item must be hosted on a form.
        /// </summary>
        public void HandleAccessLevelClick()
        {
            if (currow == null)
                return;

            if (Helper.IsEnoughAccessLevel(currow))
            {
                frmChangeAccessLevel frm = new frmChangeAccessLevel();
                if (!currow.IsNull("AccessLevelID"))
                {
                    frm.selectedvalue = (int)currow["AccessLevelID"];
                }
                if (currow.Table.Columns.Contains("Name"))
                {
                    frm.Text = currow["Name"].ToString();
                }
                else if (currow.Table.Columns.Contains("MenuName"))
                {
                    frm.Text = currow["MenuName"].ToString();
                }
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    currow["AccessLevelID"] = frm.selectedvalue;
                    SetRow(currow);
                    rad3program.MdiChild.HasChanges = true;
                }
            }
            else
            {
                RadMessageBox.Show(Translation.GetTranslation("You dont have right to change it!"), ParentForm.Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
        }

        void radMask_ValueChanged(object sender, EventArgs e)
        {
            if (bCancelChange || currow == null) return;

            // The masked value is stored as the box returns it, with no DBNull conversion.
            currow[Column.ColumnName] = radMask.Value;

            rad3program.MdiChild.HasChanges = true;
        }

        void radTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (bCancelChange || currow == null) return;

            // Seconds are dropped and an empty picker stores a zero TimeSpan. For example,
            // 14:35:50 is stored as 14:35:00.
            currow[Column.ColumnName] = radTimePicker.Value.HasValue == false ? new TimeSpan() : new TimeSpan(radTimePicker.Value.Value.Hour, radTimePicker.Value.Value.Minute, 0);

            rad3program.MdiChild.HasChanges = true;
        }

        void RadColorBox_ValueChanged(object sender, EventArgs e)
        {
            if (bCancelChange || currow == null) return;

            currow[Column.ColumnName] = radColorBox.Value.ToArgb();

            rad3program.MdiChild.HasChanges = true;
        }

        void radCalender_ValueChanged(object sender, EventArgs e)
        {
            if (bCancelChange || currow == null) return;

            // SetDateLevelFormat can change the picker's value. Suppression keeps that re-entry
            // from writing or marking changes before the final value is read.
            bCancelChange = true;
            DatePeriodsRules.SetDateLevelFormat(radCalender, Column.ColumnName, rad3program.program.ID);
            bCancelChange = false;

            if (radCalender.NullableValue.HasValue)
            {
                currow[Column.ColumnName] = radCalender.Value;
            }
            else
                currow[Column.ColumnName] = DBNull.Value;
            rad3program.MdiChild.HasChanges = true;
        }

        void radCheckBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (bCancelChange || currow == null) return;
            // Only On writes true; Off and Indeterminate both write false.
            if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                currow[Column.ColumnName] = true;
            }
            else
                currow[Column.ColumnName] = false;

            rad3program.MdiChild.HasChanges = true;
        }


        void radTextBox_TextChanged(object sender, EventArgs e)
        {
            if (bCancelChange || currow == null) return;

            // Whitespace-only text becomes DBNull when the column allows nulls; otherwise the text
            // is stored as typed.
            if (String.IsNullOrWhiteSpace(radTextBox.Text) && currow.Table.Columns[Column.ColumnName].AllowDBNull)
            {
                currow[Column.ColumnName] = DBNull.Value;
            }
            else
                currow[Column.ColumnName] = radTextBox.Text;
            rad3program.MdiChild.HasChanges = true;
        }


        /// <summary>
        /// Only warns when the Login is not a valid e-mail address; the value stays in the row.
        /// </summary>
        void radTextBox_LostFocus(object sender, EventArgs e)
        {
            if (Column.ColumnName == "Login")
            {
                if (!Helper.IsValidEmail(new string[] {radTextBox.Text }))
                {
                    MessageBox.Show("Login not valid e-mail address, user will not be able to receive task-emails!", "Logincheck", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// A cleared selection stores DBNull. A real selection stores the value and passes the
        /// display text to the SetColumn callback. The parent view is then asked to refilter
        /// dependent lookups against the updated row.
        /// </summary>
        private void RadDropDownListSelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            if (bCancelChange || currow == null) return;
            if (Column.ColumnName == "UpgradeSubBodyID" && radDropDownList.SelectedValue == null)
            {
                currow[Column.ColumnName] = DBNull.Value;
            }
            if (radDropDownList.SelectedValue == null)
            {
                currow[Column.ColumnName] = DBNull.Value;
            }
            else
            {
                currow[Column.ColumnName] = radDropDownList.SelectedValue;

                valueChangedEvent(Column.Table.TableName, Column.ColumnName, radDropDownList.SelectedText);
            }

            rad3program.MdiChild.HasChanges = true;
            detailView.UpdateDataValueFilters(currow);
        }

        void rdCombo_SelectedValueChanged(object sender, EventArgs args)
        {
            if (bCancelChange || currow == null) return;

            // The selected item is a Company, and its Id is what the column holds.
            currow[Column.ColumnName] = ((Company)rdCombo.SelectedItem).Id;
            
            rad3program.MdiChild.HasChanges = true;
            
            detailView.UpdateDataValueFilters(currow);
        }

        /// <summary>
        /// Requires a current row; true only for an enabled, non-nullable item whose row value is
        /// DBNull.
        /// </summary>
        public bool HasNullableError
        {
            get
            {
                return IsEnabled && !IsNullable && currow.IsNull(Column.ColumnName);
            }
        }
        /// <summary>
        /// True while code rather than the user changes an editor; every write-back handler returns
        /// early while it is set.
        /// </summary>
        bool bCancelChange = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Copies editor values into the row without setting HasChanges, and skips disabled
        /// editors. Read-only editors stay Enabled, so they pass that check. Blank text, an empty
        /// selection or an empty date never overwrite the row, while check box, time and color
        /// values are always written. An empty masked value becomes DBNull only when IsNullable is
        /// true.
        /// </summary>
        internal void UpdateData()
        {
            if (GetEditorControl() != null && !GetEditorControl().Enabled)
                return;

            if (rdCombo != null && rdCombo.SelectedItem != null)
            {
                currow[Column.ColumnName] = ((Company)rdCombo.SelectedItem).Id;
            }
            if (radMask != null && radMask.Value != null)
            {

                if (IsNullable && "".Equals(radMask.Value.ToString()))
                {
                    currow[Column.ColumnName] = DBNull.Value;
                }
                else
                {
                    currow[Column.ColumnName] = radMask.Value;
                }
            }
            if (radTextBox != null && !String.IsNullOrWhiteSpace(radTextBox.Text))
            {
                currow[Column.ColumnName] = radTextBox.Text;
            }
            if (devHtmlEditor != null && !String.IsNullOrWhiteSpace(devHtmlEditor.Text))
            {
                currow[Column.ColumnName] = devHtmlEditor.HtmlValue;
            }
            if (radDropDownList != null && radDropDownList.SelectedValue != null)
            {
                currow[Column.ColumnName] = radDropDownList.SelectedValue;
            }
            if (radCheckBox != null)
            {
                if (radCheckBox.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
                {
                    currow[Column.ColumnName] = true;
                }
                else
                    currow[Column.ColumnName] = false;
            }
            if (radTimePicker != null)
            {
                currow[Column.ColumnName] = radTimePicker.Value.HasValue == false ? new TimeSpan() : new TimeSpan(radTimePicker.Value.Value.Hour, radTimePicker.Value.Value.Minute, 0);
            }
            if (radColorBox != null)
            {
                currow[Column.ColumnName] = radColorBox.Value.ToArgb();
            }
            if (radCalender != null && radCalender.NullableValue.HasValue)
            {
                currow[Column.ColumnName] = radCalender.Value;
            }
        }


        /// <summary>
        /// Returns the first child other than the label, or null when PopulateItems created no
        /// editor.
        /// </summary>
        internal Control GetEditorControl()
        {
            foreach (Control ctl in Controls)
                if (ctl != RadLabel1)
                    return ctl;

            return null;
        }

        /// <summary>
        /// Lookup rows for Combo; used to build the company list or drop-down list and to find the
        /// button's display text.
        /// </summary>
        public DataTable Datasource = null;
        /// <summary>
        /// Row being edited; null before the first SetRow and after DisposeMe, and every change
        /// handler ignores events while it is null.
        /// </summary>
        DataRow currow = null;

        /// <summary>
        /// Applies the row filter that Combo builds from the given row to the drop-down's DataView,
        /// only when it differs ignoring case. An empty filter leaves the current one in place. The
        /// previous bCancelChange value is restored rather than false, so a call made during
        /// another suppressed change stays suppressed.
        /// </summary>
        internal void UpdateDataViewFilter(DataRow row)
        {
            bool oldcancelchanged = bCancelChange;
            try
            {
                this.bCancelChange = true;
                if (Combo != null && row != null)
                {
                    string rowfilter = Combo.GetDataViewRowFilter(row);
                    if (!String.IsNullOrWhiteSpace(rowfilter))
                    {
                        if (radDropDownList != null)
                        {
                            DataView dit = radDropDownList.DataSource as DataView;
                            if (string.Compare(dit.RowFilter, rowfilter, true) != 0)
                            {
                                radDropDownList.Focus();
                                dit.RowFilter = rowfilter;
                            }
                        }
                    }
                }
            }
            finally
            {
                bCancelChange = oldcancelchanged;
            }
        }

        /// <summary>
        /// Acts only when the combo's ID matches this item's Combo. The new DataView replaces the
        /// old one and any RowFilter on it. SetRow then reselects the current row's value in the
        /// new list.
        /// </summary>
        internal void UpdateComboSource(MyjalvoTraCombo combo, DataTable dataTable)
        {
            if (radDropDownList != null && this.Combo != null && this.Combo.ID == combo.ID)
            {
                try
                {
                    bCancelChange = true;
                    radDropDownList.DataSource = new DataView(dataTable);
                    SetRow(currow);
                }
                finally
                {
                    bCancelChange = false;
                }
            }
        }

        

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Helper gets the first chance at the key; when it handles the key, the base handling
            // is skipped.
            if (Helper.ProcessCmdKey(ref msg, ModifierKeys, this.ActiveControl))
                return true;

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Disposes the designer's component container, then the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// 
        internal Telerik.WinControls.UI.RadLabel RadLabel1;

        /// <summary>
        /// The label's "Company" text and 136-pixel width are placeholders that PopulateItems
        /// replaces with the column name and the computed width.
        /// </summary>
        private void InitializeComponent()
        {
            this.RadLabel1 = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.RadLabel1)).BeginInit();
            this.SuspendLayout();
            // 
            // RadLabel1
            // 
            this.RadLabel1.AutoSize = false;
            this.RadLabel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RadLabel1.Location = new System.Drawing.Point(3, 1);
            this.RadLabel1.Name = "RadLabel1";
            this.RadLabel1.Size = new System.Drawing.Size(136, 21);
            this.RadLabel1.TabIndex = 9;
            this.RadLabel1.Text = "Company";
            this.RadLabel1.TextWrap = false;
            // 
            // RadDetailViewItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RadLabel1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "RadDetailViewItem";
            this.Size = new System.Drawing.Size(330, 32);
            this.Load += new System.EventHandler(this.RadDetailViewItem_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RadLabel1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
