namespace NumberCentral.Contracts.DTO
{
    /// <summary>
    /// A white-label operator as number central refers to it: the one that owns or uses a number.
    /// </summary>
    public class WlOperatorDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
