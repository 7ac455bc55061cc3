using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using OpenExcel.Contracts;

namespace OpenExcel.Implementations
{
    public class OpenXMLExcelDocument : DataDocument, IExcelDocument, IDisposable
    {
        private MemoryStream workingStream;

        // We can apply any changes made straight to the document instead of passing the object around
        // between the IExcelDocument methods
        private SpreadsheetDocument workingDocument;
        private bool? hasChildProperties;
        private int rowsOnSheet;
        private readonly string[] dFormats = new string[] { @"d\:hh\:mm\:ss", @"hh\:mm\:ss" };

        /// <summary>
        /// Opens an existing document using the given bytes
        /// </summary>
        /// <param name="openDocument"></param>
        public OpenXMLExcelDocument(byte[] openDocument)
        {
            // Unfortunately, the IO.Packaging requires a stream object that stays alive for the lifetime of
            // the document. We could create a new library that changed around how this library worked to
            // maintain a reference to the stream, or we can just create a copy here on the users machine and
            // not worry about it. It's in memory, so the hit should be negligible due to the obvious hit of 
            // modifying them on the fly.

            MemoryStream tempStream = new MemoryStream(openDocument);

            workingStream = new MemoryStream();

            tempStream.CopyTo(workingStream);

            tempStream.Dispose();

            try
            {
                workingDocument =
                    SpreadsheetDocument.Open(workingStream, true);
            }
            catch
            {
                // Any failure to open is rethrown as a general Exception, and the original
                // exception is not kept.
                throw new Exception("Could not open the given file. Please make sure that it is a xlsx file or that the given file exists.");
            }
        }

        /// <summary>
        /// Creates a new excel document
        /// </summary>
        public OpenXMLExcelDocument()
        {
            workingStream = new MemoryStream();

            workingDocument =
                SpreadsheetDocument.Create(
                    workingStream,
                    SpreadsheetDocumentType.Workbook
                );

            WorkbookPart workbookPart = workingDocument.AddWorkbookPart();
            workbookPart.Workbook = new Workbook();
        }

        /// <summary>
        /// Adds data to a spreedsheet in the document.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <param name="includeHeader">Whether or not to include a header row</param>
        /// <returns></returns>
        public IExcelDocument AppendSpreedSheet<T>(IEnumerable<T> data, bool includeHeader = true)
        {
            return AppendSpreedSheet(data, typeof(T).Name, includeHeader);
        }

        public IExcelDocument AppendSpreedSheet<T>(IEnumerable<T> data, string spreedSheetName, bool includeHeader = true)
        {
            // An empty sequence adds nothing: no sheet, no styles and no column sizing.
            if (data.Count() > 0)
            {
                WorksheetPart workSheet = AppendSheet(workingDocument.WorkbookPart, spreedSheetName);
                // The styles part is added on the first append and reused after that, with its
                // stylesheet rebuilt. Cell style indexes 1 to 3 refer to the cell formats built in
                // CreateStylesheet.
                var stylePart = workingDocument.WorkbookPart.WorkbookStylesPart ?? workingDocument.WorkbookPart.AddNewPart<WorkbookStylesPart>();
                stylePart.Stylesheet = CreateStylesheet();
                stylePart.Stylesheet.Save();
                hasChildProperties = null;
                AddData(workSheet, data, includeHeader);

                // Column widths are recomputed and a Columns element is inserted into every
                // worksheet, not only the one just written. This also covers sheets created by
                // spill-over.
                foreach (var sheet in workingDocument.WorkbookPart.GetPartsOfType<WorksheetPart>())
                {
                    var worksheet = sheet.Worksheet;
                    if (worksheet != null)
                    {
                        var sheetData = worksheet.GetFirstChild<SheetData>();
                        if (sheetData != null)
                        {
                            Columns columns = AutoSize(sheetData);

                            // InsertAfter is given the SheetFormatProperties child. Worksheets
                            // created by this class contain only SheetData, so there the reference
                            // element is null.
                            worksheet.RemoveAllChildren<Columns>();
                            worksheet.InsertAfter(columns, worksheet.GetFirstChild<SheetFormatProperties>());
                        }
                    }
                }
                workSheet.Worksheet.Save();
                workingDocument.WorkbookPart.Workbook.Save();

            }

            return this;
        }

        /// <summary>
        /// Returns the stream representing the document. Please note that once you have called
        /// this method, you may no longer use this object.
        /// </summary>
        /// <returns></returns>
        public byte[] GetDocument()
        {
            if (workingDocument == null)
            {
                throw new InvalidOperationException(
                    "Document has already been consumed! If you wish to create copies of this document, use " +
                    "GetDocument() to retrive the bytes from this document, and use the IExcelDocumentFactory to " +
                    "create a document from these bytes"
                );
            }

            // Disposing the package writes all parts to workingStream, and only then is the stream
            // copied out. Setting workingDocument to null marks the document as used up.
            workingDocument.Dispose();

            // Dispose flushes all contents to the underlying stream
            // (ie. Packaging.Package.PackageOnClosed()) and
            // the dispose calls Close, which flushes the underlying stream
            // So after has been disposed, we are good to go
            workingDocument = null;

            return workingStream.ToArray();
        }

        /// <summary>
        /// Saves the current Excel document to the given path
        /// </summary>
        public void SaveDocument(string path)
        {
            File.WriteAllBytes(path, GetDocument());
        }

        /// <summary>
        /// Updates a value in a cell of a worksheet in a document
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="spreedSheetName">The name of the worksheet</param>
        /// <param name="rowIndex">The index of the row to put the cell data into</param>
        /// <param name="columnName">The nmaem of the column to put the cell data into (i.e. 'A', 'AA', 'Z')</param>
        /// <param name="newValue">The value to put into that cell</param>
        public IExcelDocument UpdateCell<T>(string spreedSheetName, int rowIndex, string columnName, T newValue)
        {
            WorkbookPart workbookPart = workingDocument.WorkbookPart;

            Sheet sheet = workbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == spreedSheetName).FirstOrDefault();

