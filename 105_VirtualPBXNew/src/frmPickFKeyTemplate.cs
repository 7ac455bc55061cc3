/*
 * Shows a dialog listing the phone types that have a function-key document, so the caller can pick
 * one. When the form loads, LoadTemplates reads the rows, ToTemplates turns each into a
 * PhoneTypeTemplateInfo, and the list box shows their Description with the first item preselected.
 * OK or a double-click stores the selected item in PhoneTypeTemplateInfo and closes with
 * DialogResult.OK. Cancel or Esc closes without setting it, so callers should read the property
 * only after OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace VirtualPBXNew
{
    /// <summary>
    /// Lets the user pick the function-key label template to print for a hot-desk phone: one entry
    /// per phone type that has a template.
    /// </summary>
    public class frmPickFKeyTemplate : RadForm
    {
        private readonly ListBox lstTemplates = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(VirtualPBXNew.PhoneTypeTemplateInfo.Description) };
        private readonly RadButton btnOK = new RadButton { Text = "OK", Width = 80 };
        private readonly RadButton btnCancel = new RadButton { Text = "Cancel", Width = 80, DialogResult = DialogResult.Cancel };

        /// <summary>The chosen template; set when the dialog returns OK.</summary>
        public PhoneTypeTemplateInfo PhoneTypeTemplateInfo { get; private set; }

        public frmPickFKeyTemplate()
        {
            Text = "Function Key Template";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 260);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            Controls.Add(lstTemplates);
            Controls.Add(buttons);
            CancelButton = btnCancel;
            btnOK.Click += btnOK_Click;
            // A double-click picks the clicked item just as OK does; with nothing selected it does
            // nothing.
            lstTemplates.DoubleClick += btnOK_Click;
            Load += (s, e) => LoadTemplates();
        }

        private void LoadTemplates()
        {
            // Rows without a FuncKeyDocRecId are filtered out here, and ToTemplates relies on that
            // when it converts that column without a null check.
            var table = jalvoTra.MDIMain.GetDataTable("SELECT PhoneType, FuncKeyDocRecId, FuncKeyLabelMaxLen FROM PBXCommon.dbo.PhoneTypes WITH(NOLOCK) WHERE NOT FuncKeyDocRecId IS NULL ORDER BY PhoneType");
            lstTemplates.Items.Clear();
            foreach (var template in ToTemplates(table))
                lstTemplates.Items.Add(template);
            // An empty result leaves nothing selected, so OK does nothing until the user picks an
            // item.
            if (lstTemplates.Items.Count > 0)
                lstTemplates.SelectedIndex = 0;
        }

        internal static List<PhoneTypeTemplateInfo> ToTemplates(DataTable table)
        {
            var templates = new List<PhoneTypeTemplateInfo>();
            foreach (DataRow row in table.Rows)
            {
                templates.Add(new PhoneTypeTemplateInfo
                {
                    Description = Convert.ToString(row["PhoneType"]),
                    FuncKeyDocRecId = Convert.ToInt32(row["FuncKeyDocRecId"]),
                    FuncKeyLabelMaxLen = row["FuncKeyLabelMaxLen"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["FuncKeyLabelMaxLen"])
                });
            }
            return templates;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!(lstTemplates.SelectedItem is PhoneTypeTemplateInfo template))
                return;
            PhoneTypeTemplateInfo = template;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
