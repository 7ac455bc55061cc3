using System;
using System.Data;
using System.Linq;
using Autofac;
using Enterprise.Tests.JalvoTra;
using jalvoTra;
using VirtualPBXNew;
using Xunit;

namespace Enterprise.Tests.VirtualPBXNew
{
    /// <summary>
    /// The PBX designer's data as the designer (VpbxStart.StartProgram, CreateNewRow, SaveNow)
    /// reads and writes it: through its data class (Common.GetDB(), fenvalioServiceWrapper) and
    /// the shell's MDIMain from the order service stand-in. The designer form itself is not
    /// opened: its block editor (frmParams) can't be made (its icon resource is missing), and the
    /// board needs every PBX table and the communicator service.
    /// </summary>
    [Collection("Shell")]
    public class VirtualPbxDesignerTests
    {
        private const int Company = 7105;
        private readonly OrderService.TableStore store;

        public VirtualPbxDesignerTests(ShellFixture shell)
        {
            store = shell.OrderService.OrderService.Store;
            if (Helper.loginResult?.UserLogin == null)
            {
                // The user signs in when the main window is made, as in the program.
                Helper.Username = "anna";
                Helper.Password = "secret";
                shell.MainWindow();
            }
        }

        private void AddExtension(int company, int extension, string name) =>
            store.AddRow("SIPExtensions", new System.Collections.Generic.Dictionary<string, object>
            {
                ["ID"] = 0, ["Company"] = company, ["Extension"] = extension, ["Name"] = name, ["Password"] = "pw",
            });

        [Fact]
        public void The_designer_loads_the_companys_extensions_and_an_added_extension_is_saved_and_reads_back()
        {
            AddExtension(Company, 201, "Reception");
            AddExtension(Company, 202, "Sales");
            AddExtension(Company + 1, 201, "Other company");
            Helper.company = new elbeLix.Company(Company, "Pbx Test");
            var db = new fenvalioServiceWrapper();

            var ds = db.getData2(Company, "Admin", "anna");
            var extensions = ds.Tables["SIPExtensions"];
            Assert.Equal(new[] { "Reception", "Sales" }, extensions.Rows.Cast<DataRow>().Select(r => (string)r["Name"]).OrderBy(n => n));

            // A new extension as the designer's CreateNewRow makes it: a temporary negative ID and
            // the next free extension number.
            var row = extensions.NewRow();
            row["Company"] = Company;
            row["ID"] = -1;
            row["Extension"] = Helper.GetNextExtension("SIPExtensions", extensions);
            row["Name"] = "Kitchen";
            row["Password"] = Guid.NewGuid().ToString().Replace("-", "");
            extensions.Rows.Add(row);
            db.SaveData(ds.GetChanges());

            var saved = db.getData2(Company, "Admin", "anna").Tables["SIPExtensions"].Rows.Cast<DataRow>();
            Assert.Equal(new[] { 201, 202, 203 }, saved.Select(r => Convert.ToInt32(r["Extension"])).OrderBy(e => e));
            Assert.Equal("Kitchen", saved.Single(r => Convert.ToInt32(r["Extension"]) == 203)["Name"]);
        }

        /// <summary>
        /// Adding an extension asks first when its number is an emergency or public service
        /// number (frmIncoming.rmiExtension_Click); the reserved numbers come from the service's
        /// ReservedExtensions table, read once a process.
        /// </summary>
        [Fact]
        public void An_emergency_number_counts_as_reserved_and_an_ordinary_extension_does_not()
        {
            store.AddRow("ReservedExtensions", new System.Collections.Generic.Dictionary<string, object> { ["ID"] = 0, ["Extension"] = 112 });

            Assert.True(jalvoTra.Classes.ExtensionNumberHelper.IsReservedExtension(112));
            Assert.False(jalvoTra.Classes.ExtensionNumberHelper.IsReservedExtension(203));
        }
    }
}
