/*
 * Imports semicolon-separated CSV lines of name, MSISDN and email into the MobileNumbersOther
 * table of the current company. ImportFromCsv picks a file and Helper parses it. InsertData then
 * checks each line, appends rows to the company's loaded table, saves it and refreshes the view.
 * Checking stops at the first bad line after a message, without saving.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using WebOrderModel;
using Translation = Translations.Translation;

namespace jalvoTra.RibbonClasses
{
    class MobileNumbersOther : RibbonClass
    {
        #region Public Methods

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            // The command is only trimmed, not lower-cased, so the match is case-sensitive; any
            // other command throws NotImplementedException.
            switch (command.Command.Trim())
            {
                case "ImportFromCSV":
                    ImportFromCsv();
                    break;
                default:
                    throw new System.NotImplementedException("The Command: " + command.Command + " is not yet implemented!");
            }
        }

        public override void OnSelectedRowChanged()
        {
            UpdateRibbonButtonsVisibility();
            isNew = false;
        }

        public override void OnRefreshData()
        {
            base.OnRefreshData();
            isNew = true;
            UpdateRibbonButtonsVisibility();
        }

        #endregion

        #region Local Methods

        private void UpdateRibbonButtonsVisibility()
        {
            // ImportFromCSV is made visible on every row change and refresh, whatever the row.
            SetCommandVisibility("ImportFromCSV", true);
        }

        private void ImportFromCsv()
        {
            var openfile = Helper.OpenFileDialog(Translation.GetTranslation("Select a CSV file."), "CSV-file (*.csv) | *.csv", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            // A cancelled dialog, which gives a blank path, or a null parse result ends the import
            // with nothing changed.
            if (!string.IsNullOrWhiteSpace(openfile))
            {
                List<string[]> content = Helper.ImportCsvFromFile(openfile, ";");
                if (content != null)
                {
                    InsertData(content);
                }
            }
        }

        private void InsertData(List<string[]> content)
        {
            var query = "MobileNumbersOther,Company=@companyid";

            // Loads the company's existing rows, so new rows go into that table and are saved
            // together with it.
            DataSet data = MDIMain.GetDataset(query, "@companyid", Helper.company.Id);
            DataTable mnotable = data.Tables["MobileNumbersOther"];

            for (int i = 0; i < content.Count; ++i)
            {
                string[] numbers = content[i];
                // Any line without exactly three fields, a header included, aborts before
                // SaveDataTable, so none of this file's rows are saved by this call.
                if (numbers.Length != 3)
                {
                    var message = string.Format("{0} {1}. {2} {3} {4} (Name, MSISDN, Email), ", Translation.GetTranslation("Wrong data in line"), i + 1, Translation.GetTranslation("Must contain"), 3, Translation.GetTranslation("fields").ToLower()) + Translation.GetTranslation("Data should be separated with semicolon");
                    RadMessageBox.Show(message, Translation.GetTranslation("Import"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }
                var firstName = numbers[0];
                var msisdn = numbers[1];
                var email = numbers[2];

                var validMsisdn = Helper.IsValidPhonenumber(msisdn, "DK");

                // Only the first line can be skipped as a header, and only when its second field
                // is not a valid DK number. For example "Name;MSISDN;Email" is skipped, but a
                // first line with a valid number is imported.
                var isHeaderRow = i == 0 && !validMsisdn;

                if (isHeaderRow) continue; // Header

                if (validMsisdn == false)
                {
                    var message = string.Format("{0} {1}. {2}.", Translation.GetTranslation("Wrong data in line"), i + 1, Translation.GetTranslation("MSISDN not valid"));
                    RadMessageBox.Show(message, "Import", MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }

                var newrow = mnotable.NewRow();
                newrow["Company"] = Helper.company.Id;
                newrow["Name"] = firstName;
                newrow["MSISDN"] = msisdn;
                newrow["EmailAddress"] = email;

                if (newrow.RowState == DataRowState.Detached) mnotable.Rows.Add(newrow);
            }

            // Saves only when at least one row was added; the refresh runs in either case.
            if (data.HasChanges()) MDIMain.SaveDataTable(mnotable);

            OnRefresh(ipoRefreshReason.ByProgram);

        }
        #endregion
    }
}
