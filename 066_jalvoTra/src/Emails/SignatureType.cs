namespace jalvoTra.Emails
{
    /// <summary>
    /// Which of a company's e-mail signatures a mail is sent with (Helper.GetEmailWithSignature,
    /// Helper.GetSignatureTemplate, PrintJobParameters.SignaturType).
    /// </summary>
    public enum SignatureType
    {
        Default,
        Company,
        Task,
        Leads,
        OrderSignature
    }
}
