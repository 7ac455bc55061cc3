using System.Runtime.Serialization;

namespace BackendService.OCH.Contracts.DTO.Fault
{
    /// <summary>
	/// Te gebruiken als het rangenregister geen range heeft voor het opgegeven nummer.
	/// </summary>
    [DataContract()]
    public class NoNumberRangeFault
    {
        #region DataMembers
        /// <summary>
        /// The number that had no range; sent as the detail of a SOAP fault.
        /// </summary>
        [DataMember()]
        public long Number { get; set; }
        #endregion
    }
}
