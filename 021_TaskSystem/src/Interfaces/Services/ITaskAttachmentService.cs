/*
 * Service contract for task attachments with the same signatures as ITaskAttachmentRepository,
 * exposing the DTOs directly to callers: list, fetch, create from a file path, and delete.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Interfaces.Services
{
    public interface ITaskAttachmentService
    {
        Task<ResponseDTO<List<TaskAttachmentDTO>>> GetAttachments(int wlOperatorId, int taskId);
        Task<ResponseDTO<TaskAttachmentDTO>> GetAttachment(int wlOperatorId, int attachmentId);
        Task<ResponseDTO<int>> CreateAttachment(int wlOperatorId, int taskId, string filePath);
        Task<ResponseDTO> DeleteAttachment(int wlOperatorId, int attachmentId);
    }
}
