/*
 * Carries only a DDI's id, company id and number, a subset of DDIDTO's fields.
 */
namespace DDIService.Contracts.DTOs
{
    public class DDISimpleDTO
    {
        public int Id { get; set; }
        public int Company { get; set; }
        public string Number { get; set; }
    }
}
