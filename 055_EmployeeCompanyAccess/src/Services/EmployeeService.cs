/*
 * Fetches a company's employees through the employee client and reduces each record to a pair of
 * its Id and Name, keeping the order in which the client returns them.
 */
using ApiClients.EmployeeAPI;
using EmployeeCompanyAccess.Interfaces.Services;
using EmployeeService.Contracts;
using EmployeeService.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EmployeeCompanyAccess.Services
{
    public class EmployeeService : IEmployeeService
    {
        private readonly IEmployeeClient client;

        public EmployeeService(IEmployeeClient client)
        {
            this.client = client;
        }
        public async Task<List<KeyValuePair<int?, string>>> GetEmployees(int companyId)
        {
            var result = await client.GetEmployeesSimple(companyId, false);
            // An empty result from the client gives an empty list, not null.
            var coll = new List<KeyValuePair<int?, string>>();
            foreach (var data in result)
            {
                coll.Add(new KeyValuePair<int?, string>(data.Id, data.Name));
            }
            return coll;
        }
    }
}
