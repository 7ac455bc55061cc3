/*
 * Opens the bulk mailing lists program from the ribbon, but only for employees who hold the
 * list-management function. Anyone else gets an access-denied message instead.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls;
using WebOrderModel;

namespace jalvoTra.RibbonClasses
{
    public class BulkmailListRibbon : RibbonClass
    {
        public override void OnCommand(MyjalvoTraRibbon command)
        {
            // While DisableEvent is set, every command is ignored, including unknown ones that
            // would otherwise throw.
            if (DisableEvent)
            {
                return;
            }
            string sCommand = command.Command.Trim();
            switch (sCommand)
            {
                case "BulkmailList":
                    OpenBulkmailList();
                    break;
                // Any command text other than the one above, after trimming, raises
                // NotImplementedException.
                default: throw new NotImplementedException("The Command: " + command.Command + " is not yet implemented!");
            };
        }
        public override void OnSelectedRowChanged()
        {
        }

        private void OpenBulkmailList()
        {
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_BulkEmail_ManageLists))
            {
                RadMain.Instance.OpenProgram("Bulk mailing Lists");
            }
            else
            {
                RadMessageBox.Show("You do not have access to this function.", "Access denied", MessageBoxButtons.OK, RadMessageIcon.Info);
            }
        }
    }
}
