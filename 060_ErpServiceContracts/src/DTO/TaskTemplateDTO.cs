/*
 * Carries a task template's fields as plain settable properties, with priority and status typed by
 * the contract enums.
 */
using ErpService.Contracts.Enums;

namespace ErpService.Contracts.DTO
{
    public class TaskTemplateDTO
    {
        public int Id { get; set; }
        public string TemplateName { get; set; }
        public int TemplateId { get; set; }
        public int WLOperator { get; set; }
        public int Company { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int Employee { get; set; }
        /// <summary>
        /// Priority and Status default to zero when unset, which names no member of either enum
        /// because both start at one.
        /// </summary>
        public TaskPriority Priority { get; set; }
        public TaskStatus Status { get; set; }
        public int TaskGroup { get; set; }
        public string Note { get; set; }
        public bool SendEmailCopy { get; set; }
        public string CopyEmailAddress { get; set; }
    }
}
