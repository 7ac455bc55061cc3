/*
 * Fetches the mobile numbers for one employee within one company.
 */
using System.Collections.Generic;
using WebOrderDB;

namespace jalvoTra
{
    internal interface IMobileRepository
    {
        List<MobileNumber> GetMobileNumbers(int employeeID, int companyID);
    }
}
