/*
 * Fills the bookmarks in the main body, headers and footers of an Open XML Word document with
 * values from a Document, and expands bookmark table rows. For each part,
 * CreateBookmarkDictionaries first indexes all BookmarkStart and BookmarkEnd elements under a key
 * made of bookmark id and paragraph id, so lookups by name need no repeated tree search.
 * ReplaceBookmark finds the starts for a name and either inserts a run right after the start or
 * walks the siblings up to the matching end, writing the value into the first run and emptying
 * later ones. Table template rows are cloned once per data row, indexed again and filled the same
 * way.
 */
using DocumentFormat.OpenXml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using System.Web;

namespace DocumentHelper.OpenXMLDocx
{
    /// <summary>
    /// Ersetzt alle Bookmarks im Dokument bzw. Abschnitt mit den Werten von <see cref="DocData"/>.
    /// Das durchlaufen der Bookmarks ist hier optimiert worden, da der der Inner XML aufruf extrem langsam ist.
    /// </summary>
    class DocxBookmarkProcessor
    {
        /// <summary>
        /// Ersetzt alle Bookmarks im Dokument bzw. in den eigenen Abschnittendes Dokuemnts.
        /// </summary>
        /// <param name="wordDoc">Das Word-Druckdokument.</param>
        public void ReplaceAllBookmarks(DocumentFormat.OpenXml.Packaging.WordprocessingDocument wordDoc, Document doc)
        {
            //Auschließliche Arbeit innerhalb den Dictionaries
            var mainDict = this.CreateBookmarkDictionaries(wordDoc.MainDocumentPart.RootElement);
            // The main dictionary is built before any replacement and reused for the tables below;
            // replacing only inserts or changes runs and leaves the starts in place, so its
            // entries still point into the tree.
            this.ReplaceBookmarks(doc.Bookmarks, mainDict, wordDoc.MainDocumentPart.RootElement);

            // Each header and footer part has its own element tree, so each gets its own
            // dictionary.
            foreach (var part in wordDoc.MainDocumentPart.HeaderParts)
            {
                var headerDict = this.CreateBookmarkDictionaries(part.Header);
                this.ReplaceBookmarks(doc.Bookmarks, headerDict, part.Header);
            }
            foreach (var part in wordDoc.MainDocumentPart.FooterParts)
            {
                var footerDict = this.CreateBookmarkDictionaries(part.Footer);
                this.ReplaceBookmarks(doc.Bookmarks, footerDict, part.Footer);
            }

            //nur innerhalb des MainParts
            foreach (var table in doc.BookmarkTables)
            {
                // Only the main body is searched for tables, since only mainDict is passed.
                this.ReplaceTable(table, mainDict);
            }
        }
        /// <summary>
        /// Index of one element tree: BookmarkNames maps the lowercased name, cut at its first
        /// underscore, to the keys of all starts with that name; BookmarkStarts and BookmarkEnds
        /// map a key "id-paragraphId" to the element.
        /// </summary>
        private class DictionarySet
        {
          
            public Dictionary<string, List<string>> BookmarkNames { get; set; }
            public Dictionary<string, BookmarkStart> BookmarkStarts { get; set; }
            public Dictionary<string, BookmarkEnd> BookmarkEnds { get; set; }

            public DictionarySet()
            {
                BookmarkNames = new Dictionary<string, List<string>>();
                BookmarkStarts = new Dictionary<string, BookmarkStart>();
                BookmarkEnds = new Dictionary<string, BookmarkEnd>();
            }
        }
        /// <summary>
        /// Flags carried through the sibling walk: ElementFound once the bookmark's end was
        /// reached, ValueSet once the value was written into a run.
        /// </summary>
        internal enum ReplaceState
        {
            None = 0x0,
            ElementFound = 1 << 0,
            ValueSet = 1 << 1,
        }

