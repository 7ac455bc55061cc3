using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.EmployeeAPI;
using ApiClients.MobileAPI;
using ApiClients.PhoneAutomationAPI.Interfaces;
using ApiClients.SIPExtensionSystemAPI;
using AutoMapper;
using CommonDTO;
using EmployeeService.Contracts.DTOs;
using Mobiles.Contracts.DTOs;
using PhoneActionAutomations.Configurations;
using PhoneActionsHandler.Contracts.DTOs;
using SIPExtensionSystem.Contracts;
using SIPExtensionSystem.Contracts.DTOs;
using SIPExtensionDTO = SIPExtensionSystem.Contracts.DTOs.SIPExtensionDTO;
using EmployeeDTO = EmployeeService.Contracts.DTOs.EmployeeDTO;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Error = WPFDialogs.Presentation.Error;

namespace Enterprise.Tests.PhoneActionAutomations
{
    /// <summary>
    /// The automation service kept in memory; names in FailingNames are refused, every call is
    /// written to Calls.
    /// </summary>
    internal class AutomationStore : IPhoneAutomationClient
    {
        private int nextId = 100;
        public List<PhoneAutomationDTO> Rows { get; } = new();
        public HashSet<string> FailingNames { get; } = new();
        public List<string> Calls { get; } = new();

        public AutomationStore Add(int companyId, int employeeId, int id, string name)
        {
            Rows.Add(new PhoneAutomationDTO
            {
                Id = id, CompanyId = companyId, EmployeeId = employeeId, Name = name,
                Actions = new List<PhoneAutomationActionDTO> { new PhoneAutomationActionDTO { Id = id * 10, PhoneAutomationId = id, Value = "a" } },
                Extensions = new List<PhoneAutomationExtensionDTO> { new PhoneAutomationExtensionDTO { Id = id * 10, PhoneAutomationId = id, Extension = 200 } }
            });
            return this;
        }

        private static ResponseDTO<T> Refused<T>(string message) =>
            new ResponseDTO<T>(new List<ErrorDTO> { new ErrorDTO { ErrorCode = 4, Message = message } });

        public Task<ResponseDTO<List<PhoneAutomationDTO>>> GetPhoneAutomations(int companyId)
        {
            Calls.Add("list " + companyId);
            return Task.FromResult(new ResponseDTO<List<PhoneAutomationDTO>>(Rows.Where(x => x.CompanyId == companyId).ToList()));
        }

        public Task<ResponseDTO<List<PhoneAutomationDTO>>> GetPhoneAutomations(int companyId, int employeeId) => throw new NotSupportedException();

        public Task<ResponseDTO<PhoneAutomationDTO>> GetPhoneAutomation(int companyId, int employeeId, int id) => throw new NotSupportedException();

        public Task<ResponseDTO<PhoneAutomationDTO>> CreatePhoneAutomation(PhoneAutomationDTO dto)
        {
            Calls.Add("create " + dto.Name);
            if (FailingNames.Contains(dto.Name)) return Task.FromResult(Refused<PhoneAutomationDTO>("Name taken"));
            dto.Id = nextId++;
            Rows.Add(dto);
            return Task.FromResult(new ResponseDTO<PhoneAutomationDTO>(dto));
        }

        public Task<ResponseDTO<PhoneAutomationDTO>> UpdatePhoneAutomation(PhoneAutomationDTO dto)
        {
            Calls.Add("update " + dto.Id);
            if (FailingNames.Contains(dto.Name)) return Task.FromResult(Refused<PhoneAutomationDTO>("Name taken"));
            Rows[Rows.FindIndex(x => x.Id == dto.Id)] = dto;
            return Task.FromResult(new ResponseDTO<PhoneAutomationDTO>(dto));
        }

        public Task<ResponseDTO> DeletePhoneAutomation(int companyId, int employeeId, int id)
        {
            Calls.Add($"delete {companyId}/{employeeId}/{id}");
            Rows.RemoveAll(x => x.Id == id);
            return Task.FromResult(new ResponseDTO(true));
        }

        public Task<ResponseDTO> DeletePhoneAutomationAction(int companyId, int employeeId, int id, int actionId) => throw new NotSupportedException();
        public Task<ResponseDTO> DeletePhoneAutomationExtension(int companyId, int employeeId, int id, int extensionId) => throw new NotSupportedException();
    }

    internal class Employees : IEmployeeClient
    {
        public Task<List<EmployeeSimpleDTO>> GetEmployeesSimple(int companyId, bool showClosed = false) =>
            Task.FromResult(new List<EmployeeSimpleDTO> { new EmployeeSimpleDTO { Id = 7, Name = "Ann" } });
        public Task<List<EmployeeSimpleDTO>> GetAllEmployees() => throw new NotSupportedException();
        public Task<ResponseDTO<EmployeeDTO>> GetEmployee(int companyId, int employeeId) => throw new NotSupportedException();
    }

    internal class Mobiles : IMobileClient
    {
        public Task<List<MobileSimpleDTO>> GetMobilesSimple(int companyId) => Task.FromResult(new List<MobileSimpleDTO>
        {
            new MobileSimpleDTO { Id = 1, EmployeeId = 7, MobileNumber = "4790000001" },
            new MobileSimpleDTO { Id = 2, EmployeeId = 8, MobileNumber = "4790000002" },
            new MobileSimpleDTO { Id = 3, EmployeeId = null, MobileNumber = "4790000003" }
        });
        public Task<List<MobileSimpleDTO>> GetMobilesSimpleWithClosed(int companyId) => throw new NotSupportedException();
    }

    internal class SipExtensions : ISIPExtensionSystemClient
    {
        public Task<List<SIPExtensionDTO>> GetSIPExtensions(int companyId, bool showClosed) => Task.FromResult(new List<SIPExtensionDTO>
        {
            new SIPExtensionDTO { Id = 1, EmployeeId = 7, Extension = 201 },
            new SIPExtensionDTO { Id = 2, EmployeeId = 9, Extension = 202 }
        });
        public Task<List<PhoneTypeSimpleDTO>> GetPhoneTypesSimple() => throw new NotSupportedException();
    }

    /// <summary>Records the errors shown; the other dialogs are not used.</summary>
    internal class ShownErrors : IDialogHandler
    {
        public List<Dictionary<string, List<ErrorDTO>>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(errors);
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null)
        {
            Shown.Add(new Dictionary<string, List<ErrorDTO>> { { message, errors } });
            return null;
        }

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
    }

    internal static class AutomationSetup
    {
        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<PhoneActionMapperConfiguration>()).CreateMapper();
    }
}
