/*
 * Declares the asynchronous operations that the mobile screens call on the mobile service. Some
 * take and return presentation Mobile objects, while others work on contract DTOs such as
 * MobileDTO, PortingStatusDTO and MoveMobileDTO, so callers must convert where the two kinds meet.
 * Most replies come wrapped in ResponseDTO. A few return a bare value, list or bool with no error
 * wrapper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;
using Mobiles.Presentation;

namespace Mobiles.Presentation
{
    /// <summary>
    /// The mobile service as the screens use it: presentation mobiles in, service replies out.
    /// </summary>
    public interface IMobileService
    {
        /// <summary>
        /// Returns the support data unwrapped, so this call gives the caller no error list.
        /// </summary>
        Task<MobileSupportData> GetMobileSupportData(int companyId);
        /// <summary>
        /// isPorting is optional and is false when a caller leaves it out.
        /// </summary>
        Task<ResponseDTO<Mobile>> CreateMobile(Mobile mobile, bool isPorting = false);
        /// <summary>
        /// The batch methods take a list and answer with one ResponseDTO for the whole list, not
        /// one per mobile.
        /// </summary>
        Task<ResponseDTO<List<Mobile>>> CreateMobiles(List<Mobile> mobiles);
        Task<ResponseDTO<Mobile>> UpdateMobile(Mobile mobile);
        Task<ResponseDTO<List<Mobile>>> CloseMobiles(List<Mobile> mobiles);
        Task<ResponseDTO<List<Mobile>>> UpdateMobiles(List<Mobile> mobiles);
        /// <summary>
        /// Reports its outcome only as a bool, with no errors attached.
        /// </summary>
        Task<bool> ActivateQueuedEvents();
        Task<ResponseDTO<Mobile>> ActivateReplacementCard(Mobile mobile, int cardId, int replacementCardId);
        Task<ResponseDTO<List<Mobile>>> SuspendMobile(List<Mobile> mobiles);
        Task<ResponseDTO<List<Mobile>>> RemoveSuspensionFromMobile(List<Mobile> mobiles);
        /// <summary>
        /// The parameter keeps the startFromBegining spelling, and named arguments must use it as
        /// written.
        /// </summary>
        Task<int> GetMobileExtensionStartNumber(int companyId, bool startFromBegining);
        Task<int> GetFirstFreeExtensionNumber(int companyId, int extensionNumber);
        Task<MSISDNInfoDTO> GetMSISDNInfo(string msisdn);
        Task<ResponseDTO> CreateSIPExtensions(int companyId, List<int> mobileIds);
        Task<List<OrderDTO>> GetOrders(int companyId);
        /// <summary>
        /// Unlike the batch methods above, this answers with a list that holds one ResponseDTO per
        /// moved mobile.
        /// </summary>
        Task<List<ResponseDTO<MobileDTO>>> MoveMobile(int companyId, bool updateOperator, MoveMobileDTO moveMobileData);
        Task<ResponseDTO> PortMobile(int companyId, MobileDTO mobile);
        Task<ResponseDTO> UpdateMobileNetworkOperator(int companyId, MobileDTO mobile);
        Task<List<NumberSeriesAndReservedDTO>> GetNumberSeriesAndReserved(int companyId, NetworkOperator networkOperator);
        Task<List<string>> GetMobileHistoryTableNames();
        /// <summary>
        /// tableName is a plain string of the same kind that GetMobileHistoryTableNames lists.
        /// </summary>
        Task<List<DataHistoryDTO>> GetMobileHistory(string tableName, int mobileId);
        /// <summary>
        /// Takes MobileDTOs rather than presentation mobiles and answers with an untyped
        /// ResponseDTO.
        /// </summary>
        Task<ResponseDTO> DeleteMobiles(List<MobileDTO> mobiles);
        Task<ResponseDTO> AcceptExport(int companyId, AcceptExportDTO acceptExport);
        Task<ResponseDTO> RejectExport(int companyId, RejectExportDTO rejectExport);
        Task<ResponseDTO<List<Mobile>>> ReopenMobiles(List<Mobile> mobiles);
        Task<ResponseDTO<List<CompanySIMCardBackupDTO>>> GetReservedSimcards(NetworkOperator networkOperator);
        Task<ResponseDTO<List<PortingRejectDTO>>> GetRejectTypes(NetworkOperator network);
        Task<ResponseDTO> CancelPorting(Mobile mobile);
        Task<ResponseDTO<Mobile>> CreateInternalPorting(Mobile mobile);
        Task<List<MobileDTO>> GetMobiles(int companyId);
        Task<ResponseDTO<List<PortingStatusDTO>>> UpdatePortingStatuses(List<PortingStatusDTO> PortingStatuses);
        Task<ResponseDTO<PortingStatusDTO>> PortingStatusGetNewTask(PortingStatusDTO PortingStatus);
        Task<ResponseDTO<MobileNetworkDetailDTO>> GetMobileNetworkDetails(int mobileId);
        Task<ResponseDTO<Dictionary<int, string>>> GetHLRAPNs(NetworkOperator networkOperator);
        Task<ResponseDTO<Dictionary<int, string>>> GetHSSAPNs(NetworkOperator networkOperator);
        Task<ResponseDTO<Dictionary<int, string>>> GetCamels(NetworkOperator networkOperator);
        Task<ResponseDTO<MobileNetworkDetailDTO>> UpdateCamelProfiles(MobileDTO mobile, int originatingId, int terminatingId);
        Task<ResponseDTO<MobileNetworkDetailDTO>> UpdateAPNProfiles(MobileDTO mobile, int hssId, int hlrId);
        Task<ResponseDTO<MobileFileUpdatedResultDTO>> UpdateMobilesFile(int companyId, string filePath);
        /// <summary>
        /// The template comes back as a MemoryStream inside the response, built for the given
        /// FileType.
        /// </summary>
        Task<ResponseDTO<System.IO.MemoryStream>> GetMobileFileTemplate(int companyId, FileType fileType);
        Task<ResponseDTO<bool>> DeactivateSmartwatch(int mobileId);
        /// <summary>
        /// The company parameter is named company here, not companyId.
        /// </summary>
        Task<ResponseDTO<List<PortingStatusDTO>>> GetPortingStatuses(int company, int mobileId);
    }
}
