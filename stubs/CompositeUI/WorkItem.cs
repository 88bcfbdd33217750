// Stand-in for the Composite UI Application Block WorkItem (Microsoft.Practices.CompositeUI):
// the container of services, items, smart parts, child WorkItems, workspaces and event topics.
// Lookups are real; building objects is not done yet: the start issue brings it.
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// A container of services, items, smart parts, child WorkItems and workspaces.
    /// </summary>
    public class WorkItem
    {
        private readonly EventTopicCollection _eventTopics = new EventTopicCollection();

        public WorkItem()
        {
            Services = new ServiceCollection(this);
            Items = new ManagedObjectCollection(this);
            SmartParts = new SmartPartCollection(this);
            WorkItems = new WorkItemCollection(this);
            Workspaces = new WorkspaceCollection(this);
        }

        public WorkItem Parent { get; internal set; }

        public WorkItem RootWorkItem
        {
            get { return Parent == null ? this : Parent.RootWorkItem; }
        }

        public ServiceCollection Services { get; private set; }

        public ManagedObjectCollection Items { get; private set; }

        public SmartPartCollection SmartParts { get; private set; }

        public WorkItemCollection WorkItems { get; private set; }

        public WorkspaceCollection Workspaces { get; private set; }

        /// <summary>One set of topics for the whole WorkItem tree.</summary>
        public EventTopicCollection EventTopics
        {
            get { return RootWorkItem._eventTopics; }
        }

        internal static Exception NotBuilt()
        {
            return new NotImplementedException("Composite UI stand-in: building objects comes with the start issue.");
        }
    }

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
    }

    /// <summary>Services by type, looked up through the parent WorkItems.</summary>
    public class ServiceCollection
    {
        private readonly WorkItem _owner;
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        internal ServiceCollection(WorkItem owner)
        {
            _owner = owner;
        }

        public void Add<TService>(TService service)
        {
            _services[typeof(TService)] = service;
        }

        public TService AddNew<TService, TRegisterAs>() where TService : TRegisterAs
        {
            throw WorkItem.NotBuilt();
        }

        public TService Get<TService>()
        {
            return Get<TService>(false);
        }

        /// <summary>Null when missing, unless ensureExists asks for an error.</summary>
        public TService Get<TService>(bool ensureExists)
        {
            for (var workItem = _owner; workItem != null; workItem = workItem.Parent)
            {
                object service;
                if (workItem.Services._services.TryGetValue(typeof(TService), out service))
                {
                    return (TService)service;
                }
            }
            if (ensureExists)
            {
                throw new InvalidOperationException("Missing service " + typeof(TService).FullName);
            }
            return default(TService);
        }
    }

    /// <summary>The objects a WorkItem holds.</summary>
    public class ManagedObjectCollection
    {
        private readonly WorkItem _owner;

        internal ManagedObjectCollection(WorkItem owner)
        {
            _owner = owner;
        }

        public void Add(object item)
        {
            throw WorkItem.NotBuilt();
        }

        public void Remove(object item)
        {
            throw WorkItem.NotBuilt();
        }
    }

    /// <summary>Smart parts by id.</summary>
    public class SmartPartCollection
    {
        private readonly WorkItem _owner;
        private readonly Dictionary<string, object> _smartParts = new Dictionary<string, object>();

        internal SmartPartCollection(WorkItem owner)
        {
            _owner = owner;
        }

        public TSmartPart AddNew<TSmartPart>(string id)
        {
            throw WorkItem.NotBuilt();
        }

        /// <summary>Null when no smart part has the id.</summary>
        public object this[string id]
        {
            get
            {
                object smartPart;
                return _smartParts.TryGetValue(id, out smartPart) ? smartPart : null;
            }
        }
    }

    /// <summary>Child WorkItems.</summary>
    public class WorkItemCollection
    {
        private readonly WorkItem _owner;

        internal WorkItemCollection(WorkItem owner)
        {
            _owner = owner;
        }

        public TWorkItem AddNew<TWorkItem>() where TWorkItem : WorkItem, new()
        {
            throw WorkItem.NotBuilt();
        }
    }

    /// <summary>Workspaces by name, looked up through the parent WorkItems.</summary>
    public class WorkspaceCollection
    {
        private readonly WorkItem _owner;
        private readonly Dictionary<string, IWorkspace> _workspaces = new Dictionary<string, IWorkspace>();

        internal WorkspaceCollection(WorkItem owner)
        {
            _owner = owner;
        }

        public void Add(IWorkspace workspace, string name)
        {
            _workspaces[name] = workspace;
        }

        /// <summary>Null when neither this WorkItem nor a parent has the name.</summary>
        public IWorkspace this[string name]
        {
            get
            {
                for (var workItem = _owner; workItem != null; workItem = workItem.Parent)
                {
                    IWorkspace workspace;
                    if (workItem.Workspaces._workspaces.TryGetValue(name, out workspace))
                    {
                        return workspace;
                    }
                }
                return null;
            }
        }
    }
}
