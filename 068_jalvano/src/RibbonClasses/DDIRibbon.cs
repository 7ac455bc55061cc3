/*
 * Ribbon handler for the DDI number grid. It opens porting details for the selected number, moves
 * the selected numbers through an injected dialog, and creates a range of new numbers for the
 * current company. Permission checks decide which commands are visible whenever the selection
 * changes.
 */
using System.Collections.Generic;
using System.Data;

namespace jalvano.RibbonClasses
{
    #region using
    using Autofac;
    using DDI.DialogResults;
    using DDI.Interfaces;
    using jalvoTra;
    using jalvoTra.RibbonClasses;
    using System;
    using System.Windows.Forms;
    using DialogResult = System.Windows.Forms.DialogResult;
    using WebOrderModel;
    #endregion

    public class DDIRibbon : RibbonClass
    {
        private readonly IDDIDialog ddiDialog;
        /// <summary>
        /// Checked once in the constructor, so a permission change only takes effect for a new
        /// ribbon instance.
        /// </summary>
        bool CanMoveDDI = false;
        /// <summary>
        /// Null until UserCanOpenOCHDetails first computes it, then cached for the life of the
        /// instance.
        /// </summary>
        private bool? _userCanOpenOCHDetails;

        public DDIRibbon()
        {
            ddiDialog = IOC.diContainer.Resolve<IDDIDialog>();
            CanMoveDDI = Helper.ValidateEmployeeFunction(EmployeeFunctions.MoveDDI);
        }

        /// <summary>
        /// Text of the DDI column of the selected row, or null when nothing is selected.
        /// </summary>
        private string SelectedDDI
        {
            get
            {
                if (SelectedRow != null)
                {
                    return SelectedRow["DDI"].ToString();
                }
                return null;
            }
        }
        private bool UserCanOpenOCHDetails
        {
            get
            {
                if (!_userCanOpenOCHDetails.HasValue)
                {
                    // Requires both the Porting function and a registered frmOCHPortings program.
                    _userCanOpenOCHDetails = (Helper.ValidateEmployeeFunction(EmployeeFunctions.Porting) && Helper.GetProgram("frmOCHPortings") != null) ? true : false;
                }
                return _userCanOpenOCHDetails.Value;
            }
        }

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            var ribboncommand = command.Command.Trim();
            switch (ribboncommand)
            {
                case "PortingDetails":
                    PortingDetailsCommand();
                    break;
                case "CreateNumberSeries":
                    CreateNumberSeries();
                    break;
                case "MoveDDI":
                    ShowMoveDDIDialog();
                    break;
            }
        }

        /// <summary>
        /// Collects the ID of every selected grid row, not only the current one, and awaits the
        /// move dialog; only an OK response refreshes the grid.
        /// </summary>
        public async void ShowMoveDDIDialog()
        {
            List<int> IDs = new List<int>();
            var rows = Helper.GetSelectedRows(RadProgram.MdiChild.RadGrid);
            foreach (var row in rows)
            {
                // The ID cell is unboxed straight to int, so the column must hold an int value.
                IDs.Add((int)row["ID"]);
            }
            DialogResult<MoveDDIResult> result = await ddiDialog.ShowMoveDDI(IDs, null);
            if (result.Response == System.Windows.Forms.DialogResult.OK)
            {
                OnRefresh(ipoRefreshReason.INTERNAL_SAVE);
            }
        }

        public override void OnSelectedRowChanged()
        {
            SetCommandVisibility("PortingDetails", !string.IsNullOrWhiteSpace(SelectedDDI) && UserCanOpenOCHDetails);
            SetCommandVisibility("MoveDDI", CanMoveDDI);
        }

        private void PortingDetailsCommand()
        {
            var dbprogram = Helper.GetProgram("frmOCHPortings");
            if (dbprogram == null)
                return;
            var oprform = new frmOCHPortings(SelectedDDI, "") { Program = dbprogram };
            RadMain.Instance.OpenForm(dbprogram, oprform, null, null, null);
            // When the main window is minimized, the new form is brought forward explicitly.
            if (RadMain.Instance.WindowState == FormWindowState.Minimized)
            {
                Helper.MakeActiveWindow(oprform);
            }
        }

        /// <summary>
        /// Returns early when the range dialog is cancelled or yields no numbers. New rows are
        /// built on an empty copy of the DDI schema and saved in one call, and then the grid is
        /// refreshed.
        /// </summary>
        private void CreateNumberSeries()
        {
            var frmRange = new frmCreateDDINumberSeries();
            frmRange.Owner = RadProgram.MdiChild;
            var result = frmRange.ShowDialog();
            if (result != DialogResult.OK)
                return;
            var numbers = frmRange.NumbersInRange;
            if (numbers.Count == 0)
                return;
            var companyId = Helper.company.Id;
            var startDate = frmRange.StartDate;
            var listedNumber = frmRange.ListedNumber;
            // WHERE 1 = 2 returns no rows but yields a table with the DDI columns to add rows to.
            var dt = MDIMain.GetDataTable("SELECT * FROM [DDI] WHERE 1 = 2");
            // Only the first number gets isDefaultTrunk, and only when the company has no DDI rows
            // yet: for such a company and numbers 100 to 102, 100 is true and 101 and 102 are
            // false.
            bool isDefaultTrunk = (int)Helper.ExecuteScalar("SELECT count(*) FROM [DDI] WITH (NOLOCK) WHERE Company = @CompanyId", "@CompanyId", companyId) == 0;
            foreach (var number in frmRange.NumbersInRange)
            {
                var row = CreateNewDDIRow(dt, number.ToString(), isDefaultTrunk, companyId, startDate, listedNumber);
                isDefaultTrunk = false;
                dt.Rows.Add(row);
            }
            MDIMain.SaveDataTable(dt);
            OnRefresh(ipoRefreshReason.INTERNAL_SAVE);
        }
        /// <summary>
        /// Builds the row but does not add it to the table. Credentials and host are left null, the
        /// remaining flags take fixed values, and the extension is always 1500.
        /// </summary>
        private DataRow CreateNewDDIRow(DataTable dt, string number, bool defaultTrunk, int companyId, DateTime startDate, bool listedNumber)
        {
            var row = dt.NewRow();
            row["ListedNumber"] = listedNumber;
            row["UserName"] = DBNull.Value;
            row["Password"] = DBNull.Value;
            row["Host"] = DBNull.Value;
            row["SYSAZA"] = true;
            row["Nat"] = true;
            row["Monitor"] = false;
            row["Register"] = false;
            row["isDefaultTrunk"] = defaultTrunk;
            row["Startdate"] = startDate;
            row["Company"] = companyId;
            row["DDI"] = number;
            row["Extension"] = "1500";
            return row;
        }
    }
}
