/*
 * Declares a class with no members and no base type but object.
 */
namespace Communicator.Services.DTO
{
    public class EmployeeStateEntry
    {
    }
}
