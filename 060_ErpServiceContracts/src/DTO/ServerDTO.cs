/*
 * Describes one server: name, description, an active flag, seven further boolean flags, an
 * external IP string and manager login, password and port. ManagerPort is a string, not a number.
 */
namespace ErpService.Contracts.DTO
{
    public class ServerDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public bool IsSBC { get; set; }
        public bool IsFax { get; set; }
        public bool IsVM { get; set; }
        public bool IsSkib { get; set; }
        public bool IsWhitelabel { get; set; }
        public bool IsVoip { get; set; }
        public bool IsTest { get; set; }
        public string ExtIP { get; set; }
        public string ManagerLogin { get; set; }
        public string ManagerPassword { get; set; }
        public string ManagerPort { get; set; }
    }
}
