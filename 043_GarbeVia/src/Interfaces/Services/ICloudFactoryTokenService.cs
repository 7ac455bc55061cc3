using CommonDTO;
using GarbeVia.Presentations;
using System.Threading.Tasks;

namespace GarbeVia.Interfaces.Services;

/// <summary>
/// Reads and writes the distributor token of one operator.
/// </summary>
public interface ICloudFactoryTokenService
{
    Task<ResponseDTO<CloudFactoryToken>> GetCloudFactoryToken(int wlOperatorId);
    Task<ResponseDTO<CloudFactoryToken>> CreateCloudFactoryToken(int wlOperatorId, CloudFactoryToken cloudFactoryToken);
    Task<ResponseDTO<CloudFactoryToken>> UpdateCloudFactoryToken(int wlOperatorId, CloudFactoryToken cloudFactoryToken);
}
