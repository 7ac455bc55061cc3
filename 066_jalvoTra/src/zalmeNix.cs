/*
 * Holds several small parts of the client: the WidgetItem data type, SQL filter text builders for
 * combo selections, a host form for an NP change view, the searchable program menu tree, and a
 * parameter bag that the tree reads. The menu tree rebuilds itself from Helper.loginResult: menus
 * nest by ParentID, programs attach by MenuID and are filtered by the search box, and folders left
 * with no program beneath them are pruned. Typing restarts a 500 ms timer so the tree rebuilds
 * once after the user pauses, while Enter rebuilds at once. ComBoFilterHelper splits an IN clause
 * and an is-null clause into two calls that must be joined in order.
 */
namespace jalvoTra
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using elbeLix;
    using Telerik.WinControls.UI;
    #endregion Using Directives

    #region Classes
    /// <summary>
    /// Named widget with string parameters; frmWidgetParameters edits Parameters and assigns it a
    /// new dictionary on OK.
    /// </summary>
    public class WidgetItem
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
    }

    /// <summary>
    /// Builds WHERE fragments for values checked in a combo. Without a JoinTable, GetFilter opens a
    /// parenthesis that only GetIsNullFilter closes, so the caller must append the two results in
    /// that order. With a JoinTable, GetFilter's fragment is already closed and GetIsNullFilter
    /// returns an empty string.
    /// </summary>
    public class ComBoFilterHelper
    {
        /// <summary>
        /// Adds at most two " or l.&lt;column&gt; is null" terms: one when CheckhedValues contains
        /// "null" in any case, and one when values holds DBNull.Value, where the loop stops at the
        /// first DBNull. Column Status with a DBNull in values and no CheckhedValues gives " or
        /// l.Status is null)".
        /// </summary>
        public static string GetIsNullFilter(WebOrderModel.MyjalvoTraCombo ComboData, List<object> values)
        {
            StringBuilder false_Filter = new StringBuilder();
            if (string.IsNullOrWhiteSpace(ComboData.JoinTable))
            {
                if (ComboData.CheckhedValues != null && ComboData.CheckhedValues.ToLower().Contains("null"))
                {
                    false_Filter.Append(" or l." + ComboData.ColumnName + " is null");
                }
                for (int i = 0; i < values.Count; i++)
                {

                    if (values[i] == DBNull.Value)
                    {
                        false_Filter.Append(" or l." + ComboData.ColumnName + " is null");
                        break;
                    }
                }
                false_Filter.Append(")");
            }
            return false_Filter.ToString();
        }

        /// <summary>
        /// With a JoinTable, the match goes through a subquery: l.ID must be among the JoinColumn
        /// values of JoinTable rows whose JoinValueColumn is in the list. Without one, the list is
        /// tested directly on l.&lt;ColumnName&gt;, preceded by an open parenthesis.
        /// </summary>
        public static string GetFilter(WebOrderModel.MyjalvoTraCombo ComboData, List<object> values, TableEditParam param)
        {
            StringBuilder false_Filter = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(ComboData.JoinTable))
            {
                false_Filter.Append(" ( l.ID IN (  SELECT " + ComboData.JoinColumn + " FROM  " + ComboData.JoinTable + " WITH (NOLOCK)  ");
                false_Filter.Append(" WHERE " + GetWhereCondition(ComboData.JoinValueColumn, values, null, param) + " ) ) ");
            }
            else
            {
                false_Filter.Append("(" + GetWhereCondition(ComboData.ColumnName, values, "l.", param));
            }
            return false_Filter.ToString();
        }

        private static string GetWhereCondition(string columnName, List<object> values, string prefix = null, TableEditParam param = null)
        {
            StringBuilder false_Filter = new StringBuilder();
            false_Filter.Append(prefix + columnName + " IN ( ");
            if (values.Count > 50)
                param = null;

            for (int i = 0; i < values.Count; i++)
            {
                if (i > 0)
                    false_Filter.Append(",");
                if (values[i] == DBNull.Value)
                    false_Filter.Append("null");
                else
                {
                    if (param != null)
                    {
                        // The suffix is the value's index in the list, so names stay unique within
                        // one call even when null entries produce no placeholder.
                        false_Filter.Append("@" + columnName + "_" + i);
                        param.keys.Add("@" + columnName + "_" + i);
                        param.values.Add(values[i].ToString());
                    }
                    else
                        false_Filter.Append(ToSqlLiteral(values[i]));


                }
            }
            false_Filter.Append(")");
            return false_Filter.ToString();
        }

        /// <summary>
        /// Strings are quoted with embedded single quotes doubled, so O'Neil becomes 'O''Neil'; any
        /// other value is written with ToString, so 42 stays 42.
        /// </summary>
        private static string ToSqlLiteral(object value)
        {
            string text = value as string;
            if (text != null)
                return "'" + text.Replace("'", "''") + "'";
            return value.ToString();
        }
    }
    #endregion  
    /// <summary>
    /// Hosts the formsNPChanges control and lets it close this form through its onClose callback.
    /// </summary>
    public class frmOCHNPChange : mdiChild
    {
        private zalmenix.OCH.View.Transport.formsNPChanges formsNPChanges1;
        private System.ComponentModel.IContainer components = null;

        public frmOCHNPChange()
        {
            InitializeComponent();
            // Assigned after InitializeComponent, which is where the control is created.
            formsNPChanges1.onClose = Close;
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
            this.formsNPChanges1 = new zalmenix.OCH.View.Transport.formsNPChanges();
            // 
            // formsRanges1
            // 
            this.formsNPChanges1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.formsNPChanges1.Location = new System.Drawing.Point(13, 13);
            this.formsNPChanges1.Name = "formsRanges1";
            this.formsNPChanges1.Size = new System.Drawing.Size(259, 247);
            this.formsNPChanges1.TabIndex = 0;
            // 
            // frmOCHNPChange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.formsNPChanges1);
            this.Name = "frmOCHNPChange";
            this.Text = "frmOCHNPChange";
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Searchable tree of menus (folders) and programs. Only nodes tagged with a MyjalvoTraSystem
    /// are programs.
    /// </summary>
    public class frmRadMenuTree : mdiChild
    {
        #region Fields and Properties

        private System.Windows.Forms.Timer _searchTimer;
        private System.Windows.Forms.TextBox txtSearchPrograms;
        private System.Windows.Forms.TreeView trwPrograms;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem programDefinToolStripMenuItem;
        private System.Windows.Forms.Label lblContextMenu;
        /// <summary>
        /// While true, text changes do not restart the search timer; UpdateKeywordAndSearch sets it
        /// around its own programmatic text change.
        /// </summary>
        public bool FreezeSearchKeypressEvent { get; set; }

        public override bool NeedRefresh
        {
            get
            {
                return true;
            }
        }

        #endregion Fields and Properties

        #region Constructor

        public frmRadMenuTree()
        {
            InitializeComponent();

            FreezeSearchKeypressEvent = false;

            TranslateNow();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Rebuilds the whole tree from login data with the current search text: fill, then prune,
        /// then expand everything. The tree is hidden while it is filled and shown again at the
        /// end, with the first top-level node scrolled into view.
        /// </summary>
        private void BuildMenu()
        {
            HasChanges = false;

            trwPrograms.SuspendLayout();
            trwPrograms.Visible = false;
            trwPrograms.Nodes.Clear();
            trwPrograms.ImageList = _imageList;
            // A null node and a null parent start at the top-level menus, those whose ParentID is
            // null.
            FillNodes(null, null);

            // Must run after filling, because a folder is only known to be empty once its programs
            // have been filtered by the search text.
            RemoveEmptyNodes(trwPrograms.Nodes);

            trwPrograms.ExpandAll();
            if (trwPrograms.Nodes.Count > 0)
                trwPrograms.Nodes[0].EnsureVisible();

            trwPrograms.Visible = true;

            trwPrograms.ResumeLayout();
        }

        // Remove empty folders / nodes
        private void RemoveEmptyNodes(System.Windows.Forms.TreeNodeCollection Nodes)
        {
            // Walks from the last node to the first so that removing a node does not shift the
            // positions of nodes still to be visited.
            int i = Nodes.Count;

            while (i > 0)
            {
                System.Windows.Forms.TreeNode node = Nodes[i - 1];

                if (node.Tag is WebOrderModel.MyjalvoTraSystem)
                {
                    //skip checking nodes with programs
                }
                else
                {
                    List<System.Windows.Forms.TreeNode> childrens = new List<System.Windows.Forms.TreeNode>();
                    // A folder is kept if any program exists anywhere beneath it, not only among
                    // its direct children; only kept folders are searched further for empty
                    // subfolders.
                    AddChildren(childrens, node);

                    if (childrens.Count == 0)
                        node.Remove();
                    else
                        RemoveEmptyNodes(node.Nodes);
                }

                i--;
            }
        }

        // Add chilren of Node to Nodes list
        public void AddChildren(List<System.Windows.Forms.TreeNode> Nodes, System.Windows.Forms.TreeNode Node)
        {
            // Collects every program node at any depth under Node, depth first; folder nodes are
            // walked through but not added.
            if (Node == null || Node.Nodes == null)
                return;

            foreach (System.Windows.Forms.TreeNode node in Node.Nodes)
            {
                if (node.Tag is WebOrderModel.MyjalvoTraSystem)
                    Nodes.Add(node);

                AddChildren(Nodes, node);
            }
        }

        /// <summary>
        /// Adds one node per menu whose ParentID equals parent, then recurses into that menu's
        /// submenus before adding its programs, so subfolders come before programs within a folder.
        /// </summary>
        private void FillNodes(System.Windows.Forms.TreeNode node, int? parent)
        {
            List<WebOrderModel.MyjalvoTraMenus> menus = Helper
                .loginResult
                .jalvoTraMenuList
                .Where(x => x.ParentID == parent)
                .ToList();

            System.Windows.Forms.TreeNodeCollection nodes = (node != null ? node.Nodes : trwPrograms.Nodes);

            foreach (WebOrderModel.MyjalvoTraMenus menu in menus)
            {
                string displayText = Translations.Translation.GetTranslation(menu.Name);
                // The translated name serves as both the node key and its text.
                System.Windows.Forms.TreeNode tmp = nodes.Add(displayText,displayText);
  
                
                    if (menu.Icon !=null && menu.Icon.Length >0 )
                {
                    // Menu icons are cached under "M" plus the menu ID, so a later rebuild reuses
                    // the image decoded earlier instead of adding it again.
                    if (!_imageList.Images.ContainsKey("M" + menu.ID))
                    {
                        using (MemoryStream m = new MemoryStream(menu.Icon, 0, menu.Icon.Length))
                        {
                            m.Position = 0;
                            System.Drawing.Image image = System.Drawing.Image.FromStream(m, true);
                            _imageList.Images.Add("M" + menu.ID, image);
                        }
                    }
                    tmp.ImageKey = "M" + menu.ID;
                    tmp.SelectedImageKey = "M" + menu.ID;
                    tmp.StateImageKey = "M" + menu.ID;
                }


                FillNodes(tmp, menu.ID);
                FillPrograms(tmp, menu.ID);
            }
        }

        /// <summary>
        /// Adds the programs of one menu as leaf nodes tagged with their MyjalvoTraSystem object;
        /// that tag is what marks a node as a program in pruning, opening and the context menu.
        /// </summary>
        private void FillPrograms(System.Windows.Forms.TreeNode node, int parent)
        {
            IEnumerable<WebOrderModel.MyjalvoTraSystem> programs = Helper
                .loginResult
                .jalvoTras
                .Where(x => x.MenuID == parent);


            foreach (WebOrderModel.MyjalvoTraSystem p in programs)
            {
                string displayText = Translations.Translation.GetTranslation(p.MenuName);
                // With search text present, a program stays only if its translated or untranslated
                // name contains the trimmed text, ignoring case; a search of " inv " matches
                // Invoices.
                if (!string.IsNullOrEmpty(txtSearchPrograms.Text))
                    if (!(displayText.ToLower().Contains(txtSearchPrograms.Text.ToLower().Trim())
                        || p.MenuName.ToLower().Contains(txtSearchPrograms.Text.ToLower().Trim())))
                        continue;


                // Programs without a MenuPosition are never shown, whether or not they match the
                // search.
                if (p.MenuPosition == null)
                    continue;

                System.Windows.Forms.TreeNode tmp = node.Nodes.Add(displayText);

                System.Drawing.Image image = p.GetProgramImage();
                if (image != null)
                {
                    // The "P" prefix keeps program icons apart from "M" menu icons that have the
                    // same numeric ID.
                    if (!_imageList.Images.ContainsKey("P" + p.ID))
                    {
                        _imageList.Images.Add("P" + p.ID, image);
                    }

                    tmp.ImageKey = "P" + p.ID;
                    tmp.SelectedImageKey = "P" + p.ID;
                    tmp.StateImageKey = "P" + p.ID;
                }
                

                tmp.Tag = p;

            }
        }

        #endregion Methods

        #region EventHandlers

        private void frmRadMenuTree_Load(object sender, EventArgs e)
        {
            HasChanges = false;
            // This 1x1 bitmap is added before any keyed icon, so it takes index 0 in the image
            // list.
            _imageList.Images.Add(new Bitmap(1, 1));
            // The hint about right-click actions shows only when the same employee function that
            // trwPrograms_MouseUp checks is enabled.
            lblContextMenu.Visible = Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_EnableSearchTreeContextMenu);
        }
        /// <summary>
        /// Shared by every rebuild; icons added under their keys stay for the life of the form.
        /// </summary>
        private System.Windows.Forms.ImageList _imageList = new System.Windows.Forms.ImageList();

        private void txtSearchPrograms_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter rebuilds at once without waiting for the timer; Down moves into the tree only
            // when it has nodes.
            if (e.KeyCode == Keys.Return)
            {
                BuildMenu();
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (trwPrograms.Nodes.Count > 0)
                    trwPrograms.Focus();
            }
        }

        // Restart search timer to avoid many searches in a row
        private void txtSearchPrograms_TextChanged(object sender, EventArgs e)
        {
            // Programmatic changes made while FreezeSearchKeypressEvent is set are ignored here.
            if (!FreezeSearchKeypressEvent)
                RestartSearchTimer();
        }

        private void RevokeSearchTimer()
        {
            if (_searchTimer != null)
            {
                _searchTimer.Stop();
                _searchTimer.Tick -= new EventHandler(_searchTimer_Tick);
                _searchTimer = null;
            }
        }

        /// <summary>
        /// Debounces typing: the first change creates a 500 ms timer, and each later change stops
        /// and starts it, restarting the wait. Keys at 0, 300 and 700 ms lead to one rebuild at
        /// about 1200 ms.
        /// </summary>
        private void RestartSearchTimer()
        {
            if (_searchTimer == null)
            {
                _searchTimer = new System.Windows.Forms.Timer() { Enabled = true, Interval = 500 };
                _searchTimer.Tick += new EventHandler(_searchTimer_Tick);
            }
            else
            {
                _searchTimer.Stop();
                _searchTimer.Start();
            }
        }

        /// <summary>
        /// The timer is stopped and dropped before rebuilding, so each pause gives a single rebuild
        /// and the next keystroke creates a fresh timer.
        /// </summary>
        private void _searchTimer_Tick(object sender, EventArgs e)
        {
            RevokeSearchTimer();
            BuildMenu();
        }

        private void trwPrograms_DoubleClick(object sender, EventArgs e)
        {
            OpenSelectedProgram();
        }

        /// <summary>
        /// Opens the program on the selected node; folder nodes carry no program tag, so nothing
        /// happens for them. ExecuteSystemCommand is tried first, and the program is opened in the
        /// main window only when it returns false. The finally block restores the default cursor
        /// even if opening throws.
        /// </summary>
        private void OpenSelectedProgram()
        {
            try
            {
                RadMain.Instance.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                WebOrderModel.MyjalvoTraSystem program = trwPrograms?.SelectedNode?.Tag as WebOrderModel.MyjalvoTraSystem;
                if (program != null)
                {
                    if (!MyjalvoTraSystemWrapper.ExecuteSystemCommand(program))
                    {
                        if (Helper.IsProgramContainContextMenu(RadMain.Instance.Currentprogram))
                        {
                            // When the current program has a context menu, an Enter keystroke is
                            // sent and processed before the new program opens.
                            SendKeys.SendWait("{ENTER}");
                        }
                        RadMain.Instance.OpenProgram(program, null, null, null, null);
                    }
                }
            }
            finally
            {
                RadMain.Instance.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }


        internal override void Collapse()
        {
            trwPrograms.CollapseAll();
        }

        public override void Expand()
        {
            trwPrograms.ExpandAll();
        }

        public override void OnRefresh(ipoRefreshReason reason)
        {
            base.OnRefresh(reason);

            // The keyword search runs before the ribbon tab is selected.
            UpdateKeywordAndSearch();
            RadMain.Instance.RibbonTab2.IsSelected = true;

        }

        private void UpdateKeywordAndSearch()
        {
            // Freezing keeps the text assignment below from also starting the search timer, which
            // would rebuild a second time 500 ms later.
            FreezeSearchKeypressEvent = true;

            Rad3Parameter value = RadProgram.Parameter;
            // Nothing changes unless the passed parameter has a DataRow holding SearchKeyword; in
            // that case the tree is rebuilt at once.
            if (value != null)
                if (value.DataRow != null)
                    if (value.DataRow.ContainsKey("SearchKeyword"))
                    {
                        txtSearchPrograms.Text = value.DataRow["SearchKeyword"].ToString();
                        BuildMenu();
                    }

            FreezeSearchKeypressEvent = false;
        }

        private void trwPrograms_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OpenSelectedProgram();
            }
            else if (e.KeyCode == Keys.Up)
            {
                // Up from the first top-level node, or in an empty tree, returns focus to the
                // search box with its text selected.
                if (trwPrograms.Nodes == null || trwPrograms.Nodes.Count == 0 ||
                    trwPrograms.SelectedNode == trwPrograms.Nodes[0])
                {
                    txtSearchPrograms.Focus();
                    txtSearchPrograms.SelectAll();
                }
            }
        }

        private void trwPrograms_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void trwPrograms_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                bool func = Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_EnableSearchTreeContextMenu);
                // A right click first selects the node under the pointer, so the menu's handler
                // acts on that node; the menu appears only for program nodes and when the employee
                // function is enabled.
                trwPrograms.SelectedNode = trwPrograms.GetNodeAt(e.X, e.Y);
                if (trwPrograms.SelectedNode != null && 
                    trwPrograms.SelectedNode.Tag is WebOrderModel.MyjalvoTraSystem
                    && func)
                {
                    contextMenu.Show(this.trwPrograms, e.Location);
                }
            }
        }

        private  void programDefinToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WebOrderModel.MyjalvoTraSystem program = trwPrograms.SelectedNode.Tag as WebOrderModel.MyjalvoTraSystem;
            if(program!=null)
            {
                // SingleOrDefault yields null when no program uses frmRadJalvoTra as its form, and
                // throws if more than one does.
                var programDefinition = Helper.loginResult.jalvoTras.Where(x => x.FormName == "frmRadJalvoTra").SingleOrDefault();
                if(programDefinition!=null)
                {
                    var jalvoTraFrm= new frmRadJalvoTra();
                    // The definition form is opened with the selected program's ID as its selected
                    // row.
                    jalvoTraFrm.SelectedRowId = program.ID;
                    RadMain.Instance.OpenProgram(programDefinition, jalvoTraFrm, null, null, null);
                }
            }
           
        }

        #endregion EventHandlers
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.txtSearchPrograms = new System.Windows.Forms.TextBox();
            this.trwPrograms = new System.Windows.Forms.TreeView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.programDefinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblContextMenu = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            this.contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // txtSearchPrograms
            // 
            this.txtSearchPrograms.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearchPrograms.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.txtSearchPrograms.Location = new System.Drawing.Point(12, 12);
            this.txtSearchPrograms.Name = "txtSearchPrograms";
            this.txtSearchPrograms.Size = new System.Drawing.Size(737, 22);
            this.txtSearchPrograms.TabIndex = 14;
            this.txtSearchPrograms.TextChanged += new System.EventHandler(this.txtSearchPrograms_TextChanged);
            this.txtSearchPrograms.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchPrograms_KeyDown);
            // 
            // trwPrograms
            // 
            this.trwPrograms.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trwPrograms.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.trwPrograms.Location = new System.Drawing.Point(12, 51);
            this.trwPrograms.Name = "trwPrograms";
            this.trwPrograms.Size = new System.Drawing.Size(737, 280);
            this.trwPrograms.TabIndex = 15;
            this.trwPrograms.DoubleClick += new System.EventHandler(this.trwPrograms_DoubleClick);
            this.trwPrograms.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trwPrograms_KeyDown);
            this.trwPrograms.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trwPrograms_MouseUp);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.programDefinToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(176, 26);
            // 
            // programDefinToolStripMenuItem
            // 
            this.programDefinToolStripMenuItem.Name = "programDefinToolStripMenuItem";
            this.programDefinToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.programDefinToolStripMenuItem.Text = "Program Definition";
            this.programDefinToolStripMenuItem.Click += new System.EventHandler(this.programDefinToolStripMenuItem_Click);
            // 
            // lblContextMenu
            // 
            this.lblContextMenu.AutoSize = true;
            this.lblContextMenu.Location = new System.Drawing.Point(9, 37);
            this.lblContextMenu.Name = "lblContextMenu";
            this.lblContextMenu.Size = new System.Drawing.Size(304, 13);
            this.lblContextMenu.TabIndex = 16;
            this.lblContextMenu.Text = "Right click shows additional actions (Program Definitions)";
            // 
            // frmRadMenuTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(761, 343);
            this.Controls.Add(this.lblContextMenu);
            this.Controls.Add(this.trwPrograms);
            this.Controls.Add(this.txtSearchPrograms);
            this.Name = "frmRadMenuTree";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "frmRadMenuTree";
            this.Load += new System.EventHandler(this.frmRadMenuTree_Load);
            this.Controls.SetChildIndex(this.txtSearchPrograms, 0);
            this.Controls.SetChildIndex(this.trwPrograms, 0);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.lblContextMenu, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            this.contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    /// <summary>
    /// Key-value data passed to a program; frmRadMenuTree reads its SearchKeyword entry.
    /// </summary>
    public class Rad3Parameter
    {
        public Rad3Parameter()
        {
            // DataRow starts as an empty dictionary, so ContainsKey checks work without a null
            // test unless the property is later replaced.
            DataRow = new Dictionary<string, object>();
        }
        #region Properties
        public Dictionary<string, object> DataRow { get; set; }
        #endregion
    }
}
