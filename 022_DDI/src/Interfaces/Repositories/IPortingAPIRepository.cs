/*
 * Declares one asynchronous lookup of a porting line by its number.
 */
using System.Threading.Tasks;
using PortingService.Contracts.DTOs;

namespace DDI.Interfaces.Repositories
{
    public interface IPortingAPIRepository
    {
        Task<PortingLineDTO> GetPortingLine(string number);
    }
}
