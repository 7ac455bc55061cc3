/*
 * Builds delimited text (semicolon by default) from header lines, objects of T and footer lines,
 * and parses such text back into objects. Headers, footers and body objects are queued as they are
 * added. GetDocument turns each queued object into a row only when it is called, and writes
 * headers, rows and footers in that order. The queues are enumerated, not drained, so GetDocument
 * can run repeatedly and will include rows added since the last call. ReadDocument works only on
 * the bytes passed to a byte[] constructor.
 */
using OpenExcel.Contracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TextFieldParserStandard;

namespace OpenExcel.Implementations
{
    public class BasicCSVDocument<T> : DataDocument, ICSVDocument<T>, IDisposable
    {
        private Queue<string> headers;
        private Queue<T> body;
        private Queue<string> footers;
        private byte[] documentData;
        /// <summary>
        /// Column order for written rows: every public property of T, in the order reflection
        /// reports them, without regard to CellOrderAttribute.
        /// </summary>
        private List<PropertyInfo> propertyOrder;

        /// <summary>
        /// Delimiter for both writing and reading; only the constructor that takes a separator
        /// changes it.
        /// </summary>
        private readonly string seperator = ";";


        public BasicCSVDocument()
        {
            headers = new Queue<string>();
            body = new Queue<T>();
            footers = new Queue<string>();
            propertyOrder = typeof(T).GetProperties().ToList();
        }

        public BasicCSVDocument(byte[] fileData):this()
        {
            documentData = fileData;
        }

        public BasicCSVDocument(byte[] fileData, string seperator):this(fileData)
        {
            this.seperator = seperator;
        }

        public ICSVDocument<T> AddFooter(params string[] footer)
        {
            // Parts are joined as given, without the quoting that body values get from QuoteField.
            footers.Enqueue(string.Join(seperator, footer));
            return this;
        }

        public ICSVDocument<T> AddHeader(params string[] header)
        {
            headers.Enqueue(string.Join(seperator, header));
            return this;
        }

        public ICSVDocument<T> AddHeader()
        {
            List<string> headerData = new List<string>();
            //Find ALL properties. Prepare them as a header
            PropertyInfo[] infoHeaders = typeof(T).GetProperties();

            // Same property list and order as propertyOrder, so each header name sits above its
            // body column; a NameAttribute replaces the property name.
            foreach (PropertyInfo header in infoHeaders)
            {
                string name = header.Name;
                //Check if there is a display name
                NameAttribute displayname = (NameAttribute)header.GetCustomAttribute(typeof(NameAttribute));
                if (displayname != null)
                {
                    //overwrite
                    name = displayname.DisplayName;
                }

                headerData.Add(name);
            }

            //Make header
            return AddHeader(headerData.ToArray());
        }

        public ICSVDocument<T> AddData(IEnumerable<T> data)
        {
            foreach (var d in data)
            {
                this.AddData(d);
            }
            return this;
        }

        public ICSVDocument<T> AddData(T data)
        {
            body.Enqueue(data);
            return this;
        }


        private string GetValue(T data, System.Reflection.PropertyInfo info)
        {

            // A null row gives an empty string for every column, e.g. three properties yield the
            // line ";;".
            if (data == null)
            {
                return string.Empty;
            }

            //Acquire the value
            var value = info.GetValue(data);

            return value == null ? string.Empty : value.ToString();


        }

        public void Dispose()
        {
            //Nothing to dispose of. 
        }

        public byte[] GetDocument(Encoding encoding = null)
        {
            encoding = encoding ?? Encoding.UTF8;

            using (MemoryStream stream = new MemoryStream())
            using (StreamWriter writer = new StreamWriter(stream, encoding))
            {
                this.WriteSections(writer, this.headers, this.GenerateCSVBody(), this.footers);

                // StreamWriter buffers its text; without this flush, ToArray would miss the tail
                // of the output. With the default UTF8 encoding, the bytes begin with a byte order
                // mark.
                writer.Flush();

                //Return it as a bytearray now.
                return stream.ToArray();
            }
        }

