/*
 * A leaf node for a raster chart layer created from a file name. It seeds its project data with
 * default display settings. It keeps a ProjectMzChartRasterSymbologyData in step with the node in
 * both directions. Reads copy the title, layer name and category into the data. Writes copy those
 * fields and visibility back onto the node.
 */
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Generic.MikeZero.MzChart;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.Welrilio.Symbology.BackNodeBase
{
    public class SymbologyMzChartRasterLayerNode : SymbologyBackNodeBase
    {
        #region field
        /// <summary>
        /// Used only as the fallback tree title.
        /// </summary>
        private readonly string _dfs2FileName;
        #endregion
        #region constructor
        public SymbologyMzChartRasterLayerNode(IBackNode parentNode, string fileName = null, string mapLayerName = null)
            : base(parentNode, mapLayerName)
        {
            _dfs2FileName = fileName;
            LayerCatogary = LayerCatogary.DfsuChart;
        }
        #endregion
        #region override of SymbologyBackNodeBase
        protected override void InitBackNodeData()
        {
            // The starting settings are 50 transparency, a fresh palette, classified colours and
            // item number 1.
            NodeProjectData = new ProjectMzChartRasterSymbologyData()
            {
                Transparency = 50,
                Palette = new MzPalette(),
                ColorPaletteOption = ColorPaletteOption.ClassifiedColors,
                ItemNo = 1
            };
        }

        /// <summary>
        /// Returns null when the stored data is of another type. Otherwise the data's category, key
        /// name and title are overwritten from the node before it is returned.
        /// </summary>
        public override IProjectData BackNodeProjectData
        {
            get
            {
                ProjectMzChartRasterSymbologyData data = base.BackNodeProjectData as ProjectMzChartRasterSymbologyData;
                if (data != null)
                {
                    data.LayerCatogary = LayerCatogary;
                    data.NodeKeyName = MapLayerName;

                    data.NodeTitle = TreeNodeTitle;
                }
                return data;
            }
            // Stores the value, then copies its fields onto the node. Visibility goes through
            // IsVisible, so a real change publishes an event.
            set
            {
                base.BackNodeProjectData = value;
                ProjectMzChartRasterSymbologyData data = value as ProjectMzChartRasterSymbologyData;
                if (data != null)
                {
                    TreeNodeTitle = data.NodeTitle;
                    MapLayerName = data.NodeKeyName;
                    LayerCatogary = data.LayerCatogary;
                    IsVisible = data.Visible;
                }
            }
        }
        #region overwritten properties

        public override string TreeNodeTitle
        {
            get
            {

                // When the title is null or empty, it falls back to the file name and caches it. A
                // later non-empty assignment replaces it.
                if (string.IsNullOrEmpty(_treeNodeTitle))
                {
                    _treeNodeTitle = _dfs2FileName;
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

    }
}
