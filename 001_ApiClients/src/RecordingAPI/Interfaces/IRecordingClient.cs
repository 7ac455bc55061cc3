/*
 * Declares recording listing, lookup and file download per companyId. Every call takes passwordOne
 * and passwordTwo, and the download also takes a RecordingDownloadPurpose and private and public
 * IP strings.
 */
using CommonDTO;
using RecordingSystem.Contracts.DTOs;
using RecordingSystem.Contracts.Enums;

namespace ApiClients.RecordingAPI.Interfaces;

public interface IRecordingClient
{
    Task<ResponseDTO<List<RecordingDTO>>> GetRecordings(int companyId, DateTime fromTime, DateTime toTime, string search, string passwordOne, string passwordTwo);
    Task<ResponseDTO<RecordingDTO>> GetRecording(int companyId, int id, string passwordOne, string passwordTwo);
    Task<ResponseDTO<MemoryStream>> DownloadFile(int companyId, int id, RecordingDownloadPurpose purpose, string passwordOne, string passwordTwo, string privateIP, string publicIP);
}
