/*
 * Records whether a company is marked for transfer, with an optional date and optional target id.
 */
using System;

namespace CompanyService.Contracts.DTOs
{
    public class CompanyTransferDTO
    {
        public int Id { get; set; }
        public int WLOperatorID { get; set; }
        public int CompanyID { get; set; }
        public bool Transfer { get; set; }
        public DateTime? TransferDate { get; set; }
        public int? TransferTo { get; set; }
    }
}
