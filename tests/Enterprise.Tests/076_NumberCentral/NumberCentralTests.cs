using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.NumberCentralAPI;
using AutoMapper;
using CommonDTO;
using NumberCentral.Configuration;
using NumberCentral.Contracts.DTO;
using NumberCentral.HelperMethods;
using NumberCentral.Services;
using Xunit;

namespace Enterprise.Tests.NumberCentral
{
    public class NumberCentralTests
    {
        private sealed class FakeWLConfigClient : IWLConfigClient
        {
            public ResponseDTO<List<WLConfigDTO>> ListResponse;

            public Task<ResponseDTO<List<WLConfigDTO>>> GetWLConfigs() => Task.FromResult(ListResponse);
            public Task<ResponseDTO<WLConfigDTO>> GetWLConfig(int wlOperatorId) => throw new System.NotImplementedException();
            public Task<ResponseDTO<WLConfigDTO>> CreateWLConfig(WLConfigDTO config) => throw new System.NotImplementedException();
            public Task<ResponseDTO<WLConfigDTO>> UpdateWLConfig(WLConfigDTO config) => throw new System.NotImplementedException();
            public Task<ResponseDTO> DeleteWLConfig(int wlOperatorId) => throw new System.NotImplementedException();
        }

        private static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<NumberCentralMapperConfiguration>()).CreateMapper();

        [Fact]
        public async Task WLConfigService_loads_and_maps_the_configs()
        {
            var client = new FakeWLConfigClient
            {
                ListResponse = new ResponseDTO<List<WLConfigDTO>>(new List<WLConfigDTO>
                {
                    new WLConfigDTO { WLOperatorId = 3, SmartwatchNumbersCompany = 7, ThresholdReservedSmartwatches = 5 }
                })
            };

            var result = await new WLConfigService(client, Mapper()).GetWLConfigs();

            Assert.True(result.Success);
            var row = Assert.Single(result.Data);
            Assert.Equal(3, row.WLOperatorId);
            Assert.Equal(7, row.SmartwatchNumbersCompany);
            Assert.Equal(5, row.ThresholdReservedSmartwatches);
        }

        [Fact]
        public async Task WLConfigService_passes_errors_on_without_data()
        {
            var client = new FakeWLConfigClient
            {
                ListResponse = new ResponseDTO<List<WLConfigDTO>>(new List<ErrorDTO> { new ErrorDTO { Message = "down" } })
            };

            var result = await new WLConfigService(client, Mapper()).GetWLConfigs();

            Assert.False(result.Success);
            Assert.Null(result.Data);
            Assert.Equal("down", Assert.Single(result.Errors).Message);
        }

        [Fact]
        public void GetSequences_joins_consecutive_numbers_into_ranges()
        {
            var wl = new WlOperatorDTO { ID = 1 };
            var numbers = new[] { 100L, 101L, 102L, 200L }.Select(m => new NumberDTO { MSISDN = m, WLUser = wl }).ToList();

            var ranges = RangesConverter.GetSequences(numbers);

            Assert.Equal(new[] { "100-102", "200-200" }, ranges.Select(r => r.Range.RangeFrom + "-" + r.Range.RangeTo));
        }
    }
}
