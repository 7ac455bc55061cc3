using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DLLUctlNew;
using Enterprise.Tests.CommunicatorLightClient;
using Enterprise.Tests.JalvoTra;
using jalvoTra;
using Newtonsoft.Json.Linq;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using VirtualPBXNew;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.VirtualPBXNew
{
    /// <summary>
    /// The PBX designer (frmIncoming, a VpbxStart) opened as the shell opens a program's form:
    /// made by FormLoader from the program's assembly, given a Rad3Program whose ribbon is built
    /// from the program's ribbons, and shown (RadMain.OpenProgram itself stops under the test host:
    /// its load needs the entry assembly). Its data comes from the order service stand-in.
    /// </summary>
    [Collection("Shell")]
    public partial class PbxDesignerScreenTests
    {
        private const int ProgramId = 7105;
        private static bool tablesSeeded;
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;
        private readonly List<string> messages = new List<string>();

        public PbxDesignerScreenTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
            if (Helper.loginResult?.UserLogin == null)
            {
                Helper.Username = "anna";
                Helper.Password = "secret";
                shell.MainWindow();
            }
            if (!tablesSeeded)
            {
                tablesSeeded = true;
                SeedPbxTables();
            }
        }

        private void Add(string table, object values) =>
            store.AddRow(table, values.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values)));

        /// <summary>The PBX tables the designer draws from (the stand-in answers only the tables it holds).</summary>
        private void SeedPbxTables()
        {
            foreach (var name in new[] { "Decisions", "SetVariables", "IVR", "Queues", "Dates", "OpeningHours", "Faxes", "GetPhone", "QueueCallBack", "MeetMe",
                "CallBack", "DISA", "PageGroups", "ReadNumbers", "SayNumbers", "Announcements", "URLcalls", "Voicemails", "Switches", "SwitchBox", "Calendars",
                "Moh", "Ringtones", "SpeedDials", "ICR", "MobileNumbers", "LCR" })
                Table(name, "ID", "Company", "Extension");
            Table("DDI", "ID", "Company", "DDI", "Extension", "UnavailExtension", "LocationID");
            Table("CompanyLocations", "ID", "Company", "Location");
            Table("PageGroupMembers", "ID", "Company", "PageGroupID", "Extension");
            store.Save(new DataTable("Soundfiles") { Columns = { { "ID", typeof(int) }, { "Company", typeof(int) }, { "Extension", typeof(int) }, { "SubID", typeof(string) },
                { "Language", typeof(string) }, { "FileName", typeof(string) }, { "FileContent", typeof(byte[]) } } });
        }

        private void Table(string name, params string[] columns)
        {
            var table = new DataTable(name);
            foreach (var c in columns)
                table.Columns.Add(c, c == "DDI" || c == "Location" ? typeof(string) : typeof(int));
            store.Save(table);
        }

        /// <summary>An extension with every column the designer's extension block reads.</summary>
        private void Extension(int company, int extension, string name) =>
            Add("SIPExtensions", new { ID = 0, Company = company, Extension = extension, Name = name, Password = "pw", EmailAddress = (string)null, PhoneType = (string)null,
                IPNumber = (string)null, Line = (string)null, BusyExtension = (string)null, UnavailExtension = (string)null, DNDExtension = (string)null });

        private static MyjalvoTraRibbon Ribbon(string name, EnumRibonTypes type) =>
            new MyjalvoTraRibbon { ERPID = ProgramId, Name = name, Command = name, GroupName = "PBX", RibbonTab = "Home", ERPColumnType = (int)EnumColumntypes.Command, RibbonType = type, NeverDisabled = true };

        /// <summary>
        /// Opens the designer with the company chosen in the shell; answer handles each modal
        /// window it opens (true when it closed it).
        /// </summary>
        private frmIncoming Open(int company, Func<Form, bool> answer)
        {
            Helper.company = new elbeLix.Company(company, "Pbx Test");
            var program = new MyjalvoTraSystem { ID = ProgramId, MenuName = "Incoming Calls", FormName = "VirtualPBXNew.frmIncoming", CommandType = (int)EnumCommandTypeId.WindowsForm };
            Helper.loginResult.jalvoTraRibbons = new[]
            {
                Ribbon("Connect", EnumRibonTypes.ToggleButton), Ribbon("Disconnect", EnumRibonTypes.ToggleButton),
                Ribbon("Show All DDI", EnumRibonTypes.Button), Ribbon("Extension", EnumRibonTypes.Button), Ribbon("Speed Dials", EnumRibonTypes.Button),
            };
            var form = (frmIncoming)FormLoader.CreateObject(typeof(frmIncoming).Assembly, "frmIncoming");
            form.Program = program;
            form.RadProgram = new Rad3Program { program = program, MainProgram = true, MdiChild = form };
            form.RadProgram.LoadRibbonTabs().GetAwaiter().GetResult();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    if (dialog is RadMessageBoxForm box) messages.Add(box.MessageText);
                    if (!answer(dialog)) dialog.Close();
                }
            };
            timer.Start();
            form.Disposed += (s, e) => timer.Dispose();
            form.Show();
            Pump();
            return form;
        }

        private static void Pump()
        {
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(25); }
        }

        /// <summary>The designer's blocks: those on the board and the unused ones (linked from no DDI) beside it.</summary>
        private static List<PBXComponentNAS> Blocks(frmIncoming form, string type) =>
            new[] { "CreatedPbxControls", "CreatedUnusedPbxControls" }
                .SelectMany(name => (IEnumerable<PBXComponentNAS>)typeof(VpbxStart).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form))
                .Where(b => b.Type == type).ToList();

        private static void AddExtensionFromRibbon(frmIncoming form)
        {
            ((RadButtonElement)form.RadProgram.GetRadItem("Extension")).PerformClick();
            Pump();
        }

        [Fact]
        public void The_designer_shows_the_chosen_companys_extensions_and_an_extension_added_from_the_ribbon_is_saved_and_reads_back()
        {
            const int company = 7115;
            Extension(company, 201, "Reception");
            Extension(company, 202, "Sales");
            Extension(company + 2, 205, "Other company");
            using (var form = Open(company, dialog =>
            {
                if (!(dialog is frmParams editor)) return false;
                editor.Controls.Find("Name", true).Single().Text = "Kitchen";
                ((RadButton)editor.Controls.Find("btnOK", true).Single()).PerformClick();
                return true;
            }))
            {
                Assert.Equal(new[] { "201", "202" }, Blocks(form, "SIPExtensions").Select(b => b.Extension).OrderBy(x => x));

                AddExtensionFromRibbon(form);

                var added = Assert.Single(Blocks(form, "SIPExtensions"), b => b.Extension == "203");
                Assert.True(added.HasChanges);
                Assert.Equal("Kitchen", added.PropertyDataset.Tables["Parameters"].Select("Name = 'Name'").Single()["Value"]);

                // The shell's Save (RadMain: Currentprogram.MdiChild.OnSave()); the board reloads.
                form.OnSave();
                Pump();

                var saved = store.Query("SELECT * FROM SIPExtensions WHERE Company = @Company", new object[] { "@Company", company }).Rows.Cast<DataRow>();
                Assert.Equal(new[] { 201, 202, 203 }, saved.Select(r => Convert.ToInt32(r["Extension"])).OrderBy(e => e));
                Assert.Equal("Kitchen", saved.Single(r => Convert.ToInt32(r["Extension"]) == 203)["Name"]);
                Assert.Equal(new[] { "201", "202", "203" }, Blocks(form, "SIPExtensions").Select(b => b.Extension).OrderBy(x => x));
                Assert.Empty(messages);
            }
        }

        /// <summary>
        /// The designer's Speed Dials (frmSpeedDials on the company's SpeedDials): a number added
        /// without an extension gets the first free one from 4000 when the dialog closes with
        /// Save and approval, and the designer's save stores it.
        /// </summary>
        [Fact]
        public void A_speed_dial_added_in_the_dialog_gets_the_next_free_extension_and_is_saved()
        {
            const int company = 7117;
            Add("SpeedDials", new { ID = 0, Company = company, Extension = 4000, Name = "Head office", Number = "4511111111", Numbertype = "Number", LastEdit = DateTime.Now, LastEditUser = "anna" });
            var filled = false;
            using (var form = Open(company, dialog =>
            {
                if (dialog is RadMessageBoxForm box) box.DialogResult = DialogResult.Yes; // "Save", then "Do you approve?"
                else if (!(dialog is frmSpeedDials)) return false;
                else if (!filled)
                {
                    filled = true;
                    var grid = (RadGridView)dialog.Controls.Find("dgv1", true).Single();
                    // As its contacts import adds rows: to the table under the grid.
                    var table = ((DataView)grid.DataSource).Table;
                    var row = table.NewRow();
                    row["Name"] = "Plumber";
                    row["Number"] = "*4522222222";
                    table.Rows.Add(row);
                    dialog.BeginInvoke(new Action(dialog.Close)); // its closing asks, outside the timer's tick
                }
                return true;
            }))
            {
                ((RadButtonElement)form.RadProgram.GetRadItem("Speed Dials")).PerformClick();
                Pump();
                form.OnSave();
                Pump();

                Assert.Equal(new[] { "Save", "Do you approve?" }, messages);
                var saved = store.Query("SELECT * FROM SpeedDials WHERE Company = @Company", new object[] { "@Company", company }).Rows.Cast<DataRow>();
                var plumber = Assert.Single(saved, r => (string)r["Name"] == "Plumber");
                Assert.Equal(4001, Convert.ToInt32(plumber["Extension"]));
                Assert.Equal(new object[] { "*4522222222", "Number", "anna" }, new[] { plumber["Number"], plumber["Numbertype"], plumber["LastEditUser"] });
            }
        }

        /// <summary>Numbers routed to the same extension and fallback are drawn as one block listing them (frmIncoming.MakeDDI).</summary>
        [Fact]
        public void Numbers_with_the_same_routing_show_as_one_block()
        {
            const int company = 7120;
            Extension(company, 201, "Reception");
            foreach (var number in new[] { "70201010", "70202020", "70203030" })
                Add("DDI", new { ID = 0, Company = company, DDI = number, Extension = 201, UnavailExtension = 301, LocationID = 0, ShowName = "Main", isDefaultTrunk = false });
            using (var form = Open(company, dialog => false))
                Assert.Single(Blocks(form, "DDI"));
        }

        /// <summary>
        /// An added extension whose number is an emergency number asks first; No leaves nothing
        /// behind (frmIncoming.rmiExtension_Click).
        /// </summary>
        [Fact]
        public void An_extension_on_an_emergency_number_is_questioned_and_No_adds_nothing()
        {
            const int company = 7116;
            Extension(company, 111, "Reception");
            using (var form = Open(company, dialog =>
            {
                if (!(dialog is RadMessageBoxForm box)) return false;
                box.DialogResult = DialogResult.No;
                return true;
            }))
            {
                AddExtensionFromRibbon(form);

                Assert.StartsWith("Extension : 112", Assert.Single(messages));
                Assert.Equal(new[] { "111" }, Blocks(form, "SIPExtensions").Select(b => b.Extension));
            }
        }

        /// <summary>
        /// The designer's live events come over the phone service's websocket (here a server of
        /// the test's own). Choosing the company the designer already shows keeps its subscription:
        /// the next refresh drops and renews it, and nothing was dropped before.
        /// </summary>
        [Fact]
        public void Choosing_the_company_already_shown_keeps_its_live_events()
        {
            const int company = 7121;
            Extension(company, 201, "Reception");
            var configuration = shell.StandIn.Configuration;
            var address = configuration["AsteriskWebSocketUrl"];
            using (var server = new TestSocketServer())
            {
                configuration["AsteriskWebSocketUrl"] = server.Url;
                try
                {
                    using (var form = Open(company, dialog => false))
                    {
                        var accepted = server.Accepted;
                        for (int i = 0; i < 100 && !accepted.IsCompleted; i++) Pump();
                        Pump();
                        var functions = new List<string>();
                        string Receive()
                        {
                            var message = TestSocketServer.Receive(accepted.Result.Socket);
                            for (int i = 0; i < 100 && !message.IsCompleted; i++) Pump();
                            return (string)JObject.Parse(message.Result)["Function"];
                        }

                        form.OnCompanyChanged();
                        form.OnRefresh(ipoRefreshReason.ByRefreshClick);
                        do functions.Add(Receive()); while (functions.Last() != "SubscribeWithCompany");

                        Assert.Equal(new[] { "UnSubscribeWithCompany", "UnSubscribeWithCompany", "SubscribeWithCompany" }, functions);
                        Assert.Empty(messages);
                    }
                }
                finally
                {
                    configuration["AsteriskWebSocketUrl"] = address;
                }
            }
        }

        /// <summary>
        /// A number picked in the ribbon's DDI filter stays picked, with the board filtered by it,
        /// when the company already shown is chosen again and the board is then refreshed.
        /// </summary>
        [Fact]
        public void The_DDI_filter_stays_after_choosing_the_company_already_shown_and_refreshing()
        {
            const int company = 7122;
            Extension(company, 201, "Reception");
            Extension(company, 202, "Sales");
            Add("DDI", new { ID = 0, Company = company, DDI = "70300001", Extension = 201, UnavailExtension = 301, LocationID = 0, ShowName = "Main", isDefaultTrunk = false });
            Add("DDI", new { ID = 0, Company = company, DDI = "70300002", Extension = 202, UnavailExtension = 302, LocationID = 0, ShowName = "Main", isDefaultTrunk = false });
            using (var form = Open(company, dialog => false))
            {
                // The DDI filter is the first drop-down the designer adds beside the ribbon's PBX buttons.
                var ddiFilter = form.RadProgram.GetRadItem("Extension").Parent.Children.OfType<RadDropDownListElement>().First();
                ddiFilter.SelectedIndex = 2;
                Pump();

                form.OnCompanyChanged();
                form.OnRefresh(ipoRefreshReason.ByRefreshClick);
                Pump();

                Assert.Equal("70300002", ddiFilter.SelectedItem?.Text);
                Assert.Equal(new[] { "70300002" }, Blocks(form, "DDI").Select(b => b.Extension));
            }
        }
    }
}
