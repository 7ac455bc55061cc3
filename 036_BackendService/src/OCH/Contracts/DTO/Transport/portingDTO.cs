/*
 * WCF data contract for one porting: its operator user, state, type, last transaction type,
 * telephone number, other operator and optional number type, plus its series and transactions. The
 * constructor sets Series and Transactions to empty lists so a new instance enumerates cleanly.
 * DataContractSerializer does not run constructors, so a deserialized instance whose message omits
 * those members leaves them null.
 */
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BackendService.OCH.Contracts.DTO.Transport
{
    [DataContract()]
    public class PortingDTO
    {
        public PortingDTO()
        {
            Series = new List<PortingSerieDTO>();
            Transactions = new List<NPTransactionDTO>();
        }

        [DataMember()]
        public int ID { get; set; }

        [DataMember()]
        public int OperatorUserID { get; set; }

        [DataMember()]
        public string OriginatingOrderNumber { get; set; }

        [DataMember()]
        public PortingState State { get; set; }

        [DataMember()]
        public PortingType Type { get; set; }

        [DataMember()]
        public TransactionType LastTransactionType { get; set; }

        [DataMember()]
        public string TelephoneNumber { get; set; }

        [DataMember()]
        public string OtherOperatorCPS { get; set; }

        [DataMember()]
        public string OtherOperatorName { get; set; }

        /// <summary>
        /// NumberType is the only nullable enum here, so a porting can exist without one.
        /// </summary>
        [DataMember()]
        public NumberType? NumberType { get; set; }

        [DataMember()]
        public IEnumerable<PortingSerieDTO> Series { get; set; }

        [DataMember()]
        public DateTime Created { get; set; }

        [DataMember()]
        public DateTime LastEdit { get; set; }

        [DataMember()]
        public IEnumerable<NPTransactionDTO> Transactions { get; set; }
    }
}
