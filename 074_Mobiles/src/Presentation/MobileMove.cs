namespace Mobiles.Presentation
{
    /// <summary>
    /// A mobile in the move dialog, with the new ICC it gets in the new company.
    /// </summary>
    public class MobileMove
    {
        public int MobileId { get; set; }
        public string MobileNumber { get; set; }
        public string InoviceText { get; set; }
        public string NewICC { get; set; }
    }
}
