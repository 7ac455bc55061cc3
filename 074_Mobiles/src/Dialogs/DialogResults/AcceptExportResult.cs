/*
 * Accept export dialog's values: move reason and an optional new porting date.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.DTOs;
using Mobiles.Presentation;

namespace Mobiles.Dialogs.DialogResults
{
    public class AcceptExportResult
    {
        public int MoveReason { get; set; }
        public DateTime? NewPortingDate { get; set; }
    }
}
