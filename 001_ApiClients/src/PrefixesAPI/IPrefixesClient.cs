/*
 * Declares UploadPrefixes, which takes a companyId, the file as a string and a
 * PrefixUploadConfigurationDTO.
 */
using CommonDTO;
using PrefixNVImporter.Contracts.DTOs;

namespace ApiClients.PrefixesAPI;

public interface IPrefixesClient
{
    Task<ResponseDTO> UploadPrefixes(int companyId, string file, PrefixUploadConfigurationDTO configuration);
}
