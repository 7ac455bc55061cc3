/*
 * Mobile cards the user picked in the select cards dialog.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.DTOs;
using Mobiles.Presentation;

namespace Mobiles.Dialogs.DialogResults
{
    public class SelectCardsResult
    {
        public List<MobileCardDTO> SelectedCards { get; set; }
    }
}
