using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jalvoTra;
using Telerik.WinControls.UI;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The loader program (frmLoadMdiChildByName, a form program whose ProgramParameter names the
    /// window to open): made by FormLoader for the program's FormName and shown (the main window
    /// is not shown in the test host, see TableEditorTests), it makes the named window and opens
    /// it in the main window with RadMain.OpenForm, closing itself.
    /// </summary>
    [Collection("Shell")]
    public class LoadMdiChildByNameTests
    {
        private readonly ShellFixture shell;

        public LoadMdiChildByNameTests(ShellFixture shell) => this.shell = shell;

        /// <summary>Shows the loader for a program with the given parameter; gives the text of an error it shows.</summary>
        private static string Load(ScreenDriver driver, MyjalvoTraSystem program, out frmLoadMdiChildByName loader)
        {
            var before = driver.Errors.Count;
            // As FormLoader.CreateForm makes it (which looks for the assembly beside the test host's exe).
            var form = (frmLoadMdiChildByName)FormLoader.CreateObject(typeof(frmLoadMdiChildByName).Assembly, "frmLoadMdiChildByName");
            form.Program = program;
            form.RadProgram = new Rad3Program { program = program, MainProgram = true, MdiChild = form };
            form.Show();
            loader = form;
            driver.PumpUntil(() => form.IsDisposed || driver.Errors.Count > before);
            return driver.Errors.Skip(before).FirstOrDefault()?.Message;
        }

        [Fact]
        public void The_named_window_opens_in_the_main_window_and_a_program_without_a_name_is_refused()
        {
            using (var driver = new ScreenDriver(shell))
            {
                Helper.company = new elbeLix.Company(7662, "Loader Test");
                Helper.loginResult.jalvoTraRibbons = Helper.loginResult.jalvoTraRibbons ?? new MyjalvoTraRibbon[0];
                var main = RadMain.Instance;
                // The grid layouts the main window's load reads (see TableEditorTests).
                typeof(RadMain).GetMethod("LoadWindowPositions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                var program = new MyjalvoTraSystem { ID = 7662, MenuName = "Voicemail boxes", SQLName = "Voicemails", CommandType = (int)EnumCommandTypeId.WindowsForm, FormName = "jalvoTra.frmLoadMdiChildByName" };

                program.ProgramParameter = "jalvoTra.frmVoiceMailAdministration";
                Assert.Null(Load(driver, program, out var loader));
                driver.PumpUntil(() => main.Currentprogram?.MdiChild is frmVoiceMailAdministration);
                Assert.Same(program, main.Currentprogram.MdiChild.Program);
                Assert.True(loader.IsDisposed);

                program.ProgramParameter = null;
                Assert.Contains("Cannot open window: Voicemail boxes - 'Program parameters' = null!", Load(driver, program, out loader));
                Assert.False(loader.IsDisposed);
                loader.Close();
            }
        }
    }
}
