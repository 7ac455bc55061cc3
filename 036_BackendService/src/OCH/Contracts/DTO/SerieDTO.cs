namespace BackendService.OCH.Contracts.DTO
{
    /// <summary>
    /// A number series of a transaction, from Start to End, both inclusive. Same shape as the
    /// TORNELIX SerieDTO.
    /// </summary>
    public class SerieDTO
    {
        public long Start { get; set; }

        public long End { get; set; }
    }
}
