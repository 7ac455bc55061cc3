/*
 * Checks the file service taken from a container built by UseFileProviders. CSV and Excel files
 * are generated from PriceRow objects and read back into PriceRow objects through the same
 * service, so each round trip shows that writing and reading agree on column order and header
 * handling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FileGenerators;
using FileGenerators.Enums;
using FileGenerators.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using OpenExcel;
using Xunit;

namespace Enterprise.Tests.FileGenerators
{
    public class FileServiceTests
    {
        /// <summary>
        /// The CellOrder numbers fix the column order, which gives the header Id;Name;Amount.
        /// </summary>
        public class PriceRow
        {
            [CellOrder(1)]
            public int Id { get; set; }

            [CellOrder(2)]
            public string Name { get; set; }

            [CellOrder(3)]
            public decimal Amount { get; set; }
        }

        private static readonly PriceRow[] Rows =
        {
            new PriceRow { Id = 1, Name = "Basic", Amount = 9.5m },
            new PriceRow { Id = 2, Name = "Premium", Amount = 120.25m },
        };

        // The service as callers get it: from the container after UseFileProviders.
        private static IFileService Service() =>
            new ServiceCollection().UseFileProviders().BuildServiceProvider().GetRequiredService<IFileService>();

        /// <summary>
        /// Rows are compared as ordered tuples, so both the order and the values must match.
        /// </summary>
        private static void AssertSameRows(IEnumerable<PriceRow> read)
        {
            Assert.Equal(
                Rows.Select(r => (r.Id, r.Name, r.Amount)),
                read.Select(r => (r.Id, r.Name, r.Amount)));
        }

        [Fact]
        public void Csv_file_holds_a_header_line_then_one_line_per_row()
        {
            MemoryStream file = Service().GenerateFile(Rows, FileType.CSV);

            // A UTF-8 byte order mark is stripped if present, and RemoveEmptyEntries drops the
            // empty piece after a trailing line break.
            string[] lines = Encoding.UTF8.GetString(file.ToArray()).TrimStart('\uFEFF')
                .Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // Fields are separated by semicolons and decimals are written with a dot, so 120.25m
            // becomes 120.25.
            Assert.Equal(new[] { "Id;Name;Amount", "1;Basic;9.5", "2;Premium;120.25" }, lines);
        }

        [Fact]
        public void Csv_file_without_header_reads_back_as_the_rows()
        {
            IFileService service = Service();

            MemoryStream file = service.GenerateFile(Rows, FileType.CSV, includeHeader: false);

            // hasHeader: false matches the includeHeader: false the file was written with.
            AssertSameRows(service.ReadFile<PriceRow>(file, FileType.CSV, hasHeader: false));
        }

        [Fact]
        public void Excel_file_with_header_reads_back_as_the_rows()
        {
            IFileService service = Service();

            MemoryStream file = service.GenerateFile(Rows, FileType.EXCEL, spreadsheetName: "Prices");

            // An xlsx file is a zip package.
            Assert.Equal(new byte[] { 0x50, 0x4B }, file.ToArray().Take(2));
            AssertSameRows(service.ReadFile<PriceRow>(file, FileType.EXCEL, hasHeader: true));
        }

        [Fact]
        public void A_file_type_without_provider_is_refused()
        {
            // (FileType)99 has no registered provider, and the test expects ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => Service().GenerateFile(Rows, (FileType)99));
        }
    }
}
