/*
 * Links a product to a service code by their ids, under its own Id.
 */
using System;

namespace CashReseller.Contracts.DTOs
{
    public class ProductServiceCodeDTO
    {
        public Int32 Id { get; set; }
        public Int32 ProductId { get; set; }
        public Int32 ServiceCodeId { get; set; }
    }
}
