/*
 * Checks that the mobiles ribbon, built from the signed-in user's ribbon list, shows the
 * event-queue command as disabled and collapsed for a user who lacks event activation. The test
 * builds a program record and gives it one ribbon button. It then removes the user's activation
 * function and lets the container supply the ribbon class. It loads the tabs by pumping the
 * message loop, opens the form, and inspects the button.
 */
using System.Linq;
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
    /// makes it): its buttons built from the sign-in's ribbons, as the mobile forms open it.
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
                // Drops any ribbons already listed for this program id, so only one
                // ProcessEventQueue button is built; a null list counts as empty.
                Helper.loginResult.jalvoTraRibbons = (Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0]).Where(r => r.ERPID != ProgramId)
                    .Append(new MyjalvoTraRibbon { ERPID = ProgramId, Name = "ProcessEventQueue", Command = "ProcessEventQueue", GroupName = "Events", RibbonType = EnumRibonTypes.Button, ERPColumnType = (int)EnumColumntypes.Command }).ToArray();
                // Changes the shared user functions, which later tests in the "Shell" collection
                // also see.
                Helper.CurrentEmployeeFunctions.Remove(EmployeeFunctions.ipoffice_AllowEventActivation);
                var radProgram = new Rad3Program { program = program, MdiChild = host, MainProgram = true };
                radProgram.ribclass = (RibbonClass)FormLoader.TryGetInstanceFromDiContainer(typeof(MobileRibbon));
                radProgram.ribclass.RadProgram = radProgram;
                var tabs = radProgram.LoadRibbonTabs();
                // The tab load is asynchronous and its continuations are posted to the driver's
                // context, so they only run while this pumps.
                driver.PumpUntil(() => tabs.IsCompleted);

                // Called only after the tabs exist, so the command below has already been built.
                radProgram.ribclass.OnOpenForm();

                var command = (RadButtonElement)radProgram.GetRadItem("ProcessEventQueue");
                Assert.False(command.Enabled);
                Assert.Equal(ElementVisibility.Collapsed, command.Visibility);
            }
        }
    }
}
