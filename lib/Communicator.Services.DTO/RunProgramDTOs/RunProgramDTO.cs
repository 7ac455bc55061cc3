using System;
using System.Collections.Generic;

namespace Communicator.Services.DTO.RunProgramDTOs
{
    /// <summary>
    /// A run-program rule of a company: on a phone event (origin and direction) it runs a program,
    /// opens a web site, sends a web request or changes the phone status. ID 0 means not stored
    /// yet; a set Tombstone marks it deleted. The enum-valued fields hold the numbers of the
    /// BackendService.Contracts.Enums.RunProgramSettings enums. CompanyID and EmployeeID name the
    /// company and the owner (the one it applies to under the Private scope).
    /// </summary>
    public class RunProgramDTO
    {
        public int ID { get; set; }

        public int CompanyID { get; set; }

        public int EmployeeID { get; set; }

        public string Name { get; set; }

        public bool IsAutomatic { get; set; }

        public int ProgramType { get; set; }

        public int ScopeType { get; set; }

        public int PhoneEventOriginType { get; set; }

        public int PhoneEventDirectionType { get; set; }

        public int? PhoneStatusType { get; set; }

        public int? UrlExecutionType { get; set; }

        public int? WebRequestMethodType { get; set; }

        public string Uri { get; set; }

        public string WebRequestHeader { get; set; }

        public string WebRequestBody { get; set; }

        public string Parameter { get; set; }

        public DateTime? Tombstone { get; set; }

        public List<RunProgramLocationDTO> Locations { get; set; } = new List<RunProgramLocationDTO>();

        public List<RunProgramEmployeeDTO> Employees { get; set; } = new List<RunProgramEmployeeDTO>();
    }
}
