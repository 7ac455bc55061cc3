/*
 * Loads and saves roles, functions and node assignments as model collections. Each save returns
 * fresh stores, so callers replace their copies with the reply. Node saving takes both the edited
 * and the unmodified node store, and several calls also take the current role list.
 * UpdateAssignedRolesOnNode sends one node's assigned and unassigned role IDs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IdentityService.DTO;
using RoleSystem.Models;
using RoleSystem.ViewModels;

namespace RoleSystem
{
    /// <summary>
    /// The identity service's role endpoints: roles, functions and nodes loaded as models and saved
    /// back by their State.
    /// </summary>
    public interface IRoleApiClient
    {
        Task<List<NodeModel>> LoadNodesWithRoles(int linkedID, LinkedNodeType linkedNodeType, List<RoleModel> roles);
        Task<Tuple<List<RoleModel>, FunctionsCollection>> LoadAvailableRolesAndFunctions();
        Task<Tuple<List<RoleModel>, FunctionsCollection>> SaveRoleData(List<RoleModel> roleStore);
        Task<FunctionsCollection> SaveFunctionData(FunctionsCollection functionStore);
        Task<FunctionsCollection> LoadFunctionData();
        Task<NodesCollection> LoadNodeData(List<RoleModel> roles);
        Task<NodesCollection> SaveNodeData(NodesCollection nodeStore, NodesCollection nodeStoreUnmodified, List<RoleModel> roles);
        Task UpdateAssignedRolesOnNode(int nodeID, List<int> assignedRoles, List<int> unassignedRoles);
    }
}
