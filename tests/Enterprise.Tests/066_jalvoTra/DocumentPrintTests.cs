/*
 * Seeds shared rows once into the order service's table store, builds Word templates in memory
 * with OpenXML, then has the program's document generators fill them and checks the resulting PDFs
 * by extracting their text with pdftotext. Each template has one labelled paragraph per bookmark
 * and a single table row of line bookmarks. A filled value therefore reads as "name: value", and
 * the values of one line sit side by side on one text line. The order and task tests get the PDF's
 * path back from Helper, while the welcome-letter test captures the file handed to a fake lp put
 * first on PATH.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using jalvoTra;
using Xunit;

namespace Enterprise.Tests.JalvoTra
{
    /// <summary>
    /// Documents made as PDF from the print job's Word template (jalvoTraDocuments by print job,
    /// its file in jalvoTraAttachedFiles) in the order service stand-in: the order print
    /// (OrderGenerator through Helper, as the order's print command calls it), a task sheet
    /// (TaskGenerator through Helper) and a mobile's welcome letter (WelcomeLetter, as the
    /// mobiles' ribbon prints it).
    /// </summary>
    [Collection("Shell")]
    public class DocumentPrintTests
    {
        /// <summary>
        /// Static, so the rows go into the store once per run: every test in the Shell collection
        /// shares the same store, and a second seed would add the same IDs again.
        /// </summary>
        private static bool seeded;
        private readonly ShellFixture shell;
        private readonly OrderService.TableStore store;

        public DocumentPrintTests(ShellFixture shell)
        {
            this.shell = shell;
            store = shell.OrderService.OrderService.Store;
        }

        private void Add(string table, Dictionary<string, object> values) => store.AddRow(table, values);

        /// <summary>
        /// The label run uses Space = Preserve so its trailing space survives in the XML; without
        /// it the text would read "OrderID:9504" and the Contains checks would fail. The empty
        /// bookmark follows the label, so whatever the generator puts at the bookmark lands right
        /// after "name: ".
        /// </summary>
        private static Paragraph Marked(int id, string name) =>
            new Paragraph(new Run(new Text(name + ": ") { Space = SpaceProcessingModeValues.Preserve }), new BookmarkStart { Id = id.ToString(), Name = name }, new BookmarkEnd { Id = id.ToString() });

        /// <summary>A Word template with a labelled paragraph per bookmark and a table row of the line bookmarks.</summary>
        private static byte[] Template(string[] bookmarks, string[] lineBookmarks)
        {
            using (var stream = new MemoryStream())
            {
                using (var word = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
                {
                    var body = new Body();
                    // One counter serves both loops, so every bookmark gets a distinct Id starting
                    // at 1. The order template's eight paragraph bookmarks take 1 to 8 and its
                    // three line bookmarks take 9 to 11.
                    int id = 0;
                    foreach (var name in bookmarks)
                        body.AppendChild(Marked(++id, name));
                    var row = new TableRow();
                    foreach (var name in lineBookmarks)
                        row.AppendChild(new TableCell(new Paragraph(new BookmarkStart { Id = (++id).ToString(), Name = name }, new BookmarkEnd { Id = id.ToString() })));
                    body.AppendChild(new Table(row));
                    // The package is written into the stream when the WordprocessingDocument is
                    // disposed, which is why ToArray is called only after the inner using has
                    // closed.
                    word.AddMainDocumentPart().Document = new Document(body);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Order 9504 of "Print Customer ApS", sold by Sofie of "Print Seller A/S": two routers at
        /// 1,250.00 and 99.00 a month each. Print job 2 (order) has the template; job 1 (offer) a
        /// document with no file.
        /// </summary>
        private void Seed()
        {
            // Set before any row is added, so a failing Add does not lead later tests to seed
            // again over partly added rows.
            if (seeded) return;
            seeded = true;
            int wlo = Helper.loginResult.System.WLOperatorId;
            Add("Companies", new Dictionary<string, object> { ["ID"] = 9501, ["Name"] = "Print Customer ApS", ["Street"] = "Harbour Road", ["WLOperatorID"] = wlo });
            Add("Companies", new Dictionary<string, object> { ["ID"] = 9502, ["Name"] = "Print Seller A/S", ["WLOperatorID"] = wlo });
            Add("Employees", new Dictionary<string, object> { ["ID"] = 9503, ["Name"] = "Sofie Salesman", ["Company"] = 9502 });
            Add("jalvoTraSetup", new Dictionary<string, object> { ["ID"] = 0, ["Company"] = 9502, ["WLOperatorID"] = wlo, ["Leasing36"] = 3.5m });
            // The columns other screens read typed, whichever test makes the table first.
            store.Save(new System.Data.DataTable("Orders") { Columns = { { "LeasingDuration", typeof(int) } } });
            // LeasingDuration is null here and stays a null int in the column typed just above.
            Add("Orders", new Dictionary<string, object> { ["ID"] = 9504, ["Company"] = 9501, ["Salesman"] = 9503, ["Description"] = "Fibre for the harbour office", ["Leasing"] = false, ["LeasingDuration"] = null });
            Add("WLOperators", new Dictionary<string, object> { ["ID"] = 9505, ["Name"] = "Print Operator" });
            Add("Productgroups", new Dictionary<string, object> { ["ID"] = 9506, ["Name"] = "Print Routers" });
            Add("Products", new Dictionary<string, object> { ["ID"] = 9507, ["Name"] = "Router X200", ["ProductGroupID"] = 9506, ["WLOperatorID"] = 9505, ["showZeroCostOrderLines"] = false });
            // The line's totals are what the order test expects: quantity 2 × price 1250 gives
            // 2,500.00 for totalproducts, and 2 × monthly fee 99 gives 198.00 for totalmonthly.
            // Both discounts are 0 and not percentages.
            Add("OrderLines", new Dictionary<string, object>
            {
                ["ID"] = 9508, ["OrderID"] = 9504, ["ProductID"] = 9507, ["Quantity"] = 2m, ["Description"] = "Router for the office", ["Price"] = 1250m, ["Discount"] = 0m,
                ["isPercentageDiscount"] = false, ["MonthlyFee"] = 99m, ["MonthlyFeeDiscount"] = 0m, ["isPercentageMonthlyFeeDiscount"] = false,
            });
            Add("jalvoTraAttachedFiles", new Dictionary<string, object> { ["ID"] = 9509, ["FileName"] = "order.docx", ["FileNameBytes"] = Template(
                new[] { "custcompanyname", "custstreet", "OrderID", "description", "mycompanyname", "loginname", "totalproducts", "totalmonthly" },
                new[] { "lineProductName", "lineQuantity", "lineProductTotal" }) });
            // The order document is found by its RecId and the operator and points to attached
            // file 9509. The offer document below has no Document_ERPAttachedFileID, and the
            // refusal test relies on that.
            Add("jalvoTraDocuments", new Dictionary<string, object> { ["ID"] = 9510, ["RecId"] = (int)EnumERPDocument.Order, ["WLOperatorID"] = wlo, ["Name"] = "Order print", ["Document_ERPAttachedFileID"] = 9509 });
            Add("jalvoTraDocuments", new Dictionary<string, object> { ["ID"] = 9511, ["RecId"] = (int)EnumERPDocument.Offer_fastnet, ["WLOperatorID"] = wlo, ["Name"] = "Offer print" });
            // The welcome template's bookmark names match the <%...%> keys the welcome-letter test
            // passes, without the angle-percent marks.
            Add("jalvoTraAttachedFiles", new Dictionary<string, object> { ["ID"] = 9512, ["FileName"] = "welcome.docx", ["FileNameBytes"] = Template(new[] { "CompanyName", "Mobile", "Kundenr" }, new[] { "lineAddonName", "lineAddonRate" }) });
            Add("jalvoTraDocuments", new Dictionary<string, object>
            {
                ["ID"] = 9513, ["RecId"] = (int)EnumERPDocument.Letters_VelkomstErhverv, ["WLOperatorID"] = wlo, ["Name"] = "Welcome letter", ["Document_ERPAttachedFileID"] = 9512,
                ["EmailTo"] = "<%EmailTo%>", ["EmailSubject"] = "Welcome <%Mobile%>", ["EmailFrom"] = "mobile@seller.dk", ["EmailBody"] = "",
            });
        }

        private static string PdfText(string file)
        {
            // -layout keeps a table row's cells on one text line separated by spaces, which the
            // Matches patterns rely on. The trailing "-" sends the text to standard output.
            var start = new ProcessStartInfo("pdftotext", "-layout \"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                // Output is read to the end before WaitForExit, so a full pipe buffer cannot leave
                // both processes waiting on each other.
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
            }
        }

        [Fact]
        public void The_order_print_is_a_pdf_holding_the_orders_values()
        {
            using (new ScreenDriver(shell))
            {
                Seed();
                string file = Helper.GenerateErpDocFromTemplateAndShowPrintOptions((int)EnumERPDocument.Order, "Order", 9504);

                // A PDF file starts with the ASCII bytes "%PDF-", so this checks the format before
                // the text is extracted.
                Assert.Equal("%PDF-", Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 5));
                string text = PdfText(file);
                foreach (var value in new[] { "custcompanyname: Print Customer ApS", "custstreet: Harbour Road", "OrderID: 9504", "description: Fibre for the harbour office",
                    "mycompanyname: Print Seller A/S", "loginname: Sofie Salesman", "totalproducts: 2,500.00", "totalmonthly: 198.00" })
                    Assert.Contains(value, text);
                // \s+ allows any amount of layout spacing between the product's name, quantity and
                // line total.
                Assert.Matches(@"Router X200\s+2\s+2,500\.00", text);
            }
        }

        [Fact]
        public void The_task_sheet_shows_the_tasks_own_group()
        {
            using (new ScreenDriver(shell))
            {
                Seed();
                int wlo = Helper.loginResult.System.WLOperatorId;
                // Task 9503 of Sofie (employee 9503; the stand-in reads the task's join to its employee
                // by the task's ID alone), of priority 9521 and group 9522; a group has the priority's ID too.
                Add("TaskPriorities", new Dictionary<string, object> { ["ID"] = 9521, ["Name"] = "Urgent" });
                // This group deliberately shares ID 9521 with the priority. "taskgroup: Support"
                // can only appear if the generator reads the task's own TaskGroupID 9522 rather
                // than the group whose ID matches the priority.
                Add("TaskGroups", new Dictionary<string, object> { ["ID"] = 9521, ["Name"] = "Sales", ["WLOperatorID"] = wlo });
                Add("TaskGroups", new Dictionary<string, object> { ["ID"] = 9522, ["Name"] = "Support", ["WLOperatorID"] = wlo });
                // TaskItems gets its columns but no rows, so the task has no items to fill the
                // lineComment row. Lastedit and TaskID are typed rather than text.
                store.Save(new System.Data.DataTable("TaskItems") { Columns = { "Comment", "SentTo", { "Lastedit", typeof(DateTime) }, "LasteditUser", { "TaskID", typeof(int) } } });
                Add("Tasks", new Dictionary<string, object> { ["ID"] = 9503, ["Company"] = 9501, ["EmployeeID"] = 9503, ["PriorityID"] = 9521, ["TaskGroupID"] = 9522, ["Name"] = "Move the router", ["Description"] = "Move it" });
                Add("jalvoTraAttachedFiles", new Dictionary<string, object> { ["ID"] = 9524, ["FileName"] = "task.docx", ["FileNameBytes"] = Template(new[] { "TaskID", "priority", "taskgroup" }, new[] { "lineComment" }) });
                Add("jalvoTraDocuments", new Dictionary<string, object> { ["ID"] = 9525, ["RecId"] = (int)EnumERPDocument.Task, ["WLOperatorID"] = wlo, ["Name"] = "Task print", ["Document_ERPAttachedFileID"] = 9524 });

                string text = PdfText(Helper.GenerateErpDocFromTemplateAndShowPrintOptions((int)EnumERPDocument.Task, "Tasks", 9503));

                foreach (var value in new[] { "TaskID: 9503", "priority: Urgent", "taskgroup: Support" })
                    Assert.Contains(value, text);
            }
        }

        [Fact]
        public void A_template_with_no_file_is_refused()
        {
            using (new ScreenDriver(shell))
            {
                Seed();
                // The generator reports a document without a file as a NullReferenceException
                // carrying this message. The message names the RecId the test asked for.
                var refusal = Assert.Throws<NullReferenceException>(() => Helper.GenerateErpDocFromTemplateAndShowPrintOptions((int)EnumERPDocument.Offer_fastnet, "Offer", 9504));
                Assert.Equal("No file attached to ERPDocument with RecId: '1', add document and try again.", refusal.Message);
            }
        }

        [Fact]
        public void The_welcome_letter_is_printed_as_a_pdf_holding_the_companys_values()
        {
            // The printer: an "lp" that keeps the file it is given.
            string folder = Path.Combine(Path.GetTempPath(), "printer-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string lp = Path.Combine(folder, "lp"), printed = Path.Combine(folder, "printed.pdf");
            // The loop leaves f set to the last argument, which is the file whatever options come
            // before it. The script then copies that file to printed.pdf.
            File.WriteAllText(lp, "#!/bin/sh\nfor f; do :; done\ncp \"$f\" \"" + printed + "\"\n");
            Process.Start("chmod", "+x \"" + lp + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The folder is put ahead of the existing PATH so this lp is found before any system
            // one. The finally block puts the old PATH back.
            Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
            try
            {
                using (new ScreenDriver(shell))
                {
                    Seed();
                    var mobile = new Mobiles.Contracts.DTOs.MobileDTO
                    {
                        MobileNumber = "20304050",
                        Cards = new List<Mobiles.Contracts.DTOs.MobileCardDTO>(),
                        Address = new Mobiles.Contracts.DTOs.AddressDTO { StreetName = "Harbour Road" },
                        SubscriptionAddons = new List<Mobiles.Contracts.DTOs.SubscriptionAddonMobileDTO>
                        {
                            new Mobiles.Contracts.DTOs.SubscriptionAddonMobileDTO { SubscriptionAddon = new Mobiles.Contracts.DTOs.AddonDTO { Name = "Data 10 GB", Rate = 49m } },
                        },
                    };
                    var company = new Mobiles.Contracts.DTOs.CompanyDTO { Id = 9501, Name = "Print Customer ApS" };
                    // The keys use the <%name%> form, the same placeholders the welcome document's
                    // EmailSubject and EmailTo use.
                    var bookmarks = new Dictionary<string, string> { ["<%CompanyName%>"] = company.Name, ["<%Mobile%>"] = mobile.MobileNumber, ["<%Kundenr%>"] = "9501" };

                    // sendEmail is false, so only the printing path runs and the captured file is
                    // the only output checked.
                    new jalvoTra.DocumentGenerator.WelcomeLetter().PrintInternal(mobile, company, null, EnumERPDocument.Letters_VelkomstErhverv, true, bookmarks, sendEmail: false);

                    Assert.Equal("%PDF-", Encoding.ASCII.GetString(File.ReadAllBytes(printed), 0, 5));
                    string text = PdfText(printed);
                    foreach (var value in new[] { "CompanyName: Print Customer ApS", "Mobile: 20304050", "Kundenr: 9501" })
                        Assert.Contains(value, text);
                    // [.,] accepts either decimal separator, since the culture decides how the
                    // rate 49 is formatted.
                    Assert.Matches(@"Data 10 GB\s+49[.,]00", text);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                // The recursive delete removes the lp script and the captured PDF along with the
                // folder.
                Directory.Delete(folder, true);
            }
        }
    }
}
