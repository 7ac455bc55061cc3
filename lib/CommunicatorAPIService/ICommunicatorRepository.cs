namespace CommunicatorAPIService
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Communicator.Services.DTO;
    using Communicator.Services.DTO.RunProgramDTOs;

    /// <summary>
    /// The communicator data the screens read and write, for the signed-in user. The form that
    /// creates it owns it and disposes it when it closes.
    /// </summary>
    public interface ICommunicatorRepository : IDisposable
    {
        /// <summary>The signed-in employee.</summary>
        Task<Employee> GetEmployee();

        Task<List<Employee>> GetEmployeesAsync(int company);

        Task<List<CompanyLocation>> GetCompanyLocations(int company);

        /// <summary>The company's templates that the employee may see.</summary>
        Task<List<MessageTemplate>> GetMessageTemplates(int company, int employee);

        /// <summary>Stores a new template (ID 0) or updates a stored one, with its locations and employees.</summary>
        Task SaveDTO(MessageTemplate template);

        Task RemoveDTO(MessageTemplate template);

        /// <summary>The company's run-program rules that apply to the employee.</summary>
        Task<List<RunProgramDTO>> GetRunPrograms(int company, int employee);

        /// <summary>
        /// Stores a new rule (ID 0) or updates a stored one, with its location and employee links; a
        /// rule or link with a Tombstone is deleted.
        /// </summary>
        Task SaveDTO(RunProgramDTO runProgram);
    }
}
