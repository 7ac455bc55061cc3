/*
 * Gathers the inputs for creating a task from a template: operator and template IDs, tag
 * replacements, the creating user and an optional company.
 */
using System.Collections.Generic;

namespace ErpService.Contracts.DTO
{
    public class CreateTaskDTO
    {
        public int WLOperatorId { get; set; }

        public int TaskTemplateId { get; set; }

        /// <summary>
        /// Key-value pairs keep their order and allow repeated keys, unlike a dictionary.
        /// </summary>
        public List<KeyValuePair<string, string>> ReplaceTags { get; set; }

        public string CreatedUser { get; set; }

        public int? CompanyId { get; set; }
    }
}
