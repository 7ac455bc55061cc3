/*
 * Hosted service that starts and stops every registered pipeline piece and answers remote control
 * broadcasts. On start it subscribes to state-change and state-query events, then opens each
 * piece. Change requests are routed to the local piece by identifier. Queries get a reply listing
 * all local pieces with this machine's name. On stop it unsubscribes the control consumers before
 * closing the pieces.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EventService.Events;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace EventService.Pipeline
{
    internal class EventServiceHost : IHostedService
    {
        private readonly IDictionary<string, IPipelinePiece> pipelinePieces;
        private readonly IBroadcastConsumer<ChangePipelineState> consumer;
        private readonly IBroadcastConsumer<GetPipelinePieces> stateConsumer;
        private readonly ILogger<EventServiceHost> logger;

        public EventServiceHost(IEnumerable<IPipelinePiece> pipelinePieces, 
            IBroadcastConsumer<ChangePipelineState> consumer, 
            IBroadcastConsumer<GetPipelinePieces> stateConsumer,
            ILogger<EventServiceHost> logger)
        {
            // ToDictionary throws on duplicate keys. Two pieces with the same Identifier therefore
            // make host construction fail.
            this.pipelinePieces = pipelinePieces.ToDictionary(x => x.Identifier);
            this.consumer = consumer;
            this.stateConsumer = stateConsumer;
            this.logger = logger;
        }

        public Task StartAsync(CancellationToken cancellationToken)
        {
            consumer.Subscribe(UpdatePipelineState, null);
            stateConsumer.Subscribe(GetPieces, null);
            logger.LogInformation("Listening for pipeline state change request.");

            logger.LogInformation("Initializing pipeline and message processors.");
            foreach (var pipeline in pipelinePieces)
            {
                // SetState catches its own exceptions, so one piece failing to open does not stop
                // the loop.
                pipeline.Value.SetState(PipelineState.Open);
                logger.LogInformation("Message processor {Processor} started", pipeline.Key);
            }

            return Task.CompletedTask;
        }

        private void GetPieces(GetPipelinePieces ev)
        {
            // Select is lazy. The ToList below reads every state before the reply goes out.
            var states = pipelinePieces.Select(x => new PieceInformation { 
                Identifier = x.Key, 
                MachineName = System.Environment.MachineName, 
                State = x.Value.GetState() });

            ev.Pieces = states.ToList();
            ev.Reply();
        }

        private void UpdatePipelineState(ChangePipelineState ev)
        {
            // Requests for identifiers not present here get no reply. Only machines hosting that
            // piece answer.
            if (pipelinePieces.TryGetValue(ev.PipelineIdentifier, out var pipeline))
            {
                pipeline.SetState(ev.State);
                ev.MachineName = System.Environment.MachineName;
                ev.Reply();
            }
        }

        public Task StopAsync(CancellationToken cancellationToken)
        {
            logger.LogInformation("Closing pipeline");
            // The control subscriptions end first, so a change request cannot reopen a piece while
            // closing is under way.
            consumer.Unsubscribe();
            stateConsumer.Unsubscribe();
            foreach (var pipeline in pipelinePieces.Select(x => x.Value))
            {
                pipeline.SetState(PipelineState.Closed);
            }
            logger.LogInformation("Pipeline closed");

            return Task.CompletedTask;
        }
    }
}
