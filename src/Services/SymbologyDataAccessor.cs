using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using LANNOLOR.Welrilio.Symbology.Interface.Services;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;

namespace LANNOLOR.Welrilio.Symbology.Services
{
    /// <summary>
    /// Implementations of the ISymbologyDataAccessor interface provide read/write availability for symbology data exchange.
    /// </summary>
    public class SymbologyDataAccessor : ISymbologyDataAccessor
    {
        private readonly Dictionary<string, ISymbologyBackNode> _dicSymbologyNode = new Dictionary<string, ISymbologyBackNode>();
        private ISymbologyBackNode _rootNode;
        private WorkItem _workItem; 

        #region Implementation of IModuleDataAccessor

        /// <summary>
        /// Initializes the service.
        /// </summary>
        /// <param name="moduleRootNode">The module root node.</param>
        public void InitializeService(IBackNode moduleRootNode)
        {
            // The root must implement ISymbologyBackNode or the cast throws InvalidCastException.
            this._rootNode = (ISymbologyBackNode)moduleRootNode;
            _InitializeDictionary();
        }

        [ServiceDependency]
        public WorkItem WorkItem
        {
            set { this._workItem = value; }
        }

        #endregion
        #region Implementation of ISymbologyDataAccessor

        /// <summary>
        /// Gets all the back node data.
        /// </summary>
        /// <returns>
        /// Returns a dictionay of all the back node data.
        /// </returns>
        public Dictionary<string, IProjectData> GetAllBackNodeData()
        {
            Dictionary<string, IProjectData> dicData = new Dictionary<string, IProjectData>();

            if (_dicSymbologyNode != null)
            {
                foreach (KeyValuePair<string, ISymbologyBackNode> pair in _dicSymbologyNode)
                {
                    // Keys in _dicSymbologyNode are already unique, so this check never skips an
                    // entry.
                    if (!dicData.ContainsKey(pair.Key))
                    {
                        dicData.Add(pair.Key, this.GetBackNodeData(pair.Key));
                    }
                }
            }
            return dicData;
        }

