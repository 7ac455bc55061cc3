/*
 * Pairs an operator id with a product group id, with audit fields; Created is required while
 * LastEdit is nullable.
 */
using System;

namespace CustomerContracts.Contracts.DTOs
{
    public class WLSummarySettingDTO
    {
        public virtual int Id { get; set; }
        public virtual int WLOperatorId { get; set; }
        public virtual int ProductGroupId { get; set; }
        public virtual DateTime Created { get; set; }
        public virtual string CreatedUser { get; set; }
        public virtual DateTime? LastEdit { get; set; }
        public virtual string LastEditUser { get; set; }
    }
}
