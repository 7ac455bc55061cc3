/*
 * Cached state for one signed-in user, stored in CashUsersToken.Users under Token. CreateToken
 * sets ExpireDate, and CheckToken slides it forward.
 */
using System;
using WebOrderDB;

namespace WebOrderModel.WCFServiceClasses
{
    public class UserData
    {
        public int EmployeeID { get; set; }
        public string UserName { get; set; }
        public int Role { get; set; }
        public zalmenixSystem zalmenixSystem { get; set; }
        public int WLOperatorID { get; set; }
        public bool AllCompanies { get; set; }
        public string Token { get; set; }
        public DateTime ExpireDate { get; set; }
    }
}
