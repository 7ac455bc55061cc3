/*
 * Tests the release note list screen and the single-note screen on a ReleaseSetup. Loading joins
 * notes to product names by softwareId. Saving sends deletes, updates and creates, and a refused
 * save must keep the note pending and report it. Notes are seeded under ReleaseSetup.Notes; the
 * single-note screen reads from the ById route below it.
 */
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ReleaseNotesWPF.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.ReleaseNotes
{
    public class ReleaseNoteViewModelTests
    {
        private static ReleaseNoteListViewModel List(ReleaseSetup setup) =>
            new ReleaseNoteListViewModel(setup.Configuration, setup.Events, setup.ReleaseNoteService, setup.Errors, setup.SoftwareService);

        [Fact]
        public async Task The_list_loads_the_notes_with_their_product_names_and_nothing_pending()
        {
            using var setup = new ReleaseSetup();
            // Note 6 points at softwareId 9, which is not seeded, so its SoftwareName is expected
            // to stay null rather than break the load.
            setup.StandIn.Seed(ReleaseSetup.Notes, new { id = 5, softwareId = 2, version = "1.2", isDraft = true }, new { id = 6, softwareId = 9, version = "1.3" });
            var screen = List(setup);

            await screen.LoadData();

            Assert.Equal(new[] { "Mobile", null }, screen.ReleaseNotes.Select(x => x.SoftwareName));
            Assert.All(screen.ReleaseNotes, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            // IsFirstLoad is false once LoadData has run.
            Assert.False(screen.IsFirstLoad);
        }

        [Fact]
        public async Task Saving_the_list_deletes_by_product_and_id_and_updates_an_edited_note()
        {
            using var setup = new ReleaseSetup();
            setup.StandIn.Seed(ReleaseSetup.Notes, new { id = 5, softwareId = 2, version = "1.2" }, new { id = 6, softwareId = 1, version = "1.3" });
            var screen = List(setup);
            await screen.LoadData();

            // Row 0 is deleted and row 1 edited in one save. Afterwards only note 6 remains on
            // screen and in the store, with Version 1.4 and product Desk from softwareId 1.
            screen.ReleaseNotes[0].ObjectState = ObjectState.Deleted;
            screen.ReleaseNotes[1].Version = "1.4";
            Assert.True(await screen.SaveData());

            var saved = Assert.Single(screen.ReleaseNotes);
            Assert.Equal(("1.4", "Desk", ObjectState.Unchanged), (saved.Version, saved.SoftwareName, saved.ObjectState));
            var stored = Assert.Single(setup.StandIn.Stored(ReleaseSetup.Notes));
            Assert.Equal(("6", "1.4"), (stored["Id"].ToString(), stored["Version"].ToString()));
        }

        [Fact]
        public async Task A_failed_save_keeps_the_note_pending_and_reports_it_by_id_and_version()
        {
            using var setup = new ReleaseSetup();
            setup.StandIn.Seed(ReleaseSetup.Notes, new { id = 5, softwareId = 2, version = "1.2" });
            var screen = List(setup);
            await screen.LoadData();
            // Someone else removes the note meanwhile: the update is refused.
            await new HttpClient().DeleteAsync(setup.StandIn.Host.BaseAddress + "/office/releases/v1/ReleaseNotes/2/5");

            screen.ReleaseNotes[0].Version = "1.1";
            // SaveData returns false and the note stays Modified. A single dialog holds one entry
            // in the form "id - version", here "5 - 1.1".
            Assert.False(await screen.SaveData());

            Assert.Equal(ObjectState.Modified, screen.ReleaseNotes.Single().ObjectState);
            Assert.Equal("5 - 1.1", Assert.Single(Assert.Single(setup.Errors.Shown)));
        }

        [Fact]
        public async Task A_new_note_starts_as_a_draft_of_the_first_product_and_is_created_on_save()
        {
            using var setup = new ReleaseSetup();
            // Without SoftwareId or ReleaseNoteId the screen starts a new note: first product Desk
            // (id 1), IsDraft true, and HasChanges already true before any edit.
            var screen = new ReleaseNoteViewModel(setup.Configuration, setup.Events, setup.ReleaseNoteService, setup.SoftwareService, setup.Errors);

            await screen.LoadData();
            Assert.Equal((1, "Desk", true), (screen.ReleaseNote.SoftwareId, screen.SelectedSoftware.Name, screen.ReleaseNote.IsDraft));
            Assert.True(screen.HasChanges);

            screen.ReleaseNote.Version = "2.0";
            // After saving, HasChanges clears and the screen's note carries the Id under which the
            // note was stored.
            Assert.True(await screen.SaveData());

            Assert.False(screen.HasChanges);
            var stored = Assert.Single(setup.StandIn.Stored(ReleaseSetup.Notes));
            Assert.Equal((stored["Id"].ToString(), "2.0"), (screen.ReleaseNote.Id.ToString(), stored["Version"].ToString()));
        }

        [Fact]
        public async Task An_existing_note_is_fetched_by_product_and_id()
        {
            using var setup = new ReleaseSetup();
            // Seeded under the ById route of product 2. The screen finds it through SoftwareId 2
            // and ReleaseNoteId 5 and takes the name Mobile from the products.
            setup.StandIn.Seed("/office/releases/v1/ReleaseNotes/2/ById", new { id = 5, softwareId = 2, version = "1.2" });
            var screen = new ReleaseNoteViewModel(setup.Configuration, setup.Events, setup.ReleaseNoteService, setup.SoftwareService, setup.Errors)
            {
                SoftwareId = 2,
                ReleaseNoteId = 5
            };

            await screen.LoadData();

            Assert.Equal(("1.2", "Mobile"), (screen.ReleaseNote.Version, screen.ReleaseNote.SoftwareName));
            Assert.False(screen.HasChanges);
        }
    }
}
