/*
 * Carries one porting request: a number, an ICC, an optional date and time, customer details and a
 * list of series.
 */
using BackendService.TORNELIX.Contracts.DTO;
using BackendService.WCF.DataService.Contracts;
using System;
using System.Collections.Generic;

namespace BackendService.TORNELIX.Contracts.DTO.Transport
{
    [System.Runtime.Serialization.DataContract]
    public class CreatePortingRequestDTO
    {
        /// <summary>
        /// The constructor gives Series an empty list so callers can Add to it directly.
        /// DataContractSerializer does not run constructors, so a deserialized request without a
        /// Series element has Series null.
        /// </summary>
        public CreatePortingRequestDTO()
        {
            this.Series = new List<SerieDTO>();
        }

        [System.Runtime.Serialization.DataMember]
        public long Number { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string ICC { get; set; }

        [System.Runtime.Serialization.DataMember]
        public Nullable<System.DateTime> Datetime { get; set; }

        /// <summary>
        /// CustomerDTO resolves to the Transport CustomerDTO in this namespace, because types in
        /// the enclosing namespace take precedence over types imported with using.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public CustomerDTO CustomerDTO { get; set; }

        [System.Runtime.Serialization.DataMember]
        public List<SerieDTO> Series { get; set; }
    }
}
