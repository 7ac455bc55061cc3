using System;
using System.Diagnostics;
using System.Threading.Tasks;
using EventService.Events;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace EventService.Pipeline
{
    
    public class MessageDispatcher<I, O> : IPipelinePiece
        where I : WorkQueueEvent, new() 
        where O : WorkQueueEvent, new()
    {
        private readonly IConsumer<I> input;
        private readonly IProducer<O> output;
        private readonly IServiceProvider services;
        private readonly ILogger<MessageDispatcher<I, O>> logger;
        private readonly ServiceConfiguration configuration;
        /// <summary>
        /// The arrays must supply six values in this order: input name, output name, identifier,
        /// milliseconds, state, and then the result or message.
        /// </summary>
        private const string prepend = "{In}->{Out}({InOut}) in {Time}. Pipeline piece was {State}: ";

        private PipelineState currentState;
        /// <summary>
        /// An example key is "OrderCreated-&gt;OrderPaid". EventServiceHost and remote state
        /// changes look the piece up by this string.
        /// </summary>
        public string Identifier { get; } = typeof(I).Name + "->" + typeof(O).Name;
        private readonly string inType = typeof(I).Name;
        private readonly string outType = typeof(O).Name;
        private object stateLock = new object();

        public MessageDispatcher(IConsumer<I> input, 
            IProducer<O> output,
            IServiceProvider services,
            ILogger<MessageDispatcher<I, O>> logger,
            ServiceConfiguration configuration)
        {
            this.input = input;
            this.output = output;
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
                    if (currentState == state)
                    {   // No reason to change state.
                        return;
                    }

                    // Moving from Open to Leaking or back keeps the subscription. Only publishing
                    // behaviour changes.
                    if(ShouldOpen(state, currentState))
                    {   // Opening from closed.
                        OpenPipelinePiece();
                    }
                    else if (state == PipelineState.Closed)
                    {   // Closing
                        input.Unsubscribe();
                    }

                    currentState = state;
                    logger.LogInformation("Pipe piece {identifier} is now {state}", Identifier, state);
                }
            }
            catch (Exception e)
            {
                // If Subscribe or Unsubscribe throws, the piece keeps its old state and the error
                // is only logged.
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
            // SetState overwrites this right after, so a Leaking request still ends with the piece
            // in Leaking.
            currentState = PipelineState.Open;
        }

        public PipelineState GetState(){
            lock (stateLock)
                return currentState;
        }

        private async Task ProcessMessage(I input)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            // The locally generated id correlates the log scopes with the repository record.
            var messageId = Guid.NewGuid();
            using (logger.BeginScope("{Processor}", Identifier))
            using (logger.BeginScope("{MessageId}", messageId))
            {
                try
                {
                    using var scope = services.CreateScope();
                    if (configuration.LogEvents)
                        logger.LogInformation("Processing new message {@Message}", input);

                    // Process.
                    var processor = scope.ServiceProvider.GetRequiredService<IMessageProcessor<I, O>>();
                    var result = await processor.ProcessMessage(input, DateTimeOffset.UtcNow, default);

                    // Saving comes after processing, so a message whose processor throws is not
                    // stored.
                    var repository = scope.ServiceProvider.GetService<IEventRepository<I>>();
                    if (repository != null)
                        await repository.SaveMessage(input, Identifier, messageId, default);

                    if (configuration.LogEvents)
                        logger.LogInformation(prepend + "{@Result}", new object?[] { inType, outType, Identifier, stopwatch.ElapsedMilliseconds, currentState, result });

                    // Response(R) sets Continue to true and Response(bool) sets it to false. For
                    // example, a Response(order) received while Leaking is processed and
                    // acknowledged, but nothing is published.
                    if (result.Continue && currentState != PipelineState.Leaking)
                    {   // Only publish if continue is true and this instance is not leaking.
                        output.Publish(result.Result);
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged with the input and swallowed, so it never reaches
                    // the consumer.
                    logger.LogError(e, prepend + "{@Message}", new object?[] { inType, outType, Identifier, stopwatch.ElapsedMilliseconds, currentState, input });
                }
                finally
                {
                    // The message is acknowledged whether it was published, dropped or failed.
                    // This method does not redeliver it.
                    input.Acknowledge();
                }
            }
        }
    }
}
