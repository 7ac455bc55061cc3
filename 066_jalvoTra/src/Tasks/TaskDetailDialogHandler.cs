/*
 * Implements ITaskDetailDialogHandler by opening WinForms dialogs. The two TFS services given to
 * the constructor are kept and handed to each task dialog, and each method turns the dialog's
 * result into a plain return value. Text editing and HTML conversion are forwarded to static
 * helpers.
 */
using System.Windows.Forms;
using TaskSystem.Interfaces;
using ApiClients.TFSSyncAPI;
using jalvoTra.TFS_API;
using DocumentHelper.DevEx;

namespace jalvoTra.Tasks
{
    /// <summary>
    /// An implementation of ITaskDetailDialogHandler using Windows Forms dialogs.
    /// </summary>
    public class TaskDetailDialogHandler : ITaskDetailDialogHandler
    {
        private readonly ITFSTaskService taskService;
        private readonly ITFSProjectService projectService;

        public TaskDetailDialogHandler(ITFSTaskService taskService, ITFSProjectService projectService)
        {
            this.taskService = taskService;
            this.projectService = projectService;
        }

        public bool EditText(int company, string subject, ref string toemail, string fromemail, string caption, bool isreadonly, ref string text,
            bool isNewText, string tasktDescription, string taskInformationID, string parentComment, ref bool bemailsend, int selectedRowId = -1,
            string programmname = null, bool maximized = false)
        {
            // Passes every argument straight through, with null in the slot between programmname
            // and maximized; the ref arguments are written back to the caller.
            return frmEditBox.EditText(company, subject, ref toemail, fromemail, caption, isreadonly, ref text, isNewText, tasktDescription, taskInformationID,
                parentComment, ref bemailsend, selectedRowId, programmname, null, maximized);
        }

        public string NormalizeHtml(string html)
        {
            return DocumentConverter.ConvertHtmlToPlainText(html);
        }

        public int ShowSyncTask(int taskId)
        {
            var dialog = new FrmTFSTask(taskId, taskService, projectService);
            var result = dialog.ShowDialog();
            // Any result other than OK, such as closing the window, yields 0, so callers get
            // NewTaskID only after confirmation.
            if (result != DialogResult.OK) { return 0; }

            return dialog.NewTaskID;
        }

        public bool ShowTFSTaskStatus(int taskId)
        {
            var dialog = new jalvoTra.TfsSync.frmTFSTaskCheck(taskId, taskService);
            var result = dialog.ShowDialog();
            // True only when the check dialog closes with DialogResult.OK.
            if (result != DialogResult.OK) { return false; }

            return true;
        }
    }
}
