/*
 * Modal input dialog pairing a type-to-filter combo box of integer-keyed choices with a free-text
 * box. ShowInputForm fills originalItems (optionally prefixing each text with its key), binds
 * them, shows the dialog and returns its result; the caller then reads ComboValue and TxtBoxValue.
 * User edits raise TextUpdate, which runs the word filter against the full originalItems list and
 * rebinds the combo. The filter's TextChanged subscription is toggled: dropped on KeyDown, added
 * back on focus and at the end of each filter run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.Windows.Controls;
using System.Text.RegularExpressions;
using RadButton = Telerik.WinControls.UI.RadButton;

namespace jalvoTra
{
    public class frmComboInputBox : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// The value chosen in the filterable ComboVBox
        /// </summary>
        public KeyValuePair<int, string> ComboValue
        {
            get
            {
                // No selection maps to key -1 with empty text, the same pair as the blank seed
                // entry.
                if (cmbBox.SelectedItem == null)
                    return new KeyValuePair<int, string>(-1, "");
                return (KeyValuePair<int, string>)cmbBox.SelectedItem;
            }
        }

        /// <summary>
        /// The value typed in the Free-Text box (marked by the header RadLabel)
        /// </summary>
        public string TxtBoxValue
        {
            get
            {
                return txtBox.Text;
            }
        }

        internal RadButton Cancel;
        internal RadButton OK;
        internal RadTextBox txtBox;
        internal RadLabel txtBoxLbl;
        private System.Windows.Forms.ComboBox cmbBox;
        internal RadLabel cmbBoxLbl;

        private List<KeyValuePair<int, string>> filteredItems; 
        /// <summary>
        /// Seeded with a blank entry under key -1 so the list offers an empty choice before the
        /// caller's items.
        /// </summary>
        private Dictionary<int, string> originalItems = new Dictionary<int, string>() { { -1, "" } };
        /// <summary>
        /// Splits on runs of whitespace; empty pieces from leading or trailing spaces are dropped
        /// by the filter.
        /// </summary>
        private static readonly Regex searchWordRegex = new Regex(@"\s+", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private bool showKeyInDropDown = true;
        private bool validateInput = false;
        private bool isSelectionChange = false;

        private System.ComponentModel.IContainer components = null;

        public frmComboInputBox()
        {
            InitializeComponent();
            TranslationsWinForm.FormTranslations.TranslateForm(this);
            cmbBox.KeyDown += new KeyEventHandler(cmbBox_KeyDown);
            cmbBox.TextUpdate += cmbBox_TextChanged;
            cmbBox.GotFocus += cmbBox_GotFocus;
        }

        void cmbBox_GotFocus(object sender, EventArgs e)
        {
            cmbBox.TextChanged += cmbBox_TextChanged;
        }

        void cmbBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Detaching here means key presses refilter only through TextUpdate, not through
            // TextChanged as well.
            cmbBox.TextChanged -= cmbBox_TextChanged;
            if (e.KeyCode == Keys.Down)
            {
                cmbBox.DroppedDown = true;
            }
        }

        public DialogResult ShowInputForm(string caption, Dictionary<int, string> comboValues, string comboLbl, string txtBoxLbl,
                                          Form owner = null, string defaultvalue = "", bool showKeyInDropDown = true, bool validateInput = false)
        {
            // Without an owner the dialog is parented to RadMain.Instance.
            Owner = owner ?? RadMain.Instance;
            Text = Translations.Translation.GetTranslation(caption);

            // With keys shown, key 7 with text "Red box" is listed as "7 : Red box", which also
            // lets the text filter match on the key.
            if (showKeyInDropDown)
                originalItems.AddRange(comboValues.ToDictionary(x => x.Key, x => String.Format("{0} : {1}", x.Key, x.Value)));
            else
                originalItems.AddRange(comboValues);

            txtBox.Text = defaultvalue;

            cmbBoxLbl.Text = Translations.Translation.GetTranslation(comboLbl);
            this.txtBoxLbl.Text = Translations.Translation.GetTranslation(txtBoxLbl);

            this.showKeyInDropDown = showKeyInDropDown;
            this.validateInput = validateInput;

            BindComboBox(originalItems);

            return ShowDialog();
        }

        private void BindComboBox(Dictionary<int, string> dictionary)
        {
            filteredItems = dictionary.ToList();
            // A copy of the list is bound, so the combo does not share the filteredItems list
            // object.
            cmbBox.DataSource = filteredItems.ToList();
            cmbBox.ValueMember = "Key";
            cmbBox.DisplayMember = "Value";
            cmbBox.SelectedIndex = 0;
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
          
        private void OK_Click(object sender, EventArgs e)
        {
            if (!validateInput)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // Validate the text field and the combobox
                if(!ValidateFieldTxtField() || !(ValidateComboBox()))
                {
                    // None keeps the dialog open so the user can correct the input.
                    this.DialogResult = DialogResult.None;
                    return;
                }


                this.DialogResult = DialogResult.OK;
            }
        }

        private void txtBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OK_Click(sender, e);
            }
            if (e.KeyCode == Keys.Escape)
            {
                // DialogResult is set to None before Close, so the dialog returns None on Escape.
                DialogResult = DialogResult.None;
                this.Close();
            }
        }

        private bool ValidateFieldTxtField()
        {
            if (ErrProvider == null)
            {
                ErrProvider = new ErrorProvider();
                ErrProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            }

            ErrProvider.Clear();

            // Whitespace-only text counts as empty; the error is marked beside the box and also
            // shown in a message box titled with the box's label.
            if (String.IsNullOrWhiteSpace(txtBox.Text.Trim()))
            {


                string msg = Translations.Translation.GetTranslation("Value cannot be empty!");

                ErrProvider.SetError(txtBox, msg);
                RadMessageBox.Show(this, msg, txtBoxLbl.Text, MessageBoxButtons.OK,
                       RadMessageIcon.Error);


                return false;
            }
            return true;
        }

        private bool ValidateComboBox()
        {
            return true;
        }

        ErrorProvider ErrProvider = null;



        void cmbBox_TextChanged(object sender, EventArgs e)
        {
            // Detached while the data source and text are rewritten so those changes do not
            // re-enter this handler; it is attached again further down.
            cmbBox.TextChanged -= cmbBox_TextChanged;

            string newInput = cmbBox.Text.ToLower();
            // Example: "  red  bo" splits into "red" and "bo", the empty leading piece being
            // filtered out.
            IEnumerable<string> searchWords = searchWordRegex.Split(newInput).Where(word => !String.IsNullOrEmpty(word)).Select(x => x.ToLower());
            
            List<KeyValuePair<int, string>> filteredItems = originalItems.ToList();
            if (searchWords.Count() != 0)
            {
                filteredItems = originalItems.Where(item =>
                {
                    IEnumerable<string> itemWords = Regex.Split(item.Value.ToLower(), @"\s+").Where(word => !String.IsNullOrEmpty(word));
                    // An item matches when every search word is a substring of some word of its
                    // text: "re bo" matches "7 : red box", but "rebo" does not.
                    return searchWords.All(searchWord => itemWords.Any(itemWord => itemWord.Contains(searchWord)));
                }).ToList();

                // Items whose key equals a search word are appended after the text matches, so
                // typing 7 finds key 7 even when keys are not shown in the text.
                filteredItems.AddRange(originalItems.Where(item => searchWords.Any(word => item.Key.ToString().ToLower() == word)).ToList());
            }

            cmbBox.DataSource = filteredItems;
            cmbBox.ValueMember = "Key";
            cmbBox.ValueMember = "Value";
            // The lowercased input is written back and the caret put after it, so the box shows
            // the typed text in lower case and typing continues at its end.
            cmbBox.Text = newInput;
            cmbBox.SelectionStart = newInput.Length;
            cmbBox.TextChanged += cmbBox_TextChanged;
            // Opening the drop-down shows the filtered items while the user keeps typing.
            cmbBox.DroppedDown = true;
            cmbBox.SelectionStart = newInput.Length;
            cmbBox.SelectionLength = 0;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmComboInputBox));
            this.Cancel = new Telerik.WinControls.UI.RadButton();
            this.OK = new Telerik.WinControls.UI.RadButton();
            this.txtBox = new Telerik.WinControls.UI.RadTextBox();
            this.txtBoxLbl = new Telerik.WinControls.UI.RadLabel();
            this.cmbBox = new System.Windows.Forms.ComboBox();
            this.cmbBoxLbl = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.Cancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxLbl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBoxLbl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(415, 92);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(62, 24);
            this.Cancel.TabIndex = 17;
            this.Cancel.Tag = "Cancel";
            this.Cancel.Text = "&Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(347, 92);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(62, 24);
            this.OK.TabIndex = 16;
            this.OK.Tag = "OK";
            this.OK.Text = "&OK";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // txtBox
            // 
            this.txtBox.Location = new System.Drawing.Point(98, 55);
            this.txtBox.Name = "txtBox";
            this.txtBox.Size = new System.Drawing.Size(379, 20);
            this.txtBox.TabIndex = 15;
            this.txtBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBox_KeyDown);
            // 
            // txtBoxLbl
            // 
            this.txtBoxLbl.AutoSize = false;
            this.txtBoxLbl.Location = new System.Drawing.Point(9, 46);
            this.txtBoxLbl.Name = "txtBoxLbl";
            this.txtBoxLbl.Size = new System.Drawing.Size(85, 37);
            this.txtBoxLbl.TabIndex = 14;
            this.txtBoxLbl.Text = "Input";
            // 
            // cmbBox
            // 
            this.cmbBox.FormattingEnabled = true;
            this.cmbBox.Location = new System.Drawing.Point(98, 22);
            this.cmbBox.Name = "cmbBox";
            this.cmbBox.Size = new System.Drawing.Size(379, 21);
            this.cmbBox.TabIndex = 18;
            // 
            // cmbBoxLbl
            // 
            this.cmbBoxLbl.AutoSize = false;
            this.cmbBoxLbl.Location = new System.Drawing.Point(9, 14);
            this.cmbBoxLbl.Name = "cmbBoxLbl";
            this.cmbBoxLbl.Size = new System.Drawing.Size(85, 37);
            this.cmbBoxLbl.TabIndex = 15;
            this.cmbBoxLbl.Text = "Input";
            // 
            // frmComboInputBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 133);
            this.Controls.Add(this.txtBoxLbl);
            this.Controls.Add(this.cmbBoxLbl);
            this.Controls.Add(this.cmbBox);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.txtBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmComboInputBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Inputbox";
            ((System.ComponentModel.ISupportInitialize)(this.Cancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxLbl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBoxLbl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
