/*
 * Declares the porting-line lookup by number, as the repository interface does.
 */
using System.Threading.Tasks;
using PortingService.Contracts.DTOs;

namespace DDI.Interfaces.Services
{
    public interface IPortingAPIService
    {
        Task<PortingLineDTO> GetPortingLine(string number);
    }
}
