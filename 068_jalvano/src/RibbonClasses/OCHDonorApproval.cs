/*
 * Ribbon handler that accepts or rejects the selected donor approval through dialogs keyed by the
 * row's ID, refreshing or closing after an OK result.
 */
using jalvoTra;
using jalvoTra.RibbonClasses;
using System;
using System.Windows.Forms;
using WebOrderModel;

namespace jalvano.RibbonClasses
{
    class OCHDonorApproval : RibbonClass
    {
        public override void OnCommand(MyjalvoTraRibbon command)
        {
            switch (command.Command)
            {
                case "accept":
                    Accept(command);
                    break;
                case "reject":
                    Reject(command);
                    break;
                default:
                    break;
            }
        }

        public override void OnSelectedRowChanged()
        {
            // State is unboxed straight to OCHDonorApprovalStateType.
            OCHDonorApprovalStateType state = (OCHDonorApprovalStateType)SelectedRow["State"];
            bool userIsAllowed = Helper.ValidateEmployeeFunction(EmployeeFunctions.Porting);
            DateTime? acceptDate = null;
            if (!SelectedRow.IsNull("AcceptDate"))
            {
                acceptDate = (DateTime?)SelectedRow["AcceptDate"];
            }
            // Accept stays available for an accepted row whose accept date is missing or falls
            // after tomorrow: if today is day 10, a date on day 12 keeps it visible and day 11
            // hides it. Reject is offered only while the row is undecided, and both commands
            // require the Porting function.
            SetCommandVisibility("accept", (userIsAllowed && (state == OCHDonorApprovalStateType.Undecided || (state == OCHDonorApprovalStateType.Accepted && (!acceptDate.HasValue || acceptDate.Value.Date > DateTime.Today.AddDays(1))))));
            SetCommandVisibility("reject", userIsAllowed && state == OCHDonorApprovalStateType.Undecided);
        }
        private void Accept(MyjalvoTraRibbon command)
        {
            frmOCHDonorApprovalAccept accept = new frmOCHDonorApprovalAccept((int)SelectedRow["ID"]);
            if (accept.ShowDialog() == DialogResult.OK)
            {
                RefreshOrClose();
            }
        }
        private void Reject(MyjalvoTraRibbon command)
        {
            frmOCHDonorApprovalReject reject = new frmOCHDonorApprovalReject((int)SelectedRow["ID"]);
            if (reject.ShowDialog() == DialogResult.OK)
            {
                RefreshOrClose();
            }
        }
    }
}
