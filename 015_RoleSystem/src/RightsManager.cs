/*
 * Sets Ownership flags from the token manager's per-function access checks: a function counts as
 * owned when its parent is accessible, and a role when the parents of all its functions are.
 * Objects are changed in place.
 */
using RoleSystem.Models;
using RoleSystem.ViewModels;
using Authentication;
using System.Collections.Generic;
using System.Linq;

namespace RoleSystem
{
public class RightsManager : IRightsManager
{
    private readonly ITokenManager tokenManager;

    public RightsManager(ITokenManager tokenManager)
    {
        this.tokenManager = tokenManager;
    }

    public FunctionsCollection AssignOwnershipProperty(FunctionsCollection allFunctions)
    {
        if (allFunctions == null)
            return null;
        else
        {
            List<FunctionModel> filteredFunctions = allFunctions.Where(f => tokenManager.ValidateEmployeeAccessToFunction(f.ID.Value)).ToList();

            foreach (FunctionModel fun in allFunctions)
            {
                // Example: if function 5 is accessible, every function whose ParentID is 5 becomes
                // owned, and all others get false.
                fun.Ownership  = filteredFunctions.Where(f=>f.ID==fun.ParentID).Any();
            }
            return allFunctions;
        }
    }

    public List<RoleModel> AssignOwnershipProperty(List<RoleModel> assignedRoles, FunctionsCollection fun)
    {
        foreach (RoleModel role in assignedRoles)
        {
            role.Ownership = UserHasOwnershipOverThisRole(role, fun);
        }
        return assignedRoles;
    }

    public  bool UserHasOwnershipOverThisRole(RoleModel selectedRole, FunctionsCollection fun)
    {
        if (selectedRole == null)
        {
            return false;
        }

        var filteredFunctions = fun
            .Select(f => f.ID)
            .Where(f => tokenManager.ValidateEmployeeAccessToFunction(f.Value))
            .ToList();

        // Compares against the functions' parent IDs, not their own IDs; a role with no functions
        // is owned, because All returns true on an empty sequence.
        bool hasAccessToAllFunctions = selectedRole.Functions
            .All(f => filteredFunctions.Contains(f.ParentID));

        return hasAccessToAllFunctions;
    }
}
}
