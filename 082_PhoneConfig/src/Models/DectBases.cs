namespace PhoneConfig.Models
{
    /// <summary>
    /// One DECT base station of a company, as kept in DectBases.
    /// </summary>
    public class DectBases
    {
        public int ID { get; set; }
        public string Mac { get; set; }
        public string DectManager { get; set; }
        public string Manager { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public int Cluster { get; set; }
        public int SyncLevel { get; set; }
        public int TxPower { get; set; }
    }
}
