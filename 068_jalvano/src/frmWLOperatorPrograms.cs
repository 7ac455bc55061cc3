/*
 * Lets the user choose an operator in a drop-down and tick, in a tree of menus and programs, which
 * programs belong to that operator. Refresh loads four tables into one DataSet, builds the tree
 * from jalvoTraMenus and jalvoTra rows, and fills the drop-down. Each operator's tick states are
 * cached in a ContinuityOfOperations entry, so switching operators stores the old states with
 * Maintain and restores the new ones. Save turns those caches into added or deleted
 * WLOperator_ERPPrograms rows, and OnSave writes that table back through MDIMain.SaveDataTable.
 * The isBusy flag and handler detaching keep programmatic tick changes from counting as user
 * edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using jalvoTra;
using Telerik.WinControls.UI;
using Translations;

namespace jalvano
{
    public class frmWLOperatorPrograms : mdiChild
    {
        #region Private Fields
        private RadTreeView radTreeView1;
        private elbeLix.iRadDropDownList radDropDownList1;
        /// <summary>
        /// Reads the selected item directly, so an item must be selected when this is read.
        /// </summary>
        private object operatorID { get { return this.radDropDownList1.SelectedItem.Value; } }
        private RadButtonElement btnOperatorCopy = null;

        /// <summary>
        /// Replaced by a new DataSet on every Refresh; all lookups below go through its tables by
        /// name.
        /// </summary>
        private DataSet ds = null;
        /// <summary>
        /// Shared scratch table: it points to jalvoTraMenus while the tree is built and to
        /// WLOperator_ERPPrograms during Save.
        /// </summary>
        private DataTable dt = null;
        /// <summary>
        /// Shared scratch node: CreateRadTreeNode assigns each new node here before returning it.
        /// </summary>
        private SpecialNode node = null;
        /// <summary>
        /// Flat list of every node created, menus and programs alike, used to find a node by its
        /// source row.
        /// </summary>
        private List<SpecialNode> lstNodes = null;
        /// <summary>
        /// Holds one cache entry per operator in the drop-down; the entries are created in
        /// ComboBoxLoad.
        /// </summary>
        private List<ContinuityOfOperations> lstContinuityOfOperations = null;
        /// <summary>
        /// Despite its name, holds the operator ID last shown, so Maintain can store that
        /// operator's ticks before the view switches.
        /// </summary>
        private object oldIndex = null;

        /// <summary>
        /// Reported through HasChanges; set by user tick changes and cleared by OnSave.
        /// </summary>
        private Boolean myhaschange = false;
        /// <summary>
        /// True while a stored operator's ticks are being applied, so those changes are not flagged
        /// as edits.
        /// </summary>
        private Boolean isBusy = false;

        private System.ComponentModel.IContainer components = null;
        #endregion

        public frmWLOperatorPrograms()
        {
            InitializeComponent();

            lstNodes = new List<SpecialNode>();
            lstContinuityOfOperations = new List<ContinuityOfOperations>();

            // Bind the SelectedIndexChanged event:
            this.radDropDownList1.SelectedIndexChanged += radDropDownList1_SelectedIndexChanged;
            // AutoCheckChildNodes passes a menu's tick to everything under it, and TriStateMode
            // shows partly ticked menus as Indeterminate.
            this.radTreeView1.CheckBoxes = true;
            this.radTreeView1.NodeCheckedChanged += radTreeView1_NodeCheckedChanged;
            this.radTreeView1.AutoCheckChildNodes = true;
            this.radTreeView1.TriStateMode = true;
        }

        /// <summary>
        /// A tree node tied to its source row, from either jalvoTraMenus or jalvoTra.
        /// MenuPosition stays -1 when the row has no position, so such nodes sort first.
        /// </summary>
        private class SpecialNode : RadTreeNode
        {
            #region Private Fields
            /// <summary>
            /// Parent menu node; it stays null for top-level menus.
            /// </summary>
            private SpecialNode mainNode = null;
            private DataRow row = null;
            private string translateText = "";
            public int MenuPosition = -1;

            public SpecialNode MainNode
            {
                get { return mainNode; }
                set { mainNode = value; }
            }

            public DataRow Row
            {
                get { return row; }
                set { row = value; }
            }

            public string TranslateText
            {
                get { return translateText; }
                set { translateText = value; }
            }
            #endregion
        }

        /// <summary>
        /// Snapshot of one operator's tick states, kept so unsaved choices survive switching
        /// operators in the drop-down.
        /// </summary>
        private class ContinuityOfOperations
        {
            #region Private Fields
            private object wLOperatorID = null;

            public object WLOperatorID
            {
                get { return wLOperatorID; }
                set { wLOperatorID = value; }
            }

            /// <summary>
            /// Filled by Maintain with only On and Indeterminate nodes, so a row missing from it
            /// means unticked.
            /// </summary>
            public Dictionary<DataRow, Telerik.WinControls.Enumerations.ToggleState> List = new Dictionary<DataRow, Telerik.WinControls.Enumerations.ToggleState>();
            #endregion
        }

        /// <summary>
        /// The getter reads only the local flag, so a value set here goes to the base class and
        /// does not change what the getter returns.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                return myhaschange;
            }
            set
            {
                base.HasChanges = value;
            }
        }

        private void radTreeView1_NodeCheckedChanged(object sender, Telerik.WinControls.UI.TreeNodeCheckedEventArgs e)
        {
            // Only changes made outside an operator switch count as edits; Refresh detaches this
            // handler altogether.
            if (!isBusy)
                myhaschange = true;

            // A node with no children cannot be partly ticked, so Indeterminate on a leaf is
            // turned Off.
            if (e.Node.Nodes.Count <= 0 && e.Node.CheckState == Telerik.WinControls.Enumerations.ToggleState.Indeterminate)
                e.Node.CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;

            // A program with a ChildTableID controls a hidden node: that node is ticked while any
            // program pointing to it is ticked. Example: programs A and B both have ChildTableID
            // 7; unticking A leaves node 7 ticked as long as B is on.
            if (e.Node is SpecialNode specialNode && specialNode.Row.Table.TableName == "jalvotra" && !specialNode.Row["ChildTableID"].Equals(DBNull.Value))
            {
                var child = specialNode.Row["ChildTableID"];
                var obj = lstNodes.Where(p => p.Row["ID"].Equals(child));
                if (obj.Any())
                    obj.First().Checked = IsOtherHaveChild(child);
            }

        }

        /// <summary>
        /// Scans every program node and returns true at the first one that references this child
        /// and is not Off; the node that just changed is included.
        /// </summary>
        private Boolean IsOtherHaveChild(object child)
        {
            Boolean isCheckedHaveChild = false;

            foreach (var rn in lstNodes.Where(p => p.Row.Table.TableName == "jalvotra"))
            {
                if (rn.Row["ChildTableID"].Equals(child) && rn.CheckState != Telerik.WinControls.Enumerations.ToggleState.Off)
                {
                    isCheckedHaveChild = true;
                    break;
                }
            }

            return isCheckedHaveChild;
        }

        /// <summary>
        /// Hooks the shared Copy Operator button from the main program, then does the first load.
        /// </summary>
        private void frmWLOperatorPrograms_Load(object sender, EventArgs e)
        {
            btnOperatorCopy = (RadButtonElement)RadProgram.GetRadItem("Copy Operator");
            btnOperatorCopy.Click += btnOperatorCopy_Click;

            Refresh(false);
        }

        /// <summary>
        /// Save without its flag only moves the cached ticks into the in-memory table, so the copy
        /// dialog works from current choices; the database is written only when the dialog returns
        /// OK, followed by a full reload.
        /// </summary>
        private void btnOperatorCopy_Click(object sender, EventArgs e)
        {
            Save();
            frmWLOperatorProgramsCopyToOperator frmWLOperatorProgramsCopyToOperator = new frmWLOperatorProgramsCopyToOperator();
            frmWLOperatorProgramsCopyToOperator.Owner = this;
            frmWLOperatorProgramsCopyToOperator.Ds = ds;
            if (frmWLOperatorProgramsCopyToOperator.ShowDialog() == DialogResult.OK)
            {
                MDIMain.SaveDataTable(ds.Tables["WLOperator_ERPPrograms"]);
                Refresh(true);
            }
        }

        private void Refresh(Boolean isRefresh = false)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Detached so that building and ticking the tree does not run the ChildTableID
                // logic or set the change flag; it is reattached in finally.
                radTreeView1.NodeCheckedChanged -= radTreeView1_NodeCheckedChanged;
                ds = new DataSet();
                ds.Tables.Add(MDIMain.GetDataTable(@"SELECT * FROM jalvoTraMenus WITH(NOLOCK)"));
                ds.Tables.Add(MDIMain.GetDataTable(@"SELECT * FROM jalvoTra WITH(NOLOCK)"));
                ds.Tables.Add(MDIMain.GetDataTable(@"SELECT w.ID,w.Name,i.Icon FROM WLOperators w LEFT JOIN zalmenixSystems i ON w.ID = i.WLOperatorId"));
                ds.Tables.Add(MDIMain.GetDataTable(@"SELECT * FROM WLOperator_ERPPrograms WITH(NOLOCK)"));

                // Kept so the same operator is shown again after the drop-down is rebuilt.
                object selectedValue = null;
                if (radDropDownList1.SelectedItem != null)
                    selectedValue = radDropDownList1.SelectedItem.Value;

                // Detached so that clearing and refilling the list does not call Maintain against
                // caches that were just cleared.
                this.radDropDownList1.SelectedIndexChanged -= radDropDownList1_SelectedIndexChanged;

                radDropDownList1.Items.Clear();
                radTreeView1.Nodes.Clear();
                lstNodes.Clear();
                lstContinuityOfOperations.Clear();

                // The tree must exist before ComboBoxLoad, because it ticks nodes for each
                // operator to build that operator's cache.
                CreateTreeViewMainItems();
                ComboBoxLoad(isRefresh);

                if (selectedValue == null)
                {
                    // With no earlier selection, this falls back to oldIndex or, when that is null
                    // too, to the logged-in system's operator; the chosen value must match an
                    // item.
                    if (oldIndex == null && selectedValue == null)
                        radDropDownList1.SelectedValue = Helper.loginResult.System.WLOperatorId;
                    else
                        radDropDownList1.SelectedValue = oldIndex;

                    selectedValue = radDropDownList1.SelectedItem.Value;
                    oldIndex = selectedValue;
                }
                else
                    radDropDownList1.SelectedValue = selectedValue;

                this.radDropDownList1.SelectedIndexChanged += radDropDownList1_SelectedIndexChanged;

                // Leaves the tree showing the selected operator's programs, since ComboBoxLoad
                // left it showing the last operator in the list.
                CheckedNow(selectedValue);
            }
            finally
            {
                radTreeView1.NodeCheckedChanged += radTreeView1_NodeCheckedChanged;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// For each operator, adds an item with its icon and a cache entry, then CheckedNow ticks
        /// its programs and Maintain copies them into that entry, so every cache starts from the
        /// table rows.
        /// </summary>
        private void ComboBoxLoad(Boolean isRefresh = false)
        {
            foreach (DataRow row in ds.Tables["WLOperators"].Rows)
            {
                RadListDataItem dataItem = new RadListDataItem();
                dataItem.Text = row["Name"].ToString();
                dataItem.Value = row["ID"];
                dataItem.Image = ToImage(row["Icon"]);

                radDropDownList1.Items.Add(dataItem);

                ContinuityOfOperations continuityOfOperation = new ContinuityOfOperations();
                continuityOfOperation.WLOperatorID = row["ID"];
                lstContinuityOfOperations.Add(continuityOfOperation);

                CheckedNow(row["ID"]);
            }
        }

        private void radDropDownList1_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            try
            {
                isBusy = true;
                radTreeView1.TreeViewElement.BeginUpdate();

                // Stores the ticks of the operator being left before the tree is cleared; on the
                // first switch oldIndex may be null and nothing is stored.
                Maintain(oldIndex);
                oldIndex = operatorID;
                NodeCheckedStateChange(lstNodes, false);

                // Every operator got a cache entry in ComboBoxLoad, so First finds one for any
                // listed ID.
                var row = lstContinuityOfOperations.Where(p => p.WLOperatorID.Equals(operatorID)).Select(p => p.List).First();

                foreach (var data in row)
                {

                    // Cache keys are the same DataRow objects the nodes hold, so each key finds
                    // its node by reference.
                    var rows = lstNodes.Where(p => p.Row.Equals(data.Key)).First();
                    rows.CheckState = data.Value;
                }

                radTreeView1.TreeViewElement.EndUpdate();
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Replaces the operator's cache with the nodes currently On or Indeterminate; a null ID
        /// means nothing to store.
        /// </summary>
        private void Maintain(object WLOperatorID)
        {
            if (WLOperatorID == null)
                return;

            foreach (var rowOper in lstContinuityOfOperations)
            {
                if (rowOper.WLOperatorID.Equals(WLOperatorID))
                {
                    rowOper.List.Clear();
                    foreach (var row in lstNodes.Where(p => p.CheckState == Telerik.WinControls.Enumerations.ToggleState.On || p.CheckState == Telerik.WinControls.Enumerations.ToggleState.Indeterminate))
                        rowOper.List.Add(row.Row, row.CheckState);
                    break;
                }
            }
        }

        private void CheckedNow(object WLOperatorID)
        {
            NodeCheckedStateChange(lstNodes, false);

            // The filter is built by concatenation, so the ID must be numeric; it reads the
            // in-memory table, including rows added by Save but not yet written.
            var rowsWLOperator_ERPPrograms = ds.Tables["WLOperator_ERPPrograms"].Select("WLOperatorID = " + WLOperatorID);

            foreach (var rowWlOperator in rowsWLOperator_ERPPrograms)
            {
                // Rows that Save marked for deletion no longer count as assignments.
                if (rowWlOperator.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                var jalvoTraID = rowWlOperator["jalvoTraID"];
                var jalvoTra = ds.Tables["jalvoTra"].Select("ID = " + jalvoTraID);
                foreach (var iRow in jalvoTra)
                {
                    var jalvoTraRows = lstNodes.Where(p => p.Row.Table.TableName == "jalvotra" && p.Row["ID"].Equals(iRow["ID"])).Select(p => p);
                    if (jalvoTraRows.Count() > 0)
                        jalvoTraRows.First().Checked = true;
                }
            }
            // Stores the ticks just applied as this operator's cache.
            Maintain(WLOperatorID);
        }

        /// <summary>
        /// Makes a bold node for each menu row and adds program nodes under it. A menu whose parent
        /// node exists already is attached at once; the others wait for the second pass below.
        /// </summary>
        private void CreateTreeViewMainItems()
        {
            dt = ds.Tables["jalvoTraMenus"];
            foreach (DataRow dtRowParent in dt.Rows)
            {
                string Name = dtRowParent["Name"].ToString();
                string ParentID = dtRowParent["ParentID"].ToString();

                SpecialNode MainNode = null;

                node = CreateRadTreeNode(Name, dtRowParent, dtRowParent["Icon"], false, true);
                if (ParentID == "")
                    radTreeView1.Nodes.Add(node);
                else if (ParentID != "")
                {
                    DataRow[] parentRows = dt.Select("ID = " + ParentID);
                    if (parentRows != null)
                    {
                        // The parent node is matched on both ID and Name of the parent row, among
                        // non-program nodes.
                        var obj = lstNodes.Where(p => p.Row.Table.TableName != "jalvotra" && p.Row != null && p.Row["ID"].Equals(parentRows[0]["ID"]) && p.Row["Name"].Equals(parentRows[0]["Name"])).Select(p => p);
                        if (obj.Count() > 0)
                        {
                            obj.First().Nodes.Add(node);
                            MainNode = obj.First();
                        }
                    }
                }

                node.MainNode = MainNode;

                CreateTreeViewChildItems(dtRowParent, node);
            }

            // Second pass for menus whose parent row came later in the table; by now every menu
            // node exists in lstNodes, so each one whose parent row is found gets attached.
            foreach (var lstDataRow in lstNodes.Where(p => p.Parent == null && !p.Row["ParentID"].Equals(DBNull.Value)))
            {
                DataRow[] parentRows = dt.Select("ID = " + lstDataRow.Row["ParentID"]);
                if (parentRows != null)
                {
                    var obj = lstNodes.Where(p => p.Row.Table.TableName != "jalvotra" && p.Row != null && p.Row["ID"].Equals(parentRows[0]["ID"]) && p.Row["Name"].Equals(parentRows[0]["Name"])).Select(p => p);
                    if (obj.Count() > 0)
                    {
                        obj.First().Nodes.Add(lstDataRow);
                        lstDataRow.MainNode = obj.First();
                    }
                }
            }

            // Rebuilds the root collection in sort order, because the roots were added above in
            // table order.
            NodeRankings();
        }

        /// <summary>
        /// Roots are top-level menus ordered by MenuPosition, which comes from SortOrder for menus;
        /// a null sort value gives -1, so those menus come first.
        /// </summary>
        private void NodeRankings()
        {
            this.radTreeView1.Nodes.Clear();


            var orderedNodes = lstNodes.Where(p => p.Row.Table.TableName == "jalvotramenus" && p.Row["ParentID"].Equals(DBNull.Value)).OrderBy(p => p.MenuPosition);
            this.radTreeView1.Nodes.AddRange(orderedNodes);

            foreach (var item in orderedNodes)
            {
                NodeIndexChange(item);
            }
        }

        /// <summary>
        /// Within each node, submenus come before programs, each group sorted by position, and
        /// recursion goes into the submenus only. Example: children program(1), menu(5), menu(2)
        /// become menu(2), menu(5), program(1).
        /// </summary>
        private void NodeIndexChange(SpecialNode SpNode)
        {
            if (SpNode.Nodes.Count > 0)
            {
                var RsMenus = SpNode.Nodes.Where(p => ((SpecialNode)p).Row.Table.TableName == "jalvotramenus").OrderBy(p => ((SpecialNode)p).MenuPosition).ToList();
                var RsERP = SpNode.Nodes.Where(p => ((SpecialNode)p).Row.Table.TableName == "jalvotra").OrderBy(p => ((SpecialNode)p).MenuPosition).ToList();
                SpNode.Nodes.Clear();

                SpNode.Nodes.AddRange(RsMenus);
                SpNode.Nodes.AddRange(RsERP);
                foreach (SpecialNode item in RsMenus)
                {
                    NodeIndexChange(item);
                }
            }
        }

        /// <summary>
        /// Adds a plain node, labeled by MenuName, for every program whose MenuID equals this
        /// menu's ID.
        /// </summary>
        private void CreateTreeViewChildItems(DataRow MainRow, SpecialNode MainNode)
        {
            var itemNode = ds.Tables["jalvoTra"].Select("MenuID = " + MainRow["ID"]);
            foreach (DataRow itemRowChild in itemNode)
            {
                node = CreateRadTreeNode(itemRowChild["MenuName"].ToString(), itemRowChild, itemRowChild["Image"], false, false);
                MainNode.Nodes.Add(node);
                node.MainNode = MainNode;
            }
        }

        /// <summary>
        /// Sets Checked on every node in the collection and, recursively, on all nodes below them.
        /// </summary>
        private void NodeCheckedStateChange(RadTreeNodeCollection NodeList, Boolean IsChecked)
        {
            for (int i = 0; i < NodeList.Count; i++)
            {
                RadTreeNode subNodeItem = NodeList[i];
                subNodeItem.Checked = IsChecked;
                NodeCheckedStateChange(subNodeItem.Nodes, IsChecked);
            }
        }

        /// <summary>
        /// Visits menu nodes only; each is set Off and unticked, and its descendants get IsChecked,
        /// which callers pass as false.
        /// </summary>
        private void NodeCheckedStateChange(List<SpecialNode> NodeList, Boolean IsChecked)
        {
            foreach (var item in NodeList.Where(p => p.Row.Table.TableName == "jalvotramenus"))
            {
                if (item.CheckState == Telerik.WinControls.Enumerations.ToggleState.Indeterminate)
                    item.CheckState = Telerik.WinControls.Enumerations.ToggleState.Off;

                item.Checked = false;
                NodeCheckedStateChange(item.Nodes, IsChecked);
            }
        }

        /// <summary>
        /// Text and tooltip are translated, while TranslateText keeps the raw name for later
        /// retranslation. Program rows take their position from MenuPosition and menu rows from
        /// SortOrder; both casts need integer columns. Every node is added to lstNodes.
        /// </summary>
        private SpecialNode CreateRadTreeNode(string NodeName, DataRow row, object ico, Boolean IsChecked = false, Boolean IsBold = false)
        {
            node = new SpecialNode();
            node.Text = Translation.GetTranslation(NodeName);
            node.Name = NodeName + row["ID"];
            node.ToolTipText = Translation.GetTranslation(NodeName);
            node.TranslateText = NodeName;
            node.Row = row;
            if (row.Table.TableName == "jalvotra" && !row["MenuPosition"].Equals(DBNull.Value))
                node.MenuPosition = (int)row["MenuPosition"];
            else if (row.Table.TableName != "jalvotra" && !row["SortOrder"].Equals(DBNull.Value))
                node.MenuPosition = (int)row["SortOrder"];

            if (IsBold)
                node.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);

            node.Checked = IsChecked;
            node.Image = ToImage(ico);
            // Nodes referenced by some program's ChildTableID are hidden; NodeCheckedChanged sets
            // their ticks instead.
            node.Visible = !IsChild(node);

            lstNodes.Add(node);
            return node;
        }

        private Boolean IsChild(SpecialNode sNode)
        {
            return ds.Tables["jalvoTra"].Select("ChildTableID = " + sNode.Row["ID"]).Count() > 0;
        }

        /// <summary>
        /// Reloads everything from the database, so cached ticks not yet saved are replaced by the
        /// stored ones.
        /// </summary>
        public override void OnRefresh(ipoRefreshReason reason)
        {
            Refresh(true);
        }

        /// <summary>
        /// Saves only when an operator is selected, but clears the change flag and reports success
        /// either way.
        /// </summary>
        public override bool OnSave()
        {
            if (radDropDownList1.SelectedIndex > -1)
                Save(true);
            myhaschange = false;
            return true;
        }
        private void Save(Boolean isSave = false)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                dt = ds.Tables["WLOperator_ERPPrograms"];
                // Captures the operator on screen first, so its current ticks are included with
                // the other caches.
                Maintain(operatorID);

                foreach (var lstContinuityOfOperation in lstContinuityOfOperations)
                {
                    // Aligns each operator's link rows with its cache. Example: cache holds
                    // programs 5 and 9 and the table has rows for 5 and 7; row 7 is deleted and a
                    // row for 9 is added.
                    DataRow[] rows = dt.Select("WLOperatorID = " + lstContinuityOfOperation.WLOperatorID);

                    foreach (var row in rows)
                    {
                        // Only program rows in the cache count; menu rows are stored for tick
                        // restoring and are not written.
                        if (!lstContinuityOfOperation.List.Any(p => p.Key.Table.TableName == "jalvotra" && p.Key["ID"].Equals(row["jalvoTraID"])))
                            row.Delete();
                    }

                    var data = lstContinuityOfOperation.List.Keys.Where(p => p.Table.TableName == "jalvotra");
                    foreach (var item in data)
                    {

                        // A link row that already exists is kept as it is rather than added twice.
                        DataRow[] checkRows = dt.Select("WLOperatorID = " + lstContinuityOfOperation.WLOperatorID + " AND jalvoTraID = " + item["ID"]);

                        if (checkRows.Count() > 0)
                            continue;

                        DataRow rowNew = dt.NewRow();

                        // The casts need integer IDs in both the operator entry and the program
                        // row.
                        rowNew["WLOperatorID"] = (int)lstContinuityOfOperation.WLOperatorID;
                        rowNew["jalvoTraID"] = (int)item["ID"];

                        dt.Rows.Add(rowNew);
                    }
                }

                // Only with isSave is the table written to the database; the returned table
                // replaces the local one so later edits build on the saved rows.
                if (isSave)
                {
                    ds.Tables.Remove("WLOperator_ERPPrograms");
                    ds.Tables.Add(MDIMain.SaveDataTable(dt));
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A null or DBNull value falls back to an embedded Base64 image; anything else must be a
        /// byte array. The result is always resized to 16 by 16 pixels.
        /// </summary>
        public Image ToImage(object obj)
        {
            Byte[] myByte = null;
            if (obj.Equals(DBNull.Value) || (obj == null))
            {
                obj = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAyElEQVQ4jZWSPQ7CMAyFP6qOjB079BgMPQMH4ABch7FDD8DAATpWiJkZcYIOjGUPy4toK6dJLVmOY+fl+QfAJegD2GNIJrtbUYAv0IVAnHVpxDsxmUkeeZz0SYzBam5mZW0RC+DKv/uXFBBPayA8xgEYdR6BBiiWAD75AxyAWmcH9PJL2R54eZAlQDthd1NyDpx0520vJiaDWjrKnhV7yh4n8WgPSsXf8u/yK/92bQ82MbCkUa3T2oM9sKRQaX4KFYEpbNHZHvwABI9knPpB8LkAAAAASUVORK5CYII=";
                Byte[] bytes = Convert.FromBase64String(obj.ToString());
                myByte = bytes;
            }
            else
                myByte = (Byte[])obj;

            Image img;
            using (MemoryStream ms = new System.IO.MemoryStream(myByte))
            {
                ms.Write(myByte, 0, myByte.Length);
                var bitmap = new Bitmap(ms);
                img = new Bitmap(bitmap, new Size(16, 16));
            }
            return img;
        }

        /// <summary>
        /// Retranslates every node from its stored raw name, so the tree follows a change of
        /// language without a reload.
        /// </summary>
        public override void TranslateNow()
        {
            foreach (var item in lstNodes)
            {
                item.Text = Translation.GetTranslation(item.TranslateText);
                item.ToolTipText = Translation.GetTranslation(item.TranslateText);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the drop-down above the tree, which is anchored on all sides so it resizes with
        /// the form; the Load handler wired here starts the first Refresh.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWLOperatorPrograms));
            this.radTreeView1 = new Telerik.WinControls.UI.RadTreeView();
            this.radDropDownList1 = new elbeLix.iRadDropDownList();
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTreeView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radTreeView1
            // 
            this.radTreeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radTreeView1.Location = new System.Drawing.Point(1, 36);
            this.radTreeView1.Name = "radTreeView1";
            this.radTreeView1.ShowNodeToolTips = true;
            this.radTreeView1.Size = new System.Drawing.Size(284, 281);
            this.radTreeView1.SpacingBetweenNodes = -1;
            this.radTreeView1.TabIndex = 14;
            this.radTreeView1.Text = "radTreeView1";
            // 
            // radDropDownList1
            // 
            this.radDropDownList1.AutoSize = false;
            this.radDropDownList1.Location = new System.Drawing.Point(1, 4);
            this.radDropDownList1.Name = "radDropDownList1";
            this.radDropDownList1.Size = new System.Drawing.Size(284, 26);
            this.radDropDownList1.TabIndex = 15;
            // 
            // frmWLOperatorPrograms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 321);
            this.Controls.Add(this.radDropDownList1);
            this.Controls.Add(this.radTreeView1);
            this.Name = "frmWLOperatorPrograms";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = resources.GetString("$this.Text");
            this.ThemeName = "ControlDefault";
            this.Load += new System.EventHandler(this.frmWLOperatorPrograms_Load);
            this.Controls.SetChildIndex(this.radStatusStrip1, 0);
            this.Controls.SetChildIndex(this.radTreeView1, 0);
            this.Controls.SetChildIndex(this.radDropDownList1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.radStatusStrip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radTreeView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
