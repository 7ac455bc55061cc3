using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using System.Drawing;

namespace jalvano
{
    partial class frmErpDocumentDetails
    {
        private IContainer components;
        private RadPanel rPnlMailInfo;
        private RadAutoCompleteBox txtTo;
        private RadAutoCompleteBox txtFrom;
        private RadLabel radLabelSubject;
        private RadLabel radLabelBcc;
        private RadLabel radLabelTo;
        private RadLabel radLblFrom;
        private RadLabel radLabel1;
        private RadLabel radLabel2;
        private RadLabel radLabel3;
        private RadDropDownList comBoTrailingDoc;
        private RadLabel radLabel4;
        private RadLabel rlbCreated;
        private RadLabel rlbCreatedUser;
        private RadLabel rlbLastEdit;
        private RadLabel rlbLastEditUser;
        private FlowLayoutPanel flowLayoutPanel1;
        private RadContextMenu radContextMenu;
        private RadMenuItem contexCopy;
        private RadMenuSeparatorItem radMenuSeparatorItem1;
        private RadMenuItem contextDownload;
        private RadMenuItem contextUpload;
        private RadMenuItem contextClear;
        private LinkLabel linkLabelAddFile;

        private RadioButton radioBtnHtml;
        private RadioButton radioBtnTxt;
        private RadLabel radLabel6;
        private TextBox txtCreatedUser;
        private TextBox txtCreated;
        private RadTextBox txtSubject;
        private TextBox txtName;
        private TextBox txtRecordId;
        private TextBox txtUrlTrigger;
        private TextBox txtLastEdit;
        private TextBox txtLastEditUser;
        private RadGroupBox radGroupBoxOptions;
        private RadButton btnTest;
        private RadLabel label1;
        private TextBox txtId;
        private RadAutoCompleteBox txtBcc;
        private RadLabel label3;
        private RadLabel label2;
        private RadDropDownList cmbLanguages;
        private WinHtmlEditor.HTMLEditor htmlEditor1;
        private RadButton btnInsertVariable;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmErpDocumentDetails));
            this.rPnlMailInfo = new Telerik.WinControls.UI.RadPanel();
            this.btnInsertVariable = new Telerik.WinControls.UI.RadButton();
            this.htmlEditor1 = new WinHtmlEditor.HTMLEditor();
            this.radioBtnHtml = new System.Windows.Forms.RadioButton();
            this.label3 = new Telerik.WinControls.UI.RadLabel();
            this.radioBtnTxt = new System.Windows.Forms.RadioButton();
            this.label2 = new Telerik.WinControls.UI.RadLabel();
            this.cmbLanguages = new Telerik.WinControls.UI.RadDropDownList();
            this.txtFrom = new Telerik.WinControls.UI.RadAutoCompleteBox();
            this.txtBcc = new Telerik.WinControls.UI.RadAutoCompleteBox();
            this.txtSubject = new Telerik.WinControls.UI.RadTextBox();
            this.txtTo = new Telerik.WinControls.UI.RadAutoCompleteBox();
            this.radLabelSubject = new Telerik.WinControls.UI.RadLabel();
            this.radLabelBcc = new Telerik.WinControls.UI.RadLabel();
            this.radLabelTo = new Telerik.WinControls.UI.RadLabel();
            this.radLblFrom = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.rlbCreated = new Telerik.WinControls.UI.RadLabel();
            this.rlbCreatedUser = new Telerik.WinControls.UI.RadLabel();
            this.rlbLastEdit = new Telerik.WinControls.UI.RadLabel();
            this.rlbLastEditUser = new Telerik.WinControls.UI.RadLabel();
            this.comBoTrailingDoc = new Telerik.WinControls.UI.RadDropDownList();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtRecordId = new System.Windows.Forms.TextBox();
            this.txtUrlTrigger = new System.Windows.Forms.TextBox();
            this.radLabel6 = new Telerik.WinControls.UI.RadLabel();
            this.linkLabelAddFile = new System.Windows.Forms.LinkLabel();
            this.txtCreated = new System.Windows.Forms.TextBox();
            this.txtCreatedUser = new System.Windows.Forms.TextBox();
            this.txtLastEdit = new System.Windows.Forms.TextBox();
            this.txtLastEditUser = new System.Windows.Forms.TextBox();
            this.radGroupBoxOptions = new Telerik.WinControls.UI.RadGroupBox();
            this.btnTest = new Telerik.WinControls.UI.RadButton();
            this.label1 = new Telerik.WinControls.UI.RadLabel();
            this.txtId = new System.Windows.Forms.TextBox();
            this.radContextMenu = new Telerik.WinControls.UI.RadContextMenu(this.components);
            this.contexCopy = new Telerik.WinControls.UI.RadMenuItem();
            this.radMenuSeparatorItem1 = new Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.contextDownload = new Telerik.WinControls.UI.RadMenuItem();
            this.contextUpload = new Telerik.WinControls.UI.RadMenuItem();
            this.contextClear = new Telerik.WinControls.UI.RadMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rPnlMailInfo)).BeginInit();
            this.rPnlMailInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnInsertVariable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLanguages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBcc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelSubject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelBcc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCreatedUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbLastEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbLastEditUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comBoTrailingDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBoxOptions)).BeginInit();
            this.radGroupBoxOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnTest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radStatusStrip1
            // 
            this.radStatusStrip1.Location = new System.Drawing.Point(0, 294);
            this.radStatusStrip1.Size = new System.Drawing.Size(477, 26);
            // 
            // rPnlMailInfo
            // 
            this.rPnlMailInfo.Controls.Add(this.btnInsertVariable);
            this.rPnlMailInfo.Controls.Add(this.htmlEditor1);
            this.rPnlMailInfo.Controls.Add(this.radioBtnHtml);
            this.rPnlMailInfo.Controls.Add(this.label3);
            this.rPnlMailInfo.Controls.Add(this.radioBtnTxt);
            this.rPnlMailInfo.Controls.Add(this.label2);
            this.rPnlMailInfo.Controls.Add(this.cmbLanguages);
            this.rPnlMailInfo.Controls.Add(this.txtFrom);
            this.rPnlMailInfo.Controls.Add(this.txtBcc);
            this.rPnlMailInfo.Controls.Add(this.txtSubject);
            this.rPnlMailInfo.Controls.Add(this.txtTo);
            this.rPnlMailInfo.Controls.Add(this.radLabelSubject);
            this.rPnlMailInfo.Controls.Add(this.radLabelBcc);
            this.rPnlMailInfo.Controls.Add(this.radLabelTo);
            this.rPnlMailInfo.Controls.Add(this.radLblFrom);
            this.rPnlMailInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rPnlMailInfo.Location = new System.Drawing.Point(0, 0);
            this.rPnlMailInfo.Name = "rPnlMailInfo";
            this.rPnlMailInfo.Size = new System.Drawing.Size(806, 580);
            this.rPnlMailInfo.TabIndex = 15;
            // 
            // btnInsertVariable
            // 
            this.btnInsertVariable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInsertVariable.Location = new System.Drawing.Point(557, 102);
            this.btnInsertVariable.Name = "btnInsertVariable";
            this.btnInsertVariable.Size = new System.Drawing.Size(228, 24);
            this.btnInsertVariable.TabIndex = 24;
            this.btnInsertVariable.Text = "Insert variable";
            this.btnInsertVariable.Click += new System.EventHandler(this.BtnInsertVariable_Click);
            // 
            // htmlEditor1
            // 
            this.htmlEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.htmlEditor1.BodyHTML = ((string)(resources.GetObject("htmlEditor1.BodyHTML")));
            this.htmlEditor1.BodyText = null;
            this.htmlEditor1.HasChanges = true;
            this.htmlEditor1.Location = new System.Drawing.Point(3, 132);
            this.htmlEditor1.Name = "htmlEditor1";
            this.htmlEditor1.ReadOnly = false;
            this.htmlEditor1.Size = new System.Drawing.Size(797, 442);
            this.htmlEditor1.TabIndex = 4;
            // 
            // radioBtnHtml
            // 
            this.radioBtnHtml.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radioBtnHtml.AutoSize = true;
            this.radioBtnHtml.Location = new System.Drawing.Point(634, 42);
            this.radioBtnHtml.Name = "radioBtnHtml";
            this.radioBtnHtml.Size = new System.Drawing.Size(49, 17);
            this.radioBtnHtml.TabIndex = 6;
            this.radioBtnHtml.TabStop = true;
            this.radioBtnHtml.Text = "Html";
            this.radioBtnHtml.UseVisualStyleBackColor = true;
            this.radioBtnHtml.CheckedChanged += new System.EventHandler(this.RadioBtnHtml_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(557, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 18);
            this.label3.TabIndex = 23;
            this.label3.Text = "Email Type";
            // 
            // radioBtnTxt
            // 
            this.radioBtnTxt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radioBtnTxt.AutoSize = true;
            this.radioBtnTxt.Location = new System.Drawing.Point(572, 42);
            this.radioBtnTxt.Name = "radioBtnTxt";
            this.radioBtnTxt.Size = new System.Drawing.Size(45, 17);
            this.radioBtnTxt.TabIndex = 5;
            this.radioBtnTxt.TabStop = true;
            this.radioBtnTxt.Text = "Text";
            this.radioBtnTxt.UseVisualStyleBackColor = true;
            this.radioBtnTxt.CheckedChanged += new System.EventHandler(this.RadioBtnTxt_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(568, 77);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 18);
            this.label2.TabIndex = 23;
            this.label2.Text = "Languages";
            // 
            // cmbLanguages
            // 
            this.cmbLanguages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbLanguages.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.cmbLanguages.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.cmbLanguages.Location = new System.Drawing.Point(634, 73);
            this.cmbLanguages.Name = "cmbLanguages";
            this.cmbLanguages.NullText = "Select a language";
            this.cmbLanguages.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.cmbLanguages.Size = new System.Drawing.Size(151, 23);
            this.cmbLanguages.TabIndex = 7;
            this.cmbLanguages.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.CmbLanguages_SelectedIndexChanged);
            this.cmbLanguages.SelectedIndexChanging += new Telerik.WinControls.UI.Data.PositionChangingEventHandler(this.CmbLanguages_SelectedIndexChanging);
            // 
            // txtFrom
            // 
            this.txtFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFrom.Location = new System.Drawing.Point(64, 12);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.NullText = "<From e-mail>";
            // 
            // 
            // 
            this.txtFrom.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.txtFrom.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.txtFrom.Size = new System.Drawing.Size(474, 24);
            this.txtFrom.TabIndex = 0;
            // 
            // txtBcc
            // 
            this.txtBcc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBcc.Location = new System.Drawing.Point(64, 72);
            this.txtBcc.Name = "txtBcc";
            this.txtBcc.NullText = "<Bcc e-mail>";
            // 
            // 
            // 
            this.txtBcc.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.txtBcc.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.txtBcc.Size = new System.Drawing.Size(474, 24);
            this.txtBcc.TabIndex = 2;
            // 
            // txtSubject
            // 
            this.txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSubject.AutoSize = false;
            this.txtSubject.Location = new System.Drawing.Point(64, 102);
            this.txtSubject.Multiline = true;
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.NullText = "<Subject>";
            this.txtSubject.Size = new System.Drawing.Size(474, 24);
            this.txtSubject.TabIndex = 3;
            this.txtSubject.TextChanged += new System.EventHandler(this.TxtSubject_TextChanged);
            // 
            // txtTo
            // 
            this.txtTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTo.Location = new System.Drawing.Point(64, 42);
            this.txtTo.Name = "txtTo";
            this.txtTo.NullText = "<To e-mail>";
            // 
            // 
            // 
            this.txtTo.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.txtTo.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.txtTo.Size = new System.Drawing.Size(474, 24);
            this.txtTo.TabIndex = 1;
            // 
            // radLabelSubject
            // 
            this.radLabelSubject.Location = new System.Drawing.Point(12, 104);
            this.radLabelSubject.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.radLabelSubject.Name = "radLabelSubject";
            this.radLabelSubject.Size = new System.Drawing.Size(45, 18);
            this.radLabelSubject.TabIndex = 18;
            this.radLabelSubject.Text = "Subject:";
            // 
            // radLabelBcc
            // 
            this.radLabelBcc.Location = new System.Drawing.Point(12, 72);
            this.radLabelBcc.Name = "radLabelBcc";
            this.radLabelBcc.Size = new System.Drawing.Size(30, 18);
            this.radLabelBcc.TabIndex = 16;
            this.radLabelBcc.Text = "Bcc...";
            // 
            // radLabelTo
            // 
            this.radLabelTo.Location = new System.Drawing.Point(12, 42);
            this.radLabelTo.Name = "radLabelTo";
            this.radLabelTo.Size = new System.Drawing.Size(26, 18);
            this.radLabelTo.TabIndex = 17;
            this.radLabelTo.Text = "To...";
            // 
            // radLblFrom
            // 
            this.radLblFrom.Location = new System.Drawing.Point(12, 12);
            this.radLblFrom.Name = "radLblFrom";
            this.radLblFrom.Size = new System.Drawing.Size(39, 18);
            this.radLblFrom.TabIndex = 15;
            this.radLblFrom.Text = "From...";
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(3, 3);
            this.radLabel1.Name = "RadLabel1";
            this.radLabel1.Size = new System.Drawing.Size(36, 18);
            this.radLabel1.TabIndex = 20;
            this.radLabel1.Text = "Name";
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(3, 53);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(37, 18);
            this.radLabel2.TabIndex = 22;
            this.radLabel2.Text = "Rec Id";
            // 
            // radLabel3
            // 
            this.radLabel3.Location = new System.Drawing.Point(3, 103);
            this.radLabel3.Name = "RadLabel3";
            this.radLabel3.Size = new System.Drawing.Size(60, 18);
            this.radLabel3.TabIndex = 24;
            this.radLabel3.Text = "Url Trigger";
            // 
            // rlbCreated
            // 
            this.rlbCreated.Location = new System.Drawing.Point(3, 240);
            this.rlbCreated.Name = "RlbCreated";
            this.rlbCreated.Size = new System.Drawing.Size(45, 18);
            this.rlbCreated.TabIndex = 152;
            this.rlbCreated.Text = "Created";
            // 
            // rlbCreatedUser
            // 
            this.rlbCreatedUser.Location = new System.Drawing.Point(3, 290);
            this.rlbCreatedUser.Name = "RlbCreatedUser";
            this.rlbCreatedUser.Size = new System.Drawing.Size(68, 18);
            this.rlbCreatedUser.TabIndex = 153;
            this.rlbCreatedUser.Text = "CreatedUser";
            // 
            // rlbLastEdit
            // 
            this.rlbLastEdit.Location = new System.Drawing.Point(3, 340);
            this.rlbLastEdit.Name = "RlbLastEdit";
            this.rlbLastEdit.Size = new System.Drawing.Size(45, 18);
            this.rlbLastEdit.TabIndex = 154;
            this.rlbLastEdit.Text = "Lastedit";
            // 
            // rlbLastEditUser
            // 
            this.rlbLastEditUser.Location = new System.Drawing.Point(3, 390);
            this.rlbLastEditUser.Name = "rlbLastEditUser";
            this.rlbLastEditUser.Size = new System.Drawing.Size(68, 18);
            this.rlbLastEditUser.TabIndex = 155;
            this.rlbLastEditUser.Text = "LasteditUser";
            // 
            // comBoTrailingDoc
            // 
            this.comBoTrailingDoc.Location = new System.Drawing.Point(3, 177);
            this.comBoTrailingDoc.Name = "comBoTrailingDoc";
            this.comBoTrailingDoc.Size = new System.Drawing.Size(193, 20);
            this.comBoTrailingDoc.TabIndex = 12;
            // 
            // radLabel4
            // 
            this.radLabel4.Location = new System.Drawing.Point(3, 153);
            this.radLabel4.Name = "RadLabel4";
            this.radLabel4.Size = new System.Drawing.Size(98, 18);
            this.radLabel4.TabIndex = 25;
            this.radLabel4.Text = "Trailing Document";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Controls.Add(this.radLabel1);
            this.flowLayoutPanel1.Controls.Add(this.txtName);
            this.flowLayoutPanel1.Controls.Add(this.radLabel2);
            this.flowLayoutPanel1.Controls.Add(this.txtRecordId);
            this.flowLayoutPanel1.Controls.Add(this.radLabel3);
            this.flowLayoutPanel1.Controls.Add(this.txtUrlTrigger);
            this.flowLayoutPanel1.Controls.Add(this.radLabel4);
            this.flowLayoutPanel1.Controls.Add(this.comBoTrailingDoc);
            this.flowLayoutPanel1.Controls.Add(this.radLabel6);
            this.flowLayoutPanel1.Controls.Add(this.linkLabelAddFile);
            this.flowLayoutPanel1.Controls.Add(this.rlbCreated);
            this.flowLayoutPanel1.Controls.Add(this.txtCreated);
            this.flowLayoutPanel1.Controls.Add(this.rlbCreatedUser);
            this.flowLayoutPanel1.Controls.Add(this.txtCreatedUser);
            this.flowLayoutPanel1.Controls.Add(this.rlbLastEdit);
            this.flowLayoutPanel1.Controls.Add(this.txtLastEdit);
            this.flowLayoutPanel1.Controls.Add(this.rlbLastEditUser);
            this.flowLayoutPanel1.Controls.Add(this.txtLastEditUser);
            this.flowLayoutPanel1.Controls.Add(this.radGroupBoxOptions);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(806, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(227, 580);
            this.flowLayoutPanel1.TabIndex = 17;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(3, 27);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(193, 20);
            this.txtName.TabIndex = 9;
            // 
            // txtRecordId
            // 
            this.txtRecordId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRecordId.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txtRecordId.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtRecordId.Location = new System.Drawing.Point(3, 77);
            this.txtRecordId.Name = "txtRecordId";
            this.txtRecordId.Size = new System.Drawing.Size(193, 20);
            this.txtRecordId.TabIndex = 10;
            this.txtRecordId.Leave += new System.EventHandler(this.TxtRecordId_Leave);
            // 
            // txtUrlTrigger
            // 
            this.txtUrlTrigger.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUrlTrigger.Location = new System.Drawing.Point(3, 127);
            this.txtUrlTrigger.Name = "txtUrlTrigger";
            this.txtUrlTrigger.Size = new System.Drawing.Size(193, 20);
            this.txtUrlTrigger.TabIndex = 11;
            // 
            // radLabel6
            // 
            this.radLabel6.Location = new System.Drawing.Point(3, 203);
            this.radLabel6.Name = "radLabel6";
            this.radLabel6.Size = new System.Drawing.Size(58, 18);
            this.radLabel6.TabIndex = 21;
            this.radLabel6.Text = "Document";
            // 
            // linkLabelAddFile
            // 
            this.linkLabelAddFile.AutoSize = true;
            this.linkLabelAddFile.Location = new System.Drawing.Point(3, 224);
            this.linkLabelAddFile.Name = "linkLabelAddFile";
            this.linkLabelAddFile.Size = new System.Drawing.Size(108, 13);
            this.linkLabelAddFile.TabIndex = 13;
            this.linkLabelAddFile.TabStop = true;
            this.linkLabelAddFile.Text = "Add Document Link";
            this.linkLabelAddFile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LinkLabelAddFile_MouseClick);
            this.linkLabelAddFile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LinkLabelAddFile_MouseDown);
            // 
            // txtCreated
            // 
            this.txtCreated.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCreated.Location = new System.Drawing.Point(3, 264);
            this.txtCreated.Name = "txtCreated";
            this.txtCreated.ReadOnly = true;
            this.txtCreated.Size = new System.Drawing.Size(193, 20);
            this.txtCreated.TabIndex = 23;
            this.txtCreated.TabStop = false;
            // 
            // txtCreatedUser
            // 
            this.txtCreatedUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCreatedUser.Location = new System.Drawing.Point(3, 314);
            this.txtCreatedUser.Name = "txtCreatedUser";
            this.txtCreatedUser.ReadOnly = true;
            this.txtCreatedUser.Size = new System.Drawing.Size(193, 20);
            this.txtCreatedUser.TabIndex = 26;
            this.txtCreatedUser.TabStop = false;
            // 
            // txtLastEdit
            // 
            this.txtLastEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLastEdit.Location = new System.Drawing.Point(3, 364);
            this.txtLastEdit.Name = "txtLastEdit";
            this.txtLastEdit.ReadOnly = true;
            this.txtLastEdit.Size = new System.Drawing.Size(193, 20);
            this.txtLastEdit.TabIndex = 28;
            this.txtLastEdit.TabStop = false;
            // 
            // txtLastEditUser
            // 
            this.txtLastEditUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLastEditUser.Location = new System.Drawing.Point(3, 414);
            this.txtLastEditUser.Name = "txtLastEditUser";
            this.txtLastEditUser.ReadOnly = true;
            this.txtLastEditUser.Size = new System.Drawing.Size(193, 20);
            this.txtLastEditUser.TabIndex = 27;
            this.txtLastEditUser.TabStop = false;
            // 
            // radGroupBoxOptions
            // 
            this.radGroupBoxOptions.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBoxOptions.Controls.Add(this.btnTest);
            this.radGroupBoxOptions.Controls.Add(this.label1);
            this.radGroupBoxOptions.Controls.Add(this.txtId);
            this.radGroupBoxOptions.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.radGroupBoxOptions.HeaderText = "Test Documnet";
            this.radGroupBoxOptions.Location = new System.Drawing.Point(3, 440);
            this.radGroupBoxOptions.Name = "radGroupBoxOptions";
            this.radGroupBoxOptions.Size = new System.Drawing.Size(193, 92);
            this.radGroupBoxOptions.TabIndex = 156;
            this.radGroupBoxOptions.Text = "Test Documnet";
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(28, 58);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(156, 24);
            this.btnTest.TabIndex = 15;
            this.btnTest.Text = "Test";
            this.btnTest.Click += new System.EventHandler(this.BtnTest_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 18);
            this.label1.TabIndex = 3;
            this.label1.Text = "Id";
            // 
            // txtId
            // 
            this.txtId.Location = new System.Drawing.Point(28, 27);
            this.txtId.Name = "txtId";
            this.txtId.Size = new System.Drawing.Size(156, 20);
            this.txtId.TabIndex = 14;
            // 
            // radContextMenu
            // 
            this.radContextMenu.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.contexCopy,
            this.radMenuSeparatorItem1,
            this.contextDownload,
            this.contextUpload,
            this.contextClear});
            // 
            // contexCopy
            // 
            this.contexCopy.Name = "contexCopy";
            this.contexCopy.Text = "Copy File Name";
            this.contexCopy.Click += new System.EventHandler(this.ContexCopy_Click);
            // 
            // radMenuSeparatorItem1
            // 
            this.radMenuSeparatorItem1.Name = "radMenuSeparatorItem1";
            this.radMenuSeparatorItem1.Text = "radMenuSeparatorItem1";
            this.radMenuSeparatorItem1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // contextDownload
            // 
            this.contextDownload.Name = "contextDownload";
            this.contextDownload.Text = "Download";
            this.contextDownload.Click += new System.EventHandler(this.ContextDownload_Click);
            // 
            // contextUpload
            // 
            this.contextUpload.Name = "contextUpload";
            this.contextUpload.Text = "Upload";
            this.contextUpload.Click += new System.EventHandler(this.ContextUpload_Click);
            // 
            // contextClear
            // 
            this.contextClear.Name = "contextClear";
            this.contextClear.Text = "Clear";
            this.contextClear.Click += new System.EventHandler(this.ContextClear_Click);
            // 
            // frmErpDocumentDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1033, 580);
            this.Controls.Add(this.rPnlMailInfo);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "frmErpDocumentDetails";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmErpDocumentDetails";
            this.Load += new System.EventHandler(this.FrmErpDocumentDetails_Load);
            this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.rPnlMailInfo, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rPnlMailInfo)).EndInit();
            this.rPnlMailInfo.ResumeLayout(false);
            this.rPnlMailInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnInsertVariable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLanguages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBcc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelSubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelBcc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabelTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLblFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCreatedUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbLastEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbLastEditUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comBoTrailingDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBoxOptions)).EndInit();
            this.radGroupBoxOptions.ResumeLayout(false);
            this.radGroupBoxOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnTest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
