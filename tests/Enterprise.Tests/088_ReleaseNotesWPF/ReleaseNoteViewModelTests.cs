using System.Linq;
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
            var setup = new ReleaseSetup();
            setup.Gateway.Reply("GET /releases/v1/ReleaseNotes",
                "{\"success\":true,\"data\":[{\"id\":5,\"softwareId\":2,\"version\":\"1.2\",\"isDraft\":true},{\"id\":6,\"softwareId\":9,\"version\":\"1.3\"}]}");
            var screen = List(setup);

            await screen.LoadData();

            Assert.Equal(new[] { "Mobile", null }, screen.ReleaseNotes.Select(x => x.SoftwareName));
            Assert.All(screen.ReleaseNotes, x => Assert.Equal(ObjectState.None, x.ObjectState));
            Assert.False(screen.IsFirstLoad);
        }

        [Fact]
        public async Task A_failed_load_shows_the_gateway_errors_and_loads_nothing()
        {
            var setup = new ReleaseSetup();
            setup.Gateway.Reply("GET /releases/v1/ReleaseNotes", "{\"success\":false,\"errors\":[{\"errorCode\":0,\"message\":\"down\"}]}");
            var screen = List(setup);

            await screen.LoadData();

            Assert.Empty(screen.ReleaseNotes);
            Assert.Equal("down", Assert.Single(Assert.Single(setup.Errors.Shown)));
        }

        [Fact]
        public async Task Saving_the_list_deletes_by_product_and_id_and_swaps_an_edited_note_for_the_servers_copy()
        {
            var setup = new ReleaseSetup();
            setup.Gateway
                .Reply("GET /releases/v1/ReleaseNotes", "{\"success\":true,\"data\":[{\"id\":5,\"softwareId\":2,\"version\":\"1.2\"},{\"id\":6,\"softwareId\":1,\"version\":\"1.3\"}]}")
                .Reply("DELETE /releases/v1/ReleaseNotes/2/5", "{\"success\":true}")
                .Reply("PUT /releases/v1/ReleaseNotes", "{\"success\":true,\"data\":{\"id\":6,\"softwareId\":1,\"version\":\"1.4\"}}");
            var screen = List(setup);
            await screen.LoadData();

            screen.ReleaseNotes[0].ObjectState = ObjectState.Deleted;
            screen.ReleaseNotes[1].Version = "1.4";
            Assert.True(await screen.SaveData());

            var saved = Assert.Single(screen.ReleaseNotes);
            Assert.Equal(("1.4", "Desk", ObjectState.None), (saved.Version, saved.SoftwareName, saved.ObjectState));
            Assert.Contains("\"Version\":\"1.4\"", setup.Gateway.Requests.Single(x => x.Call == "PUT /releases/v1/ReleaseNotes").Body);
        }

        [Fact]
        public async Task A_failed_save_keeps_the_note_pending_and_reports_it_by_id_and_version()
        {
            var setup = new ReleaseSetup();
            setup.Gateway
                .Reply("GET /releases/v1/ReleaseNotes", "{\"success\":true,\"data\":[{\"id\":5,\"softwareId\":2,\"version\":\"1.2\"}]}")
                .Reply("PUT /releases/v1/ReleaseNotes", "{\"success\":false,\"errors\":[{\"errorCode\":4,\"message\":\"exists\"}]}");
            var screen = List(setup);
            await screen.LoadData();

            screen.ReleaseNotes[0].Version = "1.1";
            Assert.False(await screen.SaveData());

            Assert.Equal(ObjectState.Modified, screen.ReleaseNotes.Single().ObjectState);
            Assert.Equal("5 - 1.1", Assert.Single(Assert.Single(setup.Errors.Shown)));
        }

        [Fact]
        public async Task A_new_note_starts_as_a_draft_of_the_first_product_and_is_created_on_save()
        {
            var setup = new ReleaseSetup();
            setup.Gateway.Reply("POST /releases/v1/ReleaseNotes", "{\"success\":true,\"data\":{\"id\":11,\"softwareId\":1,\"version\":\"2.0\",\"isDraft\":true}}");
            var screen = new ReleaseNoteViewModel(setup.Configuration, setup.Events, setup.ReleaseNoteService, setup.SoftwareService, setup.Errors);

            await screen.LoadData();
            Assert.Equal((1, "Desk", true), (screen.ReleaseNote.SoftwareId, screen.SelectedSoftware.Name, screen.ReleaseNote.IsDraft));
            Assert.True(screen.HasChanges);

            screen.ReleaseNote.Version = "2.0";
            Assert.True(await screen.SaveData());

            Assert.Equal(11, screen.ReleaseNote.Id);
            Assert.False(screen.HasChanges);
            Assert.Contains("\"Version\":\"2.0\"", setup.Gateway.Requests.Single(x => x.Call == "POST /releases/v1/ReleaseNotes").Body);
        }

        [Fact]
        public async Task An_existing_note_is_fetched_by_product_and_id()
        {
            var setup = new ReleaseSetup();
            setup.Gateway.Reply("GET /releases/v1/ReleaseNotes/2/5/ById", "{\"success\":true,\"data\":{\"id\":5,\"softwareId\":2,\"version\":\"1.2\"}}");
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
