/*
 * Client side of the pipeline control. It broadcasts query or state-change events through response
 * producers and gathers the replies from every host running EventServiceHost. Each reply is turned
 * into PieceInformation rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EventService.Events;

namespace EventService.Pipeline
{
    internal class PipelineValve : IPipelineValve
    {
        private readonly IResponseProducer<ChangePipelineState> changeState;
        private readonly IResponseProducer<GetPipelinePieces> getState;

        public PipelineValve(IResponseProducer<ChangePipelineState> changeState, IResponseProducer<GetPipelinePieces> getState)
        {
            this.changeState = changeState;
            this.getState = getState;
        }

        public async Task<List<PieceInformation>> GetAllPieces()
        {
            // Waits up to the given limit for replies. Each host sends its whole piece list, and
            // SelectMany flattens them into one list.
            var responses = await getState.GetResponses(new GetPipelinePieces(), 500);
            return responses.SelectMany(x => x.Pieces).ToList();
        }

        public Task<List<PieceInformation>> SetState<I, O>(PipelineState state)
            where I : WorkQueueEvent, new() 
            where O : WorkQueueEvent, new()
        {
            return InternalSetState(new ChangePipelineState(typeof(I), typeof(O), state));
        }

        public Task<List<PieceInformation>> SetState(string identifier, PipelineState state)
        {   
            return InternalSetState(new ChangePipelineState(identifier, state));
        }

        internal async Task<List<PieceInformation>> InternalSetState(ChangePipelineState ev)
        {
            // Only hosts that have a matching piece reply. If none answer within the limit, the
            // result is empty.
            var result = await changeState.GetResponses(ev, 1000);

            // Each reply becomes one row carrying the responding machine's name and the state it
            // set.
            return result
                .Select(x => new PieceInformation { Identifier = x.PipelineIdentifier, MachineName = x.MachineName, State = x.State })
                .ToList();
        }
    }
}
