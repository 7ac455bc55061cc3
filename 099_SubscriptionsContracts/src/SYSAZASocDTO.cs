namespace Subscriptions.Contracts
{
    /// <summary>
    /// Entry in the service code catalogue; TDCSOCTypeID holds a SYSAZASocTypeDTO.ID value.
    /// </summary>
    public class SYSAZASocDTO
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string SOC { get; set; }

        public int TDCSOCTypeID { get; set; }

        public bool Closed { get; set; }
    }
}
