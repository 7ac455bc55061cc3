/*
 * Forwards import operations for an operator to the import repository: loading a file for a
 * period, reading and updating the imported rows, and clearing a period's data. Only row reading
 * and updating involve AutoMapper, which converts between presentation rows and the repository's
 * data objects. The other calls return the repository's response unchanged.
 */
using AutoMapper;
using Reseller.Presentations;
using CashReseller.Contracts.DTOs;
using Reseller.Repositories;
using CommonDTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Reseller.Services
{
    public class ImportService : IImportService
    {
        private readonly IImportRepository importRepository;
        private readonly IMapper mapper;

        public ImportService(IImportRepository importRepository, IMapper mapper)
        {
            this.importRepository = importRepository;
            this.mapper = mapper;
        }

        /// <summary>
        /// filePath and hasHeader are passed straight through, and this class does not open or
        /// check the file.
        /// </summary>
        public async Task<ResponseDTO> Import(int wlOperatorId, DateTime period,  string filePath, bool hasHeader)
        {
            return await importRepository.Import(wlOperatorId, period, filePath, hasHeader);
        }

        public async Task<ResponseDTO<List<Imported_LorvaNo>>> GetRows(int wlOperatorId, DateTime period)
        {
            var response =  await importRepository.GetRows(wlOperatorId, period);
            if (!response.Success)
            {
                return new ResponseDTO<List<Imported_LorvaNo>>(response.Errors);
            }
            return new ResponseDTO<List<Imported_LorvaNo>>(mapper.Map<List<Imported_LorvaNo>>(response.Data));
        }

        /// <summary>
        /// Rows are converted to the Imported_Hi3GDTO data type the repository expects before being
        /// sent.
        /// </summary>
        public async Task<ResponseDTO> UpdateRows(int wlOperatorId, List<Imported_LorvaNo> rows)
        {
            return await importRepository.UpdateRows(wlOperatorId, mapper.Map<List<Imported_Hi3GDTO>>(rows));
        }

        public async Task<ResponseDTO> ClearData(int wlOperatorId, DateTime period)
        {
            return await importRepository.ClearData(wlOperatorId, period);
        }
    }
}
