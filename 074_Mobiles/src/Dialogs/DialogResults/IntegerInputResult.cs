/*
 * Integer entered in the integer input dialog; Value may be null.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.DTOs;
using Mobiles.Presentation;

namespace Mobiles.Dialogs.DialogResults
{
    public class IntegerInputResult
    {
        public int? Value { get; set; }
    }
}
