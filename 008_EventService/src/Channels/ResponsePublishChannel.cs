/*
 * Request-reply over RabbitMQ: publishes a replyable event to its type's fanout exchange and
 * collects replies on a temporary queue made for that one request. The request carries a fresh
 * Guid as both CorrelationId and ReplyTo. ReplyableBroadcastEvent.Reply sends its answer to that
 * queue with the same CorrelationId. GetResponse waits for the first reply, and GetResponses
 * gathers all replies until the timeout.
 */
using EventService.ConnFactory;
using EventService.Events;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace EventService.Channels
{
    public sealed class ResponsePublishChannel<T> : IResponseProducer<T>, IDisposable where T : ReplyableBroadcastEvent, new()
    {
        private Lazy<IModel> lazyChannel;
        private readonly IChannelFactory channelFactory;
        private readonly IEventSerializer<T> eventSerializer;

        private IModel Channel => lazyChannel.Value;

        public ResponsePublishChannel(IChannelFactory channelFactory, IEventSerializer<T> eventSerializer)
        {
            this.channelFactory = channelFactory;
            this.eventSerializer = eventSerializer;
            lazyChannel = new Lazy<IModel>(BuildChannel);
        }

        private IModel BuildChannel()
        {
            var channel = channelFactory.GetChannel<T>(EventRelationship.Producer);
            channel.ExchangeDeclare(typeof(T).FullName, ExchangeType.Fanout, false, false, null);
            return channel;
        }

        private EventingBasicConsumer BuildResponseConsumer(string quid)
        {
            // The queue is exclusive and auto-deleted and is consumed with automatic
            // acknowledgement, so it is removed once its consumer is cancelled in the finally
            // block.
            Channel.QueueDeclare(quid, false, true, true);
            var res = new EventingBasicConsumer(Channel);
            Channel.BasicConsume(quid, true, res);
            return res;
        }

        public void Dispose()
        {
        }

        public async Task<T> GetResponse(T ev, int timeout = 1000)
        {
            // If the timeout passes with no reply, the empty list leads to a TimeoutException.
            var responses = await GetResponses(ev, true, timeout);
            if (!responses.Any())
            {
                throw new TimeoutException("Did not receive a response in the allotted timeframe.");
            }
            return responses.First();
        }

        public Task<List<T>> GetResponses(T ev, int timeout = 1000)
        {
            return GetResponses(ev, false, timeout);
        }

        private async Task<List<T>> GetResponses(T ev, bool stopAtFirstResponse, int timeout)
        {
            var uniqueId = Guid.NewGuid().ToString();
            var responseQueue = BuildResponseConsumer(uniqueId);
            var tcs = new TaskCompletionSource<List<T>>();
            var responses = new ConcurrentBag<T>();

            EventHandler<BasicDeliverEventArgs> onReceived = (s, e) =>
            {
                try
                {
                    // Ignores any message not tagged with this request's id.
                    if (e.BasicProperties.CorrelationId == uniqueId)
                    {
                        T responseEvent = eventSerializer.Deserialize(e.Body.ToArray());
                        if (stopAtFirstResponse)
                        {
                            tcs.SetResult(new List<T> { responseEvent });
                        }
                        else
                        {
                            responses.Add(responseEvent);
                        }
                    }
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }
            };

            try
            {
                // The handler is attached before publishing so that a fast reply is not missed.
                responseQueue.Received += onReceived;

                var basicProperties = Channel.CreateBasicProperties();
                basicProperties.CorrelationId = uniqueId;
                basicProperties.ReplyTo = uniqueId;

                var serialized = eventSerializer.Serialize(ev);
                Channel.BasicPublish(typeof(T).FullName, "", basicProperties, serialized);

                // The timeout is in milliseconds. Example: with timeout 1000 and three replies
                // arriving, GetResponses returns all three after one second; in first-response
                // mode, the first reply completes tcs and the call returns at once.
                var result = await Task.WhenAny(tcs.Task, Task.Delay(timeout));
                if (result == tcs.Task)
                {
                    return await tcs.Task;
                }
                else
                {
                    // On timeout, the replies gathered so far are returned; in first-response mode
                    // this list is empty.
                    return responses.ToList();
                }

            }
            finally
            {
                // Always detaches the handler and cancels the consumer, which lets the auto-delete
                // queue be removed even after an exception.
                responseQueue.Received -= onReceived;
                var tag = responseQueue.ConsumerTags.Length > 0 ? responseQueue.ConsumerTags[0] : null;
                Channel.BasicCancel(tag);
            }
        }
    }
}
