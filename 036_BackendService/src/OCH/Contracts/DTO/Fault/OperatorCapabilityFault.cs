using BackendService.OCH.Contracts.DTO.Common;
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using System.Runtime.Serialization;

namespace BackendService.OCH.Contracts.DTO.Fault
{
    /// <summary>
	/// To be used if a user asks for a operator reference number of a range/portability he is not capable of
	/// delivering. In this case the OCH will also write a message to the OCH log.
	/// </summary>
    [DataContract()]
    public class OperatorCapabilityFault
    {
        #region DataMembers
        /// <summary>
        /// The operator user that asked, together with the number type and number it could not
        /// serve.
        /// </summary>
        [DataMember()]
        public OperatorUserDTO OperatorUser { get; set; }
        [DataMember()]
        public NumberType NumberType { get; set; }
        [DataMember()]
        public long Number { get; set; }
        #endregion
    }
}
