/*
 * Exercises the customer contract screens' view models and services against StandIn, which the
 * tests seed with JSON records and read back with Stored. A screen is built, mostly through
 * ContractsSetup, then loads, is edited through its objects' ObjectState, and saves; afterwards
 * both the stored records and the screen's own list are checked. Errors a screen would show go to
 * an ErrorRecorder, and some tests check it stays empty. A few tests call a view model's handlers
 * directly with null sender and arguments, or build one with null for the dependencies the tested
 * path does not use.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Caliburn.Micro;
using ContractRating.Contracts.DTOs;
using ContractRating.Contracts.Enums;
using CustomerContracts.Model;
using CustomerContracts.Repositories;
using CustomerContracts.Services;
using CustomerContracts.ViewModels;
using Events;
using Enterprise.Tests.ServicesStandIn;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.CustomerContractsPart
{
    public class CustomerContractsTests
    {
        [Fact]
        public async Task The_financing_partner_list_shows_the_stored_partners()
        {
            using var standIn = new StandIn();
            // The record sits under the path for operator 1, matching its wlOperatorId.
            standIn.Seed("/contracts/api/FinancingPartners/1", new { id = 7, wlOperatorId = 1, name = "Nordbank" });
            var screen = ContractsSetup.FinancingPartners(standIn, new ErrorRecorder());

            await screen.LoadData();

            var partner = Assert.Single(screen.FinancingPartners);
            Assert.Equal(7, partner.Id);
            Assert.Equal("Nordbank", partner.Name);
            // A freshly loaded partner must be Unchanged; the no-changes test below relies on that
            // to send nothing.
            Assert.Equal(ObjectState.Unchanged, partner.ObjectState);
        }

        [Fact]
        public async Task An_edited_partner_is_marked_modified_and_saved_to_the_service()
        {
            using var standIn = new StandIn();
            standIn.Seed("/contracts/api/FinancingPartners/1", new { id = 7, wlOperatorId = 1, name = "Nordbank" });
            var screen = ContractsSetup.FinancingPartners(standIn, new ErrorRecorder());
            await screen.LoadData();

            // The Name setter alone moves the partner from Unchanged to Modified.
            screen.FinancingPartners[0].Name = "Nordbank Leasing";
            Assert.Equal(ObjectState.Modified, screen.FinancingPartners[0].ObjectState);

            // True means something was sent. Afterwards the stored record has the new name and the
            // shown partner is back to Unchanged, so a second save would have nothing to send.
            Assert.True(await screen.SaveData());
            Assert.Equal("Nordbank Leasing", (string)Assert.Single(standIn.Stored("/contracts/api/FinancingPartners"))["Name"]);
            Assert.Equal(ObjectState.Unchanged, Assert.Single(screen.FinancingPartners).ObjectState);
        }

        [Fact]
        public async Task A_new_partner_is_created_and_comes_back_with_its_id()
        {
            using var standIn = new StandIn();
            var screen = ContractsSetup.FinancingPartners(standIn, new ErrorRecorder());
            // The partner has state Added and no Id; its id only comes back from the save.
            screen.FinancingPartners.Add(new FinancingPartner { ObjectState = ObjectState.Added, WlOperatorId = 1, Name = "Autolease" });

            Assert.True(await screen.SaveData());

            var stored = Assert.Single(standIn.Stored("/contracts/api/FinancingPartners"));
            Assert.Equal("Autolease", (string)stored["Name"]);
            var shown = Assert.Single(screen.FinancingPartners);
            // The stored id is read as a JSON number, hence the long cast. The shown partner must
            // have taken over that same id.
            Assert.Equal((long)stored["Id"], shown.Id);
            Assert.Equal(ObjectState.Unchanged, shown.ObjectState);
        }

        [Fact]
        public async Task Saving_without_changes_sends_nothing()
        {
            using var standIn = new StandIn();
            standIn.Seed("/contracts/api/FinancingPartners/1", new { id = 7, wlOperatorId = 1, name = "Nordbank" });
            var screen = ContractsSetup.FinancingPartners(standIn, new ErrorRecorder());
            await screen.LoadData();

            // With nothing Added, Modified or Deleted, SaveData returns false and the stored
            // record still carries the seeded name.
            Assert.False(await screen.SaveData());
            Assert.Equal("Nordbank", (string)Assert.Single(standIn.Stored("/contracts/api/FinancingPartners"))["name"]);
        }

        [Fact]
        public async Task A_new_template_saved_in_its_editor_is_not_created_again_by_the_list()
        {
            using var standIn = new StandIn();
            var events = new EventAggregator();
            var service = new TemplateService(new TemplateRepository(new HttpClient(), standIn.Configuration));
            var list = new TemplateListViewModel(standIn.Configuration, events, service, null, new ErrorRecorder());
            // The list and the editor share this one template object, so whatever the editor's
            // save writes onto it is what the list sees later.
            var template = new CommunicationAreaTemplate { WLOperatorId = 1, Name = "Nordic", ObjectState = CustomerContracts.Layout.ObjectState.Added };
            list.Templates.Add(template);
            var editor = new TemplateViewModel(events, standIn.Configuration, service, new ErrorRecorder()) { Template = template };

            Assert.True(await editor.SaveData());
            // The list's own save result is not checked. What matters is that it makes no second
            // create, leaving one stored template whose id the list's entry carries.
            await list.SaveData();

            var stored = Assert.Single(standIn.Stored("/contracts/api/Templates"));
            Assert.Equal((long)stored["Id"], Assert.Single(list.Templates).Id);
        }

        [Fact]
        public async Task Clearing_the_zones_of_a_stored_template_is_saved_by_the_list()
        {
            using var standIn = new StandIn();
            standIn.Seed("/contracts/api/Templates/1", new { id = 7, wlOperatorId = 1, name = "Nordic", zones = new[] { new { countryCodeId = 45 } } });
            var events = new EventAggregator();
            var service = new TemplateService(new TemplateRepository(new HttpClient(), standIn.Configuration));
            var list = new TemplateListViewModel(standIn.Configuration, events, service, null, new ErrorRecorder());
            var template = (await service.GetTemplates(1)).Data.Single();
            template.ObjectState = CustomerContracts.Layout.ObjectState.Unchanged; // as the list's load marks what it fetched
            list.Templates.Add(template);
            var editor = new TemplateViewModel(events, standIn.Configuration, service, new ErrorRecorder()) { Template = template };

            // ClearZones is an event handler, called here with null sender and arguments; the
            // list's save returning true shows the cleared zones were taken as a change to send.
            editor.ClearZones(null, null);
            Assert.True(await list.SaveData());

            // The zones must arrive as an empty array. If the property were missing, the
            // null-conditional gives null and the comparison with "[]" fails.
            Assert.Equal("[]", Assert.Single(standIn.Stored("/contracts/api/Templates"))["Zones"]?.ToJsonString());
        }

        [Fact]
        public void The_product_group_picked_for_a_new_summary_setting_is_put_on_the_setting()
        {
            var setting = new WLSummarySetting { WLOperatorId = 1, ProductGroupId = 2, ObjectState = CustomerContracts.Layout.ObjectState.Added };
            // The dialog gets null for its one constructor argument; selecting a product group
            // does not touch it.
            var dialog = new CustomerContracts.ViewModels.Dialogs.WLSummaryViewModel(null) { Setting = setting };

            dialog.SelectedProductGroup = new Butterfly.Contracts.DTOs.ProductGroupDTO { Id = 5, Name = "Mobile" };
            // The handler copies the picked group's Id, 5, over the setting's 2, and the state
            // must stay Added so the setting is still treated as new.
            dialog.ProductGroupSelectionChanged(null, null);

            Assert.Equal(5, setting.ProductGroupId);
            Assert.Equal(CustomerContracts.Layout.ObjectState.Added, setting.ObjectState);
        }

        [Fact]
        public async Task The_economic_service_code_list_shows_the_codes_with_their_service_code_name()
        {
            using var standIn = new StandIn();
            // The service code list is seeded alongside the codes; each economic code row also
            // carries its service code inline, and the screen must show that code's invoiceName as
            // ServiceCodeName.
            standIn.Seed("/contractrating/api/ServiceCodes", new { id = 2, invoiceName = "Calls abroad" });
            standIn.Seed("/contractrating/api/EconomicServiceCodes/1",
                new { id = 4, wlOperatorId = 1, serviceCodeId = 2, economicNumber = "1010", serviceCode = new { id = 2, invoiceName = "Calls abroad" } });
            var errors = new ErrorRecorder();
            var screen = ContractsSetup.EconomicServiceCodes(standIn, errors);

            await screen.LoadData();

            // An empty ErrorRecorder shows the load reported no failure while fetching either
            // list.
            Assert.Empty(errors.Shown);
            var code = Assert.Single(screen.EconomicServiceCodes);
            Assert.Equal("1010", code.EconomicNumber);
            Assert.Equal("Calls abroad", code.ServiceCodeName);
        }

        [Fact]
        public async Task A_deleted_economic_service_code_is_removed_from_the_service()
        {
            using var standIn = new StandIn();
            standIn.Seed("/contractrating/api/ServiceCodes", new { id = 2, invoiceName = "Calls abroad" });
            standIn.Seed("/contractrating/api/EconomicServiceCodes/1",
                new { id = 4, wlOperatorId = 1, serviceCodeId = 2, economicNumber = "1010", serviceCode = new { id = 2, invoiceName = "Calls abroad" } });
            var errors = new ErrorRecorder();
            var screen = ContractsSetup.EconomicServiceCodes(standIn, errors);
            await screen.LoadData();

            // Setting the state is all a delete needs here; the save does the rest.
            screen.EconomicServiceCodes[0].ObjectState = CustomerContracts.Layout.ObjectState.Deleted;

            Assert.True(await screen.SaveData());
            Assert.Empty(errors.Shown);
            // The row must be gone from both the store and the screen's list, so a deleted code
            // does not stay on screen after the save.
            Assert.Empty(standIn.Stored("/contractrating/api/EconomicServiceCodes"));
            Assert.Empty(screen.EconomicServiceCodes);
        }

        [Fact]
        public async Task The_contract_of_an_order_is_found_for_the_offer_system()
        {
            using var standIn = new StandIn();
            standIn.Seed("/contracts/api/Contracts/Order", new { companyId = 5, orderId = 9, contractNumber = "K-9" });
            var service = new CustomerContractsService(
                new CustomerContractRepository(new HttpClient(), standIn.Configuration), ContractsSetup.Mapper());

            // The contract is found by company 5 and order 9 together, matching the seeded
            // companyId and orderId.
            var contract = await service.GetContract(5, 9);

            Assert.Equal("K-9", contract.ContractNumber);
            Assert.Equal(9, contract.OrderId);
        }

        [Fact]
        public void A_summed_line_built_from_a_loaded_line_shows_its_values()
        {
            // Usage 120 with AmountType MIN must give UsageText "120 min.", the number followed by
            // its unit.
            var line = new OverdraftSummedLine(new OverdraftSummedLineDTO { Id = 3, InvoiceText = "Calls abroad", InvoiceAmount = 12.5m, Usage = 120, AmountType = AmountType.MIN });

            Assert.Equal(3, line.Id);
            Assert.Equal("Calls abroad", line.InvoiceText);
            Assert.Equal(12.5m, line.InvoiceAmount);
            Assert.Equal("120 min.", line.UsageText);
        }

        [Fact]
        public void Removing_the_status_filter_clears_the_status_the_contracts_are_fetched_with()
        {
            // Every dependency but the event aggregator and the error recorder is null; handling a
            // filter event uses none of them.
            var screen = new ContractListViewModel(null, null, new EventAggregator(), null, null, null, new ErrorRecorder());

            // The filter value arrives quoted, as 'Active', and must still map to
            // ContractStatus.Active.
            screen.Handle(new FilteringEvent("ContractStatus", new List<string> { "'Active'" }));
            Assert.Equal(CustomerContracts.Contracts.Enums.ContractStatus.Active, screen.SearchStatus);

            // An empty value list means no status filter, so SearchStatus goes back to null.
            screen.Handle(new FilteringEvent("ContractStatus", new List<string>()));
            Assert.Null(screen.SearchStatus);
        }
    }
}
