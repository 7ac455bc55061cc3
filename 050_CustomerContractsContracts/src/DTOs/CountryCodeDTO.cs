/*
 * Describes a country with a name, an integer code and both ISO letter codes.
 */
namespace CustomerContracts.Contracts.DTOs
{
    public class CountryCodeDTO
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual int Code { get; set; }
        public virtual string Iso3Code { get; set; }
        public virtual string Iso2Code { get; set; }
    }
}
