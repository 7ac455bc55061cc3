/*
 * Loads one whitelabel's products from the API client as ID and name items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.TaldeFenAPI;
using TaldeFen.Contracts;
using GarvoMex.Models;

namespace GarvoMex.Services
{
    public class ProductService : IProductService
    {
        private readonly ITaldeFenClient client;

        public ProductService(ITaldeFenClient client = null)
        {
            this.client = client;
        }

        public async Task<List<Item>> GetProducts(int whitelabel)
        {
            var products = await client.GetProducts(whitelabel);
            // A failed call throws instead of returning its errors, and the client must have been
            // supplied, as it is used without a null check.
            if(!products.Success)
                throw new Exception("Could not get products");

            return products.Data.Select(x => new Item(x.ID, x.Name)).ToList();
        }
    }
}
