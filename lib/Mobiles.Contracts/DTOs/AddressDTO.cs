/*
 * Holds an address entirely as strings, codes included, so codes keep any leading zeros. Every
 * member is virtual and may be overridden.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class AddressDTO
    {
        public virtual string StreetName { get; set; }
        public virtual string HouseNumber { get; set; }
        public virtual string PostalCode { get; set; }
        public virtual string DistrictName { get; set; }
        public virtual string StreetCode { get; set; }
        public virtual string MunicipalityCode { get; set; }
        public virtual string Comment { get; set; }
    }
}
