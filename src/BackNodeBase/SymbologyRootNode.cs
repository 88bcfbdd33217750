/*
 * Abstract root of a symbology node tree that gathers each descendant's project data by map layer
 * name and rebuilds its children from that data. _UpdateNodeGeoStyle walks the tree recursively
 * into _nodeSymbologyStyles, which GetNodesGeoStyle and _CheckSystemLayerNode refresh before use.
 * When a project file is opened, SetNodesData must fill that dictionary before BackNodeProjectData
 * is assigned, because the setter builds children by looking up numbered section names in it.
 * CheckVersionOfNodes adds system layers that are missing from the current tree, using the derived
 * class's mappings.
 */
using System;
using System.Collections.Generic;

using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;


namespace LANNOLOR.Welrilio.Symbology.BackNodeBase
{
    /// <summary>
    /// Symbology Root Node base class
    /// </summary>
    public abstract class SymbologyRootNode : SymbologyGroupNodeBase, IModuleRootBackNode 
    {
        /// <summary>
        /// layer name:layer setting node
        /// </summary>
        protected abstract Dictionary<string, ISymbologyBackNode> InitSystemMapLayerSymbologySetting();
        /// <summary>
        /// layer name:layer catagory node
        /// </summary>
        protected abstract Dictionary<string, LayerCatogary> InitSystemMapLayerNameCatogaryMapping();
        protected abstract void InitBackNodeTree();

        /// <summary>
        /// Shared cache that _UpdateNodeGeoStyle fills, SetNodesData replaces and
        /// BuildSubnodeBySectionName reads; GetNodesGeoStyle returns this same instance, so a later
        /// refresh clears what callers hold.
        /// </summary>
        private Dictionary<string, IProjectData> _nodeSymbologyStyles = new Dictionary<string, IProjectData>();
        
        protected SymbologyRootNode(IBackNode parentNode, bool isOpenProjectFile = false)
            : base(parentNode)
        {
            SectionName = "Symbology";
            // A new project gets its default tree here; an opened file gets its children from the
            // BackNodeProjectData setter instead.
            if (!isOpenProjectFile)
            {
                InitBackNodeTree(); 
            }
        }

        /// <summary>
        /// insert special type of layer node by manual
        /// </summary>
        protected virtual IBackNode BuildSubBackNode(IBackNode parentNode, LayerCatogary catogary, string mapLayerName, string nodeTitle = null)
        {
            // Derived classes create the real nodes; this base version returns null, and callers
            // add the result to Children as is.
            return null;
        }
        /// <summary>
        /// set system layer node
        /// </summary>
        private void _CheckSystemLayerNode()
        {
            // Rebuilds the cache from the current tree so layers already present can be skipped
            // below.
            _nodeSymbologyStyles.Clear();
            _UpdateNodeGeoStyle(this);
            var layerNameMapCatogaryDic = InitSystemMapLayerNameCatogaryMapping();
            var layerNameMapSymbologyDic = InitSystemMapLayerSymbologySetting();

            foreach (var layerNameCatogary in layerNameMapCatogaryDic)
            {
                // A layer whose node has null project data is not cached, so it counts as missing
                // here.
                if (_nodeSymbologyStyles.ContainsKey(layerNameCatogary.Key))
                {
                    continue;
                }

                // A default node exists for this layer: add it, then attach every setting entry
                // whose ParentNode is that same node instance.
                if (layerNameMapSymbologyDic.ContainsKey(layerNameCatogary.Key))
                {
                    //Add default base node
                    var modelNode = layerNameMapSymbologyDic[layerNameCatogary.Key];
                    //add base node
                    Children.Add(modelNode);
                    //adde sub node
                    foreach (var keyValuePair in layerNameMapSymbologyDic)
                    {
                        if (keyValuePair.Value.ParentNode == modelNode)
                        {
                            modelNode.AddSubNode(keyValuePair.Value);
                        }
                    }
                }
                else
                {
                    //Build new default group node.
                    Children.Add(BuildSubBackNode(this, layerNameCatogary.Value, layerNameCatogary.Key));
                }
            }
        }
        /// <summary>
        /// get all geography style of systemlayer
        /// </summary>
        private void _UpdateNodeGeoStyle(ISymbologyBackNode backNode)
        {
            if (backNode == null)
            {
                return;
            }
            for (int i = 0; i < backNode.GetSubNodeCount(); i++)
            {
                var node = backNode.GetSubNode(i) as ISymbologyBackNode;
                // A layer name is recorded only the first time it is met depth-first, and
                // recursion happens only inside this branch, so subtrees under unnamed or repeated
                // nodes are not visited.
                if (node!=null && (node.MapLayerName != null && !_nodeSymbologyStyles.ContainsKey(node.MapLayerName)))
                {
                    if (node.BackNodeProjectData != null)
                        _nodeSymbologyStyles.Add(node.MapLayerName,node.BackNodeProjectData);
                    _UpdateNodeGeoStyle(node);
                }
            }

        }