        /// <summary>
        /// Uses the first bookmark of the first BookmarkRow to locate the template row, then
        /// replaces that row by one filled clone per BookmarkRow.
        /// </summary>
        private void ReplaceTable(BookmarkTable table, DictionarySet set)
        {
            var bookmarkRow = table.BookmarkRows.FirstOrDefault();

            if (bookmarkRow != null)
            {
                var bookmark = bookmarkRow.Bookmarks.FirstOrDefault();

                //Wird ersetzt die tatsächliche Tabellenzeile mit Bookmarks.
                if (bookmark != null)
                {
                    var name = bookmark.Name.ToLower();
                    List<string> keys = null;
                    if (set.BookmarkNames.TryGetValue(name, out keys))
                    {
                        foreach (var key in keys)
                        {
                            var bookmarkStart = set.BookmarkStarts[key];
                            var parentTableRow = (OpenXmlElement)bookmarkStart;

                            // Walks up from the start to the enclosing TableRow, or to null if
                            // there is none.
                            while (!(parentTableRow == null || parentTableRow.GetType() == typeof(TableRow)))
                            {
                                parentTableRow = parentTableRow.Parent;
                            }

                            // When a second key lies in a row already removed, the walk finds that
                            // row without a parent and skips it, so each template row is expanded
                            // only once.
                            if (parentTableRow == null || parentTableRow.Parent == null) continue;

                            var tableVariable = parentTableRow.Parent;

                            while (tableVariable.GetType() != typeof(Table))
                            {
                                tableVariable = tableVariable.Parent;
                            }

                            // The template is removed and the clones are appended at the end of
                            // the table, so generated rows follow any rows that came after the
                            // template.
                            tableVariable.RemoveChild<OpenXmlElement>(parentTableRow);

                            foreach (var row in table.BookmarkRows)
                            {
                                // Every clone is taken from the unchanged template; ReplaceRow
                                // edits only the copy it receives.
                                tableVariable.AppendChild<TableRow>(this.ReplaceRow((TableRow)parentTableRow.Clone(), row));
                            }
                        }
                    }
                }
            }
        }

        private TableRow ReplaceRow(TableRow tableRow, BookmarkRow bookmarkRow)
        {
            // The clone's BookmarkStart objects are new, so the row is indexed again instead of
            // using the main dictionary.
            var dictionarySet = this.CreateBookmarkDictionaries(tableRow);

            foreach (var bookmark in bookmarkRow.Bookmarks)
            {
                this.ReplaceBookmark(bookmark, dictionarySet, tableRow);
            }

            return tableRow;
        }

        private void ReplaceBookmarks(IEnumerable<Bookmark> bookmarks, DictionarySet set, OpenXmlCompositeElement element)
        {
            foreach (var bookmark in bookmarks)
            {
                this.ReplaceBookmark(bookmark, set, element);
            }
        }

