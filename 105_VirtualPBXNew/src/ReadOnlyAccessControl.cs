/*
 * Disables input controls on a form when the logged-in user has read-only access, recursing into
 * nested containers, skipping buttons whose name contains "cancel" in any letter case, and making
 * grids read-only instead of disabled. It also offers helpers to test for and toggle context menu
 * items by name.
 */
using jalvoTra;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using System.Collections;
using Telerik.WinControls.UI.Docking;

namespace VirtualPBXNew
{
    public class ReadOnlyAccessControl
    {
        internal static bool IsReadOnlyAccess()
        {

            // Read on every call, so a change to the login result takes effect on the next call.
            return Helper.loginResult.UserLogin.ReadOnlyAccess;

        }
        internal static void FormControlsEnabledState(Form sForm)
        {
            ControlsEnabledChanging(Helper.GetControls(sForm));
        }

       

        public static void ControlsEnabledChanging(IEnumerable<Control> controls)
        {

            if (IsReadOnlyAccess())
            {
                foreach (Control c in controls)
                {
                   // Container types are not disabled themselves; their children are processed
                   // instead, so the container stays usable while its fields are locked.
                   if (c == null || c is RadPageView || c is RadPageViewPage || c is RadDock || c is DocumentContainer || c is RadPageViewPage || c is DocumentTabStrip || c is DocumentWindow || c is Panel || c is RadPanel)
                    {
                        ControlsEnabledChanging(GetControls(c));
                    }
                    else if ((c is RadButton || c is System.Windows.Forms.Button) && c.Name.ToLower().Contains("cancel"))
                        continue;
                    else if (c is RadGridView)
                    {


                        // Grid columns are made read-only instead of disabling the grid, so the
                        // grid itself stays enabled; column widths are then refit to all cell
                        // contents.
                        RadGridView grid = ((RadGridView)c);

                        foreach (GridViewDataColumn col in grid.Columns)
                            col.ReadOnly = true;

                        grid.BestFitColumns(BestFitColumnMode.AllCells);
                    }

                    else
                    {
                        // Only enabled controls are touched; inside this branch the assignment
                        // always sets false.
                        if (c.Enabled)
                        {
                            c.Enabled = !IsReadOnlyAccess();

                        }
                    }
                }
            }
        }

        public static IEnumerable<Control> GetControls(Control ctl)
        {
            return Helper.GetControls(ctl.Controls);
        }

        public static void MenuItemEnabledChanged(Control.ControlCollection controls)
        {
        }

        static bool IsNothingContextMenuItem(ContextMenu contextMenu, string ItemName)
        {
            return (contextMenu.MenuItems[ItemName] == null);

        }

        public static void SetEnableMenuItem(ContextMenu ctx, string ItemName, bool enable)
        {

                // An unknown ItemName makes the lookup null and this line throw;
                // IsNothingContextMenuItem tests for that case.
                ctx.MenuItems[ItemName].Enabled = enable;
           
        }
    }
}
