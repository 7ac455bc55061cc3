/*
 * Holds a pivot-layout loader and four small UI helpers: a lazily built ribbon tab, a
 * label-and-textbox control, a token element with an image bullet, and a combo item wrapper.
 * PivotLoader stores the last used layout for each program under the registry key last_pivot_{ID}.
 * The stored value is either a file path or "pivot:<Id>" for a row in the DefaultSetups table.
 * Loading tries an existing file first and otherwise falls back to the database. The query result
 * is cached in dtDefaultLayout between FillPivotDataTable and its readers, and two display flags
 * travel between the saved settings and RadMain.Instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using elbeLix;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace jalvoTra {
    class PivotLoader {
        private readonly DependencyInjection.IRegistryHandler registryHandler;

        /// <summary>
        /// Set from the Name column of a loaded database row; loading from a file leaves it
        /// unchanged.
        /// </summary>
        string _reportName;
        public iPivotGrid radPivotTable=null;
        public Rad3Program RadProgram = null;
        /// <summary>
        /// Cached query result shared by FillPivotDataTable, LoadPivotFromDB and
        /// LoadSQLParametersFromDBLayout; LoadPivotFromDB sets it back to null after reading.
        /// </summary>
        DataTable dtDefaultLayout = null;
        /// <summary>
        /// Passed to the load dialog so the last requested Id is preselected.
        /// </summary>
        int? lastselectedid = null;
        public PivotLoader(iPivotGrid radPivotTable, Rad3Program Program) {
            this.radPivotTable = radPivotTable;
            this.RadProgram = Program;
            registryHandler = IOC.diContainer.Resolve<DependencyInjection.IRegistryHandler>();
        }
        /// <summary>
        /// A stored value such as "pivot:42" is not an existing file, so the database branch runs
        /// with id 42. A missing or non-"pivot:" value gives a null id, and the row named 'Default'
        /// is queried instead.
        /// </summary>
        public void LoadLastPivot(DataSet table) {
            string lastpath = GetLastPivotPath();
            if (!string.IsNullOrWhiteSpace(lastpath) && System.IO.File.Exists(lastpath))
            {
                radPivotTable.LoadDefaultPivot(LoadPivotLayout(lastpath), null, true);
            }
            else
            {
                LoadPivotFromDB(table, GetLastPivotDBId());     
            }
        }
       

        private byte[] LoadPivotLayout(string lastpath)
        {
            // The two display flags are pushed to RadMain.Instance before the raw layout bytes are
            // returned, so they are in place when LoadDefaultPivot applies the layout.
            iPivotGridSetting Setting = new iPivotGridSetting().Load(lastpath);
            SetPivotSettingValue(Setting.PivotTabularCompact, Setting.PivotTotalRowPositionFirstLast);
            return Setting.PivotLayout;
        }

        private void SetPivotSettingValue(bool pivotTabularCompact, bool pivotTotalRowPositionFirstLast)
        {
            RadMain.Instance.PivotTabularCompact = pivotTabularCompact;
            RadMain.Instance.PivotTotalRowPositionFirstLast = pivotTotalRowPositionFirstLast;
        }

        /// <summary>
        /// Copies the flags in the opposite direction, from the global settings into a settings
        /// object about to be serialized.
        /// </summary>
        private void SetPivotLayoutValue(iPivotGridSetting pivotLayout, bool pivotTabularCompact, bool pivotTotalRowPositionFirstLast)
        {
            pivotLayout.PivotTabularCompact = pivotTabularCompact;
            pivotLayout.PivotTotalRowPositionFirstLast = pivotTotalRowPositionFirstLast;
        }

        string GetLastPivotPath()
        {
            // The key is scoped by program ID; an absent value comes back as "", which
            // GetLastPivotDBId and IsDefaultFromDb treat as nothing stored.
            return registryHandler.GetValue($"last_pivot_{RadProgram.program.ID}", "");
        }
        void SaveLastPivotPath(string path)
        {
            registryHandler.SetValue($"last_pivot_{RadProgram.program.ID}",path);
        }
        string GetPivotDefaultSaveFileName()
        {
            // Creates the Pivots folder under RadMain.IpOfficeDir on first use; the file name is
            // built from the program's MenuName.
            string dir = Path.Combine(RadMain.IpOfficeDir, "Pivots");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            return Path.Combine(dir, $"Pivot-{RadProgram.program.MenuName}.xml");
        }
        void LoadPivotFromDB(DataSet table, int? id = null)
        {
            byte[] stream = null;
            byte[] stream3 = null;
            // Recorded even when id is null or no row matches.
            lastselectedid = id;
            FillPivotDataTable(id);
            // If no row matched, stream stays null, the registry and report name are untouched,
            // and LoadDefaultPivot receives a null layout.
            if (dtDefaultLayout.Rows.Count > 0)
            {
                stream = (byte[])dtDefaultLayout.Rows[0]["DataStream"];
                // DataStream3 can be null; then fresh default settings are used instead.
                if (!dtDefaultLayout.Rows[0].IsNull("DataStream3"))
                    stream3 = (byte[])dtDefaultLayout.Rows[0]["DataStream3"];
                SaveLastPivotPath("pivot:" + dtDefaultLayout.Rows[0]["Id"].ToString());
                _reportName = dtDefaultLayout.Rows[0]["Name"].ToString();
            }
            // Cleared so the next FillPivotDataTable queries the database again.
            dtDefaultLayout = null;
            if (stream3 != null)
            {
                radPivotTable.Settings = iPivotGridSetting.Deserialize(stream3);
                SetPivotSettingValue(radPivotTable.Settings.PivotTabularCompact, radPivotTable.Settings.PivotTotalRowPositionFirstLast);
            }
            else
                radPivotTable.Settings = new iPivotGridSetting();

            // The DataSet's first table is the data source, or null when no DataSet is given; file
            // loads pass true as the last argument, database loads pass false.
            radPivotTable.LoadDefaultPivot(stream, table == null ? null : table.Tables[0], false);
        }

        public void FillPivotDataTable(int? pivotid)
        {
            // Without an id the row named 'Default' is selected; with an id the filter is on Id.
            string wherecondition = "Name = 'Default'";
            if (pivotid != null)
            {
                wherecondition = "Id = " + pivotid.ToString();
                // The cached table is kept only when it already holds a row with the requested Id,
                // otherwise it is dropped. With a null id, any cached table is kept unchanged.
                dtDefaultLayout = (dtDefaultLayout == null || dtDefaultLayout.Select("Id = " + pivotid) == null || dtDefaultLayout.Select("Id = " + pivotid).Length == 0 ? null : dtDefaultLayout);
            }

            // Rows are limited to the current program and the logged-in operator through the
            // @program and @op parameters.
            if (dtDefaultLayout == null) dtDefaultLayout = MDIMain.GetDataTable("select Id,Name, DataStream, DataStream2, DataStream3 from DefaultSetups with (nolock) where " + wherecondition + " and jalvoTraId = @program and WLOperatorId = @op ", "@program", "@op", RadProgram.program.ID, Helper.loginResult.System.WLOperatorId);

        }
        public void LoadSQLParametersFromDBLayout(int? id)
        {
            FillPivotDataTable(id);
            if (dtDefaultLayout.Rows.Count > 0)
            {


                _reportName = dtDefaultLayout.Rows[0]["Name"].ToString();


                // DataStream2 holds the serialized SQL parameters. Each saved value is copied onto
                // the program parameters with the same name, skipping date-time ones so they keep
                // their current values. The parameters are then rebound.
                if (!dtDefaultLayout.Rows[0].IsNull("DataStream2"))
                {

                    SQLParameterInfoDisplay[] parameterInfosnew = SQLParameterInfoDisplay.Deserialize((byte[])dtDefaultLayout.Rows[0]["DataStream2"]);
                    foreach (SQLParameterInfoDisplay param in parameterInfosnew)
                    {
                        RadProgram.sqlparameters.Where(w => w.ParameterName.Equals(param.ParameterName) && !w.IsDateTime).ToList().ForEach(u => u.Value = param.Value);
                    }
                    RadProgram.ReBindSqlParameters();
                }
                
            }
        }
        /// <summary>
        /// "pivot:17" gives 17, while a file path or "" gives null. The text after the prefix must
        /// be an integer because int.Parse is used.
        /// </summary>
        int? GetLastPivotDBId()
        {
            int? ret = null;
            string lastpath = GetLastPivotPath();
            if (lastpath.StartsWith("pivot:"))
                ret = int.Parse(lastpath.Replace("pivot:", ""));
            return ret;
        }
        public void SaveDefaultLayout()
        {
            DataTable table = GetListOfPivots();
            // "Default" is proposed as the name only when no row with that name exists yet for
            // this program and operator.
            SaveDialogResult result = frmSaveDialog.ShowSaveDialog(table, "Save Pivot", RadMain.Instance, (table.Rows.Cast<DataRow>().Where(w => w["Name"].ToString() == "Default").Count() == 0 ? "Default" : ""));
            if (result.OKPressed)
            {
                int id = 0;
                // Overwriting takes the Id of the selected row; a new item keeps Id 0, so the
                // query below returns an empty table with the right columns.
                if (!result.AsNewItem)
                    id = (int)((DataRowView)result.Value)["Id"];

                // Returns either the row to update or, for Id 0, an empty table whose schema is
                // used by NewRow.
                table = MDIMain.GetDataTable("select * from DefaultSetups with (nolock) where Id = " + id.ToString());

                using (MemoryStream stream = new System.IO.MemoryStream())
                {
                    radPivotTable.SaveLayout(stream);
                    // The current global flags are copied into Settings before it is serialized
                    // into DataStream3.
                    SetPivotLayoutValue(radPivotTable.Settings, RadMain.Instance.PivotTabularCompact, RadMain.Instance.PivotTotalRowPositionFirstLast);

                    DataRow newRow = null;
                    if (table.Rows.Count > 0)
                        newRow = table.Rows[0];
                    else
                        newRow = table.NewRow();


                    // Only a new item gets a name; overwriting keeps the existing name.
                    if (result.AsNewItem)
                        newRow["Name"] = result.Value;

                    newRow["DataStream"] = stream.ToArray();
                    newRow["DataStream2"] = SQLParameterInfoDisplay.Serialize(RadProgram.sqlparameters.ToArray());
                    newRow["DataStream3"] = iPivotGridSetting.Serialize(radPivotTable.Settings);
                    newRow["jalvoTraId"] = RadProgram.program.ID;
                    newRow["WLOperatorId"] = Helper.loginResult.System.WLOperatorId;
                    // A row made by NewRow is still detached and must be added before saving; an
                    // existing row is already in the table.
                    if (newRow.RowState == DataRowState.Detached)
                        table.Rows.Add(newRow);

                    // Uses the Id of the table returned by the save, so a newly inserted row is
                    // remembered by its assigned Id.
                    table = MDIMain.SaveDataTable(table);
                    SaveLastPivotPath("pivot:" + table.Rows[0]["Id"].ToString());
                }


            }

        }

        private DataTable GetListOfPivots()
        {
            // Rows with a null Name are listed under CreatedUser.
            return MDIMain.GetDataTable("select Id, isnull(Name,CreatedUser) Name from DefaultSetups with (nolock) where jalvoTraId = @program and WLOperatorId = @op order by Name ", "@program", "@op", RadProgram.program.ID, Helper.loginResult.System.WLOperatorId);
        }

        public void SavePivotLayout()
        {
            string ExportFile = GetPivotDefaultSaveFileName();
            // The dialog starts at the default file; an empty result means it was cancelled and
            // nothing is saved.
            ExportFile = Helper.ShowSaveFileDialog(Path.GetFileName(ExportFile), Path.GetDirectoryName(ExportFile), "Layout File (*.xml)|*.xml");
            if (!String.IsNullOrEmpty(ExportFile))
            {
                using (MemoryStream stream = new System.IO.MemoryStream())
                {
                    iPivotGridSetting layout = new iPivotGridSetting(); 
                    // The raw grid layout is wrapped together with the two flags into one settings
                    // file.
                    radPivotTable.PivotGrid.SaveLayout(stream);
                    layout.PivotLayout = stream.ToArray();
                    layout.PivotTabularCompact = RadMain.Instance.PivotTabularCompact;
                    layout.PivotTotalRowPositionFirstLast = RadMain.Instance.PivotTotalRowPositionFirstLast;
                    layout.Save(ExportFile);

                }
                // Remembered so that LoadLastPivot reopens this file next time.
                SaveLastPivotPath(ExportFile);


            }


        }

        public void ShowOpenPivotLayoutDialog()
        {

            string curdir = null;
            string lastpath = GetLastPivotPath();
            if (!string.IsNullOrWhiteSpace(lastpath))
                curdir = Path.GetDirectoryName(lastpath);
            else
                curdir = Path.GetDirectoryName(GetPivotDefaultSaveFileName());

            string result = Helper.OpenFileDialog("Open Layout", "Layout Files (*.xml)|*.xml", curdir);

            // File.Exists is false for an empty or cancelled result, so nothing is loaded.
            if (File.Exists(result))
            {
                radPivotTable.LoadDefaultPivot(LoadPivotLayout(result), null, true);
                SaveLastPivotPath(result);
            }
        }

        internal bool IsDefaultFromDb()
        {
            string lastpath = GetLastPivotPath();
            // True for any stored value beginning with "pivot" and for an empty one; a file path
            // gives false.
            return lastpath.StartsWith("pivot") || lastpath.Equals(string.Empty);
        }

        /// <summary>
        /// Delete callback for the load dialog, called with the chosen list item. Items that are
        /// not DataRowView return false; after confirmation it returns true only if the delete
        /// affected at least one row.
        /// </summary>
        bool DeletePivot(object selecteditem)
        {
            DataRowView datarow = selecteditem as DataRowView;
            if (datarow != null)
            {
                bool res = (RadMessageBox.Show(Translations.Translation.GetTranslation("Are you sure you want to delete ?"), RadProgram.MdiChild.Text, MessageBoxButtons.OKCancel, RadMessageIcon.Question) == DialogResult.OK);
                if (res)
                {
                    
                    int respivot = MDIMain.ExecuteNonQuery(WebOrderModel.WCFServiceClasses.EnumSelectDB.MasterDB, "delete DefaultSetups Where Id = " + datarow["Id"].ToString());
                    return (respivot > 0);
                }
            }            
            return false;
        }
        internal void ShowPivotLoadDialogFromDB(DataSet curdata)
        {
            DataTable st = GetListOfPivots();
            // lastselectedid lets the dialog preselect the last loaded layout.
            object result = frmLoadDialog.ShowLoadDialog(st, "Load Pivot", RadMain.Instance, new ItemDeleteAction(DeletePivot), lastselectedid);
            if (result != null)
            {
                // Parameters are restored before the layout and the refresh. The second
                // FillPivotDataTable call, inside LoadPivotFromDB, reuses the cached table because
                // it already holds this Id.
                LoadSQLParametersFromDBLayout((int)((DataRowView)result)["Id"]);
                LoadPivotFromDB(curdata, (int)((DataRowView)result)["Id"]);
                RadProgram.MdiChild.OnRefresh();
            }
        }

        internal void LoadDefaultSQLParametersFromDBLayout()
        {
            // Restores the parameters of the remembered database layout, or of the 'Default' row
            // when the stored value is not a database reference.
            LoadSQLParametersFromDBLayout(GetLastPivotDBId());

        }

        public string ReportName
        {
            get
            {
                return _reportName;
            }
        }
    }
    /// <summary>
    /// Groups are added to RibbonGroups before the RibbonTab property is first read.
    /// </summary>
    public class Rad3RibbonTab
    {
        public string Name { get; set; }

        public List<RadRibbonBarGroup> RibbonGroups = new List<RadRibbonBarGroup>();

        RibbonTab _RibbonTab = null;
        public Rad3RibbonTab(string name)
        {
            this.Name = name;
        }

        public RibbonTab RibbonTab
        {
            get
            {
                // Built only once: groups added after the first access are not shown. The title is
                // translated and upper-cased, and each group is fixed at a height of 101 with no
                // margin.
                if (_RibbonTab == null)
                {
                    _RibbonTab = new RibbonTab(Translations.Translation.GetTranslation(Name.Trim()).ToUpper());
                    foreach (RadRibbonBarGroup grp in RibbonGroups)
                    {
                        grp.MaxSize = new System.Drawing.Size(0, 101);
                        grp.Margin = new Padding(0);
                        grp.MinSize = new System.Drawing.Size(0, 101);
                        _RibbonTab.Items.Add(grp);
                    }
                }
   
                return _RibbonTab;
            }
        }

        /// <summary>
        /// A blank name marks the home tab.
        /// </summary>
        public bool IsDefaultHomeTab
        {
            get
            {
                return string.IsNullOrWhiteSpace(Name);
            }
        }
    }

    public class TableColumnInfo : ipOfficeUserControl
    {
        private RadLabel lblColumnName;
        private RadTextBox txtColumnContent;
        private System.ComponentModel.IContainer components = null;
        public TableColumnInfo()
        {
            InitializeComponent();
        }
       
        /// <summary>
        /// Shows a column name and its content; the content is read-only unless isreadonly is
        /// false.
        /// </summary>
        public TableColumnInfo(string columnName, string columnContent,bool isreadonly=true)
        {
            
            InitializeComponent();

            lblColumnName.Text = columnName;
            txtColumnContent.Text = columnContent;
            txtColumnContent.ReadOnly = isreadonly;
        }
        
        /// <summary>
        /// Disposes the designer container when the control is disposed explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblColumnName = new RadLabel();
            this.txtColumnContent = new RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.lblColumnName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtColumnContent)).BeginInit();
            this.SuspendLayout();
            //
            // lblColumnName
            //
            this.lblColumnName.Location = new System.Drawing.Point(3, 3);
            this.lblColumnName.Name = "lblColumnName";
            this.lblColumnName.Size = new System.Drawing.Size(87, 18);
            this.lblColumnName.TabIndex = 0;
            this.lblColumnName.Text = "lblColumnName";
            //
            // txtColumnContent
            //
            this.txtColumnContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtColumnContent.Location = new System.Drawing.Point(3, 24);
            this.txtColumnContent.Name = "txtColumnContent";
            this.txtColumnContent.Size = new System.Drawing.Size(166, 20);
            this.txtColumnContent.TabIndex = 1;
            //
            // TableColumnInfo
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtColumnContent);
            this.Controls.Add(this.lblColumnName);
            this.Name = "TableColumnInfo";
            this.Size = new System.Drawing.Size(174, 47);
            ((System.ComponentModel.ISupportInitialize)(this.lblColumnName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtColumnContent)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
    public class TokenizedBlockWithStatusBullet : TokenizedTextBlockElement
    {
        private LightVisualElement FileBullet;
        protected override Type ThemeEffectiveType
        {
            // Reports the base type so the theme's styles for TokenizedTextBlockElement also apply
            // to this element.
            get { return typeof(TokenizedTextBlockElement); }
        }

        protected override void CreateChildElements()
        {
            base.CreateChildElements();
 
            FileBullet = new LightVisualElement();
            FileBullet.StretchVertically = true;
            FileBullet.StretchHorizontally = false;
            FileBullet.Margin = new Padding(5, 0, 0, 0);

            // Inserted at index 0 so the bullet appears before the token text, offset by a 5-pixel
            // left margin.
            this.Children.Insert(0, FileBullet);
            FileBullet.Image = null;
        }

        /// <summary>
        /// Forwards to the bullet element, so it works only after CreateChildElements has run.
        /// </summary>
        public Image FileImage
        {
            get
            {
                return FileBullet.Image;
            }
            set
            {
                FileBullet.Image = value;
            }
        }
    }

    class ComboValue
    {
        public WebOrderModel.MyjalvoTraCombo combo;
        public DataRow row;
        public ComboValue(WebOrderModel.MyjalvoTraCombo combo, DataRow row)
        {
            this.combo = combo;
            this.row = row;
        }
        /// <summary>
        /// List controls show the row's value in the combo's DisplayMember column.
        /// </summary>
        public override string ToString()
        {
            return row[combo.DisplayMember].ToString();
        }

    }
}
