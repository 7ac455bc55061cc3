/*
 * Declares NetworkOperatorUpdateLog, a class with no members that NetworkLogService maps entries
 * into.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;

namespace Mobiles.Presentation
{
    public class NetworkOperatorUpdateLog
    {
    }
}
