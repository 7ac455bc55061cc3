using System;

namespace Mobiles.Contracts.DTOs
{
    /// <summary>
    /// A mobile subscription of a company. The members are virtual: the Mobiles part's
    /// presentation class overrides them to raise change notifications.
    /// </summary>
    public class MobileDTO
    {
        public virtual int Id { get; set; }
        public virtual int Company { get; set; }
        public virtual int Extension { get; set; }
        public virtual string MobileNumber { get; set; }
        public virtual int? EmployeeId { get; set; }
        public virtual string UserEmail { get; set; }
        public virtual DateTime Created { get; set; }
        public virtual DateTime? Closed { get; set; }
        public virtual MobileInvoiceDTO Invoice { get; set; }
    }
}
