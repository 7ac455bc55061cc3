/*
 * Each test runs frmVoiceMailAdministration against mailboxes seeded on shell.StandIn under
 * GetMailboxes. It sets Helper.company before the form is created, shows the form and pumps
 * messages until the grid has rows. It then changes one MailboxPresenter and calls OnSave. Finally
 * it checks either the UpdateSettings request the StandIn stored or the errors and HasChanges
 * state that ScreenDriver and the form report.
 */
using System.Linq;
using jalvoTra;
using jalvoTra.Voicemail;
using Telerik.WinControls.UI;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The voicemail administration (frmVoiceMailAdministration, a program opened by its form
    /// name): the company's mailboxes come from the voicemail service (the VoicemailUrl setting,
    /// the REST stand-in), and saving sends each changed mailbox's options there.
    /// </summary>
    [Collection("Shell")]
    public class VoicemailAdministrationTests
    {
        /// <summary>
        /// Shared prefix for both endpoints, so the GetMailboxes seed and the UpdateSettings lookup
        /// use the same base path.
        /// </summary>
        private const string Service = "/voicemail/api/Voicemail/v1/";
        private readonly ShellFixture shell;

        public VoicemailAdministrationTests(ShellFixture shell) => this.shell = shell;

        [Fact]
        public void The_companys_mailboxes_load_and_a_changed_notification_is_saved_to_the_service()
        {
            // The voicemail service answers with the plain JSON of its data.
            shell.StandIn.Seed(Service + "GetMailboxes",
                new { company = 7067, mailboxID = "201", name = "Reception", email = "reception@example.org", newMessageSMS = false },
                new { company = 7068, mailboxID = "301", name = "Other company", email = "other@example.org", newMessageSMS = false });
            using (var driver = new ScreenDriver(shell))
            {
                // The seed also holds a mailbox of company 7068, so the Single() below fails if
                // that mailbox is listed too.
                Helper.company = new elbeLix.Company(7067, "Voicemail Test");
                using (var form = new frmVoiceMailAdministration())
                {
                    var grid = ScreenDriver.Control<RadGridView>(form, "radgridviewVoicemails");
                    form.Show();
                    // The grid is only filled while messages are pumped, so reading Rows right
                    // after Show would find none.
                    driver.PumpUntil(() => grid.Rows.Count > 0);
                    var mailbox = (MailboxPresenter)grid.Rows.Single().DataBoundItem;
                    Assert.Equal("Reception", mailbox.Name);

                    // Changing the bound presenter is enough to set HasChanges, as the next assert
                    // checks.
                    mailbox.NewMessagesSMS = true;
                    Assert.True(form.HasChanges);
                    form.OnSave();
                    // Waits for the stored request and for HasChanges to clear, so the asserts see
                    // a finished save and not one still in flight.
                    driver.PumpUntil(() => shell.StandIn.Stored(Service + "UpdateSettings").Any() && !form.HasChanges);

                    // Single() also proves only the one changed mailbox was sent; the request uses
                    // PascalCase keys (NewMessageSMS, UserEmail) unlike the camelCase seed.
                    var sent = shell.StandIn.Stored(Service + "UpdateSettings").Single();
                    Assert.True((bool)sent["NewMessageSMS"]);
                    Assert.Equal("reception@example.org", (string)sent["UserEmail"]);
                }
            }
        }

        /// <summary>
        /// A save while the voicemail service can't be reached: the failure is shown, and the
        /// mailbox stays marked as changed.
        /// </summary>
        [Fact]
        public void A_save_the_service_cannot_be_reached_for_is_shown_and_the_mailbox_stays_changed()
        {
            shell.StandIn.Seed(Service + "GetMailboxes",
                new { company = 7064, mailboxID = "401", name = "Support", email = "support@example.org", newMessageSMS = false });
            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(7064, "Voicemail Test");
                using (var form = new frmVoiceMailAdministration())
                {
                    var grid = ScreenDriver.Control<RadGridView>(form, "radgridviewVoicemails");
                    form.Show();
                    driver.PumpUntil(() => grid.Rows.Count > 0);
                    ((MailboxPresenter)grid.Rows.Single().DataBoundItem).NewMessagesSMS = true;

                    // With the host stopped the UpdateSettings call fails; the finally restarts it
                    // on the same port so later tests in the Shell collection can still reach it.
                    shell.StandIn.Host.Stop();
                    try
                    {
                        form.OnSave();
                        driver.PumpUntil(() => driver.Errors.Any());
                    }
                    finally
                    {
                        shell.StandIn.Host.Start(shell.StandIn.Host.Port);
                    }

                    Assert.Single(driver.Errors);
                    // The failed save leaves the mailbox marked as changed, so the edit is not
                    // lost.
                    Assert.True(form.HasChanges);
                }
            }
        }
    }
}
