/*
 * Lets a user tick marketing contact methods and provider-switch reasons in two checkbox lists
 * filled from database tables, with a free-text box beside each list that its own checkbox
 * enables. Callers run LoadData first so the lists hold items, then SetCurrentSelection to restore
 * saved choices. That call also sets a flag, after which ticks, checkbox toggles and validation
 * calls raise OnContentChangedEvent. The MarketingResult property reads the current ticks and
 * texts back into a MarketingResearchResult.
 */
using jalvoTra;
using jalvano.Leads;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Translations;

namespace jalvano.Leads
{
    /// <summary>
    /// Contact control for settings up marketing results
    /// </summary>
    public class LeadContactControl : UserControl
    {
        private RadListView rlstContactMethod;
        private RadListView rlstSwitchProviderReason;
        private Label labelContactMethod;
        private Label labelSwitchProvider;
        private CheckBox chkUddybningContactMethod;
        private CheckBox chkAndetSwitchReason;
        private TextBox txtUddybningContactMethod;
        private TextBox txtAndetSwitchReason;
        private IContainer components = null;

        /// <summary>
        /// Event to be triggered when stuff has changed in the madketing information
        /// </summary>
        public event EventHandler OnContentChangedEvent;
        /// <summary>
        /// Stays false until SetCurrentSelection finishes, so the checks it applies while restoring
        /// saved choices do not raise OnContentChangedEvent; nothing in this class sets it back to
        /// false.
        /// </summary>
        private bool dataSet = false;

        /// <summary>
        /// Constructor for the Contact control
        /// </summary>
        public LeadContactControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts loading data formarketing ingormation
        /// </summary>
        public void LoadData()
        {
            // Both lists are filled here first, since SetCurrentSelection can only tick items that
            // already exist.
            SetContactMethods();
            SetSwitchProviderReasons();
        }

        /// <summary>
        /// A method for setting multi selection data 
        /// </summary>
        /// <param name="marketingRadListView"></param>
        /// <param name="dataTable"></param>
        public void SetRadList(RadListView marketingRadListView, DataTable dataTable)
        {
            // Binds Description as the shown text and ID as each item's Value, which SetSelection
            // and ResultCheckBoxes convert to int.
            marketingRadListView.ShowCheckBoxes = true;
            marketingRadListView.MultiSelect = true;
            marketingRadListView.AllowEdit = false;
            marketingRadListView.DisplayMember = "Description";
            marketingRadListView.ValueMember = "ID";
            marketingRadListView.DataSource = dataTable;
            marketingRadListView.ItemCheckedChanged += MarketingRadListView_ItemCheckedChanged;
        }

