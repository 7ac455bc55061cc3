using CommonDTO;
using Economics.Contracts.Enums;
using EconomicWPF.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EconomicWPF.Services
{
    /// <summary>
    /// The operator's products as grid rows; implemented by ProductService.
    /// </summary>
    public interface IProductService
    {
        Task<ResponseDTO<List<EconomicProductPresentation>>> GetProducts(int wlOperatorId, ProductSearch search);
    }
}
