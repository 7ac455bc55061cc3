/*
 * Ribbon handler that opens the add-rule dialog, and hides that command for employees without the
 * ChangeVirtualPhonestup function.
 */
using jalvoTra;
using jalvoTra.RibbonClasses;
using jalvoTra.Dialogs;
using Telerik.WinControls.UI;
using WebOrderModel;

namespace jalvano.RibbonClasses
{
    class EmailForwards : RibbonClass
    {
        /// <summary>
        /// Set after the first check, so the permission lookup runs once per instance, on the first
        /// selection change.
        /// </summary>
        private bool functionsAlreadyChecked = false;

        public override void OnCommand(WebOrderModel.MyjalvoTraRibbon command)
        {
            // Matched exactly, with no trimming or case folding.
            if (command.Command == "AddNewRuleToEmailForward")
            {
                frmAddRule frm = new frmAddRule();
                frm.ShowDialog();
            }
        }
        public void CheckUserFunctions()
        {
            if (!functionsAlreadyChecked)
            {
                bool mayadd = Helper.ValidateEmployeeFunction(EmployeeFunctions.ChangeVirtualPhonestup);
                if (!mayadd)
                {
                    SetCommandVisibility("AddNewRuleToEmailForward", false, true);
                }
                functionsAlreadyChecked = true;
            }
        }
        public override void OnSelectedRowChanged()
        {
            CheckUserFunctions();
        }
    }
}
