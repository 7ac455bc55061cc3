/*
 * Describes an operator's product with its monthly fee, group and a ResellerMapping string, and it
 * can carry its ProductGroupDTO alongside ProductGroupId.
 */
using CashReseller.Contracts.Enums;
using System;

namespace CashReseller.Contracts.DTOs
{
    public class ProductDTO
    {
        public int Id { get; set; }
        public int WlOperatorId { get; set; }
        public string Name { get; set; }
        public Decimal MonthlyFee { get; set; }
        public int ProductGroupId { get; set; }
        public String ResellerMapping { get; set; }

        public virtual ProductGroupDTO ProductGroup { get; set; }
    }
}
