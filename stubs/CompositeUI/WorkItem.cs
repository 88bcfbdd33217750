// Stand-in for the Composite UI Application Block WorkItem (Microsoft.Practices.CompositeUI) and
// its object builder: the container of services, items, smart parts, child WorkItems, workspaces
// and event topics, which builds the objects it holds, injects their dependencies and wires their
// event subscriptions and publications.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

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

        /// <summary>Called once the WorkItem has its parent.</summary>
        protected internal virtual void OnBuiltUp()
        {
        }

        /// <summary>
        /// Builds an object in this WorkItem: the [InjectionConstructor] constructor with its
        /// dependencies, else the public parameterless one; then <see cref="BuildUp"/>.
        /// </summary>
        internal object BuildNew(Type type)
        {
            var constructor = type.GetConstructors().FirstOrDefault(c => c.IsDefined(typeof(InjectionConstructorAttribute), false))
                ?? type.GetConstructor(Type.EmptyTypes);
            if (constructor == null)
            {
                throw new InvalidOperationException("No constructor to build " + type.FullName);
            }
            var item = constructor.Invoke(constructor.GetParameters().Select(p => _GetDependency(p.ParameterType)).ToArray());
            BuildUp(item);
            return item;
        }

        /// <summary>
        /// Injects an object's [ServiceDependency] and [CreateNew] properties, registers its
        /// [EventSubscription] methods and hooks its [EventPublication] events; it is then one of
        /// this WorkItem's items.
        /// </summary>
        internal void BuildUp(object item)
        {
            foreach (var property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.IsDefined(typeof(ServiceDependencyAttribute), true))
                {
                    property.SetValue(item, _GetDependency(property.PropertyType), null);
                }
                else if (property.IsDefined(typeof(CreateNewAttribute), true))
                {
                    property.SetValue(item, BuildNew(property.PropertyType), null);
                }
            }
            Items.Hold(item, EventTopics.Wire(item, this));
        }

        /// <summary>This WorkItem for a WorkItem, else the service, looked up through the parents.</summary>
        private object _GetDependency(Type type)
        {
            return type == typeof(WorkItem) ? this : Services.Get(type, true);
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

        /// <summary>Builds a TService in this WorkItem and registers it as TRegisterAs.</summary>
        public TService AddNew<TService, TRegisterAs>() where TService : TRegisterAs
        {
            var service = (TService)_owner.BuildNew(typeof(TService));
            _services[typeof(TRegisterAs)] = service;
            return service;
        }

        public TService Get<TService>()
        {
            return Get<TService>(false);
        }

        /// <summary>Null when missing, unless ensureExists asks for an error.</summary>
        public TService Get<TService>(bool ensureExists)
        {
            return (TService)Get(typeof(TService), ensureExists);
        }

        internal object Get(Type type, bool ensureExists)
        {
            for (var workItem = _owner; workItem != null; workItem = workItem.Parent)
            {
                object service;
                if (workItem.Services._services.TryGetValue(type, out service))
                {
                    return service;
                }
            }
            if (ensureExists)
            {
                throw new InvalidOperationException("Missing service " + type.FullName);
            }
            return null;
        }
    }

    /// <summary>The objects a WorkItem holds, each built up and wired while it is held.</summary>
    public class ManagedObjectCollection
    {
        private readonly WorkItem _owner;
        private readonly Dictionary<object, Action> _unwire = new Dictionary<object, Action>();

        internal ManagedObjectCollection(WorkItem owner)
        {
            _owner = owner;
        }

        /// <summary>Builds up and wires an object; one already held is left as it is.</summary>
        public void Add(object item)
        {
            if (!_unwire.ContainsKey(item))
            {
                _owner.BuildUp(item);
            }
        }

        public TItem AddNew<TItem>()
        {
            return (TItem)_owner.BuildNew(typeof(TItem));
        }

        /// <summary>Unwires an object's subscriptions and publications.</summary>
        public void Remove(object item)
        {
            Action unwire;
            if (_unwire.TryGetValue(item, out unwire))
            {
                _unwire.Remove(item);
                unwire();
            }
        }

        internal void Hold(object item, Action unwire)
        {
            _unwire[item] = unwire;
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

        /// <summary>Builds a smart part in this WorkItem and keeps it under the id.</summary>
        public TSmartPart AddNew<TSmartPart>(string id)
        {
            var smartPart = (TSmartPart)_owner.BuildNew(typeof(TSmartPart));
            _smartParts[id] = smartPart;
            return smartPart;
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
            var workItem = new TWorkItem();
            workItem.Parent = _owner;
            workItem.OnBuiltUp();
            return workItem;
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

        /// <summary>Closes the smart part in every workspace of this WorkItem and its parents that shows it.</summary>
        internal void Close(object smartPart)
        {
            for (var workItem = _owner; workItem != null; workItem = workItem.Parent)
            {
                foreach (var workspace in workItem.Workspaces._workspaces.Values.Where(w => w.SmartParts.Contains(smartPart)))
                {
                    workspace.Close(smartPart);
                }
            }
        }
    }
}
