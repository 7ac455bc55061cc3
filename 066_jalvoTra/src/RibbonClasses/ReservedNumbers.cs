/*
 * Adds reserved phone numbers for the current company from three sources: a semicolon-separated
 * CSV file, tab-separated clipboard text or the number series dialog. Each source gives rows of
 * string fields, which InsertCsvToReservedNumbers checks, appends to the company's ReservedNumbers
 * table, saves and then refreshes the window. A refresh sets isNew and selecting a row clears it.
 * The three ribbon commands are re-enabled on each of these events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telerik.WinControls;
using System.Windows;
using System.Windows.Forms;
using Translations;

namespace jalvoTra.RibbonClasses
{
    class ReservedNumbers : RibbonClass
    {
        /// <summary>
        /// The command text is trimmed before matching. Any other command throws
        /// NotImplementedException.
        /// </summary>
        public override void OnCommand(WebOrderModel.MyjalvoTraRibbon command)
        {
            switch (command.Command.Trim())
            {
                case "ImportFromCSV": ImportCsvFromSelectedFile(); break;
                case "ImportFromClipboard": ImportCsvFromClipboard(); break;
                case "ReserveNumberSeries": ReserveNumberSeries(); break;
                default: throw new NotImplementedException("The Command: " + command.Command + " is not yet implemented!");
            }
        }

        public override void OnSelectedRowChanged()
        {
            UpdateRibbonButoonsVisibility();
            isNew = false;
        }

        /// <summary>
        /// The base hook runs first, then isNew is set. A later row selection resets isNew to
        /// false.
        /// </summary>
        public override void OnRefreshData()
        {
            base.OnRefreshData();
            isNew = true;
            UpdateRibbonButoonsVisibility();
        }

        private void UpdateRibbonButoonsVisibility()
        {
            SetCommandVisibility("ImportFromCSV", true);
            SetCommandVisibility("ImportFromClipboard", true);
            SetCommandVisibility("ReserveNumberSeries", true);
        }

        private void ImportCsvFromSelectedFile()
        {
            string connectionFile = Helper.OpenFileDialog(Translation.GetTranslation("Select a CSV file."),
                "CSV-file (*.csv) | *.csv", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            // A cancelled or empty file choice ends the import with no change and no refresh.
            if (string.IsNullOrWhiteSpace(connectionFile)) return;

            List<string[]> list = Helper.ImportCsvFromFile(connectionFile, ";", false);
            if (list != null)
                InsertCsvToReservedNumbers(list);
        }

        private void ImportCsvFromClipboard()
        {
            // Clipboard text is split on tabs rather than semicolons. Its first line is skipped as
            // a header, just like a file's first line.
            List<string[]> list = Helper.ImportCsv(System.Windows.Clipboard.GetText(System.Windows.TextDataFormat.Text), "\t", false);
            if (list != null)
                InsertCsvToReservedNumbers(list);
        }

        private void ReserveNumberSeries()
        {
            var frm = new frmReserveNumberSeries();
            frm.Owner = RadProgram.MdiChild;
            DialogResult dr = frm.ShowDialog();
            if (dr != DialogResult.OK) return;
            List<string[]> numbers = frm.ReservedNumbers;
            if (numbers.Count > 0)
            {
                // An empty first row is inserted because the insert loop skips index 0 as a
                // header; without it, the first number from the dialog would be lost.
                numbers.Insert(0, new string[] { "" });
                InsertCsvToReservedNumbers(numbers);
            }
        }
        /// <summary>
        /// Each line holds a number, an optional price and an optional reservation end. A line with
        /// no fields shows a message and stops the loop. Rows added before that line are still
        /// saved.
        /// </summary>
        private void InsertCsvToReservedNumbers(List<string[]> content)
        {
            var ds = MDIMain.GetDataset("ReservedNumbers,Company=@companyid", "@companyid", Helper.company.Id);
            var dtReservedNumbers = ds.Tables["ReservedNumbers"];
            // start from index 1 because first line contains header information
            for (int i = 1; i < content.Count; i++)
            {
                string[] line = content[i];

                if (line.Count() < 1)
                {
                    RadMessageBox.Show(string.Format(Translation.GetTranslation("No numbers in line: {0}!"), i),
                        Translation.GetTranslation("Reserved Numbers"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    break;
                }

                // Numbers are checked as Danish numbers (region DK) and compared as exact text.
                // Rows added in this loop are already in the table, so a number repeated later in
                // the same import is skipped. Invalid or existing numbers are skipped without a
                // message.
                bool phoneIsValid = Helper.IsValidPhonenumber(line[0], "DK");
                bool phoneExists = dtReservedNumbers.AsEnumerable().Any(row => line[0] == row.Field<string>("Number"));

                if (!phoneExists & phoneIsValid)
                {
                    DataRow dr = dtReservedNumbers.NewRow();
                    dr["Company"] = Helper.company.Id;
                    dr["Number"] = line[0];

                    double price = 0;
                    // A missing, unparsable, zero or negative price is stored as null. Parsing
                    // uses the current culture.
                    double.TryParse(line.Length > 1 ? line[1] : null, out price);
                    if (price <= 0)
                        dr["Price"] = DBNull.Value;
                    else
                        dr["Price"] = price;

                    DateTime date = DateTime.MinValue;
                    // A missing or unparsable date leaves MinValue and is stored as null.
                    // Otherwise only the date part is kept.
                    DateTime.TryParse(line.Length > 2 ? line[2] : null, out date);
                    if (date == DateTime.MinValue)
                        dr["ReservationEnd"] = DBNull.Value;
                    else
                        dr["ReservationEnd"] = date.Date;

                    // Every imported number gets operator id 1.
                    dr["MobileNetworkOperatorId"] = 1;

                    // add row to table
                    if (dr.RowState == DataRowState.Detached)
                        dtReservedNumbers.Rows.Add(dr);
                }
            } //end for

            // Saves only when rows were added, but the window is refreshed in either case.
            if (ds.HasChanges()) MDIMain.SaveDataTable(dtReservedNumbers);
            OnRefresh(ipoRefreshReason.ByProgram);
        }
    } // end class
} //end namespace
