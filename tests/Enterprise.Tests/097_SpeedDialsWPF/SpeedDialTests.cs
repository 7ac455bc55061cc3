/*
 * Tests the speed dial, phone book and extension list screens of SpeedDialsWPF, and the history
 * clients, against an HTTP service that each test seeds through setup.StandIn. Each test loads a
 * screen, changes rows or drives the edit dialog through setup.Dialogs, and then checks both what
 * the service stored and the state each row is left in. The row states (Unchanged, Modified,
 * Added, Deleted) decide what a save sends. Errors from a refused save are collected in
 * setup.Errors.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CommonDTO.Filters;
using SpeedDialsWPF.Presentations;
using WpfControls;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.SpeedDials
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own SpeedDialSetup, and
    /// Dispose releases it afterwards.
    /// </summary>
    public class SpeedDialTests : IDisposable
    {
        private readonly SpeedDialSetup setup = new SpeedDialSetup();

        public void Dispose() => setup.Dispose();

        /// <summary>
        /// Seeds company 3 with phone book 7 "Sales" and two dials. Dial 1 points at book 7. Dial 2
        /// has no speedDialPhoneBookId, so its book name must come back null.
        /// </summary>
        private SpeedDialSetup WithBooksAndDials()
        {
            setup.StandIn.Seed(SpeedDialSetup.Contact + "/SpeedDialPhoneBooks/3", new { id = 7, company = 3, name = "Sales" });
            setup.StandIn.Seed(SpeedDialSetup.Contact + "/SpeedDials/3",
                new { id = 1, company = 3, extension = 200, name = "Anna", number = "555", speedDialPhoneBookId = 7 },
                new { id = 2, company = 3, extension = 201, name = "Bo", number = "556" });
            return setup;
        }

        [Fact]
        public async Task Loading_the_speed_dials_names_their_phone_books_and_marks_them_unchanged()
        {
            var screen = WithBooksAndDials().SpeedDialList();

            await screen.LoadData();

            // The m suffix makes the expected extensions decimal, to match Extension, and the null
            // is cast so the tuple's type can be inferred.
            Assert.Equal(new[] { (1, 200m, "Anna", "Sales"), (2, 201m, "Bo", (string)null) },
                screen.SpeedDials.Select(x => (x.Id, x.Extension, x.Name, x.SpeedDialPhoneBookName)));
            Assert.All(screen.SpeedDials, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            Assert.Empty(setup.Errors.Shown);
        }

        [Fact]
        public async Task Saving_sends_updates_and_deletes_and_keeps_the_servers_copy()
        {
            var screen = WithBooksAndDials().SpeedDialList();
            await screen.LoadData();
            screen.SpeedDials.Single(x => x.Id == 1).Number = "999";
            screen.SpeedDials.Single(x => x.Id == 2).ObjectState = ObjectState.Deleted;

            // Dial 1 is Modified and dial 2 is Deleted, so the save has both an update and a
            // delete to send.
            Assert.True(await screen.SaveData());

            // Exactly one stored entry is allowed, the update of dial 1. Value reads its fields as
            // text, hence "1" rather than 1.
            var stored = Assert.Single(setup.StandIn.Stored(SpeedDialSetup.Contact + "/SpeedDials"));
            Assert.Equal(("1", "999"), (SpeedDialSetup.Value(stored, "id"), SpeedDialSetup.Value(stored, "number")));
            // The deleted row has left the list. The remaining row is relabelled with its book
            // name and reset to Unchanged.
            var kept = Assert.Single(screen.SpeedDials);
            Assert.Equal(("999", "Sales", ObjectState.Unchanged), (kept.Number, kept.SpeedDialPhoneBookName, kept.ObjectState));
        }

        [Fact]
        public async Task A_refused_save_shows_the_errors_by_name_and_id_and_keeps_the_edit()
        {
            var screen = WithBooksAndDials().SpeedDialList();
            await screen.LoadData();
            // Someone else removes speed dial 2 meanwhile, so the service refuses its update.
            (await new HttpClient().DeleteAsync($"http://127.0.0.1:{setup.StandIn.Host.Port}{SpeedDialSetup.Contact}/SpeedDials/3/2")).EnsureSuccessStatusCode();
            // Index 1 is Bo (id 2), in the load order checked in the first test.
            screen.SpeedDials[1].Extension = 202;

            Assert.False(await screen.SaveData());

            // Shown holds one entry: the errors keyed by "name - id", and here the only error is
            // the service's 404 for Bo.
            var error = Assert.Single(Assert.Single(setup.Errors.Shown)["Bo - 2"]);
            Assert.Equal(404, error.ErrorCode);
            // A refused save keeps the row Modified, so the edit can be saved again.
            Assert.Equal(ObjectState.Modified, screen.SpeedDials[1].ObjectState);
        }

        /// <summary>
        /// With no start, the next extension is the highest loaded one plus one: 201 + 1 = 202.
        /// With start 300, which is above 202, the new dial gets 300.
        /// </summary>
        [Theory]
        [InlineData(null, 202)]
        [InlineData(300, 300)]
        public async Task A_new_speed_dial_takes_the_next_extension_but_not_below_the_start(int? start, int expected)
        {
            var screen = WithBooksAndDials().SpeedDialList();
            await screen.LoadData();
            screen.ProgramDefinition = new ProgramDefinition { ExtensionStartNo = start };
            // The Edit hook acts as the user's dialog input and picks book 7, so the added row
            // must be named "Sales".
            setup.Dialogs.Edit = x => ((SpeedDial)x).SpeedDialPhoneBookId = 7;

            screen.HandleNewEvent();

            var added = screen.SpeedDials.Last();
            Assert.Equal((expected, ObjectState.Added, "Sales"), ((int)added.Extension, added.ObjectState, added.SpeedDialPhoneBookName));
        }

        [Fact]
        public async Task A_cancelled_edit_restores_the_row_and_its_state()
        {
            var screen = WithBooksAndDials().SpeedDialList();
            await screen.LoadData();
            setup.Dialogs.Edit = x => ((SpeedDial)x).Name = "Changed";
            setup.Dialogs.Answer = System.Windows.Forms.DialogResult.Cancel;

            screen.RowDoubleClick(screen.SpeedDials[0]);

            Assert.Equal(("Anna", ObjectState.Unchanged), (screen.SpeedDials[0].Name, screen.SpeedDials[0].ObjectState));
        }

        [Fact]
        public async Task Creating_a_phone_book_replaces_it_with_the_servers_copy()
        {
            // No phone books are seeded, so the list starts empty and the new book is its only
            // row.
            var screen = setup.PhoneBookList();
            await screen.LoadData();
            setup.Dialogs.Edit = x => ((SpeedDialPhoneBook)x).Name = "Support";
            screen.HandleNewEvent();

            Assert.True(await screen.SaveData());

            var stored = Assert.Single(setup.StandIn.Stored(SpeedDialSetup.Contact + "/SpeedDialPhoneBooks"));
            Assert.Equal(("Support", "3"), (SpeedDialSetup.Value(stored, "name"), SpeedDialSetup.Value(stored, "company")));
            // After the save the row carries the id the service assigned (1) and is back to
            // Unchanged.
            var book = Assert.Single(screen.PhoneBooks);
            Assert.Equal((1, 3, "Support", ObjectState.Unchanged), (book.Id, book.Company, book.Name, book.ObjectState));
        }

        [Fact]
        public async Task Loading_extensions_names_books_and_sip_extensions()
        {
            setup.StandIn.Seed(SpeedDialSetup.Contact + "/SpeedDialPhoneBooks/3", new { id = 7, company = 3, name = "Sales" });
            setup.StandIn.Seed("/office/SIPExtension/v1/SIPExtensions/3", new { id = 9, company = 3, extension = 100, name = "Desk" });
            // Link row 5 joins book 7 to SIP extension 9. Loading must resolve both names, and the
            // SIP extension comes from a path outside Contact.
            setup.StandIn.Seed(SpeedDialSetup.Contact + "/SpeedDialPhoneBookExtensions/3", new { id = 5, speedDialPhoneBookId = 7, sipExtensionId = 9 });
            var screen = setup.ExtensionList();

            await screen.LoadData();

            var ext = Assert.Single(screen.Extensions);
            Assert.Equal(("Sales", "Desk", ObjectState.Unchanged), (ext.SpeedDialPhoneBookName, ext.SIPExtensionName, ext.ObjectState));
        }

        /// <remarks>The one history row of the speed dial fits on the first page asked for.</remarks>
        [Fact]
        public async Task History_rows_of_the_speed_dial_come_back_mapped()
        {
            setup.StandIn.Seed(SpeedDialSetup.Contact + "/SpeedDials/3/1/History",
                new { id = 4, speedDialId = 1, columnName = "Number", oldValue = "555", newValue = "999" });

            // The arguments are company 3 and dial 1, matching the seeded path.
            // PaginationFilter(1, 10) asks for page 1 of up to 10 rows.
            var page = await setup.SpeedDials.GetHistories(3, 1, new PaginationFilter(1, 10));

            var row = Assert.Single(page.Data);
            Assert.Equal(("Number", "555", "999"), (row.ColumnName, row.OldValue, row.NewValue));
        }

        [Fact]
        public async Task Extension_history_is_read_at_the_page_asked_for()
        {
            setup.StandIn.Seed(SpeedDialSetup.Contact + "/SpeedDialPhoneBookExtensions/3/5/History",
                new { id = 1, columnName = "SIPExtensionId", oldValue = "8", newValue = "9" },
                new { id = 2, columnName = "SpeedDialPhoneBookId", oldValue = "6", newValue = "7" });

            // Page 2 with size 1 skips the first row, so only the second row,
            // "SpeedDialPhoneBookId", comes back.
            var page = await setup.Extensions.GetHistories(3, 5, new PaginationFilter(2, 1));

            Assert.Equal("SpeedDialPhoneBookId", Assert.Single(page.Data).ColumnName);
        }
    }
}
