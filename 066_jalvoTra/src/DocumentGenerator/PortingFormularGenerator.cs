/*
 * Builds porting documents from database rows. PrintInternal picks one of four builders by record
 * id. Each porting builder loads company, employee and porting-line rows, fills a document created
 * from that record id with named bookmarks and a repeating bookmark table holding one row per
 * porting line, and returns the result of DocumentCommon.SaveDocument. The builders share no
 * state, and every call runs its own queries. GetFromToNumber turns a line's number range into one
 * text for two of the builders, and AddcompanyData writes a fixed set of company bookmarks under
 * an optional name prefix for the fixed-net builder.
 */
using System;
using System.Data;
using DocumentHelper;

namespace jalvoTra.DocumentGenerator
{
    public class PortingFormularGenerator
    {
        /// <summary>
        /// Dispatches on recid alone and passes rectypename, portingid and extension through
        /// unchanged. Record ids 53 and 54 share one builder, and 55 skips all porting data. Any id
        /// not listed returns an empty string without querying the database.
        /// </summary>
        public string PrintInternal(int recid, string rectypename, int portingid, DocumentFormatExt extension)
        {
            switch (recid)
            {
                case 45:
                    return PrintPortingFormulaMobile(recid, rectypename, portingid, extension);
                case 43:
                    return PrintPortingFormulaFixnet(recid, rectypename, portingid, extension);
                case 53:
                case 54:
                    return PrintPorteringsskemaBLANK(recid, rectypename, portingid, extension);
                case 55:
                    return GetDocument(recid, rectypename, extension);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Creates the document straight from the record id and saves it without bookmarks or
        /// queries. The caller's rectypename becomes the file name as it is, rather than a name
        /// built by GenerateFileName.
        /// </summary>
        private string GetDocument(int recid, string filename, DocumentFormatExt extension)
        {
            var document = DocumentCommon.CreateDocumentFromRecId(recid);
            document.FileName = filename;
            document.TempFileDelete = true;
            return DocumentCommon.SaveDocument(document, extension);
        }

        /// <summary>
        /// Two companies feed this form. The company at Helper.company.Id supplies the
        /// customer-side bookmarks and the file name, while the company of the logged-in employee
        /// supplies the logo and every Footer and Operator bookmark.
        /// </summary>
        private string PrintPorteringsskemaBLANK(int recid, string rectypename, int portingid, DocumentFormatExt extension)
        {
            var myCompanyDatable = MDIMain.GetDataTable(@"select * from Companies with (nolock) where [ID] =  " + Helper.company.Id);
            var myCompany = myCompanyDatable.Rows[0];

            DataRow loginEmployee = null;

            // The employee row is looked up by the logged-in user's id, and its Company column
            // then selects the operator company on the next query.
            var employeeDataTable = MDIMain.GetDataTable($@"select * from Employees with (nolock) where [ID] =  {Helper.loginResult.UserLogin.ID}");
            if (employeeDataTable.Rows.Count > 0)
            {
                loginEmployee = employeeDataTable.Rows[0];
            }

            var operatorCompany = MDIMain.GetDataTable(@"select * from Companies with (nolock) where [ID] =  " + loginEmployee["Company"]).Rows[0];
            
            // Returns one row per porting line of this porting, with the operator's name joined
            // in. The LEFT JOIN keeps lines that have no matching operator instead of dropping
            // them.
            var portingsksemaFields = MDIMain.GetDataTable(@"SELECT Portingdate, pl.Number, pl.FromNumber, pl.ToNumber, pl.Username, o.Name AS 'Operator' FROM Portings p (NOLOCK) JOIN PortingLines pl (NOLOCK) on pl.PortingID = p.ID LEFT JOIN PBXCommon.dbo.Operators o (NOLOCK) ON o.ID = pl.OperatorID WHERE p.ID = " + portingid);

            var document = DocumentCommon.CreateDocumentFromRecId(recid);
            document.LogoFilePath = DocumentCommon.GetLogoPath((int)operatorCompany["ID"]);
            document.FileName = DocumentCommon.GenerateFileName(rectypename, myCompany["Name"].ToString(), portingid);
            document.TempFileDelete = true;

            var bookmarks = new System.Collections.Generic.List<Bookmark>();
            document.Bookmarks = bookmarks;

            //bookmarks
            DocumentCommon.CreateBookmark("DocumentDate", DateTime.Now.ToLongDateString(), bookmarks); //DOKUMENTDATO
            DocumentCommon.CreateBookmark("companyname", Helper.GetText(myCompany, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("Street", Helper.GetText(myCompany, "Street"), bookmarks);
            DocumentCommon.CreateBookmark("housenumber", Helper.GetText(myCompany, "HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("postalcode", Helper.GetText(myCompany, "PostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("phone", Helper.GetText(myCompany, "Phone"), bookmarks);
            DocumentCommon.CreateBookmark("districtname", Helper.GetText(myCompany, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("CVR", Helper.GetText(myCompany, "Cvr"), bookmarks);
            DocumentCommon.CreateBookmark("ContactPerson", Helper.GetText(myCompany, "ContactPerson"), bookmarks);
            DocumentCommon.CreateBookmark("Mail", Helper.GetText(myCompany, "Email"), bookmarks);

            DocumentCommon.CreateBookmark("FooterOperatorName", Helper.GetText(operatorCompany, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorStreet", Helper.GetText(operatorCompany, "Street"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorHouseNumber", Helper.GetText(operatorCompany, "HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorZipCode", Helper.GetText(operatorCompany, "PostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorCity", Helper.GetText(operatorCompany, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorCVR", Helper.GetText(operatorCompany, "Cvr"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorPhone", Helper.GetText(operatorCompany, "Phone"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorEmail", Helper.GetText(operatorCompany, "Email"), bookmarks);

            // The operator company's name is written under six bookmark names, so each of those
            // places in the template gets the same text.
            DocumentCommon.CreateBookmark("OperatorName", Helper.GetText(operatorCompany, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorName_1", Helper.GetText(operatorCompany, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorName_2", Helper.GetText(operatorCompany, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorName_3", Helper.GetText(operatorCompany, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorName_4", Helper.GetText(operatorCompany, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorName_5", Helper.GetText(operatorCompany, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorCity", Helper.GetText(operatorCompany, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorPhone", Helper.GetText(operatorCompany, "Phone"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorEmail", Helper.GetText(operatorCompany, "Email"), bookmarks);

            // Rows of the "Lines" table follow the query's row order, one bookmark row per porting
            // line. With no lines, the table is still added but stays empty.
            var table = new BookmarkTable();
            table.TableName = "Lines";

            foreach (DataRow dr in portingsksemaFields.Rows)
            {
                var bookmarkRow = new BookmarkRow();
                var fromToNumber = GetFromToNumber(dr);

                // A non-empty porting date is parsed and rewritten as day-month-year with dashes
                // (dd-MM-yyyy). An empty text passes through as empty.
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "linePortdate",
                    Value = Helper.GetText(dr, "Portingdate") != "" ? Convert.ToDateTime(Helper.GetText(dr, "Portingdate")).ToString("dd-MM-yyyy") : Helper.GetText(dr, "Portingdate")
                });
                // A line with a ToNumber shows its range from GetFromToNumber, so FromNumber "10"
                // and ToNumber "19" give "10 - 19". Otherwise the single Number column is shown.
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineNumber",
                    Value = Helper.GetText(dr, "ToNumber") != "" ? fromToNumber : Helper.GetText(dr, "Number")
                });
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineUsername",
                    Value = Helper.GetText(dr, "Username")
                });
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineOperator",
                    Value = Helper.GetText(dr, "Operator")
                });

                table.BookmarkRows.Add(bookmarkRow);
            }

            document.BookmarkTables.Add(table);

            return DocumentCommon.SaveDocument(document, extension);
        }

        /// <summary>
        /// Follows the same flow as the blank form, with three differences: each line shows its
        /// single Number plus a SIM-number field, and only one OperatorName bookmark is written.
        /// </summary>
        private string PrintPortingFormulaMobile(int recid, string rectypename, int portingid, DocumentFormatExt extension)
        {
            var myCompanyDatable = MDIMain.GetDataTable(@"select * from Companies with (nolock) where [ID] =  " + Helper.company.Id);
            var myCompany = myCompanyDatable.Rows[0];

            DataRow loginEmployee = null;

            var employeeDataTable = MDIMain.GetDataTable($@"select * from Employees with (nolock) where [ID] =  {Helper.loginResult.UserLogin.ID}");
            if (employeeDataTable.Rows.Count > 0)
            {
                loginEmployee = employeeDataTable.Rows[0];
            }

            var operatorCompany = MDIMain.GetDataTable(@"select * from Companies with (nolock) where [ID] =  " + loginEmployee["Company"]).Rows[0];
            
            // Unlike the other porting queries, this one selects ICC and leaves out FromNumber, so
            // lines here never show a number range.
            var portingsksemaFields = MDIMain.GetDataTable(@"SELECT Portingdate, pl.Number, pl.ToNumber, pl.Username, o.Name AS 'Operator', pl.ICC FROM Portings p (NOLOCK) JOIN PortingLines pl (NOLOCK) on pl.PortingID = p.ID LEFT JOIN PBXCommon.dbo.Operators o (NOLOCK) ON o.ID = pl.OperatorID WHERE p.ID = " + portingid);

            var document = DocumentCommon.CreateDocumentFromRecId(recid);         
            document.LogoFilePath = DocumentCommon.GetLogoPath((int)operatorCompany["ID"]);
            document.FileName = DocumentCommon.GenerateFileName(rectypename, myCompany["Name"].ToString(), portingid);
            document.TempFileDelete = true;

            var bookmarks = new System.Collections.Generic.List<Bookmark>();
            document.Bookmarks = bookmarks;

            //bookmarks
            DocumentCommon.CreateBookmark("DocumentDate", DateTime.Now.ToLongDateString(), bookmarks); //DOKUMENTDATO
            DocumentCommon.CreateBookmark("companyname", Helper.GetText(myCompany, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("Street", Helper.GetText(myCompany, "Street"), bookmarks);
            DocumentCommon.CreateBookmark("housenumber", Helper.GetText(myCompany, "HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("postalcode", Helper.GetText(myCompany, "PostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("phone", Helper.GetText(myCompany, "Phone"), bookmarks);
            DocumentCommon.CreateBookmark("districtname", Helper.GetText(myCompany, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("CVR", Helper.GetText(myCompany, "Cvr"), bookmarks);
            DocumentCommon.CreateBookmark("ContactPerson", Helper.GetText(myCompany, "ContactPerson"), bookmarks);
            DocumentCommon.CreateBookmark("Mail", Helper.GetText(myCompany, "Email"), bookmarks);

            DocumentCommon.CreateBookmark("FooterOperatorName", Helper.GetText(operatorCompany, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorStreet", Helper.GetText(operatorCompany, "Street"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorHouseNumber", Helper.GetText(operatorCompany, "HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorZipCode", Helper.GetText(operatorCompany, "PostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorCity", Helper.GetText(operatorCompany, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorCVR", Helper.GetText(operatorCompany, "Cvr"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorPhone", Helper.GetText(operatorCompany, "Phone"), bookmarks);     
            DocumentCommon.CreateBookmark("FooterOperatorEmail", Helper.GetText(operatorCompany, "Email"), bookmarks);

            DocumentCommon.CreateBookmark("OperatorName", Helper.GetText(operatorCompany, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorCity", Helper.GetText(operatorCompany, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorPhone", Helper.GetText(operatorCompany, "Phone"), bookmarks);     
            DocumentCommon.CreateBookmark("OperatorEmail", Helper.GetText(operatorCompany, "Email"), bookmarks);
     
            var table = new BookmarkTable();
            table.TableName = "Lines";

            foreach (DataRow dr in portingsksemaFields.Rows)
            {
                var bookmarkRow = new BookmarkRow();

                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "linePortdate",
                    Value = Helper.GetText(dr, "Portingdate") != "" ? Convert.ToDateTime(Helper.GetText(dr, "Portingdate")).ToString("dd-MM-yyyy") : Helper.GetText(dr, "Portingdate") 
                });
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineNumber",
                    Value = Helper.GetText(dr, "Number")
                });
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineUsername",
                    Value = Helper.GetText(dr, "Username")
                });
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineOperator",
                    Value = Helper.GetText(dr, "Operator")
                });
                // The ICC column fills the per-line SIM-number bookmark.
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineSIMNumber",
                    Value = Helper.GetText(dr, "ICC")
                });

                table.BookmarkRows.Add(bookmarkRow);
            }

            document.BookmarkTables.Add(table);

            return DocumentCommon.SaveDocument(document, extension);
        }
        /// <summary>
        /// This is the only builder that checks its porting first: a missing porting returns an
        /// empty string before any document is created. The logged-in user's company supplies the
        /// logo and the "my"-prefixed bookmarks. The porting's own Company is the recipient, which
        /// names the file and fills the unprefixed company bookmarks.
        /// </summary>
        private string PrintPortingFormulaFixnet(int recid, string rectypename, int portingid, DocumentFormatExt extension)
        {
            var portingsksemaDataTable = MDIMain.GetDataTable(@"select Company,Portingdate  from Portings with (nolock) where ID =  " + portingid);
            if (portingsksemaDataTable.Rows.Count <= 0) return "";
            var portingsksemaRow = portingsksemaDataTable.Rows[0];
            var myCompanyRow = MDIMain.GetDataTable("select * from Companies with (nolock) where ID =  " +
                Helper.loginResult.UserLogin.Company).Rows[0];
            var recipentRow = MDIMain.GetDataTable(@"select *  from Companies (nolock) where Id = " + (int)portingsksemaRow["Company"]).Rows[0];

            var document = DocumentCommon.CreateDocumentFromRecId(recid);
            document.LogoFilePath = DocumentCommon.GetLogoPath((int)myCompanyRow["ID"]);
            document.FileName = DocumentCommon.GenerateFileName(rectypename, recipentRow["Name"].ToString(), portingid);
            document.TempFileDelete = true;

            var bookmarks = new System.Collections.Generic.List<Bookmark>();
            document.Bookmarks = bookmarks;

            //bookmarks
            DocumentCommon.CreateBookmark("DocumentDate", DateTime.Now.ToLongDateString(), bookmarks); //DOKUMENTDATO
            // The recipient's contact person is written separately because AddcompanyData writes
            // no ContactPerson bookmark.
            DocumentCommon.CreateBookmark("ContactPerson", Helper.GetText(recipentRow, "ContactPerson"), bookmarks);

            // With prefix "my", the sender bookmarks become mycompanyname, mystreet and so on,
            // which keeps them apart from the recipient's unprefixed companyname, street and the
            // rest.
            AddcompanyData(myCompanyRow, bookmarks, "my");

            AddcompanyData(recipentRow, bookmarks);

            //Porting dates
            var portingsksemaFields = MDIMain.GetDataTable(@"SELECT Portingdate, pl.Number, pl.FromNumber, pl.ToNumber, pl.Username, pl.Comment, o.Name AS 'Operator' FROM Portings p (NOLOCK) JOIN PortingLines pl (NOLOCK) on pl.PortingID = p.ID LEFT JOIN PBXCommon.dbo.Operators o (NOLOCK) ON o.ID = pl.OperatorID WHERE p.ID = " + portingid);
            var table = new BookmarkTable();
            table.TableName = "Portings";
            // The porting date is read once from the porting header row, so every line in the
            // "Portings" table gets the same date. A null date leaves it as an empty string.
            var date = "";
            if (!portingsksemaRow.IsNull("Portingdate"))
            {
                date = Convert.ToDateTime(portingsksemaRow["Portingdate"]).ToString("dd-MM-yyyy");
            }

            foreach (DataRow dr in portingsksemaFields.Rows)
            {
                var bookmarkRow = new BookmarkRow();
                // Here the range goes to its own lineToNumber bookmark beside the plain Number. It
                // is empty when both FromNumber and ToNumber are blank.
                var fromToNumber = GetFromToNumber(dr);
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineNumber",
                    Value = Helper.GetText(dr, "Number")
                });
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineToNumber",
                    Value = fromToNumber
                });
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineOperator",
                    Value = Helper.GetText(dr, "Operator")
                });
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineUsername",
                    Value = Helper.GetText(dr, "Username")
                });
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineComment",
                    Value = Helper.GetText(dr, "Comment")
                });
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "linePortdate",
                    Value = date
                });

                table.BookmarkRows.Add(bookmarkRow);
            }

