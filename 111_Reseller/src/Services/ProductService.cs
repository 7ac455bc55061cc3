/*
 * Lists products for an operator by returning the repository's response unchanged, with no mapping
 * to presentation models.
 */
using CommonDTO;
using CashReseller.Contracts.DTOs;
using Reseller.Repositories;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Reseller.Services
{
    public class ProductService : IProductService
    {
        private readonly IProductRepository productRepository;

        public ProductService(IProductRepository productRepository)
        {
            this.productRepository = productRepository;
        }

        /// <summary>
        /// Callers receive ProductDTO data objects directly, unlike the services here that map to
        /// presentation types.
        /// </summary>
        public async Task<ResponseDTO<List<ProductDTO>>> GetProducts(int wlOperatorId)
        {
            return await productRepository.GetProducts(wlOperatorId);
        }
    }
}
