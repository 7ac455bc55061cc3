/*
 * Maps a phone number to a name and a postal address, all held as strings under an int Id.
 */
namespace Statistics.Contracts.DTOs
{
    public class NumberNameDTO
    {
        public int Id { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
    }
}