        private string QuoteField(string value)
        {
            // The empty-separator check matters because Contains with an empty string is always
            // true. A field holding the separator, a quote or a line break is wrapped in quotes
            // with inner quotes doubled, e.g. a;"b" becomes "a;""b""".
            if ((!string.IsNullOrEmpty(seperator) && value.Contains(seperator)) || value.Contains("\"") || value.Contains("\r") || value.Contains("\n"))
            {
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            }
            return value;
        }

        private Queue<string> GenerateCSVBody()
        {
            Queue<string> rows = new Queue<string>();
            foreach (var row in this.body)
            {
                var data = this.propertyOrder.Select(x => this.QuoteField(this.GetValue(row, x)));
                rows.Enqueue(string.Join(seperator, data));
            }
            return rows;
        }

        private void WriteSections(StreamWriter writer, params Queue<string>[] sections)
        {
            //Start from header to footer
            foreach (var section in sections)
            {
                foreach (var subData in section)
                {
                    writer.WriteLine(subData);
                }
            }

        }

        public void SaveDocument(string path, Encoding encoding = null)
        {
            encoding = encoding ?? Encoding.UTF8;
            // WriteAllBytes replaces any existing file at path.
            File.WriteAllBytes(path, GetDocument(encoding));
        }

        public IEnumerable<T> ReadDocument(bool hasHeader, bool hasFooter, Func<string[], T> parseStrategy = null, Encoding encoding = null, bool hasFieldsEnclosedInQuotes = true)
        {
            encoding = encoding ?? Encoding.UTF8;


            // documentData comes only from the byte[] constructors; after the parameterless one it
            // is null and MemoryStream throws.
            using (MemoryStream stream = new MemoryStream(documentData))
            using (TextFieldParser parser = new TextFieldParser(stream, encoding))
            {
                parser.Delimiters = new string[] { seperator };
                parser.HasFieldsEnclosedInQuotes = hasFieldsEnclosedInQuotes;

                //Skip the header line
                if (hasHeader)
                {
                    parser.ReadLine();
                }

                bool encounteredFooter = false;

                List<T> data = new List<T>();
                List<Exception> possibleFooters = new List<Exception>();


                // Keys are CellOrderAttribute.Order values, matched against 1-based field
                // positions; two properties with the same Order make ToDictionary throw
                // ArgumentException. Unmarked properties are never filled.
                Dictionary<int, PropertyInfo> cellOrder = typeof(T).GetProperties()
                    .Where(x => x.CustomAttributes.Where(a => a.AttributeType == typeof(CellOrderAttribute)).Any())
                    .ToDictionary(x => x.GetCustomAttribute<CellOrderAttribute>().Order, y => y);




                while (!parser.EndOfData)
                {
                    try
                    {
                        T row;
                        if (parseStrategy != null)
                        {
                            // A custom strategy receives the raw fields and bypasses cellOrder
                            // entirely.
                            row = parseStrategy(parser.ReadFields());
                        }
                        else
                        {
                            // Fields beyond the highest mapped position are ignored; missing
                            // trailing fields leave properties at their defaults.
                            row = CreateDataObject<T>(cellOrder, parser.ReadFields());
                        }

                        // A row parsed after a failed one means the failure was not trailing
                        // footer data, e.g. ok, bad, ok throws, while ok, ok, bad, bad returns two
                        // rows.
                        if (encounteredFooter)
                        {
                            throw new AggregateException("Read invalid data and assumed that it was footer data. Valid data was found later on. Please ensure the document is valid.", possibleFooters);
                        }

                        data.Add(row);
                    }
                    catch (AggregateException)
                    {
                        //Rethrow the exception, so it isn't taken for footer data.
                        throw;
                    }
                    catch (Exception ex)
                    {

                        // Any other failure, such as a FormatException from TryParseCell, is kept
                        // as a possible footer line when hasFooter is set; otherwise it ends the
                        // read.
                        if (hasFooter)
                        {
                            //If it has footer - note it down and set the marker for the next loop.
                            //If the next loop yields data AFTER this exception. (Notifiying the caller that footer data is not the last part of the file.)
                            encounteredFooter = true;
                            possibleFooters.Add(ex);
                            continue;
                        }
                        else
                        {
                            throw;
                        }
                    }


                }

                // Rows are collected eagerly into a list, so the parser and stream are closed
                // before the caller enumerates them.
                return data;

            }
        }


    }
}
