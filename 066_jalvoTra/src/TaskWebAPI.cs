/*
 * Uploads files as attachments to a task through a REST client whose base route is fixed at
 * construction. UploadAttachments passes the files one at a time to UploadAttachment. That method
 * checks each file, shows a message box when the file is locked or too large, and otherwise
 * streams it through UploadFile. The returned ID is then added, with the file path, to the main
 * window's attachment list.
 */
using jalvoTra.Classes;
using BackendService.WCF.Client;
using BackendService.WCF.Client.Impl;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;

namespace jalvoTra
{
    class TaskWebAPI : ITaskWebAPI
    {
        private readonly WCFRestClient taskService;

        /// <summary>
        /// The debug argument is not used; the endpoint is always the one under the ApiProdURL setting.
        /// </summary>
        public TaskWebAPI(bool debug)
        {
            taskService = new WCFRestClient(Helper.AccessToken, Helper.ApiProdURL, "/api/TaskWebAPI/Attachments/v2/");
        }
        public async Task UploadAttachments(int taskID, string[] files, bool ignoreFileSize)
        {
            // Each upload is awaited before the next starts, so files go up in order; an exception
            // from one upload ends the loop and skips the remaining files.
            foreach (var file in files)
            {
                await UploadAttachment(taskID, file, ignoreFileSize);
            }
        }
        public async Task UploadAttachment(int taskID, string file, bool ignoreFileSize)
        {
            if (file.IsFileLocked())
            {
                RadMessageBox.Show(Translations.Translation.GetTranslation("File is already locked by another process:") + System.Environment.NewLine + file, "Error",
                    MessageBoxButtons.OK, RadMessageIcon.Exclamation);
            }
            else if (!ignoreFileSize && AttachmentParameter.IsMaxFileSizeExceeding(10, file))
            {
                AttachmentParameter.ShowMsgFileSizeExceeding(file, "10MB", null);
            }
            else
            {
              
                int fileID = await UploadFile(taskID, file);
                jalvoTra.RadMain.Instance.AddFileToAttachmentList(fileID, file);
            }
        }
        private async Task<int> UploadFile(int taskID, string file)
        {
            using (Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                string fileName = Path.GetFileName(file);

                // The @taskid and @filename placeholders in the relative path are paired by name
                // with these parameters.
                List<ServiceParameter> parameters = new List<ServiceParameter>
                {
                    new ServiceParameter("@taskid", taskID.ToString()),
                    new ServiceParameter("@filename", fileName),
                };
                var result = await taskService.CallService("UploadAttachment?tid=@taskid&fn=@filename", parameters, stream);
                // The service reply must be the new file ID as text. int.Parse throws on anything
                // else, and that exception reaches the caller before the attachment list is
                // touched.
                return int.Parse(result);
            }
        }

    }
}
