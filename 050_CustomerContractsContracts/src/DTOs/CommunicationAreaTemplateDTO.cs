/*
 * Carries a named, operator-scoped template with audit fields and its list of zone rows.
 */
using System;
using System.Collections.Generic;

namespace CustomerContracts.Contracts.DTOs
{
	public class CommunicationAreaTemplateDTO
	{
		public virtual int Id { get; set; }
		public virtual int WLOperatorId { get; set; }
		public virtual string Name { get; set; }
		public virtual DateTime Created { get; set; }
		public virtual string CreatedUser { get; set; }
		public virtual DateTime LastEdit { get; set; }
		public virtual string LastEditUser { get; set; }
		/// <summary>
		/// Zones stays null until assigned; each zone refers back here by TemplateId.
		/// </summary>
		public virtual List<CommunicationAreaTemplateZoneDTO> Zones { get; set; }

	}
}
