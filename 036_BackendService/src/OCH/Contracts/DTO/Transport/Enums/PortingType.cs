namespace BackendService.OCH.Contracts.DTO.Transport.Enums
{
    /// <summary>
    /// Direction of a number porting: DonNP when this operator gives the number away, RecNP when it
    /// receives it.
    /// </summary>
    public enum PortingType
    {
        DonNP,
        RecNP
    }
}
