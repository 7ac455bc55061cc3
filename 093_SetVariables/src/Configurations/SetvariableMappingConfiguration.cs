using AutoMapper;
using SetVariables.Presentations;
using SetVariablesService.Contracts.DTOs;

namespace SetVariables.Configurations
{
    /// <summary>
    /// Maps the set variable service's DTOs to the grid rows and back by member name (ID and Id
    /// match regardless of case). The row state is set by the list view model, not mapped.
    /// </summary>
    public class SetvariableMappingConfiguration : Profile
    {
        public SetvariableMappingConfiguration()
        {
            CreateMap<SetVariableDTO, SetVariableModel>()
                .ForMember(d => d.ObjectState, o => o.Ignore());
            CreateMap<SetVariableModel, SetVariableDTO>();

            CreateMap<DataHistoryDTO, SetVariableHistoryModel>();
        }
    }
}
