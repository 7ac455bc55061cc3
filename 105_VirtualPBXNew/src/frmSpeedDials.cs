/*
 * Edits a company's speed-dial list in a grid bound to a private copy of the "Speeddials" table,
 * so changes reach the shared DataSet only when the user confirms saving on close. Rows arrive by
 * typing in the grid, where ColumnControl checks them, by dropping files that ExcelService turns
 * into tables, or through clsOutlook.Loadcontacts. On closing, rows without an extension get free
 * numbers from 4000 upward, extensions and numbers are validated, SameRowControl looks for
 * clashing extensions, and ChangeDataTable swaps the copy into the DataSet. The export button
 * writes the current rows as an XML address book file on the desktop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DocumentHelper.DevEx;
using jalvoTra;
using System.IO;

namespace VirtualPBXNew
{
    [DesignerGenerated]
    public partial class frmSpeedDials : RadForm
    {
        public frmSpeedDials(DataSet ds, int Company)
        {
            // Dette opkald er påkrævet af designeren.
            InitializeComponent();

            // Tilføj evt. initialisering efter kaldet til InitializeComponent().
            this.dsIPManager = ds;

            // ds must hold a table named "Speeddials"; Copy takes schema and data, so the original
            // stays in the DataSet untouched until a confirmed save replaces it.
            this.dt = this.dsIPManager.Tables["Speeddials"].Copy();

            this.ActiveCompany = Company;

            // Adding a row is refused when ColumnControl reports a problem with its Extension or,
            // only if that passes, its Number, so at most one error box appears per attempt.
            this.dgv1.UserAddingRow += this.dgv1_UserAddingRow;
        }

        private DataSet dsIPManager;
        private DataTable dt;
        private int ActiveCompany;

        private void frmSpeedDials_Shown(object sender, EventArgs e)
        {
            // The whole form is passed on once it is visible, after Load has already bound and
            // rearranged the grid.
            ReadOnlyAccessControl.FormControlsEnabledState(this);
        }

        private void dgv1_UserAddingRow(object sender, GridViewRowCancelEventArgs e)
        {
            // ColumnControl returns its bool boxed as an object, hence the conversion.
            if (Conversions.ToBoolean(ColumnControl("Extension", e.Rows[0])))
            {
                e.Cancel = true;
            }
            else if (Conversions.ToBoolean(ColumnControl("Number", e.Rows[0])))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns true after showing a message when the cell fails a check, false otherwise. Only
        /// Number is tested for being empty or non-numeric; any column is tested for duplicates
        /// against the grid's rows, compared as strings. A null Extension passes every check.
        /// </summary>
        private object ColumnControl(string ColumnName, GridViewRowInfo row)
        {
            bool JustOneTime = false;

            object cellValue = row.Cells[ColumnName].Value;

            if (ColumnName == "Number" && cellValue == null)
            {
                RadMessageBox.Show("This " + ColumnName.ToLower() + " cannot be empty!", "SpeedDials ERROR", MessageBoxButtons.OK, RadMessageIcon.Error);
                JustOneTime = true;
            }
            else if (ColumnName == "Number" && cellValue != null && !Information.IsNumeric(cellValue.ToString().Replace("*", "")))
            {
                MessageBox.Show(ColumnName + " must be numeric", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                JustOneTime = true;
            }
            else if (cellValue != null && dgv1.Rows.Any(p => Operators.ConditionalCompareObjectNotEqual(p.Cells[ColumnName].Value, null, false) && (p.Cells[ColumnName].Value.ToString() ?? "") == (cellValue.ToString() ?? "")))
            {
                RadMessageBox.Show("This " + ColumnName.ToLower() + " already exist!", "SpeedDials ERROR", MessageBoxButtons.OK, RadMessageIcon.Error);
                JustOneTime = true;
            }

            return JustOneTime;
        }

        /// <summary>
        /// Yes validates and may save, No closes without saving, Cancel keeps the form open. A
        /// failed check sets e.Cancel and returns, leaving the form open with the offending cell
        /// highlighted. If the final approval is declined, the form closes without ChangeDataTable
        /// being called.
        /// </summary>
        private void frmSpeedDials_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult result = RadMessageBox.Show("Save", "Save", MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);

            if (result == DialogResult.Yes)
            {
                // Candidate for automatically assigned extensions; it carries across rows, so each
                // later row starts searching after the last value given.
                int i = 4000;

                // Commits any cell still being edited so the DataTable holds what the user sees
                // before it is validated.
                this.dgv1.EndEdit();

                // Set once the user accepts an extension below 4000, so those warnings are shown
                // at most once per save attempt.
                bool Thrown = false;

                foreach (DataRow row in this.dt.Rows)
                {
                    // Deleted rows cannot be read by column and are skipped.
                    if (row.RowState != DataRowState.Deleted)
                    {
                        // A row without an extension only has its number checked, then receives
                        // the first value from i upward that no row in dt uses.
                        if (row["Extension"].Equals(DBNull.Value))
                        {
                            if (!Information.IsNumeric(row["Number"].ToString().Replace("*", "")))
                            {
                                MessageBox.Show("Number must be numeric", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                ControlRow(row, "Number", ContentAlignment.MiddleLeft);
                                e.Cancel = true;
                                return;
                            }

                            bool TryNext = true;

                            while (TryNext)
                            {
                                // The filter compares Extension with the candidate as a string
                                // literal. Example: with 4000 taken and 4001 free, the first pass
                                // finds a match and moves on to 4001, the second assigns 4001 and
                                // leaves i at 4003 for the next row.
                                DataRow[] rows = this.dt.Select("Extension = '" + i.ToString() + "'");

                                if (rows.Count() == 0)
                                {
                                    row["Extension"] = i;
                                    i = i + 1;
                                    TryNext = false;
                                }

                                ++i;
                            }
                        }
                        else
                        {
                            if (!Thrown)
                            {
                                // A value under 4000 offers two ways out: OK on the first box
                                // stops closing, while Cancel leads to a second confirmation whose
                                // default is No. Only Yes there lets the save continue.
                                if (Conversions.ToBoolean(Operators.ConditionalCompareObjectLess(row["Extension"], 4000, false)))
                                {
                                    if (MessageBox.Show("Extension must be > 4000", "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                                    {
                                        ControlRow(row, "Extension", ContentAlignment.MiddleRight);
                                        e.Cancel = true;
                                        return;
                                    }
                                    if (MessageBox.Show("Are you sure you want to use numbers under 4000? - This can give problems!", "Are you sure", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                    {
                                        ControlRow(row, "Extension", ContentAlignment.MiddleRight);
                                        e.Cancel = true;
                                        return;
                                    }

                                    Thrown = true;
                                }
                            }

                            // Rows that already had an extension get the same star-stripped
                            // numeric check on Number.
                            if (!Information.IsNumeric(row["Number"].ToString().Replace("*", "")))
                            {
                                MessageBox.Show("Number must be numeric", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                ControlRow(row, "Number", ContentAlignment.MiddleLeft);
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                }

                // Duplicate extensions are looked for in the grid rows only after approval; a
                // clash keeps the form open and leaves the DataSet unchanged.
                if (RadMessageBox.Show("Do you approve?", "SpeedDials", MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
                {
                    if (!SameRowControl())
                    {
                        ChangeDataTable();
                    }
                    else
                    {
                        RadMessageBox.Show("This extensions already exist!", "SpeedDials ERROR", MessageBoxButtons.OK, RadMessageIcon.Error);
                        e.Cancel = true;
                    }
                }
            }
            else if (result == DialogResult.No)
            {
                // Closing without saving still reports OK to the caller; the DataSet keeps its
                // original table.
                this.DialogResult = DialogResult.OK;
            }
            else if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Finds the grid row showing this DataRow and adds a conditional format to the named
        /// column; nothing happens when no grid row matches.
        /// </summary>
        private void ControlRow(DataRow row, string columnName, ContentAlignment TextAlignment)
        {
            GridViewRowInfo rowFind = findRow(row, this.dgv1);

            if (rowFind != null)
            {
                SetCellBackColor(columnName, rowFind, ContentAlignment.MiddleLeft);
            }
        }

        /// <summary>
        /// Remove must come first because the copy keeps the table name "Speeddials" and a DataSet
        /// cannot hold two tables of the same name. dt must not belong to another DataSet at this
        /// point, since adding such a table throws.
        /// </summary>
        private void ChangeDataTable()
        {
            this.dsIPManager.Tables.Remove("Speeddials");

            this.dsIPManager.Tables.Add(this.dt);
        }

        /// <summary>
        /// Groups grid rows by Extension and returns true when any value occurs more than once,
        /// highlighting every row in such a group. The Extension formats are cleared before each
        /// such group is coloured, so the highlights left afterwards are those of the last
        /// duplicated group.
        /// </summary>
        private bool SameRowControl()
        {
            bool JustOneTime = false;

            IEnumerable<GridViewRowInfo> Rows2;

            foreach (string age in this.dgv1.Rows.GroupBy(p => p.Cells["Extension"].Value).Select(p => p.Key.ToString()))
            {
                // Extension values are compared as strings, and a DBNull extension counts as a
                // match for every group; the non-short-circuit | evaluates both sides.
                Rows2 = this.dgv1.Rows.Where(p => (p.Cells["Extension"].Value.ToString() ?? "") == (age ?? "") | p.Cells["Extension"].Value.Equals(DBNull.Value));

                if (Rows2.Count() > 1)
                {
                    this.dgv1.Columns["Extension"].ConditionalFormattingObjectList.Clear();

                    foreach (GridViewRowInfo row2 in Rows2)
                        SetCellBackColor("Extension", row2, ContentAlignment.MiddleRight);

                    JustOneTime = true;
                }
            }

            return JustOneTime;
        }

        /// <summary>
        /// Returns the first grid row whose visible columns equal the DataRow's values, or null.
        /// DBNull matches only DBNull, and a mismatch between two non-null values rejects the row
        /// at once. Columns hidden in Load, such as ID, take no part, so a row showing the same
        /// name and number matches even if its ID differs.
        /// </summary>
        private GridViewRowInfo findRow(DataRow row, RadGridView grid)
        {
            GridViewRowInfo newRow = null;

            foreach (GridViewRowInfo searchrow in grid.Rows)
            {
                bool found = false;

                foreach (GridViewColumn column in grid.Columns)
                {
                    if (column.IsVisible)
                    {
                        if (searchrow.Cells[column.Name].Value.Equals(DBNull.Value))
                        {
                            found = row[column.Name].Equals(DBNull.Value);
                        }
                        else if (row[column.Name].Equals(DBNull.Value))
                        {
                            found = searchrow.Cells[column.Name].Value.Equals(DBNull.Value);
                        }
                        else if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(searchrow.Cells[column.Name].Value, row[column.Name], false)))
                        {
                            found = true;
                        }
                        else
                        {
                            found = false;
                            break;
                        }
                    }
                }

                if (found)
                {
                    newRow = searchrow;
                    break;
                }
            }

            return newRow;
        }

        /// <summary>
        /// Adds a rule that paints every cell of the column equal to this row's current value in
        /// sky blue with red text, so highlighting Number "123" also marks any other row holding
        /// 123. Rules pile up until the column's list is cleared.
        /// </summary>
        private void SetCellBackColor(string columnName, GridViewRowInfo row, ContentAlignment TextAlignment)
        {
            ConditionalFormattingObject obj2 = new ConditionalFormattingObject("MyCondition", ConditionTypes.Equal, Conversions.ToString(row.Cells[columnName].Value), "", false);

            obj2.CellBackColor = Color.SkyBlue;
            obj2.CellForeColor = Color.Red;
            obj2.TextAlignment = TextAlignment;

            this.dgv1.Columns[columnName].ConditionalFormattingObjectList.Add(obj2);
        }

        private void frmSpeedDials_Load(object sender, EventArgs e)
        {
            // Binding in Load lets the grid generate its columns from dt before the lines below
            // hide and move them.
            this.dgv1.DataSource = this.dt.DefaultView;

            // Defaults set on dt reach rows added from the grid, from dropped files and from the
            // contacts import, giving them the active company and type "Number".
            this.dt.Columns["Company"].DefaultValue = this.ActiveCompany;
            this.dt.Columns["Numbertype"].DefaultValue = "Number";

            int orgIndex = this.dgv1.Columns.IndexOf("Numbertype");

            // Numbertype is removed from the grid only; the column and its default stay in dt.
            this.dgv1.Columns.Remove("Numbertype");

            this.dgv1.Columns["ID"].IsVisible = false;
            this.dgv1.Columns["Company"].IsVisible = false;
            this.dgv1.Columns["LastEdit"].IsVisible = false;
            this.dgv1.Columns["LastEditUser"].IsVisible = false;

            // The index counts hidden columns too, so Extension lands at position 4 among all grid
            // columns.
            this.dgv1.Columns.Move(this.dgv1.Columns.IndexOf("Extension"), 4);

            this.dgv1.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        }

        private void dgv1_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, shown to the user as a copy.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Each existing dropped file asks for confirmation and is read into a table whose rows are
        /// appended to dt. A read failure is shown and stops processing of the remaining files; an
        /// error while copying rows ends that file only, keeping rows already added.
        /// </summary>
        private void dgv1_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] filePaths = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string fileLoc in filePaths)
                {
                    if (File.Exists(fileLoc))
                    {
                        if (MessageBox.Show("Do you wish to import Contacts?", "Import contacts", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            dgv1.Focus();

                            DataTable Table = null;

                            try
                            {
                                Table = ExcelService.GetDataTableFromFile(fileLoc);
                            }
                            catch (System.Exception ex)
                            {
                                Helper.ShowException(ex);
                            }

                            if (Table == null)
                            {
                                break;
                            }

                            try
                            {
                                foreach (DataRow SourceRow in Table.Rows)
                                {
                                    DataRow Row = this.dt.NewRow();

                                    // Name is read unconditionally, so a source table without a
                                    // Name column throws and ends this file's import.
                                    Row["Name"] = Helper.GetMaxString(Conversions.ToString(SourceRow["Name"]), 50);

                                    if (Table.Columns.Contains("Number"))
                                    {
                                        // Spaces are stripped, so "12 34 56" becomes "123456" and
                                        // can pass the numeric checks made on closing. Without a
                                        // Number column, a message appears for every row and the
                                        // row is still added.
                                        Row["Number"] = SourceRow["Number"].ToString().Replace(" ", "").Trim();
                                    }
                                    else
                                    {
                                        MessageBox.Show("No Number");
                                    }
                                    if (Table.Columns.Contains("CompanyName"))
                                    {
                                        Row["CompanyName"] = SourceRow["CompanyName"];
                                    }
                                    if (Table.Columns.Contains("Address"))
                                    {
                                        Row["Address"] = SourceRow["Address"];
                                    }
                                    if (Table.Columns.Contains("Extension"))
                                    {
                                        Row["Extension"] = SourceRow["Extension"].ToString().Replace(" ", "").Trim();
                                    }
                                    if (Table.Columns.Contains("Email"))
                                    {
                                        Row["Email"] = SourceRow["Email"];
                                    }

                                    this.dt.Rows.Add(Row);

                                    // Lets the form repaint and respond while many rows are
                                    // appended.
                                    Application.DoEvents();
                                }
                            }
                            catch (System.Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                    }
                }
            }
        }

        private void btnImportOutlook_Click(object sender, EventArgs e)
        {
            clsOutlook clsOutlook1 = new clsOutlook();

            // Outlook contacts are loaded into the copy that the grid edits, lent to a DataSet for
            // the while.
            var contacts = new DataSet();
            // Removing dt afterwards matters: a table can belong to one DataSet at a time, and
            // ChangeDataTable later adds dt to dsIPManager.
            contacts.Tables.Add(this.dt);
            clsOutlook1.Loadcontacts(contacts);
            contacts.Tables.Remove(this.dt);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            string sValue;

            string XMLText = "<?xml version=\"1.0\"?>" + "<AddressBook>" + "<version>1</version>";

            // Deleted rows are skipped here, and values are escaped before going into the XML.
            foreach (DataRow row in this.dt.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                XMLText += "<Contact>";

                sValue = Conversions.ToString(row["Name"]);
                // Name is split at its last space: "Ann Marie Berg" gives first name "Ann Marie"
                // and last name "Berg". A name without a space becomes both first and last name.
                int pos = sValue.LastIndexOf(" ");
                sValue = sValue.Substring(0, (int)Interaction.IIf(pos > 0, pos, sValue.Length));
                XMLText += "<FirstName>" + System.Security.SecurityElement.Escape(sValue) + "</FirstName>";

                sValue = Conversions.ToString(row["Name"]);
                sValue = sValue.Substring(sValue.LastIndexOf(" ") + 1);
                XMLText += "<LastName>" + System.Security.SecurityElement.Escape(sValue) + "</LastName>";

                // Each contact carries four Phone entries, with the speed-dial number in the
                // second and the others empty.
                XMLText += "<Phone><phonenumber/><accountindex>0</accountindex></Phone>";

                XMLText += "<Phone><phonenumber>" + System.Security.SecurityElement.Escape(row["Number"].ToString()) + "</phonenumber><accountindex>0</accountindex></Phone>";

                XMLText += "<Phone><phonenumber/><accountindex>0</accountindex></Phone>";
                XMLText += "<Phone><phonenumber/><accountindex>0</accountindex></Phone>";

                XMLText += "<Group>0</Group><PhotoUrl/><RingtoneUrl>./</RingtoneUrl><RingtoneIndex>0</RingtoneIndex></Contact>";
            }

            XMLText += "</AddressBook>";

            // Written as phonebook.xml on the desktop, replacing any earlier file since append is
            // false.
            My.MyProject.Computer.FileSystem.WriteAllText(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "/phonebook.xml", XMLText, false);
        }
    }
}
