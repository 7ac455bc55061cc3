/*
 * Edits a single company signature record in a child window. Loading fills a list of signature
 * types and fetches the row whose id is the base class's selected row id. If no row matches, it
 * creates a new one. The text is shown in an editor that runs in either HTML or plain-text mode,
 * and the two radio buttons switch between them. Saving validates the type, copies the editor and
 * type into the row, adds a new row to its table, writes the table to the database and closes the
 * window.
 */
using jalvoTra;
using System;
using System.Data;

namespace jalvano
{
    public class frmCompanySignature : mdiChild
    {
        private Telerik.WinControls.UI.RadGroupBox gbxSignaturetype;

        private Telerik.WinControls.UI.RadRadioButton rbtnHtml;

        private Telerik.WinControls.UI.RadRadioButton rbtnText;

        private Telerik.WinControls.UI.RadLabel lblName;

        private elbeLix.DevHtmlEditor devHtmlEditorSignaturetext;

        private Telerik.WinControls.UI.RadDropDownList cmbSignaturetype;

        private Telerik.WinControls.UI.RadLabel rlbCreated;

        private Telerik.WinControls.UI.RadTextBox txtCreated;

        private Telerik.WinControls.UI.RadLabel rlbCreatedUser;

        private Telerik.WinControls.UI.RadTextBox txtCreatedUser;

        private Telerik.WinControls.UI.RadLabel rlbLastEdit;

        private Telerik.WinControls.UI.RadTextBox txtLastEdit;

        private Telerik.WinControls.UI.RadLabel rlbLastEditUser;

        private Telerik.WinControls.UI.RadTextBox txtLastEditUser;

        /// <summary>
        /// Holds the query result for the signature id. SignatureRow is either its first row or a
        /// new, still detached row built from its schema.
        /// </summary>
        private DataTable SignatureDataTable = null;

        private DataRow SignatureRow = null;

        /// <summary>
        /// True only inside the Load handler, so the radio toggle handlers skip converting the
        /// editor text while load code checks the radio buttons.
        /// </summary>
        private bool IsLoading = false;

        private System.Windows.Forms.ErrorProvider ErrProvider = null;

        private System.ComponentModel.IContainer components = null;

        public frmCompanySignature()
        {
            this.InitializeComponent();
        }

        private void frmCompanySignature_Load(object sender, EventArgs e)
        {
            // IsLoading is set before anything checks a radio button. HasChanges is cleared last,
            // so change events raised while the controls are filled do not leave the form marked
            // as edited.
            this.IsLoading = true;
            this.LoadData();
            this.BindData(this.SignatureRow);
            this.TranslateNow();
            this.IsLoading = false;
            this.HasChanges = false;
        }

        private void rbtnText_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (this.IsLoading == false && this.rbtnText.IsChecked == true)
            {
                // Replacing Text with PlainText drops all markup, so formatting is lost when
                // switching from HTML to text.
                this.devHtmlEditorSignaturetext.Text = this.devHtmlEditorSignaturetext.PlainText;
                this.devHtmlEditorSignaturetext.BarManagerVisible = false;
                this.devHtmlEditorSignaturetext.AllowHtml = false;
            }
        }

