/*
 * Contract for the mobile service calls this module makes: reading mobiles and their support data;
 * creating, updating, moving, porting, reopening and deleting them; and fetching network, SIM
 * card, porting and history data. Most writes return a ResponseDTO that carries the outcome, while
 * many reads return the data itself with no wrapper. Create and update come in single and list
 * forms side by side.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;

namespace Mobiles.Model
{
    /// <summary>
    /// Calls to the mobile service (MobileUrl) for mobiles and what belongs to them.
    /// </summary>
    public interface IMobileRepository
    {
        /// <summary>
        /// GetMobile returns a list even for a single id.
        /// </summary>
        Task<List<MobileDTO>> GetMobile(int companyId, int mobileId);
        Task<List<MobileDTO>> GetMobiles(int companyId);
        /// <summary>
        /// GetNewMobile and GetMobileTemplate both return one MobileDTO for a given company and
        /// network operator.
        /// </summary>
        Task<MobileDTO> GetNewMobile(int companyId, NetworkOperator networkOperator);
        Task<MobileSupportDataDTO> GetMobileSupportData(int companyId);
        /// <summary>
        /// isPorting defaults to false for both create calls, so a porting create must pass true.
        /// </summary>
        Task<ResponseDTO<MobileDTO>> CreateMobile(MobileDTO mobile, bool isPorting = false);
        Task<ResponseDTO<MobileDTO>> UpdateMobile(MobileDTO mobile);
        Task<ResponseDTO<List<MobileDTO>>> ReopenMobiles(List<MobileDTO> mobiles);
        Task<ResponseDTO<List<MobileDTO>>> UpdateMobiles(List<MobileDTO> mobiles);
        Task<ResponseDTO<List<MobileDTO>>> CreateMobiles(List<MobileDTO> mobiles, bool isPorting = false);
        Task<ResponseDTO<MobileDTO>> ActivateReplacementCard(MobileDTO mobile, int cardId, int replacementCardId);
        /// <summary>
        /// Both extension calls return a plain int with no ResponseDTO around it.
        /// </summary>
        Task<int> GetMobileExtensionStartNumber(int companyId, bool startFromBegining);
        Task<int> GetFirstFreeExtensionNumber(int companyId, int extensionNumber);
        Task<MSISDNInfoDTO> GetMSISDNInfo(string msisdn);
        Task<ResponseDTO> CreateSIPExtensions(int companyId, List<int> mobileIds);
        /// <summary>
        /// Returns a list of ResponseDTO, so outcomes come back separately rather than as one
        /// response.
        /// </summary>
        Task<List<ResponseDTO<MobileDTO>>> MoveMobile(int companyId, bool updateOperator, MoveMobileDTO moveMobileData);
        Task<ResponseDTO> PortMobile(int companyId, MobileDTO mobile);
        Task<ResponseDTO> UpdateNetworkOperator(int companyId, MobileDTO mobile);
        Task<List<NumberSeriesAndReservedDTO>> GetNumberSeriesAndReserved(int companyId, NetworkOperator networkOperator);
        /// <summary>
        /// History is read in two steps: table names first, then one table's entries for a mobile,
        /// chosen by name.
        /// </summary>
        Task<List<string>> GetMobileHistoryTableNames();
        Task<List<DataHistoryDTO>> GetMobileHistory(string tableName, int mobileId);
        Task<ResponseDTO> DeleteMobiles(List<MobileDTO> mobiles);
        Task<MobileDTO> GetMobileTemplate(int companyId, NetworkOperator networkOperator);
        Task<List<OrderDTO>> GetOrders(int companyId);
        Task<ResponseDTO<List<MobileDTO>>> AcceptExport(int companyId, AcceptExportDTO acceptExport);
        Task<ResponseDTO<List<MobileDTO>>> RejectExport(int companyId, RejectExportDTO rejectExport);
        Task<ResponseDTO<List<CompanySIMCardBackupDTO>>> GetReservedSimCards(NetworkOperator networkOperator);
        Task<ResponseDTO<List<PortingRejectDTO>>> GetRejectTypes(NetworkOperator network);
        Task<ResponseDTO> CancelPorting(MobileDTO mobile);
        Task<ResponseDTO<MobileDTO>> CreateInternalPorting(MobileDTO mobile);
        Task<ResponseDTO<List<PortingStatusDTO>>> UpdatePortingStatuses(List<PortingStatusDTO> PortingStatuses);
        Task<ResponseDTO<PortingStatusDTO>> PortingStatusGetNewTask(PortingStatusDTO PortingStatus);
        Task<ResponseDTO<MobileNetworkDetailDTO>> GetMobileNetworkDetails(int mobileId);
        /// <summary>
        /// The HLR, HSS and camel lookups return dictionaries keyed by int with string values.
        /// </summary>
        Task<ResponseDTO<Dictionary<int, string>>> GetHLRAPNs(NetworkOperator networkOperator);
        Task<ResponseDTO<Dictionary<int, string>>> GetHSSAPNs(NetworkOperator networkOperator);
        Task<ResponseDTO<Dictionary<int, string>>> GetCamels(NetworkOperator networkOperator);
        Task<ResponseDTO<MobileNetworkDetailDTO>> UpdateCamelProfiles(MobileDTO mobile, int originatingId, int terminatingId);
        Task<ResponseDTO<MobileNetworkDetailDTO>> UpdateAPNProfiles(MobileDTO mobile, int hssId, int hlrId);
        Task<ResponseDTO<MobileFileUpdatedResultDTO>> UpdateMobilesFile(int companyId, string filePath);
        /// <summary>
        /// The template file arrives in memory as a MemoryStream inside the response, not as a
        /// path.
        /// </summary>
        Task<ResponseDTO<MemoryStream>> GetMobileFileTemplate(int companyId, FileType fileType);
        Task<ResponseDTO<bool>> DeactivateSmartwatch(int mobileId);
        /// <summary>
        /// Porting statuses are read per company and mobile, in a ResponseDTO.
        /// </summary>
        Task<ResponseDTO<List<PortingStatusDTO>>> GetPortingStatuses(int companyId, int mobileId);
    }
}
