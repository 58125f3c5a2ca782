/*
 * Tests the publisher and subscriber adapters. Each adapter wraps a host list and appends the
 * sender to it when it receives. Publishers return whether any live subscriber received a send.
 * They drop deactivated adapters and the adapters of collected hosts. The qualified publisher
 * routes sends by a qualifier string and forgets a qualifier once its subscribers are dead.
 */
using System;
using System.Collections.Generic;
using Elrevia.Eco.Subscription;
using Xunit;

namespace Elrevia.Eco.Tests
{
    public class SubscriptionTests
    {
        /// <summary>
        /// The base class is given the host; DoReceive reaches it through ActualSubscriber and
        /// records each sender as a string.
        /// </summary>
        internal class Adapter : SubscriberAdapterBase
        {
            public Adapter(List<string> host) : base(host) { }
            protected override void DoReceive(object sender, EventArgs e)
            {
                ((List<string>)ActualSubscriber).Add((string)sender);
            }
        }

        [Fact]
        public void PublisherDeliversToLiveSubscribersAndDropsDeadOnes()
        {
            Publisher publisher = new Publisher();
            var hosts = new List<string>[5];
            var adapters = new Adapter[5];
            for (int i = 0; i < 5; i++) // one past the first capacity of 4
            {
                hosts[i] = new List<string>();
                adapters[i] = new Adapter(hosts[i]);
                publisher.AddSubscription(adapters[i]);
            }
            // The deactivated adapter stays in the publisher's list until a send finds it dead.
            adapters[1].Deactivate();
            Assert.True(publisher.Send("first", EventArgs.Empty));
            Assert.True(publisher.Send("second", EventArgs.Empty)); // after the dead one was collected
            Assert.Empty(hosts[1]);
            foreach (int i in new[] { 0, 2, 3, 4 })
                Assert.Equal(new[] { "first", "second" }, hosts[i]);

            foreach (Adapter a in adapters)
                a.Deactivate();
            // Send reports false once every subscriber is deactivated, and the publisher then has
            // none left.
            Assert.False(publisher.Send("third", EventArgs.Empty));
            Assert.False(publisher.HasSubscribers());
        }

        [Fact]
        public void DeadSubscribersMakeRoomBeforeTheListGrows()
        {
            Publisher publisher = new Publisher();
            var first = new List<Adapter>();
            for (int i = 0; i < 4; i++)
            {
                first.Add(new Adapter(new List<string>()));
                publisher.AddSubscription(first[i]);
            }
            first[0].Deactivate();
            first[2].Deactivate();
            var late = new List<string>();
            publisher.AddSubscription(new Adapter(late));
            publisher.Send("x", EventArgs.Empty);
            Assert.Equal(new[] { "x" }, late);
        }

        [Fact]
        public void NullSubscriberIsRefused()
        {
            // Assert.Throws matches the exact type, so the refusal must be a plain Exception and
            // not a subclass.
            Assert.Throws<Exception>(() => new Publisher().AddSubscription(null));
        }

        [Fact]
        public void QualifiedPublisherSendsPerQualifierAndForgetsDeadQualifiers()
        {
            QualifiedPublisher publisher = new QualifiedPublisher();
            var name = new List<string>();
            var age = new List<string>();
            Adapter ageAdapter = new Adapter(age);
            publisher.AddSubscription("Name", new Adapter(name));
            publisher.AddSubscription("Age", ageAdapter);

            Assert.True(publisher.Send("Name", "n1", EventArgs.Empty));
            Assert.Equal(new[] { "n1" }, name);
            Assert.Empty(age);

            ageAdapter.Deactivate();
            // The qualifier's publisher is still present after deactivation; only a send finds the
            // dead subscriber.
            Assert.True(publisher.HasPublisherForQualifier("Age"));
            Assert.False(publisher.Send("Age", "a1", EventArgs.Empty));
            // The send to the dead qualifier returns false and removes that qualifier's publisher.
            Assert.False(publisher.HasPublisherForQualifier("Age"));
            Assert.False(publisher.Send("Unknown", "u", EventArgs.Empty));
            // A send to an unknown qualifier returns false and leaves no entry behind.
            Assert.False(publisher.HasPublisherForQualifier("Unknown"));
        }

        [Fact]
        public void AdapterOfACollectedHostIsDead()
        {
            Adapter adapter = MakeAdapterOfLostHost();
            // Collection timing is not guaranteed, so the loop tries up to ten collections and
            // stops as soon as the host is gone.
            for (int i = 0; i < 10 && adapter.IsAlive(); i++)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            Assert.False(adapter.IsAlive());
            // Once the host is collected, ActualSubscriber is null and Receive reports that
            // nothing was delivered.
            Assert.Null(adapter.ActualSubscriber);
            Assert.False(((ISubscriber)adapter).Receive("x", EventArgs.Empty));
        }

        /// <summary>
        /// NoInlining keeps the host list confined to this method's frame, so no local in the test
        /// keeps it reachable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Adapter MakeAdapterOfLostHost()
        {
            return new Adapter(new List<string>());
        }
    }
}
