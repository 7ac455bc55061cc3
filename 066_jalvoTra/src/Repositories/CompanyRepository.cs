/*
 * Supplies a company's name, logo and email signature template by delegating to Helper. When the
 * company has no signature template of the requested type, it looks up the company's WLOperatorID.
 * It then uses the signature of the company recorded on that WLOperators row.
 */
using jalvoTra.Emails;
using jalvoTra.Repositories.Interfaces;
using System.Data;

namespace jalvoTra.Repositories
{
    public class CompanyRepository : ICompanyRepository
    {
        public string GetName(int companyId)
        {
            return Helper.GetCompanyName(companyId);
        }

        public string GetLogo(int companyId)
        {
            return Helper.GetCompanyEmailLogoByCompanyId(companyId);
        }

        public string GetSignatureTemplate(int companyId, SignatureType signatureType)
        {
            string result = Helper.GetSignatureTemplate(signatureType, companyId);
            // A null, empty or whitespace-only template counts as missing and triggers the
            // fallback.
            if (!string.IsNullOrWhiteSpace(result))
                return result;

            // Both casts require each query to return a non-null int. A null scalar makes the cast
            // throw.
            var wlOperatorId = (int)MDIMain.ExecuteScalar(@"SELECT [WLOperatorID] FROM [Companies] (NOLOCK) WHERE [ID] = @companyid", "@companyid", companyId);
            int zalmenixCompanyId = (int)MDIMain.ExecuteScalar(@"SELECT [CompanyID] FROM [WLOperators] (NOLOCK) WHERE [ID] = @wloperatorid", "@wloperatorid", wlOperatorId);

            DataRow zalmenix = Helper.GetCompany(zalmenixCompanyId);

            // The ID is read back from the fetched company row, and the fallback template is
            // loaded for it.
            int zalmenixID = Helper.GetInt(zalmenix, "ID");

            result = Helper.GetSignatureTemplate(signatureType, zalmenixID);

            return result;
        }
    }
}
