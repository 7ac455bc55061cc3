/*
 * Shared helpers for documents built from templates stored in the database: template lookup by
 * RecId or name, logo resolution and caching on disk, bookmark creation, and turning a filled
 * Document into bytes or a saved file. A generator calls CreateDocumentFromRecId, sets
 * LogoFilePath from GetLogoPath, adds bookmarks with CreateBookmark and finishes with
 * SaveDocument, which renders through DocumentService and writes to the path from
 * DocumentFileHelper. Most queries filter by the operator id (WLOperatorId) from
 * Helper.loginResult, so a completed login is needed before these helpers run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Autofac;
using DependencyInjection;
using DocumentHelper;
using DocumentHelper.DevEx;
using DocumentTemplate = DocumentHelper.DocumentTemplate;
using Telerik.WinControls;
using Translations;

namespace jalvoTra.DocumentGenerator
{
    public class DocumentCommon
    {

        /// <summary>
        /// Process-wide static flag; setting it affects every reader in the same application
        /// domain.
        /// </summary>
        private static bool legacyTelerikMode = false;
        public static bool LegacyTelerikMode
        {
            get { return legacyTelerikMode; }
            set { legacyTelerikMode = value; }
        }


        /// <summary>
        /// Appends without checking for an existing name, so two calls with one name leave two
        /// bookmarks.
        /// </summary>
        public static void CreateBookmark(string name, string value, List<Bookmark> bookmarks)
        {
            bookmarks.Add(new Bookmark { Name = name, Value = value });
        }

        /// <summary>
        /// Returns the path of a logo file cached beside the executable, or null when no logo id is
        /// found, the attached-file row is missing for the operator, or the bytes cannot be loaded.
        /// </summary>
        public static string GetLogoPath(int companyID, string logoName)
        {
            int fileID = GetFileID(companyID, logoName);
            string logoPath = null;

            if (fileID != -1)
            {
                string sql = "SELECT FileName, LastEdit, Description FROM jalvoTraAttachedFiles WITH (nolock) WHERE Id = " + fileID;

                sql += " AND WlOperatorId = " + Helper.loginResult.System.WLOperatorId;

                DataTable dt = MDIMain.GetDataTable(sql);

                if (dt.Rows.Count <= 0)
                    return null;

                var reg = IOC.diContainer.Resolve<IRegistryHandler>();

                // A single registry value holds the LastEdit stamp for all logos, so alternating
                // between logos with different stamps rewrites the cached file each time.
                string lastEditToUse = reg.GetValue("LastEditLogo", "");
                string lastEditFromDb = dt.Rows[0]["LastEdit"].ToString();
                string fileName = dt.Rows[0]["FileName"].ToString();

                string mainDir = DocumentCommon.GetMainDir() + "\\" + fileName;
                logoPath = mainDir;

                // The file is rewritten when no stamp is stored yet, the database stamp differs,
                // or the file is gone; otherwise the existing file is reused.
                bool shouldSaveLogo = lastEditToUse == "" || lastEditFromDb != lastEditToUse || !File.Exists(mainDir);

                if (shouldSaveLogo)
                {
                    reg.SetValue("LastEditLogo", lastEditFromDb);

                    byte[] fileBytes = GetLogoBytes(fileID, Helper.loginResult.System.WLOperatorId);
                    if (fileBytes != null)
                    {
                        File.WriteAllBytes(mainDir, fileBytes);
                    }
                    else
                        return null;
                }
            }

            return logoPath;
        }

        public static string GetLogoPath(int companyID)
        {
            return GetLogoPath(companyID, null);
        }

        /// <summary>
        /// Returns the attached-file id of a logo, or -1 for none. With a logo name, only the
        /// company's logo of that name counts; without one, the company's logo row is used and,
        /// failing that, the operator's row named whitelabelLogo.
        /// </summary>
        private static int GetFileID(int companyID, string logoName)
        {
            int fileID = 509; //default logo

            string sqlGetFileId = "SELECT Logo_ERPAttachedFileID FROM CompanyLogos WITH (nolock) where Company = " + companyID;

            //Select correct logo (dinamic naming)
            if (!string.IsNullOrWhiteSpace(logoName))
            {
                sqlGetFileId += " AND Name = @logoName";
                fileID = -1;
            }

            DataTable dt = string.IsNullOrWhiteSpace(logoName) ? MDIMain.GetDataTable(sqlGetFileId) : MDIMain.GetDataTable(sqlGetFileId, "@logoName", logoName);

            DataRow dr = null;
            // Only the first returned row is considered when a company has several logo rows.
            if (dt.Rows.Count > 0)
                dr = dt.Rows[0];

            if (dr != null && !dr.IsNull("Logo_ERPAttachedFileID"))
            {
                fileID = (int)dr["Logo_ERPAttachedFileID"];
            }
            else
            {
                //No Logo -> use default

                if (string.IsNullOrWhiteSpace(logoName))
                {
                    string sql = @"SELECT Logo_ERPAttachedFileID FROM CompanyLogos (NOLOCK) WHERE Name LIKE 'whitelabelLogo' AND WLOperatorId = @wlOperatorId";
                    dt = MDIMain.GetDataTable(sql, "@wlOperatorId", Helper.loginResult.System.WLOperatorId);

                    if (dt.Rows.Count > 0 && !dt.Rows[0].IsNull("Logo_ERPAttachedFileID"))
                    {
                        fileID = (int)dt.Rows[0]["Logo_ERPAttachedFileID"];
                    }
                    else
                        fileID = -1;
                }
                else
                    fileID = -1;
            }

            // There is no logo
            return fileID;
        }

        /// <summary>
        /// Loads the stored bytes of one attached file of the operator; a Description of
        /// "compressedfile" marks bytes that go through Helper.Decompress first. Returns null when
        /// the row or its bytes are missing.
        /// </summary>
        private static byte[] GetLogoBytes(int fileID, int wlOperatorId)
        {

            string sql = @"SELECT FileNameBytes, Description FROM jalvoTraAttachedFiles WITH (nolock) WHERE Id = @fileID AND WlOperatorId = @wlOperatorId";

            DataTable dt = MDIMain.GetDataTable(sql, "@fileID", "@wlOperatorId", fileID, wlOperatorId);

            if (dt.Rows.Count > 0 && !dt.Rows[0].IsNull("FileNameBytes"))
            {
                byte[] byteArray;
                if (dt.Rows[0]["Description"].ToString().Equals("compressedfile"))
                {
                    byteArray = Helper.Decompress((byte[])dt.Rows[0]["FileNameBytes"]);
                }
                else
                    byteArray = (byte[])dt.Rows[0]["FileNameBytes"];

                return byteArray;
            }
            else
                return null;
        }

        /// <summary>
        /// Uses the same id lookup as GetLogoPath but returns the bytes without touching the disk
        /// or the registry.
        /// </summary>
        public static byte[] GetLogoBytes(int companyID, string logoName)
        {
            int fileID = GetFileID(companyID, logoName);

            if (fileID != -1)
            {
                return GetLogoBytes(fileID, Helper.loginResult.System.WLOperatorId);
            }
            else
                return null;

        }

        public static string GetMainDir()
        {
            // Directory of this assembly's file, used both for cached logos and as the fallback
            // output folder.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }



        /// <summary>
        /// Unlike CreateDocumentFromRecId, an unknown name throws from Rows[0] instead of returning
        /// null.
        /// </summary>
        public static Document CreateDocumentFromName(string name)
        {
            string sql = string.Format("SELECT Id FROM jalvoTraDocuments  WITH (NOLOCK) WHERE Name=@name AND WLOperatorID={0} ", Helper.loginResult.System.WLOperatorId.ToString());

            DataRow dr = MDIMain.GetDataTable(sql, "@name", name).Rows[0];
            return CreateDocument((int)dr["ID"]);
        }

        /// <summary>
        /// Returns null when the operator has no document with this RecId.
        /// </summary>
        public static Document CreateDocumentFromRecId(int recId)
        {
            string sql = String.Concat("SELECT Id FROM jalvoTraDocuments  WITH (NOLOCK) WHERE RecId=", recId, " AND WLOperatorID=", Helper.loginResult.System.WLOperatorId.ToString(), " ");

            DataTable dt = MDIMain.GetDataTable(sql);

            if (dt.Rows.Count > 0)
            {
                return CreateDocument((int)dt.Rows[0]["ID"]);
            }

            return null;
        }

        /// <summary>
        /// The main template goes first in Files, followed by its chain of trailing documents in
        /// link order.
        /// </summary>
        private static Document CreateDocument(int id)
        {
            var document = new Document(id);
            document.Files.Add(GetFile(id));

            AddTrailingDocument(id, document);
            return document;
        }

        /// <summary>
        /// Follows the TrailingDocument link recursively. The DocumentId check ends loops: when A
        /// links to B and B links back to A, B is added, then A is found already in Files and
        /// recursion stops.
        /// </summary>
        private static void AddTrailingDocument(int documentId, Document document)
        {
            DataTable dtTraillingDoc = MDIMain.GetDataTable(string.Format("SELECT a.Id From jalvoTraDocuments a with (nolock) INNER JOIN jalvoTraDocuments b with (nolock) ON a.Id =b.TrailingDocument where b.Id={0} ", documentId));

            if (dtTraillingDoc.Rows.Count > 0)
            {
                DataRow dr = dtTraillingDoc.Rows[0];
                if (!dr.IsNull("Id"))
                {
                    int trailingDocId = (int)dr["Id"];
                    // A trailing template without an attached file is reported through
                    // Helper.ShowException and the chain stops there; the document keeps the files
                    // added so far.
                    try
                    {
                        DocumentTemplate templateFile = GetFile(trailingDocId);
                        if (document.Files.Where(x => x.DocumentId == templateFile.DocumentId).Count() == 0)
                        {
                            document.Files.Add(templateFile);
                            AddTrailingDocument(trailingDocId, document);
                        }
                    }
                    catch (Exception fileNotFoundException)
                    {
                        //file no found for "Betingelser", replace with valid ERPDocument that has a file attached
                        FileNotFoundException myException = new FileNotFoundException("The document 'Betingelser' could not be found. Contact your Administrator to get it added to ERPDocuments");
                        Helper.ShowException(myException, fileNotFoundException.ToString());

                    }
                }
            }
        }

        /// <summary>
        /// Throws NullReferenceException naming the RecID when the document has no attached file;
        /// only the first row is read.
        /// </summary>
        private static DocumentTemplate GetFile(int documentId)
        {
            DocumentTemplate documentTemplate = new DocumentTemplate();
            string sql = string.Format("SELECT AttFile.* FROM jalvoTraDocuments doc WITH (NOLOCK) INNER JOIN jalvoTraAttachedFiles AttFile ON AttFile.ID = doc.Document_ERPAttachedFileID  WHERE doc.Id = {0}", documentId);

            DataTable dt = MDIMain.GetDataTable(sql);

            if (dt.Rows.Count == 0)
            {
                DataRow dRow = MDIMain.GetDataTable(string.Format("SELECT RecID FROM jalvoTraDocuments  WITH (NOLOCK) WHERE ID={0} ", documentId)).Rows[0];
                throw new NullReferenceException(string.Format("No file attached to ERPDocument with RecId: '{0}', add document and try again.", dRow["RecID"]));
            }

            DataRow dr = dt.Rows[0];

            documentTemplate.DocumentId = documentId;
            documentTemplate.Filename = (string)dr["FileName"];
            documentTemplate.Data = (byte[])dr["FileNameBytes"];
            return documentTemplate;
        }

        /// <summary>
        /// Unlike CreateDocument below, this lets a NotSupportedException from DocumentService
        /// reach the caller.
        /// </summary>
        public static byte[] GenerateDocument(Document document, DocumentFormatExt format)
        {
            return new DocumentService().CreateDocument(document, format);

        }

        /// <summary>
        /// Returns the written path, or an empty string for an unsupported format; other exceptions
        /// reach the caller.
        /// </summary>
        public static string SaveDocument(Document document, DocumentFormatExt format)
        {
            try
            {
                // The bytes are null when the format is unsupported; an empty string is then
                // returned.
                byte[] fileContents = CreateDocument(document, format);
                if (fileContents == null)
                    return "";
                // The path can differ from the document's name when a file already exists there,
                // as decided by DocumentFileHelper.CreateOutputFilePath.
                string outputFilePath = DocumentFileHelper.CreateOutputFilePath(document, format);
                File.WriteAllBytes(outputFilePath, fileContents);
                return outputFilePath;
            }
            catch (NotSupportedException)
            {
                return "";
            }
        }

        /// <summary>
        ///  Generate Document as bytes
        /// </summary>
        /// <param name="document"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static byte[] CreateDocument(Document document, DocumentFormatExt format)
        {
            try
            {
                return new DocumentService().CreateDocument(document, format);
            }
            catch (NotSupportedException)
            {
                return null;
            }
        }

        /// <summary>
        /// True when the operator has a document with this RecId that has an attached file joined
        /// to it.
        /// </summary>
        public static bool DoesDocumentExist(int recId)
        {
            string sql = "SELECT attch.[FileName] FROM jalvoTraAttachedFiles attch WITH (NOLOCK) ";

            sql += "INNER JOIN jalvoTraDocuments doc WITH (NOLOCK) ON attch.ID = doc.Document_ERPAttachedFileID WHERE doc.WLOperatorID = " + Helper.loginResult.System.WLOperatorId;
            sql += " AND doc.RecId = " + recId;

            return MDIMain.GetDataTable(sql).Rows.Count > 0;
        }


        public static string GenerateFileName(string documentTypeName, string companyName, int recordId)
        {
            // For type "Invoice", company "X" and id 42, with translations that return their
            // input, the name is "Invoice to X - 42" before Helper.GetValidFileName cleans it.
            return Helper.GetValidFileName(Translation.GetTranslation(documentTypeName) + " " + Translation.GetTranslation("to").ToLower() + " " + companyName + " - " + recordId);

        }

        public static byte[] ImageToByteArray(System.Drawing.Image img)
        {
            // Encodes as PNG whatever the image's own format; the caller keeps ownership of img
            // and disposes it.
            using (var stream = new MemoryStream())
            {
                img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                byte[] bytes = stream.ToArray();
                stream.Close();
                stream.Dispose();
                return bytes;
            }
        }
    }
}
