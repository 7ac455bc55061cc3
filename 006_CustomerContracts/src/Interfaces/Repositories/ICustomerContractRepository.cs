/*
 * Declares data access for products, prices and customer contracts. It covers reading and updating
 * products; creating, updating, confirming and reassigning contracts; setting their extension and
 * expiry dates; and exporting or importing price lists. The first product and contract reads
 * return bare values, while the writes and the later reads answer in a ResponseDTO.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Contracts.Enums;
using CustomerContracts.Model;

namespace CustomerContracts.Interfaces.Repositories
{
    public interface ICustomerContractRepository
    {
        Task<List<Product>> GetProducts(int wloperatorId);
        Task<ProductDTO> GetProductDetails(int productId, int companyId);
        Task<CustomerContractListDTO> GetContracts(int companyId);
        Task<ContractDataDTO> GetContractData(int wloperatorId);
        Task<ResponseDTO<Product>> UpdateProduct(ProductDTO product, int companyId);
        Task<ResponseDTO<List<Product>>> UpdateProducts(List<ProductDTO> products);

        /// <summary>
        /// This overloads GetContracts(int). A call GetContracts(5) picks the one-argument form,
        /// which returns a CustomerContractListDTO. GetContracts(5, null) picks this form, which
        /// returns a list of Contract models.
        /// </summary>
        Task<List<Contract>> GetContracts(int company, int? id);
        Task<Contract> GetContract(int company, int orderId);
        Task<ResponseDTO<Contract>> CreateContract(CustomerContractDTO contract);
        Task<ResponseDTO<Contract>> UpdateContract(CustomerContractDTO contract);
        Task<ResponseDTO> ChangeCompanyOnContract(int companyId, int id, int newCompanyId);
        /// <summary>
        /// Returns the price export as an in-memory stream in the requested FileType.
        /// </summary>
        Task<ResponseDTO<MemoryStream>> ExportPrices(int wlOperatorId, FileType fileType);
        Task<ResponseDTO> ImportPrices(int wlOperatorId, string file);
        Task<ResponseDTO<SupportDataDTO>> GetSupportData(int companyId);
        Task<ResponseDTO> ConfirmContract(int companyId, int orderId);
        Task<ResponseDTO<List<ProductPriceDTO>>> GetProductPrices(int companyId);
        Task<ResponseDTO<List<CustomerContractDTO>>> GetAllContracts(int wlOperatorId, int? companyId, ContractStatus? contractStatus);
        Task<ResponseDTO<List<CustomerContractDTO>>> GetMainActiveContracts(int companyId);
        Task<ResponseDTO> DeleteCommunicationArea(int communicationAreaId);
        Task<ResponseDTO> SetExtensionDate(int companyId, int contractId, DateTime? extensionDate);
        Task<ResponseDTO> SetExpiredDate(int companyId, int contractId, DateTime? expiredDate);
    }
}
