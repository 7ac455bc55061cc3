/*
 * Builds and runs the ribbon for one open program, and saves and restores that program's view
 * state. LoadRibbonTabs turns the login result's ribbon definitions, the program's combos and its
 * stored-procedure input parameters into tabs, groups and controls. Their event handlers send the
 * user's actions to MdiChild (refresh, command, writes to the selected row) or to a RibbonClass
 * that InitRibClass creates on first use. The EnableEdit counter is raised while the code changes
 * controls itself, so handlers that check it ignore those changes. Every object given a handler is
 * recorded in EventHandlers so Dispose can remove the handlers again. PrepareForSerialization
 * fills the ProtoMember fields, and FillSQLParameters replays the saved parameter values once
 * after a restore.
 */
using jalvoTra.Classes;
using elbeLix;
using Autofac;
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.UI.Docking;
using WebOrderModel;
using MyjalvoTraSystem = WebOrderModel.MyjalvoTraSystem;
using elbeLix.DoubleDatesComponents;

namespace jalvoTra
{
    /// <summary>
    /// With protobuf-net only the members marked ProtoMember are written, and each one is
    /// identified by its tag number. Changing or reusing a tag number would make stored layouts
    /// read into the wrong members.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class Rad3Program : IDisposable
    {
        [ProtoBuf.ProtoMember(1)]
        public string Identity { get; set; }
        /// <summary>
        /// Holds the bytes that RadGrid.SaveLayout writes in PrepareForSerialization. Nothing is
        /// written when the child has no grid or the layout is excluded.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public byte[] GridLayout { get; set; }
        /// <summary>
        /// Identities of the form GroupName_Name for the ribbon filter and grouping items that were
        /// checked at save time. AddToggleButton, AddRadioButton and AddDropDownButton match
        /// against them to restore checks while the ribbon is built. PrepareForSerialization
        /// replaces the list on every save.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        public List<IpOfficeFilterLayout> RibbonFilters { get; set; }
        /// <summary>
        /// Filter-view items that had checks at save time, stored with their raw values as strings.
        /// Items with no checks but with a default value are stored with their identity only.
        /// </summary>
        [ProtoBuf.ProtoMember(4)]
        public List<IpOfficeFilterLayout> ToolWindowFilters { get; set; }
        /// <summary>
        /// Copied from program.ID at save time.
        /// </summary>
        [ProtoBuf.ProtoMember(5)]
        public int ProgramId { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public string Search = string.Empty;
        /// <summary>
        /// Holds the WHERE fragment that GetFilters produced when PrepareForSerialization last ran.
        /// </summary>
        [ProtoBuf.ProtoMember(7)]
        internal string FilterStr = null;
        /// <summary>
        /// Name/value pairs collected by FillSQLParameters at save time. The first
        /// FillSQLParameters call after a restore hands back these pairs instead of reading the
        /// ribbon.
        /// </summary>
        [ProtoBuf.ProtoMember(8)]
        internal List<NamedValue> FilterParameters = null;
        /// <summary>
        /// Names of every column in the table, or in each table of the data set, bound to the grid
        /// at save time.
        /// </summary>
        [ProtoBuf.ProtoMember(9)]
        internal List<string> DataColumns = null;
        /// <summary>
        /// True only when every grid group was expanded at save time. It keeps its previous value
        /// when the grid had no groups.
        /// </summary>
        [ProtoBuf.ProtoMember(10)]
        public bool AutoExpandGroups { get; set; }
        /// <summary>
        /// Layout text taken from the child form when that form implements ISupportLayoutSerialize.
        /// </summary>
        [ProtoBuf.ProtoMember(11)]
        public string CustomLayout { get; set; }
        /// <summary>
        /// Mirrors the grid's ShowGroupPanel flag at save time.
        /// </summary>
        [ProtoBuf.ProtoMember(12)]
        public bool ShowGroupPanel { get; set; }
        /// <summary>
        /// Mirrors the grid's EnableFiltering flag at save time.
        /// </summary>
        [ProtoBuf.ProtoMember(13)]
        public bool ShowRowFilter { get; set; }

        /// <summary>
        /// Not serialized. It chooses which form types' ribbons appear and whether Grouping, Filter
        /// and Sorting ribbons are built. Widgets loads only when it is true, and only when it is
        /// false does a missing selected row put the ribbon class into new-record mode.
        /// </summary>
        public bool MainProgram { get; set; }
        private Rad3Parameter _parameter;
        /// <summary>
        /// The setter forwards a non-null value to the child form at once when a child exists. A
        /// child attached later does not receive a value that was set before it; setting null
        /// forwards nothing.
        /// </summary>
        public Rad3Parameter Parameter
        {
            get
            {
                return _parameter;
            }
            set
            {
                _parameter = value;
                if (_parameter != null && MdiChild != null)
                {
                    MdiChild.OnParameterSet(_parameter);
                }
            }
        }

        /// <summary>
        /// The filter lists start empty rather than null, so the RibbonFilters lookups made while
        /// LoadRibbonTabs builds controls work on a new instance.
        /// </summary>
        public Rad3Program()
        {
            IsExecuting = false;
            IsDisposed = false;
            MainProgram = false;
            RibbonFilters = new List<IpOfficeFilterLayout>();
            ToolWindowFilters = new List<IpOfficeFilterLayout>();
        }

        public bool IsOfflineSearch
        {
            get
            {
                return IsStoredProcedure && !sqlparameters.Any(p => p.ParameterName.ToLower() == "@allwords");
            }
        }

        /// <summary>
        /// A StoredProcedure command type counts only when SQLName, trimmed and lower-cased, starts
        /// with "exec". An SPAsTextBuilder program always counts. Example: " EXEC dbo.List" with
        /// StoredProcedure gives true, while "dbo.List" gives false. A null program gives false.
        /// </summary>
        public bool IsStoredProcedure
        {
            get
            {
                bool returnVal = false;
                if (program != null)
                {
                    bool isClaus = program.SQLName.ToLower().Trim().StartsWith("exec");
                    if ((program.CommandType == (byte)Telerik.WinControls.UI.CommandType.StoredProcedure && isClaus) ||
                        program.CommandType == (byte)Telerik.WinControls.UI.CommandType.SPAsTextBuilder)
                        return true;
                }
                return returnVal;
            }
        }

        /// <summary>
        /// This is a substring test, so any form name containing "frmIncoming" matches, and that
        /// already includes "frmIncomingNAS". Both program and FormName must be non-null.
        /// </summary>
        private bool FormIsIncoming => (program.FormName.Contains(FRM_INCOMING) || program.FormName.Contains(FRM_INCOMING_NAS));

        /// <summary>
        /// The system definition this instance presents. Most members dereference it without a
        /// check, so it must be set before LoadRibbonTabs or the handlers run. Dispose clears it.
        /// </summary>
        public WebOrderModel.MyjalvoTraSystem program;
        public bool bNewProgram = true;
        public bool MakeMdiChild = true;
        /// <summary>
        /// Cleared in Dispose; the forms in it are not closed here.
        /// </summary>
        public List<Form> FormChildren = new List<Form>();
        public string ToolWindowTitle = "Details";
        /// <summary>
        /// Sort menu items built by LoadRibbonTabs. Each Sorting ribbon adds one item to this list
        /// and a matching item to RadMenuItemZAs, both tagged with that ribbon. A trailing untagged
        /// "None" item clears sorting, because AddSorts returns right after clearing when the Tag
        /// is not a ribbon.
        /// </summary>
        public List<RadMenuItem> RadMenuItemAZs = null;
        public List<RadMenuItem> RadMenuItemZAs = null;
        private List<Rad3RibbonTab> ribbonTabs = null;
        /// <summary>
        /// Disposed together with FilterView in Dispose, and only when FilterView is non-null.
        /// </summary>
        internal RadDetailView DetailView;
        public System.Windows.Forms.Integration.ElementHost DetailsElementHost;
        public Control ToolWindowContent;
        public bool IsDisposed { get; set; }
        /// <summary>
        /// The child form hosting this program. Refreshes, commands, row edits and the wait icon
        /// all go through it, and most handlers assume it is non-null.
        /// </summary>
        public mdiChild MdiChild;
        internal RadFilterView FilterView;
        /// <summary>
        /// A nesting counter rather than a flag: each increment is paired with a decrement. While
        /// it is non-zero, comboList_SelectedIndexChanged, customCombo_SelectedValueChanged and
        /// LostFocus ignore combo changes, and element_SelectedIndexChanging does not block
        /// read-only combos. This lets the code set control values without writing them back into
        /// the selected row.
        /// </summary>
        public int EnableEdit = 0;
        /// <summary>
        /// Makes FillSQLParameters replay the restored FilterParameters on its first call only.
        /// </summary>
        bool bFirstTimeForFilterParameters = true;
        /// <summary>
        /// Dropdowns tagged with a MyjalvoTraCombo: the ribbon combos and the employee list.
        /// OnSelectedRowChanged, UpdateDataViewFilters and SetRibbonComboValue cast every Tag to
        /// MyjalvoTraCombo, so dropdowns for SQL parameters are kept only in EventHandlers.
        /// </summary>
        public List<RadDropDownListElement> comboDropDownList = new List<RadDropDownListElement>();

        /// <summary>
        /// OnSelectedRowChanged reads each group's toggle buttons as ComboValue-tagged choices. It
        /// disables the groups when no row is selected and checks the matching button when one is.
        /// </summary>
        List<RadRibbonBarGroup> comboToggleList = new List<RadRibbonBarGroup>();

        /// <summary>
        /// Buttons for Command and SQLCommand ribbons. OnSelectedRowChanged enables and disables
        /// them, and OnCommand(string) searches them by command text.
        /// </summary>
        public List<RadButtonElement> commandList = new List<RadButtonElement>();
        /// <summary>
        /// Company combos whose company OnSelectedRowChanged sets from the row when they are tagged
        /// with a MyjalvoTraCombo.
        /// </summary>
        List<RadItem> genericControls = new List<RadItem>();
        /// <summary>
        /// Stored-procedure parameters shown in the ribbon, in build order. SaveParameters persists
        /// their non-blank values.
        /// </summary>
        public List<SQLParameterInfoDisplay> sqlparameters = new List<SQLParameterInfoDisplay>();
        /// <summary>
        /// Every object this class attached a handler to. Dispose picks the handlers to remove by
        /// exact runtime type, so an instance of a subclass matches no branch. ReBindSqlParameters
        /// also scans this list to find the controls of SQL parameters.
        /// </summary>
        private List<object> EventHandlers = new List<object>();
        public AttachedFileId AttachFileId = null;
        private ERPNote.ERPNoteController _noteController = null;
        /// <summary>
        /// Build cursors used while LoadRibbonTabs runs. The Add* methods append to the current
        /// group, to the current vertical button group when there is one, and to the current
        /// dropdown. All three are reset for each ribbon group.
        /// </summary>
        private RadRibbonBarGroup group = null;
        private RadRibbonBarButtonGroup buttonGroup = null;
        private RadDropDownButtonElement currentdropdownelement = null;
        /// <summary>
        /// The "ActionButton" ribbon in the "Actions" group. Its button's text, image and target
        /// program follow the selected row.
        /// </summary>
        private MyjalvoTraRibbon actionRibbon = null;
        private RadButtonElement actionRibbonButton = null;
        /// <summary>
        /// Links each employee dropdown to the company combo beside it, so SetValueToCombo can
        /// switch the company before it selects an employee.
        /// </summary>
        private Dictionary<RadDropDownListElement, RibbonCompanyComboBox> hLoginCombo2CompanyCombo = new Dictionary<RadDropDownListElement, RibbonCompanyComboBox>();
        /// <summary>
        /// Created on first use by InitRibClass from program.clsName. It stays null when clsName is
        /// blank or creation fails.
        /// </summary>
        public RibbonClasses.RibbonClass ribclass = null;
        /// <summary>
        /// The row handled by the last OnSelectedRowChanged call. Command enabling and ribbon-class
        /// notification run only when the selected row is a different object, by reference.
        /// </summary>
        private DataRow lastRow = null;
        /// <summary>
        /// Stops UpdateDataViewFilters from running again inside itself.
        /// </summary>
        private bool blockUpdateAllDataFilters = false;
        public Action OnRadTableEditLoaded = null;
        public bool IsRadTableEditLoaded = false;

        /// <summary>
        /// Marks incoming-type forms by substring match on the form name.
        /// </summary>
        const string FRM_INCOMING = "frmIncoming";
        const string FRM_INCOMING_NAS = "frmIncomingNAS";
        private const string LCR_RIBBON_NAME = "LCR";

        /// <summary>
        /// Sets IsDisposed first, then breaks references and removes handlers so that controls and
        /// the child form are not kept reachable through this object.
        /// </summary>
        public void Dispose()
        {
            IsDisposed = true;

            // Cleanup attached file id
            if (AttachFileId != null && AttachFileId.dataItems != null)
            {
                // Empties the attached-file items and marks the object with Id -1 before the field
                // is dropped further down.
                AttachFileId.dataItems.Clear();
                AttachFileId.dataItems = null;
                AttachFileId.Id = -1;
            }

            // Detaches each widget's control and then drops the list. After this, the Widgets
            // getter would dereference a null list.
            if (_widgets != null)
            {
                foreach (var c in _widgets)
                    c.Control = null;
                _widgets.Clear();
                _widgets = null;
            }
            AttachFileId = null;

            // Cleanup controller
            if (_noteController != null)
            {
                _noteController.Dispose();
                _noteController = null;
            }

            actionRibbon = null;
            actionRibbonButton = null;
            // Goes through the Parameter setter, which forwards only non-null values, so the child
            // form is not called here.
            Parameter = null;
            lastRow = null;
            group = null;
            buttonGroup = null;
            currentdropdownelement = null;

            FormChildren.Clear();

            // Cleanup the RibbonClass
            if (ribclass != null)
            {
                ribclass.Dispose();
                ribclass = null;
            }

            // The timer is stopped and its handler removed before the field is cleared, so no Tick
            // reaches this object after disposal.
            if (timIconChange != null)
            {
                timIconChange.Stop();
                timIconChange.Tick -= timIconChange_Tick;
                timIconChange = null;
            }
            program = null;
            ToolWindowContent = null;
            // Breaks the child form's references back to this program and its definition.
            if (MdiChild != null)
            {
                MdiChild.Program = null;
                MdiChild.RadProgram = null;
                MdiChild.Tag = null;
                MdiChild = null;
            }


            if (FilterView != null)
            {
                FilterView.DisposeMe();
                DetailView.DisposeMe();
                FilterView = null;
                DetailView = null;
            }

            // Every branch removes the handlers that the build code attached to that kind of
            // element. The test is exact type equality, so the order of the branches does not
            // matter.
            foreach (Object o in EventHandlers)
            {
                Type type = o.GetType();

                if (type == typeof(RadTextBoxElement))
                {
                    ((RadTextBoxElement)o).TextChanged -= new System.EventHandler(this.textbox_TextChanged);
                    ((RadTextBoxElement)o).KeyDown -= new System.Windows.Forms.KeyEventHandler(this.textbox_KeyDown);
                }
                else if (type == typeof(RadDateTimePickerElement))
                {
                    ((RadDateTimePickerElement)o).ValueChanged -= new System.EventHandler(this.btn_ValueChanged);
                    ((RadDateTimePickerElement)o).KeyDown -= new System.Windows.Forms.KeyEventHandler(this.textbox_KeyDown);
                    ((RadDateTimePickerElement)o).ValueChanged -= new System.EventHandler(this.datetimpic_ValueChanged);
                }
                else if (type == typeof(RadSplitButtonDateTimeElement))
                {
                    ((RadSplitButtonDateTimeElement)o).OnDateValueChange -= new RadSplitButtonDateTimeElement.DelegateDateValueChange(this.btn_ValueChanged);
                }
                else if (type == typeof(RadTimePickerElement))
                {
                    ((RadTimePickerElement)o).ValueChanged -= new System.EventHandler(this.btn_ValueChanged);
                }
                else if (type == typeof(RadItem))
                {
                    ((RadItem)o).Click -= new System.EventHandler(this.SplitButton_Click);
                }
                else if (type == typeof(RadAdvanceSearchButtonElement))
                {
                    ((RadAdvanceSearchButtonElement)o).OnAdvanceSearchButtonClicked -= advanceSearchBtn_OnAdvanceSearchButtonClicked;
                }
                else if (type == typeof(AdvanceDateTimeElement))
                {
                    ((AdvanceDateTimeElement)o).OnDateValueChanged -= AdvanceDateTimeElement_OnDateValueChanged;
                    ((AdvanceDateTimeElement)o).OnDateValueChanged -= AdvanceDateTimeElement_OnDateValueChangedForSQLParam;
                    ((AdvanceDateTimeElement)o).RelatedItems.Clear();
                }
                else if (type == typeof(RadToggleButtonElement))
                {
                    ((RadToggleButtonElement)o).ToggleStateChanged -= new StateChangedEventHandler(this.btn_ToggleStateChanged);
                }
                else if (type == typeof(RadButtonElement))
                {
                    ((RadButtonElement)o).Click -= new System.EventHandler(this.btn_Click);
                }
                else if (type == typeof(RadRadioButtonElement))
                {
                    ((RadRadioButtonElement)o).ToggleStateChanged -= new StateChangedEventHandler(this.btn_FilterChanged);
                    ((RadRadioButtonElement)o).ToggleStateChanged -= new StateChangedEventHandler(this.btn_GroupsChanged);
                }
                else if (type == typeof(RadMenuItem))
                {
                    ((RadMenuItem)o).Click -= new System.EventHandler(this.menuFilter_Clicked);
                    ((RadMenuItem)o).Click -= new System.EventHandler(this.menuGroupChanged_Clicked);
                    ((RadMenuItem)o).Click -= new System.EventHandler(this.btn_Click);
                }
                else if (type == typeof(RadDropDownListElement))
                {
                    ((RadDropDownListElement)o).SelectedIndexChanged -= new PositionChangedEventHandler(this.comboList_SelectedIndexChanged);
                    ((RadDropDownListElement)o).SelectedIndexChanging -= new PositionChangingEventHandler(this.element_SelectedIndexChanging);
                    ((RadDropDownListElement)o).TextBox.TextBoxItem.Validating -= TextBoxItem_Validating;
                    ((RadDropDownListElement)o).DataSource = null;
                }
                else if (type == typeof(RibbonCompanyComboBox))
                {
                    ((RibbonCompanyComboBox)o).SelectedValueChanged -= new OldNewEventHandler<object>(this.customCombo_SelectedValueChanged);
                    ((RibbonCompanyComboBox)o).OnShowingDropDown -= customCombo_OnShowingDropDown;
                    ((RibbonCompanyComboBox)o).DisposeMe();
                }

                else if (type == typeof(AnonymousEventHandler)) // use this instead of lambda when using dispose 
                {
                    // A lambda can only be removed with the same delegate instance, so
                    // AddLoginCombo stored that instance here together with its source.
                    AnonymousEventHandler cc = (AnonymousEventHandler)o;
                    if (cc.obj.GetType() == typeof(RibbonCompanyComboBox))
                    {
                        ((RibbonCompanyComboBox)cc.obj).SelectedValueChanged -= (OldNewEventHandler<object>)cc.del;
                        ((RibbonCompanyComboBox)cc.obj).DisposeMe();
                    }
                    cc.obj = null;
                    cc.del = null;
                }
            }
            EventHandlers.Clear();

            // Also drops each dropdown's DataView binding, so the bound tables are released with
            // the element.
            foreach (RadDropDownListElement c in comboDropDownList)
            {
                c.SelectedIndexChanged -= new PositionChangedEventHandler(this.comboList_SelectedIndexChanged);
                c.SelectedIndexChanging -= new PositionChangingEventHandler(element_SelectedIndexChanging);
                c.TextBox.TextBoxItem.Validating -= TextBoxItem_Validating;
                c.DataSource = null;
            }
            comboDropDownList.Clear();

            // Removes the sort handlers. The A-Z and Z-A lists are always created together by
            // LoadRibbonTabs.
            if (RadMenuItemAZs != null)
            {
                foreach (RadMenuItem c in RadMenuItemAZs)
                {
                    c.Click -= new System.EventHandler(this.itemAZ_Click);
                }
                RadMenuItemAZs.Clear();



                foreach (RadMenuItem c in RadMenuItemZAs)
                {
                    c.Click -= new System.EventHandler(this.itemZA_Click);
                }
                RadMenuItemZAs.Clear();

            }

            // Disposes every item and group of every tab. ToArray takes a copy so the loops are
            // not walking the collections they are emptying.
            if (RibbonTabs != null)
            {
                foreach (Rad3RibbonTab tab in RibbonTabs)
                {
                    foreach (var b in tab.RibbonGroups.ToArray())
                    {
                        foreach (var e in b.Items.ToArray())
                        {
                            e.Dispose();
                            if (e is RadRibbonBarButtonGroup)
                            {
                                ((RadRibbonBarButtonGroup)e).Items.Clear();
                            }
                        }
                        b.Items.Clear();
                        b.Dispose();
                    }
                    tab.RibbonGroups.Clear();
                }
                RibbonTabs.Clear();
            }
            genericControls.Clear();
            hLoginCombo2CompanyCombo.Clear();
            comboDropDownList.Clear();
            comboToggleList.Clear();
            commandList.Clear();
            // Breaks the links from each parameter to its control before the list is cleared.
            foreach (SQLParameterInfoDisplay p in sqlparameters)
            {
                p.AssociatedControl = null;
            }

            sqlparameters.Clear();

            if (ToolWindowFilters != null)
            {
                ToolWindowFilters.Clear();
            }
            if (RibbonFilters != null)
            {
                RibbonFilters.Clear();
            }
        }

        /// <summary>
        /// While true, each timer tick flips the dock icon between the program image and an
        /// hourglass.
        /// </summary>
        public bool IsExecuting { get; set; }
        public List<Rad3RibbonTab> RibbonTabs
        {
            get
            {
                return ribbonTabs;
            }
            set
            {
                if (ribbonTabs == value)
                {
                    return;
                }
                ribbonTabs = value;
            }
        }

        /// <summary>
        /// Builds the ribbon only once: it returns at once when tabs already exist. Steps: pick the
        /// program's ribbons, add the action ribbon, group them by tab and by group name, add the
        /// sort menus, make sure one tab exists, add combos and then SQL parameters to the first
        /// tab. EnableEdit stays raised across the whole build, the await included.
        /// </summary>
        public async Task LoadRibbonTabs()
        {
            if (RibbonTabs != null && RibbonTabs.Any())
            {
                return;
            }
            // InitRibClass runs before any Add* call because those methods register controls in
            // ribclass.buttons or ribclass.Items only when the ribbon class already exists.
            RibbonTabs = new List<Rad3RibbonTab>();
            InitRibClass();
            EnableEdit++;
            RadMenuItemAZs = new List<RadMenuItem>();
            RadMenuItemZAs = new List<RadMenuItem>();

            // A ribbon is kept when its ERPID matches this program or, if one is set, the
            // program's FriendjalvoTra. Sort is applied before any grouping, so tab and group order
            // follow it.
            List<MyjalvoTraRibbon> erpRibbonsList = Helper.loginResult.jalvoTraRibbons
                                                        .Where(c => !(c.ERPID != program.ID && (!program.FriendjalvoTra.HasValue || c.ERPID != program.FriendjalvoTra.Value)))
                                                        .OrderBy(c => c.Sort).ToList();

            // Web-style programs also filter by form type. Main programs keep MainForm, Both and
            // MasterDetailForm ribbons; detail programs keep DetailForm, Both and MasterDetailForm
            // ones.
            if (!IsWindowsForm)
            {
                if (MainProgram)
                    erpRibbonsList = erpRibbonsList.Where(w => w.FormTypeID == (int)EnumFormTypes.MainForm || w.FormTypeID == (int)EnumFormTypes.Both || w.FormTypeID == (int)EnumFormTypes.MasterDetailForm).ToList();
                else
                    erpRibbonsList = erpRibbonsList.Where(w => w.FormTypeID == (int)EnumFormTypes.DetailForm || w.FormTypeID == (int)EnumFormTypes.Both || w.FormTypeID == (int)EnumFormTypes.MasterDetailForm).ToList();
            }

            // When no stored action ribbon exists, a new one is appended after sorting. It has no
            // RibbonTab, so it falls in the null-tab group with any other ribbons that have no
            // tab.
            if (program.EnableActionRibbon)
            {
                AddActionRibbon(erpRibbonsList);
            }

            // Tab names are trimmed before grouping, so "Main " and "Main" form one tab. GroupBy
            // keeps the order of first appearance, so tabs follow the lowest Sort value they
            // contain.
            var groupsByRibbonTabs = erpRibbonsList.GroupBy(c => c.RibbonTab?.Trim()).
                Select(g => new { TabName = g.Key, Ribbons = g.ToList() }).ToArray();


            foreach (var ribbonTab in groupsByRibbonTabs)
            {
                // Groups inside a tab follow the order in which group names first appear after
                // sorting by Sort.
                var groups = ribbonTab.Ribbons.OrderBy(c => c.Sort).GroupBy(c => c.GroupName).Select(g => new
                {
                    GroupName = g.Key,
                    Ribbons = g.ToList()
                }).ToArray();


                // The tab is added even if all of its groups end up empty.
                Rad3RibbonTab tab = new Rad3RibbonTab(ribbonTab.TabName);
                RibbonTabs.Add(tab);

                foreach (var g in groups)
                {
                    currentdropdownelement = null;
                    group = null;
                    buttonGroup = null;
                    // The first ribbon decides the group's kind. A Sorting group gets no ribbon
                    // group at all, because its ribbons only feed the sort menus.
                    if (g.Ribbons[0].ColumnType != EnumColumntypes.Sorting)
                    {
                        group = new RadRibbonBarGroup();
                        group.Orientation = g.Ribbons[0].IsHorizontal ? Orientation.Horizontal : Orientation.Vertical;
                        group.Text = g.GroupName;
                        // A command group with more than four ribbons places its buttons in
                        // vertical stacks of up to four inside a horizontal group. Example: six
                        // commands give one stack of four, then a new stack for the fifth, ending
                        // as 4 and 2.
                        if (g.Ribbons.Count > 4 && g.Ribbons.First().ColumnType == EnumColumntypes.Command)
                        {
                            buttonGroup = new RadRibbonBarButtonGroup();
                            buttonGroup.Orientation = Orientation.Vertical;
                            group.Items.Add(buttonGroup);
                            group.Orientation = System.Windows.Forms.Orientation.Horizontal;
                        }
                    }

                    foreach (var ribbon in g.Ribbons)
                    {
                        // Detail programs leave out grouping, filter and sorting ribbons entirely.
                        if (!MainProgram && (ribbon.ColumnType == EnumColumntypes.Grouping || ribbon.ColumnType == EnumColumntypes.Filter || ribbon.ColumnType == EnumColumntypes.Sorting))
                        {
                            continue;
                        }
                        else
                        {
                            // The ribbon named "LCR" is left out on incoming forms.
                            if ((program.FormName.Contains(FRM_INCOMING) || program.FormName.Contains(FRM_INCOMING_NAS)) && ribbon.Name == LCR_RIBBON_NAME)
                            {
                                continue;
                            }

                            // Each sorting ribbon gives one ascending and one descending menu item
                            // that share the ribbon as Tag.
                            if (ribbon.ColumnType == EnumColumntypes.Sorting)
                            {
                                RadMenuItem item = new RadMenuItem();
                                item.Tag = ribbon;
                                item.Text = ribbon.Name;
                                item.Click += new System.EventHandler(this.itemAZ_Click);
                                RadMenuItemAZs.Add(item);

                                item = new RadMenuItem();
                                item.Tag = ribbon;
                                item.Text = ribbon.Name;
                                item.Click += new System.EventHandler(this.itemZA_Click);
                                RadMenuItemZAs.Add(item);
                            }
                            else
                            {
                                // A stack that already holds four items is closed and a new one
                                // started before the next control is added. This applies only when
                                // the group uses stacks.
                                if (buttonGroup != null && buttonGroup.Items.Count >= 4)
                                {
                                    buttonGroup = new RadRibbonBarButtonGroup();
                                    buttonGroup.Orientation = Orientation.Vertical;
                                    group.Items.Add(buttonGroup);
                                }
                                // Ribbon types not listed in this switch add nothing to the group.
                                switch (ribbon.RibbonType)
                                {
                                    case EnumRibonTypes.Button: AddRibbonButton(ribbon); break;
                                    case EnumRibonTypes.DropDownButton_Radion:
                                    case EnumRibonTypes.DropDownButton: AddDropDownButton(ribbon); break;
                                    case EnumRibonTypes.RadioButton: AddRadioButton(ribbon); break;
                                    case EnumRibonTypes.ToggleButton: AddToggleButton(ribbon); break;
                                    case EnumRibonTypes.DateTime:
                                        // The exact name "from-to-datetime", in any case, selects
                                        // the two-date split button instead of a single picker.
                                        if (ribbon.Name.ToLower() == "from-to-datetime")
                                            AddDoubleDateTime(ribbon);
                                        else
                                            AddDateTime(ribbon);
                                        break;
                                    case EnumRibonTypes.DateTimeNew: AddDateTimeNew(ribbon); break;
                                    case EnumRibonTypes.AdvanceSearchButton: AddAdvanceSearchButton(ribbon); break;
                                    case EnumRibonTypes.AdvanceDateTime: AddAdvanceDateTimeElement(ribbon); break;
                                    case EnumRibonTypes.AdvanceDateTimeRange: AddAdvanceDateTimeElement(ribbon, true); break;
                                }
                            }
                        }
                    }

                    // Groups that end up with no items are left off the tab.
                    if (group != null && group.Items.Count > 0)
                    {
                        tab.RibbonGroups.Add(group);
                    }
                }
            }

            // The "None" entry is added only when at least one real sort item exists, and it has
            // no Tag.
            if (RadMenuItemAZs.Count(c => c.Tag != null) > 0)
            {
                RadMenuItem item = new RadMenuItem();
                item.Text = "None";
                item.Click += new System.EventHandler(this.itemAZ_Click);
                RadMenuItemAZs.Add(item);
            }

            if (RadMenuItemZAs.Count(c => c.Tag != null) > 0)
            {
                RadMenuItem item = new RadMenuItem();
                item.Text = "None";
                item.Click += new System.EventHandler(this.itemZA_Click);
                RadMenuItemZAs.Add(item);
            }

            // Makes sure a first tab exists, because the combo and parameter groups below are
            // always added to ribbonTabs[0].
            if (RibbonTabs.Count == 0)
            {
                RibbonTabs.Add(new Rad3RibbonTab(null));
            }

            // Combos are placed only when the program does not hide them; the check below covers
            // that flag and a null result.
            MyjalvoTraCombo[] comboes = MyjalvoTraSystemWrapper.GetCombos(this.program);
            if (!program.HideComboxesInRibbbon && comboes != null)
            {
                // Every combo whose SQLName ends in "employees", in any case, gets its own
                // "Employees" group with an employee dropdown and a company picker.
                foreach (MyjalvoTraCombo combo in comboes.Where(w => w.SQLName.ToLower().EndsWith("employees")))
                {
                    RadRibbonBarGroup group = new RadRibbonBarGroup();
                    group.Orientation = Orientation.Vertical;
                    group.Text = "Employees";
                    ribbonTabs[0].RibbonGroups.Add(group);

                    AddLoginCombo(combo, group);
                }

                RadRibbonBarGroup groupoptions = null;
                RadRibbonBarButtonGroup buttongroup = null;

                RadRibbonBarGroup groupfilters = null;
                RadRibbonBarButtonGroup buttonfilter = null;
                RadRibbonBarButtonGroup button = null;

                // Combos with a JoinTable are not placed on the ribbon.
                foreach (MyjalvoTraCombo combo in comboes.Where(w => !w.SQLName.ToLower().EndsWith("employees") && string.IsNullOrWhiteSpace(w.JoinTable)))
                {
                    // Filter combos of Windows-form programs go to one shared group. For three
                    // specific program IDs IsRibbonFilter is set to false, so those combos act as
                    // edit combos, and the group is then titled "OPTIONS".
                    if (IsWindowsForm && combo.FilterCombo.HasValue && combo.FilterCombo.Value)
                    {
                        if ((program.ID == 1394 || program.ID == 1399) || program.ID == 1400)
                        {
                            combo.IsRibbonFilter = false;
                        }
                        else
                        {
                            combo.IsRibbonFilter = true;
                        }

                        // Only the first filter combo decides whether the shared group is titled
                        // "FILTERS" or "OPTIONS".
                        if (groupfilters == null)
                        {
                            groupfilters = new RadRibbonBarGroup();
                            groupfilters.Orientation = Orientation.Horizontal;
                            if (combo.IsRibbonFilter)
                            {
                                groupfilters.Text = "FILTERS";
                            }
                            else
                            {
                                groupfilters.Text = "OPTIONS";
                            }
                            ribbonTabs[0].RibbonGroups.Add(groupfilters);

                        }
                        // Filter combos are stacked four per vertical button group; a label and
                        // its dropdown count as two items.
                        if (buttonfilter == null || buttonfilter.Items.Count >= 4)
                        {
                            buttonfilter = new RadRibbonBarButtonGroup();
                            buttonfilter.Orientation = Orientation.Vertical;
                            groupfilters.Items.Add(buttonfilter);
                        }
                        button = buttonfilter;
                    }
                    else
                    {
                        // On read-only programs with no FormName, the edit combos are skipped.
                        if (IsReadOnly() && string.IsNullOrWhiteSpace(program.FormName))
                        {
                            continue;
                        }
                        else
                        {
                            if (groupoptions == null)
                            {
                                groupoptions = new RadRibbonBarGroup();
                                groupoptions.Orientation = Orientation.Horizontal;
                                groupoptions.Text = "OPTIONS";
                                ribbonTabs[0].RibbonGroups.Add(groupoptions);
                            }
                            if (buttongroup == null || buttongroup.Items.Count >= 4)
                            {
                                buttongroup = new RadRibbonBarButtonGroup();
                                buttongroup.Orientation = Orientation.Vertical;
                                groupoptions.Items.Add(buttongroup);
                            }
                            button = buttongroup;
                        }
                    }

                    // Company tables, matched by the exact name "companies" or by that API path
                    // suffix, get the company picker instead of a dropdown.
                    if (combo.SQLName.ToLower().Equals("companies") ||
                    combo.SQLName.ToLower().EndsWith("companies/v1/searches/@wloperator?showonlyactive=false"))
                    {
                        AddCompaniesCombo(combo.ColumnName, IsReadOnly(combo.ColumnName), combo, button);
                    }
                    else
                    {
                        AddLabel(combo.ColumnName, button);

                        DataTable dtCombo = null;
                        // Table names containing "<api>" load their rows through an
                        // ApiRadFilterViewItem taken from the DI container, which is awaited.
                        // Every other combo reads the table named after its ColumnName from the
                        // program's combo sources.
                        if (combo.SQLName.ToLower().Contains("<api>"))
                        {
                            jalvoTra.RadFilter.ApiRadFilterViewItem filterItem = IOC.diContainer.Resolve<jalvoTra.RadFilter.ApiRadFilterViewItem>();
                            if (filterItem != null)
                            {
                                filterItem.ProgramId = combo.jalvoTraID;
                                filterItem.ComboData = combo;
                                dtCombo = await filterItem.GetDataTable();
                            }

                        }
                        else
                        {
                            dtCombo = MyjalvoTraSystemWrapper.GetComboSources(program).Tables[combo.ColumnName];
                        }

                        // Mouse-wheel scrolling starts off and is switched on only while the popup
                        // is open, so scrolling over a closed combo does not change its value.
                        RadDropDownListElement element = new RadDropDownListElement();
                        element.EnableMouseWheel = false;
                        comboDropDownList.Add(element);

                        element.Tag = combo;
                        // Wrapping the table in a DataView lets UpdateDataViewFilters narrow the
                        // rows through RowFilter without touching the table.
                        element.DataSource = new DataView(dtCombo);
                        element.ValueMember = combo.ValueMember;
                        element.DisplayMember = combo.DisplayMember;
                        element.TextBox.TextBoxItem.Validating += TextBoxItem_Validating;
                        element.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                        element.SelectedIndexChanged += new PositionChangedEventHandler(this.comboList_SelectedIndexChanged);
                        element.SelectedIndexChanging += element_SelectedIndexChanging;
                        element.PopupOpened += Element_PopupOpened;
                        element.PopupClosed += Element_PopupClosed;
                        EventHandlers.Add(element);
                        button.Items.Add(element);
                        dtCombo = null;

                    }
                }
            }

            List<SQLParameterInfoDisplay> paramList;
            // The stored procedure's input parameters, which become the "SQL PARAMETERS" group.
            paramList = MyjalvoTraSystemWrapper.GetSQLSeverInputParameters(this.program);

            if (paramList.Count > 0)
            {
                // Values this user last saved for this program, keyed by parameter name.
                DataTable dt = GetSQLParametersValue();
                RadRibbonBarGroup sqlgroup = null;
                RadRibbonBarButtonGroup sqlbuttongroup = null;

                // True only when exactly two parameters are marked as from or to dates; those two
                // then share one range element. With one or three such parameters, each date gets
                // its own element.
                var hasDateTimeRange = paramList.Count(c => c.IsFromDate || c.IsToDate) == 2;
                AdvanceDateTimeElement advanceDateTimeElement = null;
                RadRibbonBarButtonGroup buttonGroupForDateTimeControl = null;

                foreach (SQLParameterInfoDisplay sqlparam in paramList)
                {
                    // Names are compared after trimming and lower-casing, and the first matching
                    // row wins.
                    foreach (DataRow dbrow in dt.Rows)
                    {
                        if (dbrow["ParameterName"].ToString().Trim().ToLower() == sqlparam.ParameterName.ToLower().Trim())
                        {
                            sqlparam.Value = dbrow["ParameterValue"].ToString();
                            break;
                        }
                    }

                    // For one program ID, and an operator ID other than 1, SubscriptionTypes is
                    // forced to a single space whatever was saved.
                    if (sqlparam.DisplayName == "SubscriptionTypes" && program.ID == 1059 && Helper.WLOperatorID != 1)
                    {
                        sqlparam.Value = " ";
                    }

                    if (sqlgroup == null)
                    {
                        sqlgroup = new RadRibbonBarGroup();
                        sqlgroup.Orientation = Orientation.Horizontal;
                        sqlgroup.Text = "SQL PARAMETERS";
                        ribbonTabs[0].RibbonGroups.Add(sqlgroup);
                    }

                    // DateTime, Date and DateTime2 parameters are shown with date elements instead
                    // of text boxes.
                    var isDateTimeControl = sqlparam.DBType == SqlDbType.DateTime || sqlparam.DBType == SqlDbType.Date ||
                        sqlparam.DBType == SqlDbType.DateTime2;
                    // A new stack starts when there is none, when the current one holds four
                    // items, for the first date parameter, or for a non-date parameter that
                    // follows the date stack. Example: Name, From, To, Active in a range gives
                    // Name in stack A, From and To in stack B, Active in stack C.
                    if (sqlbuttongroup == null || sqlbuttongroup.Items.Count >= 4 ||
                        (isDateTimeControl ? buttonGroupForDateTimeControl == null : buttonGroupForDateTimeControl == sqlbuttongroup)
                    )
                    {
                        sqlbuttongroup = new RadRibbonBarButtonGroup();
                        sqlbuttongroup.Orientation = Orientation.Vertical;
                        sqlgroup.Items.Add(sqlbuttongroup);
                    }

                    // Any parameter whose name contains "company" is shown with the company
                    // picker.
                    var isCompanyCombo = sqlparam.ParameterName.ToLower().Contains("company");
                    // Company pickers add their own label, toggles show their text, and date
                    // elements need none, so only the other kinds get a label here.
                    if (!isCompanyCombo && sqlparam.DBType != SqlDbType.Bit && !isDateTimeControl)
                        AddLabel(sqlparam.DisplayName, sqlbuttongroup);

                    if (isDateTimeControl)
                    {
                        // In a range, the first date parameter creates the element and the second
                        // one reuses it. Without a range, each date parameter creates its own
                        // element.
                        if (advanceDateTimeElement == null || !hasDateTimeRange)
                        {
                            buttonGroupForDateTimeControl = sqlbuttongroup;

                            advanceDateTimeElement = AdvanceDateTimeHelper.CreateNewAdvanceDateTimeElement(
                                null, program, null, hasDateTimeRange, sqlbuttongroup);

                            advanceDateTimeElement.OnDateValueChanged += AdvanceDateTimeElement_OnDateValueChangedForSQLParam;
                            EventHandlers.Add(advanceDateTimeElement);

                        }
                        // Writes the element's current dates into every linked parameter at once,
                        // replacing any value loaded from the saved table.
                        advanceDateTimeElement.AddRelatedItem(sqlparam);
                        UpdateSQLParameterValues(advanceDateTimeElement);
                    }
                    else
                    {
                        if (sqlparam.DBType == SqlDbType.Bit)
                        {
                            // Bit parameters become toggles. btn_ToggleStateChanged stores "1" or
                            // "0" and refreshes.
                            RadToggleButtonElement btn = CreateNewToggleButton(null, sqlbuttongroup, Translations.Translation.GetTranslation(sqlparam.DisplayName), null, sqlparam, false);
                            sqlparam.SetControlValue(btn);
                            btn.ToggleStateChanged += new StateChangedEventHandler(this.btn_ToggleStateChanged);
                            EventHandlers.Add(btn);
                        }
                        else if (sqlparam.paramInfo.ComboItems != null)
                        {
                            // List parameters sorted by Name. The dropdown is not put in
                            // comboDropDownList, because that list expects MyjalvoTraCombo tags.
                            RadDropDownListElement element = new RadDropDownListElement();
                            var data = sqlparam.paramInfo.ComboItems.OrderBy(o => o.Name).ToList();

                            element.Tag = sqlparam;
                            element.ValueMember = "Value";
                            element.DisplayMember = "Name";
                            element.DataSource = data;
                            sqlparam.SetControlValue(element);
                            element.TextBox.TextBoxItem.Validating += TextBoxItem_Validating;
                            element.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                            element.SelectedIndexChanged += new PositionChangedEventHandler(this.comboList_SelectedIndexChanged);
                            sqlbuttongroup.Items.Add(element);
                            EventHandlers.Add(element);
                        }
                        else if (isCompanyCombo)
                        {
                            RibbonCompanyComboBox companycombo = AddCompaniesCombo(sqlparam.DisplayName, false, sqlparam, sqlbuttongroup);

                            // A copy of the company list with an "All Companies" entry with Id 0
                            // at the front, so Helper.companies itself is not changed.
                            var Companies = new List<Company>(Helper.companies);
                            Companies.Insert(0, new Company(0, 0, Translations.Translation.GetTranslation("All Companies"), true, ""));
                            ((elbeLix.CompanySearchControl)companycombo.DropDownControl).Companies = Companies;

                            sqlparam.SetControlValue(companycombo);
                        }
                        else
                        {
                            // All other parameter types get a text box. Numeric SQL types are
                            // right-aligned.
                            RadTextBoxElement textbox = new RadTextBoxElement();
                            sqlbuttongroup.Items.Add(textbox);
                            textbox.Tag = sqlparam;
                            sqlparam.SetControlValue(textbox);
                            if (sqlparam.DBType == SqlDbType.Int ||
                                sqlparam.DBType == SqlDbType.Float ||
                                sqlparam.DBType == SqlDbType.TinyInt ||
                                sqlparam.DBType == SqlDbType.Decimal ||
                                sqlparam.DBType == SqlDbType.Real
                            )
                            {
                                textbox.TextAlign = HorizontalAlignment.Right;
                            }
                            textbox.TextChanged += new System.EventHandler(this.textbox_TextChanged);
                            textbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textbox_KeyDown);
                            EventHandlers.Add(textbox);

                        }
                    }

                    // Parameters are kept in the order the stored procedure lists them, and
                    // SaveParameters writes them in that order.
                    sqlparameters.Add(sqlparam);

                }
            }

            // Ends the programmatic-change window that the start of the build opened.
            EnableEdit--;
        }

        /// <summary>
        /// Enables wheel scrolling only while the list is open, together with Element_PopupClosed.
        /// </summary>
        private void Element_PopupOpened(object sender, EventArgs e)
        {
            if (sender is RadDropDownListElement)
            {
                ((RadDropDownListElement)sender).EnableMouseWheel = true;
            }
        }

        private void Element_PopupClosed(object sender, RadPopupClosedEventArgs args)
        {
            if (sender is RadDropDownListElement)
            {
                ((RadDropDownListElement)sender).EnableMouseWheel = false;
            }
        }

        /// <summary>
        /// Makes BindWidgets bind once per instance.
        /// </summary>
        private bool _wFilterCreated = false;
        /// <summary>
        /// This is async void, so callers cannot await it. The flag is set before the first await,
        /// so a second call during binding returns at once. FilterView must already exist.
        /// </summary>
        public async void BindWidgets()
        {
            if (_wFilterCreated) return;
            _wFilterCreated = true;

            if (Widgets != null)
            {
                foreach (var w in Widgets)
                {
                    await FilterView.AddFilters(null, null, program.ID, w.Control as IRadFilterViewItem);
                }
            }
        }

        /// <summary>
        /// Joins the where conditions of all widget controls that are filter items with " and ".
        /// Example: conditions A and B give "A and B", a single one is returned as is, and none
        /// give an empty string.
        /// </summary>
        public string GetWidgetsFilters(TableEditParam param = null)
        {
            StringBuilder sql = new StringBuilder();

            var filterControls = Widgets.Where(w => (w.Control is IRadFilterViewItem)).Select(s => (IRadFilterViewItem)s.Control).ToList();
            for (int i = 0; i < filterControls.Count; i++)
            {
                sql.Append(filterControls[i].GetWhereCondition(param));
                if (i + 1 < filterControls.Count)
                {
                    sql.Append(" and ");
                }
            }
            return sql.ToString();
        }

        /// <summary>
        /// Looks for a stored "ActionButton" ribbon in group "Actions" for this program, with names
        /// compared case-insensitively. Only when none exists is a new Button ribbon built and
        /// appended. A stored one is used only if it already passed the form-type filter.
        /// </summary>
        private void AddActionRibbon(List<MyjalvoTraRibbon> erpRibbonsList)
        {
            actionRibbon = Helper.loginResult.jalvoTraRibbons
                .Where(w => w.ERPID == this.program.ID && string.Compare(w.Name, "ActionButton", true) == 0 && string.Compare(w.GroupName, "Actions", true) == 0).FirstOrDefault();
            if (actionRibbon == null)
            {
                actionRibbon = new MyjalvoTraRibbon();
                actionRibbon.ERPID = this.program.ID;
                actionRibbon.GroupName = "Actions";
                actionRibbon.Name = "ActionButton";
                actionRibbon.RibbonType = EnumRibonTypes.Button;
                erpRibbonsList.Add(actionRibbon);
            }
        }

        /// <summary>
        /// Climbs four parents from the text box item to the dropdown that owns it. Blank text
        /// clears the selection. Other text selects the exact match, and FindStringExact gives -1
        /// when there is none, so unmatched text also clears the selection.
        /// </summary>
        private void TextBoxItem_Validating(object sender, CancelEventArgs e)
        {
            RadDropDownListElement element = ((RadTextBoxItem)sender).Parent.Parent.Parent.Parent as RadDropDownListElement;
            if (string.IsNullOrWhiteSpace(element.TextBox.Text))
                element.SelectedIndex = -1;
            else
            {
                element.SelectedIndex = element.FindStringExact(element.TextBox.Text);
            }
        }

        /// <summary>
        /// The element is registered in ribclass.Items under its trimmed, lower-case Command, so
        /// Command must be set whenever a ribbon class exists.
        /// </summary>
        private void AddAdvanceDateTimeElement(MyjalvoTraRibbon ribbon, bool hasDateTimeRange = false)
        {
            var advanceDateTimeElement = AdvanceDateTimeHelper.CreateNewAdvanceDateTimeElement(group, program, ribbon, hasDateTimeRange);
            advanceDateTimeElement.OnDateValueChanged += AdvanceDateTimeElement_OnDateValueChanged;
            EventHandlers.Add(advanceDateTimeElement);

            if (this.ribclass != null)
            {
                this.ribclass.Items[ribbon.Command.Trim().ToLower()] = advanceDateTimeElement;
            }
        }

        /// <summary>
        /// Range elements act only when their button is pressed, so a half-entered range does not
        /// refresh. Single dates act on every change. Filter ribbons pass both dates along with the
        /// refresh.
        /// </summary>
        private void AdvanceDateTimeElement_OnDateValueChanged(AdvanceDateTimeElement sender, bool isButtonPressed)
        {
            if (isButtonPressed || !sender.IsDateTimeRange)
            {
                MyjalvoTraRibbon ribbon = sender.Tag as MyjalvoTraRibbon;
                if (ribbon.ColumnType == EnumColumntypes.Command)
                {
                    OnCommand(ribbon);
                }
                else if (ribbon.ColumnType == EnumColumntypes.Filter)
                {
                    MdiChild.OnRefresh(ipoRefreshReason.ByProgram, sender.FromDateValue, sender.ToDateValue);
                }
            }
        }

        /// <summary>
        /// Parameter values always follow the element, but the grid refreshes only when the button
        /// is pressed.
        /// </summary>
        private void AdvanceDateTimeElement_OnDateValueChangedForSQLParam(AdvanceDateTimeElement obj, bool isbuttonPressed)
        {
            UpdateSQLParameterValues(obj);

            if (isbuttonPressed)
                MdiChild.OnRefresh(ipoRefreshReason.ByProgram);
        }

        /// <summary>
        /// To-date parameters take ToDateValue.Value, so that value must be set. All other linked
        /// parameters take FromDateValue, with time included when the element shows a time picker.
        /// </summary>
        private static void UpdateSQLParameterValues(AdvanceDateTimeElement obj)
        {
            foreach (SQLParameterInfoDisplay p in obj.RelatedItems)
            {
                p.SetValue(p.IsToDate ? obj.ToDateValue.Value : obj.FromDateValue, obj.ShowTimePicker);
            }
        }

        private void AddAdvanceSearchButton(MyjalvoTraRibbon ribbon)
        {
            // The ribbon's Command holds the comma-separated list of fields that the search button
            // offers.
            var searchButton = CreateAdvanceSearchButton(group, ribbon.Name, ribbon.GetImage(), ribbon, ribbon.Command);
            searchButton.OnAdvanceSearchButtonClicked += advanceSearchBtn_OnAdvanceSearchButtonClicked;
            EventHandlers.Add(searchButton);
        }

        private RadAdvanceSearchButtonElement CreateAdvanceSearchButton(RadRibbonBarGroup btngroup, string text, Image image, object tag, string command)
        {
            // Example: "Name,City" gives the fields "Name" and "City". The parts are not trimmed.
            var commands = command.Split(',').ToArray();
            var answer = new RadAdvanceSearchButtonElement(commands);
            answer.Image = image;
            answer.Tag = tag;
            answer.Name = text;
            answer.Text = text;
            answer.MinSize = new System.Drawing.Size(80, 0);
            answer.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            answer.TextImageRelation = TextImageRelation.ImageAboveText;
            if (btngroup != null)
                btngroup.Items.Add(answer);
            return answer;
        }

        private void advanceSearchBtn_OnAdvanceSearchButtonClicked()
        {
            MdiChild.OnRefresh(ipoRefreshReason.ByProgram);
        }

        /// <summary>
        /// Registered in ribclass.Items under the trimmed, lower-case Command, and it reacts
        /// through btn_ValueChanged.
        /// </summary>
        private void AddDoubleDateTime(MyjalvoTraRibbon ribbon)
        {
            RadSplitButtonDateTimeElement dock = CreateNewDoubleDates(group, ribbon.Name, ribbon.GetImage(), ribbon, ribbon.IsHorizontal);
            if (this.ribclass != null)
            {
                this.ribclass.Items[ribbon.Command.Trim().ToLower()] = dock;
            }
            dock.OnDateValueChange += new RadSplitButtonDateTimeElement.DelegateDateValueChange(this.btn_ValueChanged);
            EventHandlers.Add(dock);
        }

        private RadSplitButtonDateTimeElement CreateNewDoubleDates(RadRibbonBarGroup btngroup, string text, Image image, object tag, bool isHorizontal)
        {
            RadSplitButtonDateTimeElement timepic = new RadSplitButtonDateTimeElement();
            timepic.Tag = tag;
            timepic.Text = text;
            timepic.MinSize = new System.Drawing.Size(80, 0);
            timepic.AccessibleDescription = text;
            timepic.AccessibleName = text;
            if (btngroup != null)
                btngroup.Items.Add(timepic);
            return timepic;
        }

        /// <summary>
        /// Pushes each parameter's current value back into its control. The controls are found
        /// through the SQLParameterInfoDisplay tags of the RadItems in EventHandlers.
        /// </summary>
        internal void ReBindSqlParameters()
        {
            // Rebind sql parameter

            try
            {
                // Raised so that handlers which check EnableEdit ignore the changes this method
                // causes.
                EnableEdit++;
                foreach (RadItem obj in EventHandlers.Where(w => w is RadItem))
                {
                    if (((RadItem)obj).Tag is SQLParameterInfoDisplay)
                    {
                        ((SQLParameterInfoDisplay)((RadItem)obj).Tag).SetControlValue((RadItem)obj, program);
                    }
                }
            }
            finally
            {
                EnableEdit--;
            }
        }

        /// <summary>
        /// Places a left-aligned label before a short-date picker in the current group.
        /// </summary>
        private void AddDateTime(MyjalvoTraRibbon ribbon)
        {
            AddLabel(ribbon.Name, group, ContentAlignment.MiddleLeft);

            var dock = CreateNewDateTime(group, ribbon.Name, ribbon.GetImage(), ribbon, ribbon.IsHorizontal);
            if (this.ribclass != null)
            {
                this.ribclass.Items[ribbon.Command.Trim().ToLower()] = dock;
            }
            dock.ValueChanged += new System.EventHandler(this.btn_ValueChanged);
            EventHandlers.Add(dock);
        }

        /// <summary>
        /// Same as AddDateTime, but the picker also shows hours and minutes.
        /// </summary>
        private void AddDateTimeNew(MyjalvoTraRibbon ribbon)
        {
            AddLabel(ribbon.Name, group, ContentAlignment.MiddleLeft);

            var dock = CreateNewDateTimeNew(group, ribbon.Name, ribbon.GetImage(), ribbon, ribbon.IsHorizontal);
            if (this.ribclass != null)
            {
                this.ribclass.Items[ribbon.Command.Trim().ToLower()] = dock;
            }
            dock.ValueChanged += new System.EventHandler(this.btn_ValueChanged);
            EventHandlers.Add(dock);
        }

        private static void AddLabel(string text, RadRibbonBarGroup group, ContentAlignment alignment)
        {
            RadLabelElement label = new RadLabelElement();
            label.TextAlignment = alignment;
            label.Text = text;
            group.Items.Add(label);
        }

        /// <summary>
        /// The checked state is restored from RibbonFilters before the handler is attached, so
        /// restoring does not run a command or a refresh.
        /// </summary>
        private void AddToggleButton(MyjalvoTraRibbon ribbon)
        {
            RadToggleButtonElement dock = CreateNewToggleButton(group, buttonGroup, ribbon.Name, ribbon.GetImage(), ribbon, ribbon.IsHorizontal);

            var opensesion = RibbonFilters.Where(w => w.Identity == ribbon.GroupName + "_" + ribbon.Name).FirstOrDefault();
            if (opensesion != null)
                dock.IsChecked = true;

            // Only command toggles are registered in ribclass.buttons.
            if (this.ribclass != null && ribbon.ColumnType == EnumColumntypes.Command)
                this.ribclass.buttons[ribbon.Command.Trim().ToLower()] = dock;

            dock.ToggleStateChanged += new StateChangedEventHandler(this.btn_ToggleStateChanged);
            EventHandlers.Add(dock);
        }

        /// <summary>
        /// Handles date pickers and two-date buttons. The Tag must be a MyjalvoTraRibbon: commands
        /// run through OnCommand and filters refresh the grid.
        /// </summary>
        private void btn_ValueChanged(object sender, EventArgs e)
        {
            RadItem comp = sender as RadItem;
            MyjalvoTraRibbon ribbon = comp.Tag as MyjalvoTraRibbon;

            if (ribbon.ColumnType == EnumColumntypes.Command)
            {
                OnCommand(ribbon);
            }
            if (ribbon.ColumnType == EnumColumntypes.Filter)
            {
                MdiChild.OnRefresh(ipoRefreshReason.ByProgram);
            }
        }

        /// <summary>
        /// SQL-parameter toggles store "1" or "0" and refresh the grid. Ribbon toggles run an
        /// SQLCommand only when switched on, while Command and Filter toggles react to both on and
        /// off.
        /// </summary>
        private void btn_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            RadItem comp = sender as RadItem;
            if (comp.Tag is SQLParameterInfoDisplay)
            {
                ((SQLParameterInfoDisplay)comp.Tag).Value = ((RadToggleButtonElement)sender).IsChecked ? "1" : "0";
                MdiChild.OnRefresh(ipoRefreshReason.ByProgram);
            }
            else
            {
                MyjalvoTraRibbon ribbon = comp.Tag as MyjalvoTraRibbon;

                if (args.ToggleState == ToggleState.On)
                {
                    if (ribbon.ColumnType == EnumColumntypes.SQLCommand)
                    {
                        ExecuteSQLCommand((RadItem)comp, ribbon);
                    }
                }
                if (ribbon.ColumnType == EnumColumntypes.Command)
                {
                    OnCommand(ribbon);
                }
                if (ribbon.ColumnType == EnumColumntypes.Filter)
                {
                    MdiChild.OnRefresh(ipoRefreshReason.ByProgram);
                }
            }
        }

