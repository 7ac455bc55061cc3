/*
 * Wraps IUserClient for User rows addressed by wlOperatorId, companyId and employeeId. Unlike the
 * sibling services, no row is sent: create, update and close pass only ids, plus the close date.
 * The client's UserDTO reply is mapped back to a User through Map. Password and delete replies
 * carry no data and are returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiClients.VelroRaAPI.Interfaces;
using AutoMapper;
using CommonDTO;
using VelroRa.Interfaces.Services;
using VelroRa.Presentations;
using VelroRaSystem.Contracts.DTOs;

namespace VelroRa.Services
{
    /// <summary>
    /// Maps between the screen's rows and the VelroRa API's DTOs. On failure the client's errors
    /// are passed on and nothing is mapped.
    /// </summary>
    public class UserService : IUserService
    {
        private readonly IUserClient client;
        private readonly IMapper mapper;

        public UserService(IUserClient client, IMapper mapper)
        {
            this.client = client;
            this.mapper = mapper;
        }

        public async Task<ResponseDTO<List<User>>> GetUsers(int wlOperatorId, int companyId)
            => Map<List<User>, List<UserDTO>>(await client.GetUsers(wlOperatorId, companyId));

        public async Task<ResponseDTO<User>> CreateUser(int wlOperatorId, int companyId, int employeeId)
            => Map<User, UserDTO>(await client.CreateUser(wlOperatorId, companyId, employeeId));

        public async Task<ResponseDTO<User>> UpdateUser(int wlOperatorId, int companyId, int employeeId)
            => Map<User, UserDTO>(await client.UpdateUser(wlOperatorId, companyId, employeeId));

        /// <summary>
        /// closed is passed through as given, null included; nothing here checks or alters it.
        /// </summary>
        public async Task<ResponseDTO<User>> SetClosedUser(int wlOperatorId, int companyId, int employeeId, DateTime? closed)
            => Map<User, UserDTO>(await client.SetClosedUser(wlOperatorId, companyId, employeeId, closed));

        /// <summary>
        /// The UserSetPasswordDTO goes to the client as is, with no mapping in either direction.
        /// </summary>
        public Task<ResponseDTO> SetUserPassword(int wlOperatorId, int companyId, int employeeId, UserSetPasswordDTO userSetPassword)
            => client.SetUserPassword(wlOperatorId, companyId, employeeId, userSetPassword);

        public Task<ResponseDTO> DeleteUser(int wlOperatorId, int companyId, int employeeId)
            => client.DeleteUser(wlOperatorId, companyId, employeeId);

        /// <summary>
        /// A reply with Success false keeps only its Errors. Otherwise its Data is mapped into a
        /// new T, e.g. a UserDTO becomes a User.
        /// </summary>
        private ResponseDTO<T> Map<T, TSource>(ResponseDTO<TSource> response)
        {
            if (response.Success == false)
                return new ResponseDTO<T>(response.Errors);

            return new ResponseDTO<T>(mapper.Map<T>(response.Data));
        }
    }
}
