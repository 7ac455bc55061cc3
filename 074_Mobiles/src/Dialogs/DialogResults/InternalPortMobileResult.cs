/*
 * Choices from the internal port mobile dialog: target Company, Extension, ICC and
 * NetworkOperator, plus AbbType, Order and SelectedPortDate, which are nullable and stay null when
 * not given.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.DTOs;
using Mobiles.Presentation;

namespace Mobiles.Dialogs.DialogResults
{
    public class InternalPortMobileResult
    {
        public int? AbbType { get; set; }
        public int Company { get; set; }
        public int Extension { get; set; }
        public string ICC { get; set; }
        public Mobiles.Contracts.Enums.NetworkOperator NetworkOperator { get; set; }
        public int? Order { get; set; }
        public DateTime? SelectedPortDate { get; set; }
    }
}
