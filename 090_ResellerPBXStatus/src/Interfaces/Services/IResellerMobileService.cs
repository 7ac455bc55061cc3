namespace ResellerPBXStatus.Interfaces.Services
{
    #region using

    using CommonDTO;

    using ResellerPBXStatus.Presentations;

    using System.Collections.Generic;
    using System.Threading.Tasks;

    #endregion

    /// <summary>
    /// Reseller mobiles of an operator and company as presentation rows; a failed response
    /// carries only the client's errors.
    /// </summary>
    public interface IResellerMobileService
    {
        Task<ResponseDTO<List<ResellerMobile>>> GetResellerMobiles(int wlOperatorId, int companyId);

        Task<ResponseDTO<ResellerMobile>> CreateResellerMobile(int wlOperatorId, int companyId, ResellerMobile resellerMobile);

        Task<ResponseDTO<ResellerMobile>> UpdateResellerMobile(int wlOperatorId, int companyId, ResellerMobile resellerMobile);

        Task<ResponseDTO> DeleteResellerMobile(int wlOperatorId, int companyId, int id);
    }
}
