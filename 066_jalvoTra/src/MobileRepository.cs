/*
 * Runs one parameterized query through MDIMain.GetDataTable and maps each row to a MobileNumber.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WebOrderDB;

namespace jalvoTra
{
    /// <summary>
    /// Reads an employee's mobile numbers in a company from the MobileNumbers table.
    /// </summary>
    internal class MobileRepository : IMobileRepository
    {
        public List<MobileNumber> GetMobileNumbers(int employeeID, int companyID)
        {
            // The ids are passed as @employeeid and @companyid parameters. NOLOCK reads without
            // waiting on locks, so uncommitted rows can appear.
            DataTable table = MDIMain.GetDataTable("SELECT ID, Company, Mobile, EmployeeID, Created " +
                "FROM MobileNumbers WITH (NOLOCK) " +
                "WHERE EmployeeID = @employeeid AND Company = @companyid",
                "@employeeid", employeeID, "@companyid", companyID);

            var result = new List<MobileNumber>();
            // A null table gives an empty list, never null.
            if (table == null)
            {
                return result;
            }
            foreach (DataRow row in table.Rows)
            {
                // ID and Company are read as non-nullable int, so a DBNull there throws;
                // EmployeeID and Created accept DBNull as null.
                result.Add(new MobileNumber
                {
                    ID = row.Field<int>("ID"),
                    Company = row.Field<int>("Company"),
                    Mobile = row.Field<string>("Mobile"),
                    EmployeeID = row.Field<int?>("EmployeeID"),
                    Created = row.Field<DateTime?>("Created")
                });
            }
            return result;
        }
    }
}
