/*
 * Shows the SIP extensions from a caller-supplied DataSet in a checkbox grid, leaving out the
 * current extension, and on Ok applies the caller's function keys and phone settings to each
 * ticked extension. The caller fills the public properties before showing the form. Load reads the
 * "SIPExtensions" table, and BtnOk_Click calls FunctionKeysAddToExtension once per selected row.
 * That method takes one of two paths, chosen by PhoneConfigService.IsPhoneProducerSupported: a
 * config-based PhoneConfigService path, or a path that saves keys against the extension ID. Both
 * paths end by writing the result into the DataSet through PhoneConfigHelper.UpdatePhoneConfig.
 */
#pragma warning disable CS0109 // 'new' keyword is not required - debugger doesn't agree

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using PhoneConfig;
using PhoneConfig.Models;
using jalvoTra;
using VirtualPBXNew;

namespace VirtualPBXNew
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class frmExtensionsType :   Telerik.WinControls.UI.RadForm

    {

#region "Windows Form Designer generated code"

        /// <summary>
        /// Releases the designer components, and the finally block makes sure the base form still
        /// disposes if that throws.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is not null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        internal DevExpress.XtraEditors.PanelControl PanelControl2;
        internal DevExpress.XtraEditors.SimpleButton BtnCancel;
        internal DevExpress.XtraEditors.SimpleButton BtnOk;
        internal Panel Panel1;
        internal DevExpress.XtraGrid.GridControl GrdExtension;
        internal DevExpress.XtraGrid.Views.Grid.GridView GwExtension;
        internal DevExpress.XtraGrid.Columns.GridColumn ColExtension;
        internal DevExpress.XtraGrid.Columns.GridColumn ColName;
        internal DevExpress.XtraGrid.Columns.GridColumn ColID;
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExtensionsType));
            this.PanelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.BtnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.BtnCancel.Click += new EventHandler(this.BtnCancel_Click);
            this.BtnOk = new DevExpress.XtraEditors.SimpleButton();
            this.BtnOk.Click += new EventHandler(this.BtnOk_Click);
            this.Panel1 = new Panel();
            this.GrdExtension = new DevExpress.XtraGrid.GridControl();
            this.GwExtension = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ColID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColExtension = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColName = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)this.PanelControl2).BeginInit();
            this.PanelControl2.SuspendLayout();
            this.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.GrdExtension).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.GwExtension).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // PanelControl2
            // 
            this.PanelControl2.Controls.Add(this.BtnCancel);
            this.PanelControl2.Controls.Add(this.BtnOk);
            this.PanelControl2.Dock = DockStyle.Bottom;
            this.PanelControl2.Location = new System.Drawing.Point(0, 444);
            this.PanelControl2.Name = "PanelControl2";
            this.PanelControl2.Size = new System.Drawing.Size(332, 35);
            this.PanelControl2.TabIndex = 1;
            // 
            // BtnCancel
            // 
            this.BtnCancel.Cursor = Cursors.Hand;
            this.BtnCancel.Dock = DockStyle.Right;
            this.BtnCancel.Image = (Image)resources.GetObject("BtnCancel.Image");
            this.BtnCancel.Location = new System.Drawing.Point(186, 2);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 31);
            this.BtnCancel.TabIndex = 1;
            this.BtnCancel.Text = "Cancel";
            // 
            // BtnOk
            // 
            this.BtnOk.Cursor = Cursors.Hand;
            this.BtnOk.Dock = DockStyle.Right;
            this.BtnOk.Image = (Image)resources.GetObject("BtnOk.Image");
            this.BtnOk.Location = new System.Drawing.Point(261, 2);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(69, 31);
            this.BtnOk.TabIndex = 0;
            this.BtnOk.Text = "Ok";
            // 
            // Panel1
            // 
            this.Panel1.Controls.Add(this.GrdExtension);
            this.Panel1.Dock = DockStyle.Fill;
            this.Panel1.Location = new System.Drawing.Point(0, 0);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new System.Drawing.Size(332, 444);
            this.Panel1.TabIndex = 2;
            // 
            // GrdExtension
            // 
            this.GrdExtension.Dock = DockStyle.Fill;
            this.GrdExtension.Location = new System.Drawing.Point(0, 0);
            this.GrdExtension.MainView = this.GwExtension;
            this.GrdExtension.Name = "GrdExtension";
            this.GrdExtension.Size = new System.Drawing.Size(332, 444);
            this.GrdExtension.TabIndex = 0;
            this.GrdExtension.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.GwExtension });
            // 
            // GwExtension
            // 
            this.GwExtension.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.GwExtension.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.GwExtension.Appearance.Row.Options.UseTextOptions = true;
            this.GwExtension.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.GwExtension.ColumnPanelRowHeight = 25;
            this.GwExtension.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.ColID, this.ColExtension, this.ColName });
            this.GwExtension.GridControl = this.GrdExtension;
            this.GwExtension.Name = "GwExtension";
            this.GwExtension.OptionsSelection.MultiSelect = true;
            this.GwExtension.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.GwExtension.OptionsView.ShowGroupPanel = false;
            // 
            // ColID
            // 
            this.ColID.Caption = "ID";
            this.ColID.FieldName = "ID";
            this.ColID.Name = "ColID";
            // 
            // ColExtension
            // 
            this.ColExtension.AppearanceHeader.Options.UseTextOptions = true;
            this.ColExtension.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ColExtension.Caption = "Extension";
            this.ColExtension.FieldName = "Extension";
            this.ColExtension.Name = "ColExtension";
            this.ColExtension.OptionsColumn.AllowEdit = false;
            this.ColExtension.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
            this.ColExtension.Visible = true;
            this.ColExtension.VisibleIndex = 1;
            this.ColExtension.Width = 204;
            // 
            // ColName
            // 
            this.ColName.Caption = "Extension Name";
            this.ColName.FieldName = "Name";
            this.ColName.Name = "ColName";
            this.ColName.OptionsColumn.AllowEdit = false;
            this.ColName.OptionsFilter.FilterPopupMode = DevExpress.XtraGrid.Columns.FilterPopupMode.CheckedList;
            this.ColName.Visible = true;
            this.ColName.VisibleIndex = 2;
            this.ColName.Width = 459;
            ((System.Windows.Forms.ContainerControl)(this)).AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            ((System.Windows.Forms.ContainerControl)(this)).AutoScaleMode = AutoScaleMode.Font;
            ((System.Windows.Forms.Form)(this)).ClientSize = new System.Drawing.Size(332, 479);
            this.Controls.Add(this.Panel1);
            this.Controls.Add(this.PanelControl2);
            this.Name = "frmExtensions";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Extensions List";
            ((System.ComponentModel.ISupportInitialize)this.PanelControl2).EndInit();
            this.PanelControl2.ResumeLayout(false);
            this.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.GrdExtension).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.GwExtension).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ((System.Windows.Forms.Form)(this)).Load += new EventHandler(frmExtensions_Load);
            this.ResumeLayout(false);
        }

