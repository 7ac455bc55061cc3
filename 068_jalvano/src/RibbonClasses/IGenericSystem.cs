using System.Runtime.Serialization;
using System.ServiceModel;
using BackendService.WCF.DataService.Contracts;

namespace jalvano.RibbonClasses
{
    /// <summary>
    /// WCF contract of the generic system service (net.tcp .../api/GenericSystemService/v1/) as
    /// CompanyRouters uses it: hands out the newest build of a router tool program.
    /// </summary>
    [ServiceContract()]
    public interface IGenericSystem : IWCFService
    {
        /// <summary>
        /// Compares the caller's copy (its version and bytes) of the program appPartName with the
        /// newest one; IsNewVersion tells whether another build is to be used, FileBytes holds it.
        /// </summary>
        [OperationContract()]
        FileDownloadDTO GetFileDownloadInfo(string appPartName, string version, byte[] fileBytes);
    }

    [DataContract]
    public class FileDownloadDTO
    {
        [DataMember]
        public bool IsNewVersion { get; set; }

        [DataMember]
        public byte[] FileBytes { get; set; }
    }
}
