/*
 * Lists the current company's voicemail mailboxes in an editable grid, saves edited notification
 * settings back to the voicemail service and offers per-mailbox actions from the row context menu.
 * Loading goes through FetchDataAndUpdateUI, which binds a fresh list of MailboxPresenter objects.
 * OnSave sends each presenter whose HasChanges flag is set and reloads after all of them succeed.
 * Context menu actions call the service, show the outcome through ShowFriendlyResultMessage and
 * then reload the grid. Pending edits live only on the bound presenters, so any reload replaces
 * unsaved changes with the service's data.
 */
using jalvoTra.Voicemail;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using BackendService.WCF.Client.Impl;
using Telerik.WinControls;
using elbeLix;
using System.Drawing;
using Autofac;
using Translations;
using System.Net.Http;

namespace jalvoTra
{
    public partial class frmVoiceMailAdministration : mdiChild
    {
        /// <summary>
        /// Created once per form, and every service call below goes through it.
        /// </summary>
        private readonly VoicemailServiceClient voicemailService;
        private IEnumerable<MailboxPresenter> ChangedMailboxes
        {
            get
            {
                // Lazy query over the rows bound to a MailboxPresenter; it runs again each time
                // the result is enumerated, so it reflects the grid's current binding.
                var treelistviewAllMailboxes = radgridviewVoicemails.Rows
                                              .Where(x => x.DataBoundItem != null)
                                              .Select(x => x.DataBoundItem as MailboxPresenter);

                // With no bound rows, such as before the first load finishes, an empty list is
                // returned instead of the query.
                if (treelistviewAllMailboxes.FirstOrDefault() != null)
                {
                    var changedMailboxes = treelistviewAllMailboxes.Where(x => x.HasChanges);
                    return changedMailboxes;
                }
                return new List<MailboxPresenter>();
            }
        }
        /// <summary>
        /// True when at least one bound row carries an unsaved edit.
        /// </summary>
        public override bool HasChanges => ChangedMailboxes.Any();

        public frmVoiceMailAdministration()
        {
            InitializeComponent();

            // Both the HttpClient and the configuration are resolved from the app container; the
            // service address comes from the VoicemailUrl setting.
            var httpClient = IOC.diContainer.Resolve<HttpClient>();
            voicemailService = new VoicemailServiceClient(httpClient, IOC.diContainer.Resolve<Microsoft.Extensions.Configuration.IConfiguration>()["VoicemailUrl"]);
        }

        private async Task FetchDataAndUpdateUI()
        {
            try
            {
                // BeginUpdate holds off grid redraws during the rebind, and the finally block ends
                // it and hides the loading image even when the fetch throws.
                radgridviewVoicemails.BeginUpdate();
                loadingPicture.Visible = true;

                // A null result means the service reported a failure that has already been shown
                // to the user; the grid then keeps its previous rows.
                var results = await FetchMailboxes(Helper.company.Id);
                if (results != null)
                {
                    radgridviewVoicemails.DataSource = new BindingSource() { DataSource = results };
                    radgridviewVoicemails.BestFitColumns();

                    // Runs after the data source is set so that it reaches the columns present
                    // after binding.
                    SetEditMode(radgridviewVoicemails.Columns);
                }
            }
            finally
            {
                radgridviewVoicemails.EndUpdate();
                loadingPicture.Visible = false;
            }
        }

        /// <summary>
        /// Makes each checkbox column open its editor as soon as one of its cells is selected.
        /// </summary>
        private void SetEditMode(GridViewColumnCollection columns)
        {
            var columnCheckboxes = columns.Where(x => x is GridViewCheckBoxColumn).Select(x => x as GridViewCheckBoxColumn);
            foreach (var c in columnCheckboxes)
            {
                c.EditMode = EditMode.OnCellSelect;
            }
        }

        public override bool OnSave()
        {
            // Not awaited: the method returns true while updates are still running; a failed
            // update is shown by UpdateMobiles when it fails. ToList snapshots the changed rows
            // before the refresh rebinds the grid.
            UpdateMobiles(ChangedMailboxes.ToList(), Helper.company.Id);
            return true;
        }

        /// <summary>
        /// Sends one call per changed mailbox in order; the flag is cleared only after its call
        /// succeeds, so a failed call or a throw is shown, stops the loop and leaves this and later
        /// rows marked changed.
        /// </summary>
        private async Task UpdateMobiles(List<MailboxPresenter> inboxesChanged, int company)
        {
            try
            {
                foreach (var changedInbox in inboxesChanged)
                {
                    // Maps the presenter's three notification flags and e-mail address onto the
                    // service DTO; the mailbox id is passed separately in the call.
                    var dto = new MailboxOptionsDTO()
                    {
                        NewMessageSMS = changedInbox.NewMessagesSMS,
                        NewMessagesEmail = changedInbox.NewMessagesEmail,
                        MissedCallSMS = changedInbox.MissedCallsSMS,
                        UserEmail = changedInbox.Email
                    };

                    var result = await voicemailService.UpdateSettings(company, changedInbox.Mailbox, dto);
                    if (!result.Success)
                    {
                        ShowFriendlyResultMessage(result);
                        return;
                    }
                    changedInbox.HasChanges = false;
                }

                // Reached only when every call succeeded; the reload binds new presenters, none of
                // them marked as changed.
                await FetchDataAndUpdateUI();
            }
            catch (Exception ex)
            {
                // An exception from the service or the reload lands here; flags cleared before it
                // stay cleared.
                Helper.ShowException(ex);
            }
        }

