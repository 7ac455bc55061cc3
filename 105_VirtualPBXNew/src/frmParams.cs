/*
 * Edits one record's parameters through input controls held in Panels inside FlowLayoutPanel1;
 * this form does not create those panels. On OK, ColumnIsNotNull writes each control's value into
 * a copy of the matching MainDS row and runs a script check on it, marking failures with an
 * ErrorProvider. If IsExternalPhone is set, the first text box must also pass an escape-character
 * test and numberPattern. The form closes with DialogResult.OK only when every check passes.
 * Changes are not written back to MainDS here.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace VirtualPBXNew
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public class frmParams : Telerik.WinControls.UI.RadForm
    {
        private System.ComponentModel.IContainer components;
        internal Telerik.WinControls.UI.RadButton btnOK;
        internal Telerik.WinControls.UI.RadButton btnCancel;
        internal FlowLayoutPanel FlowLayoutPanel1;

        public bool IsExternalPhone;
        public string Company;

        /// <summary>
        /// Matches the whole string against letters, digits and * + $ \ { } ( ) _, and an empty
        /// string also matches. For example, "+4512*" passes, while "45 12" fails because of the
        /// space.
        /// </summary>
        private System.Text.RegularExpressions.Regex numberPattern = new System.Text.RegularExpressions.Regex("^[A-Za-z0-9*+$\\\\{\\\\}()_]*$", System.Text.RegularExpressions.RegexOptions.Compiled);
        public string TableName = null;
        /// <summary>
        /// Created in Load; ColumnIsNotNull clears it and sets errors on it, so it must exist
        /// before OK is handled.
        /// </summary>
        private ErrorProvider ep = null;
        /// <summary>
        /// Needs a Properties table whose first row has a Type, and a Parameters table whose first
        /// row's ID identifies the record.
        /// </summary>
        public System.Data.DataSet UctlDS = null;
        /// <summary>
        /// Holds one table per type name, looked up by the Type taken from UctlDS.
        /// </summary>
        public System.Data.DataSet MainDS = null;
        private Telerik.WinControls.UI.RadTextBox NameTxt = null;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmParams));
            this.btnOK = new Telerik.WinControls.UI.RadButton();
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.FlowLayoutPanel1 = new FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)this.btnOK).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.btnCancel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            //
            // btnOK
            //
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(245, 205);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            //
            // btnCancel
            //
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(164, 205);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            //
            // FlowLayoutPanel1
            //
            this.FlowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.FlowLayoutPanel1.AutoScroll = true;
            this.FlowLayoutPanel1.Location = new System.Drawing.Point(1, 2);
            this.FlowLayoutPanel1.Name = "FlowLayoutPanel1";
            this.FlowLayoutPanel1.Size = new System.Drawing.Size(326, 200);
            this.FlowLayoutPanel1.TabIndex = 2;
            //
            // frmParams
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(325, 233);
            this.Controls.Add(this.FlowLayoutPanel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "frmParams";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "DDI";
            ((System.ComponentModel.ISupportInitialize)this.btnOK).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.btnCancel).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.Load += new EventHandler(this.frmParams_Load);
            this.Shown += new EventHandler(this.frmParams_Shown);
            this.ResumeLayout(false);
        }

        public frmParams()
        {
            InitializeComponent();
        }

        private void frmParams_Load(object sender, EventArgs e)
        {
            ep = new ErrorProvider();
            ep.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            Show();
            // Widens every direct child of the flow panel by 20 pixels; for example, a 200-wide
            // panel becomes 220.
            foreach (Control control in FlowLayoutPanel1.Controls)
                control.Width += 20;
        }

        private void frmParams_Shown(object sender, EventArgs e)
        {
            ReadOnlyAccessControl.FormControlsEnabledState(this);
        }

        public void btnOK_Click(object sender, EventArgs e)
        {
            // A true result means at least one control failed its check, so the form stays open
            // with error icons showing.
            if (ColumnIsNotNull())
                return;
            // The phone check runs only after the column checks pass, and only for external
            // phones.
            if (IsExternalPhone && !IsExternalPhoneValid())
                return;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private bool IsExternalPhoneValid()
        {
            object found = null;
            // Only the first Panel is inspected, because the outer loop breaks after it. Within
            // that Panel, the first named RadTextBox is taken.
            foreach (Control panel in FlowLayoutPanel1.Controls)
            {
                if (!(panel is Panel))
                    continue;
                foreach (Control control in panel.Controls)
                {
                    bool isInput = !string.IsNullOrEmpty(control.Name) && !(control is Label) && !(control is Telerik.WinControls.UI.RadLabel);
                    if (isInput && control is Telerik.WinControls.UI.RadTextBox)
                    {
                        found = control;
                        break;
                    }
                }
                break;
            }

            Telerik.WinControls.UI.RadTextBox textBox = (Telerik.WinControls.UI.RadTextBox)found;
            // Text rejected by Common.HasEscapeCharacters gets its own message and returns false
            // before numberPattern is tried.
            if (Common.HasEscapeCharacters(textBox.Text))
            {
                Telerik.WinControls.RadMessageBox.Show("Escape characters ： < > & \" ' not allowed", Text, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info);
                return false;
            }

            System.Text.RegularExpressions.Match match = numberPattern.Match(textBox.Text);
            if (!match.Success)
            {
                Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation("Wrong characters in number"), Translations.Translation.GetTranslation("ERROR"), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                return false;
            }
            return true;
        }

        private bool ColumnIsNotNull()
        {
            bool hasError = false;
            ep.Clear();
            string typeName = UctlDS.Tables["Properties"].Rows[0]["Type"].ToString();
            // Message-type records are validated against the IVR table.
            if (typeName == "Message")
                typeName = "IVR";

            System.Data.DataRow[] rows = null;
            System.Data.DataTable table = null;
            // If MainDS has no table for this type, or Parameters has no rows, rows stays null.
            // The loop below then only reads values and raises no errors.
            if (MainDS.Tables[typeName] != null)
            {
                System.Data.DataRowCollection parameterRows = UctlDS.Tables["Parameters"].Rows;
                if (parameterRows.Count > 0 && parameterRows[0]["ID"] != null)
                {
                    // Works on a copy, so values written during checking never reach MainDS. The
                    // filter reads like "ID = 7", built from the first Parameters row.
                    table = MainDS.Tables[typeName].Copy();
                    rows = table.Select(Microsoft.VisualBasic.CompilerServices.Operators.ConcatenateObject("ID = ", UctlDS.Tables["Parameters"].Rows[0]["ID"]).ToString());
                }
                else
                {
                    rows = null;
                }
            }

            foreach (Control panel in FlowLayoutPanel1.Controls)
            {
                if (!(panel is Panel))
                    continue;
                foreach (Control control in panel.Controls)
                {
                    // Skips labels and unnamed controls. A remaining control's Name must equal a
                    // column name, ignoring case, for its value to be written into the row.
                    if (string.IsNullOrEmpty(control.Name) || control is Label || control is Telerik.WinControls.UI.RadLabel)
                        continue;

                    object value = null;
                    if (control is Telerik.WinControls.UI.RadTextBox)
                    {
                        value = control.Text;
                    }
                    else if (control is Telerik.WinControls.UI.RadCheckBox)
                    {
                        Telerik.WinControls.UI.RadCheckBox checkBox = (Telerik.WinControls.UI.RadCheckBox)control;
                        value = checkBox.Checked;
                    }
                    else if (control is NumericUpDown)
                    {
                        NumericUpDown numeric = (NumericUpDown)control;
                        value = numeric.Value;
                    }
                    else if (control is DateTimePicker)
                    {
                        DateTimePicker picker = (DateTimePicker)control;
                        value = picker.Value;
                    }
                    else if (control is ComboBox)
                    {
                        ComboBox combo = (ComboBox)control;
                        value = combo.SelectedItem;
                    }

                    // Null or empty text becomes DBNull. A control of a type not listed above also
                    // ends up as DBNull, because value stays null.
                    if (value == null || Equals(value, ""))
                        value = DBNull.Value;

                    // Checks run only when a matching record exists. Each value is written before
                    // its check, so checks on later controls see earlier edits in rows[0].
                    if (rows != null && rows.Count() > 0)
                    {
                        foreach (System.Data.DataColumn column in table.Columns)
                        {
                            if (column.ColumnName.ToLower() == control.Name.ToLower())
                            {
                                rows[0][column.ColumnName] = value;
                                break;
                            }
                        }

                        JavaScriptValidation.Domain.JScriptFunctionResult result = jalvoTra.Helper.JScript.Check(typeName, control.Name, value, rows[0]);
                        if (!result.IsValidated)
                        {
                            // When the check gives no message, a default is built from the
                            // translated control name; for a control named Phone with untranslated
                            // text, this yields "<< Phone Cannot be empty!".
                            if (string.IsNullOrEmpty(result.ErrorMessage))
                                result.ErrorMessage = "<< " + Translations.Translation.GetTranslation(control.Name) + " " + Translations.Translation.GetTranslation("Cannot be empty!");
                            ep.SetError(control, result.ErrorMessage);
                            hasError = true;
                        }
                    }
                }
            }
            // True means at least one control failed; false means all controls passed or nothing
            // was checked.
            return hasError;
        }
    }
}
