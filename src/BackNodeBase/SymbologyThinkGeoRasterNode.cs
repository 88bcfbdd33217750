/*
 * Represents a colour raster map layer as a tree node in the symbology settings and stores its
 * settings in a ProjectColorRasterSymbologyData object that defaults to the RGB raster type.
 * Reading BackNodeProjectData writes the node's category, map layer name and title into that data.
 * Assigning it copies those values and the visibility back onto the node. If no title has been
 * given, the node uses the raster file name.
 */
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.Welrilio.Symbology.BackNodeBase
{
    public class SymbologyThinkGeoRasterNode : SymbologyBackNodeBase
    {
        /// <summary>
        /// Holds the raster file name from the constructor and serves only as the fallback title.
        /// </summary>
        private readonly string _rasterFileName;

        public SymbologyThinkGeoRasterNode(IBackNode parentNode, string fileName = null, string mapLayerName = null)
            : base(parentNode, mapLayerName, false)
        {
            _rasterFileName = fileName;
            // This is a starting value that a later assignment of BackNodeProjectData can replace.
            LayerCatogary = LayerCatogary.ColorRasterMapLayer;
        }

        protected override void InitBackNodeData()
        {
            NodeProjectData = new ProjectColorRasterSymbologyData
            {
                ColorRasterType = CustomThinkGeoRasterType.RGB
            };
        }

        public override IProjectData BackNodeProjectData
        {
            get
            {
                // A base value of another type or null makes the getter return null, and in that
                // case no fields are stamped.
                var symbologyData = base.BackNodeProjectData as ProjectColorRasterSymbologyData;
                if (symbologyData != null)
                {
                    symbologyData.LayerCatogary = LayerCatogary;
                    symbologyData.NodeKeyName = MapLayerName;
                    symbologyData.NodeTitle = TreeNodeTitle;
                }
                return symbologyData;
            }
            set
            {
                base.BackNodeProjectData = value;
                // The node's fields change only when the assigned value is colour-raster data,
                // though the base setter has already stored the value either way.
                var symbologyData = value as ProjectColorRasterSymbologyData;
                if (symbologyData != null)
                {
                    TreeNodeTitle = symbologyData.NodeTitle;
                    MapLayerName = symbologyData.NodeKeyName;
                    LayerCatogary = symbologyData.LayerCatogary;
                    IsVisible = symbologyData.Visible;
                }
            }
        }

        public override string TreeNodeTitle
        {
            get
            {
                // A null or empty title falls back to the file name and is cached, and it may
                // itself be null when no file name was passed.
                if (string.IsNullOrEmpty(_treeNodeTitle))
                {
                    _treeNodeTitle = _rasterFileName;
                }
                return _treeNodeTitle;
            }
            set { _treeNodeTitle = value; }
        }

        public override string NodeViewName
        {
            get { return Constants.ViewNames.SymbologySettingViewName; }
        }
    }
}