        private async Task<IEnumerable<MailboxPresenter>> FetchMailboxes(int company)
        {
            // The service reports failure through the result's Success flag rather than an
            // exception; the message is shown here, so callers only need to check for null.
            OperationResult<List<MailboxDTO>> callResult = await voicemailService.GetMailboxes(company);

            if (!callResult.Success)
            {
                ShowFriendlyResultMessage(callResult);
                return null;
            }

            // Made into a list here: Mono's BindingSource refuses a lazy enumerable as its data
            // source (.NET's copies it into a list when bound, the same presenters either way).
            return callResult.Result.Select(x => new MailboxPresenter(x)).ToList();
        }

        private void ShowFriendlyResultMessage(OperationResult result)
        {
            string message;
            var icon = RadMessageIcon.Info;

            if (result != null)
            {
                if (result.Success == false)
                {
                    // For Code "403" and Message "Forbidden", the text becomes "403 : Forbidden",
                    // a newline, then a line with the translated access hint, and the icon
                    // switches from Exclamation to Info.
                    message = $"{result.Code} : {result.Message}" + "\n";
                    icon = RadMessageIcon.Exclamation;
                    if (result.Code == "403")
                    {
                        message += " \n" + Translation.GetTranslation("If you just have been given access it can take up to 15 min. before it works.");
                        icon = RadMessageIcon.Info;
                    }
                }
                else
                    message = Translation.GetTranslation("Success") + " : " + result.Message;
            }
            else
            {
                // A null result is shown as an error with the Error icon.
                message = Translation.GetTranslation("Voicemail Administration service returned no result!");
                icon = RadMessageIcon.Error;
            }

            // The caption is the form's Text.
            RadMessageBox.Show(message, Text, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// A company change reloads the grid for the company now held by Helper.
        /// </summary>
        public override void OnCompanyChanged() => OnRefresh(ipoRefreshReason.ByCompanyChange);
        /// <summary>
        /// Shows a row when any of its cells' text contains the search text, ignoring case, and
        /// hides it otherwise; matching rows are also selected, while non-matching rows keep
        /// whatever selection they had. With an empty search text every row holding a non-null cell
        /// matches, since every string contains the empty string. A null search text leaves the
        /// grid untouched, and either way the method returns true.
        /// </summary>
        public override bool OnRefreshBySearchBox(string searchtext)
        {
            if (searchtext != null)
            {
                try
                {
                    // do the filtering
                    foreach (GridViewRowInfo rowInfo in radgridviewVoicemails.Rows)
                    {
                        foreach (GridViewCellInfo cell in rowInfo.Cells)
                        {
                            if (cell.Value != null && cell.Value.ToString().ToLower().Contains(searchtext.ToLower()))
                            {
                                rowInfo.IsSelected = true;
                                rowInfo.IsVisible = true;
                                break;
                            }
                            else
                            {
                                // Each non-matching cell hides the row; a later matching cell in
                                // the same row shows it again and stops the scan, so the row ends
                                // visible only if some cell matched.
                                rowInfo.IsVisible = false;
                                continue;
                            }
                        }
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    // An error while filtering is shown as a plain message box, and the method
                    // still returns true.
                    RadMessageBox.Show(ex.Message);
                }
            }
            return true;
        }
        public override void OnRefresh(ipoRefreshReason reason)
        {
            // Started without awaiting, so this returns before the reload ends; the reason is not
            // used.
            _ = FetchDataAndUpdateUI();
        }

        private async void frmVoiceMailAdministration_Load(object sender, EventArgs e)
        {
            // async void because it is an event handler; the first load starts when the form is
            // loaded.
            await FetchDataAndUpdateUI();
        }

        private void radgridviewVoicemails_ContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            // Only data cells bound to a MailboxPresenter get the custom menu; other elements keep
            // the grid's default menu.
            GridDataCellElement dataCell = e.ContextMenuProvider as GridDataCellElement;
            MailboxPresenter mailbox;

            if (dataCell != null && (mailbox = dataCell.RowElement.Data.DataBoundItem as MailboxPresenter) != null)
            {
                // Removes the grid's default items, walking backwards so each RemoveAt leaves the
                // remaining indexes valid.
                for (int i = e.ContextMenu.Items.Count - 1; i >= 0; i--)
                {
                    e.ContextMenu.Items.RemoveAt(i);
                }

                var deleteMenu = CreateDeleteGreetingMenuItem(mailbox, GreetingType.Busy, GreetingType.Unavail, GreetingType.Temp);
                e.ContextMenu.Items.Add(deleteMenu);
                // Unblock is enabled only when IsBlocked holds a value; each action lambda reads
                // Helper.CurrentCompany when the item is clicked, not when the menu opens.
                e.ContextMenu.Items.Add(CreateNewContextItem("Unblock Mailbox", () => UnblockMailbox(mailbox.Mailbox, Helper.CurrentCompany), mailbox.IsBlocked != null));
                // Both PIN items call the same service method; the method string chooses between
                // sending a new PIN by SMS and clearing it.
                e.ContextMenu.Items.Add(CreateNewContextItem("Send SMS with new PIN", () => ResetPin(mailbox.Mailbox, Helper.CurrentCompany, "sms"), true));
                e.ContextMenu.Items.Add(CreateNewContextItem("Clear PIN", () => ResetPin(mailbox.Mailbox, Helper.CurrentCompany, "not_set"), true));
                e.ContextMenu.Items.Add(CreateNewContextItem("View Security Logs", () => ViewSecurityLogs(mailbox.Mailbox, Helper.CurrentCompany), true));
            }
        }

        private RadMenuItem CreateDeleteGreetingMenuItem(MailboxPresenter mailbox, params GreetingType[] greetings)
        {
            var menu = new RadMenuItem() { Text = "Delete Greetings" };
            {
                // Builds one sub-item per greeting type, each capturing its own type and enabled
                // only when the mailbox has that greeting set; ToArray runs the query once before
                // the items are added.
                var items = greetings.Select(greeting => CreateNewContextItem(greeting.ToString(), () => DeleteGreeting(mailbox.Mailbox, Helper.CurrentCompany, greeting), mailbox.IsGreetingSet(greeting)));
                menu.Items.AddRange(items.ToArray());
            }

            return menu;
        }

        /// <summary>
        /// Wraps an async action in a menu item; the Click lambda is an async void handler, so the
        /// click returns at the first await while the action continues.
        /// </summary>
        private RadMenuItem CreateNewContextItem(string name, Func<Task> action, bool enabled = true)
        {
            var menu = new RadMenuItem() { Text = name, Enabled = enabled };
            menu.Click += async (s, coe) => await action();

            return menu;
        }

        private async Task DeleteGreeting(string mailbox, int company, GreetingType greeting)
        {
            // The service is called only on Yes; any other answer does nothing.
            if (RadMessageBox.Show(Translation.GetTranslation("Are you sure?"), Translation.GetTranslation("Are you sure?"), MessageBoxButtons.YesNo, RadMessageIcon.Question) == DialogResult.Yes)
            {
                var result = await voicemailService.DeleteGreeting(company, mailbox, greeting);
                await ShowResult(result);
            };
        }

        private async Task UnblockMailbox(string mailbox, int company)
        {
            var result = await voicemailService.UnblockMailbox(company, mailbox);
            await ShowResult(result);
        }

        private async Task ResetPin(string mailbox, int company, string resetMethod)
        {
            var result = await voicemailService.ResetPin(company, mailbox, resetMethod);
            await ShowResult(result);
        }

        /// <summary>
        /// The message box is shown first, so the reload starts only after the user dismisses it.
        /// </summary>
        private async Task ShowResult(OperationResult result)
        {
            ShowFriendlyResultMessage(result);
            await FetchDataAndUpdateUI();
        }

        private async Task ViewSecurityLogs(string mailbox, int company)
        {
            var serviceResult = await voicemailService.GetSecurityLogs(company, mailbox);
            // Checks Success before using Result, like the other calls.
            if (serviceResult == null || !serviceResult.Success)
            {
                // A null result reaches ShowFriendlyResultMessage as null and is shown as the
                // no-result error.
                ShowFriendlyResultMessage(serviceResult);
                return;
            }
            var logs = serviceResult.Result.Select(x => new SecurityLogPresenter(x)).ToList();
            // Show opens the log window without blocking this form, and the window is titled with
            // the mailbox id.
            frmListDisplay<SecurityLogPresenter> logViewer = new frmListDisplay<SecurityLogPresenter>(logs, "Security log for: " + mailbox, Properties.Resources.StatusSecurityWarning);
            logViewer.Show();
        }

        private void RadgridviewVoicemails_RowFormatting(object sender, RowFormattingEventArgs e)
        {
            MailboxPresenter mailbox;
            if ((mailbox = e.RowElement.RowInfo.DataBoundItem as MailboxPresenter) != null)
            {
                GridRowElement rowElement = e.RowElement;
                // Marked rows get a single-colour yellow fill.
                if (mailbox.HasChanges)
                {
                    rowElement.DrawFill = true;
                    rowElement.BackColor = Color.Yellow;
                    rowElement.NumberOfColors = 1;

                }
                else
                {
                    // Both branches set all three properties because RowFormatting fires again as
                    // rows are redrawn and the grid reuses row elements for other rows; without
                    // this branch, a saved or recycled row could keep the yellow fill.
                    e.RowElement.DrawFill = false;
                    e.RowElement.BackColor = Color.White;
                    e.RowElement.NumberOfColors = 2;
                }
            }
        }
    }
}
