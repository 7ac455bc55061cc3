/*
 * Carries a company's identity, operator id, address and contact details.
 */
using System;

namespace CustomerContracts.Contracts.DTOs
{
    public class CompanyDTO
    {
        public virtual int Id { get; set; }
        public virtual int WLOperatorId { get; set; }
        public virtual string Name { get; set; }
        public virtual string CVR { get; set; }
        public virtual string Street { get; set; }
        public virtual string HouseNumber { get; set; }
        public virtual string PostalCode { get; set; }
        public virtual string DistrictName { get; set; }
        public virtual string Country { get; set; }
        public virtual string ContactPerson { get; set; }
        public virtual string Email { get; set; }
        public virtual string Phone { get; set; }
        /// <summary>
        /// Closed is nullable, so a company can have no closing date at all; when set, it is a
        /// point in time rather than a flag.
        /// </summary>
        public virtual DateTime? Closed { get; set; }
    }
}
