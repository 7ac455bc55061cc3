using BackendService.OCH.Contracts.DTO.Common;
using BackendService.OCH.Contracts.DTO.Transport;
using BackendService.WCF.DataService.Contracts;
using System.ServiceModel;

namespace BackendService.OCH.Contracts.Contracts.Transport
{
    [ServiceContract()]
    public interface INumberRangeService : IWCFService
    {
        /// <summary>
        /// Updates the number range.
        /// </summary>
        /// <param name="operatorUserDTO">The operator user.</param>
        /// <param name="rangeUpdate">The information to update the range.</param>
        /// <returns>
        /// If the range update has been accepted a new porting transaction will be created in the system, the new porting will be returned.
        /// </returns>
        [OperationContract]
        PortingDTO RangeUpdate(OperatorUserDTO operatorUserDTO, RangeUpdateDTO rangeUpdate);

        /// <summary>
        /// Updates the portability information of a number range.
        /// </summary>
        /// <param name="operatorUserDTO"></param>
        /// <param name="portabilityUpdate"></param>
        /// <returns></returns>
        [OperationContract()]
        NumberRangeDTO UpdatePortability(OperatorUserDTO operatorUserDTO, PortabilityUpdateDTO portabilityUpdate);
    }
}
