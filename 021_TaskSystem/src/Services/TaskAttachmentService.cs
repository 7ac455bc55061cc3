/*
 * Passes attachment requests for a task straight through to the injected attachment repository.
 * Each call is awaited and its ResponseDTO is returned unchanged, so no validation, mapping or
 * error handling happens in this layer. Exceptions thrown by the repository propagate to the
 * caller through the await.
 */
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using TaskSystem.Interfaces.Repositories;
using TaskSystem.Interfaces.Services;
using TaskService.Contracts.DTOs;

namespace TaskSystem.Services
{
    public class TaskAttachmentService : ITaskAttachmentService
    {
        private readonly ITaskAttachmentRepository repository;

        public TaskAttachmentService(ITaskAttachmentRepository repository)
        {
            this.repository = repository;
        }

        public async Task<ResponseDTO<List<TaskAttachmentDTO>>> GetAttachments(int wlOperatorId, int taskId)
        {
            return await repository.GetAttachments(wlOperatorId, taskId);
        }
        public async Task<ResponseDTO<TaskAttachmentDTO>> GetAttachment(int wlOperatorId, int attachmentId)
        {
            return await repository.GetAttachment(wlOperatorId, attachmentId);
        }
        /// <summary>
        /// Only the filePath string is handed on; this method neither reads nor copies the file
        /// itself, and the int in the response comes from the repository.
        /// </summary>
        public async Task<ResponseDTO<int>> CreateAttachment(int wlOperatorId, int taskId, string filePath)
        {
            return await repository.CreateAttachment(wlOperatorId, taskId, filePath);
        }
        public async Task<ResponseDTO> DeleteAttachment(int wlOperatorId, int attachmentId)
        {
            return await repository.DeleteAttachment(wlOperatorId, attachmentId);
        }
    }
}
