/*
 * Represents a feature-file map layer as a tree node in the symbology settings and holds its
 * point, polyline and polygon styles in a ProjectFeatureFileLayerSymbologyData object.
 * InitBackNodeData seeds default styles for all three geometry types. Reading BackNodeProjectData
 * stamps the node's current category, map layer name and title onto that data. Assigning it copies
 * those values and the visibility back onto the node, and reattaches the list of arrow positions
 * the polyline style offers. If no title has been given, the node uses the file name passed at
 * construction.
 */
using System.Collections.Generic;
using System.Drawing;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.Welrilio.Symbology.BackNodeBase
{
    public class SymbologyFeatureFileLayerNode : SymbologyBackNodeBase
    {
        /// <summary>
        /// File name from the constructor, kept only as the fallback tree title; it is null when
        /// the caller omits it.
        /// </summary>
        private readonly string _shapeFileName;

        /// <summary>
        /// Both names are optional; if fileName is null and no title is ever assigned,
        /// TreeNodeTitle returns null.
        /// </summary>
        public SymbologyFeatureFileLayerNode(IBackNode parentNode, string fileName = null, string mapLayerName = null)
            : base(parentNode, mapLayerName, false)
        {
            _shapeFileName = fileName;
            // The category starts as FeatureMapLayer, but assigning BackNodeProjectData overwrites
            // it with whatever category the data carries.
            LayerCatogary = LayerCatogary.FeatureMapLayer;
        }

        /// <summary>
        /// The defaults are green size-5 circles with an outline thickness of 1 for points, and
        /// steel-blue solid lines of thickness 2 with a direction arrow at MidEnd. Polygons get a
        /// light-blue fill with a green outline. Every style starts with a transparency of 0.
        /// </summary>
        protected override void InitBackNodeData()
        {
            // The arrow-position list is attached after this assignment by casting NodeProjectData
            // back, so it depends on the object created here being the one stored.
            NodeProjectData = new ProjectFeatureFileLayerSymbologyData
                              {
                                  PointSymbology = new SymbologyPointFeatureStyle
                                                   {
                                                       FeatureType = FeatureType.Point,
                                                       FillColor = Color.Green,
                                                       OutlineColor = Color.Green,
                                                       PointSize = 5F,
                                                       PointStyle = PointSymbolType.Circle,
                                                       OutlineThickness = 1F,
                                                       Transparency = 0,
                                                       SymbolStyle = SymbolStyle.Bitmap,
                                                       Bitmap = null
                                                   },
                                  PolylineSymbology = new SymbologyPolylineFeatureStyle
                                                      {
                                                          FillColor = Color.LightBlue,
                                                          OutlineColor = Color.SteelBlue,
                                                          LineThickness = 2,
                                                          LineStyle = LineDashStyle.Solid,
                                                          DrawDirectionArrow = true,
                                                          FeatureType = FeatureType.Polyline,
                                                          PositionOfArrow = PositionOfArrow.MidEnd,
                                                          Transparency = 0
                                                      },
                                  PolygonSymbology = new SymbologyPolygonFeatureStyle
                                                     {
                                                         LineThickness = 2,
                                                         FeatureType = FeatureType.Polygon,
                                                         FillColor = Color.LightBlue,
                                                         OutlineColor = Color.Green,
                                                         OutlineStyle = LineDashStyle.Solid,
                                                         Transparency = 0
                                                     }
                              };
            ((ProjectFeatureFileLayerSymbologyData) NodeProjectData).PolylineSymbology.GetPostionArrowSources =
                _GetPostionOfArrows();
        }

        public override IProjectData BackNodeProjectData
        {
            get
            {
                // The "as" cast yields null when the base value is null or of another data type,
                // and that null is what the getter returns.
                var symbologyData = base.BackNodeProjectData as ProjectFeatureFileLayerSymbologyData;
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
                // The base setter runs first, and the node fields are copied only when the value
                // is the feature-file type; any other type is stored without touching the node's
                // title, name or category.
                base.BackNodeProjectData = value;
                var symbologyData = value as ProjectFeatureFileLayerSymbologyData;
                if (symbologyData != null)
                {
                    // If the loaded NodeTitle is null or empty, the TreeNodeTitle getter falls
                    // back to the file name on its next read.
                    TreeNodeTitle = symbologyData.NodeTitle;
                    MapLayerName = symbologyData.NodeKeyName;
                    LayerCatogary = symbologyData.LayerCatogary;
                    IsVisible = symbologyData.Visible;
                    // Loaded data receives the arrow-position choices again on each assignment, so
                    // styles that InitBackNodeData did not create still offer them.
                    symbologyData.PolylineSymbology.GetPostionArrowSources = _GetPostionOfArrows();
                }
            }
        }

        /// <summary>
        /// Each call builds a new two-item list, MidEnd then End, so no two styles share one list
        /// instance.
        /// </summary>
        private List<PositionOfArrow> _GetPostionOfArrows()
        {
            return new List<PositionOfArrow>
                   {
                       PositionOfArrow.MidEnd,
                       PositionOfArrow.End
                   };
        }

        public override string TreeNodeTitle
        {
            get
            {
                // A null or empty title is replaced by the file name and cached in the field, so
                // assigning "" later brings back the fallback.
                if (string.IsNullOrEmpty(_treeNodeTitle))
                {
                    _treeNodeTitle = _shapeFileName;
                }
                return _treeNodeTitle;
            }
            set { _treeNodeTitle = value; }
        }

        /// <summary>
        /// The feature-file and raster nodes share this settings view name.
        /// </summary>
        public override string NodeViewName
        {
            get { return Constants.ViewNames.SymbologySettingViewName; }
        }
    }
}
