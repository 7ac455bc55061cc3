/*
 * Maintains a grid of public mobile IP addresses: it adds a range of addresses for a company,
 * edits the company and comment of selected rows, and deletes rows that no mobile is using.
 * Commands arrive from three routes: ribbon commands through OnCommand, key presses on the ribbon
 * bar or the MDI child window (Ctrl+N adds, Delete removes, Return edits), and double-clicks on
 * grid cells. All three routes call the same three private methods. Each of those methods reads
 * the PublicMobileIpAddresses table and the Mobile/Mobile_Features tables through
 * MDIMain.GetDataTable, changes a DataTable, writes it back with MDIMain.SaveDataTable and
 * refreshes the child window. Once a program is attached, sorting on the "IP Address" column is
 * redirected to the integer "IPSort" cell.
 */
using jalvoTra;
using jalvoTra.RibbonClasses;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using SortDescriptor = Telerik.WinControls.Data.SortDescriptor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WebOrderModel;
using ListSortDirection = System.ComponentModel.ListSortDirection;

namespace jalvano.RibbonClasses
{
    public class PublicMobileIpAddresses : RibbonClass
    {
        /// <summary>
        /// Becomes true the first time the custom comparison throws. From then on, every sort
        /// request for this instance is handed back to the grid's own sorting, so a failing
        /// comparison is not retried on every row pair.
        /// </summary>
        private bool customSortingFailed = false;

        /// <summary>
        /// Handlers are wired here when a program is already attached, and again in the
        /// RadProgramChanged handler when one is attached later. Only the later path also switches
        /// on custom sorting.
        /// </summary>
        public PublicMobileIpAddresses()
        {
            if (RadProgram != null && RadProgram.MdiChild != null)
            {
                RadProgram.MdiChild.KeyDown += MdiChild_KeyDown;
                RadProgram.MdiChild.RadGrid.CellDoubleClick += RadGrid_CellDoubleClick;
            }
            RadProgramChanged += PublicMobileIpAddresses_RadProgramChanged;
            // The ribbon bar is shared by the whole main window, so its key handler must check
            // which program is current before acting.
            RadMain.Instance.RibbonBar.PreviewKeyDown += RibbonBar_PreviewKeyDown;
        }

        private void RadGrid_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            // Header and other non-data cells report a negative row index, so double-clicking them
            // does not open the editor.
            if (e.RowIndex < 0) return;
            EditRow();
        }

        private void PublicMobileIpAddresses_RadProgramChanged()
        {
            if (RadProgram != null && RadProgram.MdiChild != null)
            {
                RadProgram.MdiChild.KeyDown += MdiChild_KeyDown;
                RadProgram.MdiChild.RadGrid.CellDoubleClick += RadGrid_CellDoubleClick;
                RadProgram.MdiChild.RadGrid.EnableCustomSorting = true;
                RadProgram.MdiChild.RadGrid.CustomSorting += RadGrid_CustomSorting;
            }
        }

        /// <summary>
        /// Orders two rows by their integer IPSort cells when the first sort descriptor is "IP
        /// Address". For example, values 5 and 12 give 5 - 12 = -7 ascending (row1 first) and 7
        /// descending. For any other column, Handled is set to false and the grid sorts by itself.
        /// </summary>
        private void RadGrid_CustomSorting(object sender, GridViewCustomSortingEventArgs e)
        {
            if (customSortingFailed)
            {
                e.Handled = false;
                return;
            }

            try
            {
                // With no sort descriptor, index 0 throws. A missing or non-int IPSort cell also
                // throws at the casts below. Both land in the catch, which disables custom sorting
                // for good.
                if (RadProgram.MdiChild.RadGrid.SortDescriptors[0].PropertyName == "IP Address")
                {
                    int i1 = (int)e.Row1.Cells["IPSort"].Value;
                    int i2 = (int)e.Row2.Cells["IPSort"].Value;

                    if (RadProgram.MdiChild.RadGrid.SortDescriptors[0].Direction == ListSortDirection.Ascending)
                        e.SortResult = i1 - i2;
                    else
                        e.SortResult = i2 - i1;
                }
                else
                {
                    e.Handled = false;
                }
            }
            catch
            {
                customSortingFailed = true;
                e.Handled = false;
            }
        }

