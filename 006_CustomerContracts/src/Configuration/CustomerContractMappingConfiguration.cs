/*
 * Defines the AutoMapper maps between the model types and their DTOs, and most of them run both
 * ways through ReverseMap. Members with matching names map on their own, and ForMember renames or
 * converts the rest. The four aliases bind these DTO names to CustomerContracts.Contracts.DTOs,
 * because ContractRating DTOs are imported as well.
 */
using AutoMapper;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;
using ContractRating.Contracts.DTOs;
using CustomerContractDTO = CustomerContracts.Contracts.DTOs.CustomerContractDTO;
using CustomerContractRedeemDTO = CustomerContracts.Contracts.DTOs.CustomerContractRedeemDTO;
using WhitelabelConfigurationDTO = CustomerContracts.Contracts.DTOs.WhitelabelConfigurationDTO;
using CompanyConfigurationDTO = CustomerContracts.Contracts.DTOs.CompanyConfigurationDTO;


namespace CustomerContracts.Configuration
{
    public class CustomerContractMappingConfiguration : Profile
    {
        public CustomerContractMappingConfiguration()
        {
            CreateMap<Contract, CustomerContractDTO>().ReverseMap();
            
            CreateMap<ExtensionType, ExtensionTypeDTO>().ReverseMap();
            CreateMap<ExtensionProductType, ExtensionProductTypeDTO>().ReverseMap();

            // Number comes in as a string and is parsed to long. long.Parse throws on null, empty
            // or non-numeric text such as "12a", which fails the whole mapping. The calculated
            // durations fill Duration and CoveredDuration.
            CreateMap<AggregatedDTO, Aggregated>()
                .ForMember(x => x.Number, x => x.MapFrom(x => long.Parse(x.Number)))
                .ForMember(x => x.Duration, x => x.MapFrom(x => x.DurationCalculated))
                .ForMember(x => x.CoveredDuration, x => x.MapFrom(x => x.CoveredDurationCalculated))
                .ReverseMap();

            // The two directions are declared separately. Model-to-DTO maps by name only, while
            // DTO-to-model also fills ServiceCodeName from the nested ServiceCode's InvoiceName.
            CreateMap<EconomicServiceCode, EconomicServiceCodeDTO>();
            CreateMap<EconomicServiceCodeDTO, EconomicServiceCode>()
                .ForMember(x => x.ServiceCodeName, x => x.MapFrom(x => x.ServiceCode.InvoiceName));

            // CallTo and the calculated call and covered durations are renamed onto ToNumber,
            // Duration and CoveredDuration, and the other members map by name.
            CreateMap<StatisticCDRDTO, StatisticCDR>()
                .ForMember(x => x.Duration, x => x.MapFrom(x => x.CallDurationCalculated))
                .ForMember(x => x.ToNumber, x => x.MapFrom(x => x.CallTo))
                .ForMember(x => x.CoveredDuration, x => x.MapFrom(x => x.CoveredDurationCalculated))
                .ReverseMap();
            
            CreateMap<Model.AggregatedGroup, Model.Aggregated>().ReverseMap();
            CreateMap<Model.FinancingPartner, FinancingPartnerDTO>().ReverseMap();

            CreateMap<OverdraftReport, OverdraftReportDTO>().ReverseMap();
            // OverdraftReport and FullReport both map to OverdraftReportDTO, so the destination
            // type given to the mapper decides which map is used.
            CreateMap<FullReport, OverdraftReportDTO>().ReverseMap();
            CreateMap<OverdraftSummedLine, OverdraftSummedLineDTO>().ReverseMap();
            CreateMap<ServiceFeeLine, ServiceFeeLineDTO>().ReverseMap();

            CreateMap<CustomerContractRedeem, CustomerContractRedeemDTO>().ReverseMap();

            CreateMap<WhitelabelConfiguration, WhitelabelConfigurationDTO>().ReverseMap();
            CreateMap<CompanyConfiguration, CompanyConfigurationDTO>().ReverseMap();
        }
    }
}