        private void ExecuteSQLCommand(RadItem item, MyjalvoTraRibbon ribbon)
        {
            if (!string.IsNullOrWhiteSpace(ribbon.Command))
            {
                if (ribbon.Command.Contains("@Id") && this.MdiChild.SelectedRow != null)
                {
                    MDIMain.ExecuteNonQuery(ribbon.Command, Helper.GetDefaultParametersWithExtra("@Id", MdiChild.SelectedRow["Id"]));
                }
                else
                    MDIMain.ExecuteNonQuery(ribbon.Command, Helper.GetDefaultParameters().ToArray());

                EnableCommand(item);
                if (ribbon.AutoRefresh)
                    this.MdiChild.OnRefresh(ipoRefreshReason.ByProgram);
            }
        }

        /// <summary>
        /// Only Grouping and Filter ribbons get radio buttons. The first one in an empty group is
        /// preceded by a checked "All" or "None" radio that has no Tag and no handler. Choosing it
        /// unchecks the others, whose handlers then clear the grouping or refresh the filter.
        /// </summary>
        private void AddRadioButton(MyjalvoTraRibbon ribbon)
        {
            if (ribbon.ColumnType == EnumColumntypes.Grouping ||
                ribbon.ColumnType == EnumColumntypes.Filter)
            {
                if (group.Items.Count == 0)
                {
                    RadToggleButtonElement dock = CreateNewRadioButton(group, ribbon.ColumnType == EnumColumntypes.Filter ? "All" : "None", ribbon.GetImage(), null, ribbon.IsHorizontal);
                    dock.IsChecked = true;
                }
                RadRadioButtonElement btn = CreateNewRadioButton(group, ribbon.Name, ribbon.GetImage(), ribbon, ribbon.IsHorizontal);

                // The check is restored before the handler is attached, so restoring does not fire
                // btn_FilterChanged or btn_GroupsChanged.
                var opensesion = RibbonFilters.Where(w => w.Identity == ribbon.GroupName + "_" + ribbon.Name).FirstOrDefault();
                if (opensesion != null)
                    btn.IsChecked = true;

                if (ribbon.ColumnType == EnumColumntypes.Filter)
                {
                    btn.ToggleStateChanged += new StateChangedEventHandler(this.btn_FilterChanged);
                    EventHandlers.Add(btn);
                }
                else if (ribbon.ColumnType == EnumColumntypes.Grouping)
                {
                    btn.ToggleStateChanged += new StateChangedEventHandler(this.btn_GroupsChanged);
                    EventHandlers.Add(btn);
                }
            }
        }

