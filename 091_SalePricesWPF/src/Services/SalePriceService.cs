/*
 * Adapts the sale-price API client for the WPF layer, forwarding wlOperatorId to the client on
 * every call. Results are unwrapped the same way throughout: a failed response becomes a new
 * ResponseDTO holding only its Errors, and on success each SalePriceDTO is wrapped in a new
 * SalePrice. Wrappers built here have null display names and ObjectState at its enum default, so
 * callers fill in the names and state afterwards.
 */
using ApiClients.SalePricesAPI.Interfaces;
using FilterTool.Models;
using SalePricesWPF.Interfaces.Services;
using SalePricesWPF.Presentations;
using CommonDTO;
using SalesPricesSystem.Contracts.DTOs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SalePricesWPF.Services
{
    public class SalePriceService : ISalePriceService
    {
        private readonly ISalePriceClient client;

        public SalePriceService(ISalePriceClient client)
        {
            this.client = client;
        }

        public async Task<ResponseDTO<List<SalePrice>>> GetSalePrices(int wlOperatorId, Filter filter)
        {
            var response = await client.GetSalePrices(wlOperatorId, filter);

            if (!response.Success)
                return new ResponseDTO<List<SalePrice>>(response.Errors);

            // Creates one new SalePrice per DTO, in the order the client returned them.
            var data = response.Data.Select(x => new SalePrice(x)).ToList();

            return new ResponseDTO<List<SalePrice>>(data);
        }

        public async Task<ResponseDTO<List<SalePrice>>> GetActiveSalePrices(int wlOperatorId, DateTime currentTime, Filter filter)
        {
            // currentTime comes from the caller and goes to the client unchanged, so the caller
            // fixes the instant used to select active prices.
            var response = await client.GetActiveSalePrices(wlOperatorId, currentTime, filter);

            if (!response.Success)
                return new ResponseDTO<List<SalePrice>>(response.Errors);

            var data = response.Data.Select(x => new SalePrice(x)).ToList();

            return new ResponseDTO<List<SalePrice>>(data);
        }


        public async Task<ResponseDTO<SalePrice>> GetSalePrice(int wlOperatorId, int id)
        {
            var response = await client.GetSalePrice(wlOperatorId, id);

            if (!response.Success)
                return new ResponseDTO<SalePrice>(response.Errors);

            return new ResponseDTO<SalePrice>(new SalePrice(response.Data));
        }

        public async Task<ResponseDTO<SalePrice>> CreateSalePrice(int wlOperatorId, SalePrice dto)
        {

            // Only dto.Data is sent, so the name properties on the wrapper are not. The result is
            // a new SalePrice, and the dto passed in keeps its own ObjectState.
            var response = await client.CreateSalePrice(wlOperatorId, dto.Data);

            if (!response.Success)
                return new ResponseDTO<SalePrice>(response.Errors);

            return new ResponseDTO<SalePrice>(new SalePrice(response.Data));
        }

        public async Task<ResponseDTO<SalePrice>> UpdateSalePrice(int wlOperatorId, SalePrice dto)
        {
            var response = await client.UpdateSalePrice(wlOperatorId, dto.Data);

            if (!response.Success)
                return new ResponseDTO<SalePrice>(response.Errors);

            return new ResponseDTO<SalePrice>(new SalePrice(response.Data));
        }

        public async Task<ResponseDTO> DeleteSalePrice(int wlOperatorId, int id)
        {
            // Nothing needs mapping here, so the client's ResponseDTO, errors included, is
            // returned as it is.
            return await client.DeleteSalePrice(wlOperatorId, id);
        }
    }
}