        public override string TreeNodeTitle
        {
            get 
            { 
                // Always returns fixed text; a value set goes to the base property but is not read
                // back here.
                return "Layers and symbols";
            }
            set
            {
                base.TreeNodeTitle = value;
            }
        }

        public override string NodeSectionName
        {
            get { return SectionName; }
        }
        /// <summary>
        /// get all node by a map layer name
        /// </summary>
        /// <returns>layer name:node project data</returns>
        public Dictionary<string, IProjectData> GetNodesGeoStyle()
        {
            _nodeSymbologyStyles.Clear();
            _UpdateNodeGeoStyle(this); 
            
            return _nodeSymbologyStyles;
        }
        /// <summary>
        /// Build a symbology node by a section name using in the project file.
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="sectionName"></param>
        /// <param name="nodeTitle">a name for symbology type</param>
        /// <returns></returns>
        public IBackNode BuildSubnodeBySectionName(IBackNode parentNode,string sectionName, string nodeTitle = null)
        {
            IBackNode subNode = null;
            //find project data
            if (_nodeSymbologyStyles.ContainsKey(sectionName))
            {
               // Both casts are needed: the hybrid data supplies the category through Type, and
               // the symbology data supplies the layer key. A missing key or a failed cast returns
               // null.
               var projectData = _nodeSymbologyStyles[sectionName] as IHybirdProjectData;
               var symbologyData = _nodeSymbologyStyles[sectionName] as IProjectSymbologyData;
               if (projectData != null && symbologyData != null)
               {
                   var catogary = (LayerCatogary)projectData.Type;

                   subNode = BuildSubBackNode(parentNode, catogary, symbologyData.NodeKeyName, nodeTitle);
               }
            }
            return subNode;
        }

        public override IProjectData BackNodeProjectData
        {
            get
            {
                // Project data is created lazily on first read.
                if (NodeProjectData == null)
                {
                    NodeProjectData = new ProjectSymbologyRootData();
                }
                // If NodeProjectData holds another type, the getter returns null.
                var sData = NodeProjectData as ProjectSymbologyRootData;
                if (sData != null)
                {
                    // The child count is saved so the setter knows how many numbered sections to
                    // read back.
                    sData.SubnodeCount = Children.Count;
                    sData.Visible = IsVisible;
                    sData.IsList = true;
                }
                return sData;
            }
            set
            {
                NodeProjectData = value;
                var sData = NodeProjectData as ProjectSymbologyRootData;
                if (sData != null)
                {
                    IsVisible = sData.Visible;
                    if (sData.SubnodeCount > 0)
                    {
                        for (var i = 0; i < sData.SubnodeCount; i++)
                        {
                            // With NodeSectionName "Symbology" and SubnodeCount 3, this looks up
                            // "Symbology_1", "Symbology_2" and "Symbology_3" in the order the
                            // children are saved.
                            var sectionName = string.Format("{0}_{1}", NodeSectionName, i + 1);
                           Children.Add(BuildSubnodeBySectionName(this,sectionName));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Set symbology project data by a section name using in the project file.
        /// </summary>
        /// <param name="datas">layer name:node project data</param>
        public void SetNodesData(Dictionary<string, IProjectData> datas)
        {
            // The caller's dictionary becomes the cache itself, so a later GetNodesGeoStyle clears
            // and refills that same object.
            _nodeSymbologyStyles = datas; 
        }

        public void CheckVersionOfNodes()
        {
            // Adds default nodes for system layers missing from the current tree, such as a layer
            // the saved tree does not contain.
            _CheckSystemLayerNode();    
        }
    }
}