        private void AddDropDownButton(MyjalvoTraRibbon ribbon)
        {
            // A new dropdown starts when the group has none yet, or for a Command ribbon whose
            // DropDownButtonName differs from the current dropdown's text. Filter and Grouping
            // ribbons in one group therefore share a single dropdown.
            if (currentdropdownelement == null ||
                (ribbon.ColumnType == EnumColumntypes.Command && currentdropdownelement.Text != ribbon.DropDownButtonName))
            {
                if (ribbon.RibbonType == EnumRibonTypes.DropDownButton)
                {
                    currentdropdownelement = new RadSplitButtonElement();

                    // A command split button gets a default item tagged with the dropdown name.
                    // Clicking it calls ribclass.OnSplitButtonClicked with that name.
                    if (ribbon.ColumnType == EnumColumntypes.Command)
                    {
                        ((RadSplitButtonElement)currentdropdownelement).DefaultItem = new RadItem();
                        ((RadSplitButtonElement)currentdropdownelement).DefaultItem.Click += new System.EventHandler(this.SplitButton_Click);
                        ((RadSplitButtonElement)currentdropdownelement).DefaultItem.Tag = ribbon.DropDownButtonName;
                        EventHandlers.Add(((RadSplitButtonElement)currentdropdownelement).DefaultItem);
                    }
                }
                else
                    currentdropdownelement = new RadDropDownButtonElement();

                if (buttonGroup != null)
                    buttonGroup.Items.Add(currentdropdownelement);
                else
                    group.Items.Add(currentdropdownelement);

                // Filter and grouping dropdowns start with a checked, untagged "All" or "None"
                // entry. Choosing it clears the choice: AddGroups returns after clearing when the
                // Tag is null, and GetFilters skips untagged items.
                if (ribbon.ColumnType == EnumColumntypes.Filter)
                {
                    currentdropdownelement.Text = "All";
                    CreateMenu(currentdropdownelement, "All", ribbon.GetImage(), null, new System.EventHandler(this.menuFilter_Clicked)).IsChecked = true;
                }
                else if (ribbon.ColumnType == EnumColumntypes.Grouping)
                {
                    currentdropdownelement.Text = "None";
                    CreateMenu(currentdropdownelement, "None", ribbon.GetImage(), null, new System.EventHandler(this.menuGroupChanged_Clicked)).IsChecked = true;

                }
                else if (ribbon.ColumnType == EnumColumntypes.Command)
                {
                    currentdropdownelement.Text = ribbon.DropDownButtonName;
                    currentdropdownelement.TextImageRelation = TextImageRelation.ImageBeforeText;
                    currentdropdownelement.Image = ribbon.GetImage();
                }
            }

            RadMenuItem item = null;

            if (ribbon.ColumnType == EnumColumntypes.Filter)
            {
                item = CreateMenu(currentdropdownelement, ribbon.Name, ribbon.GetImage(), ribbon, new System.EventHandler(this.menuFilter_Clicked));
            }
            else if (ribbon.ColumnType == EnumColumntypes.Grouping)
                item = CreateMenu(currentdropdownelement, ribbon.Name, ribbon.GetImage(), ribbon, new System.EventHandler(this.menuGroupChanged_Clicked));
            else
                item = CreateMenu(currentdropdownelement, ribbon.Name, ribbon.GetImage(), ribbon, new System.EventHandler(this.btn_Click));

            // Command menu items are also registered with the ribbon class under their split
            // button.
            if (this.ribclass != null && ribbon.ColumnType == EnumColumntypes.Command)
                this.ribclass.AddSplitButtonMenuItem(ribbon.Command, item, currentdropdownelement);

            // A restored filter or grouping entry is checked alone, and the dropdown's text shows
            // its name.
            if (ribbon.ColumnType == EnumColumntypes.Grouping || ribbon.ColumnType == EnumColumntypes.Filter)
            {
                var opensesion = RibbonFilters.Where(w => w.Identity == ribbon.GroupName + "_" + ribbon.Name).FirstOrDefault();
                if (opensesion != null)
                    UncheckOthers(item);
            }
        }

