/*
 * A plain data holder for one new employee, filled in step by step by the wizard pages and shown
 * by the completion page. IsNoLogin is a public field and the rest are auto-properties; the two id
 * lists stay null until a page assigns them.
 */
using System.Collections.Generic;

namespace jalvoTra.EmployeeWizard
{
    public class EmployeeData
    {
        public bool IsNoLogin;
        public int Id { get; set; }
        public string Name { get; set; }
        public string Extension { get; set; }
        public string Login { get; set; }
        public string EmailAddress { get; set; }
        public string Password { get; set; }
        public string Phone { get; set; }
        public string Title { get; set; }
        public string PrivatePhone { get; set; }
        public string PrivateMobile { get; set; }
        public int SIPExtensionId { get; set; }
        public int MobileExtensionId { get; set; }
        public List<int> EmployeeFunctionKeysId { get; set; }
        public List<int> EmployeeLocationsId { get; set; }
    }
}
