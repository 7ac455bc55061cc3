/*
 * Holds the data for one leased series. It has two prices, a start and end series number with a
 * size, a date period with its day count, and a number type and source as text.
 */
namespace jalvano.Invoicing.DTO
{
    using System;

    internal class WLOLeasedSeriesDTO
    {
        public decimal IPNPrice { get; set; }

        public int SeriesStart { get; set; }

        public int SeriesEnd { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public int Days { get; set; }

        public string NumberType { get; set; }

        public int SeriesSize { get; set; }

        public decimal WLOPrice { get; set; }

        public string Source { get; set; }
    }
}
