/*
 * Shows a dialog that lists each entry of a WidgetItem's Parameters dictionary as a label and an
 * editable text box, and writes the edited values back. The constructor builds one row per key. On
 * OK, GetJsonParameter walks the text boxes, gets each key back through the text box's Tag label,
 * and builds a JSON object string. WidgetHelper.Deserialize turns that string back into the
 * dictionary. An empty box stops the save and marks that box through SetError.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace jalvoTra
{
    public class frmWidgetParameters : RadForm
    {
        RadGroupBox gboxParamerters;
        private Panel panel1;
        private RadButton btnOkay;
        private RadButton btnCancel;
        /// <summary>
        /// Item whose Parameters are shown and, after a successful OK, replaced by a newly
        /// deserialized dictionary.
        /// </summary>
        private WidgetItem widgetItem = null;
        /// <summary>
        /// Created on the first validation error and reused for every later one.
        /// </summary>
        private ErrorProvider _errorProvider = null;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// InitializeComponent must run first so the group box exists before rows are added to it.
        /// </summary>
        public frmWidgetParameters(WidgetItem widgetItem)
        {
            InitializeComponent();
            this.widgetItem = widgetItem;
            PopulateWidgetParameters(widgetItem);
        }

        private void PopulateWidgetParameters(WidgetItem widgetItem)
        {
            // Rows start at y=30 and step 30 px, and the form grows 30 px per row. With
            // three keys the rows sit at 30, 60 and 90, and the form is 90 px taller.
            int top = 30;
            foreach(var key in widgetItem.Parameters.Keys)
            {
                RadLabel label = new RadLabel();
                label.Location = new Point(8, top);
                label.Text = key;
                // The name joins the key and the row offset, so key Port in the first row becomes
                // Port30.
                label.Name = key+top.ToString();
                RadTextBox text = new RadTextBox();
                text.Location = new Point(100, top);
                text.Size = new Size(145, 20);
                text.Name = "txt"+ key+top.ToString();
                // The Tag links each text box to its label; GetJsonParameter reads the key back
                // from this label, not from the text box name.
                text.Tag = label;
                text.Text = widgetItem.Parameters[key];
                this.gboxParamerters.Controls.Add(label);
                this.gboxParamerters.Controls.Add(text);
                top += 30;
                this.Height += 30;
            }

        }

        private void btnOkay_Click(object sender, EventArgs e)
        {
            // A null result means validation failed, so the dialog stays open and Parameters stay
            // unchanged.
            var jsonParameter=GetJsonParameter();
            if (jsonParameter != null)
            {
                widgetItem.Parameters = WidgetHelper.Deserialize(jsonParameter);
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// Builds a flat JSON object with string values from the text boxes, in the group box's
        /// control order. Backslashes are escaped before quotes so the added escape characters are
        /// not escaped again; keys a and b holding 1 and x"y give {"a":"1","b":"x\"y"}. Returns
        /// null at the first blank box.
        /// </summary>
        private string GetJsonParameter()
        {
            string json = "{";
            var textboxList = this.gboxParamerters.Controls.OfType<RadTextBox>().ToList();
            int index = 0;
            foreach (var txtPara in textboxList)
            {
                if(string.IsNullOrWhiteSpace(txtPara.Text))
                {
                    json = null;
                    SetError(txtPara, Translations.Translation.GetTranslation("Parameter can not be empty!!"));
                    break;
                }
                var label=(RadLabel)txtPara.Tag;
                json += "\"" + label.Text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"" + ":" + "\""+ txtPara.Text.Replace("\\", "\\\\").Replace("\"", "\\\"")+"\"" ;
                index++;
                // A comma follows every pair except the last: with three boxes, commas are added
                // after index reaches 1 and 2 but not 3.
                if(index< textboxList.Count)
                {
                    json += ",";
                }
            }
            // The closing brace is added only when no box failed, so a null result is passed
            // through unchanged.
            if (json != null)
                json += "}";

            return json;

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        /// <summary>
        /// Clears any earlier error first, so at most one control is marked, then moves focus to
        /// the marked control.
        /// </summary>
        private void SetError(Control control, string value)
        {
            if (_errorProvider == null)
            {
                _errorProvider = new ErrorProvider();
                _errorProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            }

            _errorProvider.Clear();
            _errorProvider.SetError(control, value);
            control.Focus();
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
            this.gboxParamerters = new Telerik.WinControls.UI.RadGroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.btnOkay = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.gboxParamerters)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // gboxParamerters
            // 
            this.gboxParamerters.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gboxParamerters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gboxParamerters.HeaderText = "Widget Parameters";
            this.gboxParamerters.Location = new System.Drawing.Point(0, 0);
            this.gboxParamerters.Name = "gboxParamerters";
            this.gboxParamerters.Size = new System.Drawing.Size(252, 42);
            this.gboxParamerters.TabIndex = 0;
            this.gboxParamerters.Text = "Widget Parameters";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOkay);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 42);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(252, 38);
            this.panel1.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(171, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOkay
            // 
            this.btnOkay.Location = new System.Drawing.Point(91, 7);
            this.btnOkay.Name = "btnOkay";
            this.btnOkay.Size = new System.Drawing.Size(75, 24);
            this.btnOkay.TabIndex = 1;
            this.btnOkay.Text = "OK";
            this.btnOkay.Click += new System.EventHandler(this.btnOkay_Click);
            // 
            // frmWidgetParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(252, 80);
            this.Controls.Add(this.gboxParamerters);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmWidgetParameters";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "";
            ((System.ComponentModel.ISupportInitialize)(this.gboxParamerters)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