        /// <summary>
        /// Same key mapping as the child window's handler. It acts only when the current program's
        /// ribbon class has exactly this type, so shortcuts from other programs are not handled
        /// here.
        /// </summary>
        private void RibbonBar_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (RadMain.Instance.Currentprogram != null && RadMain.Instance.Currentprogram.GetRibbonClass != null && RadMain.Instance.Currentprogram.GetRibbonClass.GetType() == GetType())
            {
                if (e.KeyCode == Keys.N && e.Control)
                {
                    AddAddresseRange();
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    DeleteRow();
                }
                else if (e.KeyCode == Keys.Return)
                {
                    EditRow();
                }
            }
        }

        /// <summary>
        /// Keys pressed inside the child window map to add, delete and edit in the same way as the
        /// ribbon bar shortcuts.
        /// </summary>
        private void MdiChild_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.N && e.Control)
            {
                AddAddresseRange();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                DeleteRow();
            }
            else if (e.KeyCode == Keys.Return)
            {
                EditRow();
            }
        }

        /// <summary>
        /// The command name is trimmed before matching. Names other than the three listed are
        /// ignored.
        /// </summary>
        public override void OnCommand(MyjalvoTraRibbon command)
        {
            string command2 = command.Command.Trim();
            switch (command2)
            {
                case "AddAddresseRange":
                    AddAddresseRange();
                    break;
                case "DeleteSelected":
                    DeleteRow();
                    break;
                case "EditSelected":
                    EditRow();
                    break;
            }
        }

        public override void OnSelectedRowChanged()
        {
        }

        /// <summary>
        /// A fresh dialog is created for each add, owned by the child window so it opens over it.
        /// </summary>
        private void AddAddresseRange()
        {
            frmCreateIpAddressRange frm = new frmCreateIpAddressRange();
            frm.Owner = RadProgram.MdiChild;
            ShowAddresseRangeDialog(frm);
        }

        /// <summary>
        /// On OK, creates one row for each last-octet value in the chosen range, skipping values
        /// already stored and values held by mobiles of other companies. Retry and No re-enter this
        /// method with the same form, so the user's earlier input is shown again. Any other answer
        /// returns without saving.
        /// </summary>
        private void ShowAddresseRangeDialog(frmCreateIpAddressRange frm)
        {
            DialogResult result = frm.ShowDialog();

            if (result != DialogResult.OK)
                return;

            int companyId = frm.CompanyId;
            string ipPart123 = $"{frm.IpPart1}.{frm.IpPart2}.{frm.IpPart3}.";
            // The bounds are normalised, so entering 20 to 10 gives the same range as 10 to 20.
            int from = Math.Min(frm.IpPart4From, frm.IpPart4To);
            int to = Math.Max(frm.IpPart4From, frm.IpPart4To);
            string whereClauseForIPs = $"IP1 = {frm.IpPart1} AND IP2 = {frm.IpPart2} AND IP3 = {frm.IpPart3} AND IP4 >= {from} AND IP4 <= {to} ";
            string query = "SELECT * FROM [PublicMobileIpAddresses] WHERE " + whereClauseForIPs;
            DataTable ipsInRangeTable = MDIMain.GetDataTable(query);

            // Lists mobiles of other companies whose IPNumber starts with the first three octets.
            // Addresses held by mobiles of the chosen company are not counted as used and can
            // still be created.
            query = $"SELECT m.Id, mf.IPNumber FROM Mobile m (NOLOCK) LEFT JOIN Mobile_Features mf (NOLOCK) ON mf.MobileId = m.Id WHERE m.Company <> {companyId} AND mf.IPNumber LIKE '{ipPart123}%'";
            DataTable usedIPTable = MDIMain.GetDataTable(query);

            int lenIP123 = ipPart123.Length;
            List<int> usedIPs = new List<int>();
            List<int> existingIPs = new List<int>();

            foreach (DataRow row in ipsInRangeTable.Rows)
            {
                if (int.TryParse(row["IP4"].ToString(), out int ip4))
                {
                    existingIPs.Add(ip4);
                }
            }

            foreach (DataRow row in usedIPTable.Rows)
            {
                var ip = row["IPNumber"].ToString();
                // Suffixes that do not parse as an integer, or fall outside from..to, are ignored.
                if (int.TryParse(ip.Substring(lenIP123), out int ip4) && ip4 >= from && ip4 <= to)
                {
                    usedIPs.Add(ip4);
                }
            }

            // When none of the range is stored yet, addresses held by other companies' mobiles are
            // skipped without asking.
            if (existingIPs.Any())
            {
                int numIPsInRange = to - from + 1;
                // Range 10..20 holds 20 - 10 + 1 = 11 addresses. Eleven or more stored rows in
                // that range means there is nothing left to create.
                if (existingIPs.Count >= numIPsInRange)
                {
                    var text = Translations.Translation.GetTranslation("All IPs already in use.");

                    var caption = Translations.Translation.GetTranslation("All in use");
                    var dlgResult = RadMessageBox.Show(RadMain.Instance, text, caption, MessageBoxButtons.RetryCancel, RadMessageIcon.Info);
                    // Retry reopens the dialog. After that nested call finishes, or on Cancel,
                    // this call ends without creating anything.
                    if (dlgResult == DialogResult.Retry)
                    {
                        ShowAddresseRangeDialog(frm);
                    }
                    return;
                }
                var text2 = string.Format(Translations.Translation.GetTranslation("{0} of {1} IPs already in use. Would you like to create the rest?"), existingIPs.Count, numIPsInRange);
                var caption2 = Translations.Translation.GetTranslation("IPs in use");
                var dlgResult2 = RadMessageBox.Show(RadMain.Instance, text2, caption2, MessageBoxButtons.YesNoCancel, RadMessageIcon.Question);

                // No reopens the dialog to choose another range. Yes adds the stored values to the
                // skip list. Cancel ends without saving.
                if (dlgResult2 == DialogResult.No)
                {
                    ShowAddresseRangeDialog(frm);
                    return;
                }
                else if (dlgResult2 == DialogResult.Yes)
                {
                    usedIPs = usedIPs.Union(existingIPs).ToList();
                }
                else
                {
                    return;
                }
            }

            // The condition 1 = 2 matches no rows, so the query returns only the table's columns
            // to build new rows on.
            DataTable table = MDIMain.GetDataTable(@"SELECT * FROM [PublicMobileIpAddresses] WHERE 1 = 2");

            for (int i = from; i <= to; i++)
            {
                // Example: range 10..14 with used values {11, 13} creates rows for 10, 12 and 14.
                if (usedIPs.Contains(i)) continue;

                DataRow row = table.NewRow();
                row["IP1"] = frm.IpPart1;
                row["IP2"] = frm.IpPart2;
                row["IP3"] = frm.IpPart3;
                row["IP4"] = i;
                row["Company"] = companyId;
                row["Created"] = DateTime.Now;
                row["CreatedUser"] = Helper.Username;
                row["Comment"] = frm.Comment;
                table.Rows.Add(row);
            }

            // When every value was skipped, nothing is saved and the grid is not refreshed.
            if (table.Rows.Count > 0)
            {
                MDIMain.SaveDataTable(table);
                RadMain.Instance.Currentprogram.MdiChild.OnRefresh();
            }
        }

        /// <summary>
        /// Loads the selected rows by ID and shows the range dialog with its IP fields locked, so
        /// only the company and comment can change. When the company changes, rows whose address a
        /// mobile holds are dropped from the save. The remaining rows get the new company, the new
        /// comment if it changed, and the edit stamp.
        /// </summary>
        private void EditRow()
        {
            DataTable table = null;

            List<DataRow> selectedRows = Helper.GetSelectedRows(RadProgram.MdiChild.RadGrid);
            List<string> pubIds = new List<string>();
            // Maps each selected row's "IP Address" text to its numeric ID. It is used later to
            // match mobiles back to the rows they block.
            Dictionary<string, int> ips = new Dictionary<string, int>();

            string query = "";
            int companyId = 0;
            string comment = "";

            // Builds a comma-separated ID list for the IN clause, so IDs 4 and 9 give "4,9". Rows
            // with a blank ID are left out.
            foreach (DataRow row in selectedRows)
            {
                string pubId = row["ID"].ToString();
                if (string.IsNullOrWhiteSpace(pubId)) continue;

                if (pubIds.Any())
                {
                    query += ",";
                }
                query += pubId;
                pubIds.Add(pubId);

                if (int.TryParse(pubId, out int id))
                {
                    ips.Add(row["IP Address"].ToString(), id);
                }
            }

            query = @"SELECT * FROM PublicMobileIpAddresses WHERE ID IN (" + query + ")";
            table = MDIMain.GetDataTable(query);

            // When no stored rows match the selection, the edit ends before any dialog is shown.
            if (table == null || table.Rows.Count < 1) return;

            var frm = new frmCreateIpAddressRange();
            comment = table.Rows[0]["Comment"].ToString();

            // For several rows, the dialog starts with a company and a comment only if every row
            // shares them. A differing company falls back to 0, and a differing comment falls back
            // to null, later shown as empty.
            if (selectedRows.Count > 1)
            {
                if (int.TryParse(table.Rows[0]["Company"].ToString(), out int comId))
                {
                    companyId = comId;
                }
                foreach (DataRow row in table.Rows)
                {
                    // Stops early once both the company and the comment are known to differ.
                    if (companyId == 0 && comment == null) break;

                    if (companyId != 0 && int.TryParse(row["Company"].ToString(), out comId))
                    {
                        if (companyId != comId)
                        {
                            companyId = 0;
                        }
                    }
                    else companyId = 0;

                    if (comment != null && comment != row["comment"].ToString())
                    {
                        comment = null;
                    }
                }

                // A null comment marks a mixed selection. It is shown as empty, and the comparison
                // below then uses the empty string.
                comment = comment ?? "";

                frm.CaptionText = Translations.Translation.GetTranslation("Edit comments for the selected ones");
                // Several addresses cannot be shown as one, so the IP parts are zeroed.
                frm.IpPart1 = 0;
                frm.IpPart2 = 0;
                frm.IpPart3 = 0;
                frm.IpPart4From = 0;
                frm.CompanyId = companyId;
                frm.Comment = comment;
            }
            else
            {
                // A single row fills the dialog from its own columns. Values that do not parse
                // leave the form's defaults in place.
                DataRow row = table.Rows[0];

                frm.CaptionText = Translations.Translation.GetTranslation("Edit comment");
                if (int.TryParse(row["IP1"].ToString(), out int ip1))
                {
                    frm.IpPart1 = ip1;
                }
                if (int.TryParse(row["IP2"].ToString(), out int ip2))
                {
                    frm.IpPart2 = ip2;
                }
                if (int.TryParse(row["IP3"].ToString(), out int ip3))
                {
                    frm.IpPart3 = ip3;
                }
                if (int.TryParse(row["IP4"].ToString(), out int ip4))
                {
                    frm.IpPart4From = ip4;
                }
                if (int.TryParse(row["Company"].ToString(), out companyId))
                {
                    frm.CompanyId = companyId;
                }

                frm.Comment = comment;
            }

            frm.IpFieldsEnabled = false;

            if (frm.ShowDialog(RadMain.Instance) != DialogResult.OK)
            {
                return;
            }

            int newCompanyId = frm.CompanyId;
            // A company change counts only when a non-zero company is chosen and it differs from
            // the starting one. For example, start 0 and pick 7 gives true, while start 7 and pick
            // 7 gives false.
            bool mobilesWithTheIPsCheck = newCompanyId != 0 && companyId != newCompanyId;
            // ClearComment forces an empty comment and counts as a change even if the comment was
            // already empty.
            string newComment = frm.ClearComment ? "" : frm.Comment;
            bool commentChanged = frm.ClearComment || comment != newComment;

            // Before addresses move to another company, the rows they belong to are checked
            // against mobiles using those addresses.
            if (mobilesWithTheIPsCheck)
            {
                string ipsQuery = "";
                foreach (var ip in ips)
                {
                    if (!string.IsNullOrWhiteSpace(ipsQuery))
                    {
                        ipsQuery += ",";
                    }
                    ipsQuery += "'" + ip.Key.Replace("'", "''") + "'";
                }
                // Without any address text there is nothing to check, and every loaded row is
                // given the new company.
                if (string.IsNullOrWhiteSpace(ipsQuery))
                {
                    mobilesWithTheIPsCheck = false;
                }
                else
                {
                    ipsQuery = "SELECT m.*, mf.* FROM Mobile m (NOLOCK) LEFT JOIN Mobile_Features mf (NOLOCK) ON mf.MobileId = m.Id WHERE mf.IPNumber IN (" + ipsQuery + ")";
                    DataTable mobilesWithTheIPs = MDIMain.GetDataTable(ipsQuery);
                    if (mobilesWithTheIPs.Rows.Count > 0)
                    {
                        var uneditedRowIDs = new List<int>();
                        var notEditableRows = new List<int>();

                        foreach (DataRow mobileRow in mobilesWithTheIPs.Rows)
                        {
                            if (ips.TryGetValue(mobileRow["IPNumber"].ToString(), out int addrId))
                            {
                                uneditedRowIDs.Add(addrId);
                            }
                        }

                        foreach (DataRow ipRow in table.Rows)
                        {
                            // A row is dropped when its ID does not parse or a mobile holds its
                            // address, and its company does not parse or differs from the new one.
                            // Dropped rows also miss any comment change.
                            if ((!int.TryParse(ipRow["ID"].ToString(), out int id) || uneditedRowIDs.Contains(id))
                                && (!int.TryParse(ipRow["Company"].ToString(), out int com) || com != newCompanyId))
                            {
                                notEditableRows.Add(table.Rows.IndexOf(ipRow));
                            }
                        }

                        // Removing from the highest index down keeps the remaining indexes valid.
                        // Removing index 1 first would shift what was index 3 to index 2.
                        foreach (int rowNo in notEditableRows.OrderByDescending(i => i))
                        {
                            table.Rows.RemoveAt(rowNo);
                        }
                    }
                }
            }
            else if (!commentChanged)
            {
                // With no company change and an unchanged comment, nothing is saved.
                return;
            }

            // One timestamp is taken for all rows, so rows edited together share the same
            // LastEdit.
            DateTime now = DateTime.Now;
            foreach (DataRow row in table.Rows)
            {
                if (mobilesWithTheIPsCheck)
                {
                    row["Company"] = newCompanyId;
                }
                row["LastEdit"] = now;
                row["LastEditUser"] = Helper.Username;
                if (commentChanged)
                {
                    row["Comment"] = newComment;
                }
            }

            MDIMain.SaveDataTable(table);
            RadMain.Instance.Currentprogram.MdiChild.OnRefresh();
        }

        /// <summary>
        /// A multi-row selection goes to DeleteRows. Otherwise the selected row is deleted only if
        /// no mobile holds its address and the user confirms.
        /// </summary>
        private void DeleteRow()
        {
            var selectedRows = Helper.GetSelectedRows(RadProgram.MdiChild.RadGrid);
            if (selectedRows.Count > 1)
            {
                DeleteRows(selectedRows);
                return;
            }

            DataRow row = SelectedRow;
            if (row == null) return;

            var ip = row["IP Address"].ToString();
            if (string.IsNullOrWhiteSpace(ip)) return;

            // Any mobile holding the address blocks the delete. The message names the first
            // matching row's "Mobile" value.
            DataTable mobileTable = MDIMain.GetDataTable("SELECT m.*, mf.* FROM Mobile m (NOLOCK) LEFT JOIN Mobile_Features mf (NOLOCK) ON mf.MobileId = m.Id WHERE mf.IPNumber = '" + ip.Replace("'", "''") + "'");
            if (mobileTable.Rows.Count > 0)
            {
                string message = string.Format(Translations.Translation.GetTranslation("Cannot delete IP {0}. Its used by mobile {1}."), ip, mobileTable.Rows[0]["Mobile"].ToString());
                string caption = Translations.Translation.GetTranslation("IP in use");
                RadMessageBox.Show(RadMain.Instance, message, caption, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return;
            }

            string msg = string.Format(Translations.Translation.GetTranslation("Are you sure you want to delete IP {0}?"), ip);
            string cap = Translations.Translation.GetTranslation("Delete IP");
            DialogResult dlgResult = RadMessageBox.Show(RadMain.Instance, msg, cap, MessageBoxButtons.OKCancel, RadMessageIcon.Question);
            if (dlgResult == DialogResult.OK)
            {
                // The row is read again by ID and marked with Delete. The marked table is then
                // passed to SaveDataTable.
                DataTable table = MDIMain.GetDataTable("SELECT * FROM PublicMobileIpAddresses WHERE ID = '" + row["ID"].ToString().Replace("'", "''") + "'");
                if (table != null && table.Rows.Count > 0)
                {
                    table.Rows[0].Delete();
                    MDIMain.SaveDataTable(table);
                    RadMain.Instance.Currentprogram.MdiChild.OnRefresh();
                }
            }
        }

        /// <summary>
        /// Looks up mobiles holding any of the selected addresses. The delete is refused when the
        /// lookup returns at least as many mobile rows as there are selected addresses. Otherwise
        /// the user may delete only the addresses that are free.
        /// </summary>
        private void DeleteRows(List<DataRow> rows)
        {
            List<String> ips = new List<String>();
            string query = "";

            foreach (var row in rows)
            {
                var ip = row["IP Address"].ToString();
                if (string.IsNullOrWhiteSpace(ip)) continue;

                if (ips.Any())
                {
                    query += ",";
                }
                query += "'" + ip.Replace("'", "''") + "'";
                ips.Add(ip);
            }

            query = "SELECT m.Id, mf.IPNumber FROM Mobile m (NOLOCK) LEFT JOIN Mobile_Features mf (NOLOCK) ON mf.MobileId = m.Id WHERE mf.IPNumber IN (" + query + ")";
            DataTable mobilesWithTheIPs = MDIMain.GetDataTable(query);

            DialogResult dlgResult = DialogResult.Cancel;
            List<string> usedIPs = new List<string>();
            if (mobilesWithTheIPs.Rows.Count > 0)
            {
                string msg = "";
                string caption = Translations.Translation.GetTranslation("IP in use");
                // Mobile rows are compared by count, not matched per address, to decide that all
                // selected addresses are in use.
                if (mobilesWithTheIPs.Rows.Count >= ips.Count)
                {
                    msg = Translations.Translation.GetTranslation("The selected IP addresses can not be deleted, they are all used by mobiles.");
                    RadMessageBox.Show(RadMain.Instance, msg, caption, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }

                msg = Translations.Translation.GetTranslation("Some of the selected IP addresses can not be deleted, they are used by mobiles.");
                msg += "\r\n" + Translations.Translation.GetTranslation("Do you want to delete the others?");
                dlgResult = RadMessageBox.Show(RadMain.Instance, msg, caption, MessageBoxButtons.OKCancel, RadMessageIcon.Question);
                // OK collects the held addresses so they are skipped. Cancel leaves dlgResult at
                // Cancel, so nothing is deleted.
                if (dlgResult == DialogResult.OK)
                {
                    foreach (var row in mobilesWithTheIPs.Rows)
                    {
                        usedIPs.Add((row as DataRow)["IPNumber"].ToString());
                    }
                }
            }
            else
            {
                string msg = Translations.Translation.GetTranslation("Are you sure you want to delete the selected IP addresses?");
                string cap = Translations.Translation.GetTranslation("Delete IP addresses");
                dlgResult = RadMessageBox.Show(RadMain.Instance, msg, cap, MessageBoxButtons.OKCancel, RadMessageIcon.Question);
            }

            if (dlgResult == DialogResult.OK)
            {
                string delQuery = "";
                foreach (DataRow row in rows)
                {
                    var ip = row["IP Address"].ToString();
                    if (string.IsNullOrWhiteSpace(ip)) continue;

                    // Skipping is by exact match of the grid's address text against the mobiles'
                    // IPNumber values.
                    if (usedIPs.Contains(ip)) continue;

                    if (delQuery.Length > 0)
                    {
                        delQuery += ",";
                    }
                    delQuery += "'" + row["ID"].ToString().Replace("'", "''") + "'";
                }
                DataTable table = MDIMain.GetDataTable("SELECT * FROM PublicMobileIpAddresses WHERE ID IN (" + delQuery + ")");
                if (table != null && table.Rows.Count > 0)
                {
                    foreach (var row in table.Rows)
                    {
                        (row as DataRow).Delete();
                    }
                    MDIMain.SaveDataTable(table);
                    RadMain.Instance.Currentprogram.MdiChild.OnRefresh();
                }
            }
        }

        private string GetIpsInRangeText(IEnumerable<string> ips, int lineCount)
        {
            string text = "";
            int i = 0;

            foreach (var ip in ips.OrderBy(s => s.Length).ThenBy(s => s))
            {
                if (i > 0)
                {
                    text += ", ";
                }
                if (i++ % lineCount == 0)
                {
                    text += "\r\n";
                }

                text += ip;
            }

            return text;
        }
    }
}
