/*
 * One series of a porting, tied to it by PortingID, with Start and End bounds kept as strings.
 */
using System.Runtime.Serialization;

namespace BackendService.OCH.Contracts.DTO.Transport
{
    [DataContract()]
    public class PortingSerieDTO
    {
		[DataMember()]
		public int ID { get; set; }

		[DataMember()]
		public int PortingID { get; set; }

		[DataMember()]
		public string Start { get; set; }

		[DataMember()]
		public string End { get; set; }
	}
}
