/*
 * Turns DataSet and DataTable objects into XML bytes with an inline schema and back, and can
 * gzip-compress those bytes. Before writing, DateTime columns are set to Unspecified time zone
 * mode. Other helpers compare two tables row by row, read typed values from a DataRow and check
 * e-mail addresses. The e-mail check runs in two steps that share the static invalid flag: a
 * replace pass converts the domain to ASCII through DomainMapper, which sets the flag on failure,
 * and a pattern match then checks the whole address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data;
using System.Globalization;
using System.Runtime.Serialization.Json;

using System.IO.Compression;
using System.IO;


namespace WebOrderModel
{
    public class HelperWeb
    {
        /// <summary>
        /// DomainMapper sets this when a domain cannot be converted, and IsValidEmail reads it
        /// right after the replace; it is reset for each address.
        /// </summary>
        static bool invalid { get; set; }
        /// <param name="DT1">The DataTable 1</param>
        /// <param name="DT2">The DataTable 2</param>
        /// <returns>True - The tables hold the same rows and values. False - There is a difference.</returns>
        public static bool CompareDataTables(DataTable DT1, DataTable DT2)
        {
            // Two null tables count as equal, and one null table counts as different.
            if (DT1 == null && DT2 == null)
                return true;
            if (DT1 == null || DT2 == null)
                return false;
            if (DT1.Rows.Count != DT2.Rows.Count)
                return false;

            // Rows are paired by position. DT2 needs every DT1 column whose name does not end in
            // _combo, since each one is read by name.
            for (Int32 i = 0; i < DT1.Rows.Count; i++)
            {
                DataRow DR1 = DT2.Rows[i];

                for (Int32 j = 0; j < DT1.Columns.Count; j++)
                {
                    string colName = DT1.Columns[j].ColumnName;
                    // Display text columns added for combos (see
                    // MyjalvoTraCombo.TEXTCOLUMN_POSTFIX) are left out of the comparison.
                    if (colName.EndsWith("_combo"))
                        continue;
                    // Row states must match as well as values, so an Added row never equals an
                    // Unchanged row with the same data.
                    if (!(DT1.Rows[i].RowState == DR1.RowState))
                        return false;
                    // Values are compared as text, so an int 1 and a string "1" count as equal.
                    if (DT1.Rows[i][colName].ToString() != DR1[colName].ToString())
                    {
                        // When the first column differs and is part of DT2's primary key, the DT2
                        // row holding DT1's key value is looked up instead of the positional row.
                        // If it is found, it replaces DR1 for the remaining columns of this row,
                        // so keyed rows stored in another order can still compare equal.
                        if (j == 0 && DT2.PrimaryKey != null)
                        {
                            if (DT2.PrimaryKey.Contains(DT2.Columns[colName]))
                            {
                                DR1 = DT2.Rows.Find(DT1.Rows[i][colName]);
                                if (DR1 != null && DT1.Rows[i][colName].ToString() == DR1[colName].ToString())
                                    continue;
                            }
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        public static DataSet DatasetFromHugeBytes(byte[] bytes)
        {
            using (MemoryStream mem = new MemoryStream(bytes))
            {

                DataSet ds = new DataSet();
                // ReadSchema takes the column types from the schema that HugeDataset2ToByteArray
                // writes. AcceptChanges then marks every loaded row Unchanged, so the rows do not
                // show as Added.
                ds.ReadXml(mem, XmlReadMode.ReadSchema);
                mem.Close();
                ds.AcceptChanges();
                return ds;
            }
        }

        public static byte[] HugeDataset2ToByteArray(DataSet dsResult)
        {
            if (dsResult == null)
                return null;
            // This changes the caller's DataSet before writing; see RemoveTimezoneForDataTable.
            RemoveTimezoneForDataSet(dsResult);

            using (MemoryStream mem = new MemoryStream())
            {
                dsResult.WriteXml(mem, XmlWriteMode.WriteSchema);
                return mem.ToArray();
            }
        }

        public static DataSet DatasetFromBytes(byte[] bytes)
        {
            return DatasetFromHugeBytes(bytes);
        }

        public static DataTable DataTableFromHugeBytes(byte[] bytes)
        {
            DataTable result = new DataTable();
            using (MemoryStream mem = new MemoryStream(bytes))
            {
                // DataTable.ReadXml cannot infer a schema, so it relies on the inline schema that
                // ToHugeByteArray writes.
                result.ReadXml(mem);
                mem.Close();
            }
            result.AcceptChanges();
            return result;
        }
        public static DataTable DataTableFromBytes(byte[] bytes)
        {
            return DataTableFromHugeBytes(bytes);
        }


        public static byte[] ToByteArray(DataSet dsResult)
        {
            if (dsResult == null)
                return null;
            return HugeDataset2ToByteArray(dsResult);
        }

        public static byte[] ToHugeByteArray(DataTable dsResult)
        {
            if (dsResult == null)
                return null;

            RemoveTimezoneForDataTable(dsResult);
            // DataTable.WriteXml throws for a table without a name, so an unnamed table is given
            // the name Table1. This renames the caller's table.
            if (String.IsNullOrWhiteSpace(dsResult.TableName))
                dsResult.TableName = "Table1";
            using (MemoryStream mem = new MemoryStream())
            {
                dsResult.WriteXml(mem, XmlWriteMode.WriteSchema);
                return mem.ToArray();
            }
        }

        public static byte[] ToByteArray(DataTable dsResult)
        {
            if (dsResult == null)
                return null;
            return ToHugeByteArray(dsResult);
        }

        public static byte[] Compress(byte[] bytes)
        {
            using (var mem = new MemoryStream())
            {
                using (var gzs = new GZipStream(mem, CompressionMode.Compress, false))
                {
                    gzs.Write(bytes, 0, bytes.Length);
                }
                // The GZipStream must be disposed before ToArray so that its last block and footer
                // are written. ToArray still works on the closed MemoryStream.
                return mem.ToArray();
            }
        }

        /// <summary>
        /// Reads the gzip stream in chunks the size of the compressed input, into a list that
        /// starts with room for three times that size. Example: 1000 compressed bytes are read 1000
        /// at a time into a list with capacity 3000, and the last short read adds only its
        /// nReadCount bytes.
        /// </summary>
        public static byte[] Decompress(byte[] bytes)
        {
            var byteArrayRef = new List<List<byte>>() ;
            var byteArray = new List<byte>(bytes.Length * 3);
            byteArrayRef.Add(byteArray);
            using (var mem = new MemoryStream(bytes))
            {
                mem.Seek(0, SeekOrigin.Begin);
                using (var gzs = new GZipStream(mem, CompressionMode.Decompress))
                {
                    byte[] dByteData = new byte[bytes.Length];

                    int nReadCount = 0;

                    while ((nReadCount = gzs.Read(dByteData, 0, dByteData.Length)) != 0)
                    {
                        try {

                            if (nReadCount == dByteData.Length)
                                byteArray.AddRange(dByteData);
                            else
                                byteArray.AddRange(dByteData.Take(nReadCount));

                        }
                        catch
                        {
                            // If appending throws, a new list is started with this chunk, and
                            // later chunks go into it. The lists are joined in order at the end.
                            byteArray = new List<byte>(bytes.Length * 3);
                            byteArrayRef.Add(byteArray);
                            if (nReadCount == dByteData.Length)
                                byteArray.AddRange(dByteData);
                            else
                                byteArray.AddRange(dByteData.Take(nReadCount));
                        };
                    }
                }
                // With one list, its contents are returned directly. Otherwise the lists are
                // copied back to back into one array sized by their total count.
                if (byteArrayRef.Count == 1)
                    return byteArrayRef[0].ToArray();

                var arrayRes = new byte[byteArrayRef.Sum(s => s.Count)];
                int nPos = 0;
                foreach (var li in byteArrayRef)
                {
                    li.CopyTo(arrayRes, nPos);
                    nPos += li.Count;

                }
                return arrayRes;
            }

        }

        /// <summary>
        /// Returns default(T) for DBNull, such as 0, false or null. Otherwise it unboxes, which
        /// needs the exact stored type, so reading an int column as long throws
        /// InvalidCastException.
        /// </summary>
        public static T getValue<T>(DataRow row, string col)
        {
            if (row.IsNull(col))
                return default(T);
            return (T)row[col];
        }
        /// <summary>
        /// Works like getValue, but DBNull becomes null instead of the type's default.
        /// </summary>
        public static T? getNullable<T>(DataRow row, string col) where T : struct
        {
            if (row.IsNull(col))
                return null;
            return (T)row[col];
        }

        /// <summary>
        /// Called for the match in IsValidEmail's replace: group 1 is the @ and group 2 is the
        /// rest. The rest is converted to its ASCII form; for example, bücher.example becomes
        /// xn--bcher-kva.example.
        /// </summary>
        private static String DomainMapper(Match match)
        {
            // Use IdnMapping class to convert Unicode domain names.
            IdnMapping idn = new IdnMapping();

            // Pull out and process domain name (throws ArgumentException on invalid).
            string domainName = match.Groups[2].Value;
            try
            {
                domainName = idn.GetAscii(domainName);
            }
            catch (ArgumentException)
            {
                invalid = true;
            }
            // On failure the domain is returned unchanged, and only the flag records the failure.
            return match.Groups[1].Value + domainName;
        }

        /// <summary>
        /// Checks each trimmed address in turn and returns false at the first one that fails. An
        /// empty array returns true.
        /// </summary>
        public static bool IsValidEmail(string[] emailaddresses)
        {
            foreach (string emailaddress in emailaddresses)
            {
                bool isValidEmail = true;
                invalid = false;
                // Use IdnMapping class to convert Unicode domain names.
                string strInEmail = emailaddress.Trim();
                try
                {
                    // The pattern matches from the first @ to the end, so everything after that @
                    // goes to DomainMapper as the domain. A match that takes longer than 200 ms
                    // marks the address invalid.
                    strInEmail = Regex.Replace(strInEmail, @"(@)(.+)$", DomainMapper, RegexOptions.None, TimeSpan.FromMilliseconds(200));
                }
                catch (RegexMatchTimeoutException)
                {
                    isValidEmail = false;
                }

                if (invalid)
                    isValidEmail = false;
                else
                {
                    // Return true if strIn is in valid e-mail format.
                    try
                    {
                        // The local part is either quoted, or made of allowed characters with no
                        // two dots in a row, starting and ending with a letter, digit or
                        // underscore. The domain is either a bracketed IPv4 literal or
                        // dot-separated labels. Case is ignored, and a match that takes longer
                        // than 250 ms counts as invalid.
                        isValidEmail = Regex.IsMatch(strInEmail,
                              @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z_]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z_])@))" +
                              @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                              RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
                    }
                    catch (RegexMatchTimeoutException)
                    {
                        isValidEmail = false;
                    }
                }
                if (!isValidEmail)
                    return isValidEmail;
            }
            return true;
        }

        /// <summary>
        /// Null, empty or whitespace-only input is invalid here, unlike an empty array in the
        /// overload above.
        /// </summary>
        public static bool IsValidEmail(string emailaddress)
        {
            if (String.IsNullOrWhiteSpace(emailaddress))
                return false;

            return IsValidEmail(new string[] { emailaddress });
        }
        /// <summary>
        /// Trims both strings and compares them by ordinal rules, ignoring case. Both strings must
        /// be non-null.
        /// </summary>
        public static bool IsEquals(string a, string b)
        {
            return String.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }


        private static void RemoveTimezoneForDataSet(DataSet ds)
        {
            foreach (DataTable dt in ds.Tables)
                RemoveTimezoneForDataTable(dt);
        }
        /// <summary>
        /// Sets DateTime columns to Unspecified so that XML dates are written without a time zone
        /// offset. On a table with rows, DataColumn allows DateTimeMode to change only between
        /// UnspecifiedLocal and Unspecified, so other modes change only while the table is empty.
        /// For example, a Utc column with rows is left as it is.
        /// </summary>
        private static void RemoveTimezoneForDataTable(DataTable dt)
        {
            foreach (DataColumn col in dt.Columns.Cast<DataColumn>().ToList())
            {
                if (col.DataType == typeof(DateTime) && col.DateTimeMode != DataSetDateTime.Unspecified
                    && (col.DateTimeMode == DataSetDateTime.UnspecifiedLocal || dt.Rows.Count == 0))
                    col.DateTimeMode = DataSetDateTime.Unspecified;
            }
        }
    }
}