#endregion
#region "Class Local Variables"
        /// <summary>
        /// Backing fields for the public properties. The caller sets them before the form is shown,
        /// and FunctionKeysAddToExtension reads them again for every selected extension.
        /// </summary>
        private int CompID;
        private DataSet ds;
        private int ExtID;
        private string Ext;
        private List<PhoneFunctionKey> FuncKeys;
        /// <summary>
        /// Passed as the third argument to UpdateConfig and used only on the supported-producer
        /// path.
        /// </summary>
        private bool EmptyKeys;
        private string _Language;
        private string Ring;
        private string TimeZn;
        private bool HourFrmt24;
        private bool MissedCalls;
        private bool CallWait;
        /// <summary>
        /// Recreated for each selected extension on the supported path, so after the loop it holds
        /// the state of the last one processed.
        /// </summary>
        private PhoneConfigService _phoneConfigService;
        private bool _isPhoneProducerSupported;
        private string LocalConfig = "";
        private ClsSNOMPrintExtension clsSnom;
#endregion

#region "Public properties"
        public int CompanyID
        {
            get
            {
                return CompID;
            }

            set
            {
                CompID = value;
            }
        }

        /// <summary>
        /// Load does nothing unless this DataSet has a "SIPExtensions" table. Its rows need
        /// Extension, ID, PhoneType and Name columns for the grid and the save step.
        /// </summary>
        public DataSet DSet
        {
            set
            {
                ds = value;
            }
        }

        public int ExtensionID
        {
            get
            {
                return ExtID;
            }

            set
            {
                ExtID = value;
            }
        }

        /// <summary>
        /// The extension being edited. Its row is left out of the grid so its keys are not copied
        /// onto itself.
        /// </summary>
        public string Extension
        {
            get
            {
                return Ext;
            }

            set
            {
                Ext = value;
            }
        }

        /// <summary>
        /// Source keys shared by all targets; each save uses these same PhoneFunctionKey objects,
        /// not copies.
        /// </summary>
        public List<PhoneFunctionKey> FunctionKeyList
        {
            set
            {
                FuncKeys = value;
            }
        }

        public bool EraseEmptyKeys
        {
            set
            {
                EmptyKeys = value;
            }
        }

        /// <summary>
        /// Passed as is to FindProperConfig, and converted by GetShortNameLanguage before it goes
        /// into the settings.
        /// </summary>
        public string Language
        {
            get
            {
                return _Language;
            }

            set
            {
                _Language = value;
            }
        }

        public string Ringer
        {
            get
            {
                return Ring;
            }

            set
            {
                Ring = value;
            }
        }

        public string TimeZon
        {
            get
            {
                return TimeZn;
            }

            set
            {
                TimeZn = value;
            }
        }

        public bool HourFormat24
        {
            get
            {
                return HourFrmt24;
            }

            set
            {
                HourFrmt24 = value;
            }
        }

        public bool MissedCallShow
        {
            get
            {
                return MissedCalls;
            }

            set
            {
                MissedCalls = value;
            }
        }

        public bool CallWaiting
        {
            get
            {
                return CallWait;
            }

            set
            {
                CallWait = value;
            }
        }
