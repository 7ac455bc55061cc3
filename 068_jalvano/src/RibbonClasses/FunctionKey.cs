/*
 * Ribbon handler for the phone extension grid that edits and exports phone function keys. Each
 * action loads a fresh DataSet of the company's phone types, extensions, speed dials, mobiles,
 * switches, queues and phone configs. It then uses the PhoneTypes row matching the grid's Phone
 * Type to pick a producer and a key count. Double-clicking a row opens the Snom or Yealink editor
 * and saves its changes, while the export command prints keys for every selected row. The
 * double-click handler is attached on the first databind, so editing by double-click only works
 * once the grid has been bound.
 */
using jalvoTra;
using jalvoTra.RibbonClasses;
using System;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using VirtualPBXNew;
using WebOrderModel;

namespace jalvano.RibbonClasses
{
    public class FunctionKey : RibbonClass
    {
        /// <summary>
        /// Guards the one-time event subscription; without it every databind would add another
        /// handler, and the editor would open repeatedly.
        /// </summary>
        private bool IsSetDoubleClickEvent = false;
        /// <summary>
        /// Producer values are lower-cased before being compared with these.
        /// </summary>
        private const string PRODUCER_SNOM = "snom";
        private const string PRODUCER_YEALINK = "yealink";

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            if (command.Command == "ExportFunctionKeys")
            {
                ExportFunctionKeys();
            }
        }

        /// <summary>
        /// Walks all grid rows and acts only on selected ones with a non-blank Phone Type. The
        /// DataSet and the language are loaded once and shared by every row.
        /// </summary>
        private void ExportFunctionKeys()
        {
            DataSet ds = PrepareDS();
            var company = Helper.company.Id.ToString();
            var language = GetCurrentCompanyLanguage();
            var gridRowsSelected = RadProgram.MdiChild.RadGrid.Rows;

            foreach (GridViewRowInfo row in gridRowsSelected)
            {
                if (row.IsSelected)
                {
                    string phone_type = (row.Cells["Phone Type"].Value).ToString();

                    if (!string.IsNullOrWhiteSpace(phone_type))
                    {
                        var functionKeyCount = (GetPhoneFunctionKeyCount(phone_type, ds));
                        var extension = ((row.Cells["Local Number"].Value).ToString());

                        PrintClsFrmSnomSetupToFolder(ds, company, phone_type, extension, language, functionKeyCount);
                    }
                }
            }

        }

        /// <summary>
        /// A setup form is constructed only to obtain its FolderName, which is where the print
        /// class writes the keys.
        /// </summary>
        private void PrintClsFrmSnomSetupToFolder(DataSet ds, string company, string phoneType, string extension, string language, int functionKeyCount)
        {
            var frmsnom = new frmSNOMsetup(ds, company, extension, phoneType, language, functionKeyCount);
            var snomprint = new ClsSNOMPrintExtension(ds, company, extension, phoneType, language, functionKeyCount);
            snomprint.PrintExtensionKeys(functionKeyCount, frmsnom.FolderName);
        }

        public override void OnHandleBeforeDatabind(MyTableEditData data)
        {
            if (!IsSetDoubleClickEvent)
            {
                IsSetDoubleClickEvent = true;
                RadProgram.MdiChild.RadGrid.CellDoubleClick += RadGrid_CellDoubleClick;
            }
        }