            // An unknown sheet name gives a null sheet here and throws.
            Worksheet workSheet = (workbookPart.GetPartById(sheet.Id) as WorksheetPart).Worksheet;

            Cell cell = GetCell(workSheet, columnName, rowIndex);
            cell = CreateOrUpdate(typeof(T), newValue, cell);

            return this;
        }

        /// <summary>
        /// Reads data from the first worksheet found within the document.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="hasHeader">Whether or not the document contains a header for the data that should be read</param>
        /// <param name="skipInvalidFooterLines">Whether or not to skip invalid lines at the end of the file.</param>
        /// <returns></returns>
        public IEnumerable<T> ReadSpreadsheet<T>(bool? hasHeader, bool skipInvalidFooterLines)
        {
            return ReadSpreadsheet<T>(SpreadsheetNames().First(), hasHeader, skipInvalidFooterLines);
        }

        /// <summary>
        /// Reads data from the given worksheet within the document.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="spreadSheetName">The name of the worksheet within the doucment to read data from</param>
        /// <param name="hasHeader">Whether or not the document contains a header for the data that should be read</param>
        /// <param name="skipInvalidFooterLines">Whether or not to skip invalid lines at the end of the file.</param>
        /// <returns></returns>
        public IEnumerable<T> ReadSpreadsheet<T>(string spreadSheetName, bool? hasHeader, bool skipInvalidFooterLines)
        {
            WorksheetPart worksheet = GetWorksheetFromSheetName(workingDocument.WorkbookPart, spreadSheetName);

            if (worksheet == null)
            {
                throw new Exception("Could not find worksheet called " + spreadSheetName);
            }

            var stringTable =
                workingDocument.WorkbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();

            var rows = worksheet.Worksheet.Elements<SheetData>().First().Elements<Row>();

            // Properties are keyed by their CellOrder value, so two properties with the same order
            // throw from ToDictionary.
            var properties = typeof(T).GetProperties().Where(x => x.CustomAttributes.Where(a => a.AttributeType == typeof(CellOrderAttribute)).Any()).ToDictionary(x => x.GetCustomAttribute<CellOrderAttribute>().Order, y => y);

            if (!properties.Any())
            {
                throw new Exception("There must be at least one property in type " + typeof(T).Name + " marked with the CellOrder attribute");
            }

            if (properties.Any(x => x.Key == 0))
            {
                throw new Exception("CellOrder indexing starts at one.");
            }

            List<T> listToReturn = new List<T>();

            bool skippingRowsToEndOfSheet = false;
            bool firstItem = true;
            List<Exception> exceptions = new List<Exception>();

            // hasHeader set to null is treated like false, so no row is skipped.
            foreach (var row in rows.Skip(hasHeader.GetValueOrDefault() ? 1 : 0))
            {
                try
                {
                    // Cell values are taken in element order, so a sheet that leaves out empty
                    // cells will shift values to the left.
                    var values = row.Elements<Cell>().Select(c =>
                    {
                        return GetCellValue(c, stringTable);
                    });

                    // Once a row has failed and footer skipping is on, blank rows are passed over.
                    // Any later row that does parse makes the read throw, because valid data after
                    // an invalid row means the sheet was not just footer text.
                    if (skippingRowsToEndOfSheet && values.All(x => string.IsNullOrWhiteSpace(x))) continue;

                    var data = CreateDataObject<T>(properties, values);

                    if (skippingRowsToEndOfSheet) throw new AggregateException("Read invalid data and assumed that it was footer data. Valid data was found later on. Please ensure the document is valid.", exceptions);

                    listToReturn.Add(data);
                }
                catch (AggregateException)
                {
                    // We want to throw aggregate exceptions.
                    throw;
                }
                catch (Exception e)
                {
                    // When there is no header, the first failing row is silently dropped, on the
                    // assumption that it is an unmarked header. Only the first failure gets this
                    // treatment.
                    if (firstItem && !hasHeader.GetValueOrDefault())
                    {
                        firstItem = false;
                    }
                    else if (skipInvalidFooterLines)
                    {
                        skippingRowsToEndOfSheet = true;

                        exceptions.Add(e);
                    }
                    else
                    {
                        // If we're not skipping invalid lines at the end of a sheet, we want to just throw this exception.
                        throw;
                    }
                }
            }

            return listToReturn;
        }

        public IEnumerable<string> SpreadsheetNames()
        {
            return workingDocument.WorkbookPart.Workbook.Descendants<Sheet>().Select(x => x.Name.InnerText);
        }

        // Returns the worksheet from the given sheet name within the given workbook part.
        private WorksheetPart GetWorksheetFromSheetName(WorkbookPart workbookPart, string sheetName)
        {
            Sheet sheet = workbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == sheetName).FirstOrDefault();

            if (sheet == null) return null;

