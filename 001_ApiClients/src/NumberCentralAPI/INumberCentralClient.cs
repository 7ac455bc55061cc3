/*
 * Declares asynchronous number operations: moving, reserving, withholding, releasing and retyping
 * lists of NumberDTO, querying ranges and single numbers, and adding a range. List calls return
 * List<NumberDTO> inside a ResponseDTO, while GetNumberInfo alone returns its DTO with no
 * envelope.
 */
using CommonDTO;
using NumberCentral.Contracts.DTO;
using NumberCentral.Contracts.Enums;

namespace ApiClients.NumberCentralAPI;

public interface INumberCentralClient
{
    Task<ResponseDTO<List<NumberDTO>>> MoveNumberWL(List<NumberDTO> numbers, int newWL);
    Task<ResponseDTO<List<NumberDTO>>> ReserveNumbers(List<NumberDTO> numbers, int company);
    Task<ResponseDTO<List<NumberRangeDTO>>> GetNumberSeriesAndReserved(int wloperatorID, int companyID, NetworkOperator networkOperator);
    /// <summary>
    /// The false default applies to calls made through this interface; calls made through an
    /// implementing class use that class's own signature and default.
    /// </summary>
    Task<ResponseDTO<List<NumberDTO>>> GetNumbers(string status, int WlOperatorID, bool includeSmartwatchNumbers = false);
    Task<ResponseDTO<List<NumberDTO>>> WithholdNumbers(List<NumberDTO> numbers);
    Task<ResponseDTO<List<NumberDTO>>> ReleaseNumbers(List<NumberDTO> numbers);
    Task<ResponseDTO<List<NumberDTO>>> ReleaseAgingNumbers(List<NumberDTO> numbers);
    /// <summary>
    /// Takes the number as a long, not an int like the range bounds, and returns NumberInfoDTO
    /// without a ResponseDTO wrapper.
    /// </summary>
    Task<NumberInfoDTO> GetNumberInfo(long msisdn);
    Task<ResponseDTO<int>> ReleaseAllNumbersForCompany(int companyID);
    Task<ResponseDTO<List<NumberDTO>>> UpdateNumbersToSmartwatch(List<NumberDTO> numbers);
    Task<ResponseDTO<List<NumberDTO>>> UpdateNumbersToStandard(List<NumberDTO> numbers);
    Task<ResponseDTO> AddNewNumberRange(int wlOperatorId, int rangeFrom, int rangeTo, string rangeHolderCPSID, NetworkOperator networkOperator);
}
