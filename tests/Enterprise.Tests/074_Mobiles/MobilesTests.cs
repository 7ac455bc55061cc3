using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using AutoMapper;
using Caliburn.Micro;
using Enterprise.Tests.ServicesStandIn;
using Mobiles.Configuration;
using Mobiles.Contracts.Enums;
using Mobiles.Model;
using Mobiles.Presentation;
using Mobiles.ViewModels;
using Xunit;

namespace Enterprise.Tests.MobileScreens
{
    public class MobilesTests : IDisposable
    {
        private const string Service = "/mobiles/api/";
        private readonly StandIn standIn = new StandIn();

        public void Dispose() => standIn.Dispose();

        private SimCardWarningListViewModel WarningList() =>
            new SimCardWarningListViewModel(new SimCardWarningRepository(new HttpClient(), standIn.Configuration), new EventAggregator(), standIn.Configuration, null);

        [Fact]
        public async Task The_mobiles_of_a_company_are_listed_unchanged()
        {
            standIn.Seed(Service + "Mobiles/7",
                new { id = 11, company = 7, mobileNumber = "20304050", name = "Anna" },
                new { id = 12, company = 7, mobileNumber = "20304051", name = "Bo" });
            var mapper = new MapperConfiguration(c => c.AddProfile<MobileMappingsConfiguration>()).CreateMapper();
            // The converter is built from real repositories and the module's mapping profile, over
            // separate HttpClients.
            var converter = new MobilePresentationConverter(new MobileRepository(new HttpClient(), standIn.Configuration), null,
                new EventTypeRepository(new HttpClient(), standIn.Configuration), mapper);

            var mobiles = await converter.GetItems(7);

            // Rows are sorted by number so the assertion does not depend on the order the service
            // returns them in.
            Assert.Equal(new[] { ("20304050", "Anna"), ("20304051", "Bo") }, mobiles.Select(m => (m.MobileNumber, m.Name)).OrderBy(m => m.Item1));
            Assert.All(mobiles, m => Assert.Equal(MobilesObjectState.Unchanged, m.ObjectState));
        }

        [Fact]
        public async Task The_sim_card_warnings_of_the_operator_are_listed()
        {
            // The card type is seeded as the enum's integer value, and the loaded warning must map
            // it back to SimCardType.Esim.
            standIn.Seed(Service + "SimCardWarnings/1", new { id = 3, wlOperatorId = 1, simCardType = (int)SimCardType.Esim, warningAmount = 25, email = "stock@example.com" });
            var screen = WarningList();

            await screen.LoadData();

            var warning = Assert.Single(screen.Warnings);
            Assert.Equal((3, SimCardType.Esim, 25, "stock@example.com"), (warning.Id, warning.SimCardType, warning.WarningAmount, warning.Email));
        }

        [Fact]
        public async Task A_new_warning_is_created_on_save_and_shown_as_saved()
        {
            var screen = WarningList();
            screen.HandleNewEvent();
            // HandleNewEvent puts the new warning at index 0 of an otherwise empty list, since
            // nothing is loaded first.
            screen.Warnings[0].WarningAmount = 40;

            await screen.SaveData();

            var stored = Assert.Single(standIn.Stored(Service + "SimCardWarnings"));
            // The stored warning is expected to carry WLOperatorId 1 under these exact key
            // casings.
            Assert.Equal((1, 40), ((int)stored["WLOperatorId"], (int)stored["WarningAmount"]));
            var shown = Assert.Single(screen.Warnings);
            Assert.Equal((40, MobilesObjectState.Unchanged), (shown.WarningAmount, shown.ObjectState));
            // After saving, the shown warning carries the id the service assigned, and its state
            // is Unchanged.
            Assert.NotEqual(0, shown.Id);
        }

        [Fact]
        public async Task Deleting_one_warning_keeps_the_other_warnings_of_the_operator()
        {
            standIn.Seed(Service + "SimCardWarnings/1",
                new { id = 3, wlOperatorId = 1, simCardType = (int)SimCardType.Esim, warningAmount = 25 },
                new { id = 4, wlOperatorId = 1, simCardType = (int)SimCardType.Prepaid, warningAmount = 10 });
            var screen = WarningList();
            await screen.LoadData();
            // Only warning 3 is marked for deletion; warning 4 is left untouched.
            screen.Warnings.Single(w => w.Id == 3).ObjectState = MobilesObjectState.Deleted;

            await screen.SaveData();

            // Only warning 4 should remain stored for the operator after the save.
            Assert.Equal(4, (int)Assert.Single(standIn.Stored(Service + "SimCardWarnings"))["id"]);
        }

        [Fact]
        public async Task A_mobile_without_data_sharing_cards_shows_blank_data_card_columns()
        {
            standIn.Seed(Service + "Mobiles/7",
                new { id = 11, company = 7, mobileNumber = "20304050", name = "Anna", cards = new[] { new { id = 1, type = (int)CardType.Main, msisdn = "20304050", icc = "8945", activated = "2024-01-02T00:00:00" } } });
            var mapper = new MapperConfiguration(c => c.AddProfile<MobileMappingsConfiguration>()).CreateMapper();
            var converter = new MobilePresentationConverter(new MobileRepository(new HttpClient(), standIn.Configuration), null,
                new EventTypeRepository(new HttpClient(), standIn.Configuration), mapper);

            var mobile = Assert.Single(await converter.GetItems(7));

            // The columns are expected to hold empty strings, not null.
            Assert.Equal(("", "", ""), (mobile.ICCDataCard1, mobile.MSISDNDataCard2, mobile.ActivatedDataCard3));
        }

        [Fact]
        public async Task Mobiles_without_features_are_listed_with_the_support_data_loaded()
        {
            standIn.Seed(Service + "Mobiles/supportdata", new { companyId = 7, wlSubscriptions = new[] { new { abbType = 1, roamingAllowed = false } } });
            standIn.Seed(Service + "Mobiles/7", new { id = 11, company = 7, mobileNumber = "20304050", name = "Anna", abbType = 1 });
            var mapper = new MapperConfiguration(c => c.AddProfile<MobileMappingsConfiguration>()).CreateMapper();
            var converter = new MobilePresentationConverter(new MobileRepository(new HttpClient(), standIn.Configuration), null,
                new EventTypeRepository(new HttpClient(), standIn.Configuration), mapper);
            // Support data is loaded before the items are listed; the expected roaming values
            // below rest on that order.
            await converter.GetMobileSupportData(7);

            var mobile = Assert.Single(await converter.GetItems(7));

            // Both flags follow the seeded subscription for abbType 1, whose roamingAllowed is
            // false.
            Assert.Equal((false, false), (mobile.RoamingAllowed, mobile.Features.DataRoaming));
        }
    }
}
