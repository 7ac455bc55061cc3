/*
 * Holds a named product amount under a Category, with both Category and Amount as decimals.
 */
using System;

namespace Statistics.Contracts.DTOs
{
    public class TeleStatisticDTO
    {
        public Decimal Category { get; set; }
        public string Name { get; set; }
        public string ProductName { get; set; }
        public Decimal Amount { get; set; }
    }
}
