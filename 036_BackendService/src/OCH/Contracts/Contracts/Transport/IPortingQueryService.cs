using BackendService.OCH.Contracts.DTO.Common;
using BackendService.OCH.Contracts.DTO.Transport;
using BackendService.WCF.DataService.Contracts;
using TORNELIX.Contracts.DTO.OperatorInformation;
using System.Collections.Generic;
using System.ServiceModel;

namespace BackendService.OCH.Contracts.Contracts.Transport
{
    /// <summary>
    /// Read side of the porting service: looks up portings and the number plan history.
    /// </summary>
    [ServiceContract()]
    public interface IPortingQueryService : IWCFService
    {
        /// <summary>
        /// Returns the porting with this originating order number, with its transactions.
        /// </summary>
        [OperationContract()]
        PortingDTO GetPorting(OperatorUserDTO operatorUserDTO, string originatingOrderNumber);

        /// <summary>
        /// Returns the portings that match the filter; a null field in the request means no bound.
        /// </summary>
        [OperationContract()]
        IEnumerable<PortingDTO> GetPortings(OperatorUserDTO operatorUserDTO, PortingRequestDTO portingRequest);

        /// <summary>
        /// Returns every range ("R") and portability ("P") record that has covered the number.
        /// </summary>
        [OperationContract()]
        IEnumerable<NumberRangeDTO> GetCompleteHistoryForNumber(long number);

        /// <summary>
        /// Returns the operators that have not yet confirmed the number plan update of the porting.
        /// </summary>
        [OperationContract()]
        IEnumerable<OperatorDTO> GetMissingUpdateCompleteOperators(OperatorUserDTO operatorUserDTO, int portingId);
    }
}
