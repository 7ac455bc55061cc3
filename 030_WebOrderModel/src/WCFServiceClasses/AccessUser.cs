/*
 * AccessUser holds user details and role-function IDs taken from identity-token claims.
 * MethodCallInfo records a call's parameter string, client IP and creation time.
 */
using System;
using System.Collections.Generic;

namespace WebOrderModel.WCFServiceClasses
{
    public class AccessUser
    {
        public int WlOperatorId { get; set; }
        public string UserName { get; set; }
        public int EmployeeId { get; set; }
        public int CompanyID { get; set; }
        public List<int> RoleFunctions { get; set; }
    }

    public class MethodCallInfo
    {
        public MethodCallInfo(string parameters)
        {
            this.parameters = parameters;
        }

        public string parameters;
        public string ip;
        /// <summary>
        /// Set in local time when the instance is created.
        /// </summary>
        public DateTime timeofCall = DateTime.Now;
    }
}
