/*
 * Declares asynchronous role-node operations by employee or company id; deletion yields
 * ResponseResult<bool> and the two updates yield ResponseResult<int>.
 */
using IdentityService.DTO;
using System.Threading.Tasks;

namespace ApiClients.RoleNodeAPI
{
    public interface IRoleNodeApiClient
    {
        Task<ResponseResult<bool>> DeleteEmployeeRoleNode(int employeeID);
        Task<ResponseResult<int>> UpdateCompanyRoleNode(int companyID);
        Task<ResponseResult<int>> UpdateEmployeeRoleNode(int employeeID);
    }
}
