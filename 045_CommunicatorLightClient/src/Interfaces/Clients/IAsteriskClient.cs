/*
 * Declares the asynchronous contract for per-company phone operations. Every call takes the
 * company id first, then an extension, queue or leg. Each returns a RestResponse wrapping a bool,
 * a string or a list of AsteriskEvent values.
 */
using AsteriskService.Services.DTO.Events;
using Communicator.Light.Client.Responses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Communicator.Light.Client.Interfaces.Clients
{
    /// <summary>
    /// Phone service calls: do-not-disturb, pause, call forward, dual call, queues, switches and
    /// current states.
    /// </summary>
    public interface IAsteriskClient : IDisposable
    {
        Task<RestResponse<bool>> SetDND(int company, string extension);
        Task<RestResponse<bool>> RemoveDND(int company, string extension);
        /// <summary>
        /// fromDescription and toDescription are optional and default to null, so callers may pass
        /// only the two numbers.
        /// </summary>
        Task<RestResponse<bool>> MakeCall(int company, string from, string to, string fromDescription = null, string toDescription = null);
        Task<RestResponse<bool>> AddMemberToQueue(int company, string queue, string extension, int priority);
        /// <summary>
        /// Takes iface, where AddMemberToQueue takes an extension, so the caller must supply the
        /// value the queue knows the member by.
        /// </summary>
        Task<RestResponse<bool>> RemoveMemberFromQueue(int company, string queue, string iface);
        Task<RestResponse<bool>> SetCallForward(int company, string extension, string cfwdExtension);
        Task<RestResponse<bool>> RemoveCallForward(int company, string extension);
        /// <summary>
        /// One method covers both cases through isRemoved. It carries the employee and schedule ids
        /// alongside the two extensions.
        /// </summary>
        Task<RestResponse<bool>> LogCallForwardPBX(int company, int employeeID, string extension, string callForwardExtension, int scheduleID, bool isRemoved);
        Task<RestResponse<bool>> SetDualCall(int company, string extension, string dualExtension);
        Task<RestResponse<bool>> RemoveDualCall(int company, string extension);
        Task<RestResponse<string>> ReloadExtension(int company, string extension);
        /// <summary>
        /// Unlike AddMemberToQueue, this takes a position, and its priority may be null.
        /// </summary>
        Task<RestResponse<bool>> AddMemberToLinearQueue(int company, string queue, string extension, int position, int? priority);
        Task<RestResponse<string>> ToggleSwitchLeg(int company, string extension, string leg);
        /// <summary>
        /// Takes the wanted event types as a list of strings and returns AsteriskEvent objects.
        /// </summary>
        Task<RestResponse<List<AsteriskEvent>>> GetCurrentStates(int companyId, List<string> eventTypes);
        Task<RestResponse<string>> ToggleSwitchBoxLeg(int company, string extension, string state);
        Task<RestResponse<bool>> SetPause(int company, string extension);
        Task<RestResponse<bool>> RemovePause(int company, string extension);
    }
}
