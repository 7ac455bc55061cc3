using System;
using System.Linq;
using Enterprise.Tests.JalvoTra;
using jalvoTra;
using jalvoTra.RibbonClasses;
using Xunit;

namespace Enterprise.Tests.Jalvano
{
    /// <summary>
    /// The companies program's ribbon (RibbonClasses.Companies of 068, made as FormLoader makes it
    /// from 068's assembly): "EmployeeCSVImport" sends the company's employees and their numbers,
    /// read from the CSV file chosen in the file dialog, to the employee service (the REST stand-in).
    /// </summary>
    [Collection("Shell")]
    public class CompaniesCsvImportTests
    {
        private readonly ShellFixture shell;

        public CompaniesCsvImportTests(ShellFixture shell) => this.shell = shell;

        /// <summary>
        /// As the employees program's import (EmployeeCsvImportTests): the lines that read are sent
        /// under their company (the open one where the line names none) and department; the line
        /// whose order number is not a number is reported by its line number.
        /// </summary>
        [Fact]
        public void The_file_s_employees_are_sent_to_the_employee_service_and_a_line_that_does_not_read_is_reported()
        {
            using (var driver = new ScreenDriver(shell))
            {
                var ribbon = (RibbonClass)FormLoader.CreateObject(typeof(jalvano.OpenFormHandler).Assembly, "RibbonClasses.Companies");
                var (sent, errors) = EmployeeCsvImportTests.Import(shell, driver, ribbon, 7073, ("Bo Lund", "", "x", ""), ("Ida Holm", "Salg", "21", ""), ("Kim Dahl", "", "", "7074"));

                Assert.Empty(errors);
                Assert.Equal(new[] { $"failed to read lines at these numbers{Environment.NewLine}2,{Environment.NewLine}", "Done" }, driver.Messages);
                Assert.Equal(new[] { ("Ida Holm", 7073, (int?)5, 21), ("Kim Dahl", 7074, null, 0) },
                    sent.Select(e => ((string)e["Name"], (int)e["CompanyID"], (int?)e["DepartamentID"], (int)e["OrderNumber"])));
            }
        }

        /// <summary>
        /// A line with both a Skype number ("Skype Nr.") and a call-waiting value ("Banke På"):
        /// each is sent in its own field.
        /// </summary>
        [Fact]
        public void A_lines_skype_number_and_call_waiting_are_sent_each_in_its_own_field()
        {
            using (var driver = new ScreenDriver(shell))
            {
                var ribbon = (RibbonClass)FormLoader.CreateObject(typeof(jalvano.OpenFormHandler).Assembly, "RibbonClasses.Companies");
                var cells = new string[32];
                (cells[1], cells[10], cells[12]) = ("Bo Lund", "4512", "1");
                var (sent, errors) = EmployeeCsvImportTests.Import(shell, driver, ribbon, 7086, cells);

                Assert.Empty(errors);
                Assert.Equal((4512, 1), ((int)sent.Single()["SkypeNumber"], (int)sent.Single()["Knock"]));
            }
        }
    }
}
