using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobiles.Presentation
{
    /// <summary>
    /// A mobile's network operator update log as the log dialog shows it.
    /// </summary>
    public interface INetworkLogService
    {
        Task<ResponseDTO<List<NetworkOperatorUpdateLog>>> GetUpdates(int mobileId, DateTime from, DateTime to);
    }
}
