/*
 * Create, read, update and delete of SIM card warnings per wlOperatorId; create and update return
 * a SimCardWarningDTO in the ResponseDTO, while delete returns only the outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;

namespace Mobiles.Model
{
    public interface ISimCardWarningRepository
    {
        Task<ResponseDTO<System.Collections.Generic.List<SimCardWarningDTO>>> GetSimCardWarnings(int wlOperatorId);
        Task<ResponseDTO<SimCardWarningDTO>> CreateSimCardWarning(SimCardWarningDTO simCardWarning);
        Task<ResponseDTO<SimCardWarningDTO>> UpdateSimCardWarning(SimCardWarningDTO simCardWarning);
        Task<ResponseDTO> DeleteSimCardWarning(int wlOperatorId, int id);
    }
}
