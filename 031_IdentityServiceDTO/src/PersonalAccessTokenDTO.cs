/*
 * Personal access token record: a Guid TokenID and a hashed string form, the owning employee,
 * company and white-label operator IDs, the claims it carries, its expiry, and audit fields.
 */
using System;
using System.Collections.Generic;

namespace IdentityService.DTO
{
    public class PersonalAccessTokenDTO
    {
        /// <summary>
        /// Claims starts as an empty list, so claims can be added straight away; every other
        /// property stays at its default.
        /// </summary>
        public PersonalAccessTokenDTO()
        {
            Claims = new List<PersonalAccessTokenClaimDTO>();
        }

        public int ID { get; set; }
        public string HashedTokenID { get; set; }
        public Guid TokenID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int EmployeeID { get; set; }
        public int CompanyID { get; set; }
        public int WLOperatorID { get; set; }
        public List<PersonalAccessTokenClaimDTO> Claims { get; set; }
        public DateTime ExpirationDate { get; set; }
        /// <summary>
        /// Expired is stored separately from ExpirationDate; this type does not derive one from the
        /// other.
        /// </summary>
        public bool Expired { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
    }
}
