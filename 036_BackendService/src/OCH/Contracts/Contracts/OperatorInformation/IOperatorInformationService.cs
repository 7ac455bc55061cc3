/*
 * WCF contract for operator records as OperatorDTO, extending IWCFService. GetOperator takes only
 * an integer id. The other four operations take an OperatorUserDTO for the calling user.
 * GetOperatorFromCPS also takes a cps string to look up by, and UpdateAllOperators returns
 * nothing.
 */
using BackendService.OCH.Contracts.DTO.Common;
using BackendService.WCF.DataService.Contracts;
using TORNELIX.Contracts.DTO.OperatorInformation;
using System.Collections.Generic;
using System.ServiceModel;

namespace BackendService.OCH.Contracts.Contracts.OperatorInformation
{
    [ServiceContract()]
    public interface IOperatorInformationService : IWCFService
    {
        [OperationContract()]
        OperatorDTO GetOperator(int operatorId);

        [OperationContract()]
        OperatorDTO GetOperatorFromCPS(OperatorUserDTO operatorUserDTO, string cps);

        [OperationContract()]
        OperatorDTO GetSelf(OperatorUserDTO operatorUserDTO);

        [OperationContract()]
        IEnumerable<OperatorDTO> GetAllOperators(OperatorUserDTO operatorUserDTO);

        [OperationContract()]
        void UpdateAllOperators(OperatorUserDTO operatorUserDTO);
    }
}
