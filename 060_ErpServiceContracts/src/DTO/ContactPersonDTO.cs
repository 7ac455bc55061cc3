/*
 * Carries a contact person's name, phone number and email as plain strings.
 */
namespace ErpService.Contracts.DTO
{
    public class ContactPersonDTO
    {
        public string Name { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
    }
}
