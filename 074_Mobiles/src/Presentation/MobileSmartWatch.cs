using System;

namespace Mobiles.Presentation
{
    /// <summary>
    /// A smartwatch card of a mobile; Closed is the DTO's Deactivated (see the mapping profile).
    /// </summary>
    public class MobileSmartWatch
    {
        public int Id { get; set; }
        public int MobileId { get; set; }
        public string ICC { get; set; }
        public string MSISDN { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? Activated { get; set; }
        public DateTime? Closed { get; set; }
    }
}
