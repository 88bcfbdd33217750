/*
 * Connects the layers-and-symbols tree view to project lifecycle events and to the symbology data
 * accessor. When a project is opened or created, it hands the module's root back node to the view,
 * rebuilds the tree, initializes the accessor with that root and, for a SymbologyRootNode,
 * publishes its per-layer style data. When the project is closing, it clears the tree. Update
 * events from the event broker are forwarded to the view on the UI thread. UpdateListBackNode
 * applies list actions from the view to the back nodes, keeps the accessor's node dictionary in
 * step, fires a topic that matches the action and marks the project as modified.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.Symbology.Interface.Services;
using System.Windows.Forms;
using LANNOLOR.Welrilio.Symbology.Services;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.SysCommonModule.Interface.Services;
using System.Collections;

namespace LANNOLOR.Welrilio.Symbology.Views.SymbologyTreeView
{
    /// <summary>
    /// The presenter for the SymbologyTreeView view.
    /// </summary>
    public class SymbologyTreeViewPresenter : Presenter<ISymbologyTreeView>
    {
        /// <summary>
        /// Injected through SymDataAccessor. The dictionary and initialization calls below run only
        /// when the injected instance is a SymbologyDataAccessor; otherwise those steps are
        /// skipped.
        /// </summary>
        private ISymbologyDataAccessor _symDataAccessor;

        #region View events overrides

        /// <summary>
        /// Called by the ViewManager when the view is fully constructed.
        /// Override to perform final initialization.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// Delegates straight to CloseView and does not call the base override.
        /// </summary>
        public override void OnCloseView()
        {
            CloseView();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Creates the requested type through its parameterless constructor. Only a
        /// TabSmartPartInfo gets the title and tab activation; for any other type the as-cast
        /// yields null, so null is returned even though an instance was created.
        /// </summary>
        internal ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            TabSmartPartInfo tabInfo = Activator.CreateInstance(smartPartInfoType) as TabSmartPartInfo;
            if (tabInfo != null)
            {
                tabInfo.Title =  @"Layers and symbols";
                tabInfo.ActivateTab = true;
            }

            return tabInfo;
        }

        #endregion

        #region Subscribers, publishers
        /// <summary>
        /// Filled in by the CompositeUI container when the presenter is built, so the field is set
        /// before any of the event handlers use it.
        /// </summary>
        [ServiceDependency]
        public ISymbologyDataAccessor SymDataAccessor
        {
            get { return _symDataAccessor; }
            set { _symDataAccessor = value; }
        }

        /// <summary>
        /// when the tree elements are updated (colorschemes, legends,...)
        /// </summary>
        [EventSubscription(@"topic://Symbology/SymbologyTreeNodeUpdateEvent", ThreadOption.UserInterface)]
        public void OnTreeNodeUpdateChanged(Object sender, DataEventArgs<Dictionary<string, IProjectData>> e)
        {
            // The event's dictionary payload is ignored. The sender itself is the node to refresh,
            // and a sender that is not an ISymbologyBackNode reaches the view as null.
            View.UpdateTreeNode(sender as ISymbologyBackNode);
        }

        /// <summary>
        /// When a subnode of symbologyrootnode has been changed
        /// </summary>
        [EventSubscription("topic://TreeView/BackNodeSubNodeChangedEvent", ThreadOption.UserInterface)]
        public void OnResultNodeSubNodeChanged(object sender, SubNodeChangedEventArgs args)
        {
            // Sub-node changes fired by other modules' trees share this topic, so only symbology
            // back nodes are handled.
            if (!(sender is ISymbologyBackNode)) return;

            // OtherInfo must be an object[] or null for this cast to succeed.
            View.UpdateTreeNodeSubNodeWhenAction(args.ChangedSubNodes, args.Action, args.ActionIndex, (object[])args.OtherInfo);
        }

        [EventSubscription("topic://Shell/PreProjcetUpdated", ThreadOption.UserInterface)]
        public void OnPreProjectUpdated(Object sender, OpenOrNewProjectEventArgs e)
        {
            // Picks the symbology module's active root out of the project's overall root node.
            IBackNode symbologyRootNode = e.RootBackNode.GetModuleActiveRootBackNode(ProjectFileReaderEnum.Symbology) as IBackNode;
            // The root must be set before BuildTreeview, which builds from whatever root the view
            // currently holds.
            View.SetRootNode(symbologyRootNode);
            View.BuildTreeview();
            
            // The accessor is initialized with the same root that the tree was just built from, so
            // both work on one node structure.
            SymbologyDataAccessor symbologyDataAccessor = _symDataAccessor as SymbologyDataAccessor;
            if (symbologyDataAccessor != null)
                symbologyDataAccessor.InitializeService(symbologyRootNode as ISymbologyBackNode);

            SymbologyRootNode root = symbologyRootNode as SymbologyRootNode;
            if (null != root)
            {
                // called when a new project is created (shellpresenter's callback) 
                Dictionary<string, IProjectData> dic = root.GetNodesGeoStyle();  // default set of layers stored in GeoStyle, not separate node any more
                // Publishes globally with the root as sender and no WorkItem, so subscribers in
                // any module receive the layer-to-style data of the new project.
                WorkItem.EventTopics["topic://Symbology/ProjectSymbologyUpdated"].Fire(root, new DataEventArgs<Dictionary<string, IProjectData>>(dic), null, PublicationScope.Global);
            }
        }
        /// <summary>
        /// Called when the project about to be closed,
        /// clean up the current tree structure, so user will start with specifications for the new Project made to load beginning of next session (in the same session)
        /// </summary>
        [EventSubscription("topic://Shell/ProjectClosing", ThreadOption.UserInterface)]
        public void OnProjectClosing(Object sender, EventArgs e)
        {
            // Setting a null root and rebuilding leaves the view with an empty tree until the next
            // project update supplies a root.
            View.SetRootNode(null);
            View.BuildTreeview();
        }

        #endregion

        /// <summary>
        /// Does nothing when no IProjectStatusManager is registered in the WorkItem's services.
        /// </summary>
        public void SetProjectFileModified(bool bModified = true)
        {
            IProjectStatusManager projectMgr = WorkItem.Services.Get<IProjectStatusManager>();
            if (projectMgr != null)
            {
                projectMgr.SetModified(bModified);
            }
        }

        /// <summary>
        /// Applies one list action for the node selected in the view. A null node returns at once
        /// without marking the project modified; every other call ends by marking it modified, even
        /// when no branch applies.
        /// </summary>
        public void UpdateListBackNode(ISymbologyBackNode selectedBackNode, ListNodeChangedAction action, object[] extInfo)
        {
            if (selectedBackNode == null)
                return;
            switch (action)
            {
                case ListNodeChangedAction.Add:
                case ListNodeChangedAction.UpdateAll:
                case ListNodeChangedAction.UpdateOne:
                    // Add, UpdateAll and UpdateOne share this branch: new nodes are passed in
                    // extInfo[0], either as a list of nodes or as a single node. With an empty
                    // extInfo nothing is applied, but the project is still marked modified below.
                    if (selectedBackNode is IListBackNode && extInfo.Length > 0)
                    {
                        IListBackNode listbackNode = selectedBackNode as IListBackNode;

                        var projectDataDic = new Dictionary<string, IProjectData>();
                        if (extInfo.Length > 0)
                        {
                            var dataAccessManager = _symDataAccessor as SymbologyDataAccessor;

                            var layerNodes = new List<ISymbologyBackNode>();

                            // List items are collected only when the accessor is a
                            // SymbologyDataAccessor, and items that are not symbology back nodes
                            // are skipped.
                            if (extInfo[0] is IList && dataAccessManager != null)
                            {
                                foreach (object obj in extInfo[0] as IList)
                                {
                                    ISymbologyBackNode symbologyNode = obj as ISymbologyBackNode;
                                    if (symbologyNode != null)
                                    {
                                        layerNodes.Add(symbologyNode);
                                        // Two nodes with the same MapLayerName make Dictionary.Add
                                        // throw here. That happens before the try below, so the
                                        // exception is not caught by its handlers.
                                        projectDataDic.Add(symbologyNode.MapLayerName, symbologyNode.BackNodeProjectData);
                                    }
                                }
                            }
                            else if (extInfo[0] is IBackNode)
                            {
                                ISymbologyBackNode symbologyNode = extInfo[0] as ISymbologyBackNode;
                                layerNodes.Add(symbologyNode);
                                if (symbologyNode != null)
                                {
                                    projectDataDic.Add(symbologyNode.MapLayerName, symbologyNode.BackNodeProjectData);
                                }
                            }

                            try
                            {
                                // The index passed is the list's current sub-node count, one past
                                // its last existing item.
                                listbackNode.UpdateListBackNode(listbackNode.GetSubNodeCount(), action, extInfo);

                                // The accessor's dictionary is updated only after the list update
                                // has succeeded; if that call throws, these nodes are not
                                // registered.
                                if (dataAccessManager != null)
                                    layerNodes.ForEach(x => dataAccessManager.AddNodeToDictionary(x));
                                
                                // The event broker wraps exceptions thrown by subscribers in an
                                // EventTopicException, which the first handler below unpacks.
                                WorkItem.EventTopics["topic://Symbology/SymbologySettingModified"].Fire(this, new DataEventArgs<Dictionary<string, IProjectData>>(projectDataDic), WorkItem, PublicationScope.Global);
                            }
                            catch (EventTopicException exception)
                            {
                                // Shows the first inner exception's message. A
                                // FileNotFoundException gets its file name on the line above, e.g.
                                // "roads.shp" followed by the message; with no inner exceptions,
                                // the wrapper's own message is used.
                                string msg = null;
                                if (exception.Exceptions.Count > 0)
                                {
                                    msg = exception.Exceptions[0].Message;
                                    var fnfe = exception.Exceptions[0] as FileNotFoundException;
                                    if (fnfe != null)
                                    {
                                        msg = string.Format("{0}\r\n{1}", fnfe.FileName, msg);
                                    }
                                }
                                else
                                {
                                    msg = exception.Message;
                                }
                                MessageBox.Show(msg);
                            }
                            catch (Exception exception)
                            {
                                // Any other failure shows its message together with the stack
                                // trace; in both cases the project is still marked modified
                                // afterwards.
                                MessageBox.Show(exception.Message + exception.StackTrace);
                            }
                        }
                    }
                    break;
                case ListNodeChangedAction.Remove:
                case ListNodeChangedAction.RemoveAt:
                    // Removal is performed by the parent list at the node's own index, so a node
                    // whose parent is not a list is left unchanged.
                    if (selectedBackNode.ParentNode is IListBackNode)
                    {
                        IListBackNode listbackNode = selectedBackNode.ParentNode as IListBackNode;
                        listbackNode.UpdateListBackNode(selectedBackNode.FindMyIndex(), action, extInfo);

                        var dataAccessManager = _symDataAccessor as SymbologyDataAccessor;
                        if (dataAccessManager != null)
                            dataAccessManager.RemoveNodeFromDictionary(selectedBackNode);
                            
                        // Carries just the removed layer's name and project data to subscribers.
                        var dic = new Dictionary<string, IProjectData>() {{selectedBackNode.MapLayerName, selectedBackNode.BackNodeProjectData}};
                        WorkItem.EventTopics["topic://SymbologyViewModule/SymbologyRemoveLayerEvent"].Fire(this, new DataEventArgs<Dictionary<string, IProjectData>>(dic), WorkItem, PublicationScope.Global);
                    }
                    break;
                case ListNodeChangedAction.Move:
                case ListNodeChangedAction.TopTop:
                case ListNodeChangedAction.DownBottom:
                case ListNodeChangedAction.SelfDefinedPlace:
                case ListNodeChangedAction.MoveUp:
                case ListNodeChangedAction.MoveDown:
                case ListNodeChangedAction.AddAt:
                case ListNodeChangedAction.Rename:
                case ListNodeChangedAction.ForceUpdateWithEventOnly:
                    // Every reordering or renaming action is applied by the parent list at the
                    // node's index, and the full layer order is then rebuilt from the root and
                    // published.
                    if (selectedBackNode.ParentNode is IListBackNode)
                    {
                        IListBackNode listbackNode = selectedBackNode.ParentNode as IListBackNode;
                        listbackNode.UpdateListBackNode(selectedBackNode.FindMyIndex(), action, extInfo);

                        var layerOrderList = _BuildLayerOrder(selectedBackNode.RootBackNode);
                        var dataarg = new DataEventArgs<List<KeyValuePair<string, List<string>>>>(layerOrderList);
                        WorkItem.EventTopics["topic://SymbologyViewModule/SymbologyLayerOrderChangedEvent"].Fire(this, dataarg, WorkItem, PublicationScope.Global);
                    }
                    break;
            }

            SetProjectFileModified(true);
        }

        /// <summary>
        /// Builds one entry per top-level node, in sub-node order, pairing its MapLayerName with
        /// the names of its children, or with its own name when it has none. For example, "Roads"
        /// with no children and "Stack1" with children "A" and "B" give [("Roads", ["Roads"]),
        /// ("Stack1", ["A", "B"])].
        /// </summary>
        private List<KeyValuePair<string, List<string>>> _BuildLayerOrder(IBackNode rootNode)
        {
            List<KeyValuePair<string, List<string>>> layerOrderList = new List<KeyValuePair<string, List<string>>>();

            for (int i = 0; i < rootNode.GetSubNodeCount(); i++)
            {
                ISymbologyBackNode node = rootNode.GetSubNode(i) as ISymbologyBackNode;
                int subCount = node.GetSubNodeCount();
                List<string> stackLayerNameList = new List<string>();
                if (subCount > 0)
                {
                    for (int j = 0; j < node.GetSubNodeCount(); j++)
                    {
                        ISymbologyBackNode subNode = node.GetSubNode(j) as ISymbologyBackNode;
                        stackLayerNameList.Add(subNode.MapLayerName);
                    }
                }
                else
                {
                    stackLayerNameList.Add(node.MapLayerName);
                }
                layerOrderList.Add(new KeyValuePair<string,List<string>>(node.MapLayerName,stackLayerNameList));
            }

            return layerOrderList;
        }
    }
}
