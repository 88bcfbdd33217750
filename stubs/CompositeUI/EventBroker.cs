// Stand-in for the Composite UI Application Block event broker (Microsoft.Practices.CompositeUI
// .EventBroker) and its DataEventArgs: the attributes, scopes and the topic the module fires.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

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

    /// <summary>One named topic of the WorkItem tree.</summary>
    public class EventTopic
    {
        public EventTopic(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>Calls the topic's subscribers. Not done yet: the start issue brings the broker.</summary>
        public void Fire(object sender, EventArgs e, WorkItem workItem, PublicationScope scope)
        {
            throw new NotImplementedException("Composite UI stand-in: the event broker comes with the start issue.");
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
