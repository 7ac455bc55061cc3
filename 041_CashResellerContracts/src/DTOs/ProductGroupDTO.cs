/*
 * Names a product group and ties it to an operator id.
 */
using System;

namespace CashReseller.Contracts.DTOs
{
    public class ProductGroupDTO
    {
        public Int32 Id { get; set; }
        public Int32 WlOperatorId { get; set; }
        public String Name { get; set; }
    }
}
