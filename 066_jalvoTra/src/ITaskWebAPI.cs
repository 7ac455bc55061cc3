/*
 * Uploads one file or several to a task by ID, with ignoreFileSize false by default.
 */
using System.Threading.Tasks;

namespace jalvoTra
{
    interface ITaskWebAPI
    {
        Task UploadAttachments(int taskID, string[] files, bool ignoreFileSize = false);
        Task UploadAttachment(int taskID, string file, bool ignoreFileSize = false);
    }
}
