/*
 * Exposes the function list held by a function repository, returning the repository's list as it
 * is with no mapping or filtering.
 */
using IdentityService.DTO;
using IdentityWPF.Repositories.Interfaces;
using IdentityWPF.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace IdentityWPF.Services
{
    public class FunctionService : IFunctionService
    {
        private readonly IFunctionRepository repository;
        

        public FunctionService(IFunctionRepository repository)
        {
            this.repository = repository;
        }

        public async Task<List<Function>> GetFunctions()
        {
            return await repository.GetFunctions();
        }
    }
}
