/*
 * Holds one stored token and refresh token for a WLOperatorId, with the token's expiry and audit
 * fields for creation and last edit.
 */
using System;

namespace CloudFactorySystem.Contracts.DTOs
{
    public class CloudFactoryTokenDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public string Token { get; set; }
        public string RefreshToken { get; set; }
        public string PartnerId { get; set; }
        public DateTime ExpirationDate { get; set; }
        /// <summary>
        /// Nullable, unlike ExpirationDate, so it can be left unset.
        /// </summary>
        public DateTime? TokenLastRefreshed { get; set; }

        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