#endregion

        public frmExtensionsType()
        {
            InitializeComponent();
        }

        public void frmExtensions()
        {
            InitializeComponent();
        }

        private void frmExtensions_Load(object sender, EventArgs e)
        {
            if (ds is not null && ds.Tables["SIPExtensions"] is not null)
            {
                FillToExtensionList(ds.Tables["SIPExtensions"]);
            }
        }

        /// <summary>
        /// Removes the first row whose Extension equals the current one from the table itself, so
        /// the caller's DataSet loses that row too, then binds the table to the grid. A null or
        /// empty table leaves the grid unbound.
        /// </summary>
        private void FillToExtensionList(DataTable ExtensionDataTable)
        {
            if (ExtensionDataTable is not null && ExtensionDataTable.Rows.Count > 0)
            {
                foreach (DataRow dr in ExtensionDataTable.Rows)
                {
                    if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(dr["Extension"], Extension, false)))
                    {
                        // remove from the list current extension
                        ExtensionDataTable.Rows.Remove(dr);
                        // The row collection was just changed, and going on with the foreach would
                        // throw.
                        break;
                    }
                }

                // fill to Extension Grid
                GrdExtension.DataSource = ExtensionDataTable;
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            string Extens;
            Cursor = Cursors.WaitCursor;
            // GetSelectedRows gives the handles of the ticked rows, and with none ticked the
            // dialog still closes with OK. A validation failure for one extension shows an error
            // and the loop goes on to the next.
            foreach (int i in GwExtension.GetSelectedRows())
            {
                Extens = Conversions.ToString(GwExtension.GetRowCellValue(i, "Extension"));
                FunctionKeysAddToExtension(Extens);
            }

            Cursor = Cursors.Default;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void FunctionKeysAddToExtension(string Ext)
        {
            // Stays 0 if no row matches. When several rows match, the last one wins because the
            // loop does not stop.
            int pExtID = 0;
            string PhoneType = string.Empty;
            List<PhoneFunctionKey> Keys;
            foreach (DataRow dr in ds.Tables["SIPExtensions"].Rows)
            {
                if (Conversions.ToBoolean(Operators.ConditionalCompareObjectEqual(dr["Extension"], Ext, false)))
                {
                    pExtID = Conversions.ToInteger(dr["ID"]);
                    PhoneType = Conversions.ToString(dr["PhoneType"]);
                }
            }

            // remove keys that point to the target extension itself
            Keys = FuncKeys.Where(p => !((p.Number ?? "") == (Ext ?? ""))).ToList();

                      
            // build new config
            _isPhoneProducerSupported = PhoneConfigService.IsPhoneProducerSupported(jalvoTra.Helper.ZalmenixData, CompanyID, Conversions.ToInteger(Ext));

            // On the supported path, picks the config text for this extension and phone type,
            // builds a service over it and loads the keys it already holds.
            if(_isPhoneProducerSupported)
            {
                LocalConfig = PhoneConfigHelper.FindProperConfig(jalvoTra.Helper.ZalmenixData, ds, Ext, _Language, CompanyID, PhoneType);
                 
                _phoneConfigService = PhoneConfigService.Create(jalvoTra.Helper.ZalmenixData, null, LocalConfig, Conversions.ToInteger(Ext), CompanyID, false);
                 
                _phoneConfigService.GetFunctionKeysFromConfig();
            }
            else
            {
                // SQL source
                pExtID = PhoneConfigService.GetExtensionID(jalvoTra.Helper.ZalmenixData, CompanyID, Conversions.ToInteger(Ext));

                clsSnom?.SetPhoneConfigValues();
            }

            // check if Number of FunctionKeys are valid numbers
            var Validation = PhoneConfigHelper.JSValidateNumbers(jalvoTra.Helper.JScript.FieldValidationRulesDataSource, jalvoTra.Helper.JScript.FieldValidationJScriptFunctionsDataSource, Keys);
            // Keys are checked after the filter, so a key pointing at the target itself is neither
            // validated nor saved.
            if (!Validation.IsValidated)
            {
                Telerik.WinControls.RadMessageBox.Show(Translations.Translation.GetTranslation(Validation.ErrorMessage), Translations.Translation.GetTranslation("ERROR"), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);
                return;
            }

            PhoneSettings Settigns;
            // The supported path starts from the settings read from the extension's config and
            // hands the filtered keys to the service. The other path starts from empty settings.
            if (_isPhoneProducerSupported)
            {
                Settigns = _phoneConfigService.Settings;
                _phoneConfigService.Keys = Keys;
            }
            else
            {
                Settigns = new PhoneSettings();
            }
            // Each text setting is cleared first and set only when its property is not null, so a
            // null Language, Ringer or TimeZon writes null instead of keeping the config's value.
            Settigns.Language = null;

            if (_Language is not null)
                Settigns.Language = PhoneConfigHelper.GetShortNameLanguage(_Language);

            Settigns.Ringer = null;
            if (Ring is not null)
                Settigns.Ringer = Ring;

            Settigns.Timezone = null;
            if (TimeZn is not null)
                Settigns.Timezone = TimeZn;

            // The three flags are copied as is, and an unset property writes false.
            Settigns.Use24HourFormat = HourFrmt24;
            Settigns.ShowMissedCalls = MissedCalls;
            Settigns.CallWaitting = CallWait;

            // save settings to xml string
            string NewConfig = null;
            // Only this path produces a NewConfig; on the other path it stays null when handed to
            // UpdatePhoneConfig.
            if (_isPhoneProducerSupported)
            {
                _phoneConfigService.SavePhoneFunctionKeys(
                _phoneConfigService.Keys, jalvoTra.Helper.loginResult.UserLogin.Login);
                _phoneConfigService.UpdateConfig(false, false, EmptyKeys, "");
                NewConfig = _phoneConfigService.NewConfig;
            }
            else
            {
                // This changes the shared key objects from FunctionKeyList, so after the loop they
                // carry the ID of the last extension saved. The ID here comes from GetExtensionID,
                // not from the table row.
                foreach (var item in Keys)
                    item.SipExtensionsId = pExtID;

                PhoneConfigService.SavePhoneFunctionKeys(
               jalvoTra.Helper.ZalmenixData, Keys, Conversions.ToInteger(Ext), jalvoTra.Helper.loginResult.UserLogin.Login);
            }

            // update local xml config, but do not save it to DB yet
            PhoneConfigHelper.UpdatePhoneConfig(ds, NewConfig, Ext, PhoneType, CompanyID, Settigns, _isPhoneProducerSupported);
        }

        /// <summary>
        /// Closes without changing any extension.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
