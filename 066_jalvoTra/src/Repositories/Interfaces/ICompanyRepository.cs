using jalvoTra.Emails;

namespace jalvoTra.Repositories.Interfaces
{
    /// <summary>
    /// A company's name, e-mail logo and signature template, by company id.
    /// </summary>
    public interface ICompanyRepository
    {
        string GetName(int companyId);

        string GetLogo(int companyId);

        string GetSignatureTemplate(int companyId, SignatureType signatureType);
    }
}
