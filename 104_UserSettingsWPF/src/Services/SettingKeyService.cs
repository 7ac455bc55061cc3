/*
 * Sits between the view models and ISettingKeyRepository. Each method maps presentation SettingKey
 * objects to SettingKeyDTO with AutoMapper and awaits the matching repository call. On failure it
 * copies only the Errors into a new ResponseDTO of the presentation type. The IMapper needs maps
 * in both directions between SettingKey and SettingKeyDTO, including the list form.
 */
using AutoMapper;
using CommonDTO;
using System.Collections.Generic;
using System.Threading.Tasks;
using UserSettingsService.Contracts.DTOs;
using UserSettingsWPF.Interfaces.Repositories;
using UserSettingsWPF.Interfaces.Services;
using SettingKey = UserSettingsWPF.Presentations.SettingKey;

namespace UserSettingsWPF.Services
{
	/// <summary>
	/// Maps between presentation setting keys and the contract DTOs; each call returns errors
	/// from the repository or the mapped data, never both.
	/// </summary>
	public class SettingKeyService : ISettingKeyService
	{
		private readonly ISettingKeyRepository repository;
		private readonly IMapper mapper;

		public SettingKeyService(ISettingKeyRepository repository, IMapper mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		public async Task<ResponseDTO<List<SettingKey>>> GetSettingKeys()
		{
			ResponseDTO<List<SettingKeyDTO>> response = await repository.GetSettingKeys();
			if (!response.Success)
			{
				return new ResponseDTO<List<SettingKey>>(response.Errors);
			}
			return new ResponseDTO<List<SettingKey>>(mapper.Map<List<SettingKey>>(response.Data));
		}

		public async Task<ResponseDTO<SettingKey>> CreateSettingKey(SettingKey value)
		{
			ResponseDTO<SettingKeyDTO> response = await repository.CreateSettingKey(mapper.Map<SettingKeyDTO>(value));
			if (!response.Success)
			{
				return new ResponseDTO<SettingKey>(response.Errors);
			}
			// The result is built from the key the repository returned, not from the argument, so
			// values filled in by the service reach the caller.
			return new ResponseDTO<SettingKey>(mapper.Map<SettingKey>(response.Data));
		}

		public async Task<ResponseDTO<SettingKey>> UpdateSettingKey(SettingKey value)
		{
			ResponseDTO<SettingKeyDTO> response = await repository.UpdateSettingKey(mapper.Map<SettingKeyDTO>(value));
			if (!response.Success)
			{
				return new ResponseDTO<SettingKey>(response.Errors);
			}
			return new ResponseDTO<SettingKey>(mapper.Map<SettingKey>(response.Data));
		}

		public async Task<ResponseDTO> DeleteSettingKey(int id)
		{
			// Delete has no data to map, so the repository response is passed through as it is.
			return await repository.DeleteSettingKey(id);
		}
	}
}
