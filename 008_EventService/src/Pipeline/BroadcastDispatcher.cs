/*
 * Runs a broadcast event type through the processor registered for it, switching its subscription
 * on and off as the pipeline state changes. SetState holds a lock while it subscribes to the
 * broadcast consumer when moving from Closed to Open or Leaking, and unsubscribes when moving to
 * Closed. Each delivered message is handled in its own DI scope. The scoped repository, if one is
 * registered, saves the message first. Then the scoped IBroadcastAllProcessor runs and the outcome
 * is logged. Exceptions are logged and never reach the consumer.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using EventService.Events;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace EventService.Pipeline
{
    public class BroadcastDispatcher<T> : IPipelinePiece
        where T : BroadcastEvent, new()
    {
        private readonly IBroadcastConsumer<T> input;
        private readonly IServiceProvider services;
        private readonly ILogger<BroadcastDispatcher<T>> logger;
        private readonly ServiceConfiguration configuration;
        /// <summary>
        /// The final placeholder is appended per call. The argument arrays must therefore supply,
        /// in order, the type name, the elapsed milliseconds, the state, and then the result or
        /// message.
        /// </summary>
        private const string prepend = "{In} broadcast to all consumers in {Time}. Pipeline piece was {State}: ";

        private PipelineState currentState;
        /// <summary>
        /// This is the key EventServiceHost uses for the piece. Another piece with the same event
        /// type name gives a duplicate key there.
        /// </summary>
        public string Identifier { get; } = typeof(T).Name ?? "";
        private readonly string inputType = typeof(T).Name;
        private object stateLock = new object();

        public BroadcastDispatcher(
            IBroadcastConsumer<T> input, 
            IServiceProvider services,
            ILogger<BroadcastDispatcher<T>> logger,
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
                    // Without this early return, a repeated Open request would subscribe a second
                    // handler.
                    if (currentState == state)
                    {   // No reason to change state.
                        return;
                    }

                    // Moving between Open and Leaking changes only the stored state, not the
                    // subscription.
                    if (ShouldOpen(state, currentState))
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
                // The assignment to currentState comes after the subscribe or unsubscribe call. If
                // that call throws, the piece keeps its old state and the error is only logged.
                logger.LogError(e, "Failed changing state for piece {identifier}", Identifier);
            }
        }

        private bool ShouldOpen(PipelineState newState, PipelineState curState)
        {   // Opening from closed.
            return (newState == PipelineState.Leaking || newState == PipelineState.Open) && curState == PipelineState.Closed;
        }

        private void OpenPipelinePiece()
        {
            input.Subscribe(async i => await ProcessMessage(i), null);
        }

        public PipelineState GetState()
        {
            lock (stateLock)
                return currentState;
        }

        private async Task ProcessMessage(T input)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            // A fresh id is made for each delivery. It ties together the log scope and the saved
            // repository record.
            var messageId = Guid.NewGuid();
            using (logger.BeginScope("{Processor}", Identifier))
            using (logger.BeginScope("{MessageId}", messageId))
            {
                try
                {
                    // A scope per message gives the scoped processor and repository fresh
                    // instances and disposes them afterwards.
                    using var scope = services.CreateScope();
                    if (configuration.LogEvents)
                        logger.LogInformation("Processing new broadcast message {@Message}", input);
                    // Process.
                    var processor = scope.ServiceProvider.GetRequiredService<IBroadcastAllProcessor<T>>();
                    // This is null when the registration had no repository, so saving is optional.
                    // Because saving happens before processing, the message is stored even if the
                    // processor then throws.
                    var repository = scope.ServiceProvider.GetService<IEventRepository<T>>();
                    if (repository != null)
                        await repository.SaveMessage(input, Identifier, messageId, default);

                    var result = await processor.ProcessMessage(input, DateTimeOffset.UtcNow, default);

                    if (configuration.LogEvents)
                        logger.LogInformation(prepend + "{@Result}", new object?[] { inputType, stopwatch.ElapsedMilliseconds, currentState, result });
                    
                    return;
                }
                catch (Exception e)
                {
                    // Failures from saving or processing are logged with the input instead of a
                    // result. The method then returns normally.
                    logger.LogError(e, prepend + "{@Message}", new object?[] { inputType, stopwatch.ElapsedMilliseconds, currentState, input });
                    return;
                }
            }
        }
    }
}
