using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DLLUctlNew;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace VirtualPBXNew
{
    /// <summary>
    /// Ribbon commands of the designer: connecting to the PBX's event stream, opening the company's
    /// router, the user's own function keys and the two further demo PBXs.
    /// </summary>
    public abstract partial class VpbxStart
    {
        /// <summary>
        /// Starts listening to the PBX's events while "Connect to PBX" is checked and stops when it
        /// is cleared.
        /// </summary>
        internal void rmiConnectToPBX_Click(object sender, EventArgs e)
        {
            if (rmiConnectToPBX == null || websocket == null)
                return;
            if (rmiConnectToPBX.IsChecked)
                StartListener();
            else
            {
                DisconnectFromListener();
                DisableContextMenus();
            }
        }

        /// <summary>
        /// Lets the user pick one of the company's VPN locations and opens its router's page.
        /// </summary>
        internal void rmiConnectToRouter_Click(object sender, EventArgs e)
        {
            var vpnTable = dsIPManager?.Tables.Cast<DataTable>().FirstOrDefault(t => t.Columns.Contains("VPNIP") && t.Columns.Contains("RouterIP"));
            if (vpnTable == null || vpnTable.Rows.Count == 0)
            {
                RadMessageBox.Show(Tr("No VPN is set up for this company"), Tr("Connect to Router"), MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }

            using (var frm = new frmChooseVPN())
            {
                frm.VPNdata = vpnTable;
                frm.Text = Tr("Connect to Router");
                frm.Icon = Icon;
                if (frm.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(frm.RouterIP))
                    Process.Start("http://" + frm.RouterIP);
            }
        }

        /// <summary>
        /// Opens the function keys of the user's own extension (Settings: MyExtension).
        /// </summary>
        internal void rmiConfigureFunctionKeys_Click(object sender, EventArgs e)
        {
            string myExtension = My.Settings.Default.MyExtension;
            var rows = string.IsNullOrEmpty(myExtension)
                ? new DataRow[0]
                : dsIPManager.Tables["SIPExtensions"].Select("Extension = '" + myExtension.Replace("'", "''") + "'");
            if (rows.Length == 0 || rows[0]["Phonetype"].Equals(DBNull.Value))
            {
                RadMessageBox.Show(Tr("Set your own extension with a phone type first"), Tr("Configure Function Keys"), MessageBoxButtons.OK, RadMessageIcon.Info);
                return;
            }

            string phoneType = rows[0]["Phonetype"].ToString();
            var uctl = findExtension(myExtension, true, false, false);
            using (var frm = new frmSNOMsetup(dsIPManager, ActiveCompany.ToString(), myExtension, phoneType, language, GetPhoneFunctionKeyCount(phoneType)))
            {
                frm.Icon = Icon;
                if (frm.ShowDialog() == DialogResult.OK && uctl != null)
                {
                    uctl.HasChanges = true;
                    panelHasChanges = true;
                }
            }
        }

        /// <summary>Links the first free button of <paramref name="from"/> to <paramref name="to"/>.</summary>
        private static void LinkDemo(PBXComponentNAS from, PBXComponentNAS to, int buttonNumber = 1)
        {
            var item = from.Buttons.Where(b => b != null).ElementAtOrDefault(buttonNumber - 1);
            if (item == null)
                return;
            item.AccessibleDescription = to.Extension;
            item.Tag = to;
            to.Tag = item;
        }

        private PBXComponentNAS DemoExtension(string name)
        {
            var dr = CreateNewRow("SIPExtensions");
            VBMath.Randomize();
            dr["Password"] = Guid.NewGuid().ToString().Replace("-", "");
            dr["Name"] = name;
            var extension = CreateSIPExtensionControlPbx(dr);
            setToolTipPbx(extension);
            return extension;
        }

        private PBXComponentNAS DemoDDI()
        {
            var dr = CreateNewRow("DDI");
            VBMath.Randomize();
            dr["DDI"] = (int)Math.Round(90000000f * VBMath.Rnd() + 10000000f);
            dr["Username"] = "Username";
            dr["isDefaultTrunk"] = true;
            var ddi = CreateDDIcontrolPbx(dr);
            setToolTipPbx(ddi);
            return ddi;
        }

        /// <summary>Demo 2: a number that rings a queue of two extensions.</summary>
        internal void CreateDemoPBX2()
        {
            var ddi = DemoDDI();

            var dr = CreateNewRow("Queues");
            dr["MusicOnHold"] = true;
            dr["Strategy"] = "ringall";
            dr["Name"] = Tr("Sales");
            var queue = CreateQueueControlPbx(dr);
            setToolTipPbx(queue);

            var first = DemoExtension("Susan Brown");
            var second = DemoExtension("Peter Green");

            LinkDemo(ddi, queue);
            LinkDemo(queue, first);
            LinkDemo(first, second);

            if (!isStarting)
                ThreadSafeInvoker(new Action(MakePbxControlTree));
        }

        /// <summary>Demo 3: a number that answers with a voice menu; 1 and 2 ring an extension each.</summary>
        internal void CreateDemoPBX3()
        {
            var ddi = DemoDDI();

            var dr = CreateNewRow("IVR");
            dr["Name"] = Tr("Welcome");
            var ivr = CreateIVRControlPbx(dr, false);
            setToolTipPbx(ivr);

            var first = DemoExtension("Susan Brown");
            var second = DemoExtension("Peter Green");

            LinkDemo(ddi, ivr);
            LinkDemo(ivr, first, 1);
            LinkDemo(ivr, second, 2);

            if (!isStarting)
                ThreadSafeInvoker(new Action(MakePbxControlTree));
        }
    }
}
