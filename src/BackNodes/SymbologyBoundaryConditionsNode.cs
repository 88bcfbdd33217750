/*
 * A group node for boundary condition markers, with the fixed key "CSBoundaryOverlays". Its
 * ProjectBoundaryConditionsData records how many children it has and is marked as a list. When
 * data is assigned, the node recreates that many children. It does this by asking the root
 * SymbologyRootNode to build one child for each numbered section name.
 */
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;

namespace LANNOLOR.Welrilio.Symbology.BackNodes
{
    public class SymbologyBoundaryConditionsNode:SymbologyGroupNodeBase
    {
        public SymbologyBoundaryConditionsNode(IBackNode parentNode)
            : base(parentNode)
        {
            MapLayerName = "CSBoundaryOverlays";
            LayerCatogary = LayerCatogary.BoundaryConditionMarker;
        }
        public override string TreeNodeTitle
        {
            get
            {
                // A null or empty title falls back to "Boundary Conditions", which is then cached.
                if (string.IsNullOrEmpty(_treeNodeTitle))
                {
                    _treeNodeTitle = "Boundary Conditions";
                }
                return _treeNodeTitle;
            }
            set
            {
                _treeNodeTitle = value;
            }
        }
        protected override void InitBackNodeData()
        {
            // Reading TreeNodeTitle here applies the fallback title, so the seeded data gets
            // "Boundary Conditions" unless a title was already set.
            NodeProjectData = new ProjectBoundaryConditionsData
            {
                SubnodeCount = 0,
                IsList = true,
                Visible = true,
                NodeKeyName = "CSBoundaryOverlays",
                LayerCatogary = LayerCatogary,
                NodeTitle = TreeNodeTitle

            };
        }

        public override IProjectData BackNodeProjectData
        {
            get 
            {
                // Creates list data on first read instead of going through the base property, so
                // this getter never returns null when no data is stored.
                if(NodeProjectData == null)
                {
                    NodeProjectData = new ProjectBoundaryConditionsData
                    {
                        IsList = true,
                    };
                }
                ProjectBoundaryConditionsData data = NodeProjectData as ProjectBoundaryConditionsData;
                if (data != null)
                {
                    // The count is refreshed from Children on every read, so saved data always
                    // matches the children present at that moment.
                    data.SubnodeCount = Children.Count;
                    data.Visible = IsVisible;
                    data.LayerCatogary = LayerCatogary;
                    // The key is always the fixed overlay name, regardless of MapLayerName.
                    data.NodeKeyName = "CSBoundaryOverlays";
                    data.NodeTitle = TreeNodeTitle;
                }
                return data; 
            }
            // The node's MapLayerName is not taken from the assigned data; only visibility,
            // category and title are.
            set
            {
                NodeProjectData = value;
                ProjectBoundaryConditionsData data = NodeProjectData as ProjectBoundaryConditionsData;
                if (data != null)
                {
                    IsVisible = data.Visible;
                    LayerCatogary = data.LayerCatogary;
                    TreeNodeTitle = data.NodeTitle;
                    if(data.SubnodeCount>0)
                    {
                        SymbologyRootNode root = RootBackNode as SymbologyRootNode;
                        for (int i = 0; i < data.SubnodeCount; i++)
                        {
                            // Children use one-based numbered section names. For example, a
                            // SubnodeCount of 3 and section "BC" request "BC_1", "BC_2" and
                            // "BC_3".
                            string strsectionName = string.Format("{0}_{1}", NodeSectionName, i + 1);
                            // When the root is not a SymbologyRootNode, the loop still runs but
                            // adds no children.
                            if(root != null)
                            {
                                Children.Add(root.BuildSubnodeBySectionName(this, strsectionName));
                            }
                        }
                    }
                }
            }
        }
    }
}
