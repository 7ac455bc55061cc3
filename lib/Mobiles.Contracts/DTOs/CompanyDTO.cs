/*
 * Holds a company's identity, address, contact and account fields. Id and Name are plain
 * properties and the rest are virtual. NameWithId is recomputed on every read, so it follows
 * changes to Name and Id, and a null Name gives " (7)" for Id 7.
 */
namespace Mobiles.Contracts.DTOs
{
    /// <summary>
    /// A company as the pickers show it.
    /// </summary>
    public class CompanyDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The name followed by the id, e.g. "Abc (1)".
        /// </summary>
        public string NameWithId => $"{Name} ({Id})";
        public virtual string Street { get; set; }
        public virtual string HouseNumber { get; set; }
        public virtual string PostalCode { get; set; }
        public virtual string DistrictName { get; set; }
        public virtual string StreetCode { get; set; }
        public virtual string MunicipalityCode { get; set; }
        public virtual string Email { get; set; }
        public virtual bool IsActive { get; set; }
        public virtual int WLOperatorId { get; set; }
        /// <summary>
        /// Nullable, so it can be null as well as true or false; IsActive, by contrast, defaults to
        /// false.
        /// </summary>
        public virtual bool? IsMigrated { get; set; }
        public virtual int AccountNumber { get; set; }
        public virtual string ContactPerson { get; set; }
        public virtual string Cvr { get; set; }
        public virtual string Phone { get; set; }
    }
}
