namespace PhoneConfig.Models
{
    /// <summary>
    /// One phone book entry sent to the phone.
    /// </summary>
    public class SpeedDial
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public bool IsFavorite { get; set; }
        public bool IsVIP { get; set; }
        public bool IsBlocked { get; set; }
    }
}
