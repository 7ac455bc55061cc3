/*
 * Hosts a scrolling row of filter controls, one per combo definition, each tagged with the program
 * it belongs to. AddFilters picks a control kind from the combo's SQL name (an API-backed item
 * resolved from the container, a company item, or the plain item), loads its rows, may prepend an
 * empty row, applies saved tool-window values and appends it to both Filters and the flow panel.
 * SetActiveTable then shows only the filters of one program, UpdateFilters reloads them after a
 * company change, and DisposeMe tears the set down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using jalvoTra.RadFilter;
using elbeLix;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using WebOrderModel;

namespace jalvoTra
{
    public class RadFilterView : ipOfficeUserControl
    {
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Filled by AddFilters in creation order; DisposeMe sets it to null, and UpdateFilters
        /// then returns early.
        /// </summary>
        internal List<IRadFilterViewItem> Filters = new List<IRadFilterViewItem>();
        private System.ComponentModel.IContainer components = null;

        public RadFilterView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Copies the data's null-row flag onto the combo so the null-row step in the main overload
        /// does not add a second blank row, and takes the source table named by the combo's
        /// ColumnName.
        /// </summary>
        internal async Task<bool> AddFilters(MyjalvoTraCombo combo, MyTableEditData data)
        {
            combo.IsNullRowSet = data.isComboNullValuesAdded;
            return await AddFilters(combo, data.ComboSources.Tables[combo.ColumnName], this.program.ID);
        }
        public void SetActiveTable(int programId)
        {
            foreach (var item in this.Filters)
            {
                // With filters for programs 5 and 7, SetActiveTable(7) shows the 7 filters and
                // hides the 5 ones.
                item.Visible = item.ProgramId == programId;
            }
        }
        public void AddControlToPanel(Control cmb)
        {
            cmb.Padding = new Padding(0);
            cmb.Margin = new Padding(0, 1, 1, 0);
            flowLayoutPanel1.Controls.Add(cmb);
        }
        /// <summary>
        /// Returns false only when saved values exist for the column and the item cannot select
        /// them; the control is still added then. A caller-supplied item is replaced only when the
        /// SQL name marks the combo as API-backed.
        /// </summary>
        internal async Task<bool> AddFilters(MyjalvoTraCombo combo, DataTable dataTable, int ProgramId, IRadFilterViewItem cmb = null)
        {
            if (combo != null && !string.IsNullOrWhiteSpace(combo.SQLName))
            {

                var SQLNameLowered = combo.SQLName.Trim().ToLower();
                // A name starting with <api> gets the API item, except for the company search
                // endpoint, which falls to the company item below unless <forceapi> is present.
                if (SQLNameLowered.StartsWith("<api>" ) && (!SQLNameLowered.Contains("https://api.erp-vendor.example/companies/v1/searches/@wloperator") || SQLNameLowered.Contains("<forceapi>")))
                {
                    if (combo.SQLName.Contains("<forceapi>"))
                    {
                        // Removes the marker so later readers of the combo see the SQL name
                        // without it.
                        combo.SQLName = combo.SQLName.Replace("<forceapi>", "");
                    }
                    var filterItem = IOC.diContainer.Resolve<ApiRadFilterViewItem>();
                    cmb = filterItem;
                }

            }

            var isValidFilter = true;

            if (cmb == null)
            {
                // Company lookups, by plain name or by the company search endpoint, get the
                // company item; its flag is true only when the current program's ID is 143.
                if (combo?.SQLName != null && (combo.SQLName.ToLower().Equals("companies") || combo.SQLName.ToLower().Contains("https://api.erp-vendor.example/companies/v1/searches/@wloperator")))
                    cmb = new RadFilterViewCompanyItem(this.program.ID == 143);
                else
                    cmb = new RadFilterViewItem();
            }
            cmb.ProgramId = ProgramId;

            if (combo != null)
            {
                cmb.ComboData = combo;
            }


            // API items fetch their own rows asynchronously; other items receive the supplied
            // table through SetDataSource.
            if (cmb is ApiRadFilterViewItem)
            {
                dataTable = await ((ApiRadFilterViewItem)cmb).GetDataTable();
            }
            else
            {
                cmb.SetDataSource(dataTable);
            }

            // IsNullRowSet records that the blank row was added, so a repeat call for the same
            // combo adds none.
            if (cmb.ComboData.AllowNull!=null && cmb.ComboData.AllowNull.Value && !cmb.ComboData.IsNullRowSet && cmb.DataSource != null)
            {
                cmb.ComboData.IsNullRowSet = true;
                cmb.DataSource.Rows.InsertAt(cmb.DataSource.NewRow(), 0);
            }

            // A saved filter whose Identity equals the ColumnName restores its values; an entry
            // without string values clears the selection.
            var filterInfo = RadProgram.ToolWindowFilters.Where(w => w.Identity == cmb.ComboData.ColumnName).FirstOrDefault();
            if(filterInfo != null)
            {
                if(filterInfo.StringValues != null)
                {
                    if(!cmb.SetDefaultItem(filterInfo.StringValues.ToArray()))
                    {
                        isValidFilter = false;
                    }
                } else
                {
                    cmb.SetDefaultItem(null);

                }
            }

            this.Filters.Add(cmb);
            AddControlToPanel((Control)cmb);
            // Program 0 filters are shown at once; others keep their visibility until
            // SetActiveTable sets it.
            if (ProgramId == 0) cmb.Visible = true;
            return isValidFilter;
        }

        internal void DisposeMe()
        {
            this.Visible = false;
            this.RadProgram = null;
            foreach (IRadFilterViewItem c in this.Filters)
            {
                c.DisposeMe();
            }
            this.Filters.Clear();
            this.Filters = null;
            base.Dispose();
            flowLayoutPanel1.Controls.Clear();
        }

        /// <summary>
        /// Skips everything when the program opts out of company filtering, and skips items without
        /// combo data or whose combo opts out.
        /// </summary>
        public void UpdateFilters(MyjalvoTraSystem program)
        {
            if (this.Filters == null || !this.Filters.Any()) { return; }
            if (program.NoCompanyFilter != null && program.NoCompanyFilter.Value) { return; }
            foreach (IRadFilterViewItem item in this.Filters)
            {
                if (item.ComboData == null || (item.ComboData.NoCompanyFilter != null && item.ComboData.NoCompanyFilter.Value))
                {
                    continue;
                }
                item.OnCompanyChanged(program);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(150, 150);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // RadFilterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "RadFilterView";
            this.ResumeLayout(false);
        }
    }
}
