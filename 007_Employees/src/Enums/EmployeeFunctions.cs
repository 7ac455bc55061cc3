/*
 * Fixed numeric identifiers, each value set explicitly, so reordering members changes nothing but
 * editing a number does.
 */
namespace Employees.Enums
{
    public enum EmployeeFunctions
    {
        ipoffice_CrossWhiteLabels = 31,
        Identity_Employees_Get = 10135,
        Identity_Employees_Delete = 10137,
        EmployeeService_Followers_Employee_Get = 10217,
        TaskService_TaskSetup_Other_Edit = 10405,
        CompanyService_CompanyLocation_Get = 10359
    }
}
