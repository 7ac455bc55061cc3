/*
 * Builds an employee list from the template stored under recId. One company row fills the header
 * bookmarks. A bookmark table named Employees then gets one row for each non-deleted employee,
 * holding the login and, in place of a password, a translated phrase followed by the scheduled
 * date.
 */
using System;
using System.Data;

namespace jalvoTra.DocumentGenerator
{
    public class EmailEmployeeWizardGenerator
    {
        public string PrintInternal(int recId, int companyId, DataTable dtEmployees, DateTime scheduledDate, DocumentHelper.DocumentFormatExt extension, string fileName)
        {
            // companyId must match a row; an empty result makes Rows[0] throw
            // IndexOutOfRangeException.
            DataTable dtcompany = MDIMain.GetDataTable("SELECT * FROM Companies WITH (NOLOCK) WHERE Id =  " + companyId);
            var company = dtcompany.Rows[0];
            var document = DocumentCommon.CreateDocumentFromRecId(recId);
            document.TempFileDelete = true;
            // A null, empty or whitespace fileName leaves FileName as it is.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                document.FileName = fileName;
            }
            var bookmarks = new System.Collections.Generic.List<DocumentHelper.Bookmark>();
            document.Bookmarks = bookmarks;
            DocumentCommon.CreateBookmark("mycompanyname", company["Name"].ToString(), bookmarks);
            DocumentCommon.CreateBookmark("mystreet", Helper.GetText(company, "Street"), bookmarks);
            DocumentCommon.CreateBookmark("myhousenumber", Helper.GetText(company, "HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("mypostalcode", Helper.GetText(company, "PostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("mydistrictname", Helper.GetText(company, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("mycontactperson", Helper.GetText(company, "ContactPerson"), bookmarks);
            DocumentCommon.CreateBookmark("myphone", Helper.GetText(company, "Phone"), bookmarks);
            DocumentCommon.CreateBookmark("myemail", Helper.GetText(company, "Email"), bookmarks);
            DocumentCommon.CreateBookmark("mycvr", Helper.GetText(company, "Cvr"), bookmarks);

            var bookmarkTable = new DocumentHelper.BookmarkTable();
            bookmarkTable.TableName = "Employees";
            foreach (DataRow item in dtEmployees.Rows)
            {
                // Deleted rows are skipped because reading a field of a deleted DataRow throws
                // DeletedRowInaccessibleException. Added, modified and unchanged rows are all
                // printed.
                if (item.RowState == DataRowState.Deleted) continue;
                var bookmarkRow = new DocumentHelper.BookmarkRow();
                bookmarkRow.Bookmarks.Add(new DocumentHelper.Bookmark { Name = "UserName", Value = Helper.GetText(item, "Login") });
                // The date is written as a two-digit day, two-digit month and four-digit year
                // joined by hyphens, followed by a full stop.
                bookmarkRow.Bookmarks.Add(new DocumentHelper.Bookmark { Name = "Password", Value = Translations.Translation.GetTranslation("Seperate email on") + ": " + scheduledDate.ToString("dd-MM-yyyy") + "."});

                bookmarkTable.BookmarkRows.Add(bookmarkRow);
            }
            document.BookmarkTables.Add(bookmarkTable);

            return DocumentCommon.SaveDocument(document, extension);
        }
    }
}
