/*
 * Drives the ribbon for the porting screens. Commands arrive by name and either go to the open
 * porting detail form or are handled here, as with the CSV templates and deleting an empty
 * porting. With no detail form open, the selected grid row is the context and only the delete
 * command can appear; with a form open, the form's own flags decide which buttons show. Button
 * visibility is recomputed after most commands, on OnNew and on row changes, and the form gets a
 * callback so it can trigger that refresh itself. The PortingInProgress flag carries a pending
 * number creation from OnCommand into those refreshes.
 */
using System;
using jalvoTra;
using jalvoTra.RibbonClasses;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebOrderModel;
using Telerik.WinControls;
using Task = System.Threading.Tasks.Task;

namespace jalvano.RibbonClasses
{
    internal class PortingDetails : RibbonClass
    {
        /// <summary>
        /// Set while a CreateNumber run is pending, so that any visibility refresh keeps the
        /// CreateNumber button hidden until the run reports back.
        /// </summary>
        private bool PortingInProgress = false;
        /// <summary>
        /// The active MDI child, or null when there is no program window or the active child is
        /// another kind of form; it is read afresh on every access, so it follows whichever window
        /// is currently active.
        /// </summary>
        private frmPortingDetail DetailForm
        {
            get
            {
                if (RadProgram == null)
                {
                    return null;
                }
                return RadProgram.MdiChild as frmPortingDetail;
            }
        }

        /// <summary>
        /// The button name is ignored: the split button's main click always saves the mobile
        /// template, and the fixnet template is reached only through its own command.
        /// </summary>
        public override void OnSplitButtonClicked(string dropdownbuttonname)
        {
            GetPortingCSVTemplate("MobileCSVTemplate");
        }

        public override async void OnCommand(MyjalvoTraRibbon command)
        {
            // Trimmed so that stray whitespace around the configured command name still matches a
            // case.
            var sCommand = command.Command.Trim();
            switch (sCommand)
            {
                case "DeleteEmptyPorting":
                    DeleteEmptyPortingCommand();
                    break;
                case "ImportFromCSV":
                    DoIfNotNull(x => x.ImportCsvFromSelectedFile());
                    break;
                case "ImportFromClipboard":
                    DoIfNotNull(x => x.ImportCsvFromClipboard());
                    break;
                case "SendBlankPortingDocument":
                    DoIfNotNull(x => x.SendBlankPortingDocumentCommand());
                    break;
                case "SendPortingDocument":
                    DoIfNotNull(x => x.SendconfirmationCommand());
                    break;
                case "SendNewCustomerDocument":
                    DoIfNotNull(x => x.SendNewCustomerDocumentCommand());
                    break;
                case "SendAttachmentsToOperator":
                    DoIfNotNull(x => x.SendAttachmentsToOperatorCommand());
                    break;
                case "CreateNumber":
                    // The button is hidden and the flag set before the call. The refresh at the
                    // end of this method runs once the lambda reaches its first await, so it keeps
                    // the button hidden; when CreateNumbersCommand finishes, the button returns
                    // only if it reported false.
                    base.SetCommandVisibility("CreateNumber", false);
                    PortingInProgress = true;
                    DoIfNotNull(async x =>
                    {
                        var success = await x.CreateNumbersCommand();
                        SetCommandVisibility("CreateNumber", !success);
                        PortingInProgress = false;
                    });
                    break;
                case "CreateAndPortNumber":
                    DoIfNotNull(x => x.CreateAndPortFixnetNumbersCommand());
                    break;
                case "ReschedulePorting":
                    DoIfNotNull(x => x.RescheduleFixnetPortingsCommand());
                    break;
                case "CancelPorting":
                    DoIfNotNull(x => x.CancelFixnetPortingCommand(null));
                    break;
                case "ChangePorting":
                    DoIfNotNull(x => x.CreateAndPortFixnetNumbersCommand());
                    break;
                case "MobileCSVTemplate":
                case "FixnetCSVTemplate":
                    GetPortingCSVTemplate(sCommand);
                    break;
                case "PickESim":
                    await PickESim();
                    break;
                case "PickESimForAll":
                    await PickESimForAll();
                    break;
                // Unknown commands leave the ribbon untouched, skipping the refresh below.
                default: return;
            }
            UpdateRibbonButtonsVisibility();
        }

