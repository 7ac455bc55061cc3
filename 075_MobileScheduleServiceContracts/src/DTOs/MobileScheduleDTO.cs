using System;

namespace MobileScheduleService.Contracts.DTOs
{
    /// <summary>
    /// A schedule that switches the caller id shown for one mobile: from StartDate (until EndDate,
    /// if set) at StartTime ("HH:mm") on the weekdays that are set.
    /// </summary>
    public class MobileScheduleDTO
    {
        public int Id { get; set; }
        public int MobileId { get; set; }
        public string Title { get; set; }
        public string CallerId { get; set; }
        public string StartTime { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        public bool Sunday { get; set; }
    }
}
