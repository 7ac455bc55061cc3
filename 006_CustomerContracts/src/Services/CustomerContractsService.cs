/*
 * Front for customer contract, product and price operations, almost all delegated one-to-one to
 * ICustomerContractRepository. Extra work happens in a few places. GetContractData sorts the
 * returned companies by name. UpdateProduct and UpdateProducts copy saved values back into the
 * caller's objects and mark them Unchanged. GetAllContracts and GetMainActiveContracts check
 * Success, then map repository data to Contract lists through AutoMapper. The other methods return
 * the repository's result or response object directly.
 */
using AutoMapper;
using CommonDTO;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Contracts.Enums;
using CustomerContracts.Interfaces.Repositories;
using CustomerContracts.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace CustomerContracts.Services
{
    public class CustomerContractsService : ICustomerContractsService
    {
        private readonly ICustomerContractRepository repository;
        private readonly IMapper mapper;

        public CustomerContractsService(ICustomerContractRepository repository, IMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        #region GET
        public async Task<List<Product>> GetProducts(int wloperatorId)
        {
            return await repository.GetProducts(wloperatorId);
        }

        public async Task<ProductDTO> GetProductDetails(int productId, int companyId)
        {
            return await repository.GetProductDetails(productId, companyId);
        }

        public async Task<CustomerContractListDTO> GetContracts(int companyId)
        {
            return await repository.GetContracts(companyId);
        }

        public async Task<Contract> GetContract(int company, int orderId)
        {
            return await repository.GetContract(company, orderId);
        }

        /// <summary>
        /// Returns the repository's ContractDataDTO after replacing its Companies list with a copy
        /// ordered by Name. OrderBy is stable, so companies with equal names keep the repository's
        /// order.
        /// </summary>
        public async Task<ContractDataDTO> GetContractData(int wloperatorId)
        {
            var data = await repository.GetContractData(wloperatorId);

            // Sort companies by name
            data.Companies = data.Companies.OrderBy(c => c.Name).ToList();

            return data;
        }

        #endregion

        #region UPDATE
        /// <summary>
        /// Saves the product for a company. When the save succeeds with data, the returned product
        /// is marked Unchanged. If the passed object is also a Product, the saved values are copied
        /// into it via UpdateValues and its state is reset, so the instance the caller holds
        /// reflects the stored record. The repository response is returned whatever the outcome.
        /// </summary>
        public async Task<ResponseDTO<Product>> UpdateProduct(ProductDTO product, int companyId)
        {
            var result = await repository.UpdateProduct(product, companyId);

            // Both checks are needed: a successful response may carry no data, and result.Data is
            // dereferenced below.
            if (result.Success && result.Data != null)
            {
                // Mark as unchanged so editors don't stay dirty
                result.Data.ObjectState = Layout.ObjectState.Unchanged;

                // keep the live object authoritative
                var existing = product as Product;
                if (existing != null)
                {
                    existing.UpdateValues(result.Data);
                    existing.ObjectState = Layout.ObjectState.Unchanged;
                }
                else
                {
                    product = result.Data;
                }
            }

            return result;
        }

        /// <summary>
        /// Saves a batch, then for each returned product finds the passed item with the same Id. If
        /// that item is a Product, the saved values are copied into it and it is marked Unchanged.
        /// For example, saving items with Id 3 and 7 updates those two caller objects in place.
        /// </summary>
        public async Task<ResponseDTO<List<Product>>> UpdateProducts(List<ProductDTO> products)
        {
            var result = await repository.UpdateProducts(products);

            if (result.Success)
            {
                foreach (var product in result.Data)
                {
                    product.ObjectState = Layout.ObjectState.Unchanged;

                    // Keep local ViewModel alive
                    var existing = products.FirstOrDefault(p => p.Id == product.Id);
                    if (existing != null)
                    {
                        var ep = existing as Product;
                        if (ep != null)
                        {
                            ep.UpdateValues(product);
                            ep.ObjectState = Layout.ObjectState.Unchanged;
                        }
                        else
                        {
                            existing = product;
                        }
                    }
                }

            }

            return result;
        }

        public async Task<ResponseDTO<Contract>> CreateContract(CustomerContractDTO contract)
        {
            return await repository.CreateContract(contract);
        }

        public async Task<ResponseDTO<Contract>> UpdateContract(CustomerContractDTO contract)
        {
            return await repository.UpdateContract(contract);
        }
        #endregion

        /// <summary>
        /// Passes the current owner, the contract id and the new owner straight to the repository
        /// and returns its response.
        /// </summary>
        public async Task<ResponseDTO> ChangeCompanyOnContract(int companyId, int id, int newCompanyId)
        {
            return await repository.ChangeCompanyOnContract(companyId, id, newCompanyId);
        }

        public async Task<ResponseDTO<MemoryStream>> ExportPrices(int wlOperatorId, FileType fileType)
        {
            return await repository.ExportPrices(wlOperatorId, fileType);
        }

        /// <summary>
        /// The file argument is a string handed to the repository unchanged; this method does no
        /// parsing or validation of it.
        /// </summary>
        public async Task<ResponseDTO> ImportPrices(int wlOperatorId, string file)
        {
            return await repository.ImportPrices(wlOperatorId, file);
        }

        public async Task<ResponseDTO<SupportDataDTO>> GetSupportData(int companyId)
        {

            return await repository.GetSupportData(companyId);

        }

        public async Task<ResponseDTO> ConfirmContract(int companyId, int orderId)
        {
            return await repository.ConfirmContract(companyId, orderId);
        }

        public async Task<ResponseDTO<List<ProductPriceDTO>>> GetProductPrices(int companyId)
        {
            return await repository.GetProductPrices(companyId);
        }

        public async Task<ResponseDTO> DeleteCommunicationArea(int communicationAreaId)
        {
            return await repository.DeleteCommunicationArea(communicationAreaId);
        }

        /// <summary>
        /// Null companyId or contractStatus values are passed on as they are. On success the
        /// repository data is mapped to Contract models; on failure only its errors are returned.
        /// </summary>
        public async Task<ResponseDTO<List<Contract>>> GetAllContracts(int wlOperatorId, int? companyId, ContractStatus? contractStatus)
        {
            var response = await repository.GetAllContracts(wlOperatorId, companyId, contractStatus);

            if (!response.Success)
            {
                return new ResponseDTO<List<Contract>>(response.Errors);
            }

            // Convert contracts into real client-models
            var converted = mapper.Map<List<Contract>>(response.Data);

            return new ResponseDTO<List<Contract>>(converted);
        }

        /// <summary>
        /// Same error-then-map flow as GetAllContracts, for a single company.
        /// </summary>
        public async Task<ResponseDTO<List<Contract>>> GetMainActiveContracts(int companyId)
        {
            var response = await repository.GetMainActiveContracts(companyId);

            if (!response.Success)
            {
                return new ResponseDTO<List<Contract>>(response.Errors);
            }

            var converted = mapper.Map<List<Contract>>(response.Data);

            return new ResponseDTO<List<Contract>>(converted);
        }

        /// <summary>
        /// The date is nullable and forwarded unchanged, so a null value reaches the repository as
        /// null.
        /// </summary>
        public async Task<ResponseDTO> SetExtensionDate(int companyId, int contractId, DateTime? extensionDate)
        {
            return await repository.SetExtensionDate(companyId, contractId, extensionDate);
        }

        public async Task<ResponseDTO> SetExpiredDate(int companyId, int contractId, DateTime? expiredDate)
        {
            return await repository.SetExpiredDate(companyId, contractId, expiredDate);
        }

    }
}
