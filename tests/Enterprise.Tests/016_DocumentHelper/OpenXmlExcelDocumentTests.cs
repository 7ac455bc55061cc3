/*
 * Round-trips typed rows through OpenXMLExcelDocument. Line objects are written to a named sheet,
 * read back into Line by column, and one cell is updated in a reloaded file.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using OpenExcel;
using DocumentHelper.OpenXmlExcel.Implementation;
using Xunit;

namespace Enterprise.Tests.DocumentHelperTests
{
    public class OpenXmlExcelDocumentTests
    {
        public class Line
        {
            /// <summary>
            /// CellOrder sets each property's column; the update test confirms Count is in column
            /// B.
            /// </summary>
            [CellOrder(1)] public string Name { get; set; }
            [CellOrder(2)] public int Count { get; set; }
            [CellOrder(3)] public decimal Price { get; set; }
        }

        private static readonly Line[] Lines =
        {
            new Line { Name = "Phone", Count = 2, Price = 2.675m },
            new Line { Name = "Cable", Count = 5, Price = 10m },
        };

        [Fact]
        public void Written_sheet_reads_back()
        {
            // AppendSpreedSheet returns the document itself, so GetDocument can be chained to get
            // the file bytes.
            var bytes = new OpenXMLExcelDocument().AppendSpreedSheet(Lines, "Lines").GetDocument();

            var read = new OpenXMLExcelDocument(bytes).ReadSpreadsheet<Line>("Lines", true, false).ToList();

            Assert.Equal(new[] { "Phone", "Cable" }, read.Select(l => l.Name));
            Assert.Equal(new[] { 2, 5 }, read.Select(l => l.Count));
            // Decimals are written rounded to two places.
            Assert.Equal(new[] { 2.68m, 10m }, read.Select(l => l.Price));
        }

        [Fact]
        public void A_cell_of_a_written_sheet_can_be_updated()
        {
            // Written, then reopened from its bytes, then edited, so UpdateCell acts on a loaded
            // file and not a freshly built one.
            var document = new OpenXMLExcelDocument(new OpenXMLExcelDocument().AppendSpreedSheet(Lines, "Lines").GetDocument());

            // Row 1 holds the header, so row 3 is "Cable".
            document.UpdateCell("Lines", 3, "B", 7);

            var read = new OpenXMLExcelDocument(document.GetDocument()).ReadSpreadsheet<Line>("Lines", true, false).ToList();
            // Only the Count of Cable changes from 5 to 7; Phone keeps 2.
            Assert.Equal(new[] { 2, 7 }, read.Select(l => l.Count));
        }
    }
}
