using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mobiles.Contracts.DTOs;
using jalvoTra;
using jalvoTra.RibbonClasses;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The mobiles program's ribbon (RibbonClasses.MobileRibbon, made by the container as FormLoader
    /// makes it): its buttons built from the sign-in's ribbons, as the mobile forms open it, and
    /// the bookmarks of its letters.
    /// </summary>
    [Collection("Shell")]
    public class MobileRibbonTests
    {
        private const int ProgramId = 7441;
        private readonly ShellFixture shell;

        public MobileRibbonTests(ShellFixture shell) => this.shell = shell;

        [Fact]
        public void A_user_without_event_activation_gets_no_activate_events_command()
        {
            using (var driver = new ScreenDriver(shell))
            using (var host = new mdiChild())
            {
                var program = new MyjalvoTraSystem { ID = ProgramId, MenuName = "Mobiles", CommandType = (int)EnumCommandTypeId.WindowsForm, FormName = "jalvoTra.MobilesListView", SQLName = string.Empty, clsName = "MobileRibbon" };
                Helper.loginResult.jalvoTraRibbons = (Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0]).Where(r => r.ERPID != ProgramId)
                    .Append(new MyjalvoTraRibbon { ERPID = ProgramId, Name = "ProcessEventQueue", Command = "ProcessEventQueue", GroupName = "Events", RibbonType = EnumRibonTypes.Button, ERPColumnType = (int)EnumColumntypes.Command }).ToArray();
                Helper.CurrentEmployeeFunctions.Remove(EmployeeFunctions.ipoffice_AllowEventActivation);
                var radProgram = new Rad3Program { program = program, MdiChild = host, MainProgram = true };
                radProgram.ribclass = (RibbonClass)FormLoader.TryGetInstanceFromDiContainer(typeof(MobileRibbon));
                radProgram.ribclass.RadProgram = radProgram;
                var tabs = radProgram.LoadRibbonTabs();
                driver.PumpUntil(() => tabs.IsCompleted);

                radProgram.ribclass.OnOpenForm();

                var command = (RadButtonElement)radProgram.GetRadItem("ProcessEventQueue");
                Assert.False(command.Enabled);
                Assert.Equal(ElementVisibility.Collapsed, command.Visibility);
            }
        }

        /// <summary>
        /// The welcome letter's bookmarks (as PrintWelcome makes them for each mobile) for a mobile
        /// with no primary card: its card and SIM bookmarks are empty.
        /// </summary>
        [Fact]
        public void A_welcome_letter_for_a_mobile_with_no_sim_card_has_empty_pin_and_puk()
        {
            using (new ScreenDriver(shell))
            {
                var ribbon = (MobileRibbon)FormLoader.TryGetInstanceFromDiContainer(typeof(MobileRibbon));
                var mobile = new MobileDTO { MobileNumber = "20304050", Cards = new List<MobileCardDTO>(), Address = new AddressDTO { StreetName = "Harbour Road" }, Invoice = new MobileInvoiceDTO(), Porting = new MobilePortingDTO() };
                var company = new CompanyDTO { Id = 9501, Name = "Print Customer ApS" };
                var bookmarks = (Dictionary<string, string>)typeof(MobileRibbon).GetMethod("GetMobileBookMarkValues", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(ribbon, new object[] { mobile, null, company, company, new SubscriptionDTO { Name = "Mobile Basic" } });

                Assert.Equal(new[] { "", "", "", "", "" }, new[] { "<%PINCode%>", "<%PUKCode%>", "<%PINCode2%>", "<%PUKCode2%>", "<%ICCCode%>" }.Select(k => bookmarks[k]));
                Assert.Equal("20304050", bookmarks["<%Mobile%>"]);
            }
        }
    }
}
