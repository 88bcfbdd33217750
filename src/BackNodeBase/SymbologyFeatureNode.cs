/*
 * Builds and keeps the symbology data for one map-layer node in the project tree, and draws its
 * small tree icon. InitBackNodeData picks the geometry type from the layer name, fills a point,
 * polyline or polygon property object with default styles per symbology option, and then lets an
 * optional caller action adjust it. Every assignment to BackNodeProjectData copies the title,
 * layer name, category and visibility from the data onto the node. It also reattaches the bitmap
 * lookup delegates, bitmap name lists and arrow choices that the style objects use. Reading the
 * property pushes the node's current title, layer name and category back into the data first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.MapView.Interface.Constants;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using LANNOLOR.Welrilio.Symbology.Properties;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Utility;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.Welrilio.Symbology.BackNodeBase
{
    /// <summary>
    /// This class is used as basic node in symbology project.
    /// A node is corresponding to a map layer.
    /// </summary>
    public class SymbologyFeatureNode : SymbologyBackNodeBase
    {
        #region Fields
        /// <summary>
        /// Backing value for TreeNodeTitle; the constructor sets it, and the BackNodeProjectData
        /// setter overwrites it with the data's NodeTitle.
        /// </summary>
        private string _nodeTitle;
        /// <summary>
        /// Optional hook that InitBackNodeData calls after the defaults are built, so it can change
        /// any default it likes.
        /// </summary>
        private readonly Action<IProjectData> _constructorAction;
        #endregion Fields

        #region Construct

        /// <summary>
        /// Stores only the title and hook; the default symbology is built later, in
        /// InitBackNodeData, not here.
        /// </summary>
        public SymbologyFeatureNode(IBackNode parentNode, string nodeTitle, string mapLayerName = null, bool isBoundaryNode = false,
            Action<IProjectData> constructorAction = null)
            : base(parentNode, mapLayerName, isBoundaryNode)
        {
            _nodeTitle = nodeTitle;
            _constructorAction = constructorAction;
        }
        #endregion Construct

        #region Properties

        /// <summary>
        /// Gets or sets the tree-node title.
        /// </summary>
        public override string TreeNodeTitle
        {
            // Plain field access; the BackNodeProjectData getter copies this value into the data's
            // NodeTitle each time it is read.
            get { return _nodeTitle; }
            set
            {
                _nodeTitle = value;
            }
        }

        /// <summary>
        /// Get name of corresponding view of this node.
        /// </summary>
        public override string NodeViewName
        {
            // Always the view-name constant whose value is "SymbologySettingView", whatever the
            // layer type.
            get { return Constants.ViewNames.SymbologySettingViewName; }
        }
        #endregion Properties

        #region Function
        /// <summary>
        /// Returns a 16×16 sample of the WaterCapacity style, but only when the current data is a
        /// basic option scope whose active SymbologyType is WaterCapacity. It returns null in every
        /// other case, or when no WaterCapacity style is stored for the layer's geometry.
        /// </summary>
        public override Bitmap GetBitmap()
        {
            // The lookup key is fixed at WaterCapacity; the check below makes sure it is also the
            // active type.
            SymbologyOption option = SymbologyOption.WaterCapacity;
            ISymbologyBasicOptionScope basicOptionScopeMetadata = BackNodeProjectData as ISymbologyBasicOptionScope;
            if (basicOptionScopeMetadata != null)
            {
                if (basicOptionScopeMetadata.SymbologyType== SymbologyOption.WaterCapacity)
                {
                    // BackNodeProjectData is read again here, so its getter refreshes the title
                    // and layer fields before the style lookup.
                    ISymbologyFeatureStyle currentStyle = _GetCurrentFeatureStyle(BackNodeProjectData as IProjectSymbologyData, option);
                    if (currentStyle != null)
                    {
                        return SymbologyUtility.CreateStyleSample(currentStyle, 16, 16);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the resource-name to display-name table for the bitmap picker: three entries for
        /// point data, five for polyline data. It gives an empty dictionary for polygon or any
        /// other data, so callers never receive null.
        /// </summary>
        private Dictionary<string, string> _GetAllResourceDisplayName()
        {
            var mikeSymbologyIcons = new Dictionary<string, string>();
            // Tests NodeProjectData, not the local style object, so the result depends on which
            // geometry the node currently holds.
            if (NodeProjectData is ISymbologyPointDefaultSetting)
            {
                mikeSymbologyIcons = new Dictionary<string, string>
                {
                    {"MOUSE_Basins", "Basins" },
                    {"MOUSE_Outlets","Outlets" },
                    {"MOUSE_Soakwaay","Soakway" }
                };
            }
            else if (NodeProjectData is ISymbologyPolylineDefaultSetting)
            {
                mikeSymbologyIcons = new Dictionary<string, string>()
                {
                     {"MOUSE_Pumps", "Pumps"},
                     {"MOUSE_Curb_Inlet", "Curb Inlet"},
                     {"MOUSE_Orifices","Orifices"},
                     {"MOUSE_Valves","Valves"},
                     {"MOUSE_Weirs","Weirs"}
                };
            }

            return mikeSymbologyIcons;

        }

        /// <summary>
        /// An empty or null name gives null without touching resources; a missing resource also
        /// yields null, while a resource that is not a Bitmap makes the cast throw.
        /// </summary>
        private Bitmap _GetResourceBitmap(string resBitmapName)
        {
            return !string.IsNullOrEmpty(resBitmapName) ? (Bitmap)Resources.ResourceManager.GetObject(resBitmapName) : null;
        }

        /// <summary>
        /// Looks up the style for one option in the dictionary that matches the data's geometry
        /// interface, testing point, then polyline, then polygon. It returns null when the data
        /// matches none of them, when it is null, or when the option has no entry.
        /// </summary>
        private ISymbologyFeatureStyle _GetCurrentFeatureStyle(IProjectSymbologyData symbologyData, SymbologyOption option)
        {
            ISymbologyFeatureStyle featureStyle = null;
            if (symbologyData is ISymbologyPointDefaultSetting)
            {
                var pointSetting = (ISymbologyPointDefaultSetting)symbologyData;
                Dictionary<SymbologyOption, ISymbologyPointFeatureStyle> pointStyles = pointSetting.PointStyles;
                if (pointStyles.ContainsKey(option))
                {
                    featureStyle = pointStyles[option];
                }
            }
            else if (symbologyData is ISymbologyPolylineDefaultSetting)
            {
                var polylineSetting = (ISymbologyPolylineDefaultSetting)symbologyData;
                Dictionary<SymbologyOption, ISymbologyPolylineFeatureStyle> polylineStyles = polylineSetting.PolylineStyles;
                if (polylineStyles.ContainsKey(option))
                {
                    featureStyle = polylineStyles[option];
                }
            }
            else if (symbologyData is ISymbologyPolygonDefaultSetting)
            {
                var polygonSetting = (ISymbologyPolygonDefaultSetting)symbologyData;
                Dictionary<SymbologyOption, ISymbologyPolygonFeatureStyle> polygonStyles = polygonSetting.PolygonStyles;
                if (polygonStyles.ContainsKey(option))
                {
                    featureStyle = polygonStyles[option];
                }
            }
            return featureStyle;
        }

        /// <summary>
        /// Each call builds a new object, so every option key gets its own style instance; sharing
        /// one would make edits to one option change the others.
        /// </summary>
        private ISymbologyPointFeatureStyle _NewDefaultPointStyle()
        {
            return new SymbologyPointFeatureStyle()
            {
                FillColor = Color.Green,
                OutlineColor = Color.Green,
                FeatureType = FeatureType.Point,
                OutlineThickness = 2,
                PointStyle = PointSymbolType.Circle,
                SymbolStyle = SymbolStyle.Color,
                Transparency = 0,
                PointSize = 5,
                Bitmap = new SymbologyPointBitmap()
                {
                   BitmapName = null,
                   GetResourceBitmap = _GetResourceBitmap,
                   ResourceBitmapNames = _GetAllResourceDisplayName()
                }
            };
        }

        /// <summary>
        /// Direction arrows start off, but both ends are preselected; the allowed arrow positions
        /// come from _GetPostionOfArrow.
        /// </summary>
        private ISymbologyPolylineFeatureStyle _NewDefaultPolylineStyle()
        {
            return new SymbologyPolylineFeatureStyle()
            {
                FillColor = Color.Firebrick,
                OutlineColor = Color.Firebrick,
                FeatureType = FeatureType.Polyline,
                Transparency = 0,
                PositionOfArrow = PositionOfArrow.Both,
                DrawDirectionArrow = false,
                LineStyle = LineDashStyle.Solid,
                LineThickness = 3,
                GetPostionArrowSources = _GetPostionOfArrow(),
                Bitmap = new SymbologyPointBitmap()
                {
                    BitmapName = null,
                   GetResourceBitmap = _GetResourceBitmap,
                   ResourceBitmapNames = _GetAllResourceDisplayName()
                }
            };
        }

        /// <summary>
        /// Polygon defaults carry no Bitmap, which matches _GetSymbolStyle offering only Color for
        /// polygons.
        /// </summary>
        private ISymbologyPolygonFeatureStyle _NewDefaultPolygonStyle()
        {
            return new SymbologyPolygonFeatureStyle()
            {
                FillColor = Color.LightBlue,
                OutlineColor = Color.Gray,
                FeatureType = FeatureType.Polygon,
                Transparency = 0,
                OutlineStyle = LineDashStyle.Solid,
                LineThickness = 1
            };
        }

        /// <summary>
        /// Lists the symbol kinds the editor may offer for this layer: Color and Bitmap for points
        /// and polylines, only Color for polygons. The list is empty for any other feature type.
        /// </summary>
        private List<SymbolStyle> _GetSymbolStyle()
        {
            var symbolStyleList = new List<SymbolStyle>();
            var currentType = MapLayerNames.GetFeatureTypeByMapLayerName(MapLayerName);
            switch (currentType)
            {
                case FeatureStyleType.Point:
                case FeatureStyleType.Polyline:
                    symbolStyleList.Add(SymbolStyle.Color);
                    symbolStyleList.Add(SymbolStyle.Bitmap);
                    break;
                case FeatureStyleType.Polygon:
                    symbolStyleList.Add(SymbolStyle.Color);
                    break;
            }
            return symbolStyleList;
        }

        private List<PositionOfArrow> _GetPostionOfArrow()
        {
            // Only End and Both are offered as arrow positions.
            var arrowSourceList = new List<PositionOfArrow>() { PositionOfArrow.End, PositionOfArrow.Both };
            return arrowSourceList;
        }

        /// <summary>
        /// Construct default symbol.
        /// </summary>
        /// <param name="type">The type of symbol which construct.</param>
        private void _ConstructDefaultSymbol(FeatureStyleType type)
        {
            // Stays null when the feature type is not point, polyline or polygon, and in that case
            // null is assigned to BackNodeProjectData at the end.
            ProjectBasicSymbolPropertyBase projData = null;

            switch (type)
            {
                // Boundary nodes get only the WaterCapacity entry. Other point nodes also get
                // Inflow, OutFlow and Expression, so a normal node has four entries and a boundary
                // node has one.
                case FeatureStyleType.Point:
                    // Symbol and label fields default to the attribute name that suits the
                    // geometry: Diameter here, Length for lines, Area for polygons.
                    var pointProperty = new ProjectBasicPointProperty() { SymbolField = "Diameter", LabelField = "Diameter" };
                    pointProperty.PointStyles.Add(SymbologyOption.WaterCapacity, _NewDefaultPointStyle());
                    if (!IsBoundaryNode)
                    {
                        pointProperty.PointStyles.Add(SymbologyOption.Inflow, _NewDefaultPointStyle());
                        pointProperty.PointStyles.Add(SymbologyOption.OutFlow, _NewDefaultPointStyle());
                        pointProperty.PointStyles.Add(SymbologyOption.Expression, _NewDefaultPointStyle());
                    }
                    projData = pointProperty;
                    break;
                case FeatureStyleType.Polyline:
                    var polylineProperty = new ProjectBasicPolylineProperty() { SymbolField = "Length", LabelField = "Length" };
                    polylineProperty.PolylineStyles.Add(SymbologyOption.WaterCapacity, _NewDefaultPolylineStyle());
                    if (!IsBoundaryNode)
                    {
                        polylineProperty.PolylineStyles.Add(SymbologyOption.Inflow, _NewDefaultPolylineStyle());
                        polylineProperty.PolylineStyles.Add(SymbologyOption.OutFlow, _NewDefaultPolylineStyle());
                        polylineProperty.PolylineStyles.Add(SymbologyOption.Expression, _NewDefaultPolylineStyle());
                    }
                    projData = polylineProperty;
                    break;
                // Polygons get no Inflow entry, so a non-boundary polygon node holds three styles
                // rather than four.
                case FeatureStyleType.Polygon:
                    var polygonProperty = new ProjectBasicPolygonProperty() { SymbolField = "Area", LabelField = "Area" };
                    polygonProperty.PolygonStyles.Add(SymbologyOption.WaterCapacity, _NewDefaultPolygonStyle());
                    if (!IsBoundaryNode)
                    {
                        polygonProperty.PolygonStyles.Add(SymbologyOption.OutFlow, _NewDefaultPolygonStyle());
                        polygonProperty.PolygonStyles.Add(SymbologyOption.Expression, _NewDefaultPolygonStyle());
                    }
                    projData = polygonProperty;
                    break;
            }
            // The shared settings apply to all three geometries; boundary nodes start with their
            // symbol hidden.
            if (projData != null)
            {
                projData.SymbolScope = SymbolScope.Bignodes;
                projData.ShowSymbol = !IsBoundaryNode;
                // Matches the one key that every geometry and boundary case fills, so the active
                // option always has a style in the dictionary.
                projData.SymbologyType = SymbologyOption.WaterCapacity;
                projData.LabelVisible = false;
                projData.FontSize = 10;
                projData.FontColor = Color.Black;
                projData.NodeKeyName = MapLayerName;
                projData.NodeTitle = _nodeTitle;
                projData.LayerCatogary = LayerCatogary;
                projData.Visible = IsVisible;

            }
            // Goes through the overridden setter, which copies the fields back onto the node and
            // wires the bitmap and arrow helpers.
            BackNodeProjectData = projData;
        }

        /// <summary>
        /// Implement interface BackNode.
        /// </summary>
        protected override void InitBackNodeData()
        {
            // Defaults must exist before the hook runs, because the hook receives the data built
            // here and can only adjust it.
            _ConstructDefaultSymbol(MapLayerNames.GetFeatureTypeByMapLayerName(MapLayerName));
            if (_constructorAction != null)
            {
                _constructorAction(NodeProjectData);
            }
        }

        /// <summary>
        /// Reattaches the bitmap lookup delegate and the name list on every default point style. It
        /// does the same for category-specific symbols, but only for Expression entries whose style
        /// is a point style with a Bitmap.
        /// </summary>
        private void _SetPointNodeBitmapProps(IProjectData projData)
        {
            var pointData = projData as ISymbologyPointDefaultSetting;
            if (pointData != null)
            {
                foreach (KeyValuePair<SymbologyOption, ISymbologyPointFeatureStyle> item in pointData.PointStyles)
                {
                    item.Value.Bitmap.GetResourceBitmap = _GetResourceBitmap;
                    item.Value.Bitmap.ResourceBitmapNames = _GetAllResourceDisplayName();
                }

                var expressionData = projData as ISymbologyCategorySettings;
                if (expressionData != null)
                {
                    foreach (var item in expressionData.SpecifiedSymbols.FindAll(x => x.SymbolType == SymbologyOption.Expression))
                    {
                        var style = item.SymbolFeature as ISymbologyPointFeatureStyle;
                        if (style != null && style.Bitmap != null)
                        {
                            style.Bitmap.ResourceBitmapNames = _GetAllResourceDisplayName();
                            style.Bitmap.GetResourceBitmap = _GetResourceBitmap;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives every default polyline style the End/Both arrow list, and wires bitmap helpers on
        /// styles that are image polylines with a Bitmap. For category symbols, the arrow list is
        /// set only on Expression entries, while the image-bitmap wiring runs for any entry type.
        /// </summary>
        private void _SetPolylineNodeProps(IProjectData projData)
        {
            var polylineData = projData as ISymbologyPolylineDefaultSetting;
            if (polylineData != null)
            {
                foreach (KeyValuePair<SymbologyOption, ISymbologyPolylineFeatureStyle> item in polylineData.PolylineStyles)
                {
                    item.Value.GetPostionArrowSources = _GetPostionOfArrow();
                    var imageStyle = item.Value as ISymbologyImagePolylineFeatureStyle;
                    if (imageStyle != null && imageStyle.Bitmap != null)
                    {
                        imageStyle.Bitmap.GetResourceBitmap = _GetResourceBitmap;
                        imageStyle.Bitmap.ResourceBitmapNames = _GetAllResourceDisplayName();
                    }
                }

                var expressionData = projData as ISymbologyCategorySettings;
                if (expressionData != null)
                {
                    foreach (var item in expressionData.SpecifiedSymbols)
                    {
                        var style = item.SymbolFeature as ISymbologyPolylineFeatureStyle;
                        if (style != null && item.SymbolType == SymbologyOption.Expression)
                        {
                            style.GetPostionArrowSources = _GetPostionOfArrow();
                        }
                        var imageStyle = style as ISymbologyImagePolylineFeatureStyle;
                        if (imageStyle != null && imageStyle.Bitmap != null)
                        {
                            imageStyle.Bitmap.GetResourceBitmap = _GetResourceBitmap;
                            imageStyle.Bitmap.ResourceBitmapNames = _GetAllResourceDisplayName();
                        }
                    }
                }
            }
        }
        #endregion Function

        /// <summary>
        /// Returns null whenever the stored data is not a ProjectBasicSymbolPropertyBase, even if
        /// the base holds some other IProjectData.
        /// </summary>
        public override IProjectData BackNodeProjectData
        {
            get
            {
                var projData = base.BackNodeProjectData as ProjectBasicSymbolPropertyBase;
                if (projData != null)
                {
                    projData.LayerCatogary = LayerCatogary;
                    projData.NodeKeyName = MapLayerName;
                    projData.NodeTitle = TreeNodeTitle;
                }
                return projData;
            }
            set
            {
                // Stored in the base first, so anything read through the base during the sync
                // below already sees the new value.
                base.BackNodeProjectData = value;
                var projData = value as ProjectBasicSymbolPropertyBase;
                if (projData != null)
                {
                    // The data is the source of truth on assignment: the node's title, layer name,
                    // category and visibility are overwritten from it.
                    TreeNodeTitle = projData.NodeTitle;
                    MapLayerName = projData.NodeKeyName;
                    LayerCatogary = projData.LayerCatogary;
                    IsVisible = projData.Visible;
                    // The symbol-kind list depends on MapLayerName, so it is computed after
                    // MapLayerName has been taken from the data on the line above.
                    projData.GetSymbolStyles = _GetSymbolStyle();
                    _SetPointNodeBitmapProps(projData);
                    _SetPolylineNodeProps(projData);
                }
            }
        }
    }

    /// <summary>
    /// Conversion helper from the mapping library's GeoColor to a System.Drawing color.
    /// </summary>
    public static class GeoColorExtension
    {
        public static Color ToColor(this GeoColor geoColor)
        {
            // Copies each channel as is, alpha first; for example, a GeoColor of alpha 128 and RGB
            // 255, 0, 0 becomes Color.FromArgb(128, 255, 0, 0).
            return Color.FromArgb(geoColor.AlphaComponent, geoColor.RedComponent, geoColor.GreenComponent, geoColor.BlueComponent);
        }
    }
}
