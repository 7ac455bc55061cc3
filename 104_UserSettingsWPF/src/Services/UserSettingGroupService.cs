/*
 * Converts setting-group presentation objects to and from UserSettingGroupDTO around calls to the
 * injected repository. The list, single-item, create and update methods share one pattern. Each
 * awaits the repository, returns its errors in a new ResponseDTO when Success is false, and
 * otherwise maps the returned data into the presentation type. Delete forwards the id and returns
 * the repository's response unchanged.
 */
using AutoMapper;
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using UserSettingsService.Contracts.DTOs;
using UserSettingsWPF.Interfaces.Repositories;
using UserSettingsWPF.Interfaces.Services;
using UserSettingGroup = UserSettingsWPF.Presentations.UserSettingGroup;

namespace UserSettingsWPF.Services
{
	public class UserSettingGroupService : IUserSettingGroupService
	{
		private readonly IUserSettingGroupRepository repository;
		private readonly IMapper mapper;

		public UserSettingGroupService(IUserSettingGroupRepository repository, IMapper mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		public async Task<ResponseDTO<List<UserSettingGroup>>> GetGroups()
		{
			// The whole list is mapped in one call, so each DTO in the reply becomes a new
			// UserSettingGroup in a new list.
			ResponseDTO<List<UserSettingGroupDTO>> response = await repository.GetGroups();
			if (!response.Success)
			{
				return new ResponseDTO<List<UserSettingGroup>>(response.Errors);
			}
			return new ResponseDTO<List<UserSettingGroup>>(mapper.Map<List<UserSettingGroup>>(response.Data));
		}

		public async Task<ResponseDTO<UserSettingGroup>> GetGroup(int id)
		{
			// A failed lookup, for example an unknown id, comes back as errors in the response
			// rather than as a thrown exception.
			ResponseDTO<UserSettingGroupDTO> response = await repository.GetGroup(id);
			if (!response.Success)
			{
				return new ResponseDTO<UserSettingGroup>(response.Errors);
			}
			return new ResponseDTO<UserSettingGroup>(mapper.Map<UserSettingGroup>(response.Data));
		}

		public async Task<ResponseDTO<UserSettingGroup>> CreateGroup(UserSettingGroup group)
		{
			// The group is mapped to a DTO before sending. The caller gets a fresh object built
			// from what the repository returns, so any values it assigns appear only on that new
			// instance.
			ResponseDTO<UserSettingGroupDTO> response = await repository.CreateGroup(mapper.Map<UserSettingGroupDTO>(group));
			if (!response.Success)
			{
				return new ResponseDTO<UserSettingGroup>(response.Errors);
			}
			return new ResponseDTO<UserSettingGroup>(mapper.Map<UserSettingGroup>(response.Data));
		}

		public async Task<ResponseDTO<UserSettingGroup>> UpdateGroup(UserSettingGroup group)
		{
			ResponseDTO<UserSettingGroupDTO> response = await repository.UpdateGroup(mapper.Map<UserSettingGroupDTO>(group));
			if (!response.Success)
			{
				return new ResponseDTO<UserSettingGroup>(response.Errors);
			}
			return new ResponseDTO<UserSettingGroup>(mapper.Map<UserSettingGroup>(response.Data));
		}

		public async Task<ResponseDTO> DeleteGroup(int id)
		{
			// The repository's non-generic response is returned directly, because there is no data
			// to map.
			return await repository.DeleteGroup(id);
    }
	}
}