            document.BookmarkTables.Add(table);

            return DocumentCommon.SaveDocument(document, extension);
        }

        /// <summary>
        /// Joins a line's trimmed FromNumber and ToNumber into one text. Both present gives "from -
        /// to" (for example "10" and "19" give "10 - 19"), one present gives that one alone, and
        /// neither gives an empty string. Values made only of spaces count as absent.
        /// </summary>
        private string GetFromToNumber(DataRow dr)
        {
            string fromNumber = Helper.GetText(dr, "FromNumber").Trim();
            string toNumber = Helper.GetText(dr, "ToNumber").Trim();

            if (!string.IsNullOrWhiteSpace(fromNumber) && !string.IsNullOrWhiteSpace(toNumber))
            {
                return fromNumber + " - " + toNumber;
            }
            else if (!string.IsNullOrWhiteSpace(fromNumber) && string.IsNullOrWhiteSpace(toNumber))
            {
                return fromNumber;
            }
            else if (string.IsNullOrWhiteSpace(fromNumber) && !string.IsNullOrWhiteSpace(toNumber))
            {
                return toNumber;
            }
            else return string.Empty;
        }

        /// <summary>
        /// Writes eight company bookmarks (name, street, house number, postal code, district name,
        /// phone, email, cvr), each name preceded by prefix; the default empty prefix gives the
        /// bare names. The company name is read with ToString on the column, while the other fields
        /// go through Helper.GetText.
        /// </summary>
        private static void AddcompanyData(DataRow companyRow,
                                           System.Collections.Generic.List<Bookmark> bookmarks,
                                           string prefix = "")
        {
            DocumentCommon.CreateBookmark($"{prefix}companyname", companyRow["Name"].ToString(), bookmarks);
            DocumentCommon.CreateBookmark($"{prefix}street", Helper.GetText(companyRow, "Street"), bookmarks);
            DocumentCommon.CreateBookmark($"{prefix}housenumber", Helper.GetText(companyRow, "HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark($"{prefix}postalcode", Helper.GetText(companyRow, "PostalCode"), bookmarks);
            DocumentCommon.CreateBookmark($"{prefix}districtname", Helper.GetText(companyRow, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark($"{prefix}phone", Helper.GetText(companyRow, "Phone"), bookmarks);
            DocumentCommon.CreateBookmark($"{prefix}email", Helper.GetText(companyRow, "Email"), bookmarks);
            DocumentCommon.CreateBookmark($"{prefix}cvr", Helper.GetText(companyRow, "Cvr"), bookmarks);
        }
    }
}
