using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Enterprise.Tests.JalvoTra;
using jalvoTra;
using Telerik.WinControls.UI;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>
    /// 068's economics job run, leads without a CVR and ERP document screens as the program opens
    /// them (the form FormLoader makes for a program's FormName, or for a list program's row),
    /// filled from the order service and REST stand-ins.
    /// </summary>
    [Collection("Shell")]
    public class EconomicsJobAndLeadScreenTests
    {
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public EconomicsJobAndLeadScreenTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        private void Add(string table, object values) =>
            store.AddRow(table, values.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values)));

        /// <summary>A table of the given typed columns and rows, saved in the order service stand-in.</summary>
        private void Save(string table, (string Name, Type Type)[] columns, params object[][] rows)
        {
            var dt = new DataTable(table);
            foreach (var (name, type) in columns) dt.Columns.Add(name, type);
            foreach (var row in rows) dt.Rows.Add(row.Select(v => v ?? DBNull.Value).ToArray());
            dt.AcceptChanges(); // a row whose ID is kept already replaces it
            store.Save(dt);
        }

        /// <summary>
        /// Opens a list program's detail form on a row, as the list's grid does on a double click
        /// (the form FormLoader makes for the program's FormName, given the row and its id); shown
        /// as a window of its own, as InvoiceAndMobileScreenTests.OpenForm shows a form program.
        /// </summary>
        private static mdiChild OpenOnRow(ScreenDriver driver, MyjalvoTraSystem program, DataRow row)
        {
            var form = (mdiChild)FormLoader.CreateObject(typeof(jalvano.OpenFormHandler).Assembly, program.FormName.Substring("jalvano.".Length));
            form.Program = program;
            form.Text = Translations.Translation.GetTranslation(program.MenuName);
            form.SelectedRow = row;
            form.SelectedRowId = (int)row["Id"];
            form.Show();
            driver.PumpUntil(() => true);
            return form;
        }

        /// <summary>
        /// The economics job run (frmEconomicsJob): the operator's headers waiting to be sent are
        /// listed with their lines; Play without an economic system chosen is refused; with one,
        /// each header is sent to the economic service, which books it, and the header leaves the
        /// list with the booked total and fee added up.
        /// </summary>
        [Fact]
        public void The_economics_job_sends_the_waiting_headers_and_needs_an_economic_system()
        {
            using (var driver = new ScreenDriver(shell))
            {
                int wlo = Helper.loginResult.System.WLOperatorId;
                bool operatorKept = store.Query("SELECT * FROM WLOperators WHERE ID = " + wlo, null).Rows.Count > 0;
                // The operator's billing settings the run reads before it starts.
                Save("WLOperators", new[] { ("ID", typeof(int)), ("DebitorGroup", typeof(int)), ("GebyrDebitorGroup", typeof(int)), ("EconomicsCurrency", typeof(string)), ("GebyrProductName", typeof(string)), ("DefaultEconomicPaymentTerm", typeof(string)), ("GebyrAmount", typeof(double)), ("AvoidEInvoice", typeof(bool)) },
                    new object[] { wlo, 1, 2, "DKK", "Gebyr", "Netto 8", 25.0, false });
                // The operator's economic system with its app and agreement, which the screen signs in with.
                Add("EconomicSystems", new { ID = 7800, WLOperatorID = wlo, Name = "e-conomic 7800", AppID = 7800, AgreementID = 7800, UserID = "job7800", Password = "job7800", Token = "job7800" });
                Add("Companies", new { ID = 7801, Name = "Job Test 7801", WLOperatorID = wlo });
                // LineTotal is what the database sums from the header's lines (the stand-in reads it by name).
                Save("EconomicsJobHeader", new[] { ("Id", typeof(int)), ("LineType", typeof(string)), ("Company", typeof(int)), ("Heading", typeof(string)), ("TextLine1", typeof(string)), ("TextLine2", typeof(string)), ("Created", typeof(DateTime)), ("CreatedUser", typeof(string)), ("LineTotal", typeof(decimal)) },
                    new object[] { 7802, "SIP", 7801, "Faktura december", null, null, DateTime.Today, "anna", 1250m });
                Save("EconomicsJobLines", new[] { ("Id", typeof(int)), ("EconomicJobHeaderId", typeof(int)), ("Sort", typeof(int)), ("Description", typeof(string)), ("ProductNumber", typeof(string)), ("UnitNumber", typeof(int)), ("Quantity", typeof(decimal)), ("UnitNetPrice", typeof(decimal)), ("DiscountAsPercent", typeof(decimal)), ("Transferred", typeof(bool)), ("Company", typeof(int)) },
                    new object[] { 7803, 7802, 1, "SIP-linjer", "10", 1, 2m, 625m, 0m, false, 7801 });
                // What the economic service books for the header.
                shell.StandIn.Seed("/economic/api/EconomicJob/" + Helper.WLOperatorID + "/7801", new { id = 7802, company = 7801, gebyr = 25m, total = 1250m });
                // The requests the stand-in answers.
                var log = new StringWriter();
                var previousLog = shell.StandIn.Host.Log;
                shell.StandIn.Host.Log = TextWriter.Synchronized(log);
                try
                {
                    var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmEconomicsJob", 7800);
                    var headers = ScreenDriver.Control<RadGridView>(form, "radGridViewHeader");
                    var lines = ScreenDriver.Control<RadGridView>(form, "radGridViewLines");
                    Assert.Equal(new object[] { "Faktura december" }, headers.Rows.Select(r => r.Cells["Heading"].Value));
                    Assert.Equal(new object[] { "SIP-linjer" }, lines.Rows.Select(r => r.Cells["Description"].Value));

                    var systems = ScreenDriver.Control<elbeLix.iRadDropDownList>(form, "cmdEconomicSystem");
                    var play = ScreenDriver.Control<ToolStripButton>(form, "toolStripPlay");
                    systems.SelectedIndex = -1;
                    play.PerformClick();
                    Assert.Equal(new[] { "Economic System cannot be empty" }, driver.Messages);

                    systems.SelectedValue = 7800;
                    play.PerformClick();
                    driver.PumpUntil(() => headers.Rows.Count == 0 && play.Enabled);
                    Assert.Equal(1250m.ToString("N2"), ScreenDriver.Control<ToolStripTextBox>(form, "toolStripTextTotalInvoiced").Text);
                    Assert.Equal(25m.ToString("N2"), ScreenDriver.Control<ToolStripTextBox>(form, "toolStripTextTotalGbyr").Text);
                    Assert.Equal("", ScreenDriver.Control<TextBox>(form, "txtErrors").Text);
                    Assert.Contains("POST /economic/api/EconomicJob/" + Helper.WLOperatorID + "/7801/7802 -> 200", log.ToString());
                    Assert.Empty(driver.Errors);
                    form.Close();
                }
                finally
                {
                    shell.StandIn.Host.Log = previousLog;
                    if (!operatorKept) store.Execute("DELETE FROM WLOperators WHERE ID = " + wlo, null); // the password reset test adds the operator's row
                }
            }
        }

        /// <summary>
        /// Leads without a CVR (frmLeadsError): the marketing service's leads are listed, and the
        /// lead chosen is looked up by its name; the CVR picked from the lookup is kept over a
        /// refresh the user declines, and saved it is sent to the service with the lead, which
        /// leaves the list.
        /// </summary>
        [Fact]
        public void A_lead_gets_the_cvr_picked_from_its_lookup_and_a_declined_refresh_keeps_the_choice()
        {
            shell.StandIn.Seed("/apiprod/api/Marketing/Leads/Legacy/v1/GetLeadsWithNoCVR",
                new { ID = 7810, Name = "Bager Hansen", Phone = "70107810", PostalCode = "8000", City = "Aarhus" },
                new { ID = 7811, Name = "Smed Jensen", Phone = "70107811", PostalCode = "8000", City = "Aarhus" });
            shell.StandIn.Seed("/apiprod/api/Marketing/Leads/v1/Lookup",
                new { CVR = "78100001", Name = "Bager Hansen", Address = "Bagergade 1", ZipCode = "8000", City = "Aarhus", PhoneNumber = "70107810" },
                new { CVR = "78100002", Name = "Smed Jensen", Address = "Smedievej 2", ZipCode = "8000", City = "Aarhus", PhoneNumber = "70107811" });
            using (var driver = new ScreenDriver(shell, box => DialogResult.No))
            {
                var form = InvoiceAndMobileScreenTests.OpenForm(shell, driver, "frmLeadsError", 7810);
                var leads = ScreenDriver.Control<RadGridView>(form, "dataGridViewLeads");
                var lookup = ScreenDriver.Control<RadGridView>(form, "dataGridViewSearcResult");
                driver.PumpUntil(() => leads.Rows.Count == 2 && lookup.Rows.Count > 0);
                Assert.Equal(new object[] { 7810, 7811 }, leads.Rows.Select(r => r.Cells["ID"].Value));
                Assert.Equal(new object[] { "78100001" }, lookup.Rows.Select(r => r.Cells["CVR"].Value));

                // The user clicks the CVR button of the lookup's row.
                var buttons = ((DataGridView)lookup).Columns.Cast<DataGridViewColumn>().Single(c => c is DataGridViewButtonColumn);
                typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lookup, new object[] { new DataGridViewCellEventArgs(buttons.Index, 0) });
                Assert.Equal("78100001", ScreenDriver.Control<TextBox>(form, "txtChoosenCvr").Text);

                form.OnRefresh(ipoRefreshReason.ByRefreshClick);
                Assert.Equal(new[] { "Changes will be lost, are you sure you want to continue?" }, driver.Messages);
                Assert.True(form.HasChanges);

                Assert.True(form.OnSave());
                var sent = shell.StandIn.Stored("/apiprod/api/Marketing/Leads/Legacy/v1/UpdateLeads");
                Assert.Equal(("7810", "78100001"), (sent.Single()["ID"].ToString(), sent.Single()["CVR"].ToString()));
                driver.PumpUntil(() => leads.Rows.Count == 1);
                Assert.Equal(7811, leads.Rows[0].Cells["ID"].Value);
                Assert.False(form.HasChanges);
                Assert.Empty(driver.Errors);
                form.Close();
            }
        }

        /// <summary>
        /// An ERP document (frmErpDocumentDetails, opened on the ERP documents list's row): its
        /// mail fields show; the English subject edited and the Danish translation's subject
        /// edited are saved on the document and its translation. A document with no RecID is
        /// refused as one that can't be loaded.
        /// </summary>
        [Fact]
        public void An_erp_documents_subject_and_translation_are_saved_and_one_without_a_recid_is_refused()
        {
            using (var driver = new ScreenDriver(shell))
            {
                int wlo = Helper.loginResult.System.WLOperatorId;
                var languages = Helper.loginResult.Languages;
                // The sign-in's languages.
                Helper.loginResult.Languages = new[] { new MyLanguage { ID = 1, Name = "English", ShortName = "en" }, new MyLanguage { ID = 2, Name = "Dansk", ShortName = "da" } };
                var documentColumns = new[] { ("Id", typeof(int)), ("WlOperatorID", typeof(int)), ("Name", typeof(string)), ("RecId", typeof(int)), ("EmailFrom", typeof(string)), ("EmailTo", typeof(string)), ("EmailBcc", typeof(string)), ("EmailSubject", typeof(string)), ("EmailBody", typeof(string)), ("UrlTrigger", typeof(string)), ("TrailingDocument", typeof(int)), ("Document_ERPAttachedFileID", typeof(int)), ("Created", typeof(DateTime)), ("CreatedUser", typeof(string)), ("LastEdit", typeof(DateTime)), ("LastEditUser", typeof(string)) };
                Save("jalvoTraDocuments", documentColumns,
                    new object[] { 7820, wlo, "Ordrebekræftelse", 7821, "salg@example.dk", "kunde@example.dk", null, "Ordre", "Tak for din ordre", null, null, null, new DateTime(2026, 1, 5), "anna", new DateTime(2026, 1, 5), "anna" },
                    new object[] { 7822, wlo, "Uden type", null, null, null, null, null, null, null, null, null, new DateTime(2026, 1, 5), "anna", new DateTime(2026, 1, 5), "anna" });
                Add("jalvoTraDocumentTypes", new { Id = 7821, RecId = 7821, Name = "Ordrer", BodyVariables = "%OrderID%;%Name%", EmailVariables = "" });
                Save("jalvoTraDocumentTranslations", new[] { ("ID", typeof(int)), ("WLOperatorID", typeof(int)), ("RecID", typeof(int)), ("Language", typeof(string)), ("Subject", typeof(string)), ("Body", typeof(string)) },
                    new object[] { 7823, wlo, 7821, "da", "Ordre (da)", "Tak for din ordre (da)" });
                var program = new MyjalvoTraSystem { ID = 7820, MenuName = "ERP Documents", CommandType = (int)EnumCommandTypeId.Table, SQLName = "jalvoTraDocuments", FormName = "jalvano.frmErpDocumentDetails" };
                DataRow Row(int id) => store.Query("SELECT * FROM jalvoTraDocuments WHERE Id = " + id, null).Rows[0];
                try
                {
                    var form = OpenOnRow(driver, program, Row(7820));
                    var subject = ScreenDriver.Control<Control>(form, "txtSubject");
                    Assert.Equal(("Ordrebekræftelse", "salg@example.dk;", "Ordre;"), (ScreenDriver.Control<Control>(form, "txtName").Text, ScreenDriver.Control<Control>(form, "txtFrom").Text, subject.Text));
                    Assert.Equal("Tak for din ordre", ScreenDriver.Control<RadTextBox>(form, "TxtPlaintext").Text);
                    subject.Text = "Din ordre;";

                    ScreenDriver.Control<RadDropDownList>(form, "cmbLanguages").SelectedValue = "da";
                    Assert.Equal("Ordre (da)", subject.Text);
                    subject.Text = "Din ordre (da)";
                    Assert.True(form.OnSave());
                    Assert.Empty(driver.Messages);

                    Assert.Equal("Din ordre", Row(7820)["EmailSubject"]);
                    var translation = store.Query("SELECT * FROM jalvoTraDocumentTranslations WHERE RecID = 7821", null).Rows.Cast<DataRow>().Single();
                    Assert.Equal(("da", "Din ordre (da)"), (translation["Language"], translation["Subject"]));

                    form = OpenOnRow(driver, program, Row(7822));
                    Assert.Equal(new[] { "Unable to load document, no RecID defined! Please contact IT to get help." }, driver.Messages);
                    Assert.Empty(driver.Errors);
                    form.Close();
                }
                finally { Helper.loginResult.Languages = languages; }
            }
        }
    }
}
