/*
 * Maps an internal ProductId under a WLOperatorId to a string ReferenceId, carrying both the
 * integer ids and the display names of its recursion and billing terms, plus audit fields.
 */
using System;

namespace CloudFactorySystem.Contracts.DTOs
{
    public class ProductCloudFactoryMappingDTO
    {
        public int Id { get; set; }
        public int WLOperatorId { get; set; }
        public int ProductId { get; set; }
        public string Name { get; set; }
        public string ReferenceId { get; set; }
        /// <summary>
        /// Integer id; RecursionTermName holds the matching label.
        /// </summary>
        public int RecursionTerm { get; set; }
        public string RecursionTermName { get; set; }
        public int BillingTerm { get; set; }
        public string BillingTermName { get; set; }

        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}
