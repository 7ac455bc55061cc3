/*
 * One line on a delivery note: a product quantity tied to its note, order line and order product,
 * with a last-edit stamp.
 */
using System;

namespace Warehouse.Contracts.DTO
{
    public class DeliveryLineDTO
    {
        /// <summary>
        /// Starts Product as an empty ProductDTO so callers can set its fields without a null
        /// check; its Id stays 0 until filled.
        /// </summary>
        public DeliveryLineDTO()
        {
            this.Product = new ProductDTO();
        }

        public int ID { get; set; }
        public int DeliveryNoteId { get; set; }
        public int ProductID { get; set; }
        public int OrderProductId { get; set; }
        public int OrderLineId { get; set;}
        public int Quantity { get; set; }
        public string LastEditUser { get; set; }
        public DateTime LastEdit { get; set; }
        public ProductDTO Product { get; set; }

    }
}
