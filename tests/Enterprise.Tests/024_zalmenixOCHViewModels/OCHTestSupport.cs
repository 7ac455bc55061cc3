/*
 * In-memory helpers for the OCH view model tests. TestServiceFactory gives each view model the
 * fake registered for a contract, wrapped in a client whose Dispose does nothing. The fakes record
 * what the view models send, and Wait.Until blocks the test thread while the view models load on
 * pool threads. TestCommonInfo supplies the operator user id that the fakes record.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Architecture.Contracts;
using BackendService.OCH.Contracts.Contracts.OperatorInformation;
using BackendService.OCH.Contracts.Contracts.Transport;
using BackendService.OCH.Contracts.DTO.Common;
using BackendService.OCH.Contracts.DTO.Transport;
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using BackendService.WCF.DataService.Contracts;
using TORNELIX.Contracts.DTO.OperatorInformation;
using Xunit;

namespace Enterprise.Tests.OCHViewModels
{
    internal class TestCommonInfo : ICommonInfo
    {
        /// <summary>
        /// 7 is the operator user id the tests expect to see in calls.
        /// </summary>
        public int? OchOperatorUserId { get; set; } = 7;
        /// <summary>
        /// A non-zero value makes the history view model look up that number at once.
        /// </summary>
        public int SelectedRowId { get; set; }
    }

    /// <summary>Hands out the one service object registered for each contract.</summary>
    internal class TestServiceFactory : IWCFServiceFactory
    {
        /// <summary>
        /// Holds one object per contract type. With replaces any earlier object of the same type.
        /// </summary>
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public TestServiceFactory With<T>(T service) where T : IWCFService
        {
            _services[typeof(T)] = service;
            // Returns the factory so registrations can be chained.
            return this;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a contract that was never
        /// registered.
        /// </summary>
        public IWCFClient<T> CreateWCFService<T>() where T : IWCFService => new Client<T>((T)_services[typeof(T)]);

        /// <summary>
        /// The user is ignored, so every caller gets the same registered object.
        /// </summary>
        public IWCFClient<T> CreateWCFService<T>(BackendService.WCF.DataService.Contracts.IUser user) where T : IWCFService => CreateWCFService<T>();

        private class Client<T> : IWCFClient<T> where T : IWCFService
        {
            public Client(T instance) { Instance = instance; }
            public T Instance { get; }
            /// <summary>
            /// Does nothing, so the registered object stays usable for later clients.
            /// </summary>
            public void Dispose() { }
        }
    }

    internal class FakeOperatorInformationService : IOperatorInformationService
    {
        public List<OperatorDTO> Operators = new List<OperatorDTO>();
        /// <summary>
        /// Null until GetAllOperators is called, then the id of the operator user that asked.
        /// </summary>
        public int? AskedFor;

        public IEnumerable<OperatorDTO> GetAllOperators(OperatorUserDTO operatorUserDTO)
        {
            AskedFor = operatorUserDTO.ID;
            return Operators;
        }

        public OperatorDTO GetOperator(int operatorId) => throw new NotImplementedException();
        public OperatorDTO GetOperatorFromCPS(OperatorUserDTO operatorUserDTO, string cps) => throw new NotImplementedException();
        public OperatorDTO GetSelf(OperatorUserDTO operatorUserDTO) => throw new NotImplementedException();
        public void UpdateAllOperators(OperatorUserDTO operatorUserDTO) => throw new NotImplementedException();
    }

    /// <summary>Keeps portings and number history in memory and records the answers given on portings.</summary>
    internal class FakePortingServices : IPortingQueryService, IPortingService
    {
        public List<PortingDTO> Portings = new List<PortingDTO>();
        public List<NumberRangeDTO> History = new List<NumberRangeDTO>();
        public List<long> HistoryLookups = new List<long>();
        public PortingRequestDTO LastRequest;
        public int LastOperatorUser;
        public List<string> Calls = new List<string>();
        public Exception FailSearchWith;

        public PortingDTO GetPorting(OperatorUserDTO operatorUserDTO, string originatingOrderNumber)
        {
            Calls.Add("GetPorting " + originatingOrderNumber);
            // Find returns null when no porting has that order number.
            return Portings.Find(p => p.OriginatingOrderNumber == originatingOrderNumber);
        }

        public IEnumerable<PortingDTO> GetPortings(OperatorUserDTO operatorUserDTO, PortingRequestDTO portingRequest)
        {
            // Throws before recording anything, so a failed search leaves LastRequest,
            // LastOperatorUser and Calls unchanged.
            if (FailSearchWith != null) throw FailSearchWith;
            LastOperatorUser = operatorUserDTO.ID;
            // Only FromNumber and ToNumber are copied; the other request fields are not kept.
            LastRequest = new PortingRequestDTO { FromNumber = portingRequest.FromNumber, ToNumber = portingRequest.ToNumber };
            Calls.Add("GetPortings");
            return Portings;
        }

        public IEnumerable<NumberRangeDTO> GetCompleteHistoryForNumber(long number)
        {
            // Locked because lookups run on pool threads while the test thread may read the list.
            lock (HistoryLookups) HistoryLookups.Add(number);
            return History;
        }

        public IEnumerable<OperatorDTO> GetMissingUpdateCompleteOperators(OperatorUserDTO operatorUserDTO, int portingId) => throw new NotImplementedException();

        /// <summary>
        /// Entries hold the operator user id, the porting id and the date as yyyy-MM-dd, so tests
        /// can compare plain strings.
        /// </summary>
        public void AcceptPorting(OperatorUserDTO operatorUserDTO, int portingId, DateTime executionDate, ConfirmationStatus? confirmationStatus)
            => Calls.Add($"Accept {operatorUserDTO.ID} {portingId} {executionDate:yyyy-MM-dd}");

        public void CancelPorting(OperatorUserDTO operatorUserDTO, int portingId) => Calls.Add($"Cancel {operatorUserDTO.ID} {portingId}");

        public void RejectPorting(OperatorUserDTO operatorUserDTO, int portingId, RejectCode rejectCode, string rejectText)
            => Calls.Add($"Reject {operatorUserDTO.ID} {portingId} {rejectText}");

        public void ReschedulePorting(OperatorUserDTO operatorUserDTO, int portingId, DateTime executionDate) => throw new NotImplementedException();
    }

    internal static class Wait
    {
        /// <summary>The view models load on pool threads; waits (bounded) for the result.</summary>
        public static void Until(Func<bool> condition)
        {
            // SpinUntil returns false after 10 seconds, which fails the assertion with this
            // message.
            Assert.True(SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(10)), "timed out waiting for the view model");
        }
    }
}