        /// <summary>
        /// Needs a ribbon class, because the click is handed to it with the dropdown name stored in
        /// the Tag.
        /// </summary>
        private void SplitButton_Click(object sender, EventArgs e)
        {
            RadItem comp = sender as RadItem;
            this.ribclass.OnSplitButtonClicked(comp.Tag as string);
        }

        private void AddRibbonButton(MyjalvoTraRibbon ribbon)
        {
            RadButtonElement item = new Telerik.WinControls.UI.RadButtonElement(ribbon.Name);
            item.Image = ribbon.GetImage();
            item.Tag = ribbon;


            // On incoming forms every button is collapsed unless the ribbon is marked
            // NeverDisabled.
            if (FormIsIncoming
                && !ribbon.NeverDisabled.GetValueOrDefault())
            {
                item.Visibility = ElementVisibility.Collapsed;
            }

            // The action button starts hidden. OnSelectedRowChanged shows it when the selected row
            // names a target program.
            if (ribbon == actionRibbon)
            {
                actionRibbonButton = item;
                item.Visibility = ElementVisibility.Hidden;
            }
            // Command and SQLCommand buttons join commandList so that row changes enable and
            // disable them.
            if (ribbon.ColumnType == EnumColumntypes.Command || ribbon.ColumnType == EnumColumntypes.SQLCommand)
                commandList.Add(item);

            if (ribbon.IsHorizontal)
            {
                item.ImageAlignment = ContentAlignment.MiddleCenter;
                item.TextImageRelation = TextImageRelation.ImageAboveText;
            }
            else
            {
                item.TextImageRelation = TextImageRelation.ImageBeforeText;
            }
            item.TextAlignment = ContentAlignment.MiddleLeft;
            // A button with no name is only an image, so the image is centered.
            if (string.IsNullOrWhiteSpace(ribbon.Name))
                item.ImageAlignment = ContentAlignment.MiddleCenter;

            if (this.ribclass != null && ribbon.ColumnType == EnumColumntypes.Command)
                this.ribclass.buttons[ribbon.Command.Trim().ToLower()] = item;

            // This registration is made only when ribclass.Items already has entries, and it is
            // done for every column type, so Command must be non-null then.
            if (this.ribclass != null && ribclass.Items != null && ribclass.Items.Count > 0)
                this.ribclass.Items[ribbon.Command.Trim().ToLower()] = item;

            item.Click += new System.EventHandler(this.btn_Click);
            EventHandlers.Add(item);

            RadMain.AssignShortCutKey(ribbon.ShortCutKey, item);

            if (buttonGroup != null)
                buttonGroup.Items.Add(item);
            else
                group.Items.Add(item);
        }

