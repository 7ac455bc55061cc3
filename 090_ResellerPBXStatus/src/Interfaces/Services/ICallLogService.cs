namespace ResellerPBXStatus.Interfaces.Services
{
    #region using

    using CommonDTO;

    using ResellerPBXStatus.Presentations;

    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    #endregion

    /// <summary>
    /// Lorvano call logs of a company within a period, as presentation rows.
    /// </summary>
    public interface ICallLogService
    {
        Task<ResponseDTO<List<LorvaNoCallLog>>> GetLorvaNoCallLogs(int wlOperatorId, int companyId, DateTime fromDate, DateTime toDate);
    }
}
