/*
 * Shows a dialog where an employee picks a future date and time for a scheduled closure and, if
 * permitted, whether whitelabel users close too. The constructor builds the controls, shows the
 * checkbox only if the token check allows it, limits the picker and translates the captions. The
 * Create handler then copies the choices into CloseDate and RemoveWLUsers, which the caller reads
 * once the dialog returns OK.
 */
using Authentication;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer;
using Telerik.WinControls.UI;
using Translations;

namespace jalvano
{
    public class frmEmployeePlanEvent : RadForm
    {
        private RadLabel radDateLabel;
        private RadDateTimePicker dtpScheduledCloseDate;
        private RadButton btnCreate;
        private RadButton btnClose;
        private RadCheckBox checkRemoveWL;
        private IContainer components = null;

        /// <summary>
        /// Filled only by the Create handler, and always in UTC.
        /// </summary>
        public DateTime CloseDate { get; set; }
        public bool RemoveWLUsers { get; set; }

        public frmEmployeePlanEvent(ITokenManager tokenManager)
        {

            InitializeComponent();

            // The checkbox stays hidden unless the token manager grants this function, so without
            // that right RemoveWLUsers is always false.
            if (tokenManager.ValidateEmployeeAccessToFunction(10137))
            {
                checkRemoveWL.Visible = true;
            }
            else
            {
                checkRemoveWL.Visible = false;
            }
            dtpScheduledCloseDate.Format = DateTimePickerFormat.Custom;
            dtpScheduledCloseDate.CustomFormat = "dd/MM/yyyy HH:mm";
            dtpScheduledCloseDate.DateTimePickerElement.ShowTimePicker = true;
            dtpScheduledCloseDate.DateTimePickerElement.CalendarSize = new Size(400, 300);
            // The earliest selectable moment is one hour after the form was built, so a form
            // opened at 09:30 starts at 10:30.
            dtpScheduledCloseDate.MinDate = DateTime.Now.AddHours(1);

            // The text set in InitializeComponent is passed in as the lookup text, so these lines
            // must run after it.
            radDateLabel.Text = Translation.GetTranslation(radDateLabel.Text);
            btnClose.Text = Translation.GetTranslation(btnClose.Text);
            btnCreate.Text = Translation.GetTranslation(btnCreate.Text);
            checkRemoveWL.Text = Translation.GetTranslation(checkRemoveWL.Text);
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            RemoveWLUsers = checkRemoveWL.Checked;
            // The picker value is treated as local time, so at UTC+1 a choice of 14:00 is stored
            // as 13:00.
            CloseDate = dtpScheduledCloseDate.Value.ToUniversalTime();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmEmployeePlanEvent));
            this.radDateLabel = new RadLabel();
            this.dtpScheduledCloseDate = new RadDateTimePicker();
            this.btnCreate = new RadButton();
            this.btnClose = new RadButton();
            this.checkRemoveWL = new RadCheckBox();
            ((ISupportInitialize)(this.radDateLabel)).BeginInit();
            ((ISupportInitialize)(this.dtpScheduledCloseDate)).BeginInit();
            ((ISupportInitialize)(this.btnCreate)).BeginInit();
            ((ISupportInitialize)(this.btnClose)).BeginInit();
            ((ISupportInitialize)(this.checkRemoveWL)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radDateLabel
            // 
            this.radDateLabel.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.radDateLabel.Location = new Point(12, 10);
            this.radDateLabel.Name = "radDateLabel";
            this.radDateLabel.Size = new Size(118, 18);
            this.radDateLabel.TabIndex = 33;
            this.radDateLabel.Tag = "";
            this.radDateLabel.Text = "Employee Close Date";
            // 
            // dtpScheduledCloseDate
            // 
            this.dtpScheduledCloseDate.Location = new Point(12, 33);
            this.dtpScheduledCloseDate.Name = "dtpScheduledCloseDate";
            this.dtpScheduledCloseDate.Size = new Size(200, 20);
            this.dtpScheduledCloseDate.TabIndex = 34;
            this.dtpScheduledCloseDate.TabStop = false;
            this.dtpScheduledCloseDate.Text = "3. december 2019";
            this.dtpScheduledCloseDate.Value = new DateTime(2019, 12, 3, 14, 7, 58, 827);
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCreate.DialogResult = DialogResult.OK;
            this.btnCreate.ImageAlignment = ContentAlignment.MiddleCenter;
            this.btnCreate.Location = new Point(12, 108);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new Size(118, 24);
            this.btnCreate.TabIndex = 36;
            this.btnCreate.Text = "Schedule Closure";
            this.btnCreate.TextAlignment = ContentAlignment.MiddleLeft;
            this.btnCreate.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.ImageAlignment = ContentAlignment.MiddleCenter;
            this.btnClose.Location = new Point(136, 108);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(76, 24);
            this.btnClose.TabIndex = 35;
            this.btnClose.Text = "Cancel";
            this.btnClose.TextAlignment = ContentAlignment.MiddleLeft;
            this.btnClose.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // checkRemoveWL
            // 
            this.checkRemoveWL.Location = new Point(12, 70);
            this.checkRemoveWL.Name = "checkRemoveWL";
            this.checkRemoveWL.Size = new Size(139, 18);
            this.checkRemoveWL.TabIndex = 37;
            this.checkRemoveWL.Text = "Close Whitelabel Users?";
            this.checkRemoveWL.Visible = false;
            // 
            // frmEmployeePlanEvent
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(228, 144);
            this.Controls.Add(this.checkRemoveWL);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.radDateLabel);
            this.Controls.Add(this.dtpScheduledCloseDate);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmEmployeePlanEvent";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmEmployeePlanEvent";
            ((ISupportInitialize)(this.radDateLabel)).EndInit();
            ((ISupportInitialize)(this.dtpScheduledCloseDate)).EndInit();
            ((ISupportInitialize)(this.btnCreate)).EndInit();
            ((ISupportInitialize)(this.btnClose)).EndInit();
            ((ISupportInitialize)(this.checkRemoveWL)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
