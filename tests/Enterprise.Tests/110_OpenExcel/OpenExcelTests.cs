/*
 * Round-trip tests for OpenExcel's DataDocumentFactory. Line records with CellOrder attributes are
 * written as Excel sheets or CSV and read back into Line objects. One test builds a workbook
 * directly with the OpenXml SDK to check cell update and typed reads by reference. The two
 * booleans passed to ReadSpreadsheet and ReadDocument act as a header flag and a footer flag: the
 * first says the first row is a header, and the second lets trailing unparsable rows be skipped.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using OpenExcel;
using OpenExcel.Implementations;
using Xunit;

namespace Enterprise.Tests.OpenExcel
{
    public class OpenExcelTests
    {
        /// <summary>
        /// CellOrder fixes each property's column position 1 to 5. The record covers int, string,
        /// decimal, bool and DateTime cells.
        /// </summary>
        public class Line
        {
            [CellOrder(1)] public int Id { get; set; }
            [CellOrder(2), Name("Navn")] public string Name { get; set; }
            [CellOrder(3)] public decimal Amount { get; set; }
            [CellOrder(4)] public bool Paid { get; set; }
            [CellOrder(5)] public DateTime Date { get; set; }
        }

        /// <summary>
        /// The time includes hours and minutes, so a Date round trip also checks the time of day.
        /// </summary>
        private static readonly DateTime When = new DateTime(2024, 3, 5, 14, 30, 0);

        /// <summary>
        /// A new array on every call, so no test sees another test's changes.
        /// </summary>
        private static Line[] Lines() => new[]
        {
            new Line { Id = 1, Name = "Alpha", Amount = 12.346m, Paid = true, Date = When },
            new Line { Id = 2, Name = "Beta", Amount = 7m, Paid = false, Date = When.AddDays(1) },
        };

        [Fact]
        public void An_excel_file_written_by_the_factory_reads_back_into_the_same_records()
        {
            var factory = new DataDocumentFactory();
            // A unique temp name keeps concurrent runs from sharing a file.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                factory.CreateExcelDocument().AppendSpreedSheet(Lines(), "Lines").SaveDocument(path);

                var doc = factory.OpenExcelDocument(path);
                // true, false: the first row is the header, and no footer is allowed.
                var read = doc.ReadSpreadsheet<Line>("Lines", true, false).ToList();

                Assert.Equal(new[] { "Lines" }, doc.SpreadsheetNames());
                Assert.Equal(2, read.Count);
                Assert.Equal("Alpha", read[0].Name);
                // 12.346 is written as 12.35, so the read value differs from the one written.
                Assert.Equal(12.35m, read[0].Amount);   // written rounded to two places
                Assert.True(read[0].Paid);              // a boolean cell reads back from "1"
                Assert.Equal(When, read[0].Date);
                Assert.Equal(2, read[1].Id);
                Assert.False(read[1].Paid);
            }
            finally
            {
                // The file is deleted even when an assert fails.
                File.Delete(path);
            }
        }

        [Fact]
        public void A_cell_is_updated_and_read_back_typed_by_its_reference()
        {
            // Cells are found by row index and cell reference, as a spreadsheet program saves them.
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                using (var sdk = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))
                {
                    var book = sdk.AddWorkbookPart();
                    book.Workbook = new Workbook();
                    var sheet = book.AddNewPart<WorksheetPart>();
                    // RowIndex and CellReference must be set, because cells are looked up by them.
                    var row = new Row { RowIndex = 1U };
                    row.Append(new Cell { CellReference = "A1", CellValue = new CellValue("5"), DataType = CellValues.Number });
                    sheet.Worksheet = new Worksheet(new SheetData(row));
                    // The sheet entry points at the worksheet part through its relationship id.
                    book.Workbook.AppendChild(new Sheets()).Append(new Sheet { Id = book.GetIdOfPart(sheet), SheetId = 1U, Name = "S" });
                }
                // The bytes are taken after the SpreadsheetDocument is disposed, which writes the
                // package into the stream.
                bytes = stream.ToArray();
            }
            var doc = new DataDocumentFactory().OpenExcelDocument(bytes);

            // Writes 42 to B1. Row 1 exists, but the B cell does not yet.
            doc.UpdateCell("S", 1, "B", 42);

            Assert.Equal(5, doc.ReadCell<int>("S", 1, "A"));
            // The lowercase "b" still finds B1, so column letters match regardless of case.
            Assert.Equal(42, doc.ReadCell<int>("S", 1, "b"));
        }

        [Fact]
        public void Two_sheets_appended_to_one_excel_file_both_read_back()
        {
            // GetDocument returns the workbook as bytes without a file.
            var bytes = new DataDocumentFactory().CreateExcelDocument().AppendSpreedSheet(Lines(), "A").AppendSpreedSheet(Lines(), "B").GetDocument();

            var doc = new DataDocumentFactory().OpenExcelDocument(bytes);

            // Sheet names come back in the order they were appended.
            Assert.Equal(new[] { "A", "B" }, doc.SpreadsheetNames());
            Assert.Equal(new[] { 1, 2 }, doc.ReadSpreadsheet<Line>("B", true, false).Select(x => x.Id));
        }

        [Fact]
        public void Without_a_header_flag_the_first_unparsable_row_is_dropped_as_an_unmarked_header()
        {
            var bytes = new DataDocumentFactory().CreateExcelDocument().AppendSpreedSheet(Lines(), "Lines").GetDocument();

            // With the header flag false, the written header row cannot parse as a Line and is
            // dropped, leaving ids 1 and 2.
            var read = new DataDocumentFactory().OpenExcelDocument(bytes).ReadSpreadsheet<Line>(null, false).ToList();

            Assert.Equal(new[] { 1, 2 }, read.Select(x => x.Id));
        }

        [Fact]
        public void A_csv_file_written_by_the_factory_reads_back_into_the_same_records()
        {
            var factory = new DataDocumentFactory();
            // AddHeader writes the header line before the data, which matches the header flag true
            // when reading.
            var bytes = factory.CreateCSVDocument<Line>().AddHeader().AddData(Lines()).GetDocument();

            // The stream overload is used here; the byte overload is used below.
            var read = factory.OpenCSVDocument<Line>(new MemoryStream(bytes)).ReadDocument(true, false).ToList();

            Assert.Equal(new[] { 1, 2 }, read.Select(x => x.Id));
            Assert.Equal(new[] { "Alpha", "Beta" }, read.Select(x => x.Name));
            Assert.Equal(new[] { true, false }, read.Select(x => x.Paid));
            Assert.Equal(When, read[0].Date);
        }

        [Fact]
        public void A_csv_text_with_the_separator_and_quotes_reads_back_whole()
        {
            var factory = new DataDocumentFactory();
            // The name holds a separator and double quotes. Quoting must keep it one field through
            // write and read.
            var bytes = factory.CreateCSVDocument<Line>().AddData(new Line { Id = 1, Name = "Hansen; \"Jr\"", Date = When }).GetDocument();

            var read = Assert.Single(factory.OpenCSVDocument<Line>(bytes).ReadDocument(false, false));

            Assert.Equal(("Hansen; \"Jr\"", When), (read.Name, read.Date));
        }

        private static byte[] CsvWithFooterAt(int footerIndex)
        {
            // The loop runs lines.Length + 1 times, so a footer index equal to the length puts the
            // empty row last. With two lines, index 2 gives Alpha, Beta, empty, and index 1 gives
            // Alpha, empty, Beta.
            var csv = new DataDocumentFactory().CreateCSVDocument<Line>();
            var lines = Lines();
            for (int i = 0; i <= lines.Length; i++)
            {
                if (i == footerIndex) csv.AddData((Line)null);   // a null row writes empty cells, which do not parse
                if (i < lines.Length) csv.AddData(lines[i]);
            }
            return csv.GetDocument();
        }

        [Fact]
        public void Trailing_unparsable_rows_are_skipped_as_footer_and_otherwise_fail_the_read()
        {
            var bytes = CsvWithFooterAt(2);

            // With the footer flag, the trailing empty row is skipped and both lines are read.
            Assert.Equal(2, new BasicCSVDocument<Line>(bytes).ReadDocument(false, true).Count());
            // ThrowsAny also accepts types derived from FormatException. ReadDocument throws
            // before any enumeration.
            Assert.ThrowsAny<FormatException>(() => new BasicCSVDocument<Line>(bytes).ReadDocument(false, false));
        }

        [Fact]
        public void Valid_rows_after_an_assumed_footer_fail_the_read()
        {
            var bytes = CsvWithFooterAt(1);

            // The flag skips only trailing rows, so Beta after the empty row fails the whole read
            // with an AggregateException.
            Assert.Throws<AggregateException>(() => new BasicCSVDocument<Line>(bytes).ReadDocument(false, true));
        }
    }
}
