using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiClients.SetVariableServiceAPI;
using AutoMapper;
using Caliburn.Micro;
using CommonDTO;
using Microsoft.Extensions.Configuration;
using SetVariables.Configurations;
using SetVariables.Interfaces;
using SetVariables.Presentations;
using SetVariables.ViewModels;
using SetVariablesService.Contracts.DTOs;
using Telerik.Windows.Controls;
using WpfControls;
using WPFDialogs.DialogResults;
using WPFDialogs.Images;
using WPFDialogs.Interfaces;
using Error = WPFDialogs.Presentation.Error;

namespace Enterprise.Tests.SetVariables
{
    /// <summary>
    /// The set variable service kept in memory per company; names listed in FailingNames are
    /// refused with a validation error, and every call is written to Calls.
    /// </summary>
    internal class SetVariableStore : ISetVariableAPIClient
    {
        private int nextId = 100;
        public List<SetVariableDTO> Rows { get; } = new();
        public HashSet<string> FailingNames { get; } = new();
        public List<string> Calls { get; } = new();

        public SetVariableStore Add(int companyId, int id, decimal extension, string name)
        {
            Rows.Add(new SetVariableDTO { ID = id, CompanyId = companyId, Extension = extension, Name = name, Value = "v" + id });
            return this;
        }

        private static ResponseDTO<T> Refused<T>(string message) =>
            new ResponseDTO<T>(new List<ErrorDTO> { new ErrorDTO { ErrorCode = 4, Message = message } });

        public Task<ResponseDTO<List<SetVariableDTO>>> GetSetVariables(int companyId)
        {
            Calls.Add("list " + companyId);
            return Task.FromResult(new ResponseDTO<List<SetVariableDTO>>(Rows.Where(x => x.CompanyId == companyId).ToList()));
        }

        public Task<ResponseDTO<SetVariableDTO>> GetSetVariable(int companyId, int Id) => throw new NotSupportedException();

        public Task<ResponseDTO<SetVariableDTO>> UpdateSetVariable(SetVariableDTO dto)
        {
            Calls.Add("update " + dto.ID);
            if (FailingNames.Contains(dto.Name)) return Task.FromResult(Refused<SetVariableDTO>("Name taken"));
            Rows[Rows.FindIndex(x => x.ID == dto.ID)] = dto;
            return Task.FromResult(new ResponseDTO<SetVariableDTO>(dto));
        }

        public Task<ResponseDTO<SetVariableDTO>> CreateSetVariable(SetVariableDTO dto)
        {
            Calls.Add("create " + dto.Name);
            if (FailingNames.Contains(dto.Name)) return Task.FromResult(Refused<SetVariableDTO>("Name taken"));
            dto.ID = nextId++;
            Rows.Add(dto);
            return Task.FromResult(new ResponseDTO<SetVariableDTO>(dto));
        }

        public Task<ResponseDTO> DeleteSetVariable(int companyId, int id)
        {
            Calls.Add($"delete {companyId}/{id}");
            var row = Rows.Single(x => x.CompanyId == companyId && x.ID == id);
            if (FailingNames.Contains(row.Name)) return Task.FromResult<ResponseDTO>(Refused<object>("In use"));
            Rows.Remove(row);
            return Task.FromResult(new ResponseDTO(true));
        }

        public Task<ResponseDTO<List<DataHistoryDTO>>> GetSetVariableHistory(int companyId, int id) => throw new NotSupportedException();
    }

    /// <summary>Answers the edit dialog with Answer after applying Edit to the row.</summary>
    internal class EditDialog : ISetVariableDialog
    {
        public System.Windows.Forms.DialogResult Answer = System.Windows.Forms.DialogResult.OK;
        public Action<SetVariableModel> Edit = _ => { };
        public List<(int CompanyId, int Id, string Title)> HistoryShown { get; } = new();

        public Task<DialogResult<SetVariableModel>> ShowEditSetVariable(SetVariableModel model, string title, Theme theme)
        {
            Edit(model);
            return Task.FromResult(new DialogResult<SetVariableModel>(Answer, model));
        }

        public void ShowSetVariableHistory(int companyId, int setVariableId, string title) => HistoryShown.Add((companyId, setVariableId, title));
    }

    /// <summary>Records the grouped errors the list shows; the other dialogs are not used.</summary>
    internal class ShownErrors : IDialogHandler
    {
        public List<Dictionary<string, List<Error>>> Shown { get; } = new();

        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<Error>> errors, string title = null)
        {
            Shown.Add(errors);
            return null;
        }

        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, DialogImage icon = DialogImage.Default) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, string tableName, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(List<KeyValuePair<string, int>> tableAndRowIds, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<HistoryResult> ShowHistoryDialog(int id, List<string> tableNames, string title = null, Uri iconUri = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, Error error, string title = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(Dictionary<string, List<ErrorDTO>> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
        public DialogResult<ErrorsResult> ShowErrors(string message, List<ErrorDTO> errors, string title = null, Dictionary<int, string> translations = null) => throw new NotSupportedException();
    }

    /// <summary>A window manager with no windows (WPF is absent where the tests run).</summary>
    internal class NoWindows : IWindowManager
    {
        public bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null) => throw new NotSupportedException();

        public void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null) => throw new NotSupportedException();
    }

    internal static class SetVariableSetup
    {
        public static IMapper Mapper() =>
            new MapperConfiguration(c => c.AddProfile<SetvariableMappingConfiguration>()).CreateMapper();

        public static SetVariableListViewModel List(SetVariableStore store, ShownErrors errors, EditDialog dialog, int companyId = 3) =>
            new SetVariableListViewModel(new ConfigurationBuilder().Build(), new EventAggregator(), store, errors, dialog, Mapper())
            {
                CompanyId = companyId,
                ProgramDefinition = new ProgramDefinition { ExtensionStartNo = 100 }
            };
    }
}
