using AutoMapper;
using GarvoMex.Presentations;
using TaldeFen.Contracts;

namespace GarvoMex.Configurations
{
    /// <summary>
    /// The mapping screen edits a copy of a row in its dialog and copies the edits back on OK; the
    /// wrapped DTO is copied too, so the dialog never writes into the row it was opened from.
    /// </summary>
    public class TaldeFenMappingConfiguration : Profile
    {
        public TaldeFenMappingConfiguration()
        {
            CreateMap<ProductMappingDTO, ProductMappingDTO>();
            CreateMap<ZenranixProductMapping, ZenranixProductMapping>();
        }
    }
}
