/*
 * Turns repository results into presentation-layer Mobile objects and sends edited Mobiles back
 * through the repositories. Reads build a Mobile from each MobileDTO together with per-company
 * support data held in a dictionary. Writes cast each Mobile to MobileDTO, call the mobile or
 * event repository, and pass the result to HandleUpdatedData, which merges returned DTOs into the
 * caller's own Mobile instances in place. Only GetMobileSupportData fills the support-data cache,
 * and GetNewItem calls it on a miss while GetItems does not. Most other members forward their
 * arguments to the repository and return its result unchanged.
 */
#nullable disable
using Authentication;
using AutoMapper;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Mobiles.Model;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Mobiles.Presentation
{
    public class MobilePresentationConverter : IPresentationDataConverter<Mobile>, IMobileService
    {
        private readonly IMobileRepository repository;
        private readonly IEventTypeRepository eventRepository;
        private readonly IMapper mapper;
        private readonly ITokenManager tokenManager;
        /// <summary>
        /// Support data keyed by company id; entries are written or overwritten only by
        /// GetMobileSupportData and never removed in this class, so they last as long as the
        /// converter instance.
        /// </summary>
        private Dictionary<int, MobileSupportData> _supportData = new Dictionary<int, MobileSupportData>();

        public MobilePresentationConverter(IMobileRepository repository, ITokenManager tokenManager, IEventTypeRepository eventRepository, IMapper mapper)
        {
            this.repository = repository;
            this.tokenManager = tokenManager;
            this.eventRepository = eventRepository;
            this.mapper = mapper;
        }

        #region IPresentationDataConverter<Mobile>

        /// <summary>
        /// Builds one Mobile per DTO the repository returns for the company, reusing cached support
        /// data without loading it.
        /// </summary>
        public async Task<List<Mobile>> GetItems(int companyId)
        {
            // The bool result is ignored: on a cache miss supportData keeps its type's default
            // value, and that value is passed to every Mobile built below.
            _supportData.TryGetValue(companyId, out MobileSupportData supportData);

            List<Mobile> mobiles = new List<Mobile>();
            List<MobileDTO> mobileDTOs = await repository.GetMobiles(companyId);

            // A DTO carries at most one smartwatch, so when present it is mapped with AutoMapper
            // and wrapped in a one-element SmartWatches list; otherwise SmartWatches is left as
            // the constructor set it.
            mobileDTOs.ForEach(m =>
            {
                var mobile = new Mobile(m, tokenManager, supportData);
                if (m.SmartWatch != null)
                {
                    mobile.SmartWatches = new List<MobileSmartWatch> { mapper.Map<MobileSmartWatch>(m.SmartWatch) };
                }
                // Assigned after construction and after the SmartWatches assignment, so each
                // loaded item is returned marked Unchanged.
                mobile.ObjectState = MobilesObjectState.Unchanged;
                mobiles.Add(mobile);
            });

            return mobiles;
        }

        /// <summary>
        /// Unlike GetItems, this guarantees support data exists for the company, fetching and
        /// caching it on a miss before the new DTO is requested.
        /// </summary>
        public async Task<Mobile> GetNewItem(int companyId, NetworkOperator networkOperator)
        {
            if (!_supportData.TryGetValue(companyId, out MobileSupportData supportData))
                supportData = await GetMobileSupportData(companyId);

            MobileDTO mobileDTO = await repository.GetNewMobile(companyId, networkOperator);

            // The template DTO comes from the repository for the given operator and is wrapped
            // with the Added state and the support data resolved above.
            var mobile = new Mobile(mobileDTO, MobilesObjectState.Added, tokenManager, supportData);
            if (mobileDTO.SmartWatch != null)
            {
                mobile.SmartWatches = new List<MobileSmartWatch> { mapper.Map<MobileSmartWatch>(mobileDTO.SmartWatch) };
            }
            mobile.ObjectState = MobilesObjectState.Unchanged;

            return mobile;
        }

        #region MiddleManager Method

        /// <summary>
        /// Always calls the repository, even when an entry is already cached, then replaces the
        /// cache entry and returns that same stored instance.
        /// </summary>
        public async Task<MobileSupportData> GetMobileSupportData(int companyId)
        {
            MobileSupportDataDTO mobileSupportDataDTO = await repository.GetMobileSupportData(companyId);

            _supportData[companyId] = new MobileSupportData(mobileSupportDataDTO);

            return _supportData[companyId];
        }
        #endregion
        #endregion

        #region IMobileService
        /// <summary>
        /// The Mobile is handed to the repository as is; the response is merged back into this same
        /// instance, so the caller's object reflects saved data on success.
        /// </summary>
        public async Task<ResponseDTO<Mobile>> CreateMobile(Mobile mobile, bool isPorting = false)
        {
            ResponseDTO<MobileDTO> result = await repository.CreateMobile(mobile, isPorting);

            return HandleUpdatedData(result, mobile);
        }

        public async Task<ResponseDTO<List<Mobile>>> CreateMobiles(List<Mobile> mobiles)
        {
            // Uses the explicit conversion from Mobile to MobileDTO, producing a new list in the
            // same order as the input.
            List<MobileDTO> convertedMobiles = mobiles.Select(m => (MobileDTO)m).ToList();
            var result = await repository.CreateMobiles(convertedMobiles, false);

            return HandleUpdatedData(result, mobiles);
        }

        public async Task<ResponseDTO<Mobile>> UpdateMobile(Mobile mobile)
        {
            ResponseDTO<MobileDTO> result = await repository.UpdateMobile(mobile);

            return HandleUpdatedData(result, mobile);
        }

        /// <summary>
        /// Sends the mobiles to the event repository instead of the mobile repository.
        /// </summary>
        public async Task<ResponseDTO<List<Mobile>>> CloseMobiles(List<Mobile> mobiles)
        {
            List<MobileDTO> convertedMobiles = mobiles.Select(m => (MobileDTO)m).ToList();
            var result = await eventRepository.CloseMobiles(convertedMobiles);

            // When the flat Errors list is empty but grouped errors exist, the first group's list,
            // in dictionary enumeration order, is copied into Errors so callers reading only
            // Errors still see a failure reason; the other groups stay only in GroupedErrors.
            if (result.Errors.Count <= 0 && result.GroupedErrors.Count > 0)
            {
                result.Errors = result.GroupedErrors.FirstOrDefault().Value;
            }

            return HandleUpdatedData(result, mobiles);
        }

        public async Task<ResponseDTO<List<Mobile>>> UpdateMobiles(List<Mobile> mobiles)
        {
            var convertedMobiles = mobiles.Select(m => (MobileDTO)m).ToList();
            var result = await repository.UpdateMobiles(convertedMobiles);

            return HandleUpdatedData(result, mobiles);
        }

        /// <summary>
        /// Passes straight through to the event repository without touching any Mobile or the
        /// support-data cache.
        /// </summary>
        public Task<bool> ActivateQueuedEvents()
        {
            return eventRepository.ActivateQueuedEvents();
        }

        public async Task<ResponseDTO<Mobile>> ActivateReplacementCard(Mobile mobile, int cardId, int replacementCardId)
        {
            ResponseDTO<MobileDTO> result = await repository.ActivateReplacementCard(mobile, cardId, replacementCardId);

            return HandleUpdatedData(result, mobile);
        }

        public async Task<ResponseDTO<List<Mobile>>> SuspendMobile(List<Mobile> mobiles)
        {
            var convertedMobiles = mobiles.Select(m => (MobileDTO)m).ToList();
            // The list must be non-empty, since the company is read from the first mobile, and the
            // whole batch is sent under that single company.
            var result = await eventRepository.SuspendMobile(mobiles.FirstOrDefault().Company, convertedMobiles);

            // Null-conditional checks differ from CloseMobiles: if Errors is null, null <= 0
            // evaluates to false, so no grouped errors are promoted; if GroupedErrors is null,
            // null > 0 is also false.
            if (result.Errors?.Count <= 0 && result.GroupedErrors?.Count > 0)
            {
                result.Errors = result.GroupedErrors.FirstOrDefault().Value;
            }

            return HandleUpdatedData(result, mobiles);
        }

        public async Task<ResponseDTO<List<Mobile>>> RemoveSuspensionFromMobile(List<Mobile> mobiles)
        {
            var convertedMobiles = mobiles.Select(m => (MobileDTO)m).ToList();
            // Same precondition as SuspendMobile: the company comes from the first mobile, so an
            // empty list cannot be sent.
            var results = await eventRepository.RemoveSuspensionFromMobile(mobiles.FirstOrDefault().Company, convertedMobiles);

            return HandleUpdatedData(results, mobiles);
        }

        /// <summary>
        /// The extension-number queries below return the repository's int values unchanged; no
        /// range checks or caching happen here.
        /// </summary>
        public async Task<int> GetMobileExtensionStartNumber(int companyId, bool startFromBegining)
        {
            return await repository.GetMobileExtensionStartNumber(companyId, startFromBegining);
        }

        public async Task<int> GetFirstFreeExtensionNumber(int companyId, int extensionNumber)
        {
            return await repository.GetFirstFreeExtensionNumber(companyId, extensionNumber);
        }

        public async Task<MSISDNInfoDTO> GetMSISDNInfo(string msisdn)
        {
            return await repository.GetMSISDNInfo(msisdn);
        }

        public async Task<ResponseDTO> CreateSIPExtensions(int companyId, List<int> mobileIds)
        {
            return await repository.CreateSIPExtensions(companyId, mobileIds);
        }
        public async Task<List<OrderDTO>> GetOrders(int companyId)
        {
            return await repository.GetOrders(companyId);
        }
        /// <summary>
        /// Returns raw per-item DTO responses; nothing is merged into Mobile instances, so callers
        /// must refresh their own objects.
        /// </summary>
        public async Task<List<ResponseDTO<MobileDTO>>> MoveMobile(int companyId, bool updateOperator, MoveMobileDTO moveMobileData)
        {
            return await repository.MoveMobile(companyId, updateOperator, moveMobileData);
        }
        public async Task<ResponseDTO> PortMobile(int companyId, MobileDTO mobile)
        {
            return await repository.PortMobile(companyId, mobile);
        }

        public async Task<ResponseDTO> UpdateMobileNetworkOperator(int companyId, MobileDTO mobile)
        {
            return await repository.UpdateNetworkOperator(companyId, mobile);
        }
        #endregion


        #region HandleUpdatedDataMethods
        /// <summary>
        /// On success the returned DTO is merged into existingData in place; on failure
        /// existingData is left untouched. Either way the same instance is wrapped as Data, with
        /// Errors, GroupedErrors and Success copied from the repository response.
        /// </summary>
        protected virtual ResponseDTO<Mobile> HandleUpdatedData(ResponseDTO<MobileDTO> updateResult, Mobile existingData)
        {
            if (updateResult.Success)
                existingData.UpdateData(updateResult.Data);

            return new ResponseDTO<Mobile>(existingData)
            {
                Errors = updateResult.Errors,
                GroupedErrors = updateResult.GroupedErrors,
                Success = updateResult.Success
            };
        }

        /// <summary>
        /// Merging happens only when Success is true and walks the returned DTOs, not the caller's
        /// list; returned DTOs that match no existing mobile are ignored, and existing mobiles with
        /// no returned DTO are left as they were.
        /// </summary>
        protected virtual ResponseDTO<List<Mobile>> HandleUpdatedData(ResponseDTO<List<MobileDTO>> updateResult, List<Mobile> existingMobiles)
        {
            if (updateResult.Success)
                foreach (var updatedMobile in updateResult.Data)
                {

                    // Id is tried first; if several existing mobiles share an Id, only the first
                    // one found is updated.
                    var mobile = existingMobiles.FirstOrDefault(m => m.Id == updatedMobile.Id);
                    if (mobile != null)
                        mobile.UpdateData(updatedMobile);
                    else
                    {
                        // Fallback for items the Id lookup misses: for example an existing mobile
                        // with Id 0 and a returned DTO with Id 57 but the same MobileNumber are
                        // paired through the number.
                        mobile = existingMobiles.FirstOrDefault(m => m.MobileNumber == updatedMobile.MobileNumber);
                        if (mobile != null)
                            mobile.UpdateData(updatedMobile);
                    }
                }

            // Data is not set on this response, so callers read the updated values from the list
            // they passed in, which was modified in place.
            return new ResponseDTO<List<Mobile>>()
            {
                Errors = updateResult.Errors,
                GroupedErrors = updateResult.GroupedErrors,
                Success = updateResult.Success
            };
        }
        #endregion

        #region Porting
        /// <summary>
        /// The porting members below mostly forward to the repository and return its DTOs without
        /// converting them to Mobile.
        /// </summary>
        public async Task<List<NumberSeriesAndReservedDTO>> GetNumberSeriesAndReserved(int companyId, NetworkOperator networkOperator)
        {
            List<NumberSeriesAndReservedDTO> numberSeriesAndReservedDTOs = await repository.GetNumberSeriesAndReserved(companyId, networkOperator);
            return numberSeriesAndReservedDTOs;
        }
        public async Task<List<string>> GetMobileHistoryTableNames()
        {
            List<string> result = await repository.GetMobileHistoryTableNames();
            return result;
        }
        public async Task<List<DataHistoryDTO>> GetMobileHistory(string tableName, int mobileId)
        {
            List<DataHistoryDTO> result = await repository.GetMobileHistory(tableName, mobileId);
            return result;
        }
        public async Task<ResponseDTO> DeleteMobiles(List<MobileDTO> mobiles)
        {
            var result = await repository.DeleteMobiles(mobiles);
            return result;
        }
        public async Task<ResponseDTO> AcceptExport(int companyId, AcceptExportDTO acceptExport)
        {
            var result = await repository.AcceptExport(companyId, acceptExport);
            return result;
        }
        public async Task<ResponseDTO> RejectExport(int companyId, RejectExportDTO rejectExport)
        {
            var result = await repository.RejectExport(companyId, rejectExport);
            return result;
        }
        /// <summary>
        /// Follows the same cast, call and merge pattern as UpdateMobiles, so the passed mobiles
        /// are updated in place on success.
        /// </summary>
        public async Task<ResponseDTO<List<Mobile>>> ReopenMobiles(List<Mobile> mobiles)
        {
            var convertedMobiles = mobiles.Select(m => (MobileDTO)m).ToList();
            var result = await repository.ReopenMobiles(convertedMobiles);

            return HandleUpdatedData(result, mobiles);
        }
        public async Task<ResponseDTO<List<CompanySIMCardBackupDTO>>> GetReservedSimcards(NetworkOperator networkOperator)
        {
            var reservedSimcards = await repository.GetReservedSimCards(networkOperator);
            return reservedSimcards;
        }
        public async Task<ResponseDTO<List<PortingRejectDTO>>> GetRejectTypes(NetworkOperator network)
        {
            var rejectTypes = await repository.GetRejectTypes(network);
            return rejectTypes;
        }
        /// <summary>
        /// Returns the plain repository response; the passed Mobile is not updated here.
        /// </summary>
        public async Task<ResponseDTO> CancelPorting(Mobile mobile)
        {
            var result = await repository.CancelPorting(mobile);
            return result;
        }
        /// <summary>
        /// The response is merged into the passed Mobile like CreateMobile, so a successful call
        /// updates that instance in place.
        /// </summary>
        public async Task<ResponseDTO<Mobile>> CreateInternalPorting(Mobile mobile)
        {
            var result = await repository.CreateInternalPorting(mobile);
            return HandleUpdatedData(result, mobile);
        }
        /// <summary>
        /// Returns the same repository data as GetItems but as raw DTOs, without support data,
        /// smartwatch mapping or object state.
        /// </summary>
        public async Task<List<MobileDTO>> GetMobiles(int companyId)
        {
            List<MobileDTO> mobileDTOs = await repository.GetMobiles(companyId);
            return mobileDTOs;
        }
        public async Task<ResponseDTO<List<PortingStatusDTO>>> UpdatePortingStatuses(List<PortingStatusDTO> PortingStatuses)
        {
            ResponseDTO<List<PortingStatusDTO>> result = await repository.UpdatePortingStatuses(PortingStatuses);
            return result;
        }
        public async Task<ResponseDTO<PortingStatusDTO>> PortingStatusGetNewTask(PortingStatusDTO PortingStatus)
        {
            ResponseDTO<PortingStatusDTO> result = await repository.PortingStatusGetNewTask(PortingStatus);
            return result;
        }

        #endregion

        #region NetworkDetails
        /// <summary>
        /// Network-detail reads and profile updates pass straight through; the Camel and APN
        /// updates return network details rather than updating any Mobile.
        /// </summary>
        public async Task<ResponseDTO<MobileNetworkDetailDTO>> GetMobileNetworkDetails(int mobileId)
        {
            var response = await repository.GetMobileNetworkDetails(mobileId);

            return response;
        }

        public async Task<ResponseDTO<Dictionary<int, string>>> GetHLRAPNs(NetworkOperator networkOperator)
        {
            var response = await repository.GetHLRAPNs(networkOperator);

            return response;
        }

        public async Task<ResponseDTO<Dictionary<int, string>>> GetHSSAPNs(NetworkOperator networkOperator)
        {
            var response = await repository.GetHSSAPNs(networkOperator);

            return response;
        }

        public async Task<ResponseDTO<Dictionary<int, string>>> GetCamels(NetworkOperator networkOperator)
        {
            var response = await repository.GetCamels(networkOperator);

            return response;
        }

        public async Task<ResponseDTO<MobileNetworkDetailDTO>> UpdateCamelProfiles(MobileDTO mobile, int originatingId, int terminatingId)
        {
            var response = await repository.UpdateCamelProfiles(mobile, originatingId, terminatingId);

            return response;
        }

        public async Task<ResponseDTO<MobileNetworkDetailDTO>> UpdateAPNProfiles(MobileDTO mobile, int hssId, int hlrId)
        {
            var response = await repository.UpdateAPNProfiles(mobile, hssId, hlrId);

            return response;
        }

        /// <summary>
        /// The file path is handed to the repository unchanged; this class neither opens nor
        /// validates the file.
        /// </summary>
        public async Task<ResponseDTO<MobileFileUpdatedResultDTO>> UpdateMobilesFile(int companyId, string filePath)
        {
            return await repository.UpdateMobilesFile(companyId, filePath);
        }

        /// <summary>
        /// The template stream is produced by the repository and returned wrapped in its response
        /// as is.
        /// </summary>
        public async Task<ResponseDTO<System.IO.MemoryStream>> GetMobileFileTemplate(int companyId, FileType fileType)
        {
            return await repository.GetMobileFileTemplate(companyId, fileType);
        }

        #endregion

        #region Smartwatch
        /// <summary>
        /// Deactivation is keyed only by mobile id; any SmartWatches list on an in-memory Mobile is
        /// left as it was.
        /// </summary>
        public async Task<ResponseDTO<bool>> DeactivateSmartwatch(int mobileId)
        {
            return await repository.DeactivateSmartwatch(mobileId);
        }
        #endregion

        #region PortingStatus
        /// <summary>
        /// The company id and mobile id are forwarded unchanged and the statuses come back as the
        /// repository returned them.
        /// </summary>
        public async Task<ResponseDTO<List<PortingStatusDTO>>> GetPortingStatuses(int company, int mobileId)
        {
            var result = await repository.GetPortingStatuses(company, mobileId);
            return result;
        }
        #endregion
    }
}
