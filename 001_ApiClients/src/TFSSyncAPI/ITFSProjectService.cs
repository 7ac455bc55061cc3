/*
 * Declares asynchronous reads of TFS project metadata: areas, projects, work item types and
 * iterations as string lists, iterations, backlogs and users as DTOs, and user names for one
 * project.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TFSSync.Contracts.DTOs;

namespace ApiClients.TFSSyncAPI
{
    public interface ITFSProjectService
    {
        Task<List<string>> GetAreas();
        Task<List<string>> GetTFSIterations();
        Task<List<IterationDTO>> GetIterations();
        Task<List<string>> GetProjects();
        Task<List<BacklogDTO>> GetBacklogs();
        Task<List<TFSUserDTO>> GetUsers();
        Task<List<string>> GetUsers(string projectName);
        Task<List<string>> GetWorkItemTypes();
    }
}
