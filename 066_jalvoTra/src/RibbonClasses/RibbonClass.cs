/*
 * Base for ribbon handlers that each serve one program window. It holds RadProgram and a buttons
 * map, and declares abstract and virtual hooks for commands, row selection, data refresh, binding
 * and saving. Subclasses use its helpers to enable, hide or toggle ribbon buttons by command name
 * and to ask the program's MDI child to refresh or save. Plain buttons are looked up by
 * lower-cased command and split-menu items by a case-insensitive key. When AllowRefresh is false,
 * the refresh and save helpers return at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.WinControls;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI;
using Telerik.WinControls.Primitives;
using System.Data;
using System.Windows.Forms;
using WebOrderModel;
using Translations;

namespace jalvoTra.RibbonClasses
{
    public abstract class RibbonClass
    {
        /// <summary>
        /// Keys are compared case-sensitively, and every lookup lowers the command first, so
        /// buttons must be stored under lower-case keys to be found.
        /// </summary>
        private Dictionary<string, RadButtonElement> _buttons = new Dictionary<string, RadButtonElement>();
        /// <summary>
        /// Case-insensitive map from command to menu item. SetCommandVisibility reaches it only
        /// when buttons has no entry for the lower-cased command.
        /// </summary>
        private Dictionary<string, SplitMenuItem> SplitButtons { get; set; } = new Dictionary<string, SplitMenuItem>(StringComparer.OrdinalIgnoreCase);
        public Rad3Program _radProgram;
        public bool isNew;

        public RibbonClass()
        {
            Items = new Dictionary<string, object>();
        }

        /// <summary>
        /// RadProgramChanged fires only when a different instance is assigned, and this includes
        /// null during Dispose.
        /// </summary>
        public Rad3Program RadProgram
        {
            get
            {
                return _radProgram;
            }
            set
            {
                if (_radProgram != value)
                {
                    _radProgram = value;
                    if (RadProgramChanged != null)
                    {
                        RadProgramChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Raised from the RadProgram setter; stays unset unless a subclass subscribes.
        /// </summary>
        protected event Action RadProgramChanged;

        /// <summary>
        /// When false, OnSave, OnRefresh, SaveChanges and RefreshOrClose return without doing
        /// anything.
        /// </summary>
        public bool AllowRefresh = true;

        /// <summary>
        /// True only while SetToggleButtonState changes a toggle's state. A finally block resets
        /// it, even when that change throws.
        /// </summary>
        public bool DisableEvent = false;

        public virtual void OnSplitButtonClicked(string dropdownbuttonname) { }
        public virtual void OnNew() { }

        public abstract void OnCommand(WebOrderModel.MyjalvoTraRibbon command);

        public abstract void OnSelectedRowChanged();

        public DataRow SelectedRow = null;
        public List<DataRow> SelectedRows = null;

        public Dictionary<string, RadButtonElement> buttons
        {
            get { return _buttons; }
            set { _buttons = value; }
        }

        /// <summary>
        /// A second item registered for the same command replaces the first.
        /// </summary>
        public void AddSplitButtonMenuItem(string command, RadMenuItem item, RadDropDownButtonElement parent)
        {
            SplitButtons[command] = new SplitMenuItem()
            {
                Item = item,
                ParentButton = parent
            };
        }

        public Dictionary<string, object> Items { get; set; }

        public virtual bool HasCustomSearch { get { return false; } }
        public virtual string CustomSearchFilter { get { return null; } }

        /// <summary>
        /// The default custom search only refreshes the window, with ByProgram as the reason.
        /// </summary>
        internal virtual void OnCustomSearch()
        {
            OnRefresh(ipoRefreshReason.ByProgram);
        }

        #region Disposing Routine

        /// <summary>
        /// Setting RadProgram to null raises RadProgramChanged when the previous value was not
        /// null. The button and item maps are emptied, not replaced.
        /// </summary>
        public virtual void Dispose()
        {
            RadProgram = null;
            SelectedRow = null;
            buttons.Clear();
            Items.Clear();
        }

        #endregion

        /// <summary>
        /// The base ignores datasource and only asks the MDI child to save.
        /// </summary>
        public virtual void OnSave(object datasource)
        {
            if (!AllowRefresh) return;
            RadProgram.MdiChild.OnSave();
        }

        public void OnRefresh(ipoRefreshReason reason)
        {
            if (!AllowRefresh) return;
            RadProgram.MdiChild.OnRefresh(reason);
        }

        /// <summary>Refreshes the program's window as asked for by the program (as MdiChild.OnRefresh()).</summary>
        public void OnRefresh() => OnRefresh(ipoRefreshReason.ByProgram);

        /// <summary>
        /// Saves only when the MDI child reports pending changes. It passes null because the base
        /// OnSave does not read its argument.
        /// </summary>
        public void SaveChanges()
        {
            if (!AllowRefresh) return;
            if (RadProgram.MdiChild.HasChanges) OnSave(null);
        }

        /// <summary>
        /// A main program refreshes in place. Any other program refreshes all windows through
        /// Helper and then closes its own document window if it still has a child and a target.
        /// </summary>
        public void RefreshOrClose()
        {
            if (!AllowRefresh) return;
            if (RadProgram == null) return;
            if (RadProgram.MainProgram) OnRefresh(ipoRefreshReason.ByProgram);
            else
            {
                Helper.RefreshAllWindows(RadProgram.MdiChild);
                if (RadProgram != null && RadProgram.MdiChild != null && RadProgram.MdiChild.GetDocTarget() != null) RadProgram.MdiChild.GetDocTarget().Close();
            }
        }

        /// <summary>
        /// Unknown commands are ignored. The command is trimmed and lower-cased before lookup.
        /// </summary>
        public void SetCommandButtonBackcolor(string command, System.Drawing.Color backcolor)
        {
            command = command.Trim().ToLower();
            if (buttons.ContainsKey(command))
            {
                buttons[command].BackColor = backcolor;
            }
        }

        public void SetCommandVisibility(string command, bool enabled)
        {
            SetCommandVisibility(command, enabled, false);
        }

        /// <summary>
        /// Does nothing for users with read-only access. For a plain button, enabled sets Enabled,
        /// and with alsohidecontrol it also sets visibility. When every child of the button's
        /// StackLayoutPanel is collapsed, the enclosing RadRibbonBarGroup is collapsed too; this
        /// method never makes that group visible again.
        /// </summary>
        public void SetCommandVisibility(string command, bool enabled, bool alsohidecontrol)
        {
            if (Helper.loginResult.UserLogin.ReadOnlyAccess) return;
            command = command.Trim();
            if (buttons.ContainsKey(command.ToLower()))
            {
                command = command.ToLower();
                buttons[command].Enabled = enabled;
                if (alsohidecontrol)
                {
                    try
                    {
                        buttons[command].Visibility = enabled ? ElementVisibility.Visible : ElementVisibility.Collapsed;
                    }
                    catch (Exception)
                    {
                        // Visibility can not be set for custom menu items because it is too early for that.
                    }

                    // Check if StackLayoutPanel does not have button children that are visible
                    // - if so toggle visibility on the parent group
                    var stackLayoutPanel = buttons[command].Parent as Telerik.WinControls.Layouts.StackLayoutPanel;
                    if (
                        stackLayoutPanel != null &&
                        stackLayoutPanel.Children.All(b => b.Visibility == ElementVisibility.Collapsed)
                        )
                    {
                        var parentGroup = FindParentControlOfType<RadRibbonBarGroup>(buttons[command]);
                        if (parentGroup != null && parentGroup is RadRibbonBarGroup)
                        {
                            parentGroup.Visibility = ElementVisibility.Collapsed;
                        }
                    }
                }
            }
            else if (SplitButtons.ContainsKey(command))
            {
                var menuItem = SplitButtons[command];
                var allSplitButtons = SplitButtons.Where(item => item.Value.ParentButton == menuItem.ParentButton).Select(x => x.Value.Item);
                if (enabled)
                {
                    menuItem.ParentButton.Enabled = true;
                    menuItem.ParentButton.Visibility = ElementVisibility.Visible;
                    menuItem.ParentButton.DropDownMenu.Enabled = true;
                    menuItem.Item.Enabled = true;
                    menuItem.Item.Visibility = ElementVisibility.Visible;
                }
                else
                {
                    menuItem.Item.Enabled = false;
                    // Disable parent if all items are disabled
                    if (allSplitButtons.All(x => x.Enabled == false))
                    {
                        menuItem.ParentButton.Enabled = false;
                        menuItem.ParentButton.DropDownMenu.Enabled = false;
                    }

                    if (alsohidecontrol)
                    {
                        menuItem.Item.Visibility = ElementVisibility.Collapsed;
                        // Hide parent if all items are hidden
                        if (allSplitButtons.All(x => x.Visibility == ElementVisibility.Collapsed))
                        {
                            menuItem.ParentButton.Visibility = ElementVisibility.Collapsed;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Pairs a drop-down menu item with the drop-down button that holds it.
        /// </summary>
        private class SplitMenuItem
        {
            public RadMenuItem Item { get; set; }
            public RadDropDownButtonElement ParentButton { get; set; }
        }
        /// <summary>
        /// Unlike SetCommandVisibility, this ignores read-only access, leaves Enabled alone and
        /// does not trim the command. Unknown commands are ignored. The parent group changes only
        /// when every child of the panel is collapsed.
        /// </summary>
        public void SetCommandVisible(string command, bool visible)
        {
            if (!buttons.TryGetValue(command.ToLower(), out var button)) return;

            try
            {
                button.Visibility = visible ? ElementVisibility.Visible : ElementVisibility.Collapsed;
            }
            catch (Exception)
            {
                // Visibility can not be set for custom menu items because it is too early for that.
            }

            // Check if StackLayoutPanel does not have button children that are visible
            // - if so toggle visibility on the parent group
            var stackLayoutPanel = button.Parent as Telerik.WinControls.Layouts.StackLayoutPanel;
            if (
                stackLayoutPanel != null &&
                stackLayoutPanel.Children.All(x => x.Visibility == ElementVisibility.Collapsed)
                )
            {
                var parentGroup = FindParentControlOfType<RadRibbonBarGroup>(button);
                if (parentGroup != null && parentGroup is RadRibbonBarGroup)
                {
                    parentGroup.Visibility = visible ? ElementVisibility.Visible : ElementVisibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Walks up the Parent links starting from c itself, so c counts as a match. Returns the
        /// first element of type T, or null when it runs past the top.
        /// </summary>
        private Telerik.WinControls.RadElement FindParentControlOfType<T>(RadElement c)
        {
            if (c != null)
            {
                if (c is T)
                {
                    return c;
                }
                else
                {
                    return FindParentControlOfType<T>(c.Parent);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when the command is unknown or its button is not a toggle.
        /// </summary>
        public RadToggleButtonElement GetToggleButton(string command)
        {
            command = command.Trim().ToLower();
            if (buttons.ContainsKey(command))
            {
                return buttons[command] as RadToggleButtonElement;
            }

            return null;
        }

        /// <summary>
        /// Unknown commands and non-toggle buttons are ignored, and DisableEvent is then left
        /// unchanged.
        /// </summary>
        public void SetToggleButtonState(string command, bool toggle)
        {
            try
            {
                RadToggleButtonElement t = GetToggleButton(command);
                if (t == null)
                {
                    return;
                }
                DisableEvent = true;
                if (toggle)
                {
                    t.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
                }
                else
                {
                    t.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                }
            }
            finally
            {
                DisableEvent = false;
            }
        }

        /// <summary>
        /// Unknown commands and non-toggle buttons read as off.
        /// </summary>
        public bool GetToggleButtonState(string command)
        {
            RadToggleButtonElement t = GetToggleButton(command);
            if (t == null)
            {
                return false;
            }
            return t.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On;
        }

        /// <summary>
        /// Returns an empty string for an unknown command.
        /// </summary>
        public string GetCommandText(string command)
        {
            command = command.Trim().ToLower();
            if (buttons.ContainsKey(command))
            {
                return buttons[command].Text;
            }
            else
                return string.Empty;
        }

        public virtual void OnRefreshData() { }

        internal virtual void OnAfterRefreshData()
        {
        }

        public virtual void OnCompanyChanged()
        {
        }

        public virtual object GetDataSource()
        {
            return null;
        }

        /// <summary>
        /// CompanyFollowup and MobileSchedule override this and return true after writing the
        /// changes themselves. The base writes nothing and returns false.
        /// </summary>
        public virtual bool OnHandleSaveChanges(System.Data.DataSet dsChanged) { return false; }
        public virtual void OnHandleBeforeDatabind(MyTableEditData data) { }
        public virtual string GetRibbonFilters() { return null; }
        public virtual void OnUserDeletingRow(DataRow row) { }
        public virtual RowValidatorResult OnRowValidator(DataRow row) { return null; }
        public virtual void OnAfterSaveData(DataSet dsChanged) { }
        public virtual bool OnOpenForm() { return false; }

        public virtual void TranslateNow(System.Data.DataSet ds)
        {
        }
    } //end Object
}
