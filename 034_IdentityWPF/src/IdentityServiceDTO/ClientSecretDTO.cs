using System;

namespace IdentityService.DTO
{
    /// <summary>
    /// A client of the identity service and the secret it identifies itself with; ShowAllFunctions
    /// lets it see every function rather than only those it has security for.
    /// </summary>
    public class ClientSecretDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Secret { get; set; }
        public string Description { get; set; }
        public bool ShowAllFunctions { get; set; }
        public DateTime? Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
