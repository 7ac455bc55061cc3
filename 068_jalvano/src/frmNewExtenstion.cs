/*
 * Asks the user for a replacement extension number when a proposed one already exists in another
 * table. The static ShowDialog first reports the clash, then opens the form modally and returns
 * the spinner value as text on OK, or null otherwise. OK accepts only a positive number that the
 * database function checkCompanyExtension reports as unused for the company.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using jalvoTra;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

namespace jalvano
{
    public class frmNewExtenstion : RadForm
    {
        private int company;
        private RadSpinEditor spinEditorExtension;
        private RadButton btnOkay;
        private RadGroupBox radGroupBox1;
        private System.Windows.Forms.Panel panel1;
        private string caption = null;
        private System.ComponentModel.IContainer components = null;

        public frmNewExtenstion(int company)
        {
            this.InitializeComponent();
            this.company = company;

        }

        /// <summary>
        /// The caption is kept on the instance so that any later clash found in btnOkay_Click uses
        /// the same title.
        /// </summary>
        public static string ShowDialog(int company, string tableName, string newExtension, string caption)
        {
            ShowErrorMessage(tableName, newExtension, caption);
            var frmExtension = new frmNewExtenstion(company);
            frmExtension.caption = caption;
            if (frmExtension.ShowDialog(RadMain.Instance) == DialogResult.OK)
                return frmExtension.spinEditorExtension.Value.ToString();
            else
                return null;
        }

        private void frmExtenstionManual_Load(object sender, EventArgs e)
        {
            TranslationsWinForm.FormTranslations.TranslateForm(this);
        }

        private void btnOkay_Click(object sender, EventArgs e)
        {
       
            // Negative values are rejected here too, not only zero.
            if (spinEditorExtension.Value <= 0)
            {
                RadMessageBox.Show(this, "Extension can not be zero !", "", MessageBoxButtons.OK,RadMessageIcon.Error );
                return;
            }
            else
            {
                // The source table is always passed as "Mobile". A non-empty result names the
                // table that already holds the extension.
                string checkedTableName = GetExtensionTable(company, spinEditorExtension.Value.ToString(), "Mobile");
                if (!string.IsNullOrWhiteSpace(checkedTableName))
                {
                    // The dialog stays open after the error so the user can pick another number.
                    ShowErrorMessage(checkedTableName, spinEditorExtension.Value.ToString(), caption);
                    return;
                }
            }

            // Setting DialogResult closes the modal form and makes ShowDialog return the value.
            this.DialogResult = DialogResult.OK;

        }



        private static string GetExtensionTable(int company, string extension, string sourceTable)
        {
            DataTable dt = MDIMain.GetDataTable("SELECT dbo.checkCompanyExtension(@Company,@Extension,@SourceTable) ", "@Company", "@Extension", "@SourceTable", company, extension, sourceTable);
            // Reads the single scalar cell. A DBNull result converts to an empty string and counts
            // as free.
            return dt.Rows[0][0].ToString();
        }   
        
        private static void ShowErrorMessage(string tableName, string newExtension, string caption)
        {
            // The message is formatted before translation, so the lookup uses the text with the
            // values already filled in.
            string message = Translations.Translation.GetTranslation(string.Format("New Extension ({0}) already exist in other table ({1}) , please set new extenstion manually ", newExtension, tableName));
            caption = Translations.Translation.GetTranslation(caption);
            RadMessageBox.Show(RadMain.Instance, message, caption, MessageBoxButtons.OK, RadMessageIcon.Error);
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
            this.spinEditorExtension = new Telerik.WinControls.UI.RadSpinEditor();
            this.btnOkay = new Telerik.WinControls.UI.RadButton();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditorExtension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // spinEditorExtension
            // 
            this.spinEditorExtension.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spinEditorExtension.Location = new System.Drawing.Point(2, 18);
            this.spinEditorExtension.Maximum = new decimal(new int[] {
            -1486618624,
            232830643,
            0,
            0});
            this.spinEditorExtension.Name = "radSpinEditor1";
            this.spinEditorExtension.Size = new System.Drawing.Size(161, 20);
            this.spinEditorExtension.TabIndex = 0;
            this.spinEditorExtension.TabStop = false;
            // 
            // btnOkay
            // 
            this.btnOkay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOkay.Location = new System.Drawing.Point(109, 3);
            this.btnOkay.Name = "btnOkay";
            this.btnOkay.Size = new System.Drawing.Size(53, 24);
            this.btnOkay.TabIndex = 1;
            this.btnOkay.Text = "OK";
            this.btnOkay.Click += new System.EventHandler(this.btnOkay_Click);
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.spinEditorExtension);
            this.radGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGroupBox1.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.radGroupBox1.HeaderText = "New Extension";
            this.radGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(165, 69);
            this.radGroupBox1.TabIndex = 2;
            this.radGroupBox1.Text = "New Extension";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOkay);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 69);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(165, 32);
            this.panel1.TabIndex = 3;
            // 
            // frmExtenstionManual
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(165, 101);
            this.Controls.Add(this.radGroupBox1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.Name = "frmExtenstionManual";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "";
            this.Load += new System.EventHandler(this.frmExtenstionManual_Load);
            ((System.ComponentModel.ISupportInitialize)(this.spinEditorExtension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            this.radGroupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
