/*
 * Payload of the reset-password dialog result, holding one boolean flag.
 */
namespace Employees.Dialogs.DialogResults
{
    public class ResetPasswordResults
    {
        public bool passwordRest { get; set; }
    }
}
