using CommonDTO;
using Economics.Contracts.DTOs;
using Economics.Contracts.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EconomicWPF.Repositories
{
    /// <summary>
    /// The operator's products on the Economic service; implemented by ProductRepository.
    /// </summary>
    public interface IProductRepository
    {
        Task<ResponseDTO<List<ProductDTO>>> GetProducts(int wlOperatorId, ProductSearch search);
    }
}
