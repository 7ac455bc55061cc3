/*
 * Request body with a single non-nullable CloseDate, which reads as DateTime.MinValue if never
 * set.
 */
using System;

namespace EmployeeService.Contracts.DTOs
{
    public class CloseEmployeeRequestDTO
    {
        public DateTime CloseDate { get; set; }
    }
}
