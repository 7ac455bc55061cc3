/*
 * Pairs a communication area template with its contract data in one object. The constructor only
 * stores both arguments, and the properties stay settable afterwards.
 */
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;

namespace CustomerContracts.DTOs
{
    public class TemplateViewDTO
    {
        public TemplateViewDTO(CommunicationAreaTemplate template, ContractDataDTO contractData) 
        {
            this.Template = template;
            this.ContractData = contractData;
        }

        public CommunicationAreaTemplate Template { get; set; }
        public ContractDataDTO ContractData { get; set; }
    }
}
