/*
 * Round-trips a login result through Compress and Decompress and checks that the token, the system
 * data and the program rows survive. The only place the test sets a software URL is the
 * SoftwareURL column of the System table. The single jalvoTras entry has to come back with a Row
 * from the jalvoTra table, so the Name column is readable after decompression.
 */
using System.Data;
using WebOrderModel;
using Xunit;

namespace Enterprise.Tests.WebOrderModelWire
{
    public class LoginResultWireTests
    {
        [Fact]
        public void ZippedLoginResultComesBackWithTokenTablesAndProgramRows()
        {
            var system = new DataTable("System");
            system.Columns.Add("SoftwareURL", typeof(string));
            system.Rows.Add("http://localhost/software");
            var programs = new DataTable("jalvoTra");
            programs.Columns.Add("Id", typeof(int));
            programs.Columns.Add("Name", typeof(string));
            programs.Rows.Add(7, "Orders");
            var login = new MyLoginResult
            {
                AccessLevel = 1,
                Token = "tok-1",
                System = new MyipnordicSystem { Name = "Test", ipnordicSystemData = system },
                jalvoTraTable = programs,
                jalvoTras = new[] { new MyjalvoTraSystem { ID = 7 } },
            };

            // Compress and Decompress must be used as a pair: the result is read only from what
            // Decompress rebuilds, not from the original object.
            var result = MyLoginResult.Decompress(login.Compress());

            Assert.Equal("tok-1", result.Token);
            Assert.Equal("http://localhost/software", result.System.SoftwareURL);
            // The entry's Row must point at the one table row, whose Name is Orders, so the tables
            // and the entry objects have to be rejoined on the way back.
            Assert.Equal("Orders", result.jalvoTras[0].Row["Name"]);
        }
    }
}
