/*
 * A leaf node for an image layer. It remembers the image file name and format it was created with.
 * It keeps a ProjectImageLayerSymbologyData in step with the node. Reading the data copies the
 * node's title, layer name and category into it, and assigning data copies its title, layer name,
 * category and visibility back onto the node.
 */
using System.Drawing.Imaging;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;

namespace LANNOLOR.Welrilio.Symbology.BackNodeBase
{
    public class SymbologyImageLayerNode : SymbologyBackNodeBase
    {
        #region field

        /// <summary>
        /// Used only as the fallback tree title.
        /// </summary>
        private readonly string _imageFileName;
        private readonly ImageFormat _imageFormat;
        #endregion

        #region constructor
        public SymbologyImageLayerNode(IBackNode parentNode, string fileName = null, ImageFormat imageFormat = null, string mapLayerName = null)
            : base(parentNode, mapLayerName)
        {
            _imageFileName = fileName;
            LayerCatogary = LayerCatogary.ImageChart;
            _imageFormat = imageFormat;
        }
        #endregion

        #region override of SymbologyBackNodeBase
        /// <summary>
        /// Seeds the data with the constructor's format, which is null when none was given.
        /// </summary>
        protected override void InitBackNodeData()
        {
            NodeProjectData = new ProjectImageLayerSymbologyData()
            {
                ImageFormat = _imageFormat
            };
        }

        /// <summary>
        /// Returns null when the stored data is not image-layer data. Otherwise it overwrites the
        /// data's category, key name and title with the node's current values before returning it.
        /// </summary>
        public override IProjectData BackNodeProjectData
        {
            get
            {
                ProjectImageLayerSymbologyData data = base.BackNodeProjectData as ProjectImageLayerSymbologyData;
                if (data != null)
                {
                    data.LayerCatogary = LayerCatogary;
                    data.NodeKeyName = MapLayerName;

                    data.NodeTitle = TreeNodeTitle;
                }
                return data;
            }
            // Stores the data first, then pulls its fields onto the node. The IsVisible assignment
            // publishes a visibility event only if the value differs.
            set
            {
                base.BackNodeProjectData = value;
                ProjectImageLayerSymbologyData data = value as ProjectImageLayerSymbologyData;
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
                // The lazy fallback stores the file name. For example, with an empty title and
                // file "a.png", the first read sets and returns "a.png"; a null file name leaves
                // the title null.
                if (string.IsNullOrEmpty(_treeNodeTitle))
                {
                    _treeNodeTitle = _imageFileName;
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