        /// <summary>
        /// Writes a CSV file that holds only the header row for the chosen import type. Any type
        /// other than MobileCSVTemplate gets the fixnet header, and nothing is written if the
        /// dialog is cancelled.
        /// </summary>
        public void GetPortingCSVTemplate(string type)
        {
            SaveFileDialog SaveAsDlg = new SaveFileDialog
            {
                AddExtension = true,
                DefaultExt = ".csv",
                Filter = "CSV File (*.csv) | *.csv"
            };
            DialogResult CSVTemplateBox = SaveAsDlg.ShowDialog();

            if (CSVTemplateBox == DialogResult.OK)
            {
                // CreateText replaces any existing file of the same name.
                using (var sw = System.IO.File.CreateText(SaveAsDlg.FileName))
                {
                    var csvHeader = type == "MobileCSVTemplate"
                        ? "Number; Username; ICC; New ICC; Comment"
                        : "Main Number; From Number; To Number; Comment";
                    sw.WriteLine(csvHeader);
                }
            }
        }

        /// <summary>
        /// Awaitable wrapper that does nothing when no porting detail form is active.
        /// </summary>
        public async Task PickESim()
        {
            if (DetailForm == null)
            {
                return;
            }
            await DetailForm.PickESim();
        }

        /// <summary>
        /// Same as PickESim, but forwards to the form's variant that covers all rows.
        /// </summary>
        public async Task PickESimForAll()
        {
            if (DetailForm == null)
            {
                return;
            }
            await DetailForm.PickESimForAll();
        }

        /// <summary>
        /// Runs the action only against a porting detail form; otherwise the command is dropped
        /// without notice. The action is not awaited, so an async lambda passed here continues on
        /// its own while this method returns.
        /// </summary>
        private void DoIfNotNull(Action<frmPortingDetail> action)
        {
            if (DetailForm != null)
            {
                action.Invoke(DetailForm);
            }
        }

        /// <summary>
        /// Refreshes the buttons and, if a detail form is open, hands it the refresh method so the
        /// form can update the ribbon after its own changes.
        /// </summary>
        public override void OnNew()
        {
            UpdateRibbonButtonsVisibility();
            if (DetailForm != null)
            {
                DetailForm.UpdateRibbonButtonsVisibilityCommand = UpdateRibbonButtonsVisibility;
            }
        }

        /// <summary>
        /// Re-evaluates visibility for the newly selected row and attaches the callback again to
        /// whichever detail form is now current.
        /// </summary>
        public override void OnSelectedRowChanged()
        {
            UpdateRibbonButtonsVisibility();
            if (DetailForm != null)
            {
                DetailForm.UpdateRibbonButtonsVisibilityCommand = UpdateRibbonButtonsVisibility;
            }
        }

