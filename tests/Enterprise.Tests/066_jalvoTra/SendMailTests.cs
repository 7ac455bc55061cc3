/*
 * Tests for the mail dialog opened through Helper.ShowSendMailForm with fixed print job
 * parameters. SendMail starts a timer that runs the test's steps on the dialog once it is visible
 * and returns what ShowSendMailForm returns. Mails reads every table of the Mails snapshot and
 * filters by subject, so each test uses its own subject to find only its own mail.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using jalvoTra;
using jalvoTra.Classes;
using Telerik.WinControls.UI;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The mail dialog (frmRadSendMail through Helper.ShowSendMailForm, as the task, offer and
    /// order screens call it): Send queues the mail at the order service stand-in (SendQMail).
    /// </summary>
    [Collection("Shell")]
    public class SendMailTests
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public SendMailTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        /// <summary>Shows the dialog for a mail to the given address; the user's steps run once it is shown.</summary>
        private static bool SendMail(string to, string subject, Action<frmRadSendMail> user)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<frmRadSendMail>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                timer.Stop();
                user(dialog);
            };
            timer.Start();
            try
            {
                // The returned bool tells whether the mail was sent, as the tests assert.
                return Helper.ShowSendMailForm(new PrintJobParameters
                {
                    ProgramName = "Tasks", Company = 7071, RecordIds = new[] { 42 },
                    From = "anna@example.org", To = to, Subject = subject, Body = "Your phone ships today.",
                });
            }
            finally { timer.Dispose(); }
        }

        /// <summary>
        /// If no mail table exists yet, the snapshot has no tables and the result is empty rather
        /// than an error, which the test for the unsent mail relies on.
        /// </summary>
        private DataRow[] Mails(string subject) => store.Snapshot(new[] { "Mails" }).Tables.Cast<DataTable>()
            .SelectMany(t => t.Select()).Where(r => (string)r["Subject"] == subject).ToArray();

        [Fact]
        public void Send_queues_the_mail_with_its_sender_receiver_and_body()
        {
            using (var driver = new ScreenDriver(shell))
            {
                bool sent = SendMail("customer@example.org", "Delivery 42", dialog => ScreenDriver.Control<RadButton>(dialog, "btnSend").PerformClick());

                Assert.True(sent);
                // The mail can reach the store after the dialog has returned, so messages are
                // pumped until a row with this subject appears.
                driver.PumpUntil(() => Mails("Delivery 42").Any());
                // Single also fails if the same mail was queued twice.
                var mail = Mails("Delivery 42").Single();
                Assert.Equal("anna@example.org", mail["FromAddress"]);
                Assert.Equal("customer@example.org", mail["ToAddress"]);
                Assert.Contains("Your phone ships today.", (string)mail["Body"]);
            }
        }

        [Fact]
        public void An_invalid_receiver_is_flagged_and_the_mail_is_not_sent()
        {
            using (new ScreenDriver(shell))
            {
                string flagged = null;
                bool sent = SendMail("customer-at-example", "Delivery 43", dialog =>
                {
                    ScreenDriver.Control<RadButton>(dialog, "btnSend").PerformClick();
                    // The placeholder text is read only while the dialog is still open after Send.
                    // Closing the dialog then makes ShowSendMailForm return without sending.
                    flagged = dialog.Visible ? ScreenDriver.Control<RadAutoCompleteBox>(dialog, "txtTo").NullText : null;
                    dialog.Close();
                });

                Assert.Equal("<One or more invalid reciever email addresses!>", flagged);
                Assert.False(sent);
                // No row may exist for this subject, so nothing was queued.
                Assert.Empty(Mails("Delivery 43"));
            }
        }
    }
}
