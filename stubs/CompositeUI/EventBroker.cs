// Stand-in for the Composite UI Application Block event broker (Microsoft.Practices.CompositeUI
// .EventBroker) and its DataEventArgs: the attributes, the scopes, and the topics that call their
// subscribers when a publication is raised or a topic is fired.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    /// <summary>On which thread a subscriber is called.</summary>
    public enum ThreadOption
    {
        Publisher,
        UserInterface
    }

    /// <summary>Who a fired topic reaches.</summary>
    public enum PublicationScope
    {
        Global,
        WorkItem
    }

    /// <summary>Marks a method that is called when its topic fires.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class EventSubscriptionAttribute : Attribute
    {
        public EventSubscriptionAttribute(string topic, ThreadOption threadOption)
        {
            Topic = topic;
            Thread = threadOption;
        }

        public string Topic { get; private set; }

        public ThreadOption Thread { get; private set; }
    }

    /// <summary>Marks an event whose raising fires its topic.</summary>
    [AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
    public class EventPublicationAttribute : Attribute
    {
        public EventPublicationAttribute(string topic, PublicationScope scope)
        {
            Topic = topic;
            Scope = scope;
        }

        public string Topic { get; private set; }

        public PublicationScope Scope { get; private set; }
    }

    /// <summary>Carries the failures of the subscribers of one firing.</summary>
    public class EventTopicException : Exception
    {
        public EventTopicException(string topic, IList<Exception> exceptions)
            : base(string.Format("One or more subscribers of {0} failed.", topic))
        {
            Exceptions = new ReadOnlyCollection<Exception>(exceptions);
        }

        public ReadOnlyCollection<Exception> Exceptions { get; private set; }
    }

    /// <summary>One named topic of the WorkItem tree and its subscribers.</summary>
    public class EventTopic
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public EventTopic(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Calls each subscriber with (sender, e): Global reaches all of them, WorkItem only those
        /// of the given WorkItem. Failures are thrown after all as one EventTopicException.
        /// </summary>
        public void Fire(object sender, EventArgs e, WorkItem workItem, PublicationScope scope)
        {
            var failures = new List<Exception>();
            foreach (var subscription in _subscriptions.ToArray())
            {
                if (scope == PublicationScope.WorkItem && subscription.WorkItem != workItem)
                {
                    continue;
                }
                try
                {
                    subscription.Method.Invoke(subscription.Subscriber, new[] { sender, e });
                }
                catch (TargetInvocationException ex)
                {
                    failures.Add(ex.InnerException);
                }
                catch (ArgumentException ex)
                {
                    failures.Add(ex);
                }
            }
            if (failures.Count > 0)
            {
                throw new EventTopicException(Name, failures);
            }
        }

        internal void AddSubscription(object subscriber, MethodInfo method, WorkItem workItem)
        {
            _subscriptions.Add(new Subscription { Subscriber = subscriber, Method = method, WorkItem = workItem });
        }

        internal void RemoveSubscriptions(object subscriber)
        {
            _subscriptions.RemoveAll(s => s.Subscriber == subscriber);
        }

        private class Subscription
        {
            public object Subscriber;
            public MethodInfo Method;
            public WorkItem WorkItem;
        }
    }

    /// <summary>Raising a publication fires its topic from the publisher's WorkItem.</summary>
    internal class Publication
    {
        public EventTopic Topic;
        public WorkItem WorkItem;
        public PublicationScope Scope;

        public void Raise(object sender, EventArgs e)
        {
            Topic.Fire(sender, e, WorkItem, Scope);
        }
    }
}

namespace Microsoft.Practices.CompositeUI
{
    using Microsoft.Practices.CompositeUI.EventBroker;

    /// <summary>Event topics by name; a topic is made the first time it is asked for.</summary>
    public class EventTopicCollection
    {
        private readonly Dictionary<string, EventTopic> _topics = new Dictionary<string, EventTopic>();

        public EventTopic this[string name]
        {
            get
            {
                EventTopic topic;
                if (!_topics.TryGetValue(name, out topic))
                {
                    topic = new EventTopic(name);
                    _topics.Add(name, topic);
                }
                return topic;
            }
        }

        /// <summary>
        /// Registers the item's [EventSubscription] methods and hooks its [EventPublication] events
        /// in the WorkItem; returns what undoes both.
        /// </summary>
        internal Action Wire(object item, WorkItem workItem)
        {
            Action unwire = null;
            foreach (var method in item.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                foreach (EventSubscriptionAttribute attribute in method.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
                {
                    var topic = this[attribute.Topic];
                    topic.AddSubscription(item, method, workItem);
                    unwire += () => topic.RemoveSubscriptions(item);
                }
            }
            foreach (var eventInfo in item.GetType().GetEvents(BindingFlags.Public | BindingFlags.Instance))
            {
                foreach (EventPublicationAttribute attribute in eventInfo.GetCustomAttributes(typeof(EventPublicationAttribute), true))
                {
                    var publication = new Publication { Topic = this[attribute.Topic], WorkItem = workItem, Scope = attribute.Scope };
                    var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, publication, typeof(Publication).GetMethod("Raise"));
                    eventInfo.AddEventHandler(item, handler);
                    unwire += () => eventInfo.RemoveEventHandler(item, handler);
                }
            }
            return unwire ?? (() => { });
        }
    }
}

namespace Microsoft.Practices.CompositeUI.Utility
{
    /// <summary>Event arguments carrying one value.</summary>
    public class DataEventArgs<TData> : EventArgs
    {
        public DataEventArgs(TData data)
        {
            Data = data;
        }

        public TData Data { get; private set; }
    }
}
