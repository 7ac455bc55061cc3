using System.Collections.Generic;
using BackendService.Contracts.Enums.RunProgramSettings;
using Communicator.Services.DTO.RunProgramDTOs;

namespace RunPrograms.Model
{
    /// <summary>
    /// A run-program rule as the screens show it: reads the DTO's stored numbers as enums. The
    /// list shows one row per model; the details screen edits copies of these values and writes
    /// them back to DTO when it saves.
    /// </summary>
    public class RunProgramModel
    {
        public RunProgramDTO DTO;

        public RunProgramModel(RunProgramDTO dto)
        {
            DTO = dto;
        }

        public string Name => DTO.Name;

        public bool IsAutomatic => DTO.IsAutomatic;

        public ProgramType ProgramType => (ProgramType)DTO.ProgramType;

        /// <summary>
        /// The job the rule does; the same value as ProgramType.
        /// </summary>
        public ProgramType Choice => ProgramType;

        public ScopeType ScopeType => (ScopeType)DTO.ScopeType;

        public PhoneEventOriginType PhoneEventOriginType => (PhoneEventOriginType)DTO.PhoneEventOriginType;

        public PhoneEventDirectionType PhoneEventDirectionType => (PhoneEventDirectionType)DTO.PhoneEventDirectionType;

        public PhoneStatusType? PhoneStatusType => (PhoneStatusType?)DTO.PhoneStatusType;

        public UrlExecutionType? UrlAction => (UrlExecutionType?)DTO.UrlExecutionType;

        public WebRequestMethodType? WebRequestMethodType => (WebRequestMethodType?)DTO.WebRequestMethodType;

        public string Uri
        {
            get => DTO.Uri;
            set => DTO.Uri = value;
        }

        public string WebRequestHeader => DTO.WebRequestHeader;

        public string WebRequestBody => DTO.WebRequestBody;

        public string Parameter
        {
            get => DTO.Parameter;
            set => DTO.Parameter = value;
        }

        public List<RunProgramLocationDTO> Locations => DTO.Locations;
    }
}
