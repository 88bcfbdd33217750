// Stand-in for the host's back node tree (LANNOLOR.Welrilio.Infrastructure.Interface.Interface and
// LANNOLOR.Welrilio.SharedComponents.BackNode): the nodes that hold a project's data and its
// section names in the project file, and the project root that holds the modules' roots.
using System;
using System.Collections;
using System.Collections.Generic;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANNOLOR.Welrilio.Infrastructure.Interface.Interface
{
    /// <summary>A node of the project tree.</summary>
    public interface IBackNode
    {
        IBackNode ParentNode { get; }

        string TreeNodeTitle { get; set; }

        string NodeSectionName { get; }

        IProjectData BackNodeProjectData { get; set; }

        void AddSubNode(IBackNode backNode);

        IBackNode GetSubNode(int index);

        int GetSubNodeCount();

        int FindMyIndex();
    }

    /// <summary>A node whose children the user can add, remove and reorder.</summary>
    public interface IListBackNode : IBackNode
    {
        void UpdateListBackNode(int index, ListNodeChangedAction action, object[] extInfo);
    }

    /// <summary>The root node of one module's tree, which the host's project loader restores.</summary>
    public interface IModuleRootBackNode
    {
        /// <summary>The saved sections by section name, which the restore reads.</summary>
        void SetNodesData(Dictionary<string, IProjectData> datas);

        /// <summary>Adds the layers the saved sections lack.</summary>
        void CheckVersionOfNodes();
    }

    /// <summary>The root of the whole project, holding the modules' roots.</summary>
    public interface IProjectRootBackNode : IBackNode
    {
        void AttachModuleRootNode(ProjectFileReaderEnum reader, ModuleRootNodeModelType modelType, IBackNode moduleRootNode);

        IModuleRootBackNode GetModuleActiveRootBackNode(ProjectFileReaderEnum reader);
    }

    /// <summary>What happened to a list node's children.</summary>
    public enum ListNodeChangedAction
    {
        Nothing,
        Add,
        AddAt,
        InsertNode,
        InsertBelowSelected,
        Remove,
        RemoveAt,
        Move,
        MoveUp,
        MoveDown,
        Up,
        Down,
        TopTop,
        DownBottom,
        SelfDefinedPlace,
        Rename,
        Update,
        UpdateAll,
        UpdateOne,
        ForceUpdateWithEventOnly,
        Reset,
        Other
    }

    /// <summary>Arguments of "topic://TreeView/BackNodeSubNodeChangedEvent".</summary>
    public class SubNodeChangedEventArgs : EventArgs
    {
        public List<IBackNode> ChangedSubNodes { get; set; }

        public ListNodeChangedAction Action { get; set; }

        public int ActionIndex { get; set; }

        public object OtherInfo { get; set; }
    }
}

namespace LANNOLOR.Welrilio.SharedComponents.BackNode
{
    /// <summary>
    /// A node of the project tree: its parent, its children, its title, its data and its section
    /// name in the project file.
    /// </summary>
    public class BackNodeBase : IBackNode
    {
        protected string _treeNodeTitle;

        public BackNodeBase(IBackNode parentNode)
        {
            ParentNode = parentNode;
        }

        public IBackNode ParentNode { get; set; }

        protected List<IBackNode> Children { get; } = new List<IBackNode>();

        public string SectionName { get; set; }

        /// <summary>SectionName without a parent, else "{parent's NodeSectionName}_{index + 1}".</summary>
        public virtual string NodeSectionName
        {
            get { return ParentNode == null ? SectionName : string.Format("{0}_{1}", ParentNode.NodeSectionName, FindMyIndex() + 1); }
        }

        public virtual string TreeNodeTitle
        {
            get { return _treeNodeTitle; }
            set { _treeNodeTitle = value; }
        }

        protected IProjectData NodeProjectData { get; set; }

        /// <summary>The node's data; a read while there is none builds the defaults first.</summary>
        public virtual IProjectData BackNodeProjectData
        {
            get
            {
                if (NodeProjectData == null)
                {
                    InitBackNodeData();
                }
                return NodeProjectData;
            }
            set { NodeProjectData = value; }
        }

        /// <summary>The first IModuleRootBackNode from this node up, or the top of the tree.</summary>
        public IBackNode RootBackNode
        {
            get
            {
                IBackNode node = this;
                while (!(node is IModuleRootBackNode) && node.ParentNode != null)
                {
                    node = node.ParentNode;
                }
                return node;
            }
        }

        protected virtual void InitBackNodeData()
        {
        }

        protected virtual void PreAddSubNode(IBackNode backNode)
        {
        }

        protected virtual void PostRemoveSubNode(IBackNode backNode)
        {
        }