        /// <summary>
        /// return the internal layers order
        /// </summary>
        /// <returns></returns>
        public List<KeyValuePair<string, List<string>>> GetLayerOrder()
        {
            List<KeyValuePair<string, List<string>>> result = new List<KeyValuePair<string, List<string>>>();
            if (_rootNode != null)
            {
                for (int i = 0; i < _rootNode.GetSubNodeCount(); i++)
                {
                    var layer = (ISymbologyBackNode)_rootNode.GetSubNode(i);
                    if (layer != null)
                    {
                        var subLayerCount = layer.GetSubNodeCount();
                        List<string> subLayerList = new List<string>();
                        // A layer with no sub-layers lists its own MapLayerName as its single
                        // entry, so every list returned holds at least one name.
                        if (subLayerCount > 0)
                        {
                            for (int j = 0; j < layer.GetSubNodeCount(); j++)
                            {
                                var node = (ISymbologyBackNode)layer.GetSubNode(j);
                                subLayerList.Add(node.MapLayerName);
                            }
                        }
                        else
                            subLayerList.Add(layer.MapLayerName);
                        // Example: a root with layers A (sub-layers A1, A2) and B (none) yields
                        // [(A, [A1, A2]), (B, [B])], in the order of the sub-nodes.
                        result.Add(new KeyValuePair<string, List<string>>(layer.MapLayerName, subLayerList));
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Initializes the dictionary.
        /// </summary>
        private void _InitializeDictionary()
        {
            // Cleared first so that calling InitializeService again rebuilds the index from the
            // new root alone.
            _dicSymbologyNode.Clear();

            if (_rootNode != null)
            {
                AddNodeToDictionary(_rootNode);
            }
        }

        /// <summary>
        /// Adds the back node's data into the dictionary.
        /// </summary>
        /// <param name="backNode">The back node.</param>
        public void AddNodeToDictionary(ISymbologyBackNode backNode)
        {
            if (backNode != null)
            {
                string nodeId = backNode.MapLayerName;
                // Nodes with a null MapLayerName are skipped, and when two nodes share a name the
                // first one found keeps the key; their sub-nodes are still visited.
                if (nodeId != null && !_dicSymbologyNode.ContainsKey(nodeId))
                {
                    _dicSymbologyNode.Add(nodeId, backNode);
                }
                // Recursion walks the whole subtree, so adding a layer also registers every
                // sub-layer beneath it.
                for (int c = 0; c < backNode.GetSubNodeCount(); c++)
                {
                    ISymbologyBackNode node = backNode.GetSubNode(c) as ISymbologyBackNode;
                    if (node != null)
                    {
                        AddNodeToDictionary(node);
                    }
                }
            }
        }

        /// <summary>
        /// removes the back node's data from the dictionary, used for deleting the element
        /// </summary>
        /// <param name="backNode"></param>
        public void RemoveNodeFromDictionary(ISymbologyBackNode backNode)
        {
            if (backNode != null)
            {
                string nodeId = backNode.MapLayerName;
                // Nodes with a null MapLayerName are skipped, as in AddNodeToDictionary. When names
                // collide, this removes whichever node holds the key, even if it is a different
                // node from backNode.
                if (nodeId != null && _dicSymbologyNode.ContainsKey(nodeId))
                {
                    _dicSymbologyNode.Remove(nodeId);
                }

                // Removal recurses the same way as AddNodeToDictionary, dropping every
                // descendant's key too.
                for (int c = 0; c < backNode.GetSubNodeCount(); c++)
                {
                    ISymbologyBackNode node = backNode.GetSubNode(c) as ISymbologyBackNode;
                    if (node != null)
                    {
                        RemoveNodeFromDictionary(node);
                    }
                }
            }
        }


        /// <summary>
        /// Gets the back node data.
        /// </summary>
        /// <param name="backNodeId">The back node id.</param>
        /// <returns>
        /// Returns the back node data.
        /// </returns>
        public IProjectData GetBackNodeData(string backNodeId)
        {
            // An unknown id returns null instead of throwing.
            if (!_dicSymbologyNode.ContainsKey(backNodeId))
                return null;
            return _dicSymbologyNode[backNodeId].BackNodeProjectData;
        }

        /// <summary>
        /// Updates the back node.
        /// </summary>
        /// <param name="backNodeId">The back node id.</param>
        /// <param name="uiData">The ui data.</param>
        public void UpdateBackNode(string backNodeId, IProjectData uiData, bool updateAll = false)
        {
            IBackNode backNode = null;
            if (_dicSymbologyNode.ContainsKey(backNodeId))
            {
                backNode = _dicSymbologyNode[backNodeId];
            }
            // An unknown id leaves everything unchanged with no error; updateAll is not used.
            if (backNode != null)
            {
                backNode.BackNodeProjectData = uiData;
            }
        }

        public void UpdataListBackNode(string backNodeId, int index, ListNodeChangedAction action, object[] extInfo)
        {
            IBackNode backNode = null;
            if (_dicSymbologyNode.ContainsKey(backNodeId))
            {
                backNode = _dicSymbologyNode[backNodeId];
            }
            IListBackNode listBackNode = backNode as IListBackNode;
            // Only nodes that implement IListBackNode take list changes; other or unknown ids are
            // ignored.
            if (listBackNode != null)
            {
                listBackNode.UpdateListBackNode(index, action, extInfo);
            }
        }

        public void AddShapeFileLayer(string shapeFilePath, bool useProjFile, string projString)
        {
            // A fresh GUID per call means adding the same shapefile path twice still yields two
            // separate layers.
            string guid = $"{Guid.NewGuid()}";
            SymbologyFeatureFileLayerNode shapeFileNode = new SymbologyFeatureFileLayerNode(_rootNode, shapeFilePath, guid)
            {
                LayerCatogary = LayerCatogary.Shapefile
            };
            var baseData = shapeFileNode.BackNodeProjectData as IFeatureFileLayerSymbology;
            if (baseData != null)
            {
                baseData.FileName = shapeFilePath;
                baseData.IsProjFile = useProjFile;
                // A projection string is stored only when the .prj file is not used; otherwise it
                // is cleared to an empty string.
                baseData.Projection = !useProjFile ? projString : string.Empty;
                baseData.FeatureFileType = CustomFeatureFileType.Shapefile;
            }

            IListBackNode listRootNode = _rootNode as IListBackNode;
            Dictionary<string, IProjectData> dicNodeData = new Dictionary<string, IProjectData>();

            // The new layer is appended at the end of the root's sub-nodes (index equals the
            // current count), so it takes the last place in GetLayerOrder's result.
            listRootNode.UpdateListBackNode(listRootNode.GetSubNodeCount(), ListNodeChangedAction.InsertNode, new object[] { shapeFileNode });
            // Registered after insertion so the node and any sub-nodes can be found by
            // MapLayerName in GetBackNodeData and UpdateBackNode.
            AddNodeToDictionary(shapeFileNode);
            dicNodeData.Add(shapeFileNode.MapLayerName, shapeFileNode.BackNodeProjectData);

            try
            {
                // Subscribers receive only the new layer's data, keyed by its MapLayerName, not
                // the whole symbology set.
                _workItem.EventTopics["topic://Symbology/SymbologySettingModified"].Fire(this, new DataEventArgs<Dictionary<string, IProjectData>>(dicNodeData), _workItem, PublicationScope.Global);
            }
            catch (EventTopicException ex)
            {
                // An EventTopicException wraps the subscriber failures; the first inner exception
                // is shown because it carries the subscriber's own message and stack trace.
                MessageBox.Show(ex.Exceptions.Count > 0 ? ex.Exceptions[0].Message + ex.Exceptions[0].StackTrace : ex.Message + ex.StackTrace);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        #endregion
    }
}
