// Stand-in for TextFieldParserStandard.TextFieldParser (NuGet package TextFieldParserStandard,
// not served here). Only the members OpenExcel calls; the parsing is done by the framework's own
// Microsoft.VisualBasic.FileIO.TextFieldParser.
using System;
using System.IO;
using System.Text;

namespace TextFieldParserStandard
{
    public class TextFieldParser : IDisposable
    {
        private readonly Microsoft.VisualBasic.FileIO.TextFieldParser parser;

        public TextFieldParser(Stream stream, Encoding defaultEncoding)
        {
            parser = new Microsoft.VisualBasic.FileIO.TextFieldParser(stream, defaultEncoding);
        }

        public string[] Delimiters
        {
            get { return parser.Delimiters; }
            set { parser.Delimiters = value; }
        }

        public bool HasFieldsEnclosedInQuotes
        {
            get { return parser.HasFieldsEnclosedInQuotes; }
            set { parser.HasFieldsEnclosedInQuotes = value; }
        }

        public bool EndOfData
        {
            get { return parser.EndOfData; }
        }

        public string ReadLine()
        {
            return parser.ReadLine();
        }

        public string[] ReadFields()
        {
            return parser.ReadFields();
        }

        public void Dispose()
        {
            parser.Dispose();
        }
    }
}
