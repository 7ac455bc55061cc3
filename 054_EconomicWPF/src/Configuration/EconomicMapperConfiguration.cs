using AutoMapper;
using Economic.ThirdPartyModels.Models;
using Economics.Contracts.DTOs;
using EconomicWPF.Presentation;

namespace EconomicWPF.Configuration
{
    /// <summary>
    /// Maps for the product and invoice lists.
    /// </summary>
    public class EconomicMapperConfiguration : Profile
    {
        public EconomicMapperConfiguration()
        {
            CreateMap<ProductDTO, EconomicProductPresentation>();
            // The list shows booked invoices, and the PDF is fetched by the booked number.
            CreateMap<EconomicInvoice, EconomicInvoicePresentation>()
                .ForMember(d => d.InvoiceNumber, o => o.MapFrom(s => s.BookedInvoiceNumber));
        }
    }
}
