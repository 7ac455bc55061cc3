/*
 * Repository contract for task attachments: list per task, fetch one, create from a file path, and
 * delete by attachment id. Each call is asynchronous, scoped by operator id and wrapped in a
 * ResponseDTO.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Interfaces.Repositories
{
    public interface ITaskAttachmentRepository
    {
        Task<ResponseDTO<List<TaskAttachmentDTO>>> GetAttachments(int wlOperatorId, int taskId);
        Task<ResponseDTO<TaskAttachmentDTO>> GetAttachment(int wlOperatorId, int attachmentId);
        /// <summary>
        /// Creation returns an int inside the response rather than a full attachment DTO.
        /// </summary>
        Task<ResponseDTO<int>> CreateAttachment(int wlOperatorId, int taskId, string filePath);
        Task<ResponseDTO> DeleteAttachment(int wlOperatorId, int attachmentId);
    }
}
