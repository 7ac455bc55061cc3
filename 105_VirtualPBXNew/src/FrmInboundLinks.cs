/*
 * Shows the caller-supplied InboundLinks in a read-only grid, with a search box on top and a total
 * count in the status strip. GetSource builds the filtered list and binds it to the grid. It runs
 * once on Load and again on every search-text change. A button that is never placed on the form is
 * set as CancelButton, so pressing Escape ends the dialog with Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace VirtualPBXNew
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public class FrmInboundLinks : RadForm
    {
        private IContainer components;
        internal RadStatusStrip RadStatusStrip1;
        internal RadLabelElement lblTotal;
        internal elbeLix.RadIconTextBox RadIconTextBox1;
        internal RadGridView RadGridView1;

        /// <summary>
        /// Fill this before the form loads, because Load performs the first bind from it.
        /// </summary>
        public List<InboundLink> InboundLinks = new List<InboundLink>();
        private Button CancelButton1 = new Button();

        public FrmInboundLinks()
        {
            InitializeComponent();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            RadStatusStrip1 = new RadStatusStrip();
            lblTotal = new RadLabelElement();
            RadIconTextBox1 = new elbeLix.RadIconTextBox();
            RadIconTextBox1.TextChanged += RadIconTextBox1_TextChanged;
            RadGridView1 = new RadGridView();
            ((ISupportInitialize)RadStatusStrip1).BeginInit();
            ((ISupportInitialize)RadIconTextBox1).BeginInit();
            ((ISupportInitialize)RadGridView1).BeginInit();
            ((ISupportInitialize)RadGridView1.MasterTemplate).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();

            RadStatusStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] { lblTotal });
            RadStatusStrip1.Location = new Point(0, 289);
            RadStatusStrip1.Name = "RadStatusStrip1";
            RadStatusStrip1.Size = new Size(254, 24);
            RadStatusStrip1.TabIndex = 0;
            RadStatusStrip1.Text = "RadStatusStrip1";

            lblTotal.AccessibleDescription = "Total: 0";
            lblTotal.AccessibleName = "Total: 0";
            lblTotal.Name = "lblTotal";
            RadStatusStrip1.SetSpring(lblTotal, false);
            lblTotal.Text = "Total: 0";
            lblTotal.TextWrap = true;

            RadIconTextBox1.Dock = DockStyle.Top;
            RadIconTextBox1.Icon = VirtualPBXNew.My.Resources.Resources.search;
            RadIconTextBox1.Location = new Point(0, 0);
            RadIconTextBox1.Name = "RadIconTextBox1";
            RadIconTextBox1.NullText = "Search...";
            RadIconTextBox1.Size = new Size(254, 24);
            RadIconTextBox1.TabIndex = 1;

            RadGridView1.AllowDrop = true;
            RadGridView1.Dock = DockStyle.Fill;
            RadGridView1.Location = new Point(0, 24);
            RadGridView1.MasterTemplate.AllowAddNewRow = false;
            RadGridView1.MasterTemplate.AllowDeleteRow = false;
            RadGridView1.MasterTemplate.AllowDragToGroup = false;
            RadGridView1.MasterTemplate.AllowEditRow = false;
            RadGridView1.Name = "RadGridView1";
            RadGridView1.ShowGroupPanel = false;
            RadGridView1.Size = new Size(254, 265);
            RadGridView1.TabIndex = 2;
            RadGridView1.Text = "RadGridView1";

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(254, 313);
            Controls.Add(RadGridView1);
            Controls.Add(RadIconTextBox1);
            Controls.Add(RadStatusStrip1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "FrmInboundLinks";
            RootElement.ApplyShapeToControl = true;
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "FrmInboundLinks";

            ((ISupportInitialize)RadStatusStrip1).EndInit();
            ((ISupportInitialize)RadIconTextBox1).EndInit();
            ((ISupportInitialize)RadGridView1.MasterTemplate).EndInit();
            ((ISupportInitialize)RadGridView1).EndInit();
            ((ISupportInitialize)this).EndInit();
            Load += FrmInboundLinks_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        private void FrmInboundLinks_Load(object sender, EventArgs e)
        {
            CancelButton1.Click += CancelButton1_Click;
            // Escape clicks this hidden button, and setting DialogResult closes a modal form.
            CancelButton = CancelButton1;
            GetSource(null);
        }

        public void GetSource(string search)
        {
            var filtered = new List<InboundLink>();
            foreach (InboundLink link in InboundLinks)
            {
                bool matches = true;
                if (search != null)
                {
                    // Extension matching is case-sensitive, while Type matching ignores case (for
                    // example, "sip" matches "SIP"). An empty search matches every link.
                    matches = link.Extension.Contains(search) || link.Type.ToLower().Contains(search.ToLower());
                }
                if (matches)
                {
                    filtered.Add(link);
                }
            }
            // Each call binds a new list rather than changing the one already bound.
            RadGridView1.DataSource = filtered;
            RadGridView1.BestFitColumns(BestFitColumnMode.DisplayedCells);
            lblTotal.Text = Translations.Translation.GetTranslation("Total") + ": " + filtered.Count.ToString();
        }

        private void RadIconTextBox1_TextChanged(object sender, EventArgs e)
        {
            GetSource(RadIconTextBox1.Text);
        }

        private void CancelButton1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
