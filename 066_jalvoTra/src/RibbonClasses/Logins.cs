/*
 * Serves as the ribbon for the employee login list. Google commands pass the selected row's ID,
 * Name and EmailAddress, or just its ID, to the injected PersonalManagerService. "wizard" opens
 * the employee wizard modally, and "passwords" opens a reset-passwords dialog for the selected
 * grid rows. The wizard button's visibility is recomputed on each row change and after each
 * refresh, which also sets isNew: false after a row change and true after a refresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;

using Autofac;
using Authentication;
using jalvoTra.EmployeeWizard;
using WebOrderModel;

namespace jalvoTra.RibbonClasses
{
    class Logins : RibbonClass
    {
        jalvoTra.PersonalManager.PersonalManagerService personalManagerService;

        public Logins(jalvoTra.PersonalManager.PersonalManagerService service)
        {
            this.personalManagerService = service;
        }

        #region METHODS

        public override void OnCommand(MyjalvoTraRibbon command)
        {
            // Trimming and lowercasing let multi-word commands such as "Google Authorize" match
            // the lowercase case labels.
            string sCommand = command.Command.ToLower().Trim();


            switch (sCommand)
            {
                case "google authorize":
                    personalManagerService.RequestToken(SelectedRow.Field<int>("ID"), SelectedRow.Field<string>("Name"), SelectedRow.Field<string>("EmailAddress"));
                    break;
                case "google export":
                    personalManagerService.ExportContacts(SelectedRow.Field<int>("ID"), RadMain.Instance);
                    break;
                case "wizard":
                    frmEmployeeWizard dlg = new frmEmployeeWizard();
                    dlg.ShowDialog(RadMain.Instance);
                    break;
                case "passwords":
                    HandleEmployeePasswords();
                    
                    break;
            }

        }

        private void HandleEmployeePasswords()
        {
            try
            {
                if (RadProgram.MdiChild.HasChanges)
                    RadProgram.MdiChild.OnSave(true);    //must save before running logic 

                // The token manager is resolved from the container on every call, not cached on
                // the ribbon.
                ITokenManager tokenManager = IOC.diContainer.Resolve<ITokenManager>();
                List<DataRow> selectedEmployees = Helper.GetSelectedRows(RadProgram.MdiChild.RadGrid);
                // With no selected rows, the method ends without any message.
                if (selectedEmployees.Count > 0)
                {
                    if (tokenManager.HasIdentityToken())
                    {
                        // The company is read from the first selected row only, and all selected
                        // rows are passed to the form together with that one company.
                        int company = selectedEmployees.First().Field<int>("Company");
                        using (FrmResetEmployeePasswords childForm = new FrmResetEmployeePasswords(selectedEmployees, company, Helper.WLOperatorID))
                            childForm.ShowDialog();
                    }
                    else
                    {
                        //No authentication token = no IdentityServer login
                        Logger.Log.Error("User {username} still uses legacy login in ipoffice on whitelabel {whitelabelid}", Helper.Username, Helper.WLOperatorID);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while saving, resolving or showing the dialog is shown here instead
                // of reaching the ribbon.
                Helper.ShowException(ex);
            }
        }

        public override void OnSplitButtonClicked(string dropdownbuttonname)
        {
            // Clicking the main part of the "Google" split button does the same as the "google
            // authorize" command.
            if (dropdownbuttonname == "Google")
            {
                personalManagerService.RequestToken(SelectedRow.Field<int>("ID"), SelectedRow.Field<string>("Name"), SelectedRow.Field<string>("EmailAddress"));
            }

        }


        public override void OnSelectedRowChanged()
        {
            UpdateRibbonButtonsVisibility();
            this.isNew = false;
        }

        public override void OnRefreshData()
        {
            // The base refresh runs first, then isNew is set before visibility is recomputed.
            base.OnRefreshData();
            this.isNew = true;
            UpdateRibbonButtonsVisibility();       
        }

        private void UpdateRibbonButtonsVisibility()
        {
            // The button is visible if either check passes: the validated function or its presence
            // in CurrentEmployeeFunctions.
            SetCommandVisibility("wizard", Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_IsUserAtleastSupporter) ||
                          Helper.CurrentEmployeeFunctions.Contains(EmployeeFunctions.ipoffice_IsUserAtleastSupporter)
                          );
        }

        #endregion

    }
}
