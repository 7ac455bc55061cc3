/*
 * Describes a communication area for a product, price and company. It has a priority, a reflective
 * flag, and from and to zone sets that reference country codes.
 */
namespace ContractRating.Contracts.DTOs {
	using System.Collections.Generic;

	public class CommunicationAreaDTO {

		public int Id { get; set; }


		public int ProductId { get; set; }


		public int PriceId { get; set; }


		public int CompanyId { get; set; }


		public string Name { get; set; }

		public int Priority { get; set; }

		public bool IsReflective { get; set; }

        /// <summary>
        /// Both zone collections are virtual and not initialized here, so they may be null until
        /// filled.
        /// </summary>
        public virtual ICollection<CommunicationAreaFromZoneDTO> FromZones { get; set; }

        public virtual ICollection<CommunicationAreaToZoneDTO> ToZones { get; set; }
    }
}
