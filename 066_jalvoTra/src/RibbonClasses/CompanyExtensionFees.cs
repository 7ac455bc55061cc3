/*
 * Passes ribbon commands for the company extension fee window to the active MDI child, cast to
 * frmCompanyExtensionFee. The three layout commands call the form's matching layout methods. The
 * fees command calls FillAll or FillThis depending on the state of a ribbon toggle, and does
 * nothing when the toggle is indeterminate.
 */
using Telerik.WinControls.UI;
using WebOrderModel;

namespace jalvoTra.RibbonClasses
{
	public class CompanyExtensionFees : RibbonClass
	{
		
		public override void OnSelectedRowChanged()
		{

		}

		public override void OnCommand(MyjalvoTraRibbon command)
		{
			var frm = (frmCompanyExtensionFee)RadProgram.MdiChild;
			if (command.Command == "LoadDefaultLayout")
			{
				frm.LoadDefaultLayout();
			}
			else if (command.Command == "LoadLayout")
			{
				frm.LoadLayout();
			}
			else if (command.Command == "SaveLayout")
			{
				frm.SaveLayout();
			}
			else if (command.Command == "CompanyExtensionFees")
			{
				var ribbons = RadProgram.RibbonTabs;
				// The toggle is taken by position: it is the last item of the first group on the
				// first ribbon tab. The cast requires that item to be a RadToggleButtonElement.
				var toggle = (RadToggleButtonElement)ribbons[0].RibbonGroups[0].Items.Last;
				if (toggle.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
					frm.FillAll();
				else if (toggle.ToggleState == Telerik.WinControls.Enumerations.ToggleState.Off)
					frm.FillThis();
			}
		}
	}
}
