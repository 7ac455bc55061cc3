/*
 * Fetches products for an operator through the product repository and turns them into presentation
 * rows. A failed repository response is passed on with its errors only, while a successful one is
 * mapped with AutoMapper and every row is marked unchanged.
 */
using CommonDTO;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.DTOs;
using Economics.Contracts.Enums;
using EconomicWPF.Presentation;
using EconomicWPF.Repositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EconomicWPF.Services
{
    public class ProductService : IProductService
    {
        private readonly IProductRepository productRepository;
        private readonly AutoMapper.IMapper mapper;
        public ProductService(IProductRepository productRepository, AutoMapper.IMapper mapper)
        {
            this.productRepository = productRepository;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<EconomicProductPresentation>>> GetProducts(int wlOperatorId, ProductSearch search)
        {
            var response = await productRepository.GetProducts(wlOperatorId, search);

            if (!response.Success)
            {
                return new ResponseDTO<List<EconomicProductPresentation>>(response.Errors);
            }

            var mapped = this.mapper.Map<List<EconomicProductPresentation>>(response.Data);
            // Every mapped row starts in the Unchanged state, set after mapping so it applies to
            // the objects the mapper produced.
            mapped.ForEach(x => x.ObjectState = Layout.ObjectState.Unchanged);
            return new ResponseDTO<List<EconomicProductPresentation>>(mapped);
        }
    }
}
