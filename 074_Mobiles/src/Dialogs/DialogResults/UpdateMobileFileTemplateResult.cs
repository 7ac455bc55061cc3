/*
 * Path of the mobile file chosen in the update mobile file dialog.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.DTOs;
using Mobiles.Presentation;

namespace Mobiles.Dialogs.DialogResults
{
    public class UpdateMobileFileTemplateResult
    {
        public string FilePath { get; set; }
    }
}
