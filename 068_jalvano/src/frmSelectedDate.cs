/*
 * Lets the user pick From and To dates that are kept in order, and hands them to the funct
 * callback. While the callback runs on a BackgroundWorker, the inputs are disabled and a waiting
 * bar covers the OK button. The completion handler runs back on the UI thread, enables the inputs
 * again and closes the dialog. Before changing picker values, both ValueChanged and btnOk_Click
 * detach the ValueChanged handler from both pickers, so their own assignments do not re-enter it.
 */
using System;
using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Translations;
using TranslationsWinForm;

namespace jalvano
{
    /// <summary>
    /// Date range picker. OK passes the chosen From/To to funct, then the dialog closes; an error
    /// funct throws is shown first.
    /// </summary>
    public class frmSelectedDate : RadForm
    {
        BackgroundWorker bgw;
        private RadLabel lblFrom;
        private RadDateTimePicker dtFrom;
        private RadLabel lblTo;
        private RadDateTimePicker dtTo;
        private RadButton btnOk;
        private RadWaitingBar rwbProccess;
        /// <summary>
        /// Must be set before OK is pressed. It runs on a worker thread, so it cannot use controls
        /// directly. If it is null, the call throws and the exception arrives in the completion
        /// handler as e.Error.
        /// </summary>
        public Action<DateTime,DateTime> funct = null;
        private IContainer components = null;

        public frmSelectedDate()
        {
            this.Owner = jalvoTra.RadMain.Instance;
            InitializeComponent();
            bgw = new BackgroundWorker();
            bgw.DoWork += new DoWorkEventHandler(bgw_DoWork);
            bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted);
        }

        void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs on the UI thread, so the controls can be enabled again here.
            dtFrom.Enabled = dtTo.Enabled = btnOk.Enabled = true;

            rwbProccess.Visible = false;
            rwbProccess.StopWaiting();
            jalvoTra.Helper.ShowException(e.Error);
            this.Close();
        }

        void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            DateTime[] range = (DateTime[])e.Argument;
            funct(range[0], range[1]);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            dtTo.ValueChanged -= new System.EventHandler(this.ValueChanged);
            dtFrom.ValueChanged -= new System.EventHandler(this.ValueChanged);

            if (dtFrom.Value > dtTo.Value) dtTo.Value = dtFrom.Value;
            dtTo.ValueChanged += new System.EventHandler(this.ValueChanged);

            dtFrom.ValueChanged += new System.EventHandler(this.ValueChanged);

            rwbProccess.Visible = true;
            rwbProccess.StartWaiting();
            dtFrom.Enabled = dtTo.Enabled = btnOk.Enabled = false;
            // The dates are read here on the UI thread and passed as the worker argument; DoWork
            // reads them as elements 0 and 1.
            bgw.RunWorkerAsync(new DateTime[] { dtFrom.Value, dtTo.Value });
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }


        private void frmSelectedDate_Load(object sender, EventArgs e)
        {
            FormTranslations.TranslateForm(this);
            Translation.GetTranslation(rwbProccess.Text);
        }

        private void ValueChanged(Object sender, EventArgs e)
        {
            dtTo.ValueChanged -= new System.EventHandler(this.ValueChanged);
            dtFrom.ValueChanged -= new System.EventHandler(this.ValueChanged);

                    // If To was moved before From, From is pulled down to To. If From was moved
                    // past To, the check below pulls To up to From.
                    if (sender.Equals(dtTo))
                    {
                        if (dtTo.Value < dtFrom.Value)
                        {

                            dtFrom.SetToNullValue();
                            dtFrom.Value = dtTo.Value;

                        }
                    }
                    if (dtTo.Value < dtFrom.Value)
                    {

                        dtTo.SetToNullValue();
                        dtTo.Value = dtFrom.Value;

                    }

            dtTo.ValueChanged += new System.EventHandler(this.ValueChanged);
            dtFrom.ValueChanged += new System.EventHandler(this.ValueChanged);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnOk and rwbProccess share the same location and size, so the waiting bar shown during
        /// work takes the place of the OK button. AcceptButton makes Enter press OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFrom = new Telerik.WinControls.UI.RadLabel();
            this.dtFrom = new Telerik.WinControls.UI.RadDateTimePicker();
            this.lblTo = new Telerik.WinControls.UI.RadLabel();
            this.dtTo = new Telerik.WinControls.UI.RadDateTimePicker();
            this.btnOk = new Telerik.WinControls.UI.RadButton();
            this.rwbProccess = new Telerik.WinControls.UI.RadWaitingBar();
            ((System.ComponentModel.ISupportInitialize)(this.lblFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rwbProccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFrom
            // 
            this.lblFrom.Location = new System.Drawing.Point(40, 12);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(32, 18);
            this.lblFrom.TabIndex = 0;
            this.lblFrom.Text = "From";
            // 
            // dtFrom
            // 
            this.dtFrom.Location = new System.Drawing.Point(40, 34);
            this.dtFrom.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtFrom.Name = "dtFrom";
            this.dtFrom.Size = new System.Drawing.Size(164, 20);
            this.dtFrom.TabIndex = 1;
            this.dtFrom.TabStop = false;
            this.dtFrom.Text = "28 Nisan 2014 Pazartesi";
            this.dtFrom.Value = new System.DateTime(2014, 4, 28, 10, 10, 53, 614);
            this.dtFrom.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(40, 62);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(19, 18);
            this.lblTo.TabIndex = 0;
            this.lblTo.Text = "To";
            // 
            // dtTo
            // 
            this.dtTo.Location = new System.Drawing.Point(40, 84);
            this.dtTo.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtTo.Name = "dtTo";
            this.dtTo.Size = new System.Drawing.Size(164, 20);
            this.dtTo.TabIndex = 2;
            this.dtTo.TabStop = false;
            this.dtTo.Text = "28 Nisan 2014 Pazartesi";
            this.dtTo.Value = new System.DateTime(2014, 4, 28, 10, 10, 53, 614);
            this.dtTo.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(40, 110);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(164, 24);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // rwbProccess
            // 
            this.rwbProccess.Location = new System.Drawing.Point(40, 110);
            this.rwbProccess.Name = "rwbProccess";
            this.rwbProccess.ShowText = true;
            this.rwbProccess.Size = new System.Drawing.Size(164, 24);
            this.rwbProccess.TabIndex = 0;
            this.rwbProccess.Text = "Waiting...";
            this.rwbProccess.Visible = false;
            this.rwbProccess.WaitingSpeed = 100;
            this.rwbProccess.WaitingStep = 5;
            // 
            // frmSelectedDate
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 146);
            this.Controls.Add(this.rwbProccess);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.dtTo);
            this.Controls.Add(this.dtFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.lblFrom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectedDate";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Dates";
            this.ThemeName = "ControlDefault";
            this.Load += new System.EventHandler(this.frmSelectedDate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lblFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rwbProccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
