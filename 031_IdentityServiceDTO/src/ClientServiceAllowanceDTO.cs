/*
 * Record pairing a ClientSecret string with a Service string, plus audit fields. LastEdit is
 * nullable, so a record that was never edited can carry null there.
 */
using System;

namespace IdentityService.DTO
{
    public class ClientServiceAllowanceDTO
    {
        public int ID { get; set; }
        public string ClientSecret { get; set; }
        public string Service { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
