/*
 * Contract for dialogs used from task details: editing comment or mail text, normalizing HTML, and
 * showing sync and TFS status for a task id.
 */
namespace TaskSystem.Interfaces
{
    public interface ITaskDetailDialogHandler
    {
        /// <summary>
        /// toemail, text and bemailsend are ref, so the edited values flow back to the caller
        /// alongside the bool result.
        /// </summary>
        bool EditText(int company, string subject, ref string toemail, string fromemail, string caption,
            bool isreadonly, ref string text, bool isNewText, string tasktDescription, string taskInformationID, string parentComment,
            ref bool bemailsend, int selectedRowId = -1, string programmname = null, bool maximized = false);

        string NormalizeHtml(string html);

        int ShowSyncTask(int taskId);

        bool ShowTFSTaskStatus(int taskId);

    }
}
