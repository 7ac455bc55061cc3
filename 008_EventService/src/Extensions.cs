using EventService.Channels;
using EventService.Channels.Internals;
using EventService.ConnFactory;
using EventService.Events;
using EventService.Pipeline;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace EventService
{
    /// <summary>
    /// Bound from the "EventService" configuration section.
    /// </summary>
    public class ServiceConfiguration {
        /// <summary> Location of the RabbitMQ service, either an IP address or a hostname. </summary>
        public string Address { get; set; }
        /// <summary> Username for the RabbitMQ service. </summary>
        public string Username { get; set; }
        /// <summary> Password for the RabbitMQ service. </summary>
        public string Password { get; set; }
        /// <summary> RabbitMQ Vhost. </summary>
        public string VirtualHost { get; set; }
        /// <summary> Port to use to connect to the RabbitMQ service. </summary>
        public int Port { get; set; }
        /// <summary> When a message is grabbed from the queue, this used to choose the amount. Base on CPU core count is not a bad value. Keep in mind that the messages will all be processed concurrently and not in any order, as such whatever is processing the messages should be stateless. Defaults to 1. </summary>
        public int PrefetchCount { get; set; } = 1;
        public string ApplicationName { get; set; }
        /// <summary> Timeout in seconds to wait for a connection to the RabbitMQ service to be established. </summary>
        public int Timeout { get; set; }
        public bool Enabled { get; set; }
        /// <summary> If true, all events processed or published will be logged with their current state.<br/>
        /// Could cause huge logfiles, proceed with caution. Defaults to true. </summary>
        public bool LogEvents { get; set; } = true;
        /// <summary> Enables TLS/SSL encryption for the connection. Defaults to true. </summary>
        public bool UseSSL { get; set; } = true;

        /// <summary>
        /// Plain concatenation with no separators, so different field splits can give the same ID.
        /// Example: "ab" + "c" and "a" + "bc" both start "abc".
        /// </summary>
        public string ID => Address + Username + Password + VirtualHost + Port.ToString();
    }
    
    public static class Extensions
    {   
        /// <summary>
        /// Adds all necessary services for the EventService together with default serializers.
        /// </summary>
        /// <param name="collection">Service collection to add the services to.</param>
        /// <param name="configuration">Configuration that holds the <see cref="ServiceConfiguration"/> object.<br/>
        /// This should be hooked to AppSettings.json with a section called <code>"EventService":</code></param>
        public static void UseEventPipeline(this IServiceCollection collection, IConfiguration configuration)
        {   // Use configuration.
            // Uses AddSingleton, not TryAdd, so calling this method twice registers the
            // configuration twice. Get returns null when the section is missing.
            collection.AddSingleton(
                configuration
                .GetSection("EventService")
                .Get<ServiceConfiguration>()
            );

            // Channel Factory.
            collection.TryAddSingleton<IChannelFactory, ChannelFactory>();
            
            // Serializers.
            collection.TryAddSingleton(typeof(IEventSerializer<>), typeof(EventSerializer<>));
            // TryAdd lets a caller register its own implementations before this call.
            collection.TryAddSingleton(typeof(IInternalBroadcastConsumer<>), typeof(InternalBroadcastConsumer<>));

            // Interfaces.
            // Consumers and Producers are transient in order to not make more connections than needed.
            // as these also contain channels, this is also done for performance reasons.
            collection.TryAddTransient(typeof(IConsumer<>), typeof(ConsumerChannel<>));
            // Transient: each piece resolves its own consumer, and Unsubscribe on one does not
            // touch another piece's subscription.
            collection.TryAddTransient(typeof(IBroadcastConsumer<>), typeof(BroadcastConsumer<>));
            collection.TryAddTransient(typeof(IBroadcastWorkConsumer<,>), typeof(BroadcastWorkConsumer<,>));
            // Publishers are singletons for performance reasons. The service binds all normal pipelines together using Producers and Consumers.
            collection.TryAddSingleton(typeof(IProducer<>), typeof(BasicPublisherChannel<>));
            // Transient, so PipelineValve's two producers stay separate instances.
            collection.TryAddTransient(typeof(IResponseProducer<>), typeof(ResponsePublishChannel<>));

            // Expose the control interface, allowing remote control of pipelines.
            collection.TryAddSingleton<IPipelineValve, PipelineValve>();
            // Add host, starts all the services.
            collection.AddHostedService<EventServiceHost>();
        }

        /// <summary>
        /// Adds a message processor subscribing to work-queue messages.
        /// Should be used early in the pipeline.
        /// </summary>
        public static void AddMessageProcessor<TProcessor, I, O>(this IServiceCollection collection)
            where TProcessor : class, IMessageProcessor<I, O> 
            where I : WorkQueueEvent, new() 
            where O : WorkQueueEvent, new()
        {   // Use <TProcessor> when publishing <I> to <O>.
            collection.AddSingleton<IPipelinePiece, MessageDispatcher<I, O>>();
            // Scoped, so resolved fresh inside each per-message scope.
            collection.AddScoped<IMessageProcessor<I, O>, TProcessor>();
        }

        /// <summary>
        /// Adds a message processor together with a processor for events <typeparamref name="I"/>.<br/>
        /// This will save all the incoming messages.<br/>
        /// If you wish to not save all messages, use non-repository version of this function.
        /// </summary>
        public static void AddMessageProcessor<TProcessor, I, O, TRepository>(this IServiceCollection collection)
            where TProcessor : class, IMessageProcessor<I, O>
            where I : WorkQueueEvent, new() 
            where O : WorkQueueEvent, new()
            where TRepository : class, IEventRepository<I>
        {   // Use <TProcessor> when publishing <I> to <O>.
            collection.AddSingleton<IPipelinePiece, MessageDispatcher<I, O>>();
            collection.AddScoped<IMessageProcessor<I, O>, TProcessor>();
            collection.AddScoped<IEventRepository<I>, TRepository>();
        }

        /// <summary>
        /// Adds a broadcast processor subscribing to all broadcast messages.
        /// Should be used early in the pipeline.<br/>
        /// This processor has the ability to filter messages, but should not in normal cases.
        /// </summary>
        public static void AddBroadcastProcessor<TProcessor, I>(this IServiceCollection collection)
            where TProcessor : class, IBroadcastProcessor<I>
            where I : BroadcastEvent, new()
        {   // Use <I> when processing broadcasting.
            // TProcessor fills W, which gives each processor its own consumer type.
            collection.AddSingleton<IPipelinePiece, BroadcastWorkDispatcher<I, TProcessor>>();
            collection.AddScoped<IBroadcastProcessor<I>, TProcessor>();
        }

        /// <summary>
        /// Adds a broadcast processor together with a processor for events <typeparamref name="I"/>.<br/>
        /// This will save all the incoming messages.<br/>
        /// If you wish to not save all messages, use non-repository version of this function.
        /// </summary>
        public static void AddBroadcastProcessor<TProcessor, I, TRepository>(this IServiceCollection collection)
            where TProcessor : class, IBroadcastProcessor<I>
            where I : BroadcastEvent, new()
            where TRepository : class, IEventRepository<I>
        {   // Use <I> when processing broadcasting.
            collection.AddSingleton<IPipelinePiece, BroadcastWorkDispatcher<I, TProcessor>>();
            collection.AddScoped<IBroadcastProcessor<I>, TProcessor>();
            collection.AddScoped<IEventRepository<I>, TRepository>();
        }

        /// <summary>
        /// Adds a broadcast all processor subscribing to all broadcast messages.
        /// Should be used early in the pipeline.
        /// </summary>
        public static void AddBroadcastAllProcessor<TProcessor, T>(this IServiceCollection collection)
            where TProcessor : class, IBroadcastAllProcessor<T>
            where T : BroadcastEvent, new()
        {   // Use <T>
            // Identifier is T's name, so only one broadcast all processor per T can be registered.
            collection.AddSingleton<IPipelinePiece, BroadcastDispatcher<T>>();
            collection.AddScoped<IBroadcastAllProcessor<T>, TProcessor>();
        }

        /// <summary>
        /// Adds a broadcast all processor together with a processor for events <typeparamref name="T"/>.<br/>
        /// This will save all the incoming messages.<br/>
        /// If you wish to not save all messages, use non-repository version of this function.
        /// </summary>
        public static void AddBroadcastAllProcessor<TProcessor, T, TRepository>(this IServiceCollection collection)
            where TProcessor : class, IBroadcastAllProcessor<T>
            where T : BroadcastEvent, new()
            where TRepository : class, IEventRepository<T>
        {   // Use <T>
            collection.AddSingleton<IPipelinePiece, BroadcastDispatcher<T>>();
            collection.AddScoped<IBroadcastAllProcessor<T>, TProcessor>();
            collection.AddScoped<IEventRepository<T>, TRepository>();
        }
    }
}
