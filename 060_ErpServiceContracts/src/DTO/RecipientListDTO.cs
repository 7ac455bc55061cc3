/*
 * Carries one entry of a named recipient list: optional company and employee IDs, company and
 * contact names, the contact's email and a last edit time.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class RecipientListDTO
    {
        public string ListName { get; set; }

        public Nullable<int> CompanyID { get; set; }

        public Nullable<int> EmployeeID { get; set; }

        public string CompanyName { get; set; }
        
        public string ContactPersonName { get; set; }
        
        public string ContactPersonEmailAddress { get; set; }

        public Nullable<DateTime> LastEdit { get; set; }
    }
}
