namespace NumberCentral.Contracts.DTO
{
    /// <summary>
    /// What number central knows about one number: the number itself and, when it is reserved,
    /// the company it is reserved for.
    /// </summary>
    public class NumberInfoDTO
    {
        public NumberDTO Number { get; set; }
        public CompanyDTO ReserveCompany { get; set; }
    }
}
