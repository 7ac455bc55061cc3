/*
 * Maps a product to an extension type within one operator, with audit fields; LastEdit is
 * nullable, so a row that was never edited can have none.
 */
using System;

namespace CustomerContracts.Contracts.DTOs
{
	public class ExtensionProductTypeDTO
	{
		public virtual int Id { get; set; }
		public virtual int WLOperatorId { get; set; }
		public virtual int ProductId { get; set; }
		public virtual int ExtensionTypeId { get; set; }
		public virtual DateTime Created { get; set; }
		public virtual string CreatedUser { get; set; }
		public virtual DateTime? LastEdit { get; set; }
		public virtual string LastEditUser { get; set; }
	}
}
