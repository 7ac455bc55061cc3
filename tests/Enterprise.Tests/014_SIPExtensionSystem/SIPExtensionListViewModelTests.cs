using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SIPExtensionSystem.Presentation;
using WpfControls;
using WpfControls.Layout;
using Xunit;

namespace Enterprise.Tests.SipExtensions
{
    public class SIPExtensionListViewModelTests
    {
        private const string ThreeExtensions = "{\"success\":true,\"data\":[" +
            "{\"id\":1,\"company\":7,\"extension\":100,\"name\":\"Reception\",\"employeeId\":5,\"stateId\":2,\"accountNumber\":42,\"phoneType\":\"T46\",\"night\":true}," +
            "{\"id\":2,\"company\":7,\"extension\":9,\"name\":\"Lab\",\"stateId\":1,\"accountNumber\":-1,\"night\":true}," +
            "{\"id\":3,\"company\":7,\"extension\":10,\"name\":\"Old\",\"stateId\":1,\"accountNumber\":-1,\"night\":true,\"closed\":\"2020-01-01T00:00:00\"}]}";

        private static ExtensionGateway Gateway() => new ExtensionGateway()
            .On("GET", ExtensionSetup.Path + "/7", ThreeExtensions)
            .On("GET", "/SIPExtension/v1/SIPExtensionStates/3", "{\"success\":true,\"data\":[{\"id\":2,\"description\":\"Open\"},{\"id\":1,\"description\":\"Active\"}]}")
            .On("GET", "/Employees/v1/Employees/7", "{\"success\":true,\"data\":[{\"id\":5,\"name\":\"Kim\"}]}")
            .On("GET", "/Mobiles/7", "{\"success\":true,\"data\":[]}")
            .On("GET", "/SIPExtension/v1/PhoneTypes", "{\"success\":true,\"data\":[{\"id\":1,\"name\":\"T46\",\"description\":\"Yealink T46\"}]}");

        [Fact]
        public async Task Loading_sorts_extensions_by_number_and_fills_their_display_names()
        {
            var gateway = Gateway();
            var screen = ExtensionSetup.Screen(gateway);

            await screen.LoadData();

            Assert.Contains("GET " + ExtensionSetup.Path + "/7?showSimple=false&showClosed=True", gateway.Requests);
            Assert.Equal(new[] { "9", "10", "100" }, screen.SIPExtensions.Select(x => x.Extension));
            var reception = screen.SIPExtensions[2];
            Assert.Equal(("Kim", "Open", "Yealink T46", screen.Companies[1].DisplayString),
                (reception.EmployeeName, reception.StateName, reception.PhoneTypeName, reception.AccountNumberName));
            Assert.Equal(new[] { "", "Active", "Open" }, screen.SIPExtensionStates.Select(x => x.Value));
            Assert.All(screen.SIPExtensions, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
            Assert.Equal(("3", "2"), (screen.RowCountText, screen.ActiveCountText));
        }

        [Fact]
        public async Task Saving_sends_each_changed_row_by_its_state_and_keeps_the_returned_rows()
        {
            var gateway = Gateway()
                .On("POST", ExtensionSetup.Path, "{\"success\":true,\"data\":{\"id\":4,\"company\":7,\"extension\":11,\"stateId\":1,\"accountNumber\":-1,\"night\":true}}")
                .On("PUT", ExtensionSetup.Path, "{\"success\":true,\"data\":{\"id\":1,\"company\":7,\"extension\":100,\"name\":\"Front desk\",\"stateId\":2,\"accountNumber\":42,\"night\":true}}");
            var screen = ExtensionSetup.Screen(gateway);
            await screen.LoadData();
            gateway.Requests.Clear();

            screen.SIPExtensions[2].Name = "Front desk";
            screen.SIPExtensions[2].ObjectState = ObjectState.Modified;
            screen.SIPExtensions[0].ObjectState = ObjectState.Deleted;
            screen.SIPExtensions.Add(new SIPExtension { Company = 7, Extension = "11", StateId = 1, AccountNumber = -1, Night = true, ObjectState = ObjectState.New });

            Assert.True(await screen.SaveData());

            Assert.Equal(new[] { "DELETE", "PUT", "POST" }, gateway.Requests.Select(x => x.Split(' ')[0]));
            Assert.Equal("DELETE " + ExtensionSetup.Path + "/7/2", gateway.Requests[0]);
            Assert.Equal(new[] { "10", "11", "100" }, screen.SIPExtensions.Select(x => x.Extension));
            Assert.Equal("Front desk", screen.SIPExtensions[2].Name);
            Assert.All(screen.SIPExtensions, x => Assert.Equal(ObjectState.Unchanged, x.ObjectState));
        }

        [Fact]
        public async Task A_new_extension_takes_the_next_number_but_not_below_the_programs_start_number()
        {
            var screen = ExtensionSetup.Screen(Gateway(), new ScriptedExtensionDialog(_ => System.Windows.Forms.DialogResult.OK));
            await screen.LoadData();

            screen.ProgramDefinition = new ProgramDefinition { ExtensionStartNo = 50 };
            screen.HandleNewEvent();
            screen.ProgramDefinition = new ProgramDefinition { ExtensionStartNo = 500 };
            screen.HandleNewEvent();

            var added = screen.SIPExtensions.Skip(3).ToList();
            Assert.Equal(new[] { "101", "500" }, added.Select(x => x.Extension));
            Assert.All(added, x => Assert.Equal((ObjectState.New, 7, -1), (x.ObjectState, x.Company, x.AccountNumber)));
            Assert.Matches("^[a-f0-9]{32}$", added[0].Password);
            Assert.NotEqual(added[0].Password, added[1].Password);
        }

        [Fact]
        public async Task Filtering_joins_the_rows_of_every_value_and_an_empty_value_means_none_set()
        {
            var screen = ExtensionSetup.Screen(Gateway());
            await screen.LoadData();

            screen.Filters = new Dictionary<string, List<string>> { ["EmployeeID"] = new List<string> { "", "5" } };
            screen.FilterData();
            Assert.Equal(new[] { "9", "10", "100" }, screen.SIPExtensions.Select(x => x.Extension));

            screen.Filters = new Dictionary<string, List<string>> { ["EmployeeID"] = new List<string> { "5" }, ["PhoneType"] = new List<string> { "'T46'" } };
            screen.FilterData();
            Assert.Equal(new[] { "100", "100" }, screen.SIPExtensions.Select(x => x.Extension));
        }
    }
}
