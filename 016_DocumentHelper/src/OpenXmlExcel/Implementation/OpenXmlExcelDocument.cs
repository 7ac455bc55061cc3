/*
 * Holds an xlsx workbook in memory as a SpreadsheetDocument over a MemoryStream, fills it from
 * typed sequences, edits or reads single cells, maps rows back to typed objects, and exports the
 * bytes. To write, AppendSpreedSheet finds or creates a sheet through AppendSheet, then AddData
 * writes an optional header row and one row per item, with CreateOrUpdate choosing each cell's
 * type from the property type. To read, ReadSpreadsheet resolves cell text through GetCellValue
 * and builds objects from properties marked with CellOrderAttribute. All methods share
 * workingDocument, and GetDocument disposes and clears it, so the other methods then fail.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using OpenExcel;
using OpenExcel.Contracts;
using OpenExcel.Implementations;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace DocumentHelper.OpenXmlExcel.Implementation
{
	public class OpenXMLExcelDocument : DataDocument, IExcelDocument, IDisposable
	{
		private MemoryStream workingStream;
		private SpreadsheetDocument workingDocument;
		/// <summary>
		/// Formats tried on non-typed values after every "d" is removed and spaces become colons,
		/// e.g. "1d 02:03:04" becomes "1:02:03:04" and is stored as 93784 seconds.
		/// </summary>
		private readonly string[] dFormats = { @"d\:hh\:mm\:ss", @"hh\:mm\:ss" };

		public OpenXMLExcelDocument(byte[] openDocument)
		{
			// A MemoryStream built over a byte array cannot grow, so the bytes are copied into an
			// expandable stream before the package is opened for editing.
			var newStream = new MemoryStream(openDocument);
			workingStream = new MemoryStream();
			newStream.CopyTo(workingStream);
			newStream.Dispose();

			try
			{
				workingDocument = SpreadsheetDocument.Open(workingStream, true);
			}
			catch
			{
				// Every open failure is replaced by this message, and the original exception is
				// not kept.
				throw new Exception("Could not open the given file. Please make sure that it is a xlsx file or that the given file exists.");
			}
		}

		public OpenXMLExcelDocument()
		{
			workingStream = new MemoryStream();
			workingDocument = SpreadsheetDocument.Create(workingStream, SpreadsheetDocumentType.Workbook);

			WorkbookPart workbookPart = workingDocument.AddWorkbookPart();
			// The workbook starts with no Sheets element; AppendSheet adds one on first use.
			workbookPart.Workbook = new Workbook();			
		}
		public IExcelDocument AppendSpreedSheet<T>(IEnumerable<T> data, bool includeHeader = true)
		{
			// The sheet takes the element type's name, so two calls with the same type write into
			// the same sheet.
			return AppendSpreedSheet(data, typeof(T).Name, includeHeader);
		}
		public IExcelDocument AppendSpreedSheet<T>(IEnumerable<T> data, string spreedSheetName, bool includeHeader = true)
		{
			// An empty sequence creates no sheet, and data is enumerated once here and again in
			// AddData.
			if (data.Count() > 0)
			{
				var worksheetPart = AppendSheet(workingDocument.WorkbookPart, spreedSheetName);
				AddData(worksheetPart, data, includeHeader);

				worksheetPart.Worksheet.Save();
				workingDocument.WorkbookPart.Workbook.Save();
			}

			return this;
		}

		public byte[] GetDocument()
		{
			if (workingDocument == null)
			{
				var errorMsg = "Document has already been consumed! If you wish to create copies of this document, use GetDocument() to retrive the bytes from this document, and use the IExcelDocumentFactory to create a document from these bytes";
				throw new InvalidOperationException(errorMsg);
			}

			// Disposing the package writes its parts into workingStream, which must happen before
			// ToArray; a second call then hits the null check above.
			workingDocument.Dispose();
			workingDocument = null;
			return workingStream.ToArray();
		}

		public void SaveDocument(string path)
		{
			// Like GetDocument, this consumes the document.
			File.WriteAllBytes(path, GetDocument());
		}

		public IExcelDocument UpdateCell<T>(string spreedSheetName, int rowIndex, string columnName, T newValue)
		{
			var wbPart = workingDocument.WorkbookPart;

			var sheet = wbPart.Workbook.Descendants<Sheet>().Where(s => s.Name == spreedSheetName).FirstOrDefault();
			// An unknown sheet name leaves sheet null, and the Id access throws.
			var wsPart = (WorksheetPart)(wbPart.GetPartById(sheet.Id));
			var worksheet = wsPart.Worksheet;

			var cell = OpenExcel.Implementations.OpenXMLExcelDocument.GetCell(worksheet, columnName, rowIndex);

			// The cell is changed in place and nothing is saved here; the change reaches the bytes
			// when GetDocument disposes the package.
			cell = CreateOrUpdate(typeof(T), newValue, cell);

			return this;
		}

		/// <summary>
		/// Uses the first sheet in workbook order.
		/// </summary>
		public IEnumerable<T> ReadSpreadsheet<T>(bool? hasHeader, bool skipInvalidFooterLines) => ReadSpreadsheet<T>(SpreadsheetNames().First(), hasHeader, skipInvalidFooterLines);

		public IEnumerable<T> ReadSpreadsheet<T>(string spreadSheetName, bool? hasHeader, bool skipInvalidFooterLines)
		{
			var worksheetPart = GetWorksheetFromSheetName(workingDocument.WorkbookPart, spreadSheetName);
			if (worksheetPart == null)
			{
				throw new Exception("Could not find worksheet called " + spreadSheetName);
			}

			var stringTable = workingDocument.WorkbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();

			var sheetData = worksheetPart.Worksheet.Elements<SheetData>().First();
			var dataProperties = typeof(T).GetProperties().Where(x => x.CustomAttributes.Where(a => a.AttributeType == typeof(CellOrderAttribute)).Any());
			// Two properties with the same Order make ToDictionary throw.
			var orderedProperties = dataProperties.ToDictionary(x => x.GetCustomAttribute<CellOrderAttribute>().Order, y => y);
			if (!orderedProperties.Any())
			{
				throw new Exception("There must be at least one property in type " + typeof(T).Name + " marked with the CellOrder attribute");
			}
			if (orderedProperties.Any(x => x.Key == 0))
			{
				throw new Exception("CellOrder indexing starts at one.");
			}

			var results = new List<T>();
			var inInvalidFooterMode = false;
			var shouldTest = true;
			var footerException = new List<Exception>();
			// Only hasHeader true skips the first row; null and false read every row and let the
			// catch below drop an unparseable first row.
			foreach (var dataRow in sheetData.Elements<Row>().Skip(hasHeader == true ? 1 : 0))
			{
				try
				{
					// Lazy query: it is evaluated again in CreateDataObject, and values follow
					// cell element order without looking at cell references.
					var rowValues = dataRow.Elements<Cell>().Select(c => GetCellValue(c, stringTable));
					if (inInvalidFooterMode && rowValues.All(x => string.IsNullOrWhiteSpace(x)))
					{
						continue;
					}

					// Example with hasHeader null and skipInvalidFooterLines true over rows
					// "Name", 1, 2, "Total": the first row fails and is dropped, two objects are
					// added, "Total" enters footer mode, and two results are returned.
					var valueObject = CreateDataObject<T>(orderedProperties, rowValues);
					if (inInvalidFooterMode)
					{
						var message = "Read invalid data and assumed that it was footer data. Valid data was found later on. Please ensure the document is valid.";
						// A row that parses after footer mode began means the earlier failures
						// were not footer lines, so they are reported together.
						throw new AggregateException(message, footerException);
					}

					results.Add(valueObject);
				}
				catch (AggregateException)
				{
					// Without this clause the general catch below would take the
					// AggregateException and treat it as another failed row.
					throw;
				}
				catch (Exception e)
				{
					if (shouldTest && hasHeader != true)
					{
						//we should only one time attempt to test the rest of the data for validity
						//if the headers were informative but no data could be found to confirm
						//this data, then it is possible that the first row that was evaluated
						//is in fact bad data, so we should test this a single time on this
						//special case.
						shouldTest = false;
					}
					else if (skipInvalidFooterLines)
					{
						// Later rows that also fail land here again and add their exceptions to
						// the same list.
						inInvalidFooterMode = true;
						footerException.Add(e);
					}
					else
					{
						throw;
					}
				}
			}
			return results;
		}

		public IEnumerable<string> SpreadsheetNames()
		{
			return workingDocument.WorkbookPart.Workbook.Descendants<Sheet>().Select(x => x.Name.InnerText);
		}

		#region Helper Methods

		private WorksheetPart GetWorksheetFromSheetName(WorkbookPart workbookPart, string sheetName)
		{
			var sheet = workbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == sheetName).FirstOrDefault();
			if (sheet == null)
			{
				return null;
			}
			return (WorksheetPart)(workbookPart.GetPartById((string)sheet.Id));
		}

		protected string GetCellValue(Cell cell, SharedStringTablePart stringTable)
		{
			// A shared-string cell's text is an index into the table, e.g. "3" selects the fourth
			// item; other cells return their raw text, such as "1" or "0" for booleans.
			return (cell.DataType != null && cell.DataType.Value == CellValues.SharedString) ?
				stringTable.SharedStringTable.ElementAt(int.Parse(cell.InnerText)).InnerText :
				cell.InnerText;
		}

		private WorksheetPart AppendSheet(WorkbookPart workbookPart, string sheetName)
		{
			// An existing sheet is reused, so appending under a taken name adds rows below its
			// current data.
			var worksheetPart = GetWorksheetFromSheetName(workbookPart, sheetName);
			if (worksheetPart != null)
			{
				return worksheetPart;
			}

			worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
			worksheetPart.Worksheet = new Worksheet(new SheetData());

			var sheets = workbookPart.Workbook.GetFirstChild<Sheets>();
			if (sheets == null)
			{
				sheets = workbookPart.Workbook.AppendChild<Sheets>(new Sheets());
			}
			string relationshipId = workbookPart.GetIdOfPart(worksheetPart);
			uint sheetId = 1;
			if (sheets.Elements<Sheet>().Count() > 0)
			{
				// New ids continue above the highest one, e.g. sheets with ids 1 and 3 give 4.
				sheetId = sheets.Elements<Sheet>().Max(s => s.SheetId.Value) + 1;
			}

			Sheet sheet = new Sheet()
			{
				Id = relationshipId,
				SheetId = sheetId,
				Name = sheetName
			};

			sheets.Append(sheet);

			return worksheetPart;
		}

		private void AddData<T>(WorksheetPart worksheetPart, IEnumerable<T> data, bool includeHeaderRow)
		{
			var worksheet = worksheetPart.Worksheet;
			var sheetData = worksheet.GetFirstChild<SheetData>();
			// Every public property becomes a column; CreateHeaderRow reads the same property list
			// of the same type.
			var dataProperties = typeof(T).GetProperties();

			// headers
			if (includeHeaderRow)
			{
				sheetData.Append(CreateHeaderRow(typeof(T)));
			}

			foreach (var d in data)
			{
				var dataRow = new Row();
				foreach (var p in dataProperties)
				{
					var newCell = CreateOrUpdate(p.PropertyType, p.GetValue(d));
					// Cells and rows get no CellReference or RowIndex, so position comes only from
					// append order.
					dataRow.Append(newCell);
				}

				sheetData.Append(dataRow);
			}
		}

		private Row CreateHeaderRow(Type type)
		{
			var row = new Row();
			var headers = type.GetProperties();

			foreach (var property in headers)
			{
				var newHeaderCell = new Cell
				{
					CellValue = new CellValue(property.Name),
					DataType = CellValues.String
				};
				row.Append(newHeaderCell);
			}

			return row;
		}

		/// <summary>
		/// The branch is chosen by the declared type, so a boxed int behind an object property goes
		/// to the string and time fallback.
		/// </summary>
		private Cell CreateOrUpdate(Type valueType, object cellValue, Cell cell = null)
		{
			if (cell == null)
			{
				cell = new Cell();
			}

			if (cell.CellValue != null)
			{
				// Old content is cleared first, so a null value leaves an empty cell while its
				// previous DataType stays.
				cell.CellValue.RemoveAllChildren();
			}

			if (cellValue != null)
			{
				if (valueType == typeof(int) || valueType == typeof(int?))
				{
					cell.CellValue = new CellValue(cellValue.ToString());
					cell.DataType = CellValues.Number;
				}
				else if (valueType == typeof(decimal) || valueType == typeof(decimal?))
				{
					// Decimals keep two places with Math.Round's default to-even rule, e.g. 2.345
					// becomes 2.34, written with invariant culture so the separator is a dot.
					var value = Math.Round((decimal)cellValue, 2);
					cell.CellValue = new CellValue(value.ToString(CultureInfo.InvariantCulture));
					cell.DataType = CellValues.Number;
				}
				else if (valueType == typeof(double) || valueType == typeof(double?))
				{
					var value = Math.Round((double)cellValue, 2);
					cell.CellValue = new CellValue(value.ToString(CultureInfo.InvariantCulture));
					cell.DataType = CellValues.Number;
				}
				else if (valueType == typeof(bool) || valueType == typeof(bool?))
				{
					cell.CellValue = new CellValue((bool)cellValue ? "1" : "0");
					cell.DataType = CellValues.Boolean;
				}
				else if (valueType == typeof(DateTime) || valueType == typeof(DateTime?))
				{
					// Dates are written as text, not as spreadsheet serial numbers.
					cell.CellValue = new CellValue(cellValue == null ? "" : ((DateTime)cellValue).ToString("yyyy-MM-dd HH:mm:ss"));
					cell.DataType = CellValues.String;
				}
				else
				{
					// Values that fit neither time format, e.g. "abc", are stored as plain
					// strings.
					if (TimeSpan.TryParseExact(cellValue.ToString().Replace("d", string.Empty).Replace(" ", ":"), dFormats, null, out TimeSpan result))
					{
						cell.CellValue = new CellValue(result.TotalSeconds.ToString());
						cell.DataType = CellValues.Number;
					}
					else
					{
						cell.CellValue = new CellValue(cellValue.ToString());
						cell.DataType = CellValues.String;
					}
				}
			}
			return cell;
		}

		public void Dispose()
		{
			// Only the stream is released; workingDocument is not disposed here.
			workingStream.Dispose();
		}

		public T ReadCell<T>(string spreadSheetName, int rowIndex, string columnName)
		{
			var wbPart = workingDocument.WorkbookPart;

			var sheet = wbPart.Workbook.Descendants<Sheet>().Where(s => s.Name == spreadSheetName).FirstOrDefault();
			var wsPart = (WorksheetPart)(wbPart.GetPartById(sheet.Id));
			var worksheet = wsPart.Worksheet;
			var stringTable = workingDocument.WorkbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
			var cell = OpenExcel.Implementations.OpenXMLExcelDocument.GetCell(worksheet, columnName, rowIndex);

			var cellValue = GetCellValue(cell, stringTable);

			// Parsing into T is done by TryParseCell, and a failure throws instead of returning a
			// default.
			if (TryParseCell(cellValue, typeof(T), out var result))
			{
				return (T)result;
			}

			throw new Exception("Could not parse cell");
		}
		#endregion
	}
}
