/*
 * Converts link presentation objects to and from UserSettingGroupLinkDTO around calls to the
 * injected repository, and wraps each result in a ResponseDTO. Get, create and update each await
 * the repository and map its data back only when Success is true. On failure they build a new
 * response that carries just the repository's errors. Delete passes the id straight through and
 * returns the repository's response as it is.
 */
using AutoMapper;
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using UserSettingsService.Contracts.DTOs;
using UserSettingsWPF.Interfaces.Repositories;
using UserSettingsWPF.Interfaces.Services;
using UserSettingGroupLink = UserSettingsWPF.Presentations.UserSettingGroupLink;

namespace UserSettingsWPF.Services
{
	public class UserSettingGroupLinkService : IUserSettingGroupLinkService
	{
		private readonly IUserSettingGroupLinkRepository repository;
		private readonly IMapper mapper;

		public UserSettingGroupLinkService(IUserSettingGroupLinkRepository repository, IMapper mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		public async Task<ResponseDTO<List<UserSettingGroupLink>>> GetGroupLinks()
		{
			ResponseDTO<List<UserSettingGroupLinkDTO>> response = await repository.GetGroupLinks();
			// Success is checked before mapping, so the mapper never runs on the data of a failed
			// response. Only its Errors move into the presentation-typed result.
			if (!response.Success)
			{
				return new ResponseDTO<List<UserSettingGroupLink>>(response.Errors);
			}
			return new ResponseDTO<List<UserSettingGroupLink>>(mapper.Map<List<UserSettingGroupLink>>(response.Data));
		}

		public async Task<ResponseDTO<UserSettingGroupLink>> CreateGroupLink(UserSettingGroupLink group)
		{
			// The repository gets a mapped DTO copy of the link. The link returned to the caller
			// is a new object mapped from the repository's reply, not the instance that was passed
			// in.
			ResponseDTO<UserSettingGroupLinkDTO> response = await repository.CreateGroupLink(mapper.Map<UserSettingGroupLinkDTO>(group));
			if (!response.Success)
			{
				return new ResponseDTO<UserSettingGroupLink>(response.Errors);
			}
			return new ResponseDTO<UserSettingGroupLink>(mapper.Map<UserSettingGroupLink>(response.Data));
		}

		public async Task<ResponseDTO<UserSettingGroupLink>> UpdateGroupLink(UserSettingGroupLink group)
		{
			ResponseDTO<UserSettingGroupLinkDTO> response = await repository.UpdateGroupLink(mapper.Map<UserSettingGroupLinkDTO>(group));
			if (!response.Success)
			{
				return new ResponseDTO<UserSettingGroupLink>(response.Errors);
			}
			return new ResponseDTO<UserSettingGroupLink>(mapper.Map<UserSettingGroupLink>(response.Data));
		}

		public async Task<ResponseDTO>  DeleteGroupLink(int id)
		{
			// Nothing needs mapping here, because the non-generic ResponseDTO carries no data,
			// only success and errors.
			return await repository.DeleteGroupLink(id);
		}
	}
}
