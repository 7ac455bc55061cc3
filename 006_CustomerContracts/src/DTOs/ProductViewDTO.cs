/*
 * Bundles a product, its contract data and a product list into one object so they travel together.
 * The constructor only stores its three arguments, and all properties stay settable.
 */
using System.Collections.Generic;
using CustomerContracts.Contracts.DTOs;
using CustomerContracts.Model;

namespace CustomerContracts.DTOs
{
    public class ProductViewDTO
    {
        public ProductViewDTO(Product product, ContractDataDTO contractData, List<Product> products) 
        {
            this.Product = product;
            this.ContractData = contractData;
            this.Products = products;
        }

        public Product Product { get; set; }
        public ContractDataDTO ContractData { get; set; }
        public List<Product> Products { get; set; }
    }
}
