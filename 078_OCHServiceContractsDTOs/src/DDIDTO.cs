/*
 * A plain data carrier that pairs a string Number with a company and two integer identifiers.
 */
namespace OCHService.Contracts.DTOs
{
    public partial class DDIDTO
    {
        public int Id { get; set; }
        public int DDIId { get; set; }
        public int Company { get; set; }
        public string Number { get; set; }
    }
}
