/*
 * Opens the employee wizard through the Logins ribbon's "Wizard" command. A WinForms timer waits
 * for the wizard to become visible and then closes it twice. The screen driver answers the two
 * confirmation prompts from a queue, No and then Yes, so the first close must leave the wizard
 * open and the second must close it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using jalvoTra;
using jalvoTra.EmployeeWizard;
using jalvoTra.RibbonClasses;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// The employee wizard, opened by the employee list's ribbon (RibbonClasses.Logins, made from
    /// the container as Rad3Program makes it) with its "Wizard" command.
    /// </summary>
    [Collection("Shell")]
    public class EmployeeWizardTests
    {
        private readonly ShellFixture shell;

        public EmployeeWizardTests(ShellFixture shell) => this.shell = shell;

        [Fact]
        public void Closing_the_wizard_before_its_end_asks_first_and_no_keeps_it_open()
        {
            // Each prompt takes the next answer, No and then Yes. A third prompt would find the
            // queue empty and Dequeue would throw.
            var answers = new Queue<DialogResult>(new[] { DialogResult.No, DialogResult.Yes });
            using (var driver = new ScreenDriver(shell, box => answers.Dequeue()))
            {
                // Logins is looked up by its full type name in the ribbon assembly and resolved
                // from the container.
                var ribbon = (RibbonClass)IOC.diContainer.Resolve(typeof(RibbonClass).Assembly.GetType("jalvoTra.RibbonClasses.Logins"));
                bool stayedOpen = false;
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    // The tick polls every 50 ms, and it can only run while OnCommand pumps
                    // messages, so it works on the wizard while that is shown.
                    var wizard = Application.OpenForms.OfType<frmEmployeeWizard>().FirstOrDefault(f => f.Visible);
                    if (wizard == null) return;
                    timer.Stop();
                    wizard.Close();
                    // Visible is read after the first close, which was answered No.
                    stayedOpen = wizard.Visible;
                    wizard.Close();
                };
                timer.Start();
                ribbon.OnCommand(new WebOrderModel.MyjalvoTraRibbon { Command = "Wizard" });
                timer.Dispose();

                Assert.True(stayedOpen);
                Assert.Equal(new[] { "Are you sure you want to cancel the wizard?", "Are you sure you want to cancel the wizard?" }, driver.Messages);
                // After the second close, answered Yes, no visible wizard may be left.
                Assert.Empty(Application.OpenForms.OfType<frmEmployeeWizard>().Where(f => f.Visible));
            }
        }
    }
}
