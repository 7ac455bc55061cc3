/*
 * Loads one consultant through the real ConsultantService and ConsultantListViewModel, with the
 * employee the row points at seeded under the Employees path. The test then checks that the
 * freshly loaded row has no state image, and that editing its email raises PropertyChanged for
 * ObjectStateImage and switches the image to one ending in "Modified.png".
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ApiClients.EmployeeAPI;
using ApiClients.LeadAPI;
using AutoMapper;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using Leads.Configurations;
using Leads.Services;
using Leads.ViewModels;
using Xunit;

namespace Enterprise.Tests.Leads
{
    public class ConsultantListTests
    {
        [Fact]
        public async Task Editing_a_loaded_consultants_email_refreshes_the_state_icon()
        {
            using (var standIn = new StandIn())
            {
                // The consultant's employeeId 11 matches the id of the employee seeded on the next
                // line.
                standIn.Seed("/office/leads/v1/Consultants/1", new { id = 3, wlOperatorId = 1, emailAddress = "anna@example.com", employeeId = 11 });
                standIn.Seed("/office/Employees/v1/Employees/0", new { id = 11, name = "Anna" });
                var service = new ConsultantService(new ConsultantClient(new HttpClient(), standIn.Configuration),
                    new MapperConfiguration(c => c.AddProfile<LeadMappingConfiguration>()).CreateMapper());
                var screen = new ConsultantListViewModel(standIn.Configuration, new EventAggregator(), service, null, null,
                    new EmployeeClient(new HttpClient(), standIn.Configuration));
                await screen.LoadData();
                var row = Assert.Single(screen.Consultantes);
                // A null image is the expected look of a row that has not changed since loading.
                Assert.Null(row.ObjectStateImage);
                var changed = new List<string>();
                // The handler is attached only after LoadData, so only notifications caused by the
                // edit below are recorded.
                row.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

                row.EmailAddress = "anna.b@example.com";

                Assert.Contains("ObjectStateImage", changed);
                Assert.EndsWith("Modified.png", row.ObjectStateImage);
            }
        }
    }
}
