using System.Data;
using System.Linq;
using System.Windows.Forms;
using Enterprise.Tests.JalvoTra;
using jalvoTra;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>
    /// 068's phone provisioning screens (frmGigaset, Snom's RegisterSnom), opened as the shell
    /// opens a program's form, with the company's phones from the order service stand-in, commanding
    /// the phone makers' redirect servers (the REST stand-in's XML-RPC services, where the test
    /// host's App.config points them). The screens ask "WARNING" before they register or deregister.
    /// </summary>
    [Collection("Shell")]
    public class PhoneProvisioningScreenTests
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public PhoneProvisioningScreenTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        private void Add(string table, object values) =>
            store.AddRow(table, values.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values)));

        /// <summary>What the screen's output box shows, a line each.</summary>
        private static string[] Output(Control form) => ScreenDriver.Control<TextBox>(form, "txtShowResults").Text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

        private static void Click(Control form, string button) => ScreenDriver.Control<Button>(form, button).PerformClick();

        /// <summary>
        /// Gigaset (frmGigaset): of the company's extensions only the one with a Gigaset phone is
        /// offered, not registered at first; registering it keeps the password the server gives in
        /// GigasetProvisioningPasswords and the list of the phone type shows the phone;
        /// deregistering it deletes the password and the list no longer shows it.
        /// </summary>
        [Fact]
        public void A_gigaset_phone_is_registered_listed_and_deregistered_with_its_provisioning_password()
        {
            Add("PhoneTypes", new { ID = 0, PhoneType = "GigasetN510-7301", Producer = "gigaset" });
            Add("SIPExtensions", new { ID = 0, Company = 7301, Extension = "201", IPNumber = "7C2F80730101", IPNumberFull = "7C2F80730101-1", PhoneType = "GigasetN510-7301" });
            Add("PhoneTypes", new { ID = 0, PhoneType = "SnomD785-7301", Producer = "snom" });
            Add("SIPExtensions", new { ID = 0, Company = 7301, Extension = "202", IPNumber = "000413730102", IPNumberFull = "000413730102-1", PhoneType = "SnomD785-7301" });
            Helper.company = new elbeLix.Company(7301, "Gigaset Test");
            using (var driver = new ScreenDriver(shell))
            {
                var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmGigaset", 7301);
                var extensions = ScreenDriver.Control<ComboBox>(form, "cmbExtensions");
                Assert.Equal(new[] { "201" }, extensions.Items.Cast<object>().Select(extensions.GetItemText));
                ScreenDriver.Control<ComboBox>(form, "cmbPhoneType").SelectedValue = "GigasetN510-7301";
                Click(form, "btnCheck");
                Assert.Equal(new[] { "False", "7C2F80730101", "The MAC address is not registered.", "End" }, Output(form));

                Click(form, "btnRegister");
                var saved = Assert.Single(store.Query("SELECT * FROM GigasetProvisioningPasswords WHERE Mac = '7C2F80730101'", null).Rows.Cast<DataRow>());
                Assert.Equal(new[] { "True", "OK:" + saved["Password"], "End" }, Output(form));
                Click(form, "btnList");
                var listed = Output(form);
                Assert.Equal(2, listed.Length);
                Assert.Matches("^7C2F80730101 zalmenix ", listed[0]);

                Click(form, "btnDeregister");
                Assert.Equal(new[] { "True", "OK", "End" }, Output(form));
                Assert.Empty(store.Query("SELECT * FROM GigasetProvisioningPasswords WHERE Mac = '7C2F80730101'", null).Rows);
                Click(form, "btnList");
                Assert.Equal(new[] { "End" }, Output(form));
                Assert.Equal(new[] { "Do you want to register 7C2F80730101-1 extension?", "Do you want to deregister 7C2F80730101-1 extension?" }, driver.Messages);
                Assert.Empty(driver.Errors);
                form.Close();
            }
        }

        /// <summary>
        /// Gigaset, all phones deregistered: the password of a phone the server answers "OK" is
        /// deleted, that of a phone it could not deregister (not registered with it) is kept.
        /// </summary>
        [Fact]
        public void Deregistering_all_gigaset_phones_keeps_the_password_of_a_phone_not_deregistered()
        {
            Add("PhoneTypes", new { ID = 0, PhoneType = "GigasetN510-7302", Producer = "gigaset" });
            foreach (var n in new[] { "01", "02" })
                Add("SIPExtensions", new { ID = 0, Company = 7302, Extension = "2" + n, IPNumber = "7C2F807302" + n, IPNumberFull = "7C2F807302" + n + "-1", PhoneType = "GigasetN510-7302" });
            Helper.company = new elbeLix.Company(7302, "Gigaset All Test");
            using (var driver = new ScreenDriver(shell))
            {
                var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmGigaset", 7302);
                ScreenDriver.Control<ComboBox>(form, "cmbExtensions").SelectedValue = "7C2F80730201-1";
                Click(form, "btnRegister");
                Add("GigasetProvisioningPasswords", new { Mac = "7C2F80730202", Password = "kept" }); // the server no longer has it
                Click(form, "btnAllDereg");
                Assert.Equal(new[] { "True", "OK", "The MAC address is not registered.", "End" }, Output(form));
                Assert.Empty(store.Query("SELECT * FROM GigasetProvisioningPasswords WHERE Mac = '7C2F80730201'", null).Rows);
                Assert.Equal("kept", Assert.Single(store.Query("SELECT * FROM GigasetProvisioningPasswords WHERE Mac = '7C2F80730202'", null).Rows.Cast<DataRow>())["Password"]);
                Assert.Empty(driver.Errors);
                form.Close();
            }
        }

        /// <summary>
        /// Snom (RegisterSnom): registering an extension's phone registers its MAC with the
        /// provisioning URL for its phone type (an m9 the IPv4 host's), which a check then shows.
        /// </summary>
        [Fact]
        public void A_snom_phone_is_registered_with_its_phone_types_provisioning_url()
        {
            Add("SIPExtensions", new { ID = 0, Company = 7311, Extension = "301", IPNumber = "000413731101", IPNumberFull = "000413731101-1", PhoneType = "snomD785" });
            Add("SIPExtensions", new { ID = 0, Company = 7311, Extension = "302", IPNumber = "000413731102", IPNumberFull = "000413731102-1", PhoneType = "M9" });
            Helper.company = new elbeLix.Company(7311, "Snom Test");
            using (var driver = new ScreenDriver(shell))
            {
                var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "Snom.RegisterSnom", 7311);
                var extensions = ScreenDriver.Control<ComboBox>(form, "cmbExtensions");
                foreach (var (mac, url) in new[] { ("000413731101", "https://prov.provisioning.example/AutoConfig.aspx?mac={mac}"), ("000413731102", "https://prov-ipv4.provisioning.example/AutoConfig.aspx?mac={mac}") })
                {
                    extensions.SelectedValue = mac;
                    Click(form, "btnRegister");
                    driver.PumpUntil(() => Output(form).LastOrDefault() == "End");
                    Assert.Matches("^True OK:\\S+ End$", string.Join(" ", Output(form)));
                    Click(form, "btnCheck");
                    driver.PumpUntil(() => Output(form).LastOrDefault() == "End");
                    Assert.Equal(new[] { "True", mac, url, "End" }, Output(form));
                }
                Assert.Empty(driver.Errors);
                form.Close();
            }
        }
    }
}
