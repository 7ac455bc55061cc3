// Stand-in for the company's WCF data service (the OCH contracts of 036 that 003's WCFServiceFactory
// opens): it keeps the portings, number ranges and operators made through it in memory instead of
// the company's database.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using BackendService.OCH.Contracts.Contracts.OperatorInformation;
using BackendService.OCH.Contracts.Contracts.Transport;
using BackendService.OCH.Contracts.DTO.Common;
using BackendService.OCH.Contracts.DTO.Transport;
using BackendService.OCH.Contracts.DTO.Transport.Enums;
using TORNELIX.Contracts.DTO.OperatorInformation;

namespace OrderService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class DataServiceStandIn : IPortingService, IPortingQueryService, INumberRangeService, IOperatorInformationService
    {
        private readonly object _lock = new object();
        private readonly List<PortingDTO> _portings = new List<PortingDTO>();
        private readonly List<NumberRangeDTO> _ranges = new List<NumberRangeDTO>();
        private readonly Dictionary<long, OperatorDTO> _operators = new Dictionary<long, OperatorDTO>();

        #region operators

        /// <summary>An operator is known once one of its users has called; GetSelf makes it known.</summary>
        private OperatorDTO Known(long id)
        {
            lock (_lock)
            {
                if (!_operators.TryGetValue(id, out var op))
                {
                    op = new OperatorDTO { ID = id };
                    _operators.Add(id, op);
                }
                return op;
            }
        }

        public OperatorDTO GetOperator(int operatorId)
        {
            lock (_lock) return _operators.TryGetValue(operatorId, out var op) ? op : null;
        }

        public OperatorDTO GetOperatorFromCPS(OperatorUserDTO operatorUserDTO, string cps)
        {
            Known(operatorUserDTO.ID);
            lock (_lock) return _operators.Values.FirstOrDefault(o => string.Equals(o.CPS, cps, StringComparison.OrdinalIgnoreCase));
        }

        public OperatorDTO GetSelf(OperatorUserDTO operatorUserDTO) => Known(operatorUserDTO.ID);

        public IEnumerable<OperatorDTO> GetAllOperators(OperatorUserDTO operatorUserDTO)
        {
            Known(operatorUserDTO.ID);
            lock (_lock) return _operators.Values.OrderBy(o => o.ID).ToList();
        }

        /// <summary>The operators kept here are already current.</summary>
        public void UpdateAllOperators(OperatorUserDTO operatorUserDTO) => Known(operatorUserDTO.ID);

        #endregion

        #region number ranges

        /// <summary>
        /// Records the range ("R") and opens a porting for it, as an accepted range update does.
        /// </summary>
        public PortingDTO RangeUpdate(OperatorUserDTO operatorUserDTO, RangeUpdateDTO rangeUpdate)
        {
            var self = Known(operatorUserDTO.ID);
            lock (_lock)
            {
                var now = DateTime.Now;
                _ranges.Add(new NumberRangeDTO
                {
                    Type = "R",
                    FirstPhoneNumber = rangeUpdate.Start,
                    LastPhoneNumber = rangeUpdate.End,
                    RangeHolderCPSID = rangeUpdate.RangeHolder,
                    NetworkOperatorCPSID = rangeUpdate.NetworkOperator,
                    ServiceOperatorCPSID = rangeUpdate.ServiceOperator,
                    Municipality = rangeUpdate.Municipality,
                    SPC = rangeUpdate.SPC,
                    RoutingInfo = rangeUpdate.RoutingInfo,
                    ChargingInfo = rangeUpdate.ChargingInfo,
                    NumberType = rangeUpdate.NumberType ?? default(NumberType),
                    StartTime = now,
                    IsEditable = true,
                });
                var id = _portings.Count == 0 ? 1 : _portings.Max(p => p.ID) + 1;
                var porting = new PortingDTO
                {
                    ID = id,
                    OperatorUserID = operatorUserDTO.ID,
                    OriginatingOrderNumber = operatorUserDTO.ID + "-" + id,
                    State = PortingState.RequestProcessed,
                    Type = PortingType.RecNP,
                    TelephoneNumber = rangeUpdate.Start.ToString(),
                    OtherOperatorCPS = self.CPS,
                    NumberType = rangeUpdate.NumberType,
                    Created = now,
                    LastEdit = now,
                };
                _portings.Add(porting);
                return porting;
            }
        }

        /// <summary>Records a portability ("P") entry for the numbers and returns it.</summary>
        public NumberRangeDTO UpdatePortability(OperatorUserDTO operatorUserDTO, PortabilityUpdateDTO portabilityUpdate)
        {
            Known(operatorUserDTO.ID);
            var range = new NumberRangeDTO
            {
                Type = "P",
                FirstPhoneNumber = portabilityUpdate.FirstPhoneNumber,
                LastPhoneNumber = portabilityUpdate.LastPhoneNumber,
                SPC = portabilityUpdate.SPC,
                NumberType = portabilityUpdate.NumberType,
                Municipality = portabilityUpdate.Municipality,
                RoutingInfo = portabilityUpdate.RoutingInfo,
                ChargingInfo = portabilityUpdate.ChargingInfo,
                ServiceOperatorCPSID = portabilityUpdate.ServiceOperatorCPSID,
                PortingCase = portabilityUpdate.PortingCase,
                StartTime = DateTime.Now,
                IsEditable = true,
            };
            lock (_lock) _ranges.Add(range);
            return range;
        }

        #endregion

        #region portings

        public PortingDTO GetPorting(OperatorUserDTO operatorUserDTO, string originatingOrderNumber)
        {
            lock (_lock) return _portings.FirstOrDefault(p => p.OriginatingOrderNumber == originatingOrderNumber);
        }

        /// <summary>The portings within the request's bounds; a null bound is no bound.</summary>
        public IEnumerable<PortingDTO> GetPortings(OperatorUserDTO operatorUserDTO, PortingRequestDTO r)
        {
            lock (_lock)
            {
                return _portings.Where(p =>
                {
                    long.TryParse(p.TelephoneNumber, out var number);
                    return (r.FromNumber == null || number >= r.FromNumber) && (r.ToNumber == null || number <= r.ToNumber)
                        && (r.State == null || p.State == r.State) && (r.Type == null || p.Type == r.Type)
                        && (r.FromDate == null || p.Created >= r.FromDate) && (r.ToDate == null || p.Created <= r.ToDate);
                }).ToList();
            }
        }

        public IEnumerable<NumberRangeDTO> GetCompleteHistoryForNumber(long number)
        {
            lock (_lock) return _ranges.Where(x => x.FirstPhoneNumber <= number && number <= x.LastPhoneNumber).ToList();
        }

        /// <summary>Every known operator but the porting's own has yet to confirm.</summary>
        public IEnumerable<OperatorDTO> GetMissingUpdateCompleteOperators(OperatorUserDTO operatorUserDTO, int portingId)
        {
            lock (_lock)
            {
                var porting = _portings.FirstOrDefault(p => p.ID == portingId);
                if (porting == null) return new List<OperatorDTO>();
                return _operators.Values.Where(o => o.ID != porting.OperatorUserID).ToList();
            }
        }

        private void Change(int portingId, Action<PortingDTO> change)
        {
            lock (_lock)
            {
                var porting = _portings.FirstOrDefault(p => p.ID == portingId);
                if (porting == null) throw new FaultException($"Porting {portingId} was not found.");
                change(porting);
                porting.LastEdit = DateTime.Now;
            }
        }

        public void AcceptPorting(OperatorUserDTO operatorUserDTO, int portingId, DateTime executionDate, ConfirmationStatus? confirmationStatus)
            => Change(portingId, p => p.State = PortingState.RequestOfDisconnectionSent);

        public void CancelPorting(OperatorUserDTO operatorUserDTO, int portingId)
            => Change(portingId, p => _portings.Remove(p));

        public void RejectPorting(OperatorUserDTO operatorUserDTO, int portingId, RejectCode rejectCode, string rejectText)
            => Change(portingId, p => p.State = PortingState.OESSAssignmentFailed);

        public void ReschedulePorting(OperatorUserDTO operatorUserDTO, int portingId, DateTime executionDate)
            => Change(portingId, p => p.State = PortingState.RequestProcessed);

        #endregion
    }
}
