/*
 * Carries one communication area: its product, price and company keys, name, priority, two flags,
 * an optional validity window, audit fields and two zone lists.
 */
using System;
using System.Collections.Generic;

namespace CustomerContracts.Contracts.DTOs
{
    public class CommunicationAreaDTO
    {
        public virtual int Id { get; set; }
        public virtual int ProductId { get; set; }
        public virtual int PriceId { get; set; }
        public virtual int CompanyId { get; set; }
        public virtual string Name { get; set; }
        public virtual int Priority { get; set; }
        public virtual bool IsReflective { get; set; }
        public virtual bool IsLocked { get; set; }
        /// <summary>
        /// Both dates are nullable, so an area can have no start bound, no end bound, or neither.
        /// </summary>
        public virtual DateTime? StartDate { get; set; }
        public virtual DateTime? EndDate { get; set; }
        public virtual DateTime? Created { get; set; }
        public virtual string CreatedUser { get; set; }
        public virtual DateTime? LastEdit { get; set; }
        public virtual string LastEditUser { get; set; }
        /// <summary>
        /// Each zone row points back to this area through CommunicationAreaId; neither list has an
        /// initializer, so both stay null until assigned.
        /// </summary>
        public virtual List<CommunicationAreaFromZoneDTO> FromZones { get; set; }
        public virtual List<CommunicationAreaToZoneDTO> ToZones { get; set; }

    }
}
