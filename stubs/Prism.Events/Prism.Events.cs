// Stand-in for Prism's event aggregator, written from this library's calls, since no Prism package
// is served here. Subscribers are held strongly whatever keepSubscriberReferenceAlive says.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Prism.Events
{
    /// <summary>
    /// Prism also offers BackgroundThread, and this stub has only these two options.
    /// </summary>
    public enum ThreadOption
    {
        PublisherThread,
        UIThread
    }

    /// <summary>
    /// Prism's token is disposable and removes its subscription when disposed. This empty token
    /// cannot remove anything, so a handler stays for the life of its event.
    /// </summary>
    public class SubscriptionToken
    {
    }

    public class EventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext context = SynchronizationContext.Current;

        public TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEvent), out var existing))
                {
                    events[typeof(TEvent)] = existing = new TEvent { Context = context };
                }
                return (TEvent)existing;
            }
        }
    }

    public abstract class EventBase
    {
        private readonly List<Action<object>> subscribers = new List<Action<object>>();

        internal SynchronizationContext Context { get; set; }

        protected SubscriptionToken Add(Action<object> action, Predicate<object> filter, ThreadOption threadOption)
        {
            var context = threadOption == ThreadOption.UIThread ? Context ?? throw new InvalidOperationException("No UI thread context.") : null;
            lock (subscribers)
            {
                subscribers.Add(payload =>
                {
                    if (!filter(payload))
                    {
                        return;
                    }
                    if (context == null)
                    {
                        action(payload);
                    }
                    else
                    {
                        context.Post(_ => action(payload), null);
                    }
                });
            }
            return new SubscriptionToken();
        }

        protected void Deliver(object payload)
        {
            Action<object>[] current;
            lock (subscribers)
            {
                current = subscribers.ToArray();
            }
            foreach (var subscriber in current)
            {
                subscriber(payload);
            }
        }
    }

    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action) => Add(_ => action(), _ => true, ThreadOption.PublisherThread);

        public void Publish() => Deliver(null);
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action) => Subscribe(action, ThreadOption.PublisherThread, false, null);

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            return Add(p => action((TPayload)p), p => filter == null || filter((TPayload)p), threadOption);
        }

        public void Publish(TPayload payload) => Deliver(payload);
    }
}
