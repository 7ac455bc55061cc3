/*
 * Identifies an order by Id, with its OrderStatus and a nullable OrderDate.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class OrderDTO
    {

        public virtual int Id { get; set; }
        public virtual OrderStatus OrderStatus { get; set; }
        public virtual DateTime? OrderDate { get; set; }
    }
}
