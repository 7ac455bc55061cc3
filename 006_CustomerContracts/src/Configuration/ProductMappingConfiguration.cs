/*
 * Defines AutoMapper maps in both directions between the product, price and communication-area
 * models and their DTOs. It also adds a CommunicationArea-to-CommunicationArea map, which lets one
 * area be copied onto another.
 */
using AutoMapper;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;

namespace CustomerContracts.Configuration
{
    public class ProductMappingConfiguration : Profile
    {
        public ProductMappingConfiguration()
        {
            this.CreateMap<Product, ProductDTO>().ReverseMap();
            this.CreateMap<ProductPrice, ProductPriceDTO>().ReverseMap();
            this.CreateMap<CommunicationAreaDTO, CommunicationArea>().ReverseMap();
            this.CreateMap<CommunicationArea, CommunicationArea>().ReverseMap();
        }
    }
}
