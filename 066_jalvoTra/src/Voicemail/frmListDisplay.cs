/*
 * Shows any list of objects in a read-only grid inside an MDI child window, with the given title
 * and icon. Columns come from binding the list through a BindingSource, and they are then fitted
 * to their content.
 */
using elbeLix;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra.Voicemail
{
    public class frmListDisplay<T> : mdiChild
    {
        private RadHtmlGrid radgridviewVoicemails;
        private System.ComponentModel.IContainer components = null;

        public frmListDisplay(List<T> listToShow, string title, System.Drawing.Icon icon)
        {
            InitializeComponent();
            Text = title;
            Icon = icon;

            radgridviewVoicemails.DataSource = new BindingSource
            {
                DataSource = listToShow,
            };

            // Fitting runs after binding, so the bound columns already exist.
            radgridviewVoicemails.BestFitColumns();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.radgridviewVoicemails = new elbeLix.RadHtmlGrid();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radgridviewVoicemails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radgridviewVoicemails.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // radgridviewVoicemails
            // 
            this.radgridviewVoicemails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radgridviewVoicemails.Location = new System.Drawing.Point(0, 0);
            // 
            // radgridviewVoicemails
            // 
            this.radgridviewVoicemails.MasterTemplate.AllowAddNewRow = false;
            this.radgridviewVoicemails.MasterTemplate.AllowEditRow = false;
            this.radgridviewVoicemails.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.radgridviewVoicemails.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.radgridviewVoicemails.Name = "radgridviewVoicemails";
            this.radgridviewVoicemails.ShowGroupPanel = false;
            this.radgridviewVoicemails.Size = new System.Drawing.Size(677, 258);
            this.radgridviewVoicemails.TabIndex = 15;
            this.radgridviewVoicemails.Text = "radHtmlGrid1";
            // 
            // frmListDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(677, 258);
            this.Controls.Add(this.radgridviewVoicemails);
            this.Name = "frmListDisplay";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmListDisplay";
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.radgridviewVoicemails, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radgridviewVoicemails.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radgridviewVoicemails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
