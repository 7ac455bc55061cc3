/*
 * Change set for functions: integer IDs to delete, plus full Function objects to update and to
 * insert. None of the three lists is created here, so each stays null until assigned.
 */
using System.Collections.Generic;

namespace IdentityService.DTO
{
    public class ChangedFunctions
    {
        public List<int> FunctionsToDelete { get; set; }
        public List<Function> FunctionsToUpdate { get; set; }
        public List<Function> FunctionsToInsert { get; set; }

    }
}
