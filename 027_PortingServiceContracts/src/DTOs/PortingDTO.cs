/*
 * Data carrier for one porting record, its audit fields and the lines it holds; it has no
 * behaviour of its own.
 */
using System;
using System.Collections.Generic;
namespace PortingService.Contracts.DTOs
{
    public class PortingDTO
    {
        public int ID { get; set; }
        public int Company { get; set; }
        public bool? MobilePorting { get; set; }
        public DateTime? MobilesCreated { get; set; }
        public string Comment { get; set; }
        public int? OrderID { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public string CreatedUser { get; set; }
        public DateTime? PortingDate { get; set; }
        /// <summary>
        /// Not initialised here, so it stays null until a caller assigns a list.
        /// </summary>
        public List<PortingLineDTO> PortingLines { get; set; }
    }
}
