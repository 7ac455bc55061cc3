/*
 * Links a restarted porting to the original porting's ID; NewPortingID is nullable and stays null
 * until set.
 */
using System.Runtime.Serialization;

namespace BackendService.OCH.Contracts.DTO.Transport
{
    [DataContract()]
    public class PortingRestartDTO
    {
        [DataMember()]
        public int ID { get; set; }

        [DataMember()]
        public int OriginalPortingID { get; set; }

        [DataMember()]
        public int? NewPortingID { get; set; }
    }
}