            return workbookPart.GetPartById(sheet.Id) as WorksheetPart;
        }

        protected string GetCellValue(Cell cell, SharedStringTablePart stringTable)
        {
            if (cell.DataType != null &&
                cell.DataType == CellValues.SharedString)
            {
                // A shared-string cell holds an index into the shared string table. The value is
                // that entry's text.
                return stringTable.SharedStringTable.ElementAt(int.Parse(cell.InnerText)).InnerText;
            }

            return cell.InnerText;
        }

        /// <summary>
        /// Appends a sheet to the given spreedsheet document
        /// </summary>
        /// <param name="workbookPart"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        private WorksheetPart AppendSheet(WorkbookPart workbookPart, string sheetName)
        {
            WorksheetPart worksheetPartToAddTo = GetWorksheetFromSheetName(workbookPart, sheetName);

            if (worksheetPartToAddTo != null)
            {
                var sheetData = worksheetPartToAddTo.Worksheet.GetFirstChild<SheetData>();

                if(sheetData != null)
                {
                    rowsOnSheet = sheetData.Elements<Row>().Count();
                }
                else
                {
                    rowsOnSheet = 0;
                }

                return worksheetPartToAddTo;
            }

            WorksheetPart worksheetPart =
                workbookPart.AddNewPart<WorksheetPart>();

            worksheetPart.Worksheet =
                new Worksheet(new SheetData());

            Sheets sheets = workbookPart.Workbook.GetFirstChild<Sheets>();

            if (sheets == null)
            {
                sheets = workbookPart.Workbook.AppendChild(new Sheets());
            }

            string relationshipId =
                workbookPart.GetIdOfPart(worksheetPart);

            uint sheetId = 1;

            if (sheets.Elements<Sheet>().Count() > 0)
            {
                sheetId =
                    sheets.Elements<Sheet>().Select(s => s.SheetId.Value).Max() + 1;
            }

            Sheet sheet = new Sheet()
            {
                Id = relationshipId,
                SheetId = sheetId,
                Name = sheetName
            };

            sheets.Append(sheet);

            rowsOnSheet = 0;

            return worksheetPart;
        }

        private int GetRowCount<T>(T element, bool includeHeaderRow)
        {
            int count = 1;

            foreach (var item in element.GetType().GetProperties())
            {
                // This method must mirror the rows that AddData writes for the same object. If the
                // layout in AddData changes, these counts have to change with it, or the
                // sheet-limit check will misjudge where to spill.
                if (item.PropertyType.IsGenericType && item.PropertyType.GetInterfaces().Any(i => i.GetGenericTypeDefinition() == typeof(IEnumerable<>)))
                {
                    // Prevent a naive cast where the collection element is a heterogenous collection (i.e. List<object>)
                    if(!typeof(IEnumerable<object>).IsAssignableFrom(item.PropertyType) || typeof(IEnumerable<string>).IsAssignableFrom(item.PropertyType))
                    {
                        var collectionElementValue = AsList(item.GetValue(element));

                        if (collectionElementValue != null && collectionElementValue.Count > 0)
                        {
                            count += (collectionElementValue.Count + (includeHeaderRow ? 1: 0));
                        }
                    }
                    else
                    {
                        var collectionElementValue = (IEnumerable<object>)item.GetValue(element);

                        if (collectionElementValue != null && collectionElementValue.Any())
                        {
                            // The 2 covers the title row written for this collection and the
                            // header row of its items. The spacer row added below is counted only
                            // when the items have children, matching the spacerRow logic in
                            // AddData.
                            count += (includeHeaderRow ? 2: 0); // One for the group & one for the header row of the next group
                            var firstItem = collectionElementValue.First();

                            if(HasChildProperties(firstItem))
                            {
                                count += 1; // We'll be adding a header row to the children, so account for that here as well.
                            }

                            foreach (var childItem in collectionElementValue)
                            {
                                count += this.GetRowCount(childItem, includeHeaderRow);
                            }
                        }
                    }
                }
                else if (item.PropertyType.IsClass && item.PropertyType != typeof(string))
                {
                    var collectionElementValue = item.GetValue(element);

                    if (collectionElementValue != null)
                    {
                        // The 2 covers the group title row and the header row of the nested
                        // object. The recursive count covers the nested object's own rows.
                        count += this.GetRowCount(collectionElementValue, includeHeaderRow) + (includeHeaderRow ? 2: 0); // One for the class, one for the header row of its children
                    }
                }
            }

            // If we're merely returning a single row (ie. we don't have any generics or other
            // complex types), don't add the extra row, but if we have multiple rows calculated
            // we need to add the extra row for this object.
            return (count <= 1 ? count : count + 1);
        }

        private bool HasChildProperties<T>(T element)
        {
            foreach (var item in element.GetType().GetProperties())
            {
                if (item.PropertyType.IsGenericType && item.PropertyType.GetInterfaces().Any(i => i.GetGenericTypeDefinition() == typeof(IEnumerable<>)))
                {
                    return true;
                }
                else if (item.PropertyType.IsClass && item.PropertyType != typeof(string))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds data to the spreedsheet
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dataList"></param>
        /// <param name="includeHeaderRow">Whether or not to include the header row</param>
        /// <param name="skipColumns">Used to indent the data when it is used in groups</param>
        /// <param name="isGroup">Whether or not the data is a group and should be grouped in the spreadsheet</param>
        /// <param name="outlineLevel">For when data is grouped, the level of the group to aid in collapsing of the data.</param>
        private void AddData<T>(WorksheetPart worksheetPart, IEnumerable<T> dataList, bool includeHeaderRow, int skipColumns = 0, bool isGroup = false, ByteValue outlineLevel = null)
        {
            // The list is materialised because it is enumerated several times, and because IndexOf
            // is used for the spill-over split.
            List<T> reorderedList = dataList.ToList();

            Type type = typeof(T);
            if(reorderedList.Any())
            {
                // The runtime type of the first item sets the columns for every row, so derived
                // types in a base-typed list are written using the first item's properties.
                type = reorderedList.First().GetType();
            }
            
            var sheetData = worksheetPart.Worksheet.GetFirstChild<SheetData>();

            // Properties are shown unless they carry a Visible attribute whose Visible is false.
            var properties = type.GetProperties().Where(x => !x.CustomAttributes.Where(a => a.AttributeType == typeof(VisibleAttribute)).Any() || ((VisibleAttribute)x.GetCustomAttribute(typeof(VisibleAttribute))).Visible);

            if (includeHeaderRow)
            {
                Row row = CreateHeaderRow(type, skipColumns);

                if(isGroup)
                {
                    row.OutlineLevel = outlineLevel;
                    row.Hidden = true;
                    row.Collapsed = true;
                }

                sheetData.Append(row);

                rowsOnSheet++;
            }

            int totalRows;
            foreach (var data in reorderedList)
            {
                if(skipColumns == 0)
                {
                    // hasChildProperties is cached once per append from the first top-level item
                    // it sees. Later items in that append reuse that answer.
                    if(!hasChildProperties.HasValue)
                    {
                        hasChildProperties = HasChildProperties(data);
                    }

                    // Only the top-level row predicts how many sheet rows it will take, so the
                    // sheet-limit check below can move a whole object with all its nested groups
                    // to a new sheet instead of splitting it.
                    totalRows = (hasChildProperties.Value) ? GetRowCount(data, includeHeaderRow) : 1;

                    // 1048576 is the row limit of a worksheet. When the object's predicted rows
                    // would pass it, this item and every item after it go to a new sheet, and the
                    // current call returns without writing them here.
                    if (rowsOnSheet + totalRows > 1048576)
                    {
                        // We've exceeded sheet limits within Excel. We need to spill over to another worksheet.

                        int index = reorderedList.IndexOf(data);
                        string workbookName = "Data";

                        // Get the name off the current sheet.

                        var sheets = workingDocument.WorkbookPart.Workbook.GetFirstChild<Sheets>();

                        if (sheets != null && sheets.Any())
                        {
                            var sheet = sheets.FirstOrDefault() as Sheet;
                            if(sheet != null)
                            {
                                workbookName = sheet.Name;
                            }
                        }

                        // The new sheet's name is the first sheet's name plus the current
                        // worksheet part count. With two existing parts and a first sheet named
                        // "Orders", the new sheet is "Orders 2".
                        workbookName += string.Format(" {0}", workingDocument.WorkbookPart.WorksheetParts.Count());

                        WorksheetPart workSheet = AppendSheet(workingDocument.WorkbookPart, workbookName);

                        // Only the items from this index onward are passed on. The recursive call
                        // on the new sheet starts again at skipColumns 0 with no outline level, so
                        // the spilled data is laid out as top-level rows again.
                        AddData(workSheet, reorderedList.Skip(index), includeHeaderRow);
                        return;
                    }
                }

                var groupsToAdd = new Dictionary<string, IEnumerable<object>>();

                // Some collections
                var collectionsToAddAsSheets = new Dictionary<string, IList>();

                var groupedCollectionsToAddAsSheets = new Dictionary<string, IEnumerable<object>>();

                Row dataRow = new Row();

                // Indentation to account for row grouping
                if (isGroup)
                {
                    dataRow.OutlineLevel = outlineLevel;
                    dataRow.Hidden = true;
                }

                for (int i = 0; i < skipColumns; i++)
                {
                    dataRow.Append(new Cell());
                }

                foreach (var propInfo in properties)
                {
                    // When the cached flag is false, class and collection properties are never
                    // split out as groups. They fall through to CreateOrUpdate and are written as
                    // plain cells, using their ToString value.
                    if(!hasChildProperties.HasValue || hasChildProperties.Value)
                    {
                        if (propInfo.PropertyType.IsGenericType && propInfo.PropertyType.GetInterfaces().Any(i => i.GetGenericTypeDefinition() == typeof(IEnumerable<>)))
                        {
                            // Prevent a naive cast where the collection element is a heterogenous collection (i.e. List<object>)
                            if(!typeof(IEnumerable<object>).IsAssignableFrom(propInfo.PropertyType) || typeof(IEnumerable<string>).IsAssignableFrom(propInfo.PropertyType))
                            {
                                var collectionElementValue = AsList(propInfo.GetValue(data));

                                if (collectionElementValue == null || collectionElementValue.Count == 0)
                                {
                                    continue;
                                }

                                collectionsToAddAsSheets.Add(propInfo.Name, collectionElementValue);
                            }
                            else
                            {
                                var collectionElementValue = (IEnumerable<object>)propInfo.GetValue(data);

                                if (collectionElementValue == null || !collectionElementValue.Any())
                                {
                                    continue;
                                }
                                
                                groupedCollectionsToAddAsSheets.Add(propInfo.Name, collectionElementValue);
                            }
                            continue;
                        }
                        else if (propInfo.PropertyType.IsClass && propInfo.PropertyType != typeof(string))
                        {
                            var collectionElementValue = propInfo.GetValue(data);

                            if(collectionElementValue == null)
                            {
                                continue;
                            }

                            List<object> itemsToAdd = new List<object>();
                            itemsToAdd.Add(collectionElementValue);

                            groupsToAdd.Add(propInfo.Name, itemsToAdd);
                            continue;
                        }
                    }

                    Cell cell = CreateOrUpdate(propInfo.PropertyType, propInfo.GetValue(data), null, propInfo);
                    dataRow.Append(cell);
                }

                // Title rows for nested groups sit one outline level below this row (level 1 at
                // the top), so they fold under the parent row in the sheet.
                ByteValue newOutlineLevel = outlineLevel;
                if (newOutlineLevel != null)
                {
                    newOutlineLevel = (byte)(newOutlineLevel.Value + 1);
                }
                else
                {
                    newOutlineLevel = (byte) 1;
                }

                // The child level ends up one above this row's level in every case: it is raised
                // here when there are children and again below. This sets the outline depth for
                // nested data rows and list items.
                ByteValue childOutlineLevel = outlineLevel;

                bool hasChildren = false;

                if (collectionsToAddAsSheets.Any() || groupsToAdd.Any() || groupedCollectionsToAddAsSheets.Any())
                {
                    if (childOutlineLevel != null)
                    {
                        childOutlineLevel = (byte) (childOutlineLevel.Value + 1);
                    }
                    else
                    {
                        childOutlineLevel = (byte) 1;
                    }

                    hasChildren = true;

                    // Indicate that we have child element that should be collapsed/expanded.
                    dataRow.OutlineLevel = outlineLevel;
                    dataRow.Collapsed = true;
                }
              

                sheetData.Append(dataRow);

                rowsOnSheet++;

                if (childOutlineLevel != null)
                {
                    childOutlineLevel = (byte) (childOutlineLevel.Value + 1);
                }
                else
                {
                    childOutlineLevel = (byte) 1;
                }

                foreach (var pair in groupsToAdd)
                {
                    var element = pair.Value.FirstOrDefault();
                    if (element != null)
                    {
                        if(includeHeaderRow)
                        {
                            var headerRow = new Row();

                            for (int i = 0; i < skipColumns + 1; i++)
                            {
                                headerRow.Append(new Cell());
                            }

                            var titleCell = new Cell
                            {
                                CellValue = new CellValue(pair.Key),
                                DataType = CellValues.String,
                                StyleIndex = (UInt32Value)1U

                            };
                            headerRow.OutlineLevel = newOutlineLevel;
                            headerRow.Collapsed = true;
                            headerRow.Hidden = true;
                            headerRow.Append(titleCell);

                            // Add extra cells to our table to group the groups. Count of our current headers should
                            // just return the number of columns spanned in the worksheet
                            var interruptingCells = element.GetType().GetProperties().Where(x => !x.CustomAttributes.Where(a => a.AttributeType == typeof(VisibleAttribute)).Any() || ((VisibleAttribute)x.GetCustomAttribute(typeof(VisibleAttribute))).Visible).Where(x => !x.PropertyType.IsClass || x.PropertyType == typeof(string)).Count();
                            for (int i = 0; i < interruptingCells - 1; i++)
                            {
                                headerRow.Append(new Cell
                                {
                                    StyleIndex = (UInt32Value) 1U
                                });
                            }

                            sheetData.Append(headerRow);

                            // Don't forget to increase our row count when we add this extra row!
                            rowsOnSheet++;
                        }

                        AddData(worksheetPart, pair.Value, includeHeaderRow, skipColumns + 1, true, childOutlineLevel);
                    }
                }

                foreach (var list in collectionsToAddAsSheets)
                {
                    if (list.Value != null && list.Value.Count > 0)
                    {
                        if(includeHeaderRow)
                        {
                            var headerRow = new Row();

                            for (int i = 0; i < skipColumns + 1; i++)
                            {
                                headerRow.Append(new Cell());
                            }

                            var titleCell = new Cell
                            {
                                CellValue = new CellValue(list.Key),
                                DataType = CellValues.String,
                                StyleIndex = (UInt32Value) 1U
                            };
                            headerRow.OutlineLevel = newOutlineLevel;
                            headerRow.Collapsed = true;
                            headerRow.Hidden = true;
                            headerRow.Append(titleCell);

                            sheetData.Append(headerRow);

                            rowsOnSheet++;
                        }

                        // Only the first item of each value list is flagged as collapsed. The rest
                        // are just hidden rows at childOutlineLevel.
                        bool collapseLastRow = true;

                        foreach (var item in list.Value)
                        {
                            var listDataRow = new Row();

                            listDataRow.OutlineLevel = childOutlineLevel;
                            listDataRow.Hidden = true;

                            if (collapseLastRow)
                            {
                                listDataRow.Collapsed = true;
                                collapseLastRow = false;
                            }

                            for (int i = 0; i < skipColumns + 1; i++)
                            {
                                listDataRow.Append(new Cell());
                            }

                            // The list property's PropertyInfo is passed along so that a Format
                            // attribute on the collection property applies to each element's cell.
                            var listCell = CreateOrUpdate(item.GetType(), item, null, properties.FirstOrDefault(p => p.Name == list.Key));
                            listDataRow.Append(listCell);

                            sheetData.Append(listDataRow);

                            rowsOnSheet++;
                        }
                    }
                }

                foreach (var pair in groupedCollectionsToAddAsSheets)
                {
                    Row spacerRow = null;

                    var element = pair.Value.FirstOrDefault();

                    if (element != null)
                    {
                        if (HasChildProperties(element))
                        {
                            spacerRow = new Row();
                            spacerRow.OutlineLevel = childOutlineLevel;
                            spacerRow.Hidden = true;
                        }

                        if(includeHeaderRow)
                        {
                            var headerRow = new Row();

                            for (int i = 0; i < skipColumns + 1; i++)
                            {
                                headerRow.Append(new Cell());
                            }

                            var titleCell = new Cell
                            {
                                CellValue = new CellValue(pair.Key),
                                DataType = CellValues.String,
                                StyleIndex = (UInt32Value) 1U
                            };
                            headerRow.OutlineLevel = newOutlineLevel;
                            headerRow.Collapsed = true;
                            headerRow.Hidden = true;
                            headerRow.Append(titleCell);

                            // Add extra cells to our table to group the groups. Count of our current headers should
                            // just return the number of columns spanned in the worksheet
                            var interruptingCells = element.GetType().GetProperties().Where(x => !x.CustomAttributes.Where(a => a.AttributeType == typeof(VisibleAttribute)).Any() || ((VisibleAttribute)x.GetCustomAttribute(typeof(VisibleAttribute))).Visible).Where(x => !x.PropertyType.IsClass || x.PropertyType == typeof(string)).Count();
                            for (int i = 0; i < interruptingCells - 1; i++)
                            {
                                headerRow.Append(new Cell
                                {
                                    StyleIndex = (UInt32Value) 1U
                                });
                            }

                            sheetData.Append(headerRow);

                            // Don't forget to increase our row count when we add this extra row!
                            rowsOnSheet++;
                        }

                        AddData(worksheetPart, pair.Value, includeHeaderRow, skipColumns + 1, true, childOutlineLevel);

                        if (spacerRow != null)
                        {
                            sheetData.Append(spacerRow);
                            rowsOnSheet++;
                        }
                    }
                }

                if(hasChildren)
                {
                    // Add a blank row as a spacer row after our child data.
                    var row = new Row();
                    row.OutlineLevel = newOutlineLevel;
                    row.Hidden = true;
                    sheetData.Append(row);
                    rowsOnSheet++;
                }
            }
        }

        /// <summary>
        /// Autosizes the columns to account for their maximum width
        /// </summary>
        /// <param name="sheetData"></param>
        /// <returns></returns>
        private Columns AutoSize(SheetData sheetData)
        {
            var maxColWidth = GetMaxCharacterWidth(sheetData);

            //this is the same logic of generating the columns but for a lazy person do find the best fit columns:

            Columns columns = new Columns();

            //this is the maximum width of a the font in pixcels.
            // 7 pixcels = 1 character max

            double maxWidth = 7;
            //iterate over all columns and fing their max width. 
            foreach (var item in maxColWidth)
            {
                // This converts a character count into a column width using 7 pixels per character
                // and 5 pixels of padding, truncated to 1/256 of a character. Ten characters give
                // Truncate((70+5)/7*256)/256 ≈ 10.71.
                double width = Math.Truncate((item.Value * maxWidth + 5) / maxWidth * 256) / 256;

                // Column Min and Max are 1-based, while the dictionary key is the 0-based cell
                // position in the row.
                Column col = new Column { BestFit = true, Min = (UInt32)(item.Key + 1), Max = (UInt32)(item.Key + 1), CustomWidth = true, Width = width };
                columns.Append(col);
            }
            return columns;
        }

        /// <summary>
        /// Set the best width of columns to fit in all items.
        /// </summary>
        /// <param name="sheetData"></param>
        /// <returns>Returns a dictionary that sets the max character count per column
        /// <para><![CDATA[ key = column index
        /// Value = Max character count ]]></para></returns>
        private Dictionary<int, int> GetMaxCharacterWidth(SheetData sheetData)
        {
            //iterage over all cells and finding the max lenght per column
            Dictionary<int, int> maxColWidth = new Dictionary<int, int>();
            var rows = sheetData.Elements<Row>();

            //hack to increase the column width of bold-ed text fields (Autofit ignores style based fonts)
            uint[] stylesToExpand = { };
            // Cells with style index 1 (header and title cells) are made one character wider.
            uint[] stylesForDates = { 1 };

            foreach (var r in rows)
            {
                var cells = r.Elements<Cell>().ToArray();

                //using cell index as my column
                for (int i = 0; i < cells.Length; i++)
                {
                    var cell = cells[i];
                    var cellValue = cell.CellValue == null ? string.Empty : cell.CellValue.InnerText;
                    var cellTextLength = cellValue.Length;

                    // stylesToExpand is empty, so this branch never runs as the code stands.
                    if (cell.StyleIndex != null && stylesToExpand.Contains((uint)cell.StyleIndex))
                    {
                            int add = (int)Math.Truncate((cellTextLength / 4.0));
                        cellTextLength = cellTextLength + 3 + add;
                    }

                    if (cell.StyleIndex != null && stylesForDates.Contains((uint)cell.StyleIndex))
                    {
                        cellTextLength = cellTextLength + 1;
                    }

                    if (maxColWidth.ContainsKey(i))
                    {
                        var current = maxColWidth[i];
                        if (cellTextLength > current)
                        {
                            maxColWidth[i] = cellTextLength;
                        }
                    }
                    else
                    {
                        maxColWidth.Add(i, cellTextLength);
                    }
                }
            }

            return maxColWidth;
        }

        private Row CreateHeaderRow(Type type, int skipColumns = 0)
        {
            var dataRow = new Row();

            for (int i = 0; i < skipColumns; i++)
            {
                dataRow.Append(new Cell());
            }

            var properties = type.GetProperties()
                .Where(x => !x.CustomAttributes.Where(a => a.AttributeType == typeof(VisibleAttribute)).Any() || ((VisibleAttribute)(x.GetCustomAttribute(typeof(VisibleAttribute)))).Visible);

            foreach (PropertyInfo property in properties)
            {
                var propertyType = property.PropertyType;
                if (!propertyType.IsClass || propertyType == typeof(string))
                {
                    string displayName = property.Name;

                    // Get our custom attribute property name to be used as the header name.
                    NameAttribute nameAttribute = (NameAttribute)property.GetCustomAttribute(typeof(NameAttribute));

                    if (nameAttribute != null)
                    {
                        displayName = nameAttribute.DisplayName;
                    }

                    Cell columnName = new Cell()
                    {
                        CellValue = new CellValue(displayName),
                        DataType = CellValues.String,
                        StyleIndex = (UInt32Value)1U
                    };

                    dataRow.Append(columnName);
                }
            }

            return dataRow;
        }

        /// <summary>
        /// Updates a cell based on the given data object type and cell value
        /// </summary>
        /// <param name="valueType"></param>
        /// <param name="cellValue"></param>
        /// <param name="cell"></param>
        /// <returns></returns>
        private Cell CreateOrUpdate(Type valueType, object cellValue, Cell cell = null, PropertyInfo propertyInfo = null)
        {
            if (cell == null)
            {
                cell = new Cell();
            }

            if(cell.CellValue != null)
            {
                cell.CellValue.RemoveAllChildren();
            }

            // The style is reset to 0 every time. Only decimals, doubles and time strings set a
            // number style afterwards, so updating a cell drops any earlier formatting.
            cell.StyleIndex = 0;

            if (cellValue != null)
            {
                string format = null;

                if(propertyInfo != null)
                {
                    format = ((FormatAttribute)propertyInfo.GetCustomAttribute(typeof(FormatAttribute)))?.Format;
                }

                // We're using reference equality as we're comparing two types that are the same variable
                if (valueType == typeof(int) || valueType == typeof(int?))
                {
                    cell.CellValue = new CellValue(cellValue.ToString());
                    cell.DataType = CellValues.Number;
                }
                else if (valueType == typeof(Decimal) || valueType == typeof(Decimal?))
                {
                    // Decimals and doubles are rounded to two places and written in invariant
                    // culture, so the decimal separator is always a dot. Style 2 uses number
                    // format 4.
                    var rounded = Decimal.Round((decimal)cellValue, 2);
                    cell.CellValue = new CellValue(rounded.ToString(CultureInfo.InvariantCulture));
                    cell.DataType = CellValues.Number;
                    cell.StyleIndex = (UInt32Value)2U;
                }
                else if (valueType == typeof(double) || valueType == typeof(double?))
                {
                    var rounded = Math.Round((double)cellValue, 2);
                    cell.CellValue = new CellValue(rounded.ToString(CultureInfo.InvariantCulture));
                    cell.DataType = CellValues.Number;
                    cell.StyleIndex = (UInt32Value)2U;
                }
                else if (valueType == typeof(long) || valueType == typeof(long?))
                {
                    // The cast through long? avoids an unboxing exception, and a value that isn't
                    // a long becomes 0.
                    long longVal = (cellValue as long?) ?? 0;
                    cell.CellValue = new CellValue(longVal.ToString());
                    cell.DataType = CellValues.Number;
                }
                else if (valueType == typeof(bool) || valueType == typeof(bool?))
                {
                    cell.CellValue = new CellValue((bool)cellValue ? "1" : "0");
                    cell.DataType = CellValues.Boolean;
                }
                else if (valueType == typeof(DateTime?) || valueType == typeof(DateTime))
                {
                    if(string.IsNullOrWhiteSpace(format))
                    {
                        format = "yyyy-MM-dd HH:mm:ss";
                    }

                    // Dates are written as text in the given Format, defaulting to "yyyy-MM-dd
                    // HH:mm:ss", not as numeric date serials.
                    cell.CellValue = new CellValue(cellValue != null ? ((DateTime)cellValue).ToString(format) : "");
                    cell.DataType = CellValues.String;
                }
                else if (valueType == typeof(String) && TimeSpan.TryParseExact((cellValue as String).Replace("d", string.Empty).Replace(" ", ":"), dFormats, null, out var result))
                {
                    // The TimeSpan is added to 1900-01-01 and written as an OLE Automation date
                    // with style 3 (number format 21), so the cell holds a day fraction that
                    // displays as a time of day. A parsed "01:30:00" adds 1.5 hours to that base
                    // date.
                    var time = new DateTime(1900, 1, 1).Add(result);

                    cell.CellValue = new CellValue(time.ToOADate().ToString(CultureInfo.InvariantCulture));
                    cell.DataType = CellValues.Number;
                    cell.StyleIndex = (UInt32Value)3U;
                }
                else
                {
                    cell.CellValue = new CellValue(cellValue.ToString());
                    cell.DataType = CellValues.String;
                }
            }

            return cell;
        }

        /// <summary>
        /// Gets a cell from a worksheet and row index based off of its column.
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="columnName"></param>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        public static Cell GetCell(Worksheet worksheet, string columnName, int rowIndex)
        {
            Row row = null;
            uint rowNumber = 0;
            foreach (var r in worksheet.GetFirstChild<SheetData>().Elements<Row>())
            {
                // Rows without an index, as this class writes them, follow the previous row.
                rowNumber = r.RowIndex != null ? r.RowIndex.Value : rowNumber + 1;
                if (rowNumber == rowIndex)
                {
                    row = r;
                    FillMissingReferences(r, rowNumber);
                    break;
                }
            }

            if (row == null)
            {
                //add missing row.
                row = new Row { RowIndex = new UInt32Value(Convert.ToUInt32(rowIndex)) };
                Row refRow = worksheet.GetFirstChild<SheetData>().Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value > rowIndex);
                worksheet.GetFirstChild<SheetData>().InsertBefore(row, refRow);
            }

            // Matching is case-insensitive on the full reference such as "B3".
            Cell cell = row.Elements<Cell>().Where(c => string.Compare(c.CellReference.Value, columnName + rowIndex, true) == 0).FirstOrDefault();

            if (cell == null)
            {
                //add missing cell.
                string cellReference = columnName + rowIndex;
                Cell refCell = null;

                foreach (Cell cells in row.Elements<Cell>())
                {
                    // A new cell is inserted before the first existing cell with a greater
                    // reference of the same length, which keeps "C" after "B". Comparing only
                    // equal-length references avoids ordering "AA1" before "B1" by text. When none
                    // is found, refCell stays null.
                    if ((cells.CellReference.Value.Length == cellReference.Length) && (string.Compare(cells.CellReference.Value, cellReference, true) > 0))
                    {
                        refCell = cells;
                        break;
                    }
                }
                cell = new Cell { CellReference = cellReference };
                row.InsertBefore(cell, refCell);
            }

            return cell;
        }

        /// <summary>
        /// Gives a row that was written without references (as this class writes rows) its index,
        /// and its cells their references, so a cell can be found by reference.
        /// </summary>
        public static void FillMissingReferences(Row row, uint rowNumber)
        {
            row.RowIndex = rowNumber;
            var column = 0;
            foreach (var c in row.Elements<Cell>())
            {
                if (c.CellReference == null)
                {
                    column++;
                    c.CellReference = ColumnName(column) + rowNumber;
                }
                else
                {
                    column = ColumnNumber(c.CellReference.Value);
                }
            }
        }

        /// <summary>
        /// A collection property's value as a list: a collection that doesn't implement IList is
        /// copied into one.
        /// </summary>
        private static IList AsList(object value)
        {
            return value is IEnumerable enumerable ? (enumerable as IList ?? enumerable.Cast<object>().ToList()) : null;
        }

        private static int ColumnNumber(string reference)
        {
            var number = 0;
            foreach (var ch in reference.Where(char.IsLetter))
            {
                number = number * 26 + (char.ToUpperInvariant(ch) - 'A' + 1);
            }
            return number;
        }

        private static string ColumnName(int number)
        {
            var name = string.Empty;
            while (number > 0)
            {
                var rem = (number - 1) % 26;
                name = (char)('A' + rem) + name;
                number = (number - 1) / 26;
            }
            return name;
        }

        /// <summary>
        /// Disposes of the underlying memory stream that may be consuming memory the memory
        /// stream is generally small, but you should figure out a way to release this when
        /// it's no longer being used
        /// </summary>
        public void Dispose()
        {
            // Only the stream is released. A document that GetDocument never consumed is not
            // disposed here.
            workingStream.Dispose();
        }

        /// <summary>
        /// Reads a single cell value from a spreadsheet.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="spreadSheetName"></param>
        /// <param name="rowIndex"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public T ReadCell<T>(string spreadSheetName, int rowIndex, string columnName)
        {
            WorkbookPart workbookPart = this.workingDocument.WorkbookPart;

            Sheet sheet = workbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == spreadSheetName).FirstOrDefault();

            Worksheet workSheet = (workbookPart.GetPartById(sheet.Id) as WorksheetPart).Worksheet;

            var stringTable =
                workingDocument.WorkbookPart.GetPartsOfType<SharedStringTablePart>()
                .FirstOrDefault();

            Cell cell = GetCell(workSheet, columnName, rowIndex);
            string cellValue = GetCellValue(cell, stringTable);

            object returnValue = null;
            // Parsing is handled by TryParseCell from the base class. Text that can't be parsed
            // throws instead of returning a default.
            if (this.TryParseCell(cellValue, typeof(T), out returnValue))
            {
                return (T)returnValue;
            }
            else
            {
                throw new Exception("Could not parse cell");
            }
        }

        // customize the formatting for dates, numbers, and highlight cells
        private static Stylesheet CreateStylesheet()
        {
            Stylesheet ss = new Stylesheet();
            ss.MCAttributes = new MarkupCompatibilityAttributes() { Ignorable = "x14ac" }; // Set compatibility attribute added with Office 2010
            ss.AddNamespaceDeclaration("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            ss.AddNamespaceDeclaration("x14ac", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac");

            Fonts fts = new Fonts();
            Font ft = new Font();
            FontSize sz = new FontSize()
            {
                Val = 11
            };
            Color clr = new Color()
            {
                Theme = (UInt32Value)1U
            };
            FontName nm = new FontName()
            {
                Val = "Calibri"
            };
            FontFamilyNumbering fml = new FontFamilyNumbering()
            {
                Val = 2
            };
            FontScheme fs = new FontScheme()
            {
                Val = FontSchemeValues.Minor
            };

            ft.Append(sz);
            ft.Append(clr);
            ft.Append(nm);
            ft.Append(fml);
            ft.Append(fs);

            // Create header font
            Font header = new Font(new Bold(), new FontSize() { Val = 11 }, new Color() { Rgb = "000000" }, new FontName() { Val = "Calibri" });

            fts.Append(ft);
            fts.Append(header);

            Fills fills = new Fills();
            Fill fill;
            PatternFill patternFill;

            fill = new Fill();
            patternFill = new PatternFill() { PatternType = PatternValues.None };
            fill.Append(patternFill);
            fills.Append(fill);

            fill = new Fill();
            // The Gray125 fill must come second, after the None fill, because spreadsheet readers
            // reserve the first two fills. The blue fill therefore has index 2, the FillId of the
            // header format.
            patternFill = new PatternFill() { PatternType = PatternValues.Gray125 };
            fill.Append(patternFill);

            //Blue
            var newFill = new Fill();
            PatternFill newPatternFill = new PatternFill()
            {
                PatternType = PatternValues.Solid,
                ForegroundColor = new ForegroundColor { Rgb = "D9E7F9" },
                BackgroundColor = new BackgroundColor { Indexed = 64 }
            };
            newFill.Append(newPatternFill);

            fills.Append(fill);
            fills.Append(newFill);

            Borders borders = new Borders()
            {
                Count = (UInt32Value)1U
            };
            Border border = new Border();
            LeftBorder lb = new LeftBorder();
            RightBorder rb = new RightBorder();
            TopBorder tb = new TopBorder();
            BottomBorder bb = new BottomBorder();
            DiagonalBorder db = new DiagonalBorder();

            border.Append(lb);
            border.Append(rb);
            border.Append(tb);
            border.Append(bb);
            border.Append(db);

            borders.Append(border);

            //CellStyleFormats
            CellStyleFormats csfs = new CellStyleFormats() { Count = (UInt32Value)1U };
            CellFormat cf = new CellFormat() { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0, ApplyAlignment = true };
            cf.Alignment = new Alignment() { Horizontal = HorizontalAlignmentValues.Left };
            CellFormat cellformat = cf;

            csfs.Append(cellformat);

            // 0 – Normal Cell
            // 1 – Highlighted Cell

            CellFormats cfs = new CellFormats();
            cellformat = new CellFormat() { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0, FormatId = 0 };
            cf = new CellFormat() { NumberFormatId = 0, FontId = 1, FillId = 2, BorderId = 0, FormatId = 0, ApplyFill = true, ApplyAlignment = true };
            cf.Alignment = new Alignment() { Vertical = VerticalAlignmentValues.Center, Horizontal = HorizontalAlignmentValues.Center };
            CellFormat cellformat2 = cf;
            CellFormat cellformat3 = new CellFormat() { BorderId = 0, FillId = 0, FontId = 0, NumberFormatId = 4, FormatId = 0, ApplyNumberFormat = true };
            CellFormat cellformat4 = new CellFormat() { BorderId = 0, FillId = 0, FontId = 0, NumberFormatId = 21, FormatId = 0, ApplyNumberFormat = true };

            cfs.Append(cellformat);
            cfs.Append(cellformat2);
            cfs.Append(cellformat3);
            cfs.Append(cellformat4);

            ss.Append(fts);
            ss.Append(fills);
            ss.Append(borders);
            ss.Append(csfs);
            ss.Append(cfs);

            return ss;
        }
    }
}
