/*
 * On the resetusers command, gathers the data rows behind the grid rows selected in the active MDI
 * child and opens the reset-passwords form for them as a modal dialog, disposing it afterwards.
 * Any exception on the way is shown through Helper.ShowException instead of being thrown on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalvoTra.RibbonClasses
{
    class IdentityUserReset : RibbonClass
    {
        public override void OnCommand(WebOrderModel.MyjalvoTraRibbon command)
        {
            if (command.Command.ToLower().Trim() == "resetusers")
            {
                HandleEmployeePasswords();
            }
        }

        public override void OnSelectedRowChanged()
        {
        }

        #region Local Methods
        private void HandleEmployeePasswords()
        {
            try
            {
                var rows = new List<DataRow>();
                // Grid rows with no bound item are skipped, so only rows backed by a DataRowView
                // are passed on.
                foreach (var r in RadProgram.MdiChild.RadGrid.SelectedRows)
                {
                    if (r.DataBoundItem != null)
                    {
                        rows.Add(((DataRowView)r.DataBoundItem).Row);
                    }
                }
                if (rows.Count > 0)
                {
                    // The company comes from the first selected row only and is used for all rows.
                    // With no usable selection the form is not opened.
                    int companyid = rows.First().Field<int>("Company");
                    using (var frmInvitation = new FrmResetEmployeePasswords(rows, companyid,Helper.WLOperatorID))
                    {
                        frmInvitation.ShowDialog();
                    }
                }

            }
            catch (Exception exp)
            {
                Helper.ShowException(exp);
            }
        }
        #endregion
    }
}
