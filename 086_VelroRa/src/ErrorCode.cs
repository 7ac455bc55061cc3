namespace VelroRa
{
    /// <summary>
    /// Error codes the screens test in a ResponseDTO's ErrorDTO.ErrorCode (an int). NOTFOUND is
    /// the code the VelroRa API answers when the operator has no white-label reseller yet.
    /// </summary>
    public static class ErrorCode
    {
        public const int NOTFOUND = (int)VelroRaSystem.Contracts.Enums.ErrorCode.WHITELABEL_RESELLER_NOT_FOUND;
    }
}
