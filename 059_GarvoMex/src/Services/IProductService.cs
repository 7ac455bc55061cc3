/*
 * Declares fetching products as Item values for one whitelabel id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GarvoMex.Models;

namespace GarvoMex.Services
{
    public interface IProductService
    {
        Task<List<Item>> GetProducts(int whitelabel);
    }
}
