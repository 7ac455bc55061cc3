/*
 * Move mobile dialog choices: target company id and name, nullable move date and order, Task, and
 * flags for moving the invoice company and removing all add-ons.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.DTOs;
using Mobiles.Presentation;

namespace Mobiles.Dialogs.DialogResults
{
    public class MoveMobileResult
    {
        public bool MoveInvoiceCompany { get; set; }
        public int? Order { get; set; }
        public bool RemoveAllAddons { get; set; }
        public int SelectedCompanyId { get; set; }
        public string SelectedCompanyName { get; set; }
        public DateTime? SelectedMoveDate { get; set; }
        public int Task { get; set; }
    }
}
