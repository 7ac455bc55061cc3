/*
 * Lists employee states; Available is the only member, so it is also the default value, zero.
 */
namespace Communicator.Services.DTO
{
    public enum EmployeeStateType
    {
        Available
    }
}
