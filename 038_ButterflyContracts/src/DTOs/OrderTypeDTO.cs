/*
 * Data shape of an order type. It holds an owning WLOperatorId, a name, optional ids of a wizard
 * head and of order and offer documents in plain and leasing variants, a ForceOrderFlow flag and
 * audit fields.
 */
using System;

namespace Butterfly.Contracts.DTOs
{
    public class OrderTypeDTO
    {
        public int Id { get; set; }

        public int WLOperatorId { get; set; }

        public string Name { get; set; }

        public int? OrderWizardHeadId { get; set; }

        public int? OrderDocumentId { get; set; }

        public int? OrderLeasingDocumentId { get; set; }

        public int? OfferDocumentId { get; set; }

        public int? OfferLeasingDocumentId { get; set; }

        /// <summary>
        /// ForceOrderFlow is non-nullable, so it is false when not set.
        /// </summary>
        public bool ForceOrderFlow { get; set; }

        public DateTime? Created { get; set; }

        public string CreatedUser { get; set; }

        public DateTime? LastEdit { get; set; }

        public string LastEditUser { get; set; }
    }
}
