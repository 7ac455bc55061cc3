/*
 * Gathers a white-label operator ID, a company ID, a minimal employee and a list of function IDs;
 * the employee and the list start null.
 */
using System.Collections.Generic;

namespace IdentityService.DTO
{
    public class TokenInfoDTO
    {
        public int WLOperatorID { get; set; }
        public int CompanyID { get; set; }
        public SimpleEmployeeDTO Employee { get; set; }
        public List<int> FunctionIDs { get; set; }
    }
}