        /// <summary>
        /// Recomputes the state of every button. Without a detail form, DeleteEmptyPorting is the
        /// only one that can appear, and only for a selected porting with no lines. With a form,
        /// that button is hidden, the import and document commands always show, and the rest follow
        /// the form's flags. The eSIM commands also receive the negated employee permission as a
        /// third argument.
        /// </summary>
        void UpdateRibbonButtonsVisibility()
        {
            var canPickESims = Helper.ValidateEmployeeFunction(EmployeeFunctions.CanPickESim);
            if (DetailForm == null)
            {
                base.SetCommandVisibility("DeleteEmptyPorting", IsSelectedPortingDeletable());
                base.SetCommandVisibility("ImportFromCSV", false);
                base.SetCommandVisibility("ImportFromClipboard", false);
                base.SetCommandVisibility("SendBlankPortingDocument", false);
                base.SetCommandVisibility("SendPortingDocument", false);
                base.SetCommandVisibility("SendNewCustomerDocument", false);
                base.SetCommandVisibility("SendAttachmentsToOperator", false);
                base.SetCommandVisibility("CreateNumber", false);
                base.SetCommandVisibility("CreateAndPortNumber", false);
                base.SetCommandVisibility("ReschedulePorting", false);
                base.SetCommandVisibility("RestartPorting", false);
                base.SetCommandVisibility("CancelPorting", false);
                base.SetCommandVisibility("ChangePorting", false);
                base.SetCommandVisibility("PickESim", false, !canPickESims);
                base.SetCommandVisibility("PickESimForAll", false, !canPickESims);
            }
            else
            {
                base.SetCommandVisibility("DeleteEmptyPorting", false);
                base.SetCommandVisibility("ImportFromCSV", true);
                base.SetCommandVisibility("ImportFromClipboard", true);
                base.SetCommandVisibility("SendPortingDocument", true);
                base.SetCommandVisibility("SendBlankPortingDocument", true);
                base.SetCommandVisibility("SendNewCustomerDocument", true);
                base.SetCommandVisibility("SendAttachmentsToOperator", true);
                // CreateNumber needs an editable grid and no run already pending.
                base.SetCommandVisibility("CreateNumber", !DetailForm.IsPortingDetailGridReadOnly && !PortingInProgress);
                base.SetCommandVisibility("CreateAndPortNumber", DetailForm.CreateAndPortNumbersEnabled);
                base.SetCommandVisibility("ReschedulePorting", DetailForm.ReschedulePortingEnabled);
                base.SetCommandVisibility("RestartPorting", DetailForm.RestartPortingEnabled);
                base.SetCommandVisibility("CancelPorting", DetailForm.CancelPortingEnabled);
                base.SetCommandVisibility("ChangePorting", DetailForm.ChangePortingEnabled);
                base.SetCommandVisibility("PickESim", DetailForm.CanPickESim, !canPickESims);
                base.SetCommandVisibility("PickESimForAll", DetailForm.CanPickESim, !canPickESims);
            }
        }

        /// <summary>
        /// Checks the line count against the database again before deleting, so a porting that
        /// gained lines since the last refresh is not removed. The database row is deleted first,
        /// and then the grid's DataRow is marked deleted.
        /// </summary>
        void DeleteEmptyPortingCommand()
        {
            if (IsSelectedPortingDeletable())
            {
                var sql = "DELETE FROM Portings WHERE ID = @pid";
                // Parameters are passed as a flat name/value array.
                Helper.ExecuteScalar(sql, new object[] { "@pid", SelectedID });
                SelectedRow.Delete();
                return;
            }

            //Visar varning om man försöker ta bort porteringen vilket endast kan genomföras ifall porteringen inte innehåller några nummer. 
            var message = Translations.Translation.GetTranslation("It is not possible to delete the porting because it is not empty");
            var header = Translations.Translation.GetTranslation("Portings"); ;
            RadMessageBox.Show(message, header, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
        }

        /// <summary>
        /// Counts the PortingLines rows for the selected ID: 0 lines gives true and 3 lines gives
        /// false. With no selected row the result is false and no query runs.
        /// </summary>
        private bool IsSelectedPortingDeletable()
        {
            var result = false;

            if (SelectedID.HasValue)
            {
                var sql = "SELECT count(*) from PortingLines where PortingID = @pid";
                var nrOfLines = (int)Helper.ExecuteScalar(sql, new object[] { "@pid", SelectedID.Value });
                result = nrOfLines == 0;
            }

            return result;
        }

        /// <summary>
        /// Null when no row is selected or the row's ID column is null.
        /// </summary>
        int? SelectedID => SelectedRow?.Field<int?>("ID");
    }
}
