/*
 * Declares a class with no members; instances carry no data.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class NetworkOperatorUpdateLogServiceDTO
    {

    }
}
