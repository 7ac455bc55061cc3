/*
 * Declares asynchronous calls linking tasks to TFS work items. Creation, id lookup and SyncTFS
 * yield a nullable int, the link checks, SyncIPO and the comment sync yield bool, and CheckTFSTask
 * yields a TFSWorkItem.
 */
using System.Threading.Tasks;
using TFSSync.Contracts.DTOs;

namespace ApiClients.TFSSyncAPI
{
    public interface ITFSTaskService
    {
        Task<int?> CreateTask(Task2TFSItemDTO taskDTO);
        Task<int?> GetTFSIdByTaskId(int taskId, int wlOperatorId);
        Task<bool> CheckTFSIdIfLinkedToIPO(int TFSId);
        Task<bool> CheckTaskIdIfLinkedToTFSbyWL(int taskId, int wlOperatorID);
        Task<bool> SyncIPO(WorkItemUpdateDTO update);
        Task<int?> SyncTFS(int taskID, int wloperatorid);
        Task<bool> SyncCommentToTfs(int taskId, int commentId);
        Task<TFSWorkItem> CheckTFSTask(int taskId);
    }
}
