/*
 * Record linking a ClientSecretId to a FunctionId, with creation and last-edit audit fields.
 * LastEdit is not nullable, so if it is never set it holds DateTime.MinValue.
 */
using System;

namespace IdentityService.DTO
{
    public class ClientSecretFunctionDTO
    {
        public int Id { get; set; }
        public int ClientSecretId { get; set; }
        public int FunctionId { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }

        public DateTime LastEdit { get; set; }

        public string LastEditUser { get; set; }

    }
}
