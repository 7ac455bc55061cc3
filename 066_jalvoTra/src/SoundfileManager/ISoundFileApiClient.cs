using System.Threading.Tasks;
using ResponseDTO = CommonDTO.ResponseDTO;

namespace jalvoTra
{
    /// <summary>
    /// The sound file service's copy and move calls (base address: "soundfilesUrl"). Music on
    /// hold files have no language.
    /// </summary>
    public interface ISoundFileApiClient
    {
        Task<ResponseDTO> CopySoundFile(string fromLanguage, string fromExtension, string fromCompanyID, string fromSubID, string toLanguage, string toExtension, string toCompanyID, string toSubID);
        Task<ResponseDTO> MoveSoundFile(string fromLanguage, string fromExtension, string fromCompanyID, string fromSubID, string toLanguage, string toExtension, string toCompanyID, string toSubID);
        Task<ResponseDTO> CopyMusicOnHold(string fromExtension, string fromCompanyID, string fromSubID, string toExtension, string toCompanyID, string toSubID);
        Task<ResponseDTO> MoveMusicOnHold(string fromExtension, string fromCompanyID, string fromSubID, string toExtension, string toCompanyID, string toSubID);
    }
}