        private void MarketingRadListView_ItemCheckedChanged(object sender, Telerik.WinControls.UI.ListViewItemEventArgs e)
        {
            // Ticks made before SetCurrentSelection has finished, including the ones it applies
            // itself, are not reported.
            if(dataSet)
                OnContentChangedEvent?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Sets contact methods on the view
        /// </summary>
        public void SetContactMethods()
        {
            // The query's ID and Description columns match the DisplayMember and ValueMember that
            // SetRadList sets.
            SetRadList(rlstContactMethod, MDIMain.GetDataTable(@"SELECT [ID],[Description] FROM [PBXdata].[dbo].[MarketingContactMethods]"));
        }

        /// <summary>
        /// Sets switch provider reasons on the view
        /// </summary>
        public void SetSwitchProviderReasons()
        {
            SetRadList(rlstSwitchProviderReason, MDIMain.GetDataTable(@"SELECT [ID],[Description] FROM [PBXdata].[dbo].[MarketingSwitchProviderReasons]"));
        }

        private void SetSelection(RadListView marketingRadListView, List<int> listOfMarketingResults, string userText, CheckBox marketingCheckBox, TextBox marketingTextBox)
        {
            // A null or empty list, or one whose first entry is 0, leaves every item untouched;
            // otherwise each item whose ID appears in the list is turned on. Items are only turned
            // on here, never off. Example: list {2,5} over items 1 to 6 ticks items 2 and 5.
            if (listOfMarketingResults != null && listOfMarketingResults.FirstOrDefault() != 0)
            {
                foreach (ListViewDataItem result in marketingRadListView.Items)
                {
                    int resultID = Convert.ToInt32(result.Value);
                    foreach (int singleMarketingResult in listOfMarketingResults)
                    {
                        if (resultID == singleMarketingResult)
                        {
                            result.CheckState = Telerik.WinControls.Enumerations.ToggleState.On;
                        }
                    }
                }
            }
            // Null and empty text both leave the checkbox and box as they are; any other text
            // ticks the checkbox, whose CheckedChanged handler enables the box, then fills it.
            if (userText != null)
            {
                if (userText != "")
                {
                    marketingCheckBox.Checked = true;
                    marketingTextBox.Text = userText;
                }
            }
        }

        /// <summary>
        /// Sets up current marketing result
        /// </summary>
        /// <param name="selectionContact"></param>
        /// <param name="selectionReason"></param>
        /// <param name="userTextContact"></param>
        /// <param name="userTextReason"></param>
        public void SetCurrentSelection(List<int> selectionContact, List<int> selectionReason, string userTextContact, string userTextReason)
        {
            SetSelection(rlstContactMethod, selectionContact, userTextContact, chkUddybningContactMethod, txtUddybningContactMethod);
            SetSelection(rlstSwitchProviderReason, selectionReason, userTextReason, chkAndetSwitchReason, txtAndetSwitchReason);
            // Set only after both selections are applied, so the restore itself raises no
            // OnContentChangedEvent.
            dataSet = true;
        }

        /// <summary>
        /// A method for setting up the select area
        /// </summary>
        /// <param name="marketingTextBox"></param>
        /// <param name="marketingCheckBox"></param>
        private void CheckBoxChanged(TextBox marketingTextBox, CheckBox marketingCheckBox)
        {
            // Unchecking also clears the text, so an unticked option never keeps text in its box.
            marketingTextBox.Enabled = marketingCheckBox.Checked;
            if (!marketingCheckBox.Checked)
            {
                marketingTextBox.Text = string.Empty;
                marketingCheckBox.Checked = false;
            }
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Both pairs are refreshed whichever checkbox fired, because both checkboxes share
            // this handler.
            CheckBoxChanged(txtUddybningContactMethod, chkUddybningContactMethod);
            CheckBoxChanged(txtAndetSwitchReason, chkAndetSwitchReason);

            if (dataSet)
                OnContentChangedEvent?.Invoke(this, new EventArgs());

        }

        private bool ValidateTextFields(CheckBox marketingCheckBox, TextBox marketingTextBox, string localerrmsg)
        {
            // Fails only when the checkbox is ticked and the box is empty or whitespace; the
            // message goes through Translation.GetTranslation and is shown with the control's Text
            // as caption.
            if (marketingCheckBox.Checked && string.IsNullOrWhiteSpace(marketingTextBox.Text))
            {
                RadMessageBox.Show(Translation.GetTranslation(localerrmsg), Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Method for validating the content og a text field
        /// </summary>
        /// <returns></returns>
        public bool ValidateUddybningTextField()
        {
            // The change event is raised before validating, whether or not the field passes.
            if (dataSet)
                OnContentChangedEvent?.Invoke(this, new EventArgs());
            string errmsg = "The 'Uddybning' field under the Marketing tab must be filled in";
            return ValidateTextFields(chkUddybningContactMethod, txtUddybningContactMethod, errmsg);
        }

        /// <summary>
        /// Method for validating the content og a text field
        /// </summary>
        /// <returns></returns>
        public bool ValidateAndetTextField()
        {
            // Same order as ValidateUddybningTextField: notify first, then check the Andet pair.
            if (dataSet)
                OnContentChangedEvent?.Invoke(this, new EventArgs());
            string errmsg = "The 'Andet' field under the Marketing tab must be filled in";
            return ValidateTextFields(chkAndetSwitchReason, txtAndetSwitchReason, errmsg);
        }

        private List<int> ResultCheckBoxes(RadListView marketingRadListView)
        {
            List<int> results = new List<int>();

            foreach (ListViewDataItem result in marketingRadListView.Items)
            {
                // Value holds the bound ID; only items in the On state are collected, in list
                // order.
                int resultID = Convert.ToInt32(result.Value);
                var checkstate = result.CheckState;
                if(checkstate == Telerik.WinControls.Enumerations.ToggleState.On)
                    results.Add(resultID);
            }

            return results;
        }

        private string ResultText(CheckBox marketingCheckBox, TextBox marketingTextBox)
        {
            string result = "";
            // Text from an unticked option reads as an empty string, not null.
            if (marketingCheckBox.Checked)
                result = marketingTextBox.Text;
            return result;
        }

        /// <summary>
        /// MarketingResult resprenting the current user selection
        /// </summary>
        public MarketingResearchResult MarketingResult
        {
            // Built fresh on each read from the controls' current state, with the ID lists from
            // ResultCheckBoxes and the texts from ResultText.
            get
            {
                var resultContactSelection = ResultCheckBoxes(rlstContactMethod);
                var resultOriginalContactMethod = ResultText(chkUddybningContactMethod, txtUddybningContactMethod);
                var resultReasonToChangeSelection = ResultCheckBoxes(rlstSwitchProviderReason);
                var resultReasonToSwitchProvider = ResultText(chkAndetSwitchReason, txtAndetSwitchReason);

                return new MarketingResearchResult()
                {
                    ContactMethod = resultContactSelection,
                    OriginalContactMethod = resultOriginalContactMethod,
                    SwitchReason = resultReasonToChangeSelection,
                    ReasonToSwitchProvider = resultReasonToSwitchProvider
                };
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.rlstContactMethod = new Telerik.WinControls.UI.RadListView();
            this.rlstSwitchProviderReason = new Telerik.WinControls.UI.RadListView();
            this.labelContactMethod = new System.Windows.Forms.Label();
            this.labelSwitchProvider = new System.Windows.Forms.Label();
            this.chkUddybningContactMethod = new System.Windows.Forms.CheckBox();
            this.chkAndetSwitchReason = new System.Windows.Forms.CheckBox();
            this.txtUddybningContactMethod = new System.Windows.Forms.TextBox();
            this.txtAndetSwitchReason = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.rlstContactMethod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlstSwitchProviderReason)).BeginInit();
            this.SuspendLayout();
            // 
            // rlstContactMethod
            // 
            this.rlstContactMethod.Location = new System.Drawing.Point(26, 22);
            this.rlstContactMethod.Name = "rlstContactMethod";
            this.rlstContactMethod.Size = new System.Drawing.Size(220, 258);
            this.rlstContactMethod.TabIndex = 31;
            // 
            // rlstSwitchProviderReason
            // 
            this.rlstSwitchProviderReason.Location = new System.Drawing.Point(256, 22);
            this.rlstSwitchProviderReason.Name = "rlstSwitchProviderReason";
            this.rlstSwitchProviderReason.Size = new System.Drawing.Size(220, 258);
            this.rlstSwitchProviderReason.TabIndex = 32;
            // 
            // labelContactMethod
            // 
            this.labelContactMethod.AutoSize = true;
            this.labelContactMethod.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelContactMethod.Location = new System.Drawing.Point(23, 3);
            this.labelContactMethod.Name = "labelContactMethod";
            this.labelContactMethod.Size = new System.Drawing.Size(148, 16);
            this.labelContactMethod.TabIndex = 33;
            this.labelContactMethod.Text = "Hvor har du hørt om os?";
            // 
            // labelSwitchProvider
            // 
            this.labelSwitchProvider.AutoSize = true;
            this.labelSwitchProvider.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSwitchProvider.Location = new System.Drawing.Point(253, 3);
            this.labelSwitchProvider.Name = "labelSwitchProvider";
            this.labelSwitchProvider.Size = new System.Drawing.Size(254, 16);
            this.labelSwitchProvider.TabIndex = 34;
            this.labelSwitchProvider.Text = "Hvorfor vil du gerne skifte teleleverandør?";
            // 
            // chkUddybningContactMethod
            // 
            this.chkUddybningContactMethod.AutoSize = true;
            this.chkUddybningContactMethod.Location = new System.Drawing.Point(26, 286);
            this.chkUddybningContactMethod.Name = "chkUddybningContactMethod";
            this.chkUddybningContactMethod.Size = new System.Drawing.Size(77, 17);
            this.chkUddybningContactMethod.TabIndex = 35;
            this.chkUddybningContactMethod.Text = "Uddybning";
            this.chkUddybningContactMethod.UseVisualStyleBackColor = true;
            this.chkUddybningContactMethod.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // chkAndetSwitchReason
            // 
            this.chkAndetSwitchReason.AutoSize = true;
            this.chkAndetSwitchReason.Location = new System.Drawing.Point(256, 286);
            this.chkAndetSwitchReason.Name = "chkAndetSwitchReason";
            this.chkAndetSwitchReason.Size = new System.Drawing.Size(54, 17);
            this.chkAndetSwitchReason.TabIndex = 36;
            this.chkAndetSwitchReason.Text = "Andet";
            this.chkAndetSwitchReason.UseVisualStyleBackColor = true;
            this.chkAndetSwitchReason.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // txtUddybningContactMethod
            // 
            this.txtUddybningContactMethod.Enabled = false;
            this.txtUddybningContactMethod.Location = new System.Drawing.Point(26, 309);
            this.txtUddybningContactMethod.Multiline = true;
            this.txtUddybningContactMethod.Name = "txtUddybningContactMethod";
            this.txtUddybningContactMethod.Size = new System.Drawing.Size(220, 52);
            this.txtUddybningContactMethod.TabIndex = 37;
            // 
            // txtAndetSwitchReason
            // 
            this.txtAndetSwitchReason.Enabled = false;
            this.txtAndetSwitchReason.Location = new System.Drawing.Point(256, 309);
            this.txtAndetSwitchReason.Multiline = true;
            this.txtAndetSwitchReason.Name = "txtAndetSwitchReason";
            this.txtAndetSwitchReason.Size = new System.Drawing.Size(220, 51);
            this.txtAndetSwitchReason.TabIndex = 38;
            // 
            // LeadContactControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtAndetSwitchReason);
            this.Controls.Add(this.txtUddybningContactMethod);
            this.Controls.Add(this.chkAndetSwitchReason);
            this.Controls.Add(this.chkUddybningContactMethod);
            this.Controls.Add(this.labelSwitchProvider);
            this.Controls.Add(this.labelContactMethod);
            this.Controls.Add(this.rlstSwitchProviderReason);
            this.Controls.Add(this.rlstContactMethod);
            this.Name = "LeadContactControl";
            this.Size = new System.Drawing.Size(534, 425);
            ((System.ComponentModel.ISupportInitialize)(this.rlstContactMethod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rlstSwitchProviderReason)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Representation of a marketing result, found in several places in the application
    /// </summary>
    public class MarketingResearchResult
    {
        /// <summary>
        /// Checked IDs from rlstContactMethod; starts as an empty list.
        /// </summary>
        public List<int> ContactMethod { get; set; } = new List<int>();
        /// <summary>
        /// Text from the Uddybning box, empty when its checkbox is unticked.
        /// </summary>
        public string OriginalContactMethod { get; set; }
        /// <summary>
        /// Checked IDs from rlstSwitchProviderReason; starts as an empty list.
        /// </summary>
        public List<int> SwitchReason { get; set; } = new List<int>();
        /// <summary>
        /// Text from the Andet box, empty when its checkbox is unticked.
        /// </summary>
        public string ReasonToSwitchProvider { get; set; }
    }
}
