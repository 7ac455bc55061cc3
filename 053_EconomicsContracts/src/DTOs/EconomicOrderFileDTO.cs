/*
 * Stores one file attached to an order, identified by OrderId, with its name, OrderFileType, raw
 * bytes and creation time.
 */
using Economics.Contracts.Enums;
using System;

namespace Economics.Contracts.DTOs
{
    public class EconomicOrderFileDTO
    {
        public int Id { get; set; }
        public int OrderId { get; set; }
        public string FileName { get; set; }
        public OrderFileType Type { get; set; }
        public byte[] Data { get; set; }
        public DateTime Created { get; set; }
    }
}
