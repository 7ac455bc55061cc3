/*
 * Drives SIPExtensionListViewModel, company 7's extension list, over the data
 * ExtensionSetup.Seeded puts in a StandIn. The tests cover loading and display names, saving
 * added, modified and deleted rows, numbering a new extension, filtering, and keeping a saved new
 * row once the filters are cleared. LoadData runs first in every test, because the other calls act
 * on the loaded SIPExtensions. ScriptedExtensionDialog answers the detail dialog that
 * HandleNewEvent opens.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SIPExtensionSystem.Presentation;
using WpfControls;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.SipExtensions
{
    public class SIPExtensionListViewModelTests
    {
        [Fact]
        public async Task Loading_sorts_extensions_by_number_and_fills_their_display_names()
        {
            using var standIn = ExtensionSetup.Seeded();
            var screen = ExtensionSetup.Screen(standIn);

            await screen.LoadData();

            // Extensions are compared as numbers, so 9 and 10 come before 100 and not in the text
            // order 10, 100, 9.
            Assert.Equal(new[] { "9", "10", "100" }, screen.SIPExtensions.Select(x => x.Extension));
            // The last row is extension 100 with employee 5, state 2 and phone type T46, each
            // shown through the seeded lists. Its account 42 resolves to the second company entry,
            // because the first is the empty one.
            var reception = screen.SIPExtensions[2];
            Assert.Equal(("Kim", "Open", "Yealink T46", screen.Companies[1].DisplayString),
                (reception.EmployeeName, reception.StateName, reception.PhoneTypeName, reception.AccountNumberName));
            // The state list starts with an empty entry, then lists the states by description
            // rather than by the seeded id order.
            Assert.Equal(new[] { "", "Active", "Open" }, screen.SIPExtensionStates.Select(x => x.Value));
            Assert.All(screen.SIPExtensions, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            // The counts are text: three rows, of which two count as active.
            Assert.Equal(("3", "2"), (screen.RowCountText, screen.ActiveCountText));
        }

        [Fact]
        public async Task Saving_sends_each_changed_row_by_its_state_and_keeps_the_returned_rows()
        {
            using var standIn = ExtensionSetup.Seeded();
            var screen = ExtensionSetup.Screen(standIn);
            await screen.LoadData();

            screen.SIPExtensions[2].Name = "Front desk";
            screen.SIPExtensions[2].ObjectState = ObjectState.Modified;
            screen.SIPExtensions[0].ObjectState = ObjectState.Deleted;
            // The added row has no id yet; the save gives it 4, the next after the seeded ids, and
            // the screen takes that id back.
            screen.SIPExtensions.Add(new SIPExtension { Company = 7, Extension = "11", StateId = 1, AccountNumber = -1, Night = true, ObjectState = ObjectState.Added });

            // Each row is sent according to its ObjectState: the modified row is updated, the
            // deleted row removed and the added row created.
            Assert.True(await screen.SaveData());

            // The client writes the DTO's own (Pascal case) names.
            var stored = standIn.Stored(ExtensionSetup.Path).OrderBy(x => (x["Id"] ?? x["id"]).ToString()).ToList();
            // Id 2 (extension 9) is gone, id 1 carries the new name, and id 4 is the added
            // extension 11. Ids are read under either casing because seeded items use camel case
            // and written items Pascal case.
            Assert.Equal(new[] { "1", "3", "4" }, stored.Select(x => (x["Id"] ?? x["id"]).ToString()));
            Assert.Equal(("Front desk", "11"), ((string)stored[0]["Name"], stored[2]["Extension"].ToString()));
            // The screen's list is replaced by the rows the save returned, sorted again by number,
            // and every row is back to Unchanged.
            Assert.Equal(new[] { "10", "11", "100" }, screen.SIPExtensions.Select(x => x.Extension));
            Assert.Equal((4, "Front desk"), (screen.SIPExtensions[1].Id, screen.SIPExtensions[2].Name));
            Assert.All(screen.SIPExtensions, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public async Task A_new_extension_takes_the_next_number_but_not_below_the_programs_start_number()
        {
            using var standIn = ExtensionSetup.Seeded();
            // The script accepts without editing, so each new row is added as the screen prepared
            // it.
            var screen = ExtensionSetup.Screen(standIn, new ScriptedExtensionDialog(_ => System.Windows.Forms.DialogResult.OK));
            await screen.LoadData();

            // Start 50 is below the highest number, 100, so the next number is 101. Start 500 is
            // above 101, so the start number wins and 500 is used.
            screen.ProgramDefinition = new ProgramDefinition { ExtensionStartNo = 50 };
            screen.HandleNewEvent();
            screen.ProgramDefinition = new ProgramDefinition { ExtensionStartNo = 500 };
            screen.HandleNewEvent();

            var added = screen.SIPExtensions.Skip(3).ToList();
            Assert.Equal(new[] { "101", "500" }, added.Select(x => x.Extension));
            // New rows take the screen's company 7 and the empty account −1.
            Assert.All(added, x => Assert.Equal((ObjectState.Added, 7, -1), (x.ObjectState, x.Company, x.AccountNumber)));
            // Each new row gets its own password of 32 lowercase hex digits.
            Assert.Matches("^[a-f0-9]{32}$", added[0].Password);
            Assert.NotEqual(added[0].Password, added[1].Password);
        }

        [Fact]
        public async Task Filtering_joins_the_rows_of_every_value_and_an_empty_value_means_none_set()
        {
            using var standIn = ExtensionSetup.Seeded();
            var screen = ExtensionSetup.Screen(standIn);
            await screen.LoadData();

            // The values of one key are joined: "" matches the rows without an employee and "5"
            // the row with employee 5, so all three rows show.
            screen.Filters = new Dictionary<string, List<string>> { ["EmployeeID"] = new List<string> { "", "5" } };
            screen.FilterData();
            Assert.Equal(new[] { "9", "10", "100" }, screen.SIPExtensions.Select(x => x.Extension));

            // Different keys must all match, so employee 5 with phone type T46 leaves only 100.
            // The phone type value is given in single quotes.
            screen.Filters = new Dictionary<string, List<string>> { ["EmployeeID"] = new List<string> { "5" }, ["PhoneType"] = new List<string> { "'T46'" } };
            screen.FilterData();
            Assert.Equal(new[] { "100" }, screen.SIPExtensions.Select(x => x.Extension));
        }

        [Fact]
        public async Task A_saved_new_extension_is_still_listed_when_the_filters_are_cleared()
        {
            using var standIn = ExtensionSetup.Seeded();
            // The script sets StateId 1 before accepting, so the new row is saved with a state.
            var screen = ExtensionSetup.Screen(standIn, new ScriptedExtensionDialog(x => { x.StateId = 1; return System.Windows.Forms.DialogResult.OK; }));
            await screen.LoadData();
            // An empty ProgramDefinition sets no higher start, so the new row takes 101, one above
            // the highest number.
            screen.ProgramDefinition = new ProgramDefinition();
            screen.HandleNewEvent();

            Assert.True(await screen.SaveData());
            screen.Filters = new Dictionary<string, List<string>>();
            screen.FilterData();

            // The saved row must join the data the filters work on, so clearing them lists it
            // after the three loaded rows.
            Assert.Equal(new[] { "9", "10", "100", "101" }, screen.SIPExtensions.Select(x => x.Extension));
        }
    }
}
