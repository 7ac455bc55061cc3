/*
 * WCF service contract with three void import operations: an active dump, a history dump, or both.
 * Each takes its dump as a single Stream parameter.
 */
using System.IO;
using System.ServiceModel;

namespace BackendService.OCH.Contracts.Contracts.Import
{
    [ServiceContract()]
    public interface INumberRangeImportService
    {
        [OperationContract()]
        void ImportActiveDump(Stream activeStream);

        [OperationContract()]
        void ImportHistoryDump(Stream activeStream);
        
        [OperationContract()]
        void ImportActiveAndHistoryDump(Stream activeStream);
    }
}
