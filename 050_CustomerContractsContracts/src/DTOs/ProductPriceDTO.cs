/*
 * Carries one price row for a product and communication area, with its PriceGroup level, optional
 * company and service code, an integer Included value, optional start and tombstone dates, and
 * audit fields.
 */
using System;
using CustomerContracts.Contracts.Enums;

namespace CustomerContracts.Contracts.DTOs
{
	public class ProductPriceDTO
	{
		public virtual int Id { get; set; }
		public virtual int ProductId { get; set; }
		public virtual int CommunicationAreaId { get; set; }
		public virtual decimal Price { get; set; }
		/// <summary>
		/// PriceGroup defaults to Standard, its zero value, when not set.
		/// </summary>
		public virtual PriceGroup PriceGroup { get; set; }		
		public virtual int? CompanyId { get; set; }
		public virtual int CompanyGroup { get; set; }
		public virtual int Included { get; set; }
		public virtual int? ServiceCodeId { get; set; }
		public virtual DateTime? StartDate { get; set; }
		public virtual DateTime? TombStone { get; set; }
		public virtual DateTime? Created { get; set; }
		public virtual string CreatedUser { get; set; }
		public virtual DateTime? LastEdit { get; set; }
		public virtual string LastEditUser { get; set; }
		public virtual CompanyDTO Company { get; set; }
		public virtual CommunicationAreaDTO CommunicationArea { get; set; }
	}
}
