using System.Collections.Generic;
using RoleSystem.Models;
using RoleSystem.ViewModels;

namespace RoleSystem
{
    /// <summary>
    /// Marks which functions and roles the signed-in employee owns.
    /// </summary>
    public interface IRightsManager
    {
        FunctionsCollection AssignOwnershipProperty(FunctionsCollection allFunctions);
        List<RoleModel> AssignOwnershipProperty(List<RoleModel> assignedRoles, FunctionsCollection fun);
        bool UserHasOwnershipOverThisRole(RoleModel selectedRole, FunctionsCollection fun);
    }
}
