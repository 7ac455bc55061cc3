/*
 * Links a TemplateId to a ProductGroupId under one operator, with a LockTemplate flag and audit
 * fields. TemplateProductGroupSimpleDTO carries the same fields without the audit ones.
 */
using System;

namespace OfferSystem.Contracts.DTOs
{
    public class TemplateProductGroupDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int TemplateId { get; set; }
        public int ProductGroupId { get; set; }
        public bool LockTemplate { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
