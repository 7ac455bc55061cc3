using BulkMailing.Filters;
using BulkMailing.Models;
using ErpService.Contracts.DTO;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Enterprise.Tests.BulkMail
{
    public class MailingListTests
    {
        private static ErpFake ListThree()
        {
            var erp = new ErpFake();
            erp.Companies.Add(new CompanyDTO { ID = 4, WLOperatorID = 7, Name = "Beta" });
            erp.Companies.Add(new CompanyDTO { ID = 2, WLOperatorID = 7, Name = "Acme" });
            erp.Companies.Add(new CompanyDTO { ID = 1, WLOperatorID = 7, Name = "Beta" });
            erp.Companies.Add(new CompanyDTO { ID = 3, WLOperatorID = 8, Name = "Elsewhere" });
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

        [Fact]
        public void Opening_a_list_shows_its_recipients_with_the_names_of_the_operators_active_companies()
        {
            var screen = BulkSetup.MailingList(ListThree(), new TestUser());
            screen.MailingID = 3;

            BulkSetup.ViewLoaded(screen);

            Assert.Equal(("Partners", "All partners"), (screen.MailiListName, screen.Description));
            Assert.True(screen.CanDelete);
            Assert.Equal(new[] { "Acme : 2", "Beta : 1", "Beta : 4" }, screen.ActiveCompanies.Cast<ComboCompany>().Select(x => x.DisplayName));
            // Company 3 belongs to another operator, so its name is not filled in.
            Assert.Equal(new[] { "Ann:Acme", "Eve:", "Cy:" }, screen.Recipients.Select(x => $"{x.Name}:{x.CompanyName}"));
            Assert.False(screen.ShowBusyIndicator);
        }

        [Fact]
        public void Saving_a_list_stores_it_as_edited_by_the_user_and_removes_recipients_taken_off_it()
        {
            var erp = ListThree();
            var screen = BulkSetup.MailingList(erp, new TestUser());
            screen.MailingID = 3;
            BulkSetup.ViewLoaded(screen);

            screen.Recipients.Remove(screen.Recipients.Single(x => x.Name == "Eve"));
            screen.AddEmails(new List<Recipient>
            {
                new Recipient { Name = "Dan", Email = "dan@delta.example", CompanyID = 9 },
                new Recipient { Name = "Bad", Email = "not an address" },
                new Recipient { Name = "Ann again", Email = "ann@acme.example" },
                new Recipient { Name = "", Email = "nameless@delta.example" },
            });
            screen.Save().Wait();

            var saved = Assert.Single(erp.SavedLists);
            Assert.Equal((3, 7, "jane@operator.example", "first@operator.example"), (saved.ID, saved.WLOperatorID, saved.LastEditUser, saved.CreatedUser));
            Assert.Equal(new[] { "SaveList:3:ann@acme.example,eve@else.example,cy@free.example,dan@delta.example", "RemoveList:3:eve@else.example" },
                erp.RecipientCalls.Select(x => $"{x.Call}:{x.Id}:{string.Join(",", x.Emails)}"));
            Assert.False(screen.HasChanges);
        }

        [Fact]
        public void A_new_list_is_created_by_the_user_and_its_recipients_go_to_the_id_it_gets()
        {
            var erp = ListThree();
            var screen = BulkSetup.MailingList(erp, new TestUser());
            screen.MailingID = -1;
            BulkSetup.ViewLoaded(screen);

            screen.MailiListName = "Prospects";
            screen.AddEmails(new List<Recipient> { new Recipient { Name = "Fay", Email = "fay@acme.example", CompanyID = 2 } });
            screen.Save().Wait();

            var saved = Assert.Single(erp.SavedLists);
            Assert.Equal((0, "Prospects", "jane@operator.example", (string)null), (saved.ID, saved.Name, saved.CreatedUser, saved.LastEditUser));
            Assert.Equal("SaveList:40:fay@acme.example", erp.RecipientCalls.Select(x => $"{x.Call}:{x.Id}:{string.Join(",", x.Emails)}").Single());
            Assert.Equal(2, erp.MailingLists[40].Recipients.Single().CompanyID);
        }

        [Fact]
        public void Adding_all_employees_takes_those_with_a_name_and_a_new_valid_address()
        {
            var erp = ListThree();
            erp.Employees[2] = new List<EmployeeDTO>
            {
                new EmployeeDTO { ID = 11, Name = "Ann", EmailAddress = "ann@acme.example" },
                new EmployeeDTO { ID = 12, Name = "Gus", EmailAddress = "gus@acme.example" },
                new EmployeeDTO { ID = 13, Name = "Hal", EmailAddress = "hal@" },
                new EmployeeDTO { ID = 14, Name = "Ida", EmailAddress = "" },
            };
            erp.ContactPersons[2] = new List<ContactPersonDTO> { new ContactPersonDTO { Name = "Jo", Email = "jo@acme.example" } };
            var screen = BulkSetup.MailingList(erp, new TestUser());
            screen.MailingID = 3;
            BulkSetup.ViewLoaded(screen);
            screen.SelectedCompany = screen.ActiveCompanies.First(x => x.ID == 2);

            screen.LoadEmployees().Wait();
            screen.AddAllEmployees();

            Assert.Equal(new[] { "Ann", "Gus", "Hal", "Ida", "Jo" }, screen.AvailableRecipients.Select(x => x.Name));
            var gus = screen.Recipients.Last();
            Assert.Equal(4, screen.Recipients.Count);
            Assert.Equal(("gus@acme.example", 12, 2, "Acme"), (gus.Email, gus.EmployeeID, gus.CompanyID, gus.CompanyName));
        }
    }
}
