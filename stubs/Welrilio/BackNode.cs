// Stand-in for the host's back node tree (LANNOLOR.Welrilio.Infrastructure.Interface.Interface and
// LANNOLOR.Welrilio.SharedComponents.BackNode): the nodes that hold a project's data and its
// section names in the project file, and the project root that holds the modules' roots.
using System;
using System.Collections.Generic;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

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

    /// <summary>The root node of one module's tree.</summary>
    public interface IModuleRootBackNode
    {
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

        /// <summary>Changes the children. Not done yet: the layer list issue brings it.</summary>
        public void UpdateListBackNode(int index, ListNodeChangedAction action, object[] extInfo)
        {
            throw new NotImplementedException("Host stand-in: list changes come with the layer list issue.");
        }
    }
}
