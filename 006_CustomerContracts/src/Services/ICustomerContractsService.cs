/*
 * Declares the contract and product operations. The older reads, GetProducts, GetProductDetails,
 * GetContracts, GetContract and GetContractData, return their result bare, while the writes and
 * the newer reads wrap it in ResponseDTO. Most calls are scoped by a company id; products, price
 * export and import, contract data and the contract list are scoped by an operator id.
 */
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Contracts.Enums;
using CustomerContracts.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public interface ICustomerContractsService
    {
        Task<List<Product>> GetProducts(int wloperatorId);
        Task<ProductDTO> GetProductDetails(int productId, int companyId);
        Task<CustomerContractListDTO> GetContracts(int companyId);
        Task<Contract> GetContract(int company, int orderId);
        Task<ContractDataDTO> GetContractData(int wloperatorId);
        Task<ResponseDTO<Product>> UpdateProduct(ProductDTO product, int companyId);
        Task<ResponseDTO<Contract>> CreateContract(CustomerContractDTO contract);
        Task<ResponseDTO<Contract>> UpdateContract(CustomerContractDTO contract);
        Task<ResponseDTO> ChangeCompanyOnContract(int companyId, int id, int newCompanyId);
        Task<ResponseDTO<MemoryStream>> ExportPrices(int wlOperatorId, FileType fileType);
        /// <summary>
        /// ExportPrices returns a MemoryStream in a chosen FileType, while this call takes the file
        /// as a string.
        /// </summary>
        Task<ResponseDTO> ImportPrices(int wlOperatorId, string file);
        Task<ResponseDTO<SupportDataDTO>> GetSupportData(int companyId);
        Task<ResponseDTO> ConfirmContract(int companyId, int orderId);
        Task<ResponseDTO<List<ProductPriceDTO>>> GetProductPrices(int companyId);
        Task<ResponseDTO> DeleteCommunicationArea(int communicationAreaId);
        /// <summary>
        /// The company and status filters are nullable, so a caller can pass null for either or
        /// both.
        /// </summary>
        Task<ResponseDTO<List<Contract>>> GetAllContracts(int wlOperatorId, int? companyId, ContractStatus? contractStatus);
        Task<ResponseDTO<List<Contract>>> GetMainActiveContracts(int companyId);
        Task<ResponseDTO> SetExtensionDate(int companyId, int contractId, DateTime? extensionDate);
        Task<ResponseDTO> SetExpiredDate(int companyId, int contractId, DateTime? expiredDate);
    }
}
