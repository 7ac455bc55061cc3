/*
 * Builds a Lucene full-text index over company names on disk and answers free-text searches by
 * mapping the hits back to in-memory Company objects. BootStrap creates the shared Current
 * instance with the company list, index folder and default hit limit, and by default rebuilds the
 * index. Search turns the user's text into one boosted query string and parses it. That query
 * covers fuzzy, prefix, wildcard, all-terms and exact matches on three variants of the name, plus
 * an exact Id match. Each hit is resolved through its stored Id against the Companies list kept
 * since bootstrap.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Windows.Forms;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Lucene.Net.Documents;

namespace elbeLix
{
    public class LuceneCompanySearch
    {
        /// <summary>
        /// Index folder under the roaming application data folder.
        /// </summary>
        public static string DefaultIndexPath()
        {
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ipofficeLuceneCompanyIndex");
        }
        
        private List<Company> Companies { get; set; }
        private int Limit { get; set; }
        private string IndexDirectoryPath { get; set; }

        public static LuceneCompanySearch Current { get; set; }

        /// <summary>
        /// Current must be set through this before Search is used; with recreateIndex false, the
        /// index already on disk is searched as it is, whatever the companies list now holds.
        /// </summary>
        public static void BootStrap(List<Company> companies , string indexDirectoryPath , int limit=30 , bool recreateIndex= true)
        {
            Current = new LuceneCompanySearch();
            Current.Companies = companies;
            Current.IndexDirectoryPath = indexDirectoryPath;
            Current.Limit = limit;
            if(recreateIndex)
            Current.ReCreateIndex();       
        }

        /// <summary>
        /// Called from ReCreateIndex after the old folder has been deleted, so the writer starts
        /// from an empty directory.
        /// </summary>
        private bool  CreateIndex()
        {
            if (!System.IO.Directory.Exists(IndexDirectoryPath))
                System.IO.Directory.CreateDirectory(IndexDirectoryPath);


            // Define the analyzer which supports partial word searching
            StandardAnalyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.LuceneVersion.LUCENE_48);

            // Open the lucene index
            FSDirectory directory = FSDirectory.Open(IndexDirectoryPath);
            IndexWriter indexWriter = new IndexWriter(directory, new IndexWriterConfig(Lucene.Net.Util.LuceneVersion.LUCENE_48, analyzer));
            foreach (var company in Companies)
            {
                Document doc = new Document();
                // Each name is stored three ways: as typed, with separators turned into spaces,
                // and with separators removed; for "A-B/C." that gives Text2 "A B C " and Text3
                // "ABC".
                var text = company.name;
                var text2 = text.Replace(",", " ").Replace("-", " ").Replace("/", " ").Replace(".", " ").Replace(",", " ");
                var text3 = text.Replace(",", "").Replace("-", "").Replace("/", "").Replace(".", "").Replace(",", "");
                // Id is stored unanalyzed so the Id clause can match it exactly and
                // GetDataForQuery can parse it back to an int.
                doc.Add(new Field("Id", company.Id.ToString() , Field.Store.YES, Field.Index.NOT_ANALYZED));
                doc.Add(new Field("Text", text, Field.Store.YES, Field.Index.ANALYZED));
                doc.Add(new Field("Text2", text2, Field.Store.YES, Field.Index.ANALYZED));
                doc.Add(new Field("Text3", text3, Field.Store.YES, Field.Index.ANALYZED));
                indexWriter.AddDocument(doc);
            }

            // Optimize and close the writer to finish building the index
            indexWriter.ForceMerge(1);
            indexWriter.Commit();
            indexWriter.Dispose();
            directory.Dispose();
            return true;
        }

        public bool ReCreateIndex()
        {
            // Recursive delete removes the whole previous index so the new one holds only the
            // current companies.
            if (System.IO.Directory.Exists(IndexDirectoryPath))
                System.IO.Directory.Delete(IndexDirectoryPath, true);
            return CreateIndex();
        }

        /// <summary>
        /// For "ab-c d": text2 is "ab c d", text3 is "abc d", the prefix form becomes "ab-c* d*",
        /// the any-where form is "*ab-c* *d*", the all-terms form is "+*ab-c* +*d*" and the exact
        /// form is +"ab-c" +"d". The term is inserted without escaping, so quotes, parentheses or
        /// colons typed by the user become query syntax.
        /// </summary>
        private string  GenerateLuceneQueryFromSearchTerm(string searchterm)
        {
            var sTermTrim = searchterm.Trim();
            var text2 = sTermTrim.Replace(",", " ").Replace("-", " ").Replace("/", " ").Replace(".", " ").Replace(",", " ");
            var text3 = sTermTrim.Replace(",", "").Replace("-", "").Replace("/", "").Replace(".", "").Replace(",", "");

            var textPartial = sTermTrim.Replace(" ", "* ");
            var text2Partial = text2.Replace(" ", "* ");
            var text3Partial = text3.Replace(" ", "* ");

            var textAnyWhere = "*"+sTermTrim.Replace(" ", "* *")+"*";
            var text2AnyWhere = "*" + text2.Replace(" ", "* *") + "*";
            var text3AnyWhere = "*" + text3.Replace(" ", "* *") + "*";

            var textFuzzyAny = "+*" + sTermTrim.Replace(" ", "* +*") + "*";
            var text2FuzzyAny = "+*" + text2.Replace(" ", "* +*") + "*";
            var text3FuzzyAny = "+*" + text3.Replace(" ", "* +*") + "*";

            var exact = "+\"" + sTermTrim.Replace(" ", "\" +\"") + "\"";
            var exact2 = "+\"" + text2.Replace(" ", "\" +\"") + "\"";
            var exact3 = "+\"" + text3.Replace(" ", "\" +\"") + "\"";


            // Clauses are OR-ed, and the boosts rank the match kinds: fuzzy 1, prefix 5, substring
            // 10, every word as substring 50, every word exact 150 and an exact Id 500. A company
            // matching a stricter form scores higher.
            string lquery = $@"
                        (Text:{sTermTrim}~0.1 OR Text2:{text2}~0.1 OR Text3:{text3}~0.1)^1 OR 
                        (Text:{textPartial}* OR Text2:{text2Partial}* OR Text3:{text3Partial}*)^5 OR 
                        (Text:({textAnyWhere}) OR Text2:({text2AnyWhere}) OR Text3:({text3AnyWhere}))^10 OR
                        (Text:({textFuzzyAny}) OR Text2:({text2FuzzyAny}) OR Text3:({text3FuzzyAny}))^50 OR
                        (Text:({exact}) OR Text2:({exact2}) OR Text3:({exact3}))^150  OR
                         Id:""{sTermTrim}""^500";


            return lquery;
        }

       
        public List<Company> Search(string searchterm, int limit=-1)
        {     
            // Blank input returns an empty list without touching the index.
            if (string.IsNullOrWhiteSpace(searchterm))
                return new List<Company>();
            var luceneQuery = GenerateLuceneQueryFromSearchTerm(searchterm);
            return SearchRaw(luceneQuery, limit);
        }

        /// <summary>
        /// Search by lucene (http://www.lucenetutorial.com/lucene-query-syntax.html)
        /// </summary>
        /// <param name="limit"></param>
        /// <param name="searchterm"></param>
        /// <returns></returns>
        private List<Company> SearchRaw(string lucenequery , int limit=-1)
        {
            ///throws
            /// ParseException: An error in the query syntax.
            /// System.IO.IOException: An error occurred while searching the index.
            /// ArgumentOutOfRangeException: Collector is null.
            /// ArgumentOutOfRangeException: numHits is 0 or less.

            if (!System.IO.Directory.Exists(IndexDirectoryPath))
                ReCreateIndex();

            // -1 means "use the limit given at bootstrap"; other values, including zero or
            // negatives, are passed on unchanged.
            if (limit == -1)
                limit = Limit;
                     
            // Define the analyzer which supports partial word searching
            Analyzer analyzer = new StandardAnalyzer(Lucene.Net.Util.LuceneVersion.LUCENE_48);

            // Form a query parser where the first parameter defined the default search field since 
            // we aren't specifying the field name in our search text, and the second parameter
            // defines which analyzer to interpret the search text with
            var queryParser = new QueryParser(Lucene.Net.Util.LuceneVersion.LUCENE_48, "Text", analyzer);
         
            // Required because the substring clauses begin with "*", which the parser rejects
            // otherwise.
            queryParser.AllowLeadingWildcard = true;

            // Build a lucene search query
            var query = queryParser.Parse(lucenequery);

            var results = GetDataForQuery(query, limit);

            return results;
        }

        /// <summary>
        /// Opens a fresh reader on each call, so the search sees the most recently committed index.
        /// </summary>
        private List<Company> GetDataForQuery(Query query, int limit)
        {
            var results = new List<Company>();

            FSDirectory directory = FSDirectory.Open(IndexDirectoryPath);
            TopDocs topDocs;
            using (var reader = DirectoryReader.Open(directory))
            {
                var searcher = new IndexSearcher(reader);
                // Hits come back in descending score order, and the results list keeps that order.
                topDocs = searcher.Search(query, limit);  /// ArgumentOutOfRangeException: numHits is 0 or less. // ArgumentOutOfRangeException: Collector is null 
                foreach (var scoreDoc in topDocs.ScoreDocs)
                {
                    Document document = searcher.Doc(scoreDoc.Doc);
                    // A hit whose Id is no longer in Companies adds null to the results; two
                    // companies sharing an Id make SingleOrDefault throw.
                    var di = Companies.Where(c => c.Id == int.Parse(document.Get("Id"))).SingleOrDefault();
                    results.Add(di);
                }
            }
            directory.Dispose();
            return results;
        }
    }
}
