/*
 * Fetches network operator update log entries for one mobile between from and to, wrapped in a
 * ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;

namespace Mobiles.Model
{
    public interface INetworkLogRepository
    {
        Task<ResponseDTO<List<NetworkOperatorUpdateLogDTO>>> GetUpdates(int mobileId, DateTime from, DateTime to);
    }
}
