/*
 * Shows products in a Telerik RadGridView and exports them to a file. The constructor hands the
 * grid, context menu, column chooser and filter box to the base control, whose overridden handlers
 * here push the selected Product items to the view model, pin the state and details columns on the
 * left and add a row count. ExportData asks for a file name and writes xlsx, pdf or csv. For xlsx,
 * ExportToExcel copies the grid's exported worksheet row by row into a new sheet, rebuilding group
 * headers as bold filled rows and group nesting as spreadsheet outline levels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using System.Dynamic;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Events;
using Events.Enums;
using WpfControls;
using CustomerContracts.Model;
using CustomerContracts.ViewModels;

namespace CustomerContracts.Views
{
    /// <summary>
    /// Interaction logic for ProductListView.xaml
    /// </summary>
    public partial class ProductListView : WPFGridCommonControl
    {
        /// <summary>
        /// Filled on the first ViewModel read whose DataContext is a ProductListViewModel; until
        /// then it stays null and later reads try the DataContext again.
        /// </summary>
        private ProductListViewModel viewModel;
        /// <summary>
        /// Makes the private Grid_Loaded attach the row count aggregate only on the first load
        /// event, not on each later one.
        /// </summary>
        private bool rowCountFunctionIsSet = false;

        public ProductListView()
        {
            InitializeComponent();

            // These hand the XAML elements to the base control; they are set after
            // InitializeComponent, which creates them, and before InitializeGrid runs.
            ContextMenus = GridContextMenu;
            GridView = listGrid;
            ColumnChooser = containerColumnChooser;
            TxtFilter = txtFilter;

            InitializeGrid();
        }

        public ProductListViewModel ViewModel
        {
            // The null-coalescing assignment caches only a non-null cast result, so a view whose
            // DataContext is set late still finds its view model.
            get { return viewModel ??= DataContext as ProductListViewModel; }
        }

        #region Initialization
        public override void Grid_SelectedCellsChanged(object sender, Telerik.Windows.Controls.GridView.GridViewSelectedCellsChangedEventArgs e)
        {
            // Selection changes that arrive before a ProductListViewModel is the DataContext are
            // ignored.
            if (ViewModel == null)
            {
                return;
            }

            // A new list replaces the view model's selection each time, and selected items that
            // are not Product are left out.
            var selectedProducts = new List<Product>();
            var selectedItems = GridView.SelectedItems;
            foreach (var selectedItem in selectedItems)
            {
                if (selectedItem is Product product)
                {
                    selectedProducts.Add(product);
                }
            }

            ViewModel.SelectedProducts = selectedProducts;
        }

        public override void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Keeps the column chooser list in alphabetical order of header text.
            columnList.Items.SortDescriptions.Add(new SortDescription("Header", ListSortDirection.Ascending));

            // A stored layout is applied once and then cleared, so a later load does not apply it
            // again.
            if (Layout != null)
            {
                SetLayout(Layout);    // Restore layout if required
                Layout = null;
            }

            // If AnyVisibleColumns reports none, the column chooser is shown so the user can bring
            // columns back.
            if (!AnyVisibleColumns())
                containerColumnChooser.Visibility = Visibility.Visible;

            ViewModel.ViewLoaded();
        }
        #endregion

        #region Eventhandling

        /// <summary>
        /// Moves the ObjectStateImage column to display index 0 and ToggleRowDetails to index 1,
        /// and freezes as many leftmost columns as of these two were found.
        /// </summary>
        private void Grid_Loaded(object sender, EventArgs e)
        {
            var frozenColumnCount = 0;

            var column = GridView.Columns["ObjectStateImage"];
            if (column != null)
            {
                frozenColumnCount++;
                GridView.ReorderColumns(column.DisplayIndex, 0);
            }

            var contractColumn = GridView.Columns["ToggleRowDetails"];
            if (contractColumn != null)
            {
                frozenColumnCount++;
                GridView.ReorderColumns(contractColumn.DisplayIndex, 1);
                // The details toggle column gets no filter, an empty header and a fixed width of
                // 26.
                contractColumn.IsFilterable = false;
                contractColumn.Header = "";
                contractColumn.Width = new GridViewLength(26);
            }

            if (frozenColumnCount > 0)
            {
                GridView.LeftFrozenColumnCount = frozenColumnCount;
                // With the splitter hidden, the number of frozen columns stays as set here.
                GridView.FrozenColumnsSplitterVisibility = Visibility.Hidden;
            }

            // The flag keeps the aggregate from being rebuilt on every load.
            if (!rowCountFunctionIsSet)
            {
                rowCountFunctionIsSet = true;

                SetRowCountFunction();
            }
        }

        /// <summary>
        /// Clears the aggregates of every column, then adds a count of Product items to the first
        /// visible column whose display index is 2, which is the first column after the two pinned
        /// ones when both exist. If no visible column sits at index 2, the grid ends up with no
        /// aggregate at all.
        /// </summary>
        public override void SetRowCountFunction()
        {
            var isSet = false;
            foreach (var column in GridView.Columns)
            {
                column.AggregateFunctions.Clear();
                if (!isSet && column.IsVisible && column.DisplayIndex == 2)
                {
                    isSet = true;
                    var aggregatefunction =
                        new AggregateFunction<Product, int>
                        {
                            AggregationExpression = (products => products.Count()),
                            Caption = $"I alt: "
                        };
                    column.AggregateFunctions.Add(aggregatefunction);
                }
            }
        }

        /// <summary>
        /// Manual change operator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listGrid_FilterOperatorsLoading(object sender, FilterOperatorsLoadingEventArgs e)
        {
            // Makes Contains the preselected first operator in each column's filter, so typed text
            // matches anywhere in a value.
            e.DefaultOperator1 = FilterOperator.Contains;
        }

        /// <summary>
        /// No real deleting, just changeobjectState
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeletingChangeObjectState(object sender, GridViewDeletingEventArgs e)
        {
            // Cancel deleting to not delete the item by the grid directly.
            e.Cancel = true;
        }

        /// <summary>
        /// Export the grid data to file.
        /// </summary>
        /// <param name="format">The format the data sould be exported as.</param>
        /// <param name="grouping">If we should do grouping in the viewmodel.</param>
        public override void ExportData(ExportDataFormat format, bool grouping = false)
        {
            // Any other format returns before a dialog is shown.
            if (format is not (ExportDataFormat.Xlsx or ExportDataFormat.Pdf or ExportDataFormat.Csv))
                return;

            // The lowercased enum name is the extension, for example Xlsx gives "xlsx"; it feeds
            // DefaultExt, the file name and the filter.
            var fileExtension = format.ToString().ToLower();
            const string delimiter = ";";
            var radGridView = GridView;
            var saveFileDialog = new SaveFileDialog { DefaultExt = fileExtension };
            var wlOperator = ViewModel?.ContractData?.WlOperator;
            // The name part comes from the operator in ContractData, else from the view model's
            // WloperatorId, and is null only when there is no view model.
            string wlDomainName = wlOperator != null ? $"Whitelabel {wlOperator.Name}" : (ViewModel != null ? $"Whitelabel {ViewModel.WloperatorId}" : null);
            if (wlDomainName != null && !string.IsNullOrWhiteSpace(wlDomainName))
            {
                // Splitting on invalid file name characters and joining with spaces turns each
                // such character into a space; for example, an operator named "A/B" gives
                // "Produkter (Whitelabel A B).xlsx".
                saveFileDialog.FileName = $"Produkter ({string.Join(" ", wlDomainName.Split(Path.GetInvalidFileNameChars()))}).{fileExtension}";
            }
            else
            {
                saveFileDialog.FileName = $"Produkter.{fileExtension}";
            }

            // The filter restricts the dialog to the one extension of the chosen format.
            switch (format)
            {
                case ExportDataFormat.Xlsx:
                    saveFileDialog.Title = $"Produkter Eksport til excel";
                    saveFileDialog.Filter = $"Excel Fil (*.{fileExtension})|*.{fileExtension}";
                    break;
                case ExportDataFormat.Pdf:
                    saveFileDialog.Title = $"Produkter Eksport til pdf";
                    saveFileDialog.Filter = $"Pdf Fil (*.{fileExtension})|*.{fileExtension}";
                    break;
                case ExportDataFormat.Csv:
                    saveFileDialog.Title = $"Produkter Eksport til csv";
                    saveFileDialog.Filter = $"Csv Fil (*.{fileExtension})|*.{fileExtension}";
                    break;
            }
            // ShowDialog returns a nullable bool; only true means a file was chosen, and only then
            // is anything written.
            if (saveFileDialog.ShowDialog() == true)
            {
                var exportOptions = new GridViewDocumentExportOptions { ShowColumnHeaders = true };

                // These options drop the state image column from the xlsx and pdf exports; csv
                // uses other options and drops it through CsvElementExporting.
                exportOptions.ExcludedColumns.Add(radGridView.Columns["ObjectStateImage"]);

                // The stream is disposed when the export ends, so the file is complete before it
                // is opened below.
                using (var stream = saveFileDialog.OpenFile())
                {
                    switch (format)
                    {
                        case ExportDataFormat.Xlsx:
                            ExportToExcel(radGridView, exportOptions, stream, grouping);
                            break;
                        case ExportDataFormat.Pdf:
                            radGridView.ExportToPdf(stream, exportOptions);
                            break;
                        case ExportDataFormat.Csv:
                            // The csv file is semicolon separated, UTF-8 encoded and starts with a
                            // header row.
                            var gridExportOptions = new GridViewCsvExportOptions
                            {
                                ColumnDelimiter = delimiter,
                                Format = ExportFormat.Csv,
                                ShowColumnHeaders = true,
                                Encoding = Encoding.UTF8
                            };
                            // The handler is attached only for this export and removed right
                            // after, so other exports from the same grid keep the column.
                            radGridView.ElementExporting += CsvElementExporting;
                            radGridView.Export(stream, gridExportOptions);
                            radGridView.ElementExporting -= CsvElementExporting;
                            break;
                    }
                }
            }

            // Opens the file name from the dialog with Process.Start; any exception is only
            // written to debug output.
            try
            {
                System.Diagnostics.Process.Start(saveFileDialog.FileName);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
        }

        /// <summary>
        /// Exports the grid to a workbook, then rebuilds its first sheet in a new sheet named
        /// "Data": group headers become bold filled rows, data rows are copied as values, and
        /// groups become outline ranges. The source sheet is removed and the workbook is written to
        /// the caller's stream.
        /// </summary>
        private void ExportToExcel(RadGridView grid, GridViewDocumentExportOptions option, Stream stream, bool grouping)
        {
            // Maps the text in the id column of a row to the Product whose "Zoner" and "Priser"
            // blocks are written below that row.
            var contractsToExport = new Dictionary<string, Product>();
            var productControl = grid.DataContext as ProductListViewModel;

            // The Id column is looked up only when the grid's DataContext is a
            // ProductListViewModel and contractsToExport has entries.
            var hasProducts = productControl is not null && contractsToExport.Any();
            var forced = false;
            Telerik.Windows.Controls.GridViewColumn idColumn = null;
            if (hasProducts)
            {
                idColumn = grid.Columns["Id"];
                // A hidden Id column is shown for the export so its values can be read per row;
                // forced records that it must be hidden again and removed from the output.
                if (!idColumn.IsVisible)
                {
                    forced = true;
                    ShowColumn(idColumn);
                }
            }

            var workbook = new Workbook();
            // With grouping, groups stay in the export and XlsxElementExportingToDocument rewrites
            // the group header text.
            if (grouping)
            {
                grid.ElementExportingToDocument += XlsxElementExportingToDocument;
                workbook = grid.ExportToWorkbook(option);
                grid.ElementExportingToDocument -= XlsxElementExportingToDocument;
            }
            else
            {
                // Without grouping, the descriptors are copied aside, cleared for a flat export
                // and added back, so the grouping shown in the grid is the same afterwards.
                var temporaryGroup = new GroupDescriptorCollection();
                temporaryGroup.AddRange(grid.GroupDescriptors);
                grid.GroupDescriptors.Clear();
                workbook = grid.ExportToWorkbook(option);
                grid.GroupDescriptors.AddRange(temporaryGroup);
            }

            // The workbook already holds the values, so the column can be hidden again right away.
            if (forced)
            {
                HideColumn(idColumn);
            }
            // Rows are read from this sheet and copied into the new one; it is removed from the
            // workbook at the end.
            var worksheetExport = workbook.ActiveWorksheet;

            // firstDataColumn is one past the first column with a header, idColumnIndex is the
            // column row ids are read from, and lastDataRow holds the index of the last header
            // column before the first blank one that follows.
            int firstDataColumn = 0;
            int idColumnIndex = 0;
            int lastDataRow = 0;
            // Alignment stuff
            for (var i = 0; i < worksheetExport.Columns.Count; i++)
            {
                // Scans row 0 from the left. For example, with blank headers in columns 0 and 1,
                // headers in 2 to 6 and a blank column 7, the result is firstDataColumn 3,
                // idColumnIndex 2 and lastDataRow 6.
                var header = worksheetExport.Cells[0, i].GetValue().Value.RawValue;
                if (string.IsNullOrWhiteSpace(header))
                {
                    if (firstDataColumn > 0)
                    {
                        lastDataRow = i - 1;
                        break;
                    }
                    continue;
                }

                // The id is read from the first header column unless the Id header is found
                // below, so rows are found even when no product has details to export.
                if (firstDataColumn == 0)
                {
                    // Storing i + 1 keeps the value above zero even when the first header is in
                    // column 0, so this branch runs only once.
                    firstDataColumn = i + 1;
                    idColumnIndex = i;
                }

                // When products are exported, the Id header's column replaces the first header
                // column as the id source.
                if (hasProducts && header == "Id")
                {
                    idColumnIndex = i;
                }
            }

            // newRow is the next row to write in the new sheet.
            var worksheet = workbook.Worksheets.Add();
            worksheet.Name = "Data";
            var newRow = 0;
            var groupHeaderColor = System.Windows.Media.Color.FromRgb(217, 231, 249);
            var groupHeaderFill = new PatternFill(PatternType.Solid, groupHeaderColor, groupHeaderColor);
            // groups maps an outline level to the first row of its open group in the new sheet, or
            // -1 once closed; groupsLines maps a key to closed row ranges that later get outline
            // level key + 1.
            var groups = new Dictionary<int, int>();
            var groupsLines = new Dictionary<int, List<CellRange>>();
            // A single blank id row is passed over; two in a row end the scan.
            var previousRowEmpty = false;
            var foundEnd = false;
            var rowIndex = 0;
            while (!foundEnd)
            {
                // A group header at level n is a merged cell starting at column n, so the cell at
                // the row's outline level shows whether the row is a header.
                var rowLevel = worksheetExport.Rows[rowIndex].GetOutlineLevel().Value;
                var exportCellIndex = new CellIndex(rowIndex, rowLevel);

                if (worksheetExport.Cells.GetIsMerged(exportCellIndex))
                {
                    previousRowEmpty = false;
                    CellRange mergedCellRange = new CellRange(rowIndex, rowLevel, rowIndex, rowLevel);
                    // Only that one cell is copied, as a value, to the same column of the new
                    // sheet, then made bold and filled.
                    var mergedCells = worksheetExport.Cells[mergedCellRange].Copy();
                    var options = new Telerik.Windows.Documents.Spreadsheet.Model.PasteOptions(PasteType.Values);
                    worksheet.Cells[newRow++, rowLevel].Paste(mergedCells, options);
                    var headerRange = worksheet.Cells[newRow - 1, rowLevel, newRow - 1, rowLevel];
                    headerRange.SetIsBold(true);
                    headerRange.SetFill(groupHeaderFill);
                    var existingGroup = -1;
                    // A header at a level that is already open closes the previous group, from its
                    // first row to newRow - 2, the row above this header; the new group starts at
                    // newRow, the row below it.
                    if (groups.TryGetValue(rowLevel, out existingGroup) && existingGroup >= 0)
                    {
                        groupsLines[rowLevel].Add(new CellRange(existingGroup, 0, newRow - 2, lastDataRow));
                        groups[rowLevel] = newRow;
                        // Lets also add groups to older levels as done
                        for (int formerLevel = groups.Count - 1; formerLevel > rowLevel; formerLevel--)
                        {
                            if (groups.TryGetValue(formerLevel, out existingGroup) && existingGroup >= 0)
                            {
                                groupsLines[formerLevel].Add(new CellRange(existingGroup, 0, newRow - 2, lastDataRow));
                                // So we will not add them more than once.
                                groups[formerLevel] = -1;
                            }
                        }
                    }
                    else
                    {
                        // A level seen for the first time, or one closed earlier, opens a group at
                        // the row below this header.
                        groups[rowLevel] = newRow;
                        if (!groupsLines.ContainsKey(rowLevel))
                        {
                            groupsLines[rowLevel] = new List<CellRange>();
                        }
                    }
                }
                else
                {
                    // Row 0 holds header text in the id column, so it is copied like a data row
                    // and becomes the header row of the new sheet.
                    var id = worksheetExport.Cells[rowIndex, idColumnIndex].GetValue().Value.RawValue;
                    if (string.IsNullOrWhiteSpace(id))
                    {
                        if (previousRowEmpty)
                        {
                            // A second blank row in a row ends the scan and finishes the new
                            // sheet.
                            foundEnd = true;
                            if (forced)
                            {
                                // Remove force added id column
                                worksheet.Columns[idColumnIndex].Remove();
                            }

                            // Closes every still-open group at the last written row, newRow - 1.
                            for (int groupSection = groups.Count - 1; groupSection >= 0; groupSection--)
                            {
                                var startline = -1;
                                if (groups.TryGetValue(groupSection, out startline) && startline >= 0)
                                {
                                    groupsLines[groupSection].Add(new CellRange(startline, 0, newRow - 1, lastDataRow));
                                }
                            }

                            if (groupsLines.Any())
                            {
                                // Ranges are applied in ascending key order, and level 0 groups
                                // become outline level 1; detail blocks stored under key
                                // firstDataColumn get level firstDataColumn + 1.
                                foreach (var lines in groupsLines.OrderBy(o => o.Key))
                                {
                                    foreach (var line in lines.Value)
                                    {
                                        worksheet.Rows[line].SetOutlineLevel(lines.Key + 1);
                                    }
                                }
                            }
                        }
                        else
                        {
                            previousRowEmpty = true;
                        }
                    }
                    else
                    {
                        // Copies the row's values from its level column through lastDataRow into
                        // the same columns of the new sheet.
                        CellRange excludeMerged = new CellRange(rowIndex, rowLevel, rowIndex, lastDataRow);
                        var excludeMergedCopy = worksheetExport.Cells[excludeMerged].Copy();
                        var excludeMergedOptions = new Telerik.Windows.Documents.Spreadsheet.Model.PasteOptions(PasteType.Values);
                        worksheet.Cells[newRow++, rowLevel].Paste(excludeMergedCopy, excludeMergedOptions);

                        // For a product with an entry, writes a "Zoner" title merged over three
                        // columns and a row of column headings, and records those rows as one
                        // collapsible range.
                        if (contractsToExport.TryGetValue(id, out var contractExport))
                        {
                            var start = newRow;
                            var contractHeaderRange = worksheet.Cells[newRow, firstDataColumn, newRow, firstDataColumn + 2];
                            contractHeaderRange.SetIsBold(true);
                            contractHeaderRange.SetFill(groupHeaderFill);
                            contractHeaderRange.MergeAcross();
                            contractHeaderRange.SetValue("Zoner");
                            newRow++;
                            worksheet.Cells[newRow, firstDataColumn].SetValue("Navn");
                            worksheet.Cells[newRow, firstDataColumn + 1].SetValue("Iso 2 Code");
                            worksheet.Cells[newRow, firstDataColumn + 2].SetValue("Iso 3 Code");
                            var contractHeaderColumnRange = worksheet.Cells[newRow, firstDataColumn, newRow, firstDataColumn + 2];
                            contractHeaderColumnRange.SetIsBold(true);
                            contractHeaderColumnRange.SetFill(groupHeaderFill);
                            newRow++;
                            if (!groupsLines.ContainsKey(firstDataColumn))
                            {
                                groupsLines[firstDataColumn] = new List<CellRange>();
                            }
                            groupsLines[firstDataColumn].Add(new CellRange(start, 0, newRow - 1, lastDataRow));

                            // The "Priser" block is six columns wide and is recorded as a range in
                            // the same way.
                            if (contractExport.Prices.Any())
                            {
                                var startprices = newRow;
                                var pricesHeaderRange = worksheet.Cells[newRow, firstDataColumn, newRow, firstDataColumn + 5];
                                pricesHeaderRange.SetIsBold(true);
                                pricesHeaderRange.SetFill(groupHeaderFill);
                                pricesHeaderRange.MergeAcross();
                                pricesHeaderRange.SetValue("Priser");
                                newRow++;
                                worksheet.Cells[newRow, firstDataColumn].SetValue("Pris");
                                worksheet.Cells[newRow, firstDataColumn + 1].SetValue("Prisgruppe");
                                worksheet.Cells[newRow, firstDataColumn + 2].SetValue("Firma");
                                worksheet.Cells[newRow, firstDataColumn + 3].SetValue("Kundegruppe");
                                worksheet.Cells[newRow, firstDataColumn + 4].SetValue("Inkluderet");
                                worksheet.Cells[newRow, firstDataColumn + 5].SetValue("Slettet");
                                var pricesHeaderColumnRange = worksheet.Cells[newRow, firstDataColumn, newRow, firstDataColumn + 5];
                                pricesHeaderColumnRange.SetIsBold(true);
                                pricesHeaderColumnRange.SetFill(groupHeaderFill);
                                newRow++;
                                if (!groupsLines.ContainsKey(firstDataColumn))
                                {
                                    groupsLines[firstDataColumn] = new List<CellRange>();
                                }
                                groupsLines[firstDataColumn].Add(new CellRange(startprices, 0, newRow - 1, lastDataRow));

                            }
                        }
                        // A data row resets the blank marker, so only adjacent blank rows end the
                        // scan.
                        previousRowEmpty = false;
                    }
                }

                rowIndex++;
            }

            // Make the headers bold
            var headerRow = worksheet.Cells[0, 0, 0, lastDataRow];
            // Styles row 0 of the new sheet from column 0 through lastDataRow like the group
            // headers.
            headerRow.SetIsBold(true);
            headerRow.SetFill(groupHeaderFill);

            // Auto-fits the width of columns 0 up to, but not including, lastDataRow.
            for (var i = 0; i < lastDataRow; i++)
            {
                worksheet.Columns[i].AutoFitWidth();
            }

            // remove the source worksheet from the export object.
            workbook.Worksheets.Remove(worksheetExport);

            // Export the newly build data
            IWorkbookFormatProvider provider = new XlsxFormatProvider();
            // Writes to the caller's stream; ExportData disposes it after this returns.
            provider.Export(workbook, stream);
        }


        /// <summary>
        /// Cancels each exported element whose context is the bound ObjectStateImage column, so the
        /// csv file lacks that column as the xlsx and pdf exports do.
        /// </summary>
        private void CsvElementExporting(object sender, GridViewElementExportingEventArgs e)
        {
            if (e.Context is GridViewBoundColumnBase boundColumn && boundColumn.UniqueName == "ObjectStateImage")
            {
                e.Cancel = true;
            }
        }

        private void XlsxElementExportingToDocument(object sender, GridViewElementExportingToDocumentEventArgs e)
        {
            // A group header cell holds only the group key's text, and a null key gives an empty
            // cell.
            if (e.Element == ExportElement.GroupHeaderCell)
            {
                var qvcGroup = e.DataContext as QueryableCollectionViewGroup;
                e.Value = qvcGroup.Key != null ? qvcGroup.Key.ToString() : "";
            }
        }

        #endregion
    }
}
