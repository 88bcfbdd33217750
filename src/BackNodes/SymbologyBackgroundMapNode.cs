/*
 * A leaf node for the background map. Its title is fixed to "Background map" and its section name
 * to "BackLayer" at construction. Its default settings are a visible map of the GoogleMaps type
 * and style E. It keeps a ProjectBackgroundMapData in step with the node's title, layer name,
 * category and visibility.
 */
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.Welrilio.Symbology.BackNodes
{
    public class SymbologyBackgroundMapNode : SymbologyBackNodeBase
    {
        public SymbologyBackgroundMapNode(IBackNode parentNode, string mapLayerName = null)
            : base(parentNode, mapLayerName)
        {
            // The title is set directly because TreeNodeTitle below has no fallback for an empty
            // value.
            _treeNodeTitle = "Background map";
            SectionName = "BackLayer";
            LayerCatogary = LayerCatogary.BackgroundMap;
        }
        protected override void InitBackNodeData()
        {

            // MapVisible is a separate field from the Visible flag synced with IsVisible.
            NodeProjectData = new ProjectBackgroundMapData
                                  {
                                      MapVisible = true,
                                      MapType = BackgroundMapType.GoogleMaps,
                                      GoogleMapStyle = GoogleMapStyle.E,
                                  };
        }

        /// <summary>
        /// Returns null for data of another type. Otherwise the category, key name and title are
        /// overwritten from the node; visibility is not.
        /// </summary>
        public override IProjectData BackNodeProjectData
        {
            get
            {
                ProjectBackgroundMapData data = base.BackNodeProjectData as ProjectBackgroundMapData;
                if (data != null)
                {
                    data.LayerCatogary = LayerCatogary;
                    data.NodeKeyName = MapLayerName;
                    data.NodeTitle = TreeNodeTitle;
                }
                return data;
            }
            // Stores the value, then copies its title, key name, category and visibility onto the
            // node. A null title in the data replaces the constructor's title.
            set
            {
                base.BackNodeProjectData = value;
                ProjectBackgroundMapData data = value as ProjectBackgroundMapData;
                if (data != null)
                {
                    TreeNodeTitle = data.NodeTitle;
                    MapLayerName = data.NodeKeyName;
                    LayerCatogary = data.LayerCatogary;
                    IsVisible = data.Visible;
                }
            }
        }
        /// <summary>
        /// Plain storage with no default.
        /// </summary>
        public override string TreeNodeTitle
        {
            get
            {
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
    }
}
