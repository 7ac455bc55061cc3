/*
 * Prints the employee wizard result into the template stored under recId. Company details fill the
 * bookmarks whose names start with "my", and each non-deleted row of dtEmployees becomes one row
 * of the Employees bookmark table. Each row carries name, login, password, access level, function
 * key, locations and access rights. Here the Password cell takes the row's own Password column. An
 * optional outputFile changes where SaveDocument writes.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace jalvoTra.DocumentGenerator
{
    public class EmployeeWizardGenerator
    {
        public string PrintInternal(int recId, int companyId, DataTable dtEmployees, DocumentHelper.DocumentFormatExt extension, string outputFile = null)
        {
            // companyId must match a row; an empty result makes Rows[0] throw
            // IndexOutOfRangeException.
            DataTable dtcompany = MDIMain.GetDataTable("SELECT * FROM Companies WITH (NOLOCK) WHERE Id =  " + companyId);
            var company = dtcompany.Rows[0];
            var document = DocumentCommon.CreateDocumentFromRecId(recId);
            document.TempFileDelete = true;
            // outputFile is split with Path, so "C:\out\staff.docx" sets the folder "C:\out" and
            // the file name "staff.docx". Null or blank keeps the folder and name as they are.
            if (!string.IsNullOrWhiteSpace(outputFile))
            {
                document.OutputFolderPath = Path.GetDirectoryName(outputFile);
                document.FileName = Path.GetFileName(outputFile);
            }
            var bookmarks = new List<DocumentHelper.Bookmark>();
            document.Bookmarks = bookmarks;
            // The name is read with ToString instead of Helper.GetText. A DBNull name gives an
            // empty string.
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
                // Reading a field of a deleted DataRow throws DeletedRowInaccessibleException, so
                // these rows are skipped before any GetText call.
                if (item.RowState == DataRowState.Deleted) continue;
                var bookmarkRow = new DocumentHelper.BookmarkRow();
                bookmarkRow.Bookmarks.Add(new DocumentHelper.Bookmark { Name = "Name", Value = Helper.GetText(item, "Name") });
                bookmarkRow.Bookmarks.Add(new DocumentHelper.Bookmark { Name = "Login", Value = Helper.GetText(item, "Login") });
                bookmarkRow.Bookmarks.Add(new DocumentHelper.Bookmark { Name = "Password", Value = Helper.GetText(item, "Password") });
                bookmarkRow.Bookmarks.Add(new DocumentHelper.Bookmark { Name = "AccessLevel", Value = Helper.GetText(item, "AccessLevel") });
                bookmarkRow.Bookmarks.Add(new DocumentHelper.Bookmark { Name = "FunctionKey", Value = Helper.GetText(item, "FunctionKey") });
                bookmarkRow.Bookmarks.Add(new DocumentHelper.Bookmark { Name = "Locations", Value = Helper.GetText(item, "Locations") });
                // The source column is "Access Rights", with a space, while the bookmark is
                // AccessRights. Renaming the column in dtEmployees means changing this string.
                bookmarkRow.Bookmarks.Add(new DocumentHelper.Bookmark { Name = "AccessRights", Value = Helper.GetText(item, "Access Rights") });

                bookmarkTable.BookmarkRows.Add(bookmarkRow);
            }
            document.BookmarkTables.Add(bookmarkTable);

            return DocumentCommon.SaveDocument(document, extension);
        }
    }
}