        private void rbtnHtml_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (this.IsLoading == false && this.rbtnHtml.IsChecked == true)
            {
                this.devHtmlEditorSignaturetext.AllowHtml = true;
                this.devHtmlEditorSignaturetext.BarManagerVisible = true;
                string str = this.devHtmlEditorSignaturetext.Text;
                
                // Plain text gets its line breaks kept as HTML, e.g. "Regards" + NewLine + "Sales"
                // becomes "Regards<br/>Sales". Text already recognised as HTML is passed through
                // unchanged.
                if (!Helper.IsHtml(str))
                {
                    str = str.Replace(Environment.NewLine, "<br/>");
                }
                this.devHtmlEditorSignaturetext.SetValue(str);
            }
        }

        /// <summary>
        /// Wired to the editor's argument-less TextChanged action in InitializeComponent.
        /// </summary>
        private void htmledSignature_TextChanged()
        {
            this.HasChanges = true;
        }

        private void cmbSignaturetype_TextChanged(object sender, EventArgs e)
        {
            this.HasChanges = true;
        }

        private void cmbSignaturetype_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            this.HasChanges = true;
        }

        private void LoadData()
        {
            // Types are sorted by Name and shown by Name, with Id as the value. That value is what
            // UpdateData later stores in the SignatureType column.
            DataTable dataTable = MDIMain.GetDataTable("SELECT [Id], [Name] FROM [CompanySignatureTypes] WITH (NOLOCK) ORDER BY [Name]");
            
            mdiChild.SetComboSource(this.cmbSignaturetype, dataTable, "Name", "Id");
            
            this.cmbSignaturetype.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            string str = "SELECT * FROM [CompanySignatures] cs (NOLOCK) WHERE cs.ID = @signatureid";
            
            // With no matching row, a new row gets the operator and company from Helper,
            // placeholder HTML text and IsHtml = 1. It stays detached until OnSave adds it to the
            // table.
            this.SignatureDataTable = MDIMain.GetDataTable(str, new object[] { "@signatureid", base.SelectedRowId });
            
            if (this.SignatureDataTable.Rows.Count <= 0)
            {
                this.SignatureRow = this.SignatureDataTable.NewRow();
                
                this.SignatureRow["WLOperatorId"] = Helper.loginResult.System.WLOperatorId;
                this.SignatureRow["Company"] = Helper.company.Id;
                
                this.SignatureRow["SignatureText"] = "<html><p>insert text here</p></html>";
                this.SignatureRow["IsHtml"] = 1;
                this.rbtnHtml.CheckState = System.Windows.Forms.CheckState.Checked;
            }
            else
            {
                this.SignatureRow = this.SignatureDataTable.Rows[0];
            }
            // Selects the combo entry from the row's SignatureType column. For a new row, that
            // column has not been set here.
            Helper.SetCombo(this.cmbSignaturetype, this.SignatureRow, "SignatureType");
        }

        private void BindData(DataRow signaturerow)
        {
            if (signaturerow != null)
            {
                // SetSignaturvalue also chooses the editor mode and the matching radio button from
                // the stored text.
                this.SetSignaturvalue(Helper.GetText(signaturerow, "SignatureText"));
                this.txtCreated.Text = Helper.GetDateText(signaturerow, "Created");
                this.txtCreatedUser.Text = Helper.GetText(signaturerow, "CreatedUser");
                this.txtLastEdit.Text = Helper.GetDateText(signaturerow, "LastEdit");
                this.txtLastEditUser.Text = Helper.GetText(signaturerow, "LastEditUser");
            }
        }

        /// <summary>
        /// HTML text is applied only when the editor reports IsLoaded. Otherwise the method returns
        /// with the editor and radios unchanged. Non-HTML text hides the toolbar, turns HTML off
        /// and checks the Text radio.
        /// </summary>
        private void SetSignaturvalue(string signaturetext)
        {
            if (jalvoTra.Helper.IsHtml(signaturetext))
            {
                if (this.devHtmlEditorSignaturetext.IsLoaded)
                {
                    this.devHtmlEditorSignaturetext.SetValue(signaturetext);
                    this.devHtmlEditorSignaturetext.BarManagerVisible = true;
                    this.devHtmlEditorSignaturetext.AllowHtml = true;
                    this.rbtnHtml.CheckState = System.Windows.Forms.CheckState.Checked;
                }
                return;
            }
            this.devHtmlEditorSignaturetext.BarManagerVisible = false;
            this.devHtmlEditorSignaturetext.AllowHtml = false;
            this.devHtmlEditorSignaturetext.Text = signaturetext;
            this.rbtnText.CheckState = System.Windows.Forms.CheckState.Checked;
        }

        /// <summary>
        /// Returns false if validation fails or the save throws, in which case the exception is
        /// shown and the window stays open. On success, HasChanges is cleared before Close.
        /// </summary>
        public override bool OnSave()
        {
            bool flag;
            if (!this.UpdateData())
            {
                flag = false;
            }
            else
            {
                // A row created in LoadData is still detached. Adding it gives it the Added state,
                // so the save includes it as a new record.
                if (this.SignatureRow.RowState == DataRowState.Detached)
                {
                    this.SignatureDataTable.Rows.Add(this.SignatureRow);
                }
                try
                {
                    MDIMain.SaveDataTable(this.SignatureDataTable);
                    flag = true;
                    this.HasChanges = false;
                    base.Close();
                }
                catch (Exception exception)
                {
                    flag = false;
                    Helper.ShowException(exception);
                }
            }
            return flag;
        }

        private bool UpdateData()
        {
            bool flag;
            if (!this.ValidateFields())
            {
                flag = false;
            }
            else
            {
                this.SignatureRow["SignatureType"] = this.cmbSignaturetype.SelectedValue;
                // The mode flag comes from the HTML radio. HTML mode stores the editor's
                // HtmlValue, and text mode stores the trimmed plain Text.
                this.SignatureRow["IsHtml"] = this.rbtnHtml.IsChecked;
                if (this.rbtnHtml.IsChecked == true)
                {
                    this.SignatureRow["SignatureText"] = this.devHtmlEditorSignaturetext.HtmlValue;
                }
                else
                {
                    this.SignatureRow["SignatureText"] = this.devHtmlEditorSignaturetext.Text.Trim();
                }
                flag = true;
            }
            return flag;
        }

        private bool ValidateFields()
        {
            bool flag = true;
            // The ErrorProvider is created on the first validation and reused afterwards. Clearing
            // it first removes marks left by an earlier failed attempt.
            if (this.ErrProvider == null)
            {
                this.ErrProvider = new System.Windows.Forms.ErrorProvider();
                this.ErrProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            }
            this.ErrProvider.Clear();
            if (String.IsNullOrWhiteSpace(this.cmbSignaturetype.Text))
            {
                this.ErrProvider.SetError(this.cmbSignaturetype, Translations.Translation.GetTranslation("<Cannot be empty!>"));
                flag = false;
            }
            // Both checks mark the same combo. When both fail, the second message replaces the
            // first.
            if (this.cmbSignaturetype.SelectedValue == null || (int)this.cmbSignaturetype.SelectedValue == -1)
            {
                this.ErrProvider.SetError(this.cmbSignaturetype, Translations.Translation.GetTranslation("<Signaturetype not valid, select from the list!>"));
                flag = false;
            }
            // A failed validation sets HasChanges so the edits are not treated as saved; a
            // passing one leaves it to OnSave, which clears it once the save succeeds.
            this.HasChanges = this.HasChanges || !flag;
            return flag;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container, if any, before the base form disposes
            // itself.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and their layout, and wires the Load, radio toggle, editor
        /// TextChanged and combo change handlers. The editor starts with AllowHtml true, and the
        /// created and last-edit boxes are read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxSignaturetype = new Telerik.WinControls.UI.RadGroupBox();
            this.rbtnHtml = new Telerik.WinControls.UI.RadRadioButton();
            this.rbtnText = new Telerik.WinControls.UI.RadRadioButton();
            this.lblName = new Telerik.WinControls.UI.RadLabel();
            this.devHtmlEditorSignaturetext = new elbeLix.DevHtmlEditor();
            this.cmbSignaturetype = new Telerik.WinControls.UI.RadDropDownList();
            this.rlbCreated = new Telerik.WinControls.UI.RadLabel();
            this.txtCreated = new Telerik.WinControls.UI.RadTextBox();
            this.rlbCreatedUser = new Telerik.WinControls.UI.RadLabel();
            this.txtCreatedUser = new Telerik.WinControls.UI.RadTextBox();
            this.rlbLastEdit = new Telerik.WinControls.UI.RadLabel();
            this.txtLastEdit = new Telerik.WinControls.UI.RadTextBox();
            this.rlbLastEditUser = new Telerik.WinControls.UI.RadLabel();
            this.txtLastEditUser = new Telerik.WinControls.UI.RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxSignaturetype)).BeginInit();
            this.gbxSignaturetype.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnHtml)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.devHtmlEditorSignaturetext)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSignaturetype)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCreatedUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreatedUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbLastEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbLastEditUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastEditUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.gbxSignaturetype.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbxSignaturetype.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxSignaturetype.Controls.Add(this.rbtnHtml);
            this.gbxSignaturetype.Controls.Add(this.rbtnText);
            this.gbxSignaturetype.HeaderText = "Signature type";
            this.gbxSignaturetype.Location = new System.Drawing.Point(684, 61);
            this.gbxSignaturetype.Name = "gbxSignaturetype";
            this.gbxSignaturetype.Size = new System.Drawing.Size(180, 74);
            this.gbxSignaturetype.TabIndex = 24;
            this.gbxSignaturetype.Text = "Signature type";
            this.rbtnHtml.Location = new System.Drawing.Point(24, 44);
            this.rbtnHtml.Name = "rbtnHtml";
            this.rbtnHtml.Size = new System.Drawing.Size(45, 18);
            this.rbtnHtml.TabIndex = 1;
            this.rbtnHtml.Text = "Html";
            this.rbtnHtml.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rbtnHtml_ToggleStateChanged);
            this.rbtnText.Location = new System.Drawing.Point(24, 21);
            this.rbtnText.Name = "rbtnText";
            this.rbtnText.Size = new System.Drawing.Size(41, 18);
            this.rbtnText.TabIndex = 0;
            this.rbtnText.Text = "Text";
            this.rbtnText.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rbtnText_ToggleStateChanged);
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblName.Location = new System.Drawing.Point(682, 14);
            this.lblName.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(79, 18);
            this.lblName.TabIndex = 23;
            this.lblName.Text = "Signature type";
            this.devHtmlEditorSignaturetext.AccessibleDescription = "";
            this.devHtmlEditorSignaturetext.AllowHtml = true;
            this.devHtmlEditorSignaturetext.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.devHtmlEditorSignaturetext.Location = new System.Drawing.Point(12, 12);
            this.devHtmlEditorSignaturetext.MaxLength = -1;
            this.devHtmlEditorSignaturetext.Name = "devHtmlEditorSignaturetext";
            this.devHtmlEditorSignaturetext.ReadOnly = false;
            this.devHtmlEditorSignaturetext.RootElement.ApplyShapeToControl = true;
            this.devHtmlEditorSignaturetext.Size = new System.Drawing.Size(642, 432);
            this.devHtmlEditorSignaturetext.TabIndex = 22;
            this.devHtmlEditorSignaturetext.ThemeName = "ControlDefault";
            this.devHtmlEditorSignaturetext.TextChanged += new Action(this.htmledSignature_TextChanged);
            this.cmbSignaturetype.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSignaturetype.Location = new System.Drawing.Point(684, 35);
            this.cmbSignaturetype.Name = "cmbSignaturetype";
            this.cmbSignaturetype.Size = new System.Drawing.Size(180, 20);
            this.cmbSignaturetype.TabIndex = 21;
            this.cmbSignaturetype.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.cmbSignaturetype_SelectedIndexChanged);
            this.cmbSignaturetype.TextChanged += new EventHandler(this.cmbSignaturetype_TextChanged);
            this.rlbCreated.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rlbCreated.Location = new System.Drawing.Point(682, 266);
            this.rlbCreated.Name = "rlbCreated";
            this.rlbCreated.Size = new System.Drawing.Size(45, 18);
            this.rlbCreated.TabIndex = 160;
            this.rlbCreated.Text = "Created";
            this.txtCreated.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCreated.Location = new System.Drawing.Point(684, 286);
            this.txtCreated.Name = "txtCreated";
            this.txtCreated.ReadOnly = true;
            this.txtCreated.Size = new System.Drawing.Size(180, 20);
            this.txtCreated.TabIndex = 156;
            this.rlbCreatedUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rlbCreatedUser.Location = new System.Drawing.Point(682, 312);
            this.rlbCreatedUser.Name = "rlbCreatedUser";
            this.rlbCreatedUser.Size = new System.Drawing.Size(85, 18);
            this.rlbCreatedUser.TabIndex = 161;
            this.rlbCreatedUser.Text = "Created by user";
            this.txtCreatedUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCreatedUser.Location = new System.Drawing.Point(684, 332);
            this.txtCreatedUser.Name = "txtCreatedUser";
            this.txtCreatedUser.ReadOnly = true;
            this.txtCreatedUser.Size = new System.Drawing.Size(180, 20);
            this.txtCreatedUser.TabIndex = 157;
            this.rlbLastEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rlbLastEdit.Location = new System.Drawing.Point(682, 358);
            this.rlbLastEdit.Name = "rlbLastEdit";
            this.rlbLastEdit.Size = new System.Drawing.Size(45, 18);
            this.rlbLastEdit.TabIndex = 162;
            this.rlbLastEdit.Text = "Lastedit";
            this.txtLastEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLastEdit.Location = new System.Drawing.Point(684, 378);
            this.txtLastEdit.Name = "txtLastEdit";
            this.txtLastEdit.ReadOnly = true;
            this.txtLastEdit.Size = new System.Drawing.Size(180, 20);
            this.txtLastEdit.TabIndex = 159;
            this.rlbLastEditUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rlbLastEditUser.Location = new System.Drawing.Point(682, 404);
            this.rlbLastEditUser.Name = "rlbLastEditUser";
            this.rlbLastEditUser.Size = new System.Drawing.Size(85, 18);
            this.rlbLastEditUser.TabIndex = 163;
            this.rlbLastEditUser.Text = "Lastedit by user";
            this.txtLastEditUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLastEditUser.Location = new System.Drawing.Point(684, 424);
            this.txtLastEditUser.Name = "txtLastEditUser";
            this.txtLastEditUser.ReadOnly = true;
            this.txtLastEditUser.Size = new System.Drawing.Size(180, 20);
            this.txtLastEditUser.TabIndex = 158;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(889, 456);
            this.Controls.Add(this.rlbCreated);
            this.Controls.Add(this.txtCreated);
            this.Controls.Add(this.rlbCreatedUser);
            this.Controls.Add(this.txtCreatedUser);
            this.Controls.Add(this.rlbLastEdit);
            this.Controls.Add(this.txtLastEdit);
            this.Controls.Add(this.rlbLastEditUser);
            this.Controls.Add(this.txtLastEditUser);
            this.Controls.Add(this.cmbSignaturetype);
            this.Controls.Add(this.gbxSignaturetype);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.devHtmlEditorSignaturetext);
            this.Name = "frmCompanySignature";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmCompanySignature";
            this.Load += new EventHandler(this.frmCompanySignature_Load);
            this.Controls.SetChildIndex(this.devHtmlEditorSignaturetext, 0);
            this.Controls.SetChildIndex(this.lblName, 0);
            this.Controls.SetChildIndex(this.gbxSignaturetype, 0);
            this.Controls.SetChildIndex(this.cmbSignaturetype, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.txtLastEditUser, 0);
            this.Controls.SetChildIndex(this.rlbLastEditUser, 0);
            this.Controls.SetChildIndex(this.txtLastEdit, 0);
            this.Controls.SetChildIndex(this.rlbLastEdit, 0);
            this.Controls.SetChildIndex(this.txtCreatedUser, 0);
            this.Controls.SetChildIndex(this.rlbCreatedUser, 0);
            this.Controls.SetChildIndex(this.txtCreated, 0);
            this.Controls.SetChildIndex(this.rlbCreated, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxSignaturetype)).EndInit();
            this.gbxSignaturetype.ResumeLayout(false);
            this.gbxSignaturetype.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnHtml)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.devHtmlEditorSignaturetext)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSignaturetype)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbCreatedUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCreatedUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbLastEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlbLastEditUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastEditUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
