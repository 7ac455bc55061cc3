/*
 * Handles two ribbon toggles for the SMS batch reports window: one switches error display, the
 * other switches grouping. Each sets a flag on the frmSmsBatchReports child and reloads its data.
 * Commands are ignored while DisableEvent is set.
 */
using System;
using jalvoTra;
using jalvoTra.RibbonClasses;
using Telerik.WinControls.Enumerations;
using WebOrderModel;

namespace jalvano.RibbonClasses
{
    public class SMSBatch : RibbonClass
    {
        public override void OnCommand(MyjalvoTraRibbon command)
        {
            if (DisableEvent) return;

            string command2 = command.Command.Trim();
            switch (command2)
            {
                case "ErrorOnOff":
                    ErrorOnOff();
                    break;
                case "GroupingOnOff":
                    GroupingOnOff();
                    break;
            }
        }

        /// <summary>
        /// When the child window is not a frmSmsBatchReports, the toggle has no effect.
        /// </summary>
        private void ErrorOnOff()
        {
            frmSmsBatchReports frm = RadProgram.MdiChild as frmSmsBatchReports;
            if (frm != null)
            {
                if (GetToggleButton("ErrorOnOff").ToggleState == ToggleState.On)
                {
                    frm.isErrorOn = true;
                    frm.OnRefresh(ipoRefreshReason.RefreshData);
                }
                else
                {
                    frm.isErrorOn = false;
                    frm.OnRefresh(ipoRefreshReason.RefreshData);
                }
            }
        }
        private void GroupingOnOff()
        {
            frmSmsBatchReports frm = RadProgram.MdiChild as frmSmsBatchReports;
            if (frm != null)
            {
                // The On state of the button sets isGroupingOff to true.
                if (GetToggleButton("GroupingOnOff").ToggleState == ToggleState.On)
                {
                    frm.isGroupingOff = true;
                    // toggleState stays true only while the refresh runs and is reset to false
                    // once it returns.
                    frm.toggleState = true;
                    frm.OnRefresh(ipoRefreshReason.RefreshData);
                }
                else
                {
                    frm.isGroupingOff = false;
                    frm.toggleState = true;
                    frm.OnRefresh(ipoRefreshReason.RefreshData);
                }
                frm.toggleState = false;
            }
        }

        public override void OnSelectedRowChanged()
        {
        }
    }
}
