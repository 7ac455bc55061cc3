/*
 * Drives the bulk-mailing recipient list screen against ErpActions, which holds the lists and
 * records save and removal calls, and against the StandIn host, which serves the active companies
 * and stores the posted recipients. Each test builds list 3 with ListThree and opens the screen
 * with Opened. It then acts on the screen and checks what the screen shows, what reached
 * ErpActions and what the recipients route stored. Opened sets MailingID before the load runs,
 * because the load reads that id to pick the list; a negative id opens an empty new list.
 */
using BulkMailing.Filters;
using BulkMailing.Models;
using BulkMailing.ViewModels;
using ErpService.Contracts.DTO;
using Enterprise.Tests.ServicesStandIn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Enterprise.Tests.BulkMail
{
    public class MailingListTests : IDisposable
    {
        /// <summary>
        /// Route whose stored request rows the save tests read back to see which recipients were
        /// posted.
        /// </summary>
        private const string SavedRecipients = "/erp/api/MailingList/CreateOrUpdateRecipients";
        /// <summary>
        /// xUnit makes a new class instance for every test, so each test gets its own StandIn,
        /// which Dispose releases.
        /// </summary>
        private readonly StandIn standIn = BulkSetup.StandIn();

        public void Dispose() => standIn.Dispose();

        private ErpActions ListThree()
        {
            var erp = new ErpActions(standIn);
            // Three companies belong to operator 7, the operator the saved list carries, and one
            // belongs to operator 8; two share a name, so the display order has to fall back to
            // the id.
            standIn.Seed("/erp/api/Company/GetActiveCompanies",
                new CompanyDTO { ID = 4, WLOperatorID = 7, Name = "Beta" }, new CompanyDTO { ID = 2, WLOperatorID = 7, Name = "Acme" },
                new CompanyDTO { ID = 1, WLOperatorID = 7, Name = "Beta" }, new CompanyDTO { ID = 3, WLOperatorID = 8, Name = "Elsewhere" });
            // List 3 holds one recipient of an operator-7 company, one of company 3 from the other
            // operator, and one with no company at all.
            erp.MailingLists[3] = new BulkEmailListDTO
            {
                ID = 3, Name = "Partners", Description = "All partners", CreatedUser = "first@operator.example",
                Recipients = new List<RecipientListDTO>
                {
                    new RecipientListDTO { CompanyID = 2, ContactPersonName = "Ann", ContactPersonEmailAddress = "ann@acme.example" },
                    new RecipientListDTO { CompanyID = 3, ContactPersonName = "Eve", ContactPersonEmailAddress = "eve@else.example" },
                    new RecipientListDTO { ContactPersonName = "Cy", ContactPersonEmailAddress = "cy@free.example" },
                }
            };
            return erp;
        }

        private async Task<BulkMailingRecipientListsViewModel> Opened(ErpActions erp, int mailingId)
        {
            var screen = BulkSetup.MailingList(standIn, erp, new TestUser());
            screen.MailingID = mailingId;
            // Returns once the busy indicator has gone off, which the tests take as the load
            // having finished.
            await BulkSetup.ViewLoaded(screen, () => !screen.ShowBusyIndicator);
            return screen;
        }

        [Fact]
        public async Task Opening_a_list_shows_its_recipients_with_the_names_of_the_operators_active_companies()
        {
            var screen = await Opened(ListThree(), 3);

            Assert.Equal(("Partners", "All partners"), (screen.MailiListName, screen.Description));
            Assert.True(screen.CanDelete);
            // Only operator 7's companies appear, each shown as name, colon and id, ordered by
            // name and then id, so the same-named pair comes out as 1 before 4 although it was
            // seeded as 4 then 1.
            Assert.Equal(new[] { "Acme : 2", "Beta : 1", "Beta : 4" }, screen.ActiveCompanies.Cast<ComboCompany>().Select(x => x.DisplayName));
            // Company 3 belongs to another operator, so its name is not filled in.
            Assert.Equal(new[] { "Ann:Acme", "Eve:", "Cy:" }, screen.Recipients.Select(x => $"{x.Name}:{x.CompanyName}"));
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public async Task Saving_a_list_stores_it_as_edited_by_the_user_and_removes_recipients_taken_off_it()
        {
            var erp = ListThree();
            var screen = await Opened(erp, 3);

            // Taking a recipient out of the collection is what leads to its address being removed
            // on the next save.
            screen.Recipients.Remove(screen.Recipients.Single(x => x.Name == "Eve"));
            // Only the first of these four has a non-blank name and a valid address not already on
            // the list; the others try a malformed address, a duplicate address and an empty name
            // in turn.
            screen.AddEmails(new List<Recipient>
            {
                new Recipient { Name = "Dan", Email = "dan@delta.example", CompanyID = 9 },
                new Recipient { Name = "Bad", Email = "not an address" },
                new Recipient { Name = "Ann again", Email = "ann@acme.example" },
                new Recipient { Name = "", Email = "nameless@delta.example" },
            });
            await screen.Save();

            var saved = Assert.Single(erp.SavedLists);
            // The save keeps the list id and the creating user, stamps the current user as last
            // editor, and carries operator 7.
            Assert.Equal((3, 7, "jane@operator.example", "first@operator.example"), (saved.ID, saved.WLOperatorID, saved.LastEditUser, saved.CreatedUser));
            // The stored recipients keep the list's order with the one accepted new address
            // appended; the three rejected entries never reach the route.
            Assert.Equal(new[] { "ann@acme.example", "eve@else.example", "cy@free.example", "dan@delta.example" },
                standIn.Stored(SavedRecipients).Select(x => x["ContactPersonEmailAddress"].ToString()));
            // Removal is a separate call: exactly one RemoveList for list 3 carrying the taken-off
            // address.
            Assert.Equal("RemoveList:3:eve@else.example", erp.RecipientCalls.Select(x => $"{x.Call}:{x.Id}:{string.Join(",", x.Emails)}").Single());
            // A successful save clears HasChanges.
            Assert.False(screen.HasChanges);
        }

        [Fact]
        public async Task A_recipient_taken_off_and_added_back_is_not_removed_again_by_the_next_save()
        {
            var erp = ListThree();
            var screen = await Opened(erp, 3);
            screen.Recipients.Remove(screen.Recipients.Single(x => x.Name == "Eve"));
            await screen.Save();

            screen.AddEmails(new List<Recipient> { new Recipient { Name = "Eve", Email = "eve@else.example", CompanyID = 3 } });
            await screen.Save();

            // Single fails if the second save repeats the removal, so the re-added address must no
            // longer be pending removal.
            Assert.Equal("RemoveList:3:eve@else.example", erp.RecipientCalls.Select(x => $"{x.Call}:{x.Id}:{string.Join(",", x.Emails)}").Single());
        }

        [Fact]
        public async Task A_new_list_is_created_by_the_user_and_its_recipients_go_to_the_id_it_gets()
        {
            var erp = ListThree();
            var log = BulkSetup.Log(standIn);
            // An id of -1 opens the screen on a new, empty list.
            var screen = await Opened(erp, -1);

            screen.MailiListName = "Prospects";
            screen.AddEmails(new List<Recipient> { new Recipient { Name = "Fay", Email = "fay@acme.example", CompanyID = 2 } });
            await screen.Save();

            var saved = Assert.Single(erp.SavedLists);
            // A new list goes out with id 0, the current user as creator and no last editor.
            Assert.Equal((0, "Prospects", "jane@operator.example", (string)null), (saved.ID, saved.Name, saved.CreatedUser, saved.LastEditUser));
            // Recipients are posted under the id the created list receives, here 40, not under the
            // 0 the list was sent with.
            Assert.Contains("POST /erp/api/MailingList/CreateOrUpdateRecipients?mailingListID=40 -> 200", log.ToString());
            var stored = Assert.Single(standIn.Stored(SavedRecipients));
            // Both values are compared through ToString, so the company id is checked as the text
            // "2".
            Assert.Equal(("fay@acme.example", "2"), (stored["ContactPersonEmailAddress"].ToString(), stored["CompanyID"].ToString()));
        }

        [Fact]
        public async Task Adding_all_employees_takes_those_with_a_name_and_a_new_valid_address()
        {
            var erp = ListThree();
            // Four employees of company 2: one whose address is already on list 3, one with a
            // valid new address, one with a malformed address and one with an empty address.
            standIn.Seed("/erp/api/Company/GetActiveEmployees",
                new { id = 11, companyID = 2, name = "Ann", emailAddress = "ann@acme.example" }, new { id = 12, companyID = 2, name = "Gus", emailAddress = "gus@acme.example" },
                new { id = 13, companyID = 2, name = "Hal", emailAddress = "hal@" }, new { id = 14, companyID = 2, name = "Ida", emailAddress = "" });
            // A contact person of the same company, which shows as available but is not an
            // employee.
            standIn.Seed("/erp/api/Company/GetContactPersons", new { companyID = 2, name = "Jo", email = "jo@acme.example" });
            var screen = await Opened(erp, 3);
            // LoadEmployees works on the selected company, so the company is chosen first.
            screen.SelectedCompany = screen.ActiveCompanies.First(x => x.ID == 2);

            await screen.LoadEmployees();
            screen.AddAllEmployees();

            // AvailableRecipients lists every employee, whatever the address, followed by the
            // contact person.
            Assert.Equal(new[] { "Ann", "Gus", "Hal", "Ida", "Jo" }, screen.AvailableRecipients.Select(x => x.Name));
            var gus = screen.Recipients.Last();
            // Only the employee with id 12 is added, taking the list from three to four, and it
            // carries its employee id, company id and the company name taken from the active
            // companies.
            Assert.Equal(4, screen.Recipients.Count);
            Assert.Equal(("gus@acme.example", 12, 2, "Acme"), (gus.Email, gus.EmployeeID, gus.CompanyID, gus.CompanyName));
        }
    }
}
