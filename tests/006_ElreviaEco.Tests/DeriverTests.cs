/*
 * Tests the deriver base class through a sum deriver that counts its derivations, subscriptions
 * and out-of-date notices. The counters let each assertion tell whether EnsureCurrent derived
 * again, whether a send led to a resubscription, and how many notices the deriver gave. A value
 * change re-derives on the next EnsureCurrent while keeping the first subscriptions. A structure
 * change cancels the subscriptions, and the next EnsureCurrent subscribes anew.
 */
using System;
using System.Collections.Generic;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.Support.Deriver;
using Xunit;

namespace Elrevia.Eco.Tests
{
    public class DeriverTests
    {
        /// <summary>Derives the sum of a list, told of value changes by one publisher and of
        /// structure changes (resubscribe) by another.</summary>
        class SumDeriver : AbstractDeriver
        {
            public readonly List<int> Source = new List<int>();
            public readonly Publisher Changed = new Publisher();
            public readonly Publisher Restructured = new Publisher();
            /// <summary>
            /// Value holds the last derived sum, and the three counters record how often each hook
            /// ran.
            /// </summary>
            public int Value, Derivations, Subscriptions, OutOfDateNotices;

            /// <summary>
            /// Value is reset to zero before summing, so a second derivation gives the current sum
            /// and not a running total; subscriptions are added only when the base asks for them.
            /// </summary>
            protected override void DoDeriveAndSubscribe(bool subscribe)
            {
                Derivations++;
                Value = 0;
                foreach (int i in Source)
                    Value += i;
                if (subscribe)
                {
                    Subscriptions++;
                    // Changed is tied to the re-evaluating subscriber and Restructured to the
                    // resubscribing one, which is why the two tests see different subscription
                    // counts.
                    Changed.AddSubscription(ReevaluateSubscriber);
                    Restructured.AddSubscription(ResubscribeSubscriber);
                }
            }

            protected override void DoNotifyOutOfDate()
            {
                OutOfDateNotices++;
            }
        }

        [Fact]
        public void DerivesAndRederivesWhenTheSubscribedSourceChanges()
        {
            SumDeriver d = new SumDeriver();
            d.Source.AddRange(new[] { 1, 2 });
            d.EnsureCurrent();
            Assert.Equal(3, d.Value);
            d.EnsureCurrent(); // current: no new derivation
            Assert.Equal(1, d.Derivations);

            d.Source.Add(4);
            d.Changed.Send(d.Source, EventArgs.Empty);
            // The second send arrives while the deriver is already out of date, so it adds no
            // notice.
            d.Changed.Send(d.Source, EventArgs.Empty);
            Assert.Equal(1, d.OutOfDateNotices); // one notice per change from current to out of date
            d.EnsureCurrent();
            // The sum is rebuilt from the whole list: 1 + 2 + 4 = 7.
            Assert.Equal(7, d.Value);
            Assert.Equal(2, d.Derivations);
            Assert.Equal(1, d.Subscriptions); // a value change re-derives without resubscribing
        }

        [Fact]
        public void ResubscribeCancelsTheOldSubscriptions()
        {
            SumDeriver d = new SumDeriver();
            d.EnsureCurrent();
            // Send returns true here because the resubscribe subscriber was live and received it.
            Assert.True(d.Restructured.Send(d, EventArgs.Empty));
            d.Changed.Send(d, EventArgs.Empty); // reaches only the cancelled adapter
            // The cancelled adapter gets dropped by that send, so Changed stays empty until the
            // next EnsureCurrent subscribes again.
            Assert.False(d.Changed.HasSubscribers());
            d.EnsureCurrent();
            Assert.Equal(2, d.Subscriptions);
            Assert.True(d.Changed.HasSubscribers());
            // The only notice came from the restructure; the later send on Changed reached no live
            // subscriber.
            Assert.Equal(1, d.OutOfDateNotices);
        }
    }
}
