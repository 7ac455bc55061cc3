/*
 * Tests for the dependent product group dialog of a task step, run against the table store shared
 * through the shell fixture. Seed adds two product groups and one condition each for steps 901 and
 * 902, and a static flag makes that happen only once. Open builds the form over a repository for
 * one step and shows it, and Check ticks or clears a list item by its group name. Conditions reads
 * back the stored conditions as sorted (step, group) pairs so a save can be checked against the
 * exact rows expected.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using jalvoTra;
using jalvoTra.OrderFlow;
using Telerik.WinControls.UI;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The order flow's dependent product groups of a task step (frmDependentProductGroup with its
    /// OrderFlowConditionDBRepository, as the table editor opens it from a ProductGroupTasks row),
    /// read from and saved to the order service stand-in.
    /// </summary>
    [Collection("Shell")]
    public class DependentProductGroupTests
    {
        /// <summary>
        /// Static because xUnit makes a new instance for every test while the fixture's store keeps
        /// its rows, so seeding again would add duplicate groups and conditions.
        /// </summary>
        private static bool seeded;
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public DependentProductGroupTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        /// <summary>Step 901 depends on "Routers"; step 902 on "Switches".</summary>
        private void Seed()
        {
            if (seeded) return;
            seeded = true;
            // Every seeded row carries the operator id of the current login.
            int wlo = Helper.loginResult.System.WLOperatorId;
            store.AddRow("ProductGroups", new Dictionary<string, object> { ["ID"] = 61, ["Name"] = "Routers", ["WLOperatorId"] = wlo });
            store.AddRow("ProductGroups", new Dictionary<string, object> { ["ID"] = 62, ["Name"] = "Switches", ["WLOperatorId"] = wlo });
            store.AddRow("OrderFlowConditions", new Dictionary<string, object> { ["ID"] = 0, ["ProductGroupTaskId"] = 901, ["ProductGroupId"] = 61, ["ProductGroupName"] = "Routers", ["WlOperatorId"] = wlo });
            store.AddRow("OrderFlowConditions", new Dictionary<string, object> { ["ID"] = 0, ["ProductGroupTaskId"] = 902, ["ProductGroupId"] = 62, ["ProductGroupName"] = "Switches", ["WlOperatorId"] = wlo });
        }

        /// <summary>
        /// Only steps 901 and up are kept, so condition rows of other steps do not enter the
        /// comparison. Sorting makes the order of the rows in the store irrelevant: after the first
        /// test the result is (901,61), (901,62), (902,62).
        /// </summary>
        private (int Step, int Group)[] Conditions() => store.Snapshot(new[] { "OrderFlowConditions" }).Tables[0].Rows.Cast<DataRow>()
            .Select(r => ((int)r["ProductGroupTaskId"], (int)r["ProductGroupId"])).Where(c => c.Item1 >= 901).OrderBy(c => c).ToArray();

        private frmDependentProductGroup Open(int step)
        {
            Seed();
            var form = new frmDependentProductGroup(new OrderFlowConditionDBRepository(step));
            form.Show();
            return form;
        }

        private static void Check(frmDependentProductGroup form, string group, bool on)
        {
            var list = ScreenDriver.Control<CheckedListBox>(form, "chkListBoxProductGroups");
            // The item is found by its displayed name. A name missing from the list gives IndexOf
            // -1, and SetItemChecked then throws ArgumentOutOfRangeException.
            list.SetItemChecked(list.Items.Cast<ProductGroup>().Select(g => g.Name).ToList().IndexOf(group), on);
        }

        [Fact]
        public void The_steps_groups_are_ticked_and_a_further_group_is_saved()
        {
            using (new ScreenDriver(shell))
            using (var form = Open(901))
            {
                var list = ScreenDriver.Control<CheckedListBox>(form, "chkListBoxProductGroups");
                // Only the group already stored for step 901 is ticked when the form opens, so the
                // form has loaded that step's conditions.
                Assert.Equal(new[] { "Routers" }, list.CheckedItems.Cast<ProductGroup>().Select(g => g.Name));

                Check(form, "Switches", true);
                ScreenDriver.Control<RadButton>(form, "btnSave").PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                // Saving adds (901, 62), and step 902's condition is left as it was.
                Assert.Equal(new[] { (901, 61), (901, 62), (902, 62) }, Conditions());
            }
        }

        [Fact]
        public void Saving_without_a_change_saves_nothing_and_does_not_ask_for_a_refresh()
        {
            using (new ScreenDriver(shell))
            using (var form = Open(902))
            {
                var before = Conditions();
                ScreenDriver.Control<RadButton>(form, "btnSave").PerformClick();

                // Cancel is the result when nothing was changed, and the store's rows stay as they
                // were.
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
                Assert.Equal(before, Conditions());
            }
        }
    }
}
