/*
 * Defines AutoMapper conversions between the contract DTO types and the presentation models, each
 * in both directions, so data can be copied across the two layers without manual property
 * assignment. Properties are matched by name. The profile takes effect only once it is added to a
 * mapper configuration.
 */
using AutoMapper;
using OfferSystem.Contracts.DTOs;
using OfferSystem.Presentations;

namespace OfferSystem.Configurations
{
    public class OfferMappingConfiguration : Profile
    {
        public OfferMappingConfiguration()
        {
            // ReverseMap adds the opposite direction, so OfferType maps back to OfferTypeDTO by
            // the same name-based rules.
            CreateMap<OfferTypeDTO, OfferType>().ReverseMap();
            CreateMap<OfferStatusDTO, OfferStatus>().ReverseMap();
            CreateMap<OfferDTO, Offer>().ReverseMap();
            CreateMap<OfferProductLineDTO, OfferProductLine>().ReverseMap();
            CreateMap<OfferTemplateDTO, OfferTemplate>().ReverseMap();
            CreateMap<OfferTextLineDTO, OfferTextLine>().ReverseMap();
            CreateMap<TemplateDTO, Template>().ReverseMap();
            CreateMap<OfferDetailDTO, OfferDetail>().ReverseMap();
            CreateMap<TemplateProductGroupDTO, TemplateProductGroup>().ReverseMap();
            CreateMap<PlaceholderDTO, Placeholder>().ReverseMap();
            CreateMap<CustomPlaceholderDTO, CustomPlaceholder>().ReverseMap();
            CreateMap<OfferContractDTO, OfferContract>().ReverseMap();
            CreateMap<OfferContractRecipientDTO, OfferContractRecipient>().ReverseMap();
            CreateMap<OfferContractDocumentDTO, OfferContractDocument>().ReverseMap();
            CreateMap<WhitelabelContractConfigDTO, WhitelabelContractConfig>().ReverseMap();
            CreateMap<SignerDTO, ContractSigner>().ReverseMap();
            CreateMap<ContractRecipientDTO, ContractRecipient>().ReverseMap();
            CreateMap<OfferTypeConfigDTO, OfferTypeConfig>().ReverseMap();
            CreateMap<OfferContractVoidDTO, OfferContractVoid>().ReverseMap();
            CreateMap<OfferContractInformationDTO, OfferContractInformation>().ReverseMap();
            CreateMap<TemplateTypeDTO, TemplateType>().ReverseMap();
            // TemplateProductGroup is paired with both TemplateProductGroupDTO and this simple
            // DTO, so the destination type named at the call decides which map is used.
            CreateMap<TemplateProductGroupSimpleDTO, TemplateProductGroup>().ReverseMap();
            CreateMap<EmployeeSignerDTO, EmployeeSigner>().ReverseMap();
            CreateMap<SignerTextDTO, SignerText>().ReverseMap();
        }
    }
}
