using BackendService.OCH.Contracts.DTO.Common;
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using BackendService.WCF.DataService.Contracts;
using System;
using System.ServiceModel;

namespace BackendService.OCH.Contracts.Contracts.Transport
{
    /// <summary>
    /// Write side of the porting service: the answers an operator gives on a porting.
    /// </summary>
    [ServiceContract()]
    public interface IPortingService : IWCFService
    {
        /// <summary>
        /// Accepts a porting for execution on the given date.
        /// </summary>
        [OperationContract()]
        void AcceptPorting(OperatorUserDTO operatorUserDTO, int portingId, DateTime executionDate, ConfirmationStatus? confirmationStatus);

        [OperationContract()]
        void CancelPorting(OperatorUserDTO operatorUserDTO, int portingId);

        [OperationContract()]
        void RejectPorting(OperatorUserDTO operatorUserDTO, int portingId, RejectCode rejectCode, string rejectText);

        /// <summary>
        /// Moves the execution of a porting to a new date.
        /// </summary>
        [OperationContract()]
        void ReschedulePorting(OperatorUserDTO operatorUserDTO, int portingId, DateTime executionDate);
    }
}