        /// <summary>
        /// The wait form is hidden in finally, so it also closes when opening or saving the editor
        /// throws.
        /// </summary>
        private void RadGrid_CellDoubleClick(object sender, GridViewCellEventArgs e)
        {
            try
            {
                RadProgram.MdiChild.ShowWaitForm();
                if (!string.IsNullOrEmpty(SelectedRow["Phone Type"].ToString()))
                {
                    OpenFunctionKeyForm();
                }
                else
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Phone type not found!"), Translations.Translation.GetTranslation("ERROR").ToUpper(), MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }
            finally
            {
                RadProgram.MdiChild.HideWaitForm();
            }
        }

        private void OpenFunctionKeyForm()
        {
            DataSet ds = PrepareDS();
            var phone_extension = SelectedRow["Local Number"].ToString();
            var phone_type = SelectedRow["Phone Type"].ToString();
            var company = Helper.company.Id.ToString();
            var functionKeyCount = (GetPhoneFunctionKeyCount(phone_type, ds));
            var isSnom = IsPhoneSnom(phone_type, ds);
            var isYealink = IsYealinkPhone(phone_type, ds);
            var language = GetCurrentCompanyLanguage();

            // A phone of neither producer is handled with the Snom editor, but only if its type
            // row has a positive FuncKeyCount; sidecars are ignored for this check.
            if (!isSnom && !isYealink)
            {
                var functionKeyCountOnly = (GetPhoneFunctionKeyCountOnly(phone_type, ds));
                if (functionKeyCountOnly <= 0)
                {
                    RadMessageBox.Show(Translations.Translation.GetTranslation("Function key count not provided"), Translations.Translation.GetTranslation("Function keys"), MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                    return;
                }
                isSnom = true;
            }

            DialogResult result;
            if (isSnom)
            {
                var formsnom = new frmSNOMsetup(ds, company, phone_extension, phone_type, language, functionKeyCount);
                result = formsnom.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Only the changed rows of the DataSet are passed on to be saved, and only
                    // after the dialog returns OK.
                    var changes = ds.GetChanges();
                    MDIMain.saveData(changes);
                }
            }
            else if (isYealink)
            {
                var formyealink = new frmYealink(ds, company, phone_extension, phone_type, language, "");
                result = formyealink.ShowDialog();
                if (result == DialogResult.OK)
                {
                    var changes = ds.GetChanges();
                    MDIMain.saveData(changes);
                }
            }
        }

        private string GetCurrentCompanyLanguage()
        {
            // Reads the Language column of the company row for Helper.CurrentCompany.
            var language = MDIMain.ExecuteScalar("SELECT Language FROM Companies WHERE ID = @company", "@company", Helper.CurrentCompany).ToString();
            return language;
        }

        private bool IsPhoneSnom(string phoneType, DataSet ds)
        {
            var row = GetPhoneTypeRow(phoneType, ds);
            if (row != null && !row.IsNull("Producer"))
                return row["Producer"].ToString().ToLower() == PRODUCER_SNOM;
            return false;
        }

        private bool IsYealinkPhone(string phoneType, DataSet ds)
        {
            var row = GetPhoneTypeRow(phoneType, ds);
            if (row != null && !row.IsNull("Producer"))
                return row["Producer"].ToString().ToLower() == PRODUCER_YEALINK;
            return false;
        }

        private DataSet PrepareDS()
        {
            #region fill functionkey sys

            // The table names and queries are parallel arrays, so the n-th name labels the n-th
            // query's result and both must stay in the same order. PhoneTypes is read unfiltered
            // from the shared database; the rest are filtered to the current company through
            // @company.
            string[] tablename = { "PhoneTypes", "SIPExtensions", "SpeedDials", "MobileNumbers", "Switches", "Queues", "PhoneConfigs" };
            string[] selectcmds = { "SELECT *  FROM [PBXCommon].[dbo].[PhoneTypes]",
                                  "SELECT *   FROM [SIPExtensions] WHERE CLOSED IS NULL AND Company =@company",
                                  "SELECT Number,Name FROM [SpeedDials] WHERE  Company =@company",
                                  "SELECT m.Mobile,m.Extension,mi.InvoiceText,m.Name FROM [Mobile] m LEFT JOIN Mobile_Invoice mi ON mi.MobileId = m.Id WHERE Closed IS NULL AND Company =@company",
                                  "SELECT Extension,Name FROM Switches WHERE  Company =@company",
                                  "SELECT Extension,Name FROM Queues WHERE  Company =@company",
                                  "SELECT * FROM [PhoneConfigs] WHERE Company =@company"
            };
            var ds = MDIMain.GetDataset(tablename, selectcmds, "@company", Helper.company.Id);
            return ds;

            #endregion fill functionkey sys
        }

        /// <summary>
        /// Returns FuncKeyCount plus SideCarCount when the latter is present, e.g. 12 and 18 give
        /// 30. When the type is unknown or has no FuncKeyCount, the count falls back to 5.
        /// </summary>
        private int GetPhoneFunctionKeyCount(string phonetype, DataSet ds)
        {
            var row = GetPhoneTypeRow(phonetype, ds);
            if (row != null && !row.IsNull("FuncKeyCount"))
            {
                int functionkeys = (int)row["FuncKeyCount"];
                if (!row["SideCarCount"].Equals(DBNull.Value))
                    functionkeys += (int)row["SideCarCount"];
                return functionkeys;
            }
            return 5;
        }

        /// <summary>
        /// Unlike GetPhoneFunctionKeyCount, this ignores sidecars and returns 0 instead of a
        /// fallback, so callers can tell when a count is missing.
        /// </summary>
        private int GetPhoneFunctionKeyCountOnly(string phonetype, DataSet ds)
        {
            var row = GetPhoneTypeRow(phonetype, ds);
            if (row == null)
            {
                return 0;
            }
            return row.IsNull("FuncKeyCount") ? 0 : row.Field<int>("FuncKeyCount");
        }

        /// <summary>
        /// Matches the PhoneType column case-insensitively and returns the first matching row, or
        /// null when there is none. The table is looked up as phonetypes, which DataTableCollection
        /// resolves to PhoneTypes through its case-insensitive fallback.
        /// </summary>
        private DataRow GetPhoneTypeRow(string phonetype, DataSet ds)
        {
            DataRowCollection phonetypeRows = ds.Tables["phonetypes"].Rows;
            foreach (DataRow row in phonetypeRows)
            {
                if (row["PhoneType"].ToString().ToLower() == phonetype.ToLower().ToString())
                    return row;
            }
            return null;
        }

        /// <summary>
        /// OpenFunctionKeyForm is shown only for rows that have a phone type.
        /// </summary>
        public override void OnSelectedRowChanged()
        {
            SetCommandVisibility("OpenFunctionKeyForm", (!string.IsNullOrEmpty(SelectedRow["Phone Type"].ToString())));
        }
    }
}
