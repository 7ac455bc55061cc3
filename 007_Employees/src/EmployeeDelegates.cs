/*
 * Declares the callback signature for passing an employee's updated task setup.
 */
using CommonDTO;

namespace Employees
{
    public class EmployeeDelegates
    {
        public delegate void TaskSetupUpdated(int employeeId, TaskService.Contracts.DTOs.TaskSetupDTO taskSetup);
    }
}
