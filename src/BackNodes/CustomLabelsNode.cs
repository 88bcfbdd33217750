/*
 * A leaf node for a custom-labels collection. Its default title is "Custom labels" and its default
 * key is "CustomLabels". It keeps a ProjectCustomLabelCollection in step with the node. Reads
 * refresh only the category and visibility, while writes copy title, layer name, category and
 * visibility onto the node.
 */
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.SymbologyCommon;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;

namespace LANNOLOR.Welrilio.Symbology.BackNodes
{
    public class CustomLabelsNode : SymbologyBackNodeBase
    {
        #region constructor

        public CustomLabelsNode(IBackNode parentNode, string mapLayerName = null)
            : base(parentNode, mapLayerName)
        {
            LayerCatogary = LayerCatogary.CustomLabels;
        }
        #endregion
        #region properties
        #region overwritten properties
        public override string TreeNodeTitle
        {
            get
            {
                // A null or empty title falls back to "Custom labels", which is then cached.
                if (string.IsNullOrEmpty(_treeNodeTitle))
                {
                    _treeNodeTitle = "Custom labels";
                }
                return _treeNodeTitle;
            }
            set
            {
                _treeNodeTitle = value;
            }
        }
        public override string NodeViewName
        {
            get { return Constants.ViewNames.SymbologySettingViewName; }
        }

        #endregion
        #endregion
        #region override methods
        protected override void InitBackNodeData()
        {
            // Seeds the key and title. The getter below does not overwrite them, so they stay as
            // stored until new data is assigned.
            NodeProjectData = new ProjectCustomLabelCollection()
            {
                NodeKeyName = "CustomLabels",
                NodeTitle = "Custom labels"
            };
        }

        /// <summary>
        /// Returns null for data of another type. Otherwise the data's category and Visible flag
        /// are replaced with the node's current values.
        /// </summary>
        public override IProjectData BackNodeProjectData
        {
            get
            {
                ProjectCustomLabelCollection data = base.BackNodeProjectData as ProjectCustomLabelCollection;
                if (data != null)
                {
                    data.LayerCatogary = LayerCatogary;
                    data.Visible = IsVisible;
                }
                return data;
            }
            // Stores the value first, then copies its fields onto the node. The IsVisible
            // assignment raises the visibility event only on a real change.
            set
            {
                base.BackNodeProjectData = value;
                ProjectCustomLabelCollection data = value as ProjectCustomLabelCollection;
                if (data != null)
                {
                    TreeNodeTitle = data.NodeTitle;
                    MapLayerName = data.NodeKeyName;
                    LayerCatogary = data.LayerCatogary;
                    IsVisible = data.Visible;
                }
            }
        }
        #endregion
    }
}
