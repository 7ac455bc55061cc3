/*
 * Holds one operator's contract settings. These are the ContractProvider, two status ids, which
 * SignerType comes first, an EmployeeSigner flag, an account id, a base URL, a nullable
 * TokenUpdated time and audit fields.
 */
using OfferSystem.Contracts.Enums;
using System;

namespace OfferSystem.Contracts.DTOs
{
    public class WhitelabelContractConfigDTO
    {        
        public int WLOperatorId { get; set; }
        /// <summary>
        /// Provider defaults to ContractProvider.UNKNOWN (0) when unset.
        /// </summary>
        public ContractProvider Provider { get; set; } 
        public int SentStatusId { get; set; }        
        public int SignedStatusId { get; set; }
        /// <summary>
        /// SignerType has no member with value 0, so an unset FirstSignerType matches neither
        /// CUSTOMER nor WHITELABEL.
        /// </summary>
        public SignerType FirstSignerType { get; set; }
        public bool EmployeeSigner { get; set; }
        public string AccountId { get; set; }
        public string BaseUrl { get; set; }
        public DateTime? TokenUpdated { get; set; }
        public DateTime? TombStone { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
