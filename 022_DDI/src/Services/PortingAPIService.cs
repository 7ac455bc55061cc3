/*
 * Passes a number to the porting repository and returns the porting line it gets back, adding no
 * logic of its own.
 */
using DDI.Interfaces.Repositories;
using DDI.Interfaces.Services;
using PortingService.Contracts.DTOs;
using System.Threading.Tasks;

namespace DDI.Services
{
    public class PortingAPIService : IPortingAPIService
    {
        private readonly IPortingAPIRepository repository;

        public PortingAPIService(IPortingAPIRepository repository)
        {
            this.repository = repository;
        }
        public async Task<PortingLineDTO> GetPortingLine(string number)
        {
            var result = await repository.GetPortingLine(number);
            return result;
        }
    }
}
