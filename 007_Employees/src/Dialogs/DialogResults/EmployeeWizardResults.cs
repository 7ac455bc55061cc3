/*
 * Payload of the employee wizard dialog result, holding one success flag.
 */
namespace Employees.Dialogs.DialogResults
{
    public class EmployeeWizardResults
    {
        public bool isSucceed { get; set; }
    }
}
