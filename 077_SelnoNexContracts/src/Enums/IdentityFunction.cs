/*
 * Named numeric codes for client company lookups and for extension, employee, phone and queue
 * event groups.
 */
namespace SelnoNex.Contracts.Enums
{
    public enum IdentityFunction
    {
        /// <summary>
        /// Values are explicit, so each member keeps its code whatever its position in the list.
        /// </summary>
        SelnoNex_Clients_Get_Company = 10528,
        SelnoNex_Clients_Get_Company_Others = 10527,

        SelnoNex_Groups_ExtensionStateEvents=10521,
        SelnoNex_Groups_EmployeeStateEvents =10522,
        SelnoNex_Groups_PhoneStateEvents=10530,
        SelnoNex_Groups_QueueEvents = 10523
    }
}