        private void ReplaceBookmark(Bookmark bookmark, DictionarySet set, OpenXmlCompositeElement element)
        {
            string bookmarkName = bookmark.Name;
            // For example "<%Name%>" has length 8, and Substring(2, 4) gives "Name".
            if (bookmarkName.StartsWith("<%") && bookmarkName.EndsWith("%>")) bookmarkName = bookmarkName.Substring(2, bookmarkName.Length - 4);
            List<string> keys = null;
            if (set.BookmarkNames.TryGetValue(bookmarkName.ToLower(), out keys))
            {
                foreach (var key in keys)
                {
                    var bookmarkStart = set.BookmarkStarts[key];
                    var itemToReplace = (OpenXmlElement)bookmarkStart;
                    var nextSibling = itemToReplace.NextSibling();

                    // A start directly followed by its end is an empty bookmark: the value is
                    // inserted as one plain Text run, without the XML or line-break handling of
                    // ReplaceText.
                    if (set.BookmarkEnds.ContainsKey(key) && nextSibling == set.BookmarkEnds[key])
                    {
                        bookmarkStart.Parent.InsertAfter(new Run(new Text(bookmark.Value)), bookmarkStart);
                        continue;
                    }
                    else
                    {
                        var replaceState = ReplaceState.None;
                        // Visits every sibling after the start, carrying the state so only the
                        // first run gets the value; if no end shares the key, for example because
                        // it sits in another paragraph, nothing changes.
                        while (nextSibling != null)
                        {
                            if (set.BookmarkEnds.ContainsKey(key))
                            {
                                replaceState |= ReplaceBookmark(nextSibling, set.BookmarkEnds[key], bookmark.Value, replaceState);
                            }
                            nextSibling = nextSibling.NextSibling();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first: children are searched for the end before a run itself is filled, and the
        /// search returns once ElementFound is set, so after the end was seen later siblings stop
        /// at their first child.
        /// </summary>
        private static ReplaceState ReplaceBookmark(OpenXmlElement element, BookmarkEnd end, string bookmarkValue, ReplaceState state)
        {
            if (element == end) return ReplaceState.ElementFound | state;

            foreach (var childElement in element.ChildElements)
            {
                state |= ReplaceBookmark(childElement, end, bookmarkValue, state);
                if ((state & ReplaceState.ElementFound) == ReplaceState.ElementFound) return state;
            }

            // A run lying before the end is filled: with three runs between start and end, the
            // first gets the value and the second and third an empty Text.
            if (element.GetType() == typeof(Run))
            {
                state |= ReplaceText(element, bookmarkValue, state);
            }
            return state;
        }

        /// <summary>
        /// Every run in the range loses its Text children; only the first call with ValueSet unset
        /// and a non-null value adds content, so a null value leaves each run with an empty Text.
        /// </summary>
        private static ReplaceState ReplaceText(OpenXmlElement element, string bookmarkValue, ReplaceState state)
        {
            var run = element as Run;
            run.RemoveAllChildren<Text>();
            if ((state & ReplaceState.ValueSet) != ReplaceState.ValueSet && bookmarkValue != null)
            {
                if (IsXML(bookmarkValue))
                {
                    run.RemoveAllChildren<RunProperties>();

                    var s = bookmarkValue.IndexOf("<w:r>");
                    // For "<w:r>A</w:r>", s is 0 and e is 6; adding 6, the length of "</w:r>",
                    // gives Substring(0, 12), the whole string from the first run tag to the last
                    // closing one.
                    var e = bookmarkValue.LastIndexOf("</w:r>");

                    // If either tag is missing nothing is written, yet ValueSet is still set
                    // below.
                    if (!(s == -1 || e == -1))
                    {
                        var content = bookmarkValue.Substring(s, (e + 6) - s);
                        // Paragraph boundaries inside the value become line breaks, since all of
                        // it lands in one run.
                        content = content.Replace("</w:p><w:p>", "<w:br w:type=\"textWrapping\" />");
                        run.InnerXml = content;
                    }
                }
                else
                {
                    // Splits on Environment.NewLine only; a Break goes between lines, so two lines
                    // give Text, Break, Text.
                    string[] lines = bookmarkValue.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                    for (int i = 0; i < lines.Count(); i++)
                    {
                        run.AppendChild(new Text(lines[i]));
                        if (i + 1 < lines.Count())
                            run.AppendChild(new Break());
                    }

                }
                state |= ReplaceState.ValueSet;
            }
            else
                run.AppendChild(new Text(""));
            return state;
        }

        private static bool IsXML(string xml)
        {
            if (String.IsNullOrWhiteSpace(xml)) return false;

            // Only an XML declaration marks a value as XML, matched case-insensitively through
            // ToLower.
            return (xml.ToLower().Contains("<?xml"));

        }

        private DictionarySet CreateBookmarkDictionaries(OpenXmlCompositeElement element)
        {
            var dictionarySet = new DictionarySet();

            foreach (BookmarkStart start in element.Descendants<BookmarkStart>())
            {
                var currentPara = start.Parent as Paragraph;
                // The key joins the start's id and its paragraph's ParagraphId, which is empty
                // when the parent is not a Paragraph, for example "5-"; an end only matches a
                // start that yields the same key.
                var key = $@"{start.Id}-{currentPara?.ParagraphId}";
                string name = start.Name.ToString().ToLower();
                // "Kunde_2" is indexed as "kunde", so all bookmarks sharing that prefix receive
                // the same value.
                if (name.Contains('_'))
                {
                    name = name.Substring(0, name.IndexOf('_'));
                }
                List<string> keys = null;
                if (!dictionarySet.BookmarkNames.TryGetValue(name, out keys))
                {
                    keys = new List<string>();
                    dictionarySet.BookmarkNames.Add(name, keys);
                }

                keys.Add(key);
                // Dictionary.Add throws if two starts yield the same key; the same holds for the
                // ends below.
                dictionarySet.BookmarkStarts.Add(key, start);
            }

            foreach (BookmarkEnd end in element.Descendants<BookmarkEnd>())
            {
                var currentPara = end.Parent as Paragraph;
                var key = $@"{end.Id}-{currentPara?.ParagraphId}";
                dictionarySet.BookmarkEnds.Add(key, end);
            }

            return dictionarySet;
        }
    }
}
