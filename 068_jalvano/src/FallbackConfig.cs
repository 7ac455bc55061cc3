/*
 * Edits one fallback configuration: a multi-line config text plus the set of phone types it
 * applies to. The form builds a FallbackRepository from the selected grid row on Load, fills the
 * text box and checked list from it, and on save validates the input and hands the text and
 * checked PhoneType objects back to the repository. The repository loads the config row, its
 * phone-type link rows and every phone type in one dataset. When saving, it writes the config row
 * first and then compares the selection with the existing link rows, adding or deleting rows
 * before saving the link table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jalvoTra;
using elbeLix;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace jalvano
{
    public class frmFallbackConfigs : mdiChild
    {
        private RadGroupBox grbFallbackConfig;
        private RadTextBox txtConfig;
        private CheckedListBox chkListBoxPhoneTypes;
        private RadGroupBox radGroupBox1;
        private Splitter splitter1;
        private FallbackRepository _fallbackRepository = null;
        private System.ComponentModel.IContainer components = null;
        public frmFallbackConfigs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// title for the form
        /// </summary>
        private string Caption
        {
            get
            {
                // The "New " prefix is added before translation, so a new config is looked up as
                // the whole phrase "New Fallback Config".
                string result = "Fallback Config";
                if (_fallbackRepository.IsNewConfig)
                {
                    result = "New " + result;
                }
                return Translations.Translation.GetTranslation(result);
            }
        }

        public override bool OnSave()
        {
            // Whitespace-only text counts as empty; the stored text is trimmed further down.
            if (string.IsNullOrWhiteSpace(txtConfig.Text))
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("Please fill configuration field"), Translations.Translation.GetTranslation(this.Text), MessageBoxButtons.OK, RadMessageIcon.Error);
                return false;
            }
            else if (chkListBoxPhoneTypes.CheckedItems.Count == 0)
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("None of the phone types are selected!"), Translations.Translation.GetTranslation(this.Text), MessageBoxButtons.OK, RadMessageIcon.Error);
                return false;
            }
            // The list items are the PhoneType objects added in BindSelectedPhoneTypes, so
            // CheckedItems can be cast back to them directly.
            _fallbackRepository.SaveChanges(txtConfig.Text.Trim(), chkListBoxPhoneTypes.CheckedItems.Cast<PhoneType>().ToList());
            // The caption is rebuilt after saving because IsNewConfig reads the table that the
            // save returned.
            this.Text = Caption;
            RadMain.Instance.RefreshAllWindowsByProgramId(Program.ID, ipoRefreshReason.Saved);//so that all windows can see the change.

            // Cleared only after a successful save; both validation failures return false with
            // HasChanges left as it was.
            HasChanges = false;

            return true;
        }

        private void frmFallbackConfigs_Load(object sender, EventArgs e)
        {
            // The repository is created here, not in the constructor, because SelectedRow is read
            // when the form loads. Caption and OnSave need it to exist first.
            _fallbackRepository = new FallbackRepository(SelectedRow);

            this.Text = Caption;
            BindSelectedPhoneTypes();
            txtConfig.Text = _fallbackRepository.Config;
            // Reset last because SetItemChecked in BindSelectedPhoneTypes raises ItemCheck, which
            // sets HasChanges to true.
            HasChanges = false;
        }

        private void BindSelectedPhoneTypes()
        {

            foreach (var item in _fallbackRepository.PhoneTypes)
            {
                chkListBoxPhoneTypes.Items.Add(item);
                if (_fallbackRepository.SelectedPhoneTypes != null)
                {
                    // Matches by Name only. SingleOrDefault throws if two linked rows carry the
                    // same phone type name.
                    var match = _fallbackRepository.SelectedPhoneTypes.Where(pt => pt.Name == item.Name).SingleOrDefault();
                    if (match != null)
                    {
                        // The list is Sorted, so an added item can land anywhere; its index has to
                        // be looked up instead of counted in the loop.
                        var index = chkListBoxPhoneTypes.Items.IndexOf(item);
                        chkListBoxPhoneTypes.SetItemChecked(index, true);
                    }
                }
            }
        }

        /// <summary>
        /// Marks every check toggle as a change, including the ones made while binding.
        /// </summary>
        private void chkListBoxPhoneTypes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            HasChanges = true;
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
            this.grbFallbackConfig = new Telerik.WinControls.UI.RadGroupBox();
            this.txtConfig = new Telerik.WinControls.UI.RadTextBox();
            this.chkListBoxPhoneTypes = new System.Windows.Forms.CheckedListBox();
            this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbFallbackConfig)).BeginInit();
            this.grbFallbackConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
            this.radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grbFallbackConfig
            // 
            this.grbFallbackConfig.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.grbFallbackConfig.Controls.Add(this.txtConfig);
            this.grbFallbackConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbFallbackConfig.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.grbFallbackConfig.HeaderText = "Config";
            this.grbFallbackConfig.Location = new System.Drawing.Point(0, 0);
            this.grbFallbackConfig.Name = "grbFallbackConfig";
            this.grbFallbackConfig.Size = new System.Drawing.Size(539, 608);
            this.grbFallbackConfig.TabIndex = 14;
            this.grbFallbackConfig.Text = "Config";
            // 
            // txtConfig
            // 
            this.txtConfig.AcceptsReturn = true;
            this.txtConfig.AutoSize = false;
            this.txtConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtConfig.Location = new System.Drawing.Point(2, 18);
            this.txtConfig.Multiline = true;
            this.txtConfig.Name = "txtConfig";
            this.txtConfig.Size = new System.Drawing.Size(535, 588);
            this.txtConfig.TabIndex = 0;
            // 
            // chkListBoxPhoneTypes
            // 
            this.chkListBoxPhoneTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkListBoxPhoneTypes.FormattingEnabled = true;
            this.chkListBoxPhoneTypes.Location = new System.Drawing.Point(2, 18);
            this.chkListBoxPhoneTypes.MultiColumn = true;
            this.chkListBoxPhoneTypes.Name = "chkListBoxPhoneTypes";
            this.chkListBoxPhoneTypes.Size = new System.Drawing.Size(246, 588);
            this.chkListBoxPhoneTypes.Sorted = true;
            this.chkListBoxPhoneTypes.TabIndex = 0;
            this.chkListBoxPhoneTypes.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chkListBoxPhoneTypes_ItemCheck);
            // 
            // radGroupBox1
            // 
            this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.radGroupBox1.Controls.Add(this.chkListBoxPhoneTypes);
            this.radGroupBox1.Dock = System.Windows.Forms.DockStyle.Right;
            this.radGroupBox1.GroupBoxStyle = Telerik.WinControls.UI.RadGroupBoxStyle.Office;
            this.radGroupBox1.HeaderText = "Phone types";
            this.radGroupBox1.Location = new System.Drawing.Point(539, 0);
            this.radGroupBox1.Name = "radGroupBox1";
            this.radGroupBox1.Size = new System.Drawing.Size(250, 608);
            this.radGroupBox1.TabIndex = 15;
            this.radGroupBox1.Text = "Phone types";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(534, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(5, 608);
            this.splitter1.TabIndex = 16;
            this.splitter1.TabStop = false;
            // 
            // frmFallbackConfigs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(789, 608);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.grbFallbackConfig);
            this.Controls.Add(this.radGroupBox1);
            this.Name = "frmFallbackConfigs";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmFallbackConfigs";
            this.Load += new System.EventHandler(this.frmFallbackConfigs_Load);
            this.Controls.SetChildIndex(this.radGroupBox1, 0);
            this.Controls.SetChildIndex(this.grbFallbackConfig, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.splitter1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grbFallbackConfig)).EndInit();
            this.grbFallbackConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
            this.radGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    /// <summary>
    /// Holds the three DataTables for one fallback config and converts them to and from PhoneType
    /// lists for the form.
    /// </summary>
    internal class FallbackRepository
    {
        private DataTable _dtFallbackConfig_PhoneTypes = null;
        private DataTable _dtFallbackConfigs = null;
        private DataTable _dtPhoneTypes = null;
        private List<PhoneType> _selectedPhoneTypes = null;
        private List<PhoneType> _phoneTypes = null;

        /// <summary>
        /// ctor
        /// </summary>
        public FallbackRepository(DataRow selectedRow)
        {
            // A missing row or null ID becomes -1, so the config query returns no row and
            // IsNewConfig is true.
            var fallbackConfigId = (selectedRow == null || selectedRow.IsNull("FallbackConfigID")) ? -1 : (int)selectedRow["FallbackConfigID"];
            // The spec string names three tables, the first two filtered by @Id. The single @Id
            // value is shared by both filters.
            DataSet dataSet = MDIMain.GetDataset("FallbackConfig_PhoneTypes,FallbackConfigID=@Id|FallbackConfigs,ID=@Id|PhoneTypes", "@Id", fallbackConfigId);
            _dtFallbackConfig_PhoneTypes = dataSet.Tables["FallbackConfig_PhoneTypes"];
            _dtPhoneTypes = dataSet.Tables["PhoneTypes"];
            _dtFallbackConfigs = dataSet.Tables["FallbackConfigs"];
        }

        /// <summary>
        /// whether the fallback config is new
        /// </summary>
        public bool IsNewConfig
        {
            get { return _dtFallbackConfigs == null || _dtFallbackConfigs.Rows.Count == 0; }
        }

        /// <summary>
        /// get the fallback config
        /// </summary>
        public string Config
        {
            // Returns null for a new config, which leaves the text box empty.
            get { return IsNewConfig ? null : _dtFallbackConfigs.Rows[0]["FallbackConfig"].ToString(); }
        }

        /// <summary>
        /// get the selected phonetypes
        /// </summary>
        public List<PhoneType> SelectedPhoneTypes
        {
            get
            {
                if (_selectedPhoneTypes == null)
                {
                    // Built lazily and cached. The link table stores the name in column
                    // "PhoneType", while the full list uses the default "Name".
                    _selectedPhoneTypes = GetPhoneTypes(_dtFallbackConfig_PhoneTypes.Rows.Cast<DataRow>().ToList(), "PhoneType");
                }
                return _selectedPhoneTypes;
            }
        }

        /// <summary>
        /// get the phonetypes
        /// </summary>
        public List<PhoneType> PhoneTypes
        {
            get
            {
                if (_phoneTypes == null)
                {
                    _phoneTypes = GetPhoneTypes(_dtPhoneTypes.Rows.Cast<DataRow>().ToList());
                }
                return _phoneTypes;
            }
        }

        /// <summary>
        /// save the changes
        /// </summary>
        /// <param name="config"></param>
        /// <param name="selectedPhoneTypes"></param>
        public void SaveChanges(string config, List<PhoneType> selectedPhoneTypes)
        {
            DataRow drConfig = null;
            if (IsNewConfig)
            {
                drConfig = _dtFallbackConfigs.NewRow();
                _dtFallbackConfigs.Rows.Add(drConfig);
            }
            else
            {
                drConfig = _dtFallbackConfigs.Rows[0];
            }
            drConfig["FallbackConfig"] = config;
            // The parent is saved before any child rows are added, because
            // AddNewFallbackConfig_PhoneTypes reads the ID from the table returned here.
            _dtFallbackConfigs = MDIMain.SaveDataTable(_dtFallbackConfigs);

            // Checked against the table returned by the save, not the one that existed before the
            // config row was added.
            if (IsNewConfig)
            {
                foreach (var phoneType in selectedPhoneTypes)
                {
                    AddNewFallbackConfig_PhoneTypes(phoneType.Name);
                }
            }
            else
            {
                // Diffs every known phone type against the link rows and the selection. Example:
                // link rows A,B and selection B,C give: A deleted, B left alone, C added.
                foreach (var phoneType in PhoneTypes)
                {
                    // Single quotes are doubled so that the name is a valid string literal in the
                    // DataTable.Select filter, and a null name is matched as an empty string.
                    DataRow row = _dtFallbackConfig_PhoneTypes.Select(" PhoneType = '" + (phoneType.Name ?? string.Empty).Replace("'", "''") + "'").FirstOrDefault();
                    PhoneType selectedPhoneType = selectedPhoneTypes.Where(pt => pt.Name == phoneType.Name).FirstOrDefault();
                    if (row!=null && selectedPhoneType == null)
                    {
                        row.Delete();
                    }
                    else if (row == null && selectedPhoneType != null)
                    {
                        AddNewFallbackConfig_PhoneTypes(selectedPhoneType.Name);
                    }
                }
            }
            // Saving the table sends both the deleted and the added link rows.
            _dtFallbackConfig_PhoneTypes = MDIMain.SaveDataTable(_dtFallbackConfig_PhoneTypes); //save the child
        }

        /// <summary>
        /// add new fallbackconfig phonetype
        /// </summary>
        /// <param name="phoneType"></param>
        private void AddNewFallbackConfig_PhoneTypes(string phoneType)
        {
            DataRow newRow = _dtFallbackConfig_PhoneTypes.NewRow();
            _dtFallbackConfig_PhoneTypes.Rows.Add(newRow);
            // Takes the ID from the first config row, so the config table must hold the saved row
            // when this runs.
            newRow["FallbackConfigID"] = (int)_dtFallbackConfigs.Rows[0]["ID"];
            newRow["PhoneType"] = phoneType;
        }

        /// <summary>
        /// get phonetypes
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private List<PhoneType> GetPhoneTypes(List<DataRow> rows, string columnName = "Name")
        {
            var phoneTypes = new List<PhoneType>();
            foreach (var row in rows)
            {
                // ToString turns a DBNull cell into an empty name.
                phoneTypes.Add(new PhoneType() { Name = row[columnName].ToString() });
            }
            return phoneTypes;
        }
    }

    internal class PhoneType
    {
        public string Name { get; set; }
        /// <summary>
        /// The CheckedListBox shows and sorts items by this text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
