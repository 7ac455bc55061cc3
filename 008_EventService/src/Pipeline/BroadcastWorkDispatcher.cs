using System;
using System.Diagnostics;
using System.Threading.Tasks;
using EventService.Events;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace EventService.Pipeline
{
    public class BroadcastWorkDispatcher<I, W> : IPipelinePiece
        where I : BroadcastEvent, new()
        where W : class
    {
        private readonly IBroadcastWorkConsumer<I, W> input;
        private readonly IServiceProvider services;
        private readonly ILogger<BroadcastWorkDispatcher<I, W>> logger;
        private readonly ServiceConfiguration configuration;
        /// <summary>
        /// The positional arrays fill In, Time and State, and the appended final placeholder takes
        /// the result or the message.
        /// </summary>
        private const string prepend = "{In} broadcast in {Time}. Pipeline piece was {State}: ";

        private PipelineState currentState;
        /// <summary>
        /// This name is the dictionary key in EventServiceHost. It is the same form of key that
        /// BroadcastDispatcher builds, so both kinds of piece for one event type would produce the
        /// same key.
        /// </summary>
        public string Identifier { get; } = typeof(I).Name ?? "";
        private readonly string inputType = typeof(I).Name;
        private object stateLock = new object();

        public BroadcastWorkDispatcher(
            IBroadcastWorkConsumer<I, W> input, 
            IServiceProvider services,
            ILogger<BroadcastWorkDispatcher<I, W>> logger,
            ServiceConfiguration configuration)
        {
            this.input = input;
            this.services = services;
            this.logger = logger;
            this.configuration = configuration;
        }

        public void SetState(PipelineState state)
        {
            try
            {
                lock (stateLock)
                {
                    // Repeated requests for the same state return here, which stops a second
                    // subscription.
                    if (currentState == state)
                    {   // No reason to change state.
                        return;
                    }

                    // Open and Leaking both count as open, so switching between them leaves the
                    // subscription as it is.
                    if(ShouldOpen(state, currentState))
                    {   
                        OpenPipelinePiece();
                    }
                    else if (state == PipelineState.Closed)
                    {   
                        input.Unsubscribe();
                    }

                    currentState = state;
                    logger.LogInformation("Pipe piece {identifier} is now {state}", Identifier, state);
                }
            }
            catch (Exception e)
            {
                // If subscribing or unsubscribing throws, currentState is not updated and the
                // error is only logged.
                logger.LogError(e, "Failed changing state for piece {identifier}", Identifier);
            }
        }

        private bool ShouldOpen(PipelineState newState, PipelineState curState)
        {   // Opening from closed.
            return (newState == PipelineState.Leaking || newState == PipelineState.Open) && curState == PipelineState.Closed;
        }

        private void OpenPipelinePiece()
        {
            input.Subscribe(async i => await ProcessMessage(i));
        }

        public PipelineState GetState()
        {
            lock (stateLock)
                return currentState;
        }

        private async Task ProcessMessage(I input)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            // The id is generated locally for each delivery and links the log scopes to the saved
            // record.
            var messageId = Guid.NewGuid();
            using (logger.BeginScope("{Processor}", Identifier))
            using (logger.BeginScope("{MessageId}", messageId))
            {
                try
                {
                    // Disposing the scope at the end of the try releases the processor and
                    // repository made for this message.
                    using var scope = services.CreateScope();
                    if (configuration.LogEvents)
                        logger.LogInformation("Processing new broadcast message {@Message}", input);
                    // Process.
                    var processor = scope.ServiceProvider.GetRequiredService<IBroadcastProcessor<I>>();
                    // GetService returns null when no repository was registered. In that case
                    // saving is skipped.
                    var repository = scope.ServiceProvider.GetService<IEventRepository<I>>();
                    if (repository != null)
                        await repository.SaveMessage(input, Identifier, messageId, default);

                    var result = await processor.ProcessMessage(input, DateTimeOffset.UtcNow, default);

                    if (configuration.LogEvents)
                        logger.LogInformation(prepend + "{@Result}", new object?[] { inputType, stopwatch.ElapsedMilliseconds, currentState, result });
                    
                    return;
                }
                catch (Exception e)
                {
                    // The exception is logged with the input and not rethrown, so the consumer
                    // sees a normal completion.
                    logger.LogError(e, prepend + "{@Message}", new object?[] { inputType, stopwatch.ElapsedMilliseconds, currentState, input });
                    return;
                }
                finally
                {
                    // This runs after the return in try or catch, so the message is acknowledged
                    // even when saving or processing fails.
                    input.Acknowledge();
                }
            }
        }
    }
}
