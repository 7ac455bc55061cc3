/*
 * Runs the event pipeline against a live RabbitMQ broker. Build registers the pipeline from
 * configuration, and each test resolves producers and consumers for its event types. The test
 * waits on a TaskCompletionSource that the consumer callback completes. Afterwards it unsubscribes
 * and deletes the queues and exchanges it used, so later runs start empty. Ping is a broadcast
 * event that can be answered, and TestOrder to TestShipped is a work-queue pipeline whose step is
 * ShipProcessor. Every wait goes through Within, so a missing message fails the test after a
 * bounded time instead of hanging it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EventService;
using EventService.ConnFactory;
using EventService.Events;
using EventService.Pipeline;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using PhoneStateAsteriskService.Contracts.Events;
using Xunit;

namespace Enterprise.Tests.EventPipeline
{
    /// <summary>
    /// Carries the question out and the answer back on the same object: a responder fills Answer
    /// before it replies.
    /// </summary>
    public class Ping : ReplyableBroadcastEvent
    {
        public string Question { get; set; }
        public string Answer { get; set; }
    }

    public class TestOrder : WorkQueueEvent
    {
        public string Id { get; set; }
    }

    public class TestShipped : WorkQueueEvent
    {
        public string Id { get; set; }
    }

    /// <summary>
    /// Turns each order into a shipped event with the same Id and does nothing else, so a test can
    /// match output to input by Id.
    /// </summary>
    public class ShipProcessor : IMessageProcessor<TestOrder, TestShipped>
    {
        public Task<Response<TestShipped>> ProcessMessage(TestOrder message, DateTimeOffset now, CancellationToken cancellationToken)
            => Task.FromResult(new Response<TestShipped>(new TestShipped { Id = message.Id }));
    }

    // These tests talk to a real RabbitMQ broker (.ci/run starts one on loopback). The connection
    // settings come from the "EventService" section as in the program: the defaults below, which
    // environment variables such as EventService__Address or EventService__Port override.
    public class EventPipelineTests
    {
        /// <summary>
        /// The upper bound for every awaited message.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Callers may add registrations after UseEventPipeline, as the valve test does with its
        /// message processor. Each test's using block disposes the provider.
        /// </summary>
        private static ServiceProvider Build(Action<IServiceCollection> register = null)
        {
            var configuration = new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string>
                {
                    ["EventService:Address"] = "localhost",
                    ["EventService:Port"] = "5672",
                    ["EventService:Username"] = "guest",
                    ["EventService:Password"] = "guest",
                    ["EventService:VirtualHost"] = "/",
                    ["EventService:UseSSL"] = "false",
                    ["EventService:LogEvents"] = "false",
                    ["EventService:ApplicationName"] = "Enterprise.Tests",
                })
                .AddEnvironmentVariables()
                .Build();
            var services = new ServiceCollection();
            services.AddLogging();
            services.UseEventPipeline(configuration);
            register?.Invoke(services);
            return services.BuildServiceProvider();
        }

        /// <summary>
        /// WhenAny returns whichever task finishes first. If the delay wins, Assert.Same fails with
        /// a clear assertion instead of the test waiting forever. The second await then yields the
        /// result or rethrows the task's exception.
        /// </summary>
        private static async Task<T> Within<T>(Task<T> task, TimeSpan limit)
        {
            Assert.Same(task, await Task.WhenAny(task, Task.Delay(limit)));
            return await task;
        }

        private static void DeleteQueuesAndExchanges(ServiceProvider services, params Type[] eventTypes)
        {
            // A producer channel is opened just to issue the deletes. Queue and exchange names are
            // the event type's full name.
            using (var channel = services.GetRequiredService<IChannelFactory>().GetChannel<object>(EventRelationship.Producer))
            {
                foreach (var type in eventTypes)
                {
                    // With both flags false, the queue is deleted even if it still has consumers
                    // or messages, so leftovers from a failed run go too.
                    channel.QueueDelete(type.FullName, false, false);
                    channel.ExchangeDelete(type.FullName, false);
                }
            }
        }

        [Fact]
        public async Task PublishedBroadcastReachesSubscribedConsumer()
        {
            using (var services = Build())
            {
                // RunContinuationsAsynchronously keeps the test's continuation off the delivery
                // thread that calls TrySetResult.
                var received = new TaskCompletionSource<PeerStateEvent>(TaskCreationOptions.RunContinuationsAsynchronously);
                var consumer = services.GetRequiredService<IBroadcastConsumer<PeerStateEvent>>();
                // The filter passes only extension 201, so the earlier publish for 200 must never
                // complete the task. TrySetResult ignores any later delivery.
                consumer.Subscribe(ev => received.TrySetResult(ev), ev => ev.Extension == "201");
                try
                {
                    var producer = services.GetRequiredService<IProducer<PeerStateEvent>>();
                    producer.Publish(new PeerStateEvent { Extension = "200", CompanyId = 7 });
                    producer.Publish(new PeerStateEvent { Extension = "201", CompanyId = 7, Status = "OK", State = PhoneStateAsteriskService.Contracts.Events.Enums.PeerState.Connected });

                    var ev = await Within(received.Task, Wait);
                    // Comparing all four fields checks that the whole event, including the enum
                    // state, survives the trip through the broker.
                    Assert.Equal(new object[] { "201", 7, "OK", PhoneStateAsteriskService.Contracts.Events.Enums.PeerState.Connected },
                        new object[] { ev.Extension, ev.CompanyId, ev.Status, ev.State });
                }
                finally
                {
                    consumer.Unsubscribe();
                    DeleteQueuesAndExchanges(services, typeof(PeerStateEvent));
                }
            }
        }

        [Fact]
        public async Task ReplyableEventGetsTheResponderAnswer()
        {
            using (var services = Build())
            {
                var responder = services.GetRequiredService<IBroadcastConsumer<Ping>>();
                responder.Subscribe(ping => { ping.Answer = ping.Question + " pong"; ping.Reply(); });
                try
                {
                    var requester = services.GetRequiredService<IResponseProducer<Ping>>();
                    // 5000 is the request's own timeout. The outer Wait guards the await in case
                    // GetResponse itself never returns.
                    var reply = await Within(requester.GetResponse(new Ping { Question = "ping" }, 5000), Wait);
                    Assert.Equal("ping pong", reply.Answer);
                }
                finally
                {
                    responder.Unsubscribe();
                    DeleteQueuesAndExchanges(services, typeof(Ping));
                }
            }
        }

        [Fact]
        public async Task GetResponseTimesOutWhenNobodyAnswers()
        {
            using (var services = Build())
            {
                try
                {
                    var requester = services.GetRequiredService<IResponseProducer<Ping>>();
                    // No responder is subscribed, so once the 300 timeout elapses GetResponse must
                    // throw TimeoutException rather than return.
                    await Assert.ThrowsAsync<TimeoutException>(() => requester.GetResponse(new Ping { Question = "anyone?" }, 300));
                }
                finally
                {
                    DeleteQueuesAndExchanges(services, typeof(Ping));
                }
            }
        }

        [Fact]
        public async Task ClosedValveHoldsMessagesBackUntilReopened()
        {
            using (var services = Build(s => s.AddMessageProcessor<ShipProcessor, TestOrder, TestShipped>()))
            {
                // A ServiceProvider does not start hosted services by itself, so the registered
                // ones are started here and stopped in finally.
                var hosts = services.GetServices<IHostedService>().ToList();
                var shipped = new TaskCompletionSource<TestShipped>(TaskCreationOptions.RunContinuationsAsynchronously);
                var output = services.GetRequiredService<IConsumer<TestShipped>>();
                try
                {
                    foreach (var host in hosts)
                        await host.StartAsync(CancellationToken.None);
                    // The output consumer acknowledges each shipped event before it completes the
                    // task.
                    output.Subscribe(ev => { ev.Acknowledge(); shipped.TrySetResult(ev); });
                    var valve = services.GetRequiredService<IPipelineValve>();

                    // Closing returns one state entry per matching pipeline; this pair has exactly
                    // one.
                    var closed = await valve.SetState<TestOrder, TestShipped>(PipelineState.Closed);
                    Assert.Equal(PipelineState.Closed, Assert.Single(closed).State);

                    services.GetRequiredService<IProducer<TestOrder>>().Publish(new TestOrder { Id = "A-1" });
                    // NotSame means the 1500 ms delay finished first, so nothing was shipped while
                    // the valve was closed.
                    Assert.NotSame(shipped.Task, await Task.WhenAny(shipped.Task, Task.Delay(1500)));

                    var opened = await valve.SetState<TestOrder, TestShipped>(PipelineState.Open);
                    Assert.Equal(PipelineState.Open, Assert.Single(opened).State);
                    // Reopening must release the held order, so A-1 arrives without being
                    // published again.
                    Assert.Equal("A-1", (await Within(shipped.Task, Wait)).Id);
                }
                finally
                {
                    output.Unsubscribe();
                    foreach (var host in hosts)
                        await host.StopAsync(CancellationToken.None);
                    // Deleting both types' queues and exchanges also drops any order still held,
                    // so it can't reach the next run.
                    DeleteQueuesAndExchanges(services, typeof(TestOrder), typeof(TestShipped));
                }
            }
        }
    }
}
