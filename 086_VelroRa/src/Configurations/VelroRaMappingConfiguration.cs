using AutoMapper;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Configurations
{
    /// <summary>
    /// Maps the VelroRa API's DTOs to the grid rows and back by member name. The row state is set
    /// by the view models, not mapped. CallControlLog wraps its DTO, so it is built from it.
    /// </summary>
    public class VelroRaMappingConfiguration : Profile
    {
        public VelroRaMappingConfiguration()
        {
            CreateMap<CustomerDTO, Customer>().ForMember(d => d.ObjectState, o => o.Ignore());
            CreateMap<Customer, CustomerDTO>();
            CreateMap<CustomerLicenseDTO, CustomerLicense>().ForMember(d => d.ObjectState, o => o.Ignore());
            CreateMap<CustomerLicense, CustomerLicenseDTO>();
            CreateMap<UserDTO, User>().ForMember(d => d.ObjectState, o => o.Ignore());
            CreateMap<User, UserDTO>();
            CreateMap<UserLicenseDTO, UserLicense>().ForMember(d => d.ObjectState, o => o.Ignore());
            CreateMap<UserLicense, UserLicenseDTO>();
            CreateMap<PhoneConnectorDTO, PhoneConnector>().ForMember(d => d.ObjectState, o => o.Ignore());
            CreateMap<PhoneConnector, PhoneConnectorDTO>();
            CreateMap<WhitelabelResellerDTO, WhitelabelReseller>().ForMember(d => d.ObjectState, o => o.Ignore());
            CreateMap<WhitelabelReseller, WhitelabelResellerDTO>();
            CreateMap<WebhookCallDTO, WebhookCall>();
            CreateMap<CallControlLogDTO, CallControlLog>().ConstructUsing(d => new CallControlLog(d));
        }
    }
}
