/*
 * Holds a whole phone automation for one company and employee. Its trigger is given by
 * CallDirection and StartType, and Enabled switches it on or off. It also holds its attached
 * actions and extensions, each of which points back through its own PhoneAutomationId.
 */
namespace PhoneActionsHandler.Contracts.DTOs
{
    using Enums;
    using System;
    using System.Collections.Generic;

    public class PhoneAutomationDTO
    {
       public int Id { get; set; }
       public int CompanyId { get; set; }
       public int EmployeeId { get; set; }
       public string Name { get; set; }
       public CallDirection CallDirection { get; set; }
       public StartType StartType { get; set; }
       public bool Enabled { get; set; }

       public DateTime Created { get; set; }
       public string CreatedUser { get; set; }
       public DateTime LastEdit { get; set; }
       public string LastEditUser { get; set; }

       /// <summary>
       /// Neither list is initialized here, so both stay null until they are set.
       /// </summary>
       public List<PhoneAutomationActionDTO> Actions { get; set; }
       public List<PhoneAutomationExtensionDTO> Extensions { get; set; }
    }
}
