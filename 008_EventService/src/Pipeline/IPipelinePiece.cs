/*
 * Contract for a named pipeline part whose PipelineState can be read and set.
 */
using EventService.Events;

namespace EventService.Pipeline
{
    public interface IPipelinePiece
    {
        string Identifier { get; }
        void SetState(PipelineState state);
        PipelineState GetState();
    }
}
