/*
 * Serializable bundle of a company, one order and that order's lines, used as input for an order
 * report.
 */
using System;
using System.Collections.Generic;
using WebOrderDB;

namespace WebOrderModel
{
    [Serializable]
    public class OrderReportData
    {
        public Company Company { get; set; }
        public Order Order { get; set; }
        public List<Orderline> OrderLines { get; set; }
    }
}
