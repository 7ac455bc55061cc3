/*
 * Fills a standard letter for a task. The addressee is the company given by companyID, the sender
 * is the company of the logged-in employee, and the caller supplies the headline and body text.
 * The document comes from the template for recID. Its file name is built from the record type
 * name, the addressee's name and the task ID, and SaveDocument writes it in the chosen format.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DocumentHelper;

namespace jalvoTra.DocumentGenerator
{
    public class TaskStandardLetter
    {
        public string PrintInternal(int recID, int taskID, string rectypename, string headline, string content, int companyID, DocumentFormatExt extension)
        {
            // comp is the addressee. Its ID also picks the logo passed to GetLogoPath.
            var dtcomp = MDIMain.GetDataTable("select * from companies with (nolock) where ID =  " + companyID);
            // An unknown companyID returns no rows, so Rows[0] throws IndexOutOfRangeException
            // before a document is created.
            var comp = dtcomp.Rows[0];
            DataRow employee = null;

            var document = DocumentCommon.CreateDocumentFromRecId(recID);
            document.LogoFilePath = DocumentCommon.GetLogoPath(Helper.GetInt(comp, "ID"));
            document.FileName = DocumentCommon.GenerateFileName(rectypename, comp["Name"].ToString(), taskID);
            document.TempFileDelete = true;
            // The sender comes from the logged-in user, not from the task. Two users printing the
            // same task therefore get different Operator and Footer bookmarks.
            var dtemployee = MDIMain.GetDataTable("select * from Employees with (nolock) where [ID] =  " + Helper.loginResult.UserLogin.ID);
            if (dtemployee.Rows.Count > 0)
                employee = dtemployee.Rows[0];
            var company = MDIMain.GetDataTable("select * from Companies with (nolock) where [ID] =  " + employee["Company"]).Rows[0];

            //Generate bookmarks
            var bookmarks = new List<Bookmark>();
            document.Bookmarks = bookmarks;
            DocumentCommon.CreateBookmark("CompanyName", Helper.GetText(comp, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("CompanyStreet", Helper.GetText(comp, "Street"), bookmarks);
            DocumentCommon.CreateBookmark("CompanyHouseNumber", Helper.GetText(comp, "HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("CompanyZipCode", Helper.GetText(comp, "PostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("CompanyCity", Helper.GetText(comp, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("CompanyContact", Helper.GetText(comp, "ContactPerson"), bookmarks);
            // Uses today's date in the current culture's long format.
            DocumentCommon.CreateBookmark("DocumentDate", DateTime.Today.ToLongDateString(), bookmarks);
            DocumentCommon.CreateBookmark("TaskID", taskID.ToString(), bookmarks);
            DocumentCommon.CreateBookmark("OperatorName", Helper.GetText(company, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorCity", Helper.GetText(company, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorPhone", Helper.GetText(company, "Phone"), bookmarks);
            DocumentCommon.CreateBookmark("OperatorEmail", Helper.GetText(company, "Email"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorName", Helper.GetText(company, "Name"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorStreet", Helper.GetText(company, "Street"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorHouseNumber", Helper.GetText(company, "HouseNumber"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorZipCode", Helper.GetText(company, "PostalCode"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorCity", Helper.GetText(company, "DistrictName"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorCVR", Helper.GetText(company, "Cvr"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorPhone", Helper.GetText(company, "Phone"), bookmarks);
            DocumentCommon.CreateBookmark("FooterOperatorEmail", Helper.GetText(company, "Email"), bookmarks);
            // headline and content pass unchanged into Headline and StandardText.
            DocumentCommon.CreateBookmark("Headline", headline, bookmarks);
            DocumentCommon.CreateBookmark("StandardText", content, bookmarks);

            return DocumentCommon.SaveDocument(document, extension);
        }
    }
}
