/*
 * Groups the 2D overland flow overlays under one tree node whose data records how many child nodes
 * it has. Reading BackNodeProjectData refreshes that count and the node's visibility, category and
 * title into the data. Assigning it restores those fields and then asks the root node to build one
 * child for each recorded subnode, using numbered section names.
 */
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;

namespace LANNOLOR.Welrilio.Symbology.BackNodes
{
    public class SymbologyOverlandFlow2DNode : SymbologyGroupNodeBase
    {
        public SymbologyOverlandFlow2DNode(IBackNode parentNode)
            : base(parentNode)
        {
            // The key name is fixed, and the getter writes the same literal back into the data on
            // every read.
            MapLayerName = "Flooding2DOverlays";
            LayerCatogary = LayerCatogary.WaterLevelsAndFlows;
        }

        public override string TreeNodeTitle
        {
            get
            {
                if (string.IsNullOrEmpty(_treeNodeTitle))
                {
                    _treeNodeTitle = "2D Overland Flow";
                }
                return _treeNodeTitle;
            }
            set { _treeNodeTitle = value; }
        }

        /// <summary>
        /// The default data starts with no subnodes, is marked as a visible list, and takes the
        /// node's current category and title.
        /// </summary>
        protected override void InitBackNodeData()
        {
            NodeProjectData = new Project2DOverlandLayersData
                              {
                                  SubnodeCount = 0,
                                  IsList = true,
                                  Visible = true,
                                  NodeKeyName = "Flooding2DOverlays",
                                  LayerCatogary = LayerCatogary,
                                  NodeTitle = TreeNodeTitle
                              };
        }

        public override IProjectData BackNodeProjectData
        {
            get
            {
                // If no data exists yet, a minimal list object is created, and the lines below
                // then fill in the rest of its fields.
                if (NodeProjectData == null)
                {
                    NodeProjectData = new Project2DOverlandLayersData
                                      {
                                          IsList = true
                                      };
                }
                var data = NodeProjectData as Project2DOverlandLayersData;
                if (data != null)
                {
                    // The count is taken from Children on every read, which lets the setter later
                    // rebuild the same number of child nodes.
                    data.SubnodeCount = Children.Count;
                    data.Visible = IsVisible;
                    data.LayerCatogary = LayerCatogary;
                    data.NodeKeyName = "Flooding2DOverlays";
                    data.NodeTitle = TreeNodeTitle;
                }
                return data;
            }
            set
            {
                // The value is stored directly in NodeProjectData rather than through the base
                // property.
                NodeProjectData = value;
                var data = NodeProjectData as Project2DOverlandLayersData;

                if (data != null)
                {
                    IsVisible = data.Visible;
                    LayerCatogary = data.LayerCatogary;
                    TreeNodeTitle = data.NodeTitle;
                    // A count of zero or less builds no children.
                    if (data.SubnodeCount > 0)
                    {
                        // The cast to SymbologyRootNode gives access to BuildSubnodeBySectionName
                        // for creating each child.
                        var rootNode = RootBackNode as SymbologyRootNode;
                        for (int i = 0; i < data.SubnodeCount; i++)
                        {
                            // For example, a SubnodeCount of 2 yields section names
                            // "<NodeSectionName>_1" and "<NodeSectionName>_2", and the built nodes
                            // are appended to Children in that order.
                            var sectionname = string.Format("{0}_{1}", NodeSectionName, i + 1);
                            Children.Add(rootNode.BuildSubnodeBySectionName(this, sectionname, null));
                        }
                    }
                }
            }
        }
    }
}