        /// <summary>
        /// Enter in a parameter text box refreshes the grid. Typing alone only updates the value.
        /// </summary>
        private void textbox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                MdiChild.OnRefresh(ipoRefreshReason.ByProgram);
        }

        /// <summary>
        /// Returns this user's saved parameter rows for the program. SaveParameters uses the same
        /// table as the base for its deletes and inserts.
        /// </summary>
        DataTable GetSQLParametersValue()
        {
            DataTable dt = MDIMain.GetDataTable("select * from jalvoTraStoredParameterValues with (nolock) where jalvoTraId = @programid and LoginUserName = @user",
                "@programid", "@user", program.ID, Helper.loginResult.UserLogin.Login);
            return dt;
        }

        /// <summary>
        /// Copies every edit into the parameter's Value at once, without a refresh.
        /// </summary>
        private void textbox_TextChanged(object sender, EventArgs e)
        {
            RadTextBoxElement comp = sender as RadTextBoxElement;
            SQLParameterInfoDisplay param = comp.Tag as SQLParameterInfoDisplay;

            param.Value = comp.Text;
        }

        /// <summary>
        /// Stores the date formatted with Helper.DanishCulture, then keeps from not later than to
        /// on the paired parameter. Example: with From 10 March, picking To 5 March moves From to 5
        /// March. Only the first counterpart found is adjusted.
        /// </summary>
        private void datetimpic_ValueChanged(object sender, EventArgs e)
        {
            RadDateTimePickerElement comp = sender as RadDateTimePickerElement;
            SQLParameterInfoDisplay param = comp.Tag as SQLParameterInfoDisplay;

            if (comp.Value.HasValue)
            {
                param.Value = comp.Value.Value.ToString(Helper.DanishCulture);

                foreach (SQLParameterInfoDisplay p in sqlparameters)
                {
                    if (p != param)
                    {
                        if (p.IsFromDate && param.IsToDate)
                        {
                            if (p.AssociatedControl.Value == null || param.AssociatedControl.Value.Value < p.AssociatedControl.Value.Value)
                                p.AssociatedControl.Value = param.AssociatedControl.Value;
                            break;
                        }
                        else if (param.IsFromDate && p.IsToDate)
                        {
                            if (p.AssociatedControl.Value == null || param.AssociatedControl.Value.Value > p.AssociatedControl.Value.Value)
                                p.AssociatedControl.Value = param.AssociatedControl.Value;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks every saved row as deleted, then adds one row per non-blank value, so blank
        /// parameters fall back to no stored value on the next load. Each value goes through
        /// Helper.GetMaxString with a limit of 100. SaveDataTable writes the deletes and the
        /// inserts together.
        /// </summary>
        public void SaveParameters()
        {
            DataTable values = GetSQLParametersValue();
            foreach (DataRow dr in values.Rows)
                dr.Delete();

            foreach (SQLParameterInfoDisplay sb in sqlparameters)
            {
                if (!string.IsNullOrWhiteSpace(sb.Value))
                {
                    DataRow dr = values.NewRow();
                    dr["jalvoTraId"] = program.ID;
                    dr["LoginUserName"] = Helper.loginResult.UserLogin.Login;
                    dr["ParameterName"] = sb.ParameterName;
                    dr["ParameterValue"] = Helper.GetMaxString(sb.Value, 100);
                    values.Rows.Add(dr);
                }
            }

            MDIMain.SaveDataTable(values);
        }

        /// <summary>
        /// Adds a label and a company picker. A read-only picker is disabled, and it also gets a
        /// handler that cancels the dropdown. The picker starts on the current company, is recorded
        /// for handler removal, and joins genericControls so row changes set it.
        /// </summary>
        private RibbonCompanyComboBox AddCompaniesCombo(string name, bool isreadonly, object tag, RadRibbonBarButtonGroup group)
        {
            AddLabel(name, group);

            var customCombo = new RibbonCompanyComboBox();
            var SearchControl = new elbeLix.CompanySearchControl
            {
                BorderStyle = BorderStyle.None,
                customcombo = customCombo,
                Companies = Helper.companies
            };

            customCombo.DropDownControl = SearchControl;
            customCombo.Tag = tag;
            customCombo.ReadOnly = isreadonly;
            customCombo.Enabled = !customCombo.ReadOnly;

            customCombo.SelectedValueChanged += new OldNewEventHandler<object>(this.customCombo_SelectedValueChanged);

            if (isreadonly)
            {
                customCombo.OnShowingDropDown += customCombo_OnShowingDropDown;
            }

            EventHandlers.Add(customCombo);
            genericControls.Add(customCombo);
            customCombo.SetCompany(Helper.company.Id);
            group.Items.Add(customCombo);

            return customCombo;
        }

        internal void SetOnetimeSearchParamater(Rad3Parameter parameter)
        {
            if (MdiChild is frmRadTableEdit && parameter != null)
            {
                var existingParams = parameter.DataRow.Where(p => p.Key == "@OnetimeSearch");
                if (existingParams.Count() > 0)
                {
                    ((frmRadTableEdit)MdiChild).radTableEdit1.OnetimeSearch = existingParams.First().Value.ToString();
                }
            }
        }

        /// <summary>
        /// Adds a centered label to a vertical button group.
        /// </summary>
        private static void AddLabel(string text, RadRibbonBarButtonGroup group)
        {
            RadLabelElement label = new RadLabelElement();
            label.TextAlignment = ContentAlignment.MiddleCenter;
            label.Text = text;
            group.Items.Add(label);
        }

        /// <summary>
        /// Users with the all-companies function see every company that has logins and every login.
        /// Other users see their own company's active employees from a cache. The employee dropdown
        /// and the company picker sit side by side, and the picker's selection filters the employee
        /// list.
        /// </summary>
        private void AddLoginCombo(MyjalvoTraCombo combo, RadRibbonBarGroup group)
        {
            List<Company> companyList = null;
            DataTable dt = null;
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_AccessAllCompaniesAndLogins))
            {
                companyList = Helper.GetElbeLixCompaniesFromDataTable(Helper.GetAllCompaniesWhichContainAnyLogin());
                dt = Helper.GetAllLogins(0);
            }
            else
            {
                dt = MDIMain.GetCachedDataTable("mylogins", "select Id, Name, Login, Company from Employees with (nolock) where (Closed is null or Closed > getDate()) and company =@logincompany order by name", "@logincompany", Helper.loginResult.UserLogin.Company);
                companyList = Helper.GetElbeLixCompaniesFromDataTable(Helper.loginResult.Companies);
            }

            RibbonCompanyComboBox customCombo = new RibbonCompanyComboBox();
            var SearchControl = new elbeLix.CompanySearchControl
            {
                BorderStyle = BorderStyle.None,
                customcombo = customCombo,
                Companies = companyList
            };

            customCombo.DropDownControl = SearchControl;
            customCombo.ReadOnly = IsReadOnly(combo.ColumnName);
            customCombo.Enabled = !customCombo.ReadOnly;

            customCombo.OnShowingDropDown += customCombo_OnShowingDropDown;
            // This first company is set before the filtering lambda is attached, so it does not
            // filter the employee list yet.
            customCombo.SetCompany(Helper.company.Id);

            RadDropDownListElement element = new RadDropDownListElement();
            comboDropDownList.Add(element);
            element.EnableMouseWheel = false;
            element.Tag = combo;
            element.DataSource = new DataView(dt);
            element.ValueMember = combo.ValueMember;
            element.DisplayMember = combo.DisplayMember;
            element.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            element.SelectedIndexChanged += new PositionChangedEventHandler(this.comboList_SelectedIndexChanged);
            element.TextBox.TextBoxItem.LostFocus += LostFocus;
            element.TextBox.TextBoxItem.Validating += TextBoxItem_Validating;
            element.SelectedIndexChanging += new PositionChangingEventHandler(this.element_SelectedIndexChanging);
            element.PopupOpened += LoginComboElement_PopupOpened;
            element.PopupClosed += LoginComboElement_PopupClosed;
            EventHandlers.Add(element);

            group.Items.Add(element);
            group.Items.Add(customCombo);

            // Lets SetValueToCombo find this picker from the employee dropdown.
            this.hLoginCombo2CompanyCombo.Add(element, customCombo);

            // Limits the employee view to the chosen company. Clearing the company applies
            // "Company = -1" and clears the text, so an empty list shows.
            OldNewEventHandler<object> del = (object sender, OldNewEventArgs<object> e) =>
            {
                Company comp = ((RibbonCompanyComboBox)sender).SelectedItem as Company;
                DataView view = (DataView)element.DataSource;
                if (comp != null)
                    view.RowFilter = "Company = " + comp.Id.ToString();
                else
                {
                    view.RowFilter = "Company = -1";
                    element.Text = string.Empty;
                }
            };
            // The same delegate instance is stored in an AnonymousEventHandler so Dispose can
            // remove it.
            customCombo.SelectedValueChanged += del;
            EventHandlers.Add(customCombo);
            EventHandlers.Add(new AnonymousEventHandler(customCombo, del));
            // Runs after the lambda is attached, so the list is filtered to the user's company
            // before the user is selected.
            customCombo.SetCompany(Helper.loginResult.UserLogin.Company);
            element.SelectedValue = Helper.loginResult.UserLogin.ID;
        }

        /// <summary>
        /// Acts only on changes made by the user.
        /// </summary>
        public void LostFocus(object sender, EventArgs e)
        {
            RadTextBoxItem text = (RadTextBoxItem)sender;
            if (this.EnableEdit == 0)
            {

                // The dropdown is the one that owns this text box, and the matching row is the one
                // whose "name" column equals the typed text. Text with no match clears the selection.
                RadDropDownListElement employeeDropdown = this.comboDropDownList.Where(x => x.TextBox.TextBoxItem == text).First();
                // ToTable copies the view's visible rows in view order, so a row's index in the
                // copy equals its position in the dropdown's list.
                DataView employeeDataView = employeeDropdown.DataSource as DataView;
                DataTable employeesTable = employeeDataView.ToTable();
                DataRow employee = employeesTable.AsEnumerable().Where(r => r.Field<string>("name") == text.Text).FirstOrDefault();
                employeeDropdown.SelectedIndex = employeesTable.Rows.IndexOf(employee);
            }
        }

        /// <summary>
        /// Mirrors Element_PopupClosed for the employee dropdowns.
        /// </summary>
        private void LoginComboElement_PopupClosed(object sender, RadPopupClosedEventArgs args)
        {
            if (sender is RadDropDownListElement)
            {
                ((RadDropDownListElement)sender).EnableMouseWheel = false;
            }
        }

        private void LoginComboElement_PopupOpened(object sender, EventArgs e)
        {
            if (sender is RadDropDownListElement)
            {
                ((RadDropDownListElement)sender).EnableMouseWheel = true;
            }
        }

        /// <summary>
        /// Cancels opening based on this program's ReadOnly property, not on the picker's own
        /// ReadOnly flag.
        /// </summary>
        private void customCombo_OnShowingDropDown(System.ComponentModel.CancelEventArgs obj)
        {
            if (ReadOnly)
                obj.Cancel = true;
        }

        /// <summary>
        /// Acts only on changes made by the user. Parameter pickers store the company id as a
        /// string. Edit pickers write the id into the selected row's column, mark changes, notify
        /// the child and re-filter dependent combos. A cleared selection makes company null here.
        /// </summary>
        private void customCombo_SelectedValueChanged(object sender, OldNewEventArgs<object> e)
        {
            if (this.EnableEdit == 0)
            {
                SQLParameterInfoDisplay param = ((RadItem)sender).Tag as SQLParameterInfoDisplay;
                Company company = ((RibbonCompanyComboBox)sender).SelectedItem as Company;
                MyjalvoTraCombo combo;

                if (param != null)
                {
                    param.Value = company.Id.ToString();
                }
                else
                {
                    combo = ((RadItem)sender).Tag as MyjalvoTraCombo;
                    if (MdiChild.SelectedRow != null)
                    {
                        MdiChild.SelectedRow[combo.ColumnName] = company.Id;
                        MdiChild.HasChanges = true;

                        MdiChild.OnRibbonComboValueChanged(combo.ColumnName, company.Id.ToString());
                        UpdateDataViewFilters(MdiChild.SelectedRow);
                    }
                }
            }
        }

        /// <summary>
        /// Ribbon filter combos are never blocked. Edit combos on a read-only program or column
        /// cancel changes made by the user, while changes made by the code pass because EnableEdit
        /// is then non-zero.
        /// </summary>
        private void element_SelectedIndexChanging(object sender, PositionChangingCancelEventArgs e)
        {
            var combo = ((RadItem)sender).Tag as MyjalvoTraCombo;
            if (combo.IsRibbonFilter)
            {

            }
            else if ((this.ReadOnly || IsReadOnly(combo.ColumnName)) && this.EnableEdit == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Read-only when either the program or the logged-in user's access is read-only.
        /// </summary>
        bool IsReadOnly()
        {
            return program.ReadOnly || Helper.loginResult.UserLogin.ReadOnlyAccess;
        }

        /// <summary>
        /// Asks the program definition, which also takes into account whether this is the main
        /// program.
        /// </summary>
        bool IsReadOnly(string column)
        {
            return program.IsColumnReadOnly(column, MainProgram);
        }

        /// <summary>
        /// Parameter dropdowns store SelectedValue as a string, even while EnableEdit is raised; a
        /// value that is not a string becomes null. Filter combos refresh the grid. Edit combos
        /// write the value, or DBNull when cleared, into the selected row and re-filter dependent
        /// combos.
        /// </summary>
        private void comboList_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            SQLParameterInfoDisplay param = ((RadItem)sender).Tag as SQLParameterInfoDisplay;

            if (param != null)
            {
                param.Value = ((RadDropDownListElement)sender).SelectedValue as String;
            }
            else
            {
                MyjalvoTraCombo combo = ((RadItem)sender).Tag as MyjalvoTraCombo;
                if (this.EnableEdit != 0) return;

                if (combo.IsRibbonFilter)
                {
                    MdiChild.OnRefresh(ipoRefreshReason.ByProgram);
                }
                else
                {
                    string selvalue = string.Empty;

                    if (((RadDropDownListElement)sender).SelectedValue != null)
                    {
                        selvalue = ((RadDropDownListElement)sender).SelectedValue.ToString();
                    }

                    if (MdiChild.SelectedRow != null)
                    {
                        if (((RadDropDownListElement)sender).SelectedValue != null)
                        {
                            MdiChild.SelectedRow[combo.ColumnName] = ((RadDropDownListElement)sender).SelectedValue;
                            selvalue = ((RadDropDownListElement)sender).SelectedValue.ToString();
                        }
                        else
                        {
                            MdiChild.SelectedRow[combo.ColumnName] = DBNull.Value;
                        }
                        UpdateDataViewFilters(MdiChild.SelectedRow);

                        this.MdiChild.HasChanges = true;
                    }
                    // The child is notified even when no row is selected. The value is empty when
                    // nothing is chosen.
                    MdiChild.OnRibbonComboValueChanged(combo.ColumnName, selvalue);
                }
            }
        }

        /// <summary>
        /// The action button opens the program named by the selected row and passes every column of
        /// that row as the new program's parameter. Command ribbons go to OnCommand and SQLCommand
        /// ribbons to ExecuteSQLCommand; other types do nothing.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            RadItem comp = sender as RadItem;
            MyjalvoTraRibbon ribbon = comp.Tag as MyjalvoTraRibbon;
            if (ribbon == actionRibbon)
            {
                var actionProgram = this.getActionRibbonProgram(MdiChild.SelectedRow);
                if (actionProgram != null)
                {
                    var param = new Rad3Parameter();
                    param.DataRow= DataRowToDictionary(MdiChild.SelectedRow);
                    RadMain.Instance.OpenProgram(actionProgram, null, null, null, param);
                }
            }
            else if (ribbon.ColumnType == EnumColumntypes.Command)
            {
                OnCommand(ribbon);
            }
            else if (ribbon.ColumnType == EnumColumntypes.SQLCommand)
            {
                ExecuteSQLCommand(comp, ribbon);
            }
        }

        /// <summary>
        /// Maps every column name to its value in the row, DBNull included.
        /// </summary>
        private Dictionary<string, object> DataRowToDictionary(DataRow dataRow)
        {
            Dictionary<string, object> answer = new Dictionary<string, object>();
            foreach (DataColumn dc in dataRow.Table.Columns)
            {
                answer[dc.ColumnName] = dataRow[dc];
            }
            return answer;
        }

        /// <summary>
        /// One instance shared by all programs. Each unmatched OnCommand(string) call overwrites
        /// its Command and Parameter, so a receiver sees the latest call's values.
        /// </summary>
        static MyjalvoTraRibbon staticRibbonCommand = new MyjalvoTraRibbon();

        /// <summary>
        /// Looks for a button whose ribbon Command, trimmed and lower-cased, equals the lower-cased
        /// argument. Example: "Print" matches " print ". A match runs that ribbon and returns true,
        /// ignoring parameter. Otherwise the child decides and its result is returned.
        /// </summary>
        public bool OnCommand(string command, object parameter = null)
        {
            foreach (var button in commandList)
            {
                MyjalvoTraRibbon ribbon = button.Tag as MyjalvoTraRibbon;
                if (ribbon != null && ribbon.Command.ToLower().Trim().Equals(command.ToLower()))
                {
                    OnCommand(ribbon);
                    return true;
                }
            }
            staticRibbonCommand.Command = command;
            staticRibbonCommand.Parameter = parameter;
            return MdiChild.OnCommand(staticRibbonCommand);
        }

        /// <summary>
        /// The child form is asked first. If it does not handle the command, the ribbon class runs
        /// it, but for saved records of web-style programs only when a row is selected or the
        /// ribbon is NeverDisabled.
        /// </summary>
        private void OnCommand(MyjalvoTraRibbon ribbon)
        {
            if (!this.MdiChild.OnCommand(ribbon))
            {
                this.InitRibClass();
                if (ribclass != null)
                {
                    ribclass.SelectedRow = MdiChild.SelectedRow;
                    if (!ribclass.isNew && !IsWindowsForm)
                    {
                        if (this.ribclass.SelectedRow != null || (ribbon.NeverDisabled.HasValue && ribbon.NeverDisabled.Value))
                        {
                            this.ribclass.OnCommand(ribbon);
                        }
                    }
                    else
                    {
                        this.ribclass.OnCommand(ribbon);
                    }
                }
            }
        }

        // Return the ribbon class
        public RibbonClasses.RibbonClass GetRibbonClass
        {
            // Reading this property may create the ribbon class.
            get
            {
                this.InitRibClass();
                return this.ribclass;
            }
        }

        // Return the ribbon class Custom Search Filter
        public string CustomFilter
        {
            // Null when there is no ribbon class.
            get
            {
                this.InitRibClass();
                if (this.ribclass != null)
                {
                    return this.ribclass.CustomSearchFilter;
                }
                return null;
            }
        }

        /// <summary>
        /// False when there is no ribbon class.
        /// </summary>
        public bool HasCustomSearch
        {
            get
            {
                this.InitRibClass();
                if (this.ribclass != null)
                {
                    return this.ribclass.HasCustomSearch;
                }
                return false;
            }
        }

        /// <summary>
        /// Does nothing when there is no program, clsName is blank, or the class already exists.
        /// Failures are caught and shown only when a debugger is attached. ribclass then stays
        /// null, and creation is tried again on every later call.
        /// </summary>
        private void InitRibClass()
        {
            if (program == null)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(program.clsName))
            {
                return;
            }
            if (ribclass == null)
            {
                // Instantiate the object
                try
                {
                    ribclass = CreateRibbonClass();

                    // Gives the class a way to call back into this program. A null result from the
                    // 'as' cast makes this line throw, which is handled by the same catch.
                    ribclass.RadProgram = this;
                }
                catch (Exception e)
                {
                    if (Debugger.IsAttached)
                    {
                        Helper.ShowException(e);
                    }
                }
            }
        }

        private RibbonClasses.RibbonClass CreateRibbonClass()
        {
            try
            {
                // A dotted clsName is used as a full type name. A bare name is looked up in
                // jalvoTra.RibbonClasses first and then in the loader's default namespace. If
                // anything throws, the default namespace is tried one more time.
                if (program.clsName.Contains("."))
                    return FormLoader.CreateObject(program.clsName) as RibbonClasses.RibbonClass;
                else
                {
                    var typeFromString = FormLoader.GetTypeFromString("jalvoTra.RibbonClasses." + program.clsName);
                    if (typeFromString != null)
                    {
                        return FormLoader.CreateObject("jalvoTra.RibbonClasses." + program.clsName) as RibbonClasses.RibbonClass;
                    }
                    else
                    {
                        return FormLoader.CreateObject(FormLoader.DefaultNameSpace + ".RibbonClasses." + program.clsName) as RibbonClasses.RibbonClass;
                    }
                }
            }
            catch (Exception ex)
            {
                // This retry is outside the try, so a second failure goes up to InitRibClass.
                Logger.Log.Debug(ex, ex.Message);
                return FormLoader.CreateObject(FormLoader.DefaultNameSpace + ".RibbonClasses." + program.clsName) as RibbonClasses.RibbonClass;
            }
        }

        /// <summary>
        /// Read-only users always get a disabled button. With no ribbon tag or no selected row, the
        /// state stays as it is. SQL commands are disabled on rows with a negative Id, or when
        /// DisableSQLCommand returns a value other than 0. Example: a result of 3 disables, 0
        /// enables.
        /// </summary>
        public void EnableCommand(RadItem item)
        {
            MyjalvoTraRibbon ribbon = item.Tag as MyjalvoTraRibbon;
            if (Helper.loginResult.UserLogin.ReadOnlyAccess)
            {
                item.Enabled = false;
            }
            else if (ribbon != null && MdiChild.SelectedRow!=null)
            {
                if (ribbon.ColumnType == EnumColumntypes.SQLCommand)
                {
                    // The Id column must hold an int for this cast.
                    if ((int)MdiChild.SelectedRow["Id"] < 0)
                    {
                        item.Enabled = false;
                    }
                    else if (!string.IsNullOrWhiteSpace(ribbon.DisableSQLCommand))
                    {
                        int i = Convert.ToInt32(Helper.ExecuteScalar(ribbon.DisableSQLCommand, Helper.GetDefaultParametersWithExtra("@Id", MdiChild.SelectedRow["Id"])));
                        item.Enabled = i == 0;
                    }
                    else
                    {
                        item.Enabled = true;
                    }
                }
                else
                {
                    item.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Single-select emulation: only the clicked entry stays checked, then the grid refreshes
        /// and GetFilters picks up the checked entry.
        /// </summary>
        private void menuFilter_Clicked(object sender, EventArgs e)
        {
            UncheckOthers(sender);
            MdiChild.OnRefresh(ipoRefreshReason.ByProgram);
        }

        /// <summary>
        /// The item's Owner must be the dropdown that lists it. Its text shows the chosen entry.
        /// </summary>
        private static void UncheckOthers(object sender)
        {
            RadMenuItem so = sender as RadMenuItem;
            RadDropDownButtonElement ddelement = so.Owner as RadDropDownButtonElement;
            foreach (RadMenuItem item in ddelement.Items)
            {
                item.IsChecked = false;
            }
            so.IsChecked = true;
            ddelement.Text = so.Text;
        }

        private void menuGroupChanged_Clicked(object sender, EventArgs e)
        {
            UncheckOthers(sender);

            // Untagged "None" entries make AddGroups clear the grouping and stop there.
            AddGroups(sender, System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Fires for the radio that turns off as well as the one that turns on. The first clears
        /// the grouping and returns; the second applies its columns.
        /// </summary>
        private void btn_GroupsChanged(object sender, StateChangedEventArgs args)
        {
            AddGroups(sender, System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Lets the child process the changed filter radio before the refresh.
        /// </summary>
        public void btn_FilterChanged(object sender, StateChangedEventArgs args)
        {
            MdiChild.RadFilterFilterChanged(sender, args);
            MdiChild.OnRefresh(ipoRefreshReason.ByProgram);
        }

        private void itemZA_Click(object sender, EventArgs e)
        {
            AddSorts(sender, System.ComponentModel.ListSortDirection.Descending);
        }

        private void itemAZ_Click(object sender, EventArgs e)
        {
            AddSorts(sender, System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Existing grouping is always cleared first. Nothing more happens when the sender is
        /// unchecked or untagged, which leaves the grid ungrouped.
        /// </summary>
        private void AddGroups(object sender, System.ComponentModel.ListSortDirection sort)
        {
            if (MdiChild.RadGrid == null) return;

            MdiChild.RadGrid.GroupDescriptors.Clear();
            MyjalvoTraRibbon ribbon = null;

            if (sender is RadRadioButtonElement)
            {
                if (((RadRadioButtonElement)sender).IsChecked == false)
                    return;
            }
            else if (sender is RadMenuItem)
            {
                if (((RadMenuItem)sender).IsChecked == false)
                    return;
            }
            ribbon = ((RadItem)sender).Tag as MyjalvoTraRibbon;
            if (ribbon == null)
                return;

            // One descriptor per column nests the groups. Example: "Country, City" groups by
            // Country, then City within it.
            foreach (var propname in ParseColumns(ribbon))
            {
                GroupDescriptor GroupPriceCategory = new GroupDescriptor();
                GroupPriceCategory.GroupNames.Add(propname, sort);
                MdiChild.RadGrid.GroupDescriptors.Add(GroupPriceCategory);
            }
        }

        /// <summary>
        /// Clears the sort, then adds one sort descriptor per column in the ribbon's Command, all
        /// in the same direction. Untagged "None" items leave the grid unsorted.
        /// </summary>
        private void AddSorts(object sender, System.ComponentModel.ListSortDirection sort)
        {
            if (MdiChild.RadGrid == null) return;

            MdiChild.RadGrid.SortDescriptors.Clear();
            MyjalvoTraRibbon ribbon = ((RadMenuItem)sender).Tag as MyjalvoTraRibbon;
            if (ribbon == null)
                return;
            foreach (var propname in ParseColumns(ribbon))
            {
                SortDescriptor ColSort = new SortDescriptor();
                ColSort.PropertyName = propname;
                ColSort.Direction = sort;
                MdiChild.RadGrid.SortDescriptors.Add(ColSort);
            }
        }

        /// <summary>
        /// Splits Command on commas and trims each name. Names not in the grid are dropped. A
        /// hidden column is replaced by "&lt;name&gt;_combo" when that column exists. Example:
        /// hidden "Status" plus "Status_combo" yields "Status_combo".
        /// </summary>
        private IEnumerable<string> ParseColumns(MyjalvoTraRibbon ribbon)
        {
            foreach (string str in ribbon.Command.Split(','))
            {
                string col = str.Trim();
                if (MdiChild.RadGrid.Columns.Contains(col))
                {
                    if (!MdiChild.RadGrid.Columns[col].IsVisible)
                    {
                        if (MdiChild.RadGrid.Columns.Contains(col + "_combo"))
                            col += "_combo";
                    }
                    yield return col;
                }
            }
        }

        /// <summary>
        /// The item is recorded in EventHandlers only when a handler is given.
        /// </summary>
        private RadMenuItem CreateMenu(RadDropDownButtonElement dropdownelement, string text, Image image, MyjalvoTraRibbon ribbon, EventHandler del)
        {
            RadMenuItem mnuFilterAll = new RadMenuItem(text);
            mnuFilterAll.Image = image;
            mnuFilterAll.Tag = ribbon;
            if (del != null)
            {
                mnuFilterAll.Click += del;
                this.EventHandlers.Add(mnuFilterAll);
            }

            dropdownelement.Items.Add(mnuFilterAll);
            return mnuFilterAll;
        }

        /// <summary>
        /// Short-date picker at least 80 pixels wide that does not go before 1 January 1900,
        /// 01:01:01.
        /// </summary>
        private static RadDateTimePickerElement CreateNewDateTime(RadRibbonBarGroup radRibbonBarGroup, string text, Image image, object tag, bool isHorizontal)
        {
            RadDateTimePickerElement timepic = new RadDateTimePickerElement();
            timepic.Format = DateTimePickerFormat.Short;
            timepic.Tag = tag;
            timepic.Text = text;
            timepic.MinSize = new System.Drawing.Size(80, 0);
            timepic.MinDate = new DateTime(1900, 1, 1, 1, 1, 1);
            timepic.AccessibleDescription = text;
            timepic.AccessibleName = text;
            timepic.Visibility = ElementVisibility.Visible;
            if (radRibbonBarGroup != null)
                radRibbonBarGroup.Items.Add(timepic);
            return timepic;
        }

        /// <summary>
        /// Adds 12-hour time with AM or PM to the system's short date pattern, and needs a wider
        /// minimum width of 130.
        /// </summary>
        private static RadDateTimePickerElement CreateNewDateTimeNew(RadRibbonBarGroup radRibbonBarGroup, string text, Image image, object tag, bool isHorizontal)
        {
            RadDateTimePickerElement timepic = new RadDateTimePickerElement();
            timepic.Format = DateTimePickerFormat.Custom;
            timepic.CustomFormat = Helper.GetSystemShortDatePattern("") + " hh:mm tt";
            timepic.Tag = tag;
            timepic.Text = text;
            timepic.MinSize = new System.Drawing.Size(130, 0);
            timepic.MinDate = new DateTime(1900, 1, 1, 1, 1, 1);
            timepic.AccessibleDescription = text;
            timepic.AccessibleName = text;
            timepic.Visibility = ElementVisibility.Visible;
            if (radRibbonBarGroup != null)
                radRibbonBarGroup.Items.Add(timepic);
            return timepic;
        }

        /// <summary>
        /// Placed in the button group when one is given, otherwise in the group. Horizontal ribbons
        /// put the image above the text and center both.
        /// </summary>
        private RadToggleButtonElement CreateNewToggleButton(RadRibbonBarGroup group, RadRibbonBarButtonGroup buttonGroup, string text, Image image, object tag, bool isHorizontal)
        {
            RadToggleButtonElement item = new RadToggleButtonElement();
            item.Tag = tag;
            item.Text = text;
            if (isHorizontal)
            {
                item.TextImageRelation = TextImageRelation.ImageAboveText;
                item.ImageAlignment = ContentAlignment.MiddleCenter;
                item.TextAlignment = ContentAlignment.MiddleCenter;
            }
            else
            {
                item.TextImageRelation = TextImageRelation.ImageBeforeText;
                item.ImageAlignment = ContentAlignment.MiddleLeft;
                item.TextAlignment = ContentAlignment.MiddleLeft;
            }
            item.AccessibleDescription = text;
            item.AccessibleName = text;
            item.MinSize = new System.Drawing.Size(20, 0);
            item.Visibility = ElementVisibility.Visible;
            item.Image = image;
            if (buttonGroup != null)
                buttonGroup.Items.Add(item);
            else
                group.Items.Add(item);
            return item;
        }

        /// <summary>
        /// Always added to the given group, so the group must be non-null.
        /// </summary>
        private static RadRadioButtonElement CreateNewRadioButton(RadRibbonBarGroup btngroup, string text, Image image, object tag, bool isHorizontal)
        {
            RadRadioButtonElement item = new RadRadioButtonElement();
            item.Tag = tag;
            item.Text = text;
            if (isHorizontal)
            {
                item.TextImageRelation = TextImageRelation.ImageAboveText;
                item.ImageAlignment = ContentAlignment.MiddleCenter;
                item.TextAlignment = ContentAlignment.MiddleCenter;
            }
            else
            {
                item.TextImageRelation = TextImageRelation.ImageBeforeText;
                item.ImageAlignment = ContentAlignment.MiddleLeft;
                item.TextAlignment = ContentAlignment.MiddleLeft;
            }
            item.AccessibleDescription = text;
            item.AccessibleName = text;
            item.MinSize = new System.Drawing.Size(20, 0);
            item.StretchVertically = false;
            item.Visibility = ElementVisibility.Visible;
            item.Image = image;
            btngroup.Items.Add(item);
            return item;
        }

        /// <summary>
        /// Without a ribbon class, changes are reported as not handled.
        /// </summary>
        internal bool OnHandleSaveChanges(System.Data.DataSet dsChanged)
        {
            InitRibClass();
            if (ribclass != null)
                return ribclass.OnHandleSaveChanges(dsChanged);
            return false;
        }

        /// <summary>
        /// Without a ribbon class, no validation result is returned.
        /// </summary>
        internal RowValidatorResult OnRowValidator(DataRow row)
        {
            InitRibClass();
            if (ribclass != null)
                return ribclass.OnRowValidator(row);
            return null;
        }

        internal void OnUserDeletingRow(DataRow row)
        {
            InitRibClass();
            if (ribclass != null)
                ribclass.OnUserDeletingRow(row);
        }

        WebOrderModel.MyProgramData _ProgramData = null;

        /// <summary>
        /// Loaded on first read for the current company and kept until the setter replaces it.
        /// </summary>
        public WebOrderModel.MyProgramData ProgramData
        {
            get
            {
                if (_ProgramData == null)
                    _ProgramData = GetProgramData();
                return _ProgramData;
            }
            set { _ProgramData = value; }
        }

        /// <summary>
        /// Logs the start, the end and the duration in milliseconds around the fetch for the
        /// current company.
        /// </summary>
        private WebOrderModel.MyProgramData GetProgramData()
        {
            DateTime startTime = DateTime.Now;
            Logger.Log.Information("Getting program data for {programName} with {programId} at {startTime} with {methodName}",
                program.MenuName, program.ID, startTime.ToString("dd/MM/yyyy HH:mm:ss:fff"), "GetProgramData");
            WebOrderModel.MyProgramData returnVal =
                MDIMain.GetProgramData(program.ID, Helper.company.Id, "@Company", Helper.company.Id);

            DateTime endTime = DateTime.Now;

            double totalTime = (endTime - startTime).TotalMilliseconds;
            Logger.Log.Information("Finished getting program data for {programName} with {programId} at {startTime} and ended at {endTime} took {differenceMS} with {methodName}", 
                program.MenuName, program.ID, startTime.ToString("dd/MM/yyyy HH:mm:ss:fff"), endTime.ToString("dd/MM/yyyy HH:mm:ss:fff"), totalTime, "GetProgramData");
            
            return returnVal;
        }

        public void FillParameters(List<object> paramkeys, List<object> paramvalues, ref string advanceSearchFilter)
        {
            foreach (Rad3RibbonTab tab in RibbonTabs)
            {
                foreach (RadRibbonBarGroup g in tab.RibbonGroups)
                {
                    foreach (RadItem item in g.Items)
                    {
                        if (item is RadSplitButtonDateTimeElement)
                        {
                            MyjalvoTraRibbon ribbon = ((RadElement)(RadSplitButtonDateTimeElement)item).Tag as MyjalvoTraRibbon;
                            if (paramkeys != null)
                            {
                                paramkeys.Add("@from_date");
                                paramvalues.Add(((RadSplitButtonDateTimeElement)item).FromDateValue);
                                paramkeys.Add("@to_date");
                                paramvalues.Add(((RadSplitButtonDateTimeElement)item).ToDateValue);
                            }
                        }
                        else if (item is RadDateTimePickerElement)
                        {
                            MyjalvoTraRibbon ribbon = ((RadElement)(RadDateTimePickerElement)item).Tag as MyjalvoTraRibbon;
                            if (paramkeys != null)
                            {
                                paramkeys.Add("@from_date");
                                paramvalues.Add(((RadDateTimePickerElement)item).Value);
                            }
                        }
                        else if (item is RadRibbonBarButtonGroup && (item as RadRibbonBarButtonGroup).Tag != null)
                        {
                            jalvoTra.Classes.AdvanceDateTimeHelper.FillAdvanceDateTimeParameter((item as RadRibbonBarButtonGroup).Tag as RadAdvanceDateTimeElement, paramkeys, paramvalues);
                        }
                        else if (item is RadAdvanceSearchButtonElement)
                        {
                            MyjalvoTraRibbon ribbon = ((RadElement)(RadAdvanceSearchButtonElement)item).Tag as MyjalvoTraRibbon;
                            if (paramkeys != null)
                            {
                                // Each non-blank field adds "@Key" and a LIKE clause. Example:
                                // Name "ab" and City blank give key @Name and filter "Name LIKE
                                // '%' + @Name + '%' ". The filter is reset only when the button
                                // has parameters.
                                var paras = ((RadAdvanceSearchButtonElement)item).AdvanceSearchParameters;
                                if (paras != null)
                                {
                                    advanceSearchFilter = string.Empty;
                                    foreach (var p in paras)
                                    {
                                        if (!string.IsNullOrWhiteSpace(p.Value))
                                        {
                                            paramkeys.Add("@" + p.Key);
                                            paramvalues.Add(p.Value);

                                            var itemDat = p.Key + " LIKE '%' + @" + p.Key + " + '%' ";
                                            if (string.IsNullOrWhiteSpace(advanceSearchFilter))
                                            {
                                                advanceSearchFilter = itemDat;
                                            }
                                            else
                                            {
                                                advanceSearchFilter = advanceSearchFilter + " AND " + itemDat;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }

                }
            }
        }

        public string GetRibbonFilters()
        {
            // Null when there is no ribbon class.
            this.InitRibClass();
            if (this.ribclass != null)
            {
                return this.ribclass.GetRibbonFilters();
            }
            return null;
        }

        /// <summary>
        /// Returns the fields of the first advance search button found among the groups' direct
        /// items, or null when there is none.
        /// </summary>
        public Dictionary<string, string> GetAdvanceSearchParameters()
        {
            foreach (Rad3RibbonTab tab in RibbonTabs)
            {
                foreach (RadRibbonBarGroup g in tab.RibbonGroups)
                {
                    foreach (RadItem item in g.Items)
                    {
                        if (item is RadAdvanceSearchButtonElement)
                        {
                            MyjalvoTraRibbon ribbon = ((RadElement)(RadAdvanceSearchButtonElement)item).Tag as MyjalvoTraRibbon;
                            return ((RadAdvanceSearchButtonElement)item).AdvanceSearchParameters;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Checked filter-view items come first, joined with " and ". Then come the checked Filter
        /// ribbons among the groups' direct items and dropdown entries. Items inside button groups
        /// are not visited.
        /// </summary>
        public string GetFilters(TableEditParam param = null)
        {
            StringBuilder sql = new StringBuilder();
            if (FilterView != null && FilterView.Filters.Any())
            {
                foreach (IRadFilterViewItem radio in FilterView?.Filters)
                {
                    if (radio.CheckedCount <= 0)
                    {
                        continue;
                    }
                    if (sql.Length > 0)
                        sql.Append(" and ");
                    sql.Append(radio.GetWhereCondition(param));
                }
            }

            if (this.RibbonTabs != null)
            {
                foreach (Rad3RibbonTab tab in this.RibbonTabs)
                {
                    foreach (RadRibbonBarGroup g in tab.RibbonGroups)
                    {
                        foreach (RadItem item in g.Items)
                        {
                            RadDropDownButtonElement dropdownelement = item as RadDropDownButtonElement;
                            if (dropdownelement != null)
                            {
                                foreach (RadItem radio in dropdownelement.Items)
                                {
                                    AddFilter(sql, radio);
                                }
                            }
                            else
                                AddFilter(sql, item);
                        }
                    }
                }
            }
            return sql.ToString();
        }

        /// <summary>
        /// Passing no list selects the SQL-building mode of AddFilter.
        /// </summary>
        private void AddFilter(StringBuilder sb, RadItem radio)
        {
            AddFilter(sb, null, radio);
        }

        /// <summary>
        /// With a builder, checked Filter ribbons append their Command with "table." replaced by
        /// "l.". Example: "table.Active = 1" gives "(l.Active = 1)". With no builder, every checked
        /// ribbon that has a Command, grouping included, adds its GroupName_Name identity to the
        /// list.
        /// </summary>
        private void AddFilter(StringBuilder sb, List<IpOfficeFilterLayout> Filters, RadItem radio)
        {
            MyjalvoTraRibbon ribbon = radio.Tag as MyjalvoTraRibbon;

            if (IsChecked(radio) && ribbon != null && !string.IsNullOrWhiteSpace(ribbon.Command))
            {
                if (sb != null)
                {
                    if (ribbon.ColumnType == EnumColumntypes.Filter)
                    {
                        if (sb.Length > 0)
                            sb.Append(" and ");
                        sb.Append("(" + ribbon.Command.Replace("table.","l.") + ")");
                    }
                }
                else
                {
                    IpOfficeFilterLayout f = new IpOfficeFilterLayout();
                    f.Identity = ribbon.GroupName + "_" + ribbon.Name;
                    Filters.Add(f);
                }
            }
        }

        /// <summary>
        /// Radios, toggles and menu items report their check state; any other item counts as
        /// unchecked.
        /// </summary>
        private bool IsChecked(RadItem radio)
        {
            RadRadioButtonElement cntrl = radio as RadRadioButtonElement;
            if (cntrl != null)
                return cntrl.IsChecked;
            else
            {
                RadToggleButtonElement butt = radio as RadToggleButtonElement;
                if (butt != null)
                    return butt.IsChecked;
                else
                {
                    RadMenuItem menu = radio as RadMenuItem;
                    if (menu == null)
                        return false;
                    return menu.IsChecked;
                }
            }
        }

        /// <summary>
        /// Everything runs with EnableEdit raised, so setting combos from the row does not write
        /// back into it. Exceptions are shown to the user and not rethrown, and in that case
        /// lastRow is not updated.
        /// </summary>
        internal void OnSelectedRowChanged()
        {
            try
            {
                this.EnableEdit++;
                // Programs with a WPF view model call OnOpenForm on every row change.
                if (program != null && !string.IsNullOrWhiteSpace(program.WpfViewModel))
                {
                    RibbonClasses.RibbonClass ribbonClass = GetRibbonClass;
                    if (ribbonClass != null)
                    {
                        ribbonClass.OnOpenForm();
                    }
                }

                int count = this.RibbonTabs.Count;

                DataRow selected = null;
                if (this.MdiChild != null)
                {
                    selected = MdiChild.SelectedRow;
                }
                // With no row, command buttons are disabled except those marked NeverDisabled, and
                // read-only users get all of them disabled. Combos follow read-only rules and
                // toggle groups are disabled.
                if (selected == null)
                {
                    if (actionRibbonButton != null)
                        actionRibbonButton.Visibility = ElementVisibility.Hidden;
                    foreach (RadButtonElement item in commandList)
                    {

                        if (Helper.loginResult.UserLogin.ReadOnlyAccess)
                        {
                            item.Enabled = false;
                        }
                        else
                        {
                            MyjalvoTraRibbon ribb = item.Tag as MyjalvoTraRibbon;
                            if (ribb != null && ribb.NeverDisabled.HasValue && ribb.NeverDisabled.Value)
                                item.Enabled = true;
                            else
                                item.Enabled = false;
                        }
                    }

                    foreach (RadDropDownListElement item in comboDropDownList)
                    {
                        MyjalvoTraCombo combo = item.Tag as MyjalvoTraCombo;
                        if (combo != null)
                        {
                            item.Enabled = !ReadOnly && !IsReadOnly(combo.ColumnName);
                        }
                        else
                            item.Enabled = false;
                    }

                    foreach (RadRibbonBarGroup item in comboToggleList)
                        item.Enabled = false;

                    // Detail programs with no row switch the ribbon class into new-record mode.
                    if (!MainProgram)
                    {
                        this.InitRibClass();
                        if (this.ribclass != null)
                        {
                            this.ribclass.isNew = true;
                            this.ribclass.OnNew();
                        }
                    }
                }
                else
                {
                    // The action button shows the target program's translated menu name and image
                    // when the row names one, and is hidden otherwise.
                    var actionProgram = getActionRibbonProgram(selected);
                    if (actionProgram != null)
                    {
                        actionRibbon.Name = actionProgram.MenuName;
                        actionRibbonButton.Text = Translations.Translation.GetTranslation(actionProgram.MenuName);
                        ((RadButtonItem)actionRibbonButton).Image = actionProgram.GetProgramImage();
                        actionRibbonButton.Visibility = ElementVisibility.Visible;
                    }
                    else if (actionRibbonButton != null)
                        actionRibbonButton.Visibility = ElementVisibility.Hidden;

                    this.UpdateDataViewFilters(selected);

                    foreach (RadItem item in genericControls)
                    {
                        RibbonCompanyComboBox comp = item as RibbonCompanyComboBox;
                        if (comp != null)
                        {
                            MyjalvoTraCombo combo = item.Tag as MyjalvoTraCombo;
                            if (combo != null)
                            {
                                // A null company column sets -1 on the picker, which clears it.
                                if (selected.IsNull(combo.ColumnName))
                                    comp.SetCompany(-1);
                                else
                                    comp.SetCompany((int)selected[combo.ColumnName]);
                            }
                        }
                    }
                    // Enabling commands and notifying the ribbon class run only when the row
                    // object changed since the last call.
                    if (this.lastRow != selected)
                    {
                        foreach (RadButtonElement item in this.commandList)
                        {
                            this.EnableCommand(item);
                        }
                        this.InitRibClass();
                        if (this.ribclass != null)
                        {
                            this.ribclass.isNew = false;
                            this.ribclass.SelectedRow = selected;
                            this.ribclass.OnSelectedRowChanged();
                        }
                    }
                    foreach (RadDropDownListElement element in this.comboDropDownList)
                    {
                        // Every ribbon combo must be tagged with a MyjalvoTraCombo whose ColumnName
                        // exists in the row.
                        SetValueToCombo(element, selected[((MyjalvoTraCombo)element.Tag).ColumnName]);
                    }
                    // Checks the first toggle whose combo value matches the row's column. Other
                    // toggles keep their state here.
                    foreach (RadRibbonBarGroup g in this.comboToggleList)
                    {
                        g.Enabled = true;
                        foreach (RadToggleButtonElement btn in g.Items)
                        {
                            ComboValue cv = btn.Tag as ComboValue;
                            if (cv.row[cv.combo.ValueMember].ToString() == selected[cv.combo.ColumnName].ToString())
                            {
                                btn.IsChecked = true;
                                break;
                            }
                        }
                    }
                }
                // Updated on success so the next call can tell whether the row changed.
                this.lastRow = selected;
            }
            catch (Exception ex)
            {
                Helper.ShowException(ex);
            }
            finally
            {
                this.EnableEdit--;


            }
        }

        /// <summary>
        /// Needs a combo whose SQLName matches, because First throws when none does.
        /// </summary>
        public void SetRibbonComboValue(string tableName, object value)
        {
            SetValueToCombo(this.comboDropDownList.Where(w => ((MyjalvoTraCombo)w.Tag).SQLName.IsEquals(tableName)).First(), value);
        }

        /// <summary>
        /// Employee combos get their company picker switched to the employee's company first, so
        /// the filtered view contains that employee. An unknown id falls back to the logged-in
        /// user's row through the table's primary key. A DBNull value clears the text.
        /// </summary>
        private void SetValueToCombo(RadDropDownListElement y, object value)
        {
            if (y == null || y.Tag == null) return;
            MyjalvoTraCombo combo = y.Tag as MyjalvoTraCombo;
            if (combo.SQLName != null)
            {
                if (combo.SQLName.ToLower() == "employees")
                {

                    DataTable dt = (y.DataSource as DataView).Table;
                    if (value != null && value != DBNull.Value)
                    {
                        DataRow dr = null;
                        foreach (DataRow row in dt.Rows)
                        {
                            if (row[combo.ValueMember].ToString() == value.ToString())
                            {
                                dr = row;
                                break;
                            }
                        }
                        if (dr == null)
                            dr = dt.Rows.Find(Helper.loginResult.UserLogin.ID);
                        this.hLoginCombo2CompanyCombo[y].SetCompany((int)dr["Company"]);
                    }
                    else
                        this.hLoginCombo2CompanyCombo[y].SetCompany(-1);
                }
            }
            y.SelectedValue = value;
            if (value == DBNull.Value)
                y.Text = String.Empty;
            else if (y.SelectedIndex < 0)
                y.SelectedValue = value.ToString();
        }

        /// <summary>
        /// Returns a result only when an action button exists and the row names a program in the
        /// ActionRibbonERPIdColumn. That column is read as int and looked up among the user's
        /// programs; a missing match gives null.
        /// </summary>
        private MyjalvoTraSystem getActionRibbonProgram(DataRow selected)
        {
            if (actionRibbonButton != null && selected != null)
            {
                if (!selected.IsNull(MyTableEditData.ActionRibbonERPIdColumn))
                {
                    return Helper.loginResult.jalvoTras
                                        .Where(w => w.ID == (int)selected[MyTableEditData.ActionRibbonERPIdColumn])
                                        .FirstOrDefault();
                }
            }
            return null;
        }

        /// <summary>
        /// comboList_SelectedIndexChanged and customCombo_SelectedValueChanged both call back here
        /// when a filter changes a selection, so the flag stops a nested pass. A blank filter
        /// leaves the view alone, and an unchanged filter is not assigned again.
        /// </summary>
        private void UpdateDataViewFilters(DataRow row)
        {
            if (row == null) return;
            try
            {
                if (blockUpdateAllDataFilters)
                    return;
                blockUpdateAllDataFilters = true;
                // Go through all combos and update data views accordingly (these are combos in the ribbon part - not in tableedit)
                foreach (RadDropDownListElement dl in this.comboDropDownList)
                {
                    MyjalvoTraCombo combo = (MyjalvoTraCombo)dl.Tag;
                    string filter = combo.GetDataViewRowFilter(row);
                    if (!string.IsNullOrWhiteSpace(filter))
                    {
                        DataView view = (DataView)dl.DataSource;
                        if (string.Compare(view.RowFilter, filter) != 0)
                            view.RowFilter = filter;
                    }
                }
            }
            finally
            {
                blockUpdateAllDataFilters = false;
            }
        }

        /// <summary>
        /// Returns the first match across all tabs and groups, or null.
        /// </summary>
        public RadItem GetRadItem(string columnName)
        {
            foreach (Rad3RibbonTab tab in RibbonTabs)
            {
                foreach (RadRibbonBarGroup g in tab.RibbonGroups)
                {
                    RadItem obj = TraverseItems(g.Items, columnName);
                    if (obj != null)
                        return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks at the direct items whose Tag is an advance date element. The inner control's Name
        /// must equal columnName exactly, case included.
        /// </summary>
        public elbeLix.RadAdvanceDateTimeElement GetAdvanceDate(string columnName)
        {
            foreach (Rad3RibbonTab tab in this.ribbonTabs)
            {
                foreach (RadRibbonBarGroup g in tab.RibbonGroups)
                {
                    foreach (RadItem item in g.Items)
                    {
                        var adv = ((RadElement)item).Tag as RadAdvanceDateTimeElement;
                        if (adv != null && ((System.Windows.Forms.Control)adv.AdvanceDateTimeElement).Name == columnName)
                        {
                            return adv;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Recurses into button groups. Radios match only when checked and tagged with a ComboValue
        /// for the column. Other items match on their MyjalvoTraCombo ColumnName. Any item may also
        /// match on its ribbon Name. All comparisons ignore case and trim the requested name.
        /// </summary>
        private RadItem TraverseItems(RadItemOwnerCollection radItemOwnerCollection, string columnName)
        {
            foreach (RadItem itemButtonGroup in radItemOwnerCollection)
            {
                RadRibbonBarButtonGroup buttonGroup = itemButtonGroup as RadRibbonBarButtonGroup;
                if (buttonGroup != null)
                {
                    RadItem f = TraverseItems(buttonGroup.Items, columnName);
                    if (f != null) return f;
                    continue;
                }
                RadRadioButtonElement rad = itemButtonGroup as RadRadioButtonElement;
                if (rad != null)
                {
                    if (rad.IsChecked)
                    {
                        ComboValue combov = rad.Tag as ComboValue;
                        if (combov != null)
                        {
                            if (combov.combo.ColumnName.ToLower().Equals(columnName.ToLower().Trim()))
                                return rad;
                        }
                    }
                }
                else
                {
                    RadItem item = itemButtonGroup as RadItem;
                    if (item != null)
                    {
                        MyjalvoTraCombo combo = item.Tag as MyjalvoTraCombo;
                        if (combo != null && combo.ColumnName.ToLower().Equals(columnName.ToLower().Trim()))
                            return item;
                    }
                }
                MyjalvoTraRibbon ribbon = itemButtonGroup.Tag as MyjalvoTraRibbon;
                if (ribbon != null && ribbon.Name.ToLower().Trim().Equals(columnName.ToLower().Trim()))
                {
                    return itemButtonGroup;
                }
            }
            return null;
        }

        /// <summary>
        /// Dropdowns give the DataRow behind their selected item, toggles give their ComboValue's
        /// row, and anything else gives null.
        /// </summary>
        public DataRow GetRadItemDataRow(string p)
        {
            RadItem item = GetRadItem(p);
            if (item != null)
            {
                if (item is RadDropDownListElement && ((RadDropDownListElement)item).SelectedItem != null)
                    return ((DataRowView)((RadDropDownListElement)item).SelectedItem.DataBoundItem).Row;
                if (item is RadToggleButtonElement)
                    return ((ComboValue)item.Tag).row;
            }
            return null;
        }

        /// <summary>
        /// Needs MdiChild and FilterView to exist. Passing false skips the custom and grid layout
        /// and the grid settings. The two filter lists are replaced on every call.
        /// </summary>
        internal void PrepareForSerialization(bool isGridLayout = true)
        {
            ProgramId = this.program.ID;
            FilterStr = GetFilters();
            if (isGridLayout && MdiChild is ISupportLayoutSerialize)
            {
                CustomLayout = ((ISupportLayoutSerialize)MdiChild).GetLayoutData();
            }

            if (MdiChild.RadGrid != null && isGridLayout)
            {
                ShowGroupPanel = MdiChild.RadGrid.ShowGroupPanel;
                ShowRowFilter = MdiChild.RadGrid.EnableFiltering;

                using (MemoryStream ms = new MemoryStream())
                {
                    MdiChild.RadGrid.SaveLayout(ms);
                    GridLayout = ms.ToArray();

                    if (MdiChild.RadGrid.DataSource != null)
                    {
                        List<DataTable> dts = new List<DataTable>();

                        if (MdiChild.RadGrid.DataSource is DataSet)
                            dts.AddRange(((DataSet)MdiChild.RadGrid.DataSource).Tables.OfType<DataTable>().ToArray());
                        else if (MdiChild.RadGrid.DataSource is DataTable)
                            dts.Add((DataTable)MdiChild.RadGrid.DataSource);

                        DataColumns = dts.SelectMany(s => s.Columns.OfType<DataColumn>()).Select(s => s.ColumnName).ToList();
                        // Counts expanded groups against all groups. Example: 3 of 4 expanded
                        // gives false.
                        if (MdiChild.RadGrid.Groups.Count > 0)
                        {
                            AutoExpandGroups = MdiChild.RadGrid.Groups.Cast<DataGroup>().Where(c => c.IsExpanded).Count() == MdiChild.RadGrid.Groups.Count;
                        }
                    }
                }
            }

            // Nulling this first makes FillSQLParameters skip the replay, so it reads the live
            // ribbon state and clears the first-time flag.
            FilterParameters = null;
            List<object> paramkeys = new List<object>();
            List<object> paramvalues = new List<object>();
            FillSQLParameters(paramkeys, paramvalues);

            if (paramkeys.Count > 0)
            {
                FilterParameters = new List<NamedValue>();
                for (int i = 0; i < paramkeys.Count; i++)
                {
                    // Each pair keeps its position as its index.
                    FilterParameters.Add(new NamedValue(i, paramkeys[i].ToString(), paramvalues[i]));
                }
            }

            RibbonFilters = new List<IpOfficeFilterLayout>();
            ToolWindowFilters = new List<IpOfficeFilterLayout>();

            // Checked items keep their values; unchecked items with a default keep only their
            // identity.
            foreach (IRadFilterViewItem filter in FilterView.Filters)
            {
                if (filter.CheckedCount > 0)
                {
                    var filterLayout = new IpOfficeFilterLayout
                    {
                        Identity = filter.Identity,
                        StringValues = ((System.Collections.Generic.List<object>)filter.GetRawValues()).Select(i => i.ToString()).ToList()
                    };
                    ToolWindowFilters.Add(filterLayout);
                }
                else
                {
                    if (filter.HasDefaultValue)
                    {
                        var filterLayout = new IpOfficeFilterLayout
                        {
                            Identity = filter.Identity
                        };
                        ToolWindowFilters.Add(filterLayout);
                    }
                }
            }

            // Records the identity of every checked ribbon entry among the groups' direct items
            // and dropdown entries.
            foreach (Rad3RibbonTab tab in RibbonTabs)
            {
                foreach (RadRibbonBarGroup g in tab.RibbonGroups)
                {
                    foreach (RadItem item in g.Items)
                    {
                        RadDropDownButtonElement dropdownelement = item as RadDropDownButtonElement;
                        if (dropdownelement != null)
                        {
                            foreach (RadItem radio in dropdownelement.Items)
                            {
                                AddFilter(null, RibbonFilters, radio);
                            }
                        }
                        else AddFilter(null, RibbonFilters, item);
                    }
                }
            }
        }

        /// <summary>
        /// Audit columns are always read-only, matched case-insensitively. "Closed", matched
        /// exactly, is read-only when closing is not allowed. Everything else is decided by the
        /// child program when one is given, otherwise by this program.
        /// </summary>
        internal bool IsColumnReadOnly(string column, MyjalvoTraSystem childProgram = null)
        {
            string name = column.ToLower();
            if (name.Equals("lastedit") ||
                name.Equals("created") ||
                name.Equals("createduser") ||
                name.Equals("lastedituser"))
            {
                return true;
            }
            else if (column == "Closed" && !Helper.IsCloseAllowed())
            {
                return true;
            }
            else
            {
                var checkProgram = program;
                if(childProgram!=null)
                {
                    checkProgram = childProgram;
                }
                return checkProgram.IsColumnReadOnly(column, MainProgram);
            }
        }

        internal void FillSQLParameters(List<object> paramkeys, List<object> paramvalues)
        {
            if (FilterParameters != null && bFirstTimeForFilterParameters)
            {
                foreach (NamedValue nv in FilterParameters)
                {
                    paramkeys.Add(nv.Name);
                    paramvalues.Add(nv.Value);
                }
                bFirstTimeForFilterParameters = false;
            }
            else
            {
                bFirstTimeForFilterParameters = false;

                foreach (Rad3RibbonTab tab in RibbonTabs)
                {
                    foreach (RadRibbonBarGroup g in tab.RibbonGroups)
                    {
                        foreach (RadItem item in g.Items)
                        {
                            RadDropDownButtonElement dropdownelement = item as RadDropDownButtonElement;
                            if (dropdownelement != null)
                            {
                                foreach (RadItem radio in dropdownelement.Items)
                                {
                                    AddFilterParameter(paramkeys, paramvalues, radio);
                                }
                            }
                            else
                            {
                                AddFilterParameter(paramkeys, paramvalues, item);
                            }
                        }
                    }
                }
            }
        }

        private void AddFilterParameter(List<object> paramkeys, List<object> paramvalues, RadItem item)
        {
            MyjalvoTraRibbon ribbon = item.Tag as MyjalvoTraRibbon;

            if (ribbon != null && IsChecked(item) && ribbon.ColumnType == EnumColumntypes.Filter && !string.IsNullOrWhiteSpace(ribbon.Command))
            {
                foreach (Match m in regexparam.Matches(ribbon.Command))
                {
                    string col = m.Value.Replace("@Row_", "");
                    DataRow drSelected = MdiChild.SelectedRow;
                    paramkeys.Add(m.Value);
                    if (drSelected != null)
                    {
                        paramvalues.Add(drSelected[col]);
                    }
                    else
                    {
                        paramvalues.Add(null);
                    }
                }
            }
        }

        readonly Regex regexparam = new Regex(@"@Row_[A-Za-z]+");

        /// <summary>
        /// Checks program.CommandType against the WindowsForm value.
        /// </summary>
        public bool IsWindowsForm
        {
            get
            {
                return program.CommandType == (byte)Telerik.WinControls.UI.CommandType.WindowsForm;
            }
        }

        /// <summary>
        /// The filter view is always updated for the new company. Unless the program has no company
        /// filter, every company-filtered ribbon combo is rebound with EnableEdit raised, but only
        /// when at least one ribbon filter combo is company-filtered.
        /// </summary>
        internal void OnCompanyChanged()
        {
            if (program == null) return;

            if (this.FilterView != null)
            {
                this.FilterView.UpdateFilters(program);
            }

            if (program.NoCompanyFilter.HasValue && program.NoCompanyFilter.Value)
                return;

            if (ContainsCompanySpecificCombo())
            {
                program.ClearTableEditData();
                EnableEdit++;
                foreach (RadDropDownListElement element in comboDropDownList)
                {
                    MyjalvoTraCombo combo = element.Tag as MyjalvoTraCombo;
                    if (combo != null && (!combo.NoCompanyFilter.HasValue || !combo.NoCompanyFilter.Value))
                    {
                        DataTable dt = MyjalvoTraSystemWrapper.GetComboSources(program).Tables[combo.ColumnName];
                        element.DataSource = new DataView(dt);
                    }
                }
                EnableEdit--;
            }
        }

        /// <summary>
        /// True when a ribbon filter combo is tagged with a combo that does not opt out of company
        /// filtering.
        /// </summary>
        private bool ContainsCompanySpecificCombo()
        {
            foreach (RadDropDownListElement element in comboDropDownList)
            {
                MyjalvoTraCombo combo = element.Tag as MyjalvoTraCombo;
                if (combo != null && combo.IsRibbonFilter && (!combo.NoCompanyFilter.HasValue || !combo.NoCompanyFilter.Value))
                {
                    return true;
                }
            }
            return false;
        }

        internal AttachedFileId GetAttachedFileId()
        {
            if (MdiChild is frmRadTableEdit)
            {
                // For table-edit children, a new object is made whenever the selected id changes.
                // It uses the table name configured for the matching program, or
                // "jalvoTraAttachedFiles".
                if (AttachFileId == null || AttachFileId.Id != MdiChild.SelectedRowId)
                {
                    // Name of the attachment table used when the program does not configure its
                    // own.
                    string tableName = "jalvoTraAttachedFiles";
                    var erp = Helper.loginResult.jalvoTras.FirstOrDefault(x => x.MenuName == MdiChild.Program.MenuName && x.SQLName.ToLower() == MdiChild.Program.SQLName.ToLower());
                    if (erp != null)
                    {
                        if (erp.AttachedFileTableName != null)
                            tableName = erp.AttachedFileTableName;
                    }
                    AttachFileId = new AttachedFileId(MdiChild.SelectedRowId, MdiChild.SelectedRow, tableName);
                }
            }
            else
            {
                // Other children build the object once. When it still has Id -1 and a row is now
                // selected, it takes that row's id and gets an item list if it lacks one; after
                // that it is not replaced when the row changes.
                if (AttachFileId == null)
                {
                    AttachFileId = new AttachedFileId(MdiChild.SelectedRowId, (string)null);
                }
                else if (AttachFileId.Id == -1 && MdiChild.SelectedRowId != -1)
                {
                    AttachFileId.Id = MdiChild.SelectedRowId;
                    if (AttachFileId.dataItems == null)
                    {
                        AttachFileId.dataItems = new List<AttachedFileDataItem>();
                    }
                }
            }
            return AttachFileId;
        }

        /// <summary>
        /// Null when no row is selected or its id is -1. Non-table-edit children without a
        /// controller clone the main instance's controller for the same program object. The
        /// controller is created, or moved to the new record with LastRecordId remembered, and its
        /// notes are filled again on every call.
        /// </summary>
        public ERPNote.ERPNoteController GetERPNoteController()
        {
            if (MdiChild.SelectedRow == null || MdiChild.SelectedRowId == -1)
            {
                return null;
            }
            else
            {
                if (!(MdiChild is frmRadTableEdit) && _noteController == null)
                {
                    var p = RadMain.Instance.hOpenPrograms.Where(x => x.program == program && x.MainProgram).FirstOrDefault();
                    if (p != null)
                    {
                        if (p._noteController != null)
                            _noteController = p._noteController.Clone;
                    }
                }

                if (_noteController == null)
                {
                    _noteController = new ERPNote.ERPNoteController(program.ID, MdiChild.SelectedRowId);
                }
                else if (_noteController.RecordId != MdiChild.SelectedRowId)
                {
                    _noteController.LastRecordId = _noteController.RecordId;
                    _noteController.RecordId = MdiChild.SelectedRowId;
                }

                _noteController.FillNotes(MdiChild.SelectedRow);

                return _noteController;
            }
        }

        /// <summary>
        /// Does not create the ribbon class; nothing happens until it exists.
        /// </summary>
        internal void OnCustomSearch()
        {
            if (ribclass != null)
                ribclass.OnCustomSearch();
        }

        #region Wait Icon

        /// <summary>
        /// Every 250 ms while the program is executing, the dock icon flips between the program
        /// image and the hourglass. When not executing, the tick changes nothing until HideWaitIcon
        /// stops the timer.
        /// </summary>
        private void timIconChange_Tick(object sender, EventArgs e)
        {
            if (IsExecuting)
            {
                DockWindow dock = GetDockWindow();
                var img = program.GetProgramImage();

                if (dock != null)
                {
                    if (isIconWait)
                    {
                        dock.Image = img;
                    }
                    else
                    {
                        SetDockHourglassIcon(dock, img?.Size);
                    }
                }
                isIconWait = !isIconWait;
            }
        }
        System.Windows.Forms.Timer timIconChange = null;
        bool isIconWait = false;

        /// <summary>
        /// Records the start time on every call, but sets the hourglass only once, and only if a
        /// dock window is found. The timer is created once and reused. isIconWait starts true, so
        /// the first tick shows the program image and the next the hourglass.
        /// </summary>
        public void ShowWaitIcon()
        {
            this.StartTime = Environment.TickCount;
            if (!IsWaitIconVisible)
            {
                DockWindow dock = GetDockWindow();
                if (dock != null)
                {
                    IsWaitIconVisible = true;
                    var img = program.GetProgramImage();
                    SetDockHourglassIcon(dock, img?.Size);
                }
            }

            if (this.timIconChange == null)
            {
                this.timIconChange = new System.Windows.Forms.Timer();
                this.timIconChange.Interval = 250;
                this.timIconChange.Tick += new System.EventHandler(this.timIconChange_Tick);
            }
            this.isIconWait = true;
            this.timIconChange.Start();
        }

        /// <summary>
        /// Images taller than 16 pixels get the 32-pixel hourglass; a smaller or missing image gets
        /// the 16-pixel one.
        /// </summary>
        private static void SetDockHourglassIcon(DockWindow dock, Size? size)
        {
            if (size != null && size.Value.Height > 16)
            {
                dock.Image = jalvoTra.Properties.Resources.Hourglass_32x;
            }
            else
            {
                dock.Image = jalvoTra.Properties.Resources.Hourglass_16x;
            }
        }

        public bool IsWaitIconVisible = false;

        private DockWindow GetDockWindow()
        {
            if (MdiChild != null)
                return MdiChild.GetDocTarget();
            return null;
        }

        /// <summary>
        /// Milliseconds from Environment.TickCount at the last ShowWaitIcon, passed to ShowLoadTime
        /// when the icon is hidden.
        /// </summary>
        int StartTime = 0;

        /// <summary>
        /// The reset is posted to the main window's thread with BeginInvoke, so it can be called
        /// from any thread and runs later. If no dock is found, IsWaitIconVisible stays true.
        /// </summary>
        public void HideWaitIcon()
        {
            if (IsWaitIconVisible)
            {
                RadMain.Instance.BeginInvoke((MethodInvoker)(() =>
                {
                    if (timIconChange != null)
                        timIconChange.Stop();
                    DockWindow dock = GetDockWindow();
                    if (dock != null)
                    {
                        dock.Image = program.GetProgramImage();
                        IsWaitIconVisible = false;
                    }
                    RadMain.Instance.ShowLoadTime(StartTime);
                }));
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Runs the SQL commands stored for the program and event (table jalvoTraCommands, in Sort
        /// order) with the default parameters; "@Id" is bound from the selected row when the
        /// command names it. A command that returns 0/false, or fails, stops the rest and gives
        /// false, so a BeforeOpen command can stop the open.
        /// </summary>
        public async Task<bool> LoadAndExecuteCommands(bool showErrors, CommandEvent commandEvent, MyjalvoTraSystem jalvoTra, bool showWaitIcon = true)
        {
            // With no program there is nothing to run, so opening is allowed.
            if (jalvoTra == null)
                return true;

            if (showWaitIcon)
                ShowWaitIcon();
            try
            {
                // Read on the calling thread so the background task does not touch the child form.
                DataRow selectedRow = MdiChild?.SelectedRow;
                return await Task.Run(() =>
                {
                    DataTable commands = MDIMain.GetDataTable("select Command from jalvoTraCommands with (nolock) where jalvoTraId = @programid and EventId = @eventid order by Sort",
                        "@programid", jalvoTra.ID, "@eventid", (int)commandEvent);
                    foreach (DataRow row in commands.Rows)
                    {
                        string command = row["Command"] as string;
                        if (string.IsNullOrWhiteSpace(command))
                            continue;

                        object[] parameters = command.Contains("@Id") && selectedRow != null
                            ? Helper.GetDefaultParametersWithExtra("@Id", selectedRow["Id"])
                            : Helper.GetDefaultParameters().ToArray();
                        object result = Helper.ExecuteScalar(command, parameters);
                        // Only a "0" or a case-insensitive "false" stops the run. Null, DBNull,
                        // "1" or any other text lets the next command run.
                        if (result != null && result != DBNull.Value && (result.ToString() == "0" || result.ToString().Equals("false", StringComparison.OrdinalIgnoreCase)))
                            return false;
                    }
                    return true;
                });
            }
            catch (Exception ex)
            {
                // A failure inside the task is rethrown by the await and ends here, so it returns
                // false as well. The finally block still hides the icon.
                if (showErrors)
                    Helper.ShowException(ex);
                return false;
            }
            finally
            {
                if (showWaitIcon)
                    HideWaitIcon();
            }
        }

        #endregion

        #region Widgets

        /// <summary>
        /// Program-level switch checked by the combo handlers and by OnSelectedRowChanged when
        /// enabling combos.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Loads widgets on first read, and only for main programs. Each control is created from
        /// its class name, and its Tag is the deserialized Parameter of the first program widget
        /// entry with the same ID.
        /// </summary>
        public List<Rad3Widget> Widgets
        {
            get
            {
                if (_widgets.Count == 0 && MainProgram)
                {
                    _widgets = GetProgramWidgets(this.program);
                    foreach (Rad3Widget widget in _widgets)
                    {
                        string param = this.program.Widgets
                            .Where(t => t.WidgetControlID == widget.ID)
                            .FirstOrDefault().Parameter;
                        widget.Control = FormLoader.CreateObject(widget.ClassName) as System.Windows.Forms.Control;
                        widget.Control.Tag = WidgetHelper.Deserialize(param);
                    }
                }

                return _widgets;
            }
        }

        private List<Rad3Widget> _widgets = new List<Rad3Widget>();

        /// <summary>
        /// Returns the widgets from RadMain.Widgets whose IDs appear in the program's widget list,
        /// or an empty list when it has none.
        /// </summary>
        private List<Rad3Widget> GetProgramWidgets(MyjalvoTraSystem program)
        {
            List<Rad3Widget> widgets = new List<Rad3Widget>();
            if (program.Widgets == null)
            {
                return widgets;
            }
            return RadMain.Widgets.Where(x => program.Widgets.Select(w => w.WidgetControlID).ToList().Contains(x.ID)).ToList();
        }

        /// <summary>
        /// The first child program found is kept and returned on later calls, even when a different
        /// program is passed.
        /// </summary>
        MyjalvoTraSystem _childprogram = null;
        public MyjalvoTraSystem GetChildProgram(MyjalvoTraSystem program)
        {
            if (program != null && program.ChildTableID.HasValue)
            {
                if (_childprogram == null)
                    _childprogram = Helper.loginResult.jalvoTras.FirstOrDefault(f => f.ID == program.ChildTableID.Value);
                return _childprogram;
            }
            return null;
        }

        /// <summary>
        /// Returns the child program only when the grid's current row is at a hierarchy level above
        /// 0, and null for top-level rows or when there is no current row.
        /// </summary>
        public MyjalvoTraSystem GetChildProgramIfBelongViewActive(MyjalvoTraSystem program, RadGridView gridView)
        {
            MyjalvoTraSystem result = null;

            if (gridView != null && gridView.CurrentRow != null)
            {
                result = gridView.CurrentRow.HierarchyLevel == 0 ? null : GetChildProgram(program);
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Pairs an event source with the exact delegate attached to it, so Dispose can remove a
        /// lambda handler and release both.
        /// </summary>
        private class AnonymousEventHandler
        {
            public object obj;
            public object del;

            public AnonymousEventHandler(object obj, object del)
            {
                this.obj = obj;
                this.del = del;
            }
        }
    }
}
