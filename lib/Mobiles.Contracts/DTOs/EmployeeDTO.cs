/*
 * Identifies an employee by an int Id and a Name string.
 */
using System;
using System.Collections.Generic;
using Mobiles.Contracts.Enums;

namespace Mobiles.Contracts.DTOs
{
    public class EmployeeDTO
    {

        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
    }
}