        public void AddSubNode(IBackNode backNode)
        {
            PreAddSubNode(backNode);
            Children.Add(backNode);
        }

        public IBackNode GetSubNode(int index)
        {
            return Children[index];
        }

        public int GetSubNodeCount()
        {
            return Children.Count;
        }

        /// <summary>This node's index among its parent's children; -1 when it is not one.</summary>
        public int FindMyIndex()
        {
            if (ParentNode != null)
            {
                for (var i = 0; i < ParentNode.GetSubNodeCount(); i++)
                {
                    if (ParentNode.GetSubNode(i) == this)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }

    /// <summary>The root of the whole project: it holds the modules' roots, each kept by its reader.</summary>
    public class ProjectRootBackNode : BackNodeBase, IProjectRootBackNode
    {
        private readonly Dictionary<ProjectFileReaderEnum, IBackNode> _moduleRootNodes = new Dictionary<ProjectFileReaderEnum, IBackNode>();

        public ProjectRootBackNode()
            : base(null)
        {
        }

        public void AttachModuleRootNode(ProjectFileReaderEnum reader, ModuleRootNodeModelType modelType, IBackNode moduleRootNode)
        {
            _moduleRootNodes[reader] = moduleRootNode;
        }

        /// <summary>Null when no module root is attached under the reader.</summary>
        public IModuleRootBackNode GetModuleActiveRootBackNode(ProjectFileReaderEnum reader)
        {
            IBackNode moduleRootNode;
            return _moduleRootNodes.TryGetValue(reader, out moduleRootNode) ? moduleRootNode as IModuleRootBackNode : null;
        }
    }

    /// <summary>A node whose children the user can add, remove and reorder.</summary>
    public class ListBackNodeBase<T> : BackNodeBase, IListBackNode
    {
        public ListBackNodeBase(IBackNode parentNode)
            : base(parentNode)
        {
        }

        /// <summary>Tells the trees which children changed and how.</summary>
        [EventPublication("topic://TreeView/BackNodeSubNodeChangedEvent", PublicationScope.Global)]
        public event EventHandler<SubNodeChangedEventArgs> SubNodeChanged;

        /// <summary>
        /// Changes the children: inserts the node(s) of extInfo[0] at index, or removes or moves
        /// the child at index (SelfDefinedPlace: to the place extInfo[0] had), then publishes it.
        /// </summary>
        public void UpdateListBackNode(int index, ListNodeChangedAction action, object[] extInfo)
        {
            var changedSubNodes = new List<IBackNode>();
            switch (action)
            {
                case ListNodeChangedAction.Add:
                case ListNodeChangedAction.InsertNode:
                case ListNodeChangedAction.UpdateAll:
                case ListNodeChangedAction.UpdateOne:
                    var nodes = extInfo[0] as IEnumerable ?? new[] { extInfo[0] };
                    foreach (IBackNode node in nodes)
                    {
                        PreAddSubNode(node);
                        Children.Insert(index + changedSubNodes.Count, node);
                        changedSubNodes.Add(node);
                    }
                    action = ListNodeChangedAction.Add;
                    break;
                case ListNodeChangedAction.Remove:
                case ListNodeChangedAction.RemoveAt:
                    changedSubNodes.Add(Children[index]);
                    Children.RemoveAt(index);
                    PostRemoveSubNode(changedSubNodes[0]);
                    action = ListNodeChangedAction.Remove;
                    break;
                case ListNodeChangedAction.TopTop:
                    changedSubNodes.Add(_Move(index, 0));
                    break;
                case ListNodeChangedAction.DownBottom:
                    changedSubNodes.Add(_Move(index, Children.Count - 1));
                    break;
                case ListNodeChangedAction.Up:
                case ListNodeChangedAction.MoveUp:
                    changedSubNodes.Add(_Move(index, Math.Max(index - 1, 0)));
                    action = ListNodeChangedAction.Up;
                    break;
                case ListNodeChangedAction.Down:
                case ListNodeChangedAction.MoveDown:
                    changedSubNodes.Add(_Move(index, Math.Min(index + 1, Children.Count - 1)));
                    action = ListNodeChangedAction.Down;
                    break;
                case ListNodeChangedAction.SelfDefinedPlace:
                    changedSubNodes.Add(_Move(index, Children.IndexOf((IBackNode)extInfo[0])));
                    break;
                default:
                    return;
            }
            if (SubNodeChanged != null)
            {
                SubNodeChanged(this, new SubNodeChangedEventArgs { ChangedSubNodes = changedSubNodes, Action = action, ActionIndex = index, OtherInfo = extInfo });
            }
        }

        private IBackNode _Move(int from, int to)
        {
            var node = Children[from];
            Children.RemoveAt(from);
            Children.Insert(to, node);
            return node;
        }
    }
}
