/*
 * Checks two Caliburn.Micro EventAggregator rules the screens depend on: a subscriber receives
 * only the message types it implements IHandle for, and after Unsubscribe it receives nothing
 * more.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Caliburn.Micro;
using Xunit;

namespace Enterprise.Tests.Caliburn
{
    public class EventAggregatorTests
    {
        private class Saved { }

        private class Selected { }

        /// <summary>
        /// Handles Saved only, so a Selected message has no handler to reach.
        /// </summary>
        private class Listener : IHandle<Saved>
        {
            public readonly List<object> Received = new List<object>();

            public void Handle(Saved message) => Received.Add(message);
        }

        [Fact]
        public async Task A_subscriber_gets_the_messages_it_handles_and_no_others()
        {
            var events = new EventAggregator();
            var listener = new Listener();
            events.Subscribe(listener);
            var saved = new Saved();

            // Awaited so the delivery has finished before the assertion.
            await events.PublishOnUIThreadAsync(saved);
            events.PublishOnCurrentThread(new Selected());

            // The same instance arrives exactly once, and Selected was not delivered.
            Assert.Equal(new object[] { saved }, listener.Received);
        }

        [Fact]
        public void After_unsubscribe_nothing_more_is_delivered()
        {
            var events = new EventAggregator();
            var listener = new Listener();
            events.Subscribe(listener);
            events.PublishOnCurrentThread(new Saved());

            events.Unsubscribe(listener);
            events.PublishOnCurrentThread(new Saved());

            // Only the message published before Unsubscribe arrived.
            Assert.Single(listener.Received);
        }
    }
}
