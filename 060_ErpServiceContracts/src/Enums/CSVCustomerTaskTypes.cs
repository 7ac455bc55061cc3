/*
 * Gives eleven names consecutive values from zero to ten, so the default value is OrderNumber.
 */
namespace ErpService.Contracts.Enums
{
    public enum CSVCustomerTaskTypes
    {
        OrderNumber = 0,
        CompanyID = 1,
        Description = 2,
        EmployeeID = 3,
        Number = 4,
        CID = 5,
        ICC = 6,
        DonorICC = 7,
        Extension = 8,
        Name = 9,
        Email = 10
    }
}
