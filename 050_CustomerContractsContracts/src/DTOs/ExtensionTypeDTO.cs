/*
 * Names an extension type for one operator; Created and LastEdit are both nullable, unlike in
 * ExtensionProductTypeDTO.
 */
using System;

namespace CustomerContracts.Contracts.DTOs
{
	public class ExtensionTypeDTO
	{
		public virtual int Id { get; set; }
		public virtual int WLOperatorId { get; set; }
		public virtual string Name { get; set; }
		public virtual DateTime? Created { get; set; }
		public virtual string CreatedUser { get; set; }
		public virtual DateTime? LastEdit { get; set; }
		public virtual string LastEditUser { get; set; }
	}
}
