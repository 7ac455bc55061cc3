/*
 * Defines two plain data types for employees. Employee mirrors the database record
 * WebOrderDB.EmployeeReal and can be filled from it by its copy constructor. EmployeeWL is a
 * smaller shape that adds a company name and a WhiteLabel number, and it turns AccessLevelID into
 * a display label.
 */
using System;
using System.Security.Authentication;
using System.ServiceModel;
using System.ServiceModel.Channels;


namespace WebOrderModel
{
    public class Employee
    {
        public Int32 ID { get; set; }
        public Int32 Company { get; set; }
        public String Name { get; set; }
        public String Address { get; set; }
        public String PostalCode { get; set; }
        public String City { get; set; }
        public Int32 CompanyLocationID { get; set; }
        public Int32? DepartmentID { get; set; }
        public String Jobtitle { get; set; }
        public Int32? AccessLevelID { get; set; }
        public String Login { get; set; }
        public String Password { get; set; }
        public String MetaData { get; set; }
        public String EmailAddress { get; set; }
        public String publicPhone { get; set; }
        public String publicMobile { get; set; }
        public String ExtensionIP { get; set; }
        public DateTime? LastLogin { get; set; }
        public Boolean? IsActive { get; set; }
        public DateTime? Created { get; set; }
        public String CreatedUser { get; set; }
        public DateTime? Lastedit { get; set; }
        public String LastEditUser { get; set; }
        public Employee()
        {
        }
        /// <summary>
        /// Copies only some fields: PostalCode and CompanyLocationID (the database employee has
        /// neither), MetaData, both phone numbers, LastLogin, Lastedit and LastEditUser stay at
        /// their defaults.
        /// </summary>
        public Employee(WebOrderDB.EmployeeReal login)
        {
            AccessLevelID = login.AccessLevelID;
            Address = login.Address;
            City = login.City;
            Company = login.Company;
            Created = login.Created;
            CreatedUser = login.CreatedUser;
            DepartmentID = login.DepartmentID;
            EmailAddress = login.EmailAddress;
            ID = login.ID;
            ExtensionIP = login.ExtensionIP;
            IsActive = login.IsActive;
            Jobtitle = login.Jobtitle;
            Name = login.Name;
            Password =login.Password;
            Login = login.Login;
        }
    }

    public class EmployeeWL
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int Company { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// Each label carries a rank prefix that differs from its ID, so sorting by label puts the
        /// IDs in the order 1, 4, 5, 2, 3; for example, ID 4 gets the label starting with 2. Any ID
        /// outside 1 to 5 gives an empty string.
        /// </summary>
        public string AccessLevelName
        {
            get
            {
                switch (this.AccessLevelID)
                {
                    case 1:
                        return "1. Administrator";
                    case 2:
                        return "4. Forhandler";
                    case 3:
                        return "5. Bruger";
                    case 4:
                        return "2. Supporter";
                    case 5:
                        return "3. Sælger";
                    default:
                        return "";
                }
            }
        }
        /// <summary>
        /// A plain int, so it is 0 when unset, which AccessLevelName shows as an empty string.
        /// </summary>
        public int AccessLevelID { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public int WhiteLabel { get; set; }
    }

}
