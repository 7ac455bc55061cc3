/*
 * Covers the release admin lists on a ReleaseSetup, which already holds products 1 Desk and 2
 * Mobile. SoftwareListViewModel adds a product through the AnsweringDialogs answer, and
 * ReleaseWebhookListViewModel loads a webhook and deletes it. Results are read both from the
 * screen collections and from what StandIn stored.
 */
using System.Linq;
using System.Threading.Tasks;
using ReleaseNotesWPF.ViewModels;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.ReleaseNotes
{
    public class ReleaseAdminListTests
    {
        [Fact]
        public async Task A_new_software_is_created_and_replaced_by_the_servers_copy()
        {
            using var setup = new ReleaseSetup();
            var screen = new SoftwareListViewModel(setup.Configuration, setup.Events, setup.SoftwareService, setup.Errors, new AnsweringDialogs());
            await screen.LoadData();

            // HandleNewEvent goes through AnsweringDialogs, which answers OK by default, so a new
            // row is added for editing.
            screen.HandleNewEvent();
            screen.Softwares.Last().Name = "Web";
            Assert.True(await screen.SaveData());

            // After saving, the new row carries id 3 from the server's copy next to 1 and 2, and
            // every row is Unchanged.
            Assert.Equal(new[] { 1, 2, 3 }, screen.Softwares.Select(x => x.Id));
            Assert.All(screen.Softwares, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            // Stored entries use capitalised keys, hence Id and Name.
            Assert.Equal("Web", setup.StandIn.Stored("/office/releases/v1/Softwares").Single(x => x["Id"]?.ToString() == "3")["Name"].ToString());
        }

        [Fact]
        public async Task A_cancelled_new_software_dialog_leaves_no_row()
        {
            using var setup = new ReleaseSetup();
            var screen = new SoftwareListViewModel(setup.Configuration, setup.Events, setup.SoftwareService, setup.Errors,
                new AnsweringDialogs { Answer = System.Windows.Forms.DialogResult.Cancel });
            await screen.LoadData();

            screen.HandleNewEvent();

            Assert.Equal(2, screen.Softwares.Count);
        }

        [Fact]
        public async Task Webhooks_load_with_product_names_and_a_deleted_one_is_removed_by_id()
        {
            using var setup = new ReleaseSetup();
            // softwareId 2 must be shown as Mobile, taken from the seeded products.
            setup.StandIn.Seed("/office/releases/v1/ReleaseWebhooks", new { id = 7, softwareId = 2, pipelineId = 40 });
            var screen = new ReleaseWebhookListViewModel(setup.Configuration, setup.Events, setup.WebhookService, setup.Errors, new AnsweringDialogs(), setup.SoftwareService);

            await screen.LoadData();
            Assert.Equal(("Mobile", ObjectState.Unchanged), (screen.ReleaseWebhooks.Single().SoftwareName, screen.ReleaseWebhooks.Single().ObjectState));

            screen.ReleaseWebhooks.Single().ObjectState = ObjectState.Deleted;
            // Deleting by id must remove the webhook both from the screen and from the store.
            Assert.True(await screen.SaveData());

            Assert.Empty(screen.ReleaseWebhooks);
            Assert.Empty(setup.StandIn.Stored("/office/releases/v1/ReleaseWebhooks"));
        }
    }
}
