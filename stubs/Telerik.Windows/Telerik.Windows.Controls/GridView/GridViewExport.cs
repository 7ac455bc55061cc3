// Stand-in for Telerik's WPF controls: the grid's export to CSV text and to a spreadsheet workbook.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Controls
{
    public enum ExportFormat
    {
        Csv,
        Text,
        Html,
        ExcelML
    }

    public enum ExportElement
    {
        Table,
        HeaderRow,
        HeaderCell,
        Row,
        Cell,
        GroupHeaderRow,
        GroupHeaderCell,
        FooterRow,
        FooterCell
    }

    public class CellSelectionStyle
    {
        public CellValueFormat Format { get; set; }

        public bool? IsBold { get; set; }

        public IFill Fill { get; set; }
    }

    public class GridViewCsvExportOptions
    {
        public ExportFormat Format { get; set; } = ExportFormat.Csv;

        public bool ShowColumnHeaders { get; set; }

        public Encoding Encoding { get; set; } = Encoding.UTF8;

        public string ColumnDelimiter { get; set; } = ",";

        public string RowDelimiter { get; set; } = "\r\n";

        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
    }

    public class GridViewDocumentExportOptions
    {
        public bool ShowColumnHeaders { get; set; }

        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;

        public IList<GridViewColumn> ExcludedColumns { get; } = new List<GridViewColumn>();
    }

    public class GridViewDocumentVisualExportParameters
    {
        public CellSelectionStyle Style { get; set; }
    }

    public class GridViewElementExportingEventArgs : EventArgs
    {
        public ExportElement Element { get; set; }

        public object Context { get; set; }

        public object Value { get; set; }

        public bool Cancel { get; set; }
    }

    public class GridViewElementExportingToDocumentEventArgs : EventArgs
    {
        public ExportElement Element { get; set; }

        public object DataContext { get; set; }

        public object Value { get; set; }

        public object VisualParameters { get; set; }

        public bool Cancel { get; set; }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl
    {
        /// <summary>
        /// Writes the visible columns of the shown items as delimited text.
        /// </summary>
        public void Export(Stream stream, GridViewCsvExportOptions options)
        {
            // options.Format is never read here, so Html and ExcelML requests also get plain
            // delimited text, while Telerik's Export writes an HTML table or ExcelML markup for
            // those formats.
            var culture = options.Culture ?? CultureInfo.CurrentCulture;
            var columns = new List<GridViewColumn>();
            foreach (var column in ExportColumns(Enumerable.Empty<GridViewColumn>()))
            {
                var args = new GridViewElementExportingEventArgs { Element = ExportElement.HeaderCell, Context = column, Value = column.Header };
                OnElementExporting(args);
                if (!args.Cancel)
                {
                    columns.Add(column);
                }
            }

            var text = new StringBuilder();
            if (options.ShowColumnHeaders)
            {
                text.Append(string.Join(options.ColumnDelimiter, columns.Select(c => Quote(Convert.ToString(c.Header, culture), options.ColumnDelimiter)))).Append(options.RowDelimiter);
            }

            foreach (var item in Items.Cast<object>().Where(i => i != CollectionView.NewItemPlaceholder))
            {
                var values = new List<string>();
                foreach (var column in columns)
                {
                    var args = new GridViewElementExportingEventArgs { Element = ExportElement.Cell, Context = column, Value = column.GetCellValue(item) };
                    OnElementExporting(args);
                    values.Add(args.Cancel ? string.Empty : Quote(Convert.ToString(args.Value, culture), options.ColumnDelimiter));
                }

                text.Append(string.Join(options.ColumnDelimiter, values)).Append(options.RowDelimiter);
            }

            byte[] bytes = (options.Encoding ?? Encoding.UTF8).GetBytes(text.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Builds a workbook of one sheet: a header row, then the shown items; with groups, each
        /// group starts with a merged header row and its rows get the group's outline level.
        /// </summary>
        public Workbook ExportToWorkbook(GridViewDocumentExportOptions options)
        {
            var workbook = new Workbook();
            var sheet = workbook.Worksheets.Add();
            var culture = options.Culture ?? CultureInfo.CurrentCulture;
            var columns = ExportColumns(options.ExcludedColumns).ToList();
            int groupLevels = GroupDescriptors.Count;
            int row = 0;
            if (options.ShowColumnHeaders)
            {
                for (int c = 0; c < columns.Count; c++)
                {
                    WriteCell(sheet, row, groupLevels + c, ExportElement.HeaderCell, columns[c], columns[c].Header, culture);
                }

                row++;
            }

            if (groupLevels > 0 && Items.Groups != null)
            {
                foreach (CollectionViewGroup group in Items.Groups)
                {
                    row = ExportGroup(sheet, group, 0, row, columns, culture);
                }
            }
            else
            {
                foreach (var item in Items.Cast<object>().Where(i => i != CollectionView.NewItemPlaceholder))
                {
                    ExportRow(sheet, item, row++, groupLevels, columns, culture);
                }
            }

            return workbook;
        }

        public void ExportToXlsx(Stream stream, GridViewDocumentExportOptions options)
        {
            new XlsxFormatProvider().Export(ExportToWorkbook(options), stream);
        }

        /// <summary>
        /// PDF output is not part of this stand-in.
        /// </summary>
        public void ExportToPdf(Stream stream, GridViewDocumentExportOptions options)
        {
            // Telerik's RadGridView writes a PDF document to the stream here; this stub writes
            // nothing and always throws, so any caller of ExportToPdf fails.
            throw new NotSupportedException("PDF export is not available in the Telerik stand-in.");
        }

        private int ExportGroup(Worksheet sheet, CollectionViewGroup group, int level, int row, List<GridViewColumn> columns, CultureInfo culture)
        {
            var dataContext = new QueryableCollectionViewGroup(group.Name, group.Items);
            var args = new GridViewElementExportingToDocumentEventArgs { Element = ExportElement.GroupHeaderCell, DataContext = dataContext, Value = Convert.ToString(group.Name, culture) };
            OnElementExportingToDocument(args);
            if (!args.Cancel)
            {
                sheet.Cells[row, level].SetValue(Convert.ToString(args.Value, culture));
                sheet.Cells[row, level, row, level + columns.Count].Merge();
            }

            if (level > 0)
            {
                sheet.Rows[row].SetOutlineLevel(level);
            }

            row++;
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup subGroup)
                {
                    row = ExportGroup(sheet, subGroup, level + 1, row, columns, culture);
                }
                else
                {
                    sheet.Rows[row].SetOutlineLevel(level + 1);
                    ExportRow(sheet, item, row++, GroupDescriptors.Count, columns, culture);
                }
            }

            return row;
        }

        private void ExportRow(Worksheet sheet, object item, int row, int firstColumn, List<GridViewColumn> columns, CultureInfo culture)
        {
            for (int c = 0; c < columns.Count; c++)
            {
                WriteCell(sheet, row, firstColumn + c, ExportElement.Cell, item, columns[c].GetCellValue(item), culture);
            }
        }

        private void WriteCell(Worksheet sheet, int row, int column, ExportElement element, object dataContext, object value, CultureInfo culture)
        {
            var visual = new GridViewDocumentVisualExportParameters();
            var args = new GridViewElementExportingToDocumentEventArgs { Element = element, DataContext = dataContext, Value = value, VisualParameters = visual };
            OnElementExportingToDocument(args);
            if (args.Cancel)
            {
                return;
            }

            var cell = sheet.Cells[row, column];
            string format = visual.Style?.Format?.FormatString;
            cell.SetValue(format != null && args.Value is IFormattable formattable ? formattable.ToString(format, culture) : Convert.ToString(args.Value, culture));
            if (visual.Style?.Format != null)
            {
                cell.SetFormat(visual.Style.Format);
            }

            if (visual.Style?.IsBold != null)
            {
                cell.SetIsBold(visual.Style.IsBold.Value);
            }

            if (visual.Style?.Fill != null)
            {
                cell.SetFill(visual.Style.Fill);
            }
        }

        private IEnumerable<GridViewColumn> ExportColumns(IEnumerable<GridViewColumn> excluded)
        {
            var skip = new HashSet<GridViewColumn>(excluded.Where(c => c != null));
            return Columns.Where(c => c.IsVisible && !skip.Contains(c)).OrderBy(c => c.DisplayIndex);
        }

        private static string Quote(string value, string delimiter)
        {
            value = value ?? string.Empty;
            if (value.Contains(delimiter) || value.Contains("\"") || value.Contains("\n") || value.Contains("\r"))
            {
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            }

            return value;
        }
    }
}
