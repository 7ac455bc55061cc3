namespace jalvoTra
{
    partial class frmRadSendMail
    {
        /// <summary>
        /// Lays out the mail form: the header panel (From, To, Cc, Bcc, Subject, attached files and
        /// the Send/attach buttons) above the body editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rPnlMailInfo = new Telerik.WinControls.UI.RadPanel();
            this.radButton1 = new Telerik.WinControls.UI.RadButton();
            this.txtFrom = new Telerik.WinControls.UI.RadAutoCompleteBox();
            this.radButtonTo = new Telerik.WinControls.UI.RadButton();
            this.txtTo = new Telerik.WinControls.UI.RadAutoCompleteBox();
            this.radButtonCc = new Telerik.WinControls.UI.RadButton();
            this.txtCC = new Telerik.WinControls.UI.RadAutoCompleteBox();
            this.radButton2 = new Telerik.WinControls.UI.RadButton();
            this.txtBcc = new Telerik.WinControls.UI.RadAutoCompleteBox();
            this.radLabelSubject = new Telerik.WinControls.UI.RadLabel();
            this.txtSubject = new Telerik.WinControls.UI.RadTextBoxControl();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.txtFiles = new Telerik.WinControls.UI.RadAutoCompleteBox();
            this.btnAddFile = new Telerik.WinControls.UI.RadButton();
            this.btnSend = new Telerik.WinControls.UI.RadButton();
            this.MailMarkupEditor = new elbeLix.DevHtmlEditor();
            this.rPnlMailInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // rPnlMailInfo
            // 
            this.rPnlMailInfo.Controls.Add(this.btnSend);
            this.rPnlMailInfo.Controls.Add(this.btnAddFile);
            this.rPnlMailInfo.Controls.Add(this.txtFiles);
            this.rPnlMailInfo.Controls.Add(this.radLabel1);
            this.rPnlMailInfo.Controls.Add(this.txtSubject);
            this.rPnlMailInfo.Controls.Add(this.radLabelSubject);
            this.rPnlMailInfo.Controls.Add(this.txtBcc);
            this.rPnlMailInfo.Controls.Add(this.radButton2);
            this.rPnlMailInfo.Controls.Add(this.txtCC);
            this.rPnlMailInfo.Controls.Add(this.radButtonCc);
            this.rPnlMailInfo.Controls.Add(this.txtTo);
            this.rPnlMailInfo.Controls.Add(this.radButtonTo);
            this.rPnlMailInfo.Controls.Add(this.txtFrom);
            this.rPnlMailInfo.Controls.Add(this.radButton1);
            this.rPnlMailInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.rPnlMailInfo.Location = new System.Drawing.Point(0, 0);
            this.rPnlMailInfo.Name = "rPnlMailInfo";
            this.rPnlMailInfo.Size = new System.Drawing.Size(800, 190);
            this.rPnlMailInfo.TabIndex = 0;
            // 
            // radButton1
            // 
            this.radButton1.Location = new System.Drawing.Point(90, 8);
            this.radButton1.Name = "radButton1";
            this.radButton1.Size = new System.Drawing.Size(60, 22);
            this.radButton1.TabStop = false;
            this.radButton1.Text = "From";
            // 
            // txtFrom
            // 
            this.txtFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFrom.Location = new System.Drawing.Point(156, 8);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.Size = new System.Drawing.Size(632, 22);
            this.txtFrom.TabIndex = 1;
            // 
            // radButtonTo
            // 
            this.radButtonTo.Location = new System.Drawing.Point(90, 36);
            this.radButtonTo.Name = "radButtonTo";
            this.radButtonTo.Size = new System.Drawing.Size(60, 22);
            this.radButtonTo.TabStop = false;
            this.radButtonTo.Text = "To";
            // 
            // txtTo
            // 
            this.txtTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTo.Location = new System.Drawing.Point(156, 36);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(632, 22);
            this.txtTo.TabIndex = 2;
            // 
            // radButtonCc
            // 
            this.radButtonCc.Location = new System.Drawing.Point(90, 64);
            this.radButtonCc.Name = "radButtonCc";
            this.radButtonCc.Size = new System.Drawing.Size(60, 22);
            this.radButtonCc.TabStop = false;
            this.radButtonCc.Text = "Cc";
            // 
            // txtCC
            // 
            this.txtCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCC.Location = new System.Drawing.Point(156, 64);
            this.txtCC.Name = "txtCC";
            this.txtCC.Size = new System.Drawing.Size(632, 22);
            this.txtCC.TabIndex = 3;
            // 
            // radButton2
            // 
            this.radButton2.Location = new System.Drawing.Point(90, 92);
            this.radButton2.Name = "radButton2";
            this.radButton2.Size = new System.Drawing.Size(60, 22);
            this.radButton2.TabStop = false;
            this.radButton2.Text = "Bcc";
            // 
            // txtBcc
            // 
            this.txtBcc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBcc.Location = new System.Drawing.Point(156, 92);
            this.txtBcc.Name = "txtBcc";
            this.txtBcc.Size = new System.Drawing.Size(632, 22);
            this.txtBcc.TabIndex = 4;
            // 
            // radLabelSubject
            // 
            this.radLabelSubject.Location = new System.Drawing.Point(90, 122);
            this.radLabelSubject.Name = "radLabelSubject";
            this.radLabelSubject.Size = new System.Drawing.Size(60, 18);
            this.radLabelSubject.Text = "Subject";
            // 
            // txtSubject
            // 
            this.txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSubject.Location = new System.Drawing.Point(156, 120);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(632, 22);
            this.txtSubject.TabIndex = 5;
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(90, 152);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(60, 18);
            this.radLabel1.Text = "Attached";
            // 
            // txtFiles
            // 
            this.txtFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFiles.Location = new System.Drawing.Point(156, 148);
            this.txtFiles.Name = "txtFiles";
            this.txtFiles.Size = new System.Drawing.Size(596, 34);
            this.txtFiles.TabIndex = 6;
            this.txtFiles.DoubleClick += new System.EventHandler(this.txtFiles_DoubleClick);
            // 
            // btnAddFile
            // 
            this.btnAddFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddFile.Location = new System.Drawing.Point(758, 148);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(30, 34);
            this.btnAddFile.TabIndex = 7;
            this.btnAddFile.Text = "...";
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(8, 8);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(74, 106);
            this.btnSend.TabIndex = 0;
            this.btnSend.Text = "Send";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // MailMarkupEditor
            // 
            this.MailMarkupEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.MailMarkupEditor.Location = new System.Drawing.Point(0, 190);
            this.MailMarkupEditor.Name = "MailMarkupEditor";
            this.MailMarkupEditor.Size = new System.Drawing.Size(800, 360);
            this.MailMarkupEditor.TabIndex = 1;
            // 
            // frmRadSendMail
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 550);
            this.Controls.Add(this.MailMarkupEditor);
            this.Controls.Add(this.rPnlMailInfo);
            this.Name = "frmRadSendMail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Send mail";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRadSendMail_FormClosing);
            this.Load += new System.EventHandler(this.frmRadSendMail_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmRadSendMail_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmRadSendMail_DragEnter);
            this.rPnlMailInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
