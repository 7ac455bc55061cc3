using PhoneConfig;
using PhoneConfig.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VirtualPBXNew.My;

namespace VirtualPBXNew
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmSNOMsetup : Telerik.WinControls.UI.RadForm
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.lblRinger = new Telerik.WinControls.UI.RadLabel();
            this.cmbRinger = new System.Windows.Forms.ComboBox();
            this.chkShowMissedCalls = new Telerik.WinControls.UI.RadCheckBox();
            this.chk24HourFormat = new Telerik.WinControls.UI.RadCheckBox();
            this.chkCallWaiting = new Telerik.WinControls.UI.RadCheckBox();
            this.lblTimeZone = new Telerik.WinControls.UI.RadLabel();
            this.cmbTimeZone = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new Telerik.WinControls.UI.RadLabel();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.btnClear = new Telerik.WinControls.UI.RadButton();
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this.btnExport = new Telerik.WinControls.UI.RadButton();
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            this.btnFill = new Telerik.WinControls.UI.RadButton();
            this.btnFill.Click += new System.EventHandler(this.btnLoad_Click);
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnOK = new Telerik.WinControls.UI.RadButton();
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnOK.ChangeUICues += new System.Windows.Forms.UICuesEventHandler(this.btnOK_ChangeUICues);
            this.FolderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.RadPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.BtnFkCopyToAll = new Telerik.WinControls.UI.RadButton();
            this.BtnFkCopyToAll.Click += new System.EventHandler(this.BtnFkCopyToAll_Click);
            this.Label1 = new System.Windows.Forms.Label();
            this.drpCopyFromSource = new System.Windows.Forms.ComboBox();
            this.drpCopyFromSource.SelectedIndexChanged += new System.EventHandler(this.drpCopyFromSource_SelectedIndexChanged);
            this.btnAutoFillNames = new Telerik.WinControls.UI.RadButton();
            this.btnAutoFillNames.Click += new System.EventHandler(this.btnAutoFillNames_Click);
            this.chkEraseEmptyKeys = new Telerik.WinControls.UI.RadCheckBox();
            this.rpvSnom = new Telerik.WinControls.UI.RadPageView();
            this.rpvSnom.SelectedPageChanged += new System.EventHandler(this.TabControl1_SelectedIndexChanged);
            this.tabPhone = new Telerik.WinControls.UI.RadPageViewPage();
            this.tabKeys = new Telerik.WinControls.UI.RadPageViewPage();
            this.tabSideCar = new Telerik.WinControls.UI.RadPageViewPage();
            this.tabSideCar2 = new Telerik.WinControls.UI.RadPageViewPage();
            this.tabSideCar3 = new Telerik.WinControls.UI.RadPageViewPage();
            ((System.ComponentModel.ISupportInitialize)this.lblRinger).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chkShowMissedCalls).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chk24HourFormat).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chkCallWaiting).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lblTimeZone).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lblLanguage).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnClear).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnExport).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnFill).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnCancel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnOK).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.RadPanel1).BeginInit();
            this.RadPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.BtnFkCopyToAll).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnAutoFillNames).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chkEraseEmptyKeys).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.rpvSnom).BeginInit();
            this.rpvSnom.SuspendLayout();
            this.tabPhone.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // lblRinger
            // 
            this.lblRinger.Location = new System.Drawing.Point(3, 86);
            this.lblRinger.Name = "lblRinger";
            this.lblRinger.Size = new System.Drawing.Size(39, 18);
            this.lblRinger.TabIndex = 17;
            this.lblRinger.Text = "Ringer";
            // 
            // cmbRinger
            // 
            this.cmbRinger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRinger.FormattingEnabled = true;
            this.cmbRinger.Items.AddRange(new object[] {
            "Ringer1",
            "Ringer2",
            "Ringer3",
            "Ringer4",
            "Ringer5",
            "Ringer6",
            "Ringer7",
            "Ringer8",
            "Ringer9",
            "Ringer10",
            "Silent"});
            this.cmbRinger.Location = new System.Drawing.Point(6, 106);
            this.cmbRinger.Name = "cmbRinger";
            this.cmbRinger.Size = new System.Drawing.Size(174, 21);
            this.cmbRinger.TabIndex = 16;
            // 
            // chkShowMissedCalls
            // 
            this.chkShowMissedCalls.Location = new System.Drawing.Point(6, 177);
            this.chkShowMissedCalls.Name = "chkShowMissedCalls";
            this.chkShowMissedCalls.Size = new System.Drawing.Size(112, 18);
            this.chkShowMissedCalls.TabIndex = 15;
            this.chkShowMissedCalls.Text = "Show Missed Calls";
            // 
            // chk24HourFormat
            // 
            this.chk24HourFormat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk24HourFormat.Location = new System.Drawing.Point(6, 131);
            this.chk24HourFormat.Name = "chk24HourFormat";
            this.chk24HourFormat.Size = new System.Drawing.Size(140, 18);
            this.chk24HourFormat.TabIndex = 14;
            this.chk24HourFormat.Text = "Time as 24 Hour Format";
            this.chk24HourFormat.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // chkCallWaiting
            // 
            this.chkCallWaiting.Location = new System.Drawing.Point(6, 154);
            this.chkCallWaiting.Name = "chkCallWaiting";
            this.chkCallWaiting.Size = new System.Drawing.Size(80, 18);
            this.chkCallWaiting.TabIndex = 13;
            this.chkCallWaiting.Text = "Call Waiting";
            // 
            // lblTimeZone
            // 
            this.lblTimeZone.Location = new System.Drawing.Point(3, 44);
            this.lblTimeZone.Name = "lblTimeZone";
            this.lblTimeZone.Size = new System.Drawing.Size(59, 18);
            this.lblTimeZone.TabIndex = 12;
            this.lblTimeZone.Text = "Time Zone";
            // 
            // cmbTimeZone
            // 
            this.cmbTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTimeZone.FormattingEnabled = true;
            this.cmbTimeZone.Items.AddRange(new object[] {
            "IRL-0",
            "DNK+1",
            "ESP+1"});
            this.cmbTimeZone.Location = new System.Drawing.Point(6, 64);
            this.cmbTimeZone.Name = "cmbTimeZone";
            this.cmbTimeZone.Size = new System.Drawing.Size(174, 21);
            this.cmbTimeZone.TabIndex = 11;
            // 
            // lblLanguage
            // 
            this.lblLanguage.Location = new System.Drawing.Point(3, 0);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(55, 18);
            this.lblLanguage.TabIndex = 10;
            this.lblLanguage.Text = "Language";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Items.AddRange(new object[] {
            "Dansk",
            "Deutsch",
            "Francais",
            "English",
            "Espanol",
            "Nederlands",
            "Svenska"});
            this.cmbLanguage.Location = new System.Drawing.Point(6, 20);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(174, 21);
            this.cmbLanguage.TabIndex = 9;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClear.Location = new System.Drawing.Point(115, 5);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(55, 24);
            this.btnClear.TabIndex = 35;
            this.btnClear.Text = "Clear";
            this.btnClear.Visible = false;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExport.Location = new System.Drawing.Point(3, 5);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(56, 24);
            this.btnExport.TabIndex = 34;
            this.btnExport.Text = "Export";
            // 
            // btnFill
            // 
            this.btnFill.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFill.Location = new System.Drawing.Point(59, 5);
            this.btnFill.Name = "btnFill";
            this.btnFill.Size = new System.Drawing.Size(55, 24);
            this.btnFill.TabIndex = 33;
            this.btnFill.Text = "Fill";
            this.btnFill.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(268, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(55, 24);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(329, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(50, 24);
            this.btnOK.TabIndex = 31;
            this.btnOK.Text = "OK";
            // 
            // RadPanel1
            // 
            this.RadPanel1.Controls.Add(this.BtnFkCopyToAll);
            this.RadPanel1.Controls.Add(this.Label1);
            this.RadPanel1.Controls.Add(this.btnOK);
            this.RadPanel1.Controls.Add(this.drpCopyFromSource);
            this.RadPanel1.Controls.Add(this.btnCancel);
            this.RadPanel1.Controls.Add(this.btnAutoFillNames);
            this.RadPanel1.Controls.Add(this.btnClear);
            this.RadPanel1.Controls.Add(this.btnExport);
            this.RadPanel1.Controls.Add(this.btnFill);
            this.RadPanel1.Controls.Add(this.chkEraseEmptyKeys);
            this.RadPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.RadPanel1.Location = new System.Drawing.Point(0, 318);
            this.RadPanel1.Name = "RadPanel1";
            this.RadPanel1.Size = new System.Drawing.Size(382, 57);
            this.RadPanel1.TabIndex = 36;
            // 
            // BtnFkCopyToAll
            // 
            this.BtnFkCopyToAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnFkCopyToAll.Enabled = false;
            this.BtnFkCopyToAll.Location = new System.Drawing.Point(173, 31);
            this.BtnFkCopyToAll.Name = "BtnFkCopyToAll";
            this.BtnFkCopyToAll.Size = new System.Drawing.Size(94, 24);
            this.BtnFkCopyToAll.TabIndex = 39;
            this.BtnFkCopyToAll.Text = "Copy To All";
            this.BtnFkCopyToAll.Visible = false;
            // 
            // Label1
            // 
            this.Label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(7, 36);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(60, 13);
            this.Label1.TabIndex = 38;
            this.Label1.Text = "Copy from";
            // 
            // drpCopyFromSource
            // 
            this.drpCopyFromSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.drpCopyFromSource.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.drpCopyFromSource.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.drpCopyFromSource.FormattingEnabled = true;
            this.drpCopyFromSource.Location = new System.Drawing.Point(73, 32);
            this.drpCopyFromSource.Name = "drpCopyFromSource";
            this.drpCopyFromSource.Size = new System.Drawing.Size(97, 21);
            this.drpCopyFromSource.TabIndex = 16;
            // 
            // btnAutoFillNames
            // 
            this.btnAutoFillNames.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAutoFillNames.Location = new System.Drawing.Point(171, 5);
            this.btnAutoFillNames.Name = "btnAutoFillNames";
            this.btnAutoFillNames.Size = new System.Drawing.Size(94, 24);
            this.btnAutoFillNames.TabIndex = 35;
            this.btnAutoFillNames.Text = "Auto Fill Names";
            this.btnAutoFillNames.Visible = false;
            // 
            // chkEraseEmptyKeys
            // 
            this.chkEraseEmptyKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkEraseEmptyKeys.Location = new System.Drawing.Point(273, 34);
            this.chkEraseEmptyKeys.Name = "chkEraseEmptyKeys";
            this.chkEraseEmptyKeys.Size = new System.Drawing.Size(106, 18);
            this.chkEraseEmptyKeys.TabIndex = 13;
            this.chkEraseEmptyKeys.Text = "Erase empty keys";
            // 
            // rpvSnom
            // 
            this.rpvSnom.Controls.Add(this.tabPhone);
            this.rpvSnom.Controls.Add(this.tabKeys);
            this.rpvSnom.Controls.Add(this.tabSideCar);
            this.rpvSnom.Controls.Add(this.tabSideCar2);
            this.rpvSnom.Controls.Add(this.tabSideCar3);
            this.rpvSnom.DefaultPage = this.tabKeys;
            this.rpvSnom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rpvSnom.Location = new System.Drawing.Point(0, 0);
            this.rpvSnom.Name = "rpvSnom";
            this.rpvSnom.SelectedPage = this.tabPhone;
            this.rpvSnom.Size = new System.Drawing.Size(382, 318);
            this.rpvSnom.TabIndex = 37;
            ((Telerik.WinControls.UI.RadPageViewStripElement)this.rpvSnom.GetChildAt(0)).StripButtons = (Telerik.WinControls.UI.StripViewButtons)(-1);
            ((Telerik.WinControls.UI.RadPageViewStripElement)this.rpvSnom.GetChildAt(0)).ItemAlignment = Telerik.WinControls.UI.StripViewItemAlignment.Near;
            ((Telerik.WinControls.UI.RadPageViewStripElement)this.rpvSnom.GetChildAt(0)).ItemFitMode = Telerik.WinControls.UI.StripViewItemFitMode.ShrinkAndFill;
            ((Telerik.WinControls.UI.RadPageViewElement)((Telerik.WinControls.UI.RadPageViewStripElement)this.rpvSnom.GetChildAt(0))).ItemDragMode = Telerik.WinControls.UI.PageViewItemDragMode.Preview;
            // 
            // tabPhone
            // 
            this.tabPhone.Controls.Add(this.lblRinger);
            this.tabPhone.Controls.Add(this.lblLanguage);
            this.tabPhone.Controls.Add(this.cmbRinger);
            this.tabPhone.Controls.Add(this.cmbLanguage);
            this.tabPhone.Controls.Add(this.chkShowMissedCalls);
            this.tabPhone.Controls.Add(this.cmbTimeZone);
            this.tabPhone.Controls.Add(this.chk24HourFormat);
            this.tabPhone.Controls.Add(this.lblTimeZone);
            this.tabPhone.Controls.Add(this.chkCallWaiting);
            this.tabPhone.Image = My.Resources.Resources.Phone_14;
            this.tabPhone.ItemSize = new SizeF(68f, 36f);
            this.tabPhone.Location = new System.Drawing.Point(10, 45);
            this.tabPhone.Name = "tabPhone";
            this.tabPhone.Size = new System.Drawing.Size(361, 262);
            this.tabPhone.Text = "Phone";
            // 
            // tabKeys
            // 
            this.tabKeys.Image = My.Resources.Resources.functionKeys;
            this.tabKeys.ItemSize = new SizeF(75f, 36f);
            this.tabKeys.Location = new System.Drawing.Point(10, 45);
            this.tabKeys.Name = "tabKeys";
            this.tabKeys.Size = new System.Drawing.Size(361, 262);
            this.tabKeys.Text = "Function Keys";
            // 
            // tabSideCar
            // 
            this.tabSideCar.AutoScroll = true;
            this.tabSideCar.Image = My.Resources.Resources.sidecar;
            this.tabSideCar.ItemSize = new SizeF(75f, 36f);
            this.tabSideCar.Location = new System.Drawing.Point(10, 45);
            this.tabSideCar.Name = "tabSideCar";
            this.tabSideCar.Size = new System.Drawing.Size(361, 262);
            this.tabSideCar.Text = "Side Car 1";
            // 
            // tabSideCar2
            // 
            this.tabSideCar2.AutoScroll = true;
            this.tabSideCar2.Image = My.Resources.Resources.sidecar;
            this.tabSideCar2.ItemSize = new SizeF(75f, 36f);
            this.tabSideCar2.Location = new System.Drawing.Point(10, 45);
            this.tabSideCar2.Name = "tabSideCar2";
            this.tabSideCar2.Size = new System.Drawing.Size(361, 262);
            this.tabSideCar2.Text = "Side Car 2";
            // 
            // tabSideCar3
            // 
            this.tabSideCar3.AutoScroll = true;
            this.tabSideCar3.Image = My.Resources.Resources.sidecar;
            this.tabSideCar3.ItemSize = new SizeF(75f, 36f);
            this.tabSideCar3.Location = new System.Drawing.Point(10, 45);
            this.tabSideCar3.Name = "tabSideCar3";
            this.tabSideCar3.Size = new System.Drawing.Size(361, 262);
            this.tabSideCar3.Text = "Side Car 3";
            // 
            // frmSNOMsetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(382, 375);
            this.Controls.Add(this.rpvSnom);
            this.Controls.Add(this.RadPanel1);
            this.Name = "frmSNOMsetup";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SNOM Setup";
            this.Load += new System.EventHandler(this.frm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSNOMsetup_FormClosing);
            this.Shown += new System.EventHandler(this.frmSNOMsetup_Shown);
            this.Click += new System.EventHandler(this.frmSNOMsetup_Click);
            ((System.ComponentModel.ISupportInitialize)this.lblRinger).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chkShowMissedCalls).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chk24HourFormat).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chkCallWaiting).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lblTimeZone).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lblLanguage).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnClear).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnExport).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnFill).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnCancel).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnOK).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.RadPanel1).EndInit();
            this.RadPanel1.ResumeLayout(false);
            this.RadPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.BtnFkCopyToAll).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnAutoFillNames).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chkEraseEmptyKeys).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.rpvSnom).EndInit();
            this.rpvSnom.ResumeLayout(false);
            this.tabPhone.ResumeLayout(false);
            this.tabPhone.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }

        internal Telerik.WinControls.UI.RadLabel lblRinger;
        internal System.Windows.Forms.ComboBox cmbRinger;
        internal Telerik.WinControls.UI.RadCheckBox chkShowMissedCalls;
        internal Telerik.WinControls.UI.RadCheckBox chk24HourFormat;
        internal Telerik.WinControls.UI.RadCheckBox chkCallWaiting;
        internal Telerik.WinControls.UI.RadLabel lblTimeZone;
        internal System.Windows.Forms.ComboBox cmbTimeZone;
        internal Telerik.WinControls.UI.RadLabel lblLanguage;
        internal System.Windows.Forms.ComboBox cmbLanguage;
        internal Telerik.WinControls.UI.RadButton btnClear;
        internal Telerik.WinControls.UI.RadButton btnExport;
        internal Telerik.WinControls.UI.RadButton btnFill;
        internal Telerik.WinControls.UI.RadButton btnCancel;
        internal Telerik.WinControls.UI.RadButton btnOK;
        internal System.Windows.Forms.FolderBrowserDialog FolderBrowserDialog1;
        internal Telerik.WinControls.UI.RadPanel RadPanel1;
        internal Telerik.WinControls.UI.RadPageView rpvSnom;
        internal Telerik.WinControls.UI.RadPageViewPage tabPhone;
        internal Telerik.WinControls.UI.RadPageViewPage tabKeys;
        internal Telerik.WinControls.UI.RadButton btnAutoFillNames;
        internal Telerik.WinControls.UI.RadPageViewPage tabSideCar;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.ComboBox drpCopyFromSource;
        internal Telerik.WinControls.UI.RadCheckBox chkEraseEmptyKeys;
        internal Telerik.WinControls.UI.RadButton BtnFkCopyToAll;

        internal Telerik.WinControls.UI.RadPageViewPage tabSideCar2;
        internal Telerik.WinControls.UI.RadPageViewPage tabSideCar3;
    }
}
