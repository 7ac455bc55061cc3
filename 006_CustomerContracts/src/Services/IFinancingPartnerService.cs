using CommonDTO;
using CustomerContracts.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public interface IFinancingPartnerService
    {
        /// <summary>
        /// The list view passes false for archived.
        /// </summary>
        Task<ResponseDTO<List<FinancingPartner>>> GetFinancingPartners(Guid WlOperatorID, bool? archived);
        Task<ResponseDTO<FinancingPartner>> GetFinancingPartner(Guid WlOperatorID, string Id);
        Task<ResponseDTO<FinancingPartner>> CreateFinancingPartner(FinancingPartner financingPartner);
        Task<ResponseDTO<FinancingPartner>> UpdateFinancingPartner(FinancingPartner financingPartner);
        /// <summary>
        /// Delete returns no data, so the caller builds its own success response from the local
        /// partner.
        /// </summary>
        Task<EmptyResponseDTO> DeleteFinancingPartner(Guid WlOperatorID, string Id);
    }
}
