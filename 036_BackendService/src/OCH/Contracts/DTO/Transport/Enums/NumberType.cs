namespace BackendService.OCH.Contracts.DTO.Transport.Enums
{
    /// <summary>
    /// Kind of number in a range. HPLMN (mobile) is the one the views single out: ICC and the
    /// fixed-line fields do not apply to it.
    /// </summary>
    public enum NumberType
    {
        HPLMN
    }
}
