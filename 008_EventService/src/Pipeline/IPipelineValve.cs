/*
 * Declares an asynchronous contract for setting a PipelineState, either by event types or by
 * identifier, and for listing PieceInformation entries.
 */
using EventService.Events;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EventService.Pipeline
{
    public interface IPipelineValve
    {
        /// <summary>
        /// Sets the state that the IPipelineValve will attempt to accomplish
        /// </summary>
        Task<List<PieceInformation>> SetState<I, O>(PipelineState state) where I : WorkQueueEvent, new() where O : WorkQueueEvent, new();

        Task<List<PieceInformation>> SetState(string identifier, PipelineState state);

        Task<List<PieceInformation>> GetAllPieces();
    }

    public enum PipelineState
    {
        Closed,
        Open,
        Leaking
    }
}
