/*
 * Prints one task by reading the task row, its responsible employee, that employee's company, the
 * task's own company, its priority and its task group, and writing them to named bookmarks. Each
 * task item then becomes a row of the "Tasks" bookmark table before the document is saved. A
 * missing task returns an empty string before any document is made.
 */
using System.Data;
using DocumentHelper;
using DocumentHelper.DevEx;

namespace jalvoTra.DocumentGenerator
{
    public class TaskGenerator
    {
        public string PrintInternal(int recID, string rectypename, int taskId, DocumentFormatExt extension)
        {

            DataTable dataTable = MDIMain.GetDataTable(@"select * from Tasks with (nolock) where ID =  " + taskId);
            if (dataTable.Rows.Count <= 0)
            {
                return "";
            }
            DataRow taskRow = dataTable.Rows[0];

            // The responsible employee is found through the task's EmployeeID. That employee's
            // Company decides the logo and every "my"-prefixed bookmark, while the task's own
            // Company names the file and fills "company".
            string sqlquery = @"select e.Company , e.Name from Employees e with (nolock) ";
            sqlquery += @"inner join  Tasks t with (nolock) on t.EmployeeID = e.ID  where  t.[ID] = " + taskId;
            DataRow employeeRow = MDIMain.GetDataTable(sqlquery).Rows[0];

            DataRow myCompany = MDIMain.GetDataTable(@"select * from Companies with (nolock) where ID =  " + (int)employeeRow["Company"]).Rows[0];
            DataRow myTaskCompany = MDIMain.GetDataTable(@"select * from Companies with (nolock) where ID =  " + (int)taskRow["Company"]).Rows[0];
            DataRow priorityRow = MDIMain.GetDataTable(@"select * from TaskPriorities with (nolock) where ID =  " + (int)taskRow["PriorityID"]).Rows[0];
            DataRow taskGroupRow = MDIMain.GetDataTable(@"select * from TaskGroups with (nolock) where ID =  " + (int)taskRow["TaskGroupID"]).Rows[0];

            var document = DocumentCommon.CreateDocumentFromRecId(recID);
            document.LogoFilePath = DocumentCommon.GetLogoPath((int)myCompany["ID"]);
            document.FileName = DocumentCommon.GenerateFileName(rectypename, myTaskCompany["Name"].ToString(), taskId);
            document.TempFileDelete = true;
            var bookmarks = new System.Collections.Generic.List<Bookmark>();
            document.Bookmarks = bookmarks;

            DocumentCommon.CreateBookmark("TaskID", taskRow["ID"].ToString(), bookmarks);
            DocumentCommon.CreateBookmark("responsible", employeeRow["Name"].ToString(), bookmarks);
            DocumentCommon.CreateBookmark("company", myTaskCompany["Name"].ToString(), bookmarks);
            DocumentCommon.CreateBookmark("priority", priorityRow["Name"].ToString(), bookmarks);
            DocumentCommon.CreateBookmark("taskgroup", taskGroupRow["Name"].ToString(), bookmarks);
            DocumentCommon.CreateBookmark("name", taskRow["Name"].ToString(), bookmarks);
            // Description is passed through ConvertHtmlToPlainText before it fills the bookmark,
            // and each item comment below gets the same treatment.
            DocumentCommon.CreateBookmark(
                "description",
                DocumentConverter.ConvertHtmlToPlainText(taskRow["Description"].ToString()),
                bookmarks);
            // Created and Lastedit go through Helper.GetFormattedDateTimeText, while the user
            // columns are written as plain text.
            DocumentCommon.CreateBookmark("created", Helper.GetFormattedDateTimeText(taskRow, "Created"),
                bookmarks);
            DocumentCommon.CreateBookmark("createdUser", Helper.GetText(taskRow, "CreatedUser"), bookmarks);
            DocumentCommon.CreateBookmark("lasteditUser", Helper.GetText(taskRow, "LastEditUser"), bookmarks);
            DocumentCommon.CreateBookmark("lastedit", Helper.GetFormattedDateTimeText(taskRow, "Lastedit"),
                bookmarks);
            DocumentCommon.CreateBookmark("mycompanyname", myCompany["Name"].ToString(), bookmarks);
            DocumentCommon.CreateBookmark("mystreet", Helper.GetText(myCompany, "Street"), bookmarks);
            DocumentCommon.CreateBookmark("myhousenumber", Helper.GetText(myCompany, "HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("mypostalcode", Helper.GetText(myCompany, "PostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("mydistrictname", Helper.GetText(myCompany, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("mycontactperson", Helper.GetText(myCompany, "ContactPerson"), bookmarks);
            DocumentCommon.CreateBookmark("myphone", Helper.GetText(myCompany, "Phone"), bookmarks);
            DocumentCommon.CreateBookmark("myemail", Helper.GetText(myCompany, "Email"), bookmarks);
            DocumentCommon.CreateBookmark("mycvr", Helper.GetText(myCompany, "Cvr"), bookmarks);
            // loginname carries the task employee's name, the same value as responsible, not the
            // logged-in user's name.
            DocumentCommon.CreateBookmark("loginname", employeeRow["Name"].ToString(), bookmarks);

            // Item rows keep the query's order, one table row per item. A task without items still
            // gets the table, just empty.
            var taskItems = MDIMain.GetDataTable(
                "select Comment,SentTo,Lastedit,LasteditUser from TaskItems with (nolock) where TaskID =  " + taskId);
            var table = new BookmarkTable();
            table.TableName = "Tasks";

            foreach (DataRow dr in taskItems.Rows)
            {
                var bookmarkRow = new BookmarkRow();

                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineComment",
                    Value = DocumentConverter.ConvertHtmlToPlainText(Helper.GetText(dr, "Comment"))
                });
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineLastedit",
                    Value = Helper.GetFormattedDateTimeText(dr, "Lastedit")
                });
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineSentTo",
                    Value = Helper.GetText(dr, "SentTo")
                });
                // An item with a blank LasteditUser falls back to the responsible employee's name.
                var lineLastEditUser = Helper.GetText(dr, "LasteditUser");
                if (string.IsNullOrWhiteSpace(lineLastEditUser))
                    lineLastEditUser = employeeRow["Name"].ToString();
                bookmarkRow.Bookmarks.Add(new Bookmark
                {
                    Name = "lineLasteditUser",
                    Value = lineLastEditUser
                });

                table.BookmarkRows.Add(bookmarkRow);
            }

            document.BookmarkTables.Add(table);

            return DocumentCommon.SaveDocument(document, extension);
        }
    }
}
