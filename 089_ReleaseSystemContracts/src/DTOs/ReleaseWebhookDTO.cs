/*
 * Links a software id to a pipeline id, with creation and last-edit times and the user names
 * recorded with each.
 */
using System;

namespace ReleaseSystem.Contracts.DTOs
{
    public class ReleaseWebhookDTO
    {
        public int Id { get; set; }

        public int SoftwareId { get; set; }

        public int PipelineId { get; set; }

        public DateTime Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime LastEdit { get; set; }

        public string LastEditUser { get; set; }
    }
}
