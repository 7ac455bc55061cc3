// Stand-in for Telerik's WPF controls: the spreadsheet model the grid exports to, kept in memory
// (cell values, bold, fill, merged cells and row outline levels).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public struct CellIndex
    {
        public CellIndex(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int RowIndex { get; }

        public int ColumnIndex { get; }
    }

    public class CellRange
    {
        public CellRange(int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex)
        {
            FromIndex = new CellIndex(Math.Min(fromRowIndex, toRowIndex), Math.Min(fromColumnIndex, toColumnIndex));
            ToIndex = new CellIndex(Math.Max(fromRowIndex, toRowIndex), Math.Max(fromColumnIndex, toColumnIndex));
        }

        public CellIndex FromIndex { get; }

        public CellIndex ToIndex { get; }

        internal IEnumerable<CellIndex> Cells()
        {
            for (int r = FromIndex.RowIndex; r <= ToIndex.RowIndex; r++)
            {
                for (int c = FromIndex.ColumnIndex; c <= ToIndex.ColumnIndex; c++)
                {
                    yield return new CellIndex(r, c);
                }
            }
        }

        internal bool Contains(CellIndex index)
        {
            return index.RowIndex >= FromIndex.RowIndex && index.RowIndex <= ToIndex.RowIndex
                && index.ColumnIndex >= FromIndex.ColumnIndex && index.ColumnIndex <= ToIndex.ColumnIndex;
        }
    }

    public interface IFill
    {
    }

    public enum PatternType
    {
        None,
        Solid
    }

    public class PatternFill : IFill
    {
        public PatternFill(PatternType patternType, Color patternColor, Color backgroundColor)
        {
            PatternType = patternType;
            PatternColor = patternColor;
            BackgroundColor = backgroundColor;
        }

        public PatternType PatternType { get; }

        public Color PatternColor { get; }

        public Color BackgroundColor { get; }
    }

    public class CellValueFormat
    {
        public CellValueFormat(string formatString)
        {
            FormatString = formatString;
        }

        public string FormatString { get; }
    }

    public interface ICellValue
    {
        string RawValue { get; }
    }

    internal class TextCellValue : ICellValue
    {
        public TextCellValue(string text)
        {
            RawValue = text;
        }

        public string RawValue { get; }
    }

    public class RangePropertyValue<T>
    {
        public RangePropertyValue(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }

    public enum PasteType
    {
        All,
        Values,
        Formats
    }

    public class PasteOptions
    {
        public PasteOptions(PasteType pasteType, bool skipBlanks = false)
        {
            PasteType = pasteType;
            SkipBlanks = skipBlanks;
        }

        public PasteType PasteType { get; }

        public bool SkipBlanks { get; }
    }

    internal class CellData
    {
        public string Value;
        public bool IsBold;
        public IFill Fill;
        public CellValueFormat Format;

        public CellData Clone()
        {
            return (CellData)MemberwiseClone();
        }
    }

    /// <summary>
    /// The copied cells of a range, relative to its top-left cell.
    /// </summary>
    public class WorksheetFragment
    {
        internal WorksheetFragment(Dictionary<CellIndex, CellData> cells)
        {
            Cells = cells;
        }

        internal Dictionary<CellIndex, CellData> Cells { get; }
    }

    public class Workbook
    {
        public Workbook()
        {
            Worksheets = new WorksheetCollection(this);
        }

        public WorksheetCollection Worksheets { get; }

        public Worksheet ActiveWorksheet
        {
            get { return activeWorksheet ?? Worksheets.FirstOrDefault(); }
            set { activeWorksheet = value; }
        }

        private Worksheet activeWorksheet;
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly List<Worksheet> sheets = new List<Worksheet>();
        private readonly Workbook workbook;

        internal WorksheetCollection(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count => sheets.Count;

        public Worksheet this[int index] => sheets[index];

        public Worksheet Add()
        {
            var sheet = new Worksheet { Name = "Sheet" + (sheets.Count + 1) };
            sheets.Add(sheet);
            return sheet;
        }

        public bool Remove(Worksheet sheet)
        {
            if (ReferenceEquals(workbook.ActiveWorksheet, sheet))
            {
                workbook.ActiveWorksheet = null;
            }

            return sheets.Remove(sheet);
        }

        public IEnumerator<Worksheet> GetEnumerator() => sheets.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => sheets.GetEnumerator();
    }

    public class Worksheet
    {
        /// <summary>
        /// A worksheet's fixed size, that of the xlsx format.
        /// </summary>
        internal const int RowCount = 1048576;
        internal const int ColumnCount = 16384;

        internal readonly Dictionary<CellIndex, CellData> Data = new Dictionary<CellIndex, CellData>();
        internal readonly Dictionary<int, int> OutlineLevels = new Dictionary<int, int>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        internal readonly List<CellRange> MergedRanges = new List<CellRange>();

        public Worksheet()
        {
            Cells = new Cells(this);
            Rows = new Rows(this);
            Columns = new Columns(this);
        }

        public string Name { get; set; }

        public Cells Cells { get; }

        public Rows Rows { get; }

        public Columns Columns { get; }

        internal CellData GetOrAdd(CellIndex index)
        {
            if (!Data.TryGetValue(index, out CellData data))
            {
                data = new CellData();
                Data[index] = data;
            }

            return data;
        }
    }

    public class Cells
    {
        private readonly Worksheet sheet;

        internal Cells(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public CellSelection this[int rowIndex, int columnIndex] => new CellSelection(sheet, new CellRange(rowIndex, columnIndex, rowIndex, columnIndex));

        public CellSelection this[int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex] => new CellSelection(sheet, new CellRange(fromRowIndex, fromColumnIndex, toRowIndex, toColumnIndex));

        public CellSelection this[CellRange range] => new CellSelection(sheet, range);

        public bool GetIsMerged(CellIndex index)
        {
            return sheet.MergedRanges.Any(r => r.Contains(index));
        }
    }

    /// <summary>
    /// A range of cells to read or change.
    /// </summary>
    public class CellSelection
    {
        private readonly Worksheet sheet;
        private readonly CellRange range;

        internal CellSelection(Worksheet sheet, CellRange range)
        {
            this.sheet = sheet;
            this.range = range;
        }

        /// <summary>
        /// The value of the range's top-left cell.
        /// </summary>
        public RangePropertyValue<ICellValue> GetValue()
        {
            // An empty or never-set cell reads here as a text value whose raw value is an empty
            // string, whereas Telerik returns its empty cell value for such a cell.
            sheet.Data.TryGetValue(range.FromIndex, out CellData data);
            return new RangePropertyValue<ICellValue>(new TextCellValue(data?.Value ?? string.Empty));
        }

        /// <summary>
        /// The string is stored here as plain text, as given. Telerik parses it instead, so a
        /// number, date or formula written as a string becomes a value of that kind there.
        /// </summary>
        public void SetValue(string value)
        {
            foreach (var index in range.Cells())
            {
                sheet.GetOrAdd(index).Value = value;
            }
        }

        public void SetIsBold(bool value)
        {
            foreach (var index in range.Cells())
            {
                sheet.GetOrAdd(index).IsBold = value;
            }
        }

        public void SetFill(IFill fill)
        {
            foreach (var index in range.Cells())
            {
                sheet.GetOrAdd(index).Fill = fill;
            }
        }

        public void SetFormat(CellValueFormat format)
        {
            foreach (var index in range.Cells())
            {
                sheet.GetOrAdd(index).Format = format;
            }
        }

        public void Merge()
        {
            sheet.MergedRanges.Add(range);
        }

        /// <summary>
        /// Merges each row of the range on its own.
        /// </summary>
        public void MergeAcross()
        {
            for (int r = range.FromIndex.RowIndex; r <= range.ToIndex.RowIndex; r++)
            {
                sheet.MergedRanges.Add(new CellRange(r, range.FromIndex.ColumnIndex, r, range.ToIndex.ColumnIndex));
            }
        }

        public WorksheetFragment Copy()
        {
            var cells = new Dictionary<CellIndex, CellData>();
            foreach (var pair in sheet.Data.Where(p => range.Contains(p.Key)))
            {
                cells[new CellIndex(pair.Key.RowIndex - range.FromIndex.RowIndex, pair.Key.ColumnIndex - range.FromIndex.ColumnIndex)] = pair.Value.Clone();
            }

            return new WorksheetFragment(cells);
        }

        /// <summary>
        /// Pastes the fragment with its top-left cell at this range's top-left cell.
        /// </summary>
        public bool Paste(WorksheetFragment fragment, PasteOptions options)
        {
            foreach (var pair in fragment.Cells)
            {
                if (options.SkipBlanks && string.IsNullOrEmpty(pair.Value.Value))
                {
                    continue;
                }

                var target = sheet.GetOrAdd(new CellIndex(range.FromIndex.RowIndex + pair.Key.RowIndex, range.FromIndex.ColumnIndex + pair.Key.ColumnIndex));
                if (options.PasteType != PasteType.Formats)
                {
                    target.Value = pair.Value.Value;
                }

                if (options.PasteType != PasteType.Values)
                {
                    target.IsBold = pair.Value.IsBold;
                    target.Fill = pair.Value.Fill;
                    target.Format = pair.Value.Format;
                }
            }

            return true;
        }
    }

    public class Rows
    {
        private readonly Worksheet sheet;

        internal Rows(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public int Count => Worksheet.RowCount;

        public RowSelection this[int index] => new RowSelection(sheet, index, index);

        public RowSelection this[CellRange range] => new RowSelection(sheet, range.FromIndex.RowIndex, range.ToIndex.RowIndex);
    }

    public class RowSelection
    {
        private readonly Worksheet sheet;
        private readonly int fromIndex;
        private readonly int toIndex;

        internal RowSelection(Worksheet sheet, int fromIndex, int toIndex)
        {
            this.sheet = sheet;
            this.fromIndex = fromIndex;
            this.toIndex = toIndex;
        }

        /// <summary>
        /// The outline level of the first row.
        /// </summary>
        public RangePropertyValue<int> GetOutlineLevel()
        {
            return new RangePropertyValue<int>(sheet.OutlineLevels.TryGetValue(fromIndex, out int level) ? level : 0);
        }

        public void SetOutlineLevel(int level)
        {
            for (int row = fromIndex; row <= toIndex; row++)
            {
                sheet.OutlineLevels[row] = level;
            }
        }
    }

    public class Columns
    {
        private readonly Worksheet sheet;

        internal Columns(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public int Count => Worksheet.ColumnCount;

        public ColumnSelection this[int index] => new ColumnSelection(sheet, index);
    }

    public class ColumnSelection
    {
        private readonly Worksheet sheet;
        private readonly int index;

        internal ColumnSelection(Worksheet sheet, int index)
        {
            this.sheet = sheet;
            this.index = index;
        }

        /// <summary>
        /// Sets the column's width to fit its longest text.
        /// </summary>
        public void AutoFitWidth()
        {
            // The width is counted here in characters: the longest text plus two, and at least
            // eight. Telerik instead measures the cells' rendered content. For example, a longest
            // text of 10 characters gives 12, and an empty column gives 8.
            int longest = sheet.Data.Where(p => p.Key.ColumnIndex == index).Select(p => p.Value.Value?.Length ?? 0).DefaultIfEmpty(0).Max();
            sheet.ColumnWidths[index] = Math.Max(8, longest + 2);
        }

        /// <summary>
        /// Removes the column; the columns right of it move one to the left.
        /// </summary>
        public void Remove()
        {
            // Only cell data moves here; merged ranges and column widths stay at their old
            // indexes. Telerik shifts the content and formatting of the columns to the right.
            var moved = sheet.Data.Where(p => p.Key.ColumnIndex >= index).ToList();
            foreach (var pair in moved)
            {
                sheet.Data.Remove(pair.Key);
            }

            foreach (var pair in moved.Where(p => p.Key.ColumnIndex > index))
            {
                sheet.Data[new CellIndex(pair.Key.RowIndex, pair.Key.ColumnIndex - 1)] = pair.Value;
            }
        }
    }
}
