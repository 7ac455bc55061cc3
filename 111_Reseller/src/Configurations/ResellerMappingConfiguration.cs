/*
 * Registers AutoMapper maps from the reseller contract DTOs to the presentation classes. Only
 * imported rows and mobiles also map back, matching the repository calls that take those DTOs as
 * input.
 */
using AutoMapper;
using CashReseller.Contracts.DTOs;
using Reseller.Presentations;

namespace Reseller.Configurations
{
    /// <summary>
    /// Maps the reseller contract DTOs to the grid presentations and back.
    /// </summary>
    public class ResellerMappingConfiguration : Profile
    {
        public ResellerMappingConfiguration()
        {
            CreateMap<AggregatedDTO, Aggregated>();
            CreateMap<ImportLogDTO, ImportLog>();
            // ReverseMap lets an edited Imported_LorvaNo become an Imported_Hi3GDTO again. The
            // other maps are one-way, so mapping those presentations back to DTOs finds no
            // configured map and fails.
            CreateMap<Imported_Hi3GDTO, Imported_LorvaNo>().ReverseMap();
            CreateMap<Imported_LorvaNoHistoryDTO, Imported_LorvaNoHistory>();
            CreateMap<MobileDTO, Mobile>().ReverseMap();
            CreateMap<MobileHistoryDTO, MobileHistory>();
            CreateMap<NormalizedDTO, Normalized>();
        }
    }
}
