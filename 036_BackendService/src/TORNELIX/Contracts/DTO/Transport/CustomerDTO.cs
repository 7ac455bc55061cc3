/*
 * Holds one customer's id, name and address parts as separate optional strings, all null until
 * they are set.
 */
namespace BackendService.TORNELIX.Contracts.DTO.Transport
{
    public class CustomerDTO
    {
        /// <summary>
        /// CustomerID is a string, so leading zeros are kept. Nothing here requires it or any other
        /// field to be filled.
        /// </summary>
        public string CustomerID { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string HouseName { get; set; }

        public string StreetName { get; set; }

        public string StreetNumber { get; set; }

        public string Staircase { get; set; }

        public string Floor { get; set; }

        public string RightLeftDoor { get; set; }

        public string PostalCode { get; set; }

        public string City { get; set; }

        public string LocationName { get; set; }
    }
}
