/*
 * GetRows fetches the rows for one company, maps them to grid rows and attaches the shared
 * company, employee and location lists to each. Create, update and delete each pass a per-row send
 * function to SendRows. SendRows awaits one request at a time in list order and builds the
 * combined response.
 */
using ApiClients.DDIAPI;
using AutoMapper;
using CommonDTO;
using DDI.Interfaces;
using DDI.Presentation;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DDI.Services
{
    /// <summary>
    /// Loads a company's direct-dial numbers through the DDI client as grid rows and sends
    /// created, changed and deleted rows back one by one. A failed row does not stop the others;
    /// its errors are returned both in one flat list and grouped under the row's number.
    /// </summary>
    public class DDIService : IDDIService
    {
        private readonly IDDIClient ddiClient;
        private readonly IMapper mapper;

        public DDIService(IDDIClient ddiClient, IMapper mapper)
        {
            this.ddiClient = ddiClient;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<DisplayDDI>>> GetRows(int companyId, List<Company> companies, List<Employee> employees, List<CompanyLocation> companyLocations)
        {
            var response = await ddiClient.GetDDIs(companyId);
            if (!response.Success)
            {
                // A failed fetch returns the client's errors and no rows.
                return new ResponseDTO<List<DisplayDDI>>(response.Errors);
            }

            // Null data is mapped as an empty list, which gives a successful, empty grid.
            var rows = mapper.Map<List<DisplayDDI>>(response.Data ?? new List<DDIClient.DDIDTO>());
            foreach (var row in rows)
            {
                // Every row gets the same list instances, not copies.
                row.Companies = companies;
                row.Employees = employees;
                row.CompanyLocations = companyLocations;
            }
            return new ResponseDTO<List<DisplayDDI>>(rows);
        }

        public Task<ResponseDTO> CreateRows(List<DisplayDDI> rows)
        {
            return SendRows(rows, async row => await ddiClient.CreateDDI(mapper.Map<DDIClient.DDIDTO>(row)));
        }

        public Task<ResponseDTO> UpdateRows(List<DisplayDDI> rows)
        {
            return SendRows(rows, async row => await ddiClient.UpdateDDI(mapper.Map<DDIClient.DDIDTO>(row)));
        }

        public Task<ResponseDTO> DeleteRows(List<DisplayDDI> rows)
        {
            // Delete sends only the row's Company and Id; create and update first map the whole
            // row to the client DTO.
            return SendRows(rows, row => ddiClient.DeleteDDI(row.Company, row.Id));
        }

        private static async Task<ResponseDTO> SendRows(List<DisplayDDI> rows, System.Func<DisplayDDI, Task<ResponseDTO>> send)
        {
            var errors = new List<ErrorDTO>();
            var grouped = new Dictionary<string, List<ErrorDTO>>();

            foreach (var row in rows)
            {
                var response = await send(row);
                if (response.Success)
                {
                    continue;
                }

                // A failed response with null errors still counts as a failure: it adds nothing to
                // the flat list but still creates a key.
                var rowErrors = response.Errors ?? new List<ErrorDTO>();
                errors.AddRange(rowErrors);
                // For example, Number 100 and Id 7 give the key "100 - 7"; a second failure with
                // the same key appends to that key's list.
                var key = $"{row.Number} - {row.Id}";
                if (grouped.ContainsKey(key))
                    grouped[key].AddRange(rowErrors);
                else
                    grouped.Add(key, new List<ErrorDTO>(rowErrors));
            }

            // Success is judged by the keys, not the flat list, so a failure that carries no
            // errors is still reported. An empty rows list returns success.
            if (!grouped.Any())
            {
                return new ResponseDTO(true);
            }
            return new ResponseDTO(errors) { GroupedErrors = grouped };
        }
    }
}
