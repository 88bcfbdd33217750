// Stand-in for the host's project data library (LANNOLOR.Welrilio.ProjectNodeData and its
// Interface, SymbologyCommon and SetupCommon namespaces): the layer categories and the plain
// data classes the symbology nodes keep and save, serializable for the project file (their
// delegates are left out: the nodes attach them again whenever data is assigned).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using LANNOLOR.Generic.MikeZero.MzChart;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;

namespace LANNOLOR.Welrilio.ProjectNodeData.Interface
{
    /// <summary>
    /// The kind of a map layer. Names the module's switches and the saved data use for one kind
    /// share one value.
    /// </summary>
    public enum LayerCatogary
    {
        BackChart = 0,
        CSBasicGISLayers = 1,
        BoundaryConditionOverlays = 2,
        BoundaryConditionMarker = 2,
        BaseMapOverlays = 3,
        BackgroundMap = 3,
        Vector = 3,
        FeatureMapLayer = 4,
        AlignmentFile = 4,
        ShapeFile = 4,
        Shapefile = 4,
        BackPictureLayer = 4,
        MzChartRaster = 5,
        DfsuChart = 5,
        SystemMzChartRasterLayer = 5,
        MikeCChart = 5,
        GeorefMapRaster = 6,
        ImageChart = 6,
        SystemImageLayer = 6,
        Raster = 6,
        TiffRaster = 7,
        ColorRasterMapLayer = 7,
        SystemThinkGeoRasterLayer = 7,
        ThinkGeoRaster = 7,
        BasicMapLayers = 8,
        CustomLabels = 8,
        Configurations = 8,
        Background = 8,
        SystemFeatureFileLayer = 9,
        SystemLayer = 10,
        MemoryLayer = 11,
        TimeSeriesFiles = 12,
        View = 13,
        WaterLevelsAndFlows = 14
    }

    /// <summary>The data of a back node.</summary>
    public interface IProjectData
    {
    }

    /// <summary>The data of a symbology node.</summary>
    public interface IProjectSymbologyData : IProjectData
    {
        string NodeKeyName { get; set; }

        string NodeTitle { get; set; }

        LayerCatogary LayerCatogary { get; set; }

        bool Visible { get; set; }
    }

    /// <summary>Data that says its own kind.</summary>
    public interface IHybirdProjectData : IProjectData
    {
        /// <summary>The data's LayerCatogary as a number.</summary>
        int Type { get; }
    }
}

namespace LANNOLOR.Welrilio.ProjectNodeData
{
    /// <summary>The symbology root's data: how many layer sections follow.</summary>
    [Serializable]
    public class ProjectSymbologyRootData : ProjectSymbologyListData
    {
    }
}

namespace LANNOLOR.Welrilio.ProjectNodeData.SetupCommon
{
    /// <summary>The project's coordinate system.</summary>
    public class ProjectCoordinateSystemData : IProjectData
    {
        public string MapProjection { get; set; }
    }
}

namespace LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon
{
    /// <summary>What every symbology node's data holds. A new layer is visible.</summary>
    [Serializable]
    public class ProjectSymbologyDataBase : IProjectSymbologyData, IHybirdProjectData, ISymbologyUIControlData
    {
        public string NodeKeyName { get; set; }

        public string NodeTitle { get; set; }

        public LayerCatogary LayerCatogary { get; set; }

        public bool Visible { get; set; } = true;

        public int Type
        {
            get { return (int)LayerCatogary; }
        }
    }

    /// <summary>The data of a group node: how many child sections follow.</summary>
    [Serializable]
    public class ProjectSymbologyListData : ProjectSymbologyDataBase
    {
        public int SubnodeCount { get; set; }

        public bool IsList { get; set; }
    }

    /// <summary>The boundary conditions group.</summary>
    [Serializable]
    public class ProjectBoundaryConditionsData : ProjectSymbologyListData
    {
    }

    /// <summary>The 2D overland flow group.</summary>
    [Serializable]
    public class Project2DOverlandLayersData : ProjectSymbologyListData
    {
    }

    /// <summary>Which features a symbol applies to.</summary>
    public enum SymbolScope
    {
        Bignodes
    }

    /// <summary>The symbology of a network layer: type, labels, classification.</summary>
    [Serializable]
    public class ProjectBasicSymbolPropertyBase : ProjectSymbologyDataBase, ISymbologyBasicOptionScope, ISymbologyCategorySettings, ISymbologyLabel
    {
        public string SymbolField { get; set; }

        public string LabelField { get; set; }

        public SymbolScope SymbolScope { get; set; }

        public bool ShowSymbol { get; set; }

        public SymbologyOption SymbologyType { get; set; }

        public bool LabelVisible { get; set; }

        public float FontSize { get; set; }

        public Color FontColor { get; set; }

        public List<SymbolStyle> GetSymbolStyles { get; set; }

        public List<ISymbologyCategorySetting> SpecifiedSymbols { get; set; } = new List<ISymbologyCategorySetting>();

        [field: NonSerialized]
        public Func<string, FieldValueType> GetFieldValueTypeFromName { get; set; }

        [field: NonSerialized]
        public Func<SymbologyOption, Dictionary<string, string>> GetAllFieldsForClassify { get; set; }

        public Dictionary<string, string> AllLabelFieldsDescription { get; set; }
    }

    /// <summary>A point layer's styles by symbology type.</summary>
    [Serializable]
    public class ProjectBasicPointProperty : ProjectBasicSymbolPropertyBase, ISymbologyPointDefaultSetting
    {
        public Dictionary<SymbologyOption, ISymbologyPointFeatureStyle> PointStyles { get; } = new Dictionary<SymbologyOption, ISymbologyPointFeatureStyle>();
    }

    /// <summary>A line layer's styles by symbology type.</summary>
    [Serializable]
    public class ProjectBasicPolylineProperty : ProjectBasicSymbolPropertyBase, ISymbologyPolylineDefaultSetting
    {
        public Dictionary<SymbologyOption, ISymbologyPolylineFeatureStyle> PolylineStyles { get; } = new Dictionary<SymbologyOption, ISymbologyPolylineFeatureStyle>();
    }

    /// <summary>A polygon layer's styles by symbology type.</summary>
    [Serializable]
    public class ProjectBasicPolygonProperty : ProjectBasicSymbolPropertyBase, ISymbologyPolygonDefaultSetting
    {
        public Dictionary<SymbologyOption, ISymbologyPolygonFeatureStyle> PolygonStyles { get; } = new Dictionary<SymbologyOption, ISymbologyPolygonFeatureStyle>();
    }

    /// <summary>A georeferenced image layer.</summary>
    [Serializable]
    public class ProjectImageLayerSymbologyData : ProjectSymbologyDataBase, IImageLayerSymbology
    {
        public string Title { get; set; }

        public string FileName { get; set; }

        private Guid? _imageFormat;

        /// <summary>Kept as its Guid: ImageFormat is no serializable type.</summary>
        public ImageFormat ImageFormat
        {
            get { return _imageFormat.HasValue ? new ImageFormat(_imageFormat.Value) : null; }
            set { _imageFormat = value == null ? (Guid?)null : value.Guid; }
        }

        public bool UseWorldFile { get; set; }

        public double LowerLeftX { get; set; }

        public double LowerLeftY { get; set; }

        public double UpperRightX { get; set; }

        public double UpperRightY { get; set; }

        public bool ShowSymbol { get; set; }
    }

    /// <summary>A feature file layer with a style for each geometry.</summary>
    [Serializable]
    public class ProjectFeatureFileLayerSymbologyData : ProjectSymbologyDataBase, IFeatureFileLayerSymbology
    {
        public string Title { get; set; }

        public string FileName { get; set; }

        public bool IsProjFile { get; set; }

        public string Projection { get; set; }

        public CustomFeatureFileType FeatureFileType { get; set; }

        public ISymbologyPointFeatureStyle PointSymbology { get; set; }

        public ISymbologyPolylineFeatureStyle PolylineSymbology { get; set; }

        public ISymbologyPolygonFeatureStyle PolygonSymbology { get; set; }
    }

    /// <summary>A result raster layer drawn through a palette.</summary>
    [Serializable]
    public class ProjectMzChartRasterSymbologyData : ProjectSymbologyDataBase, IMzChartRasterSymbology
    {
        public string Title { get; set; }

        public string FileName { get; set; }

        public int ItemNo { get; set; }

        public string CoordinateSystem { get; set; }

        public int ZValueUnitEnum { get; set; }

        public int MzChartRasterType { get; set; }

        public int Transparency { get; set; }

        public MzPalette Palette { get; set; }

        public ColorPaletteOption ColorPaletteOption { get; set; }
    }

    /// <summary>A colour raster layer and its bands.</summary>
    [Serializable]
    public class ProjectColorRasterSymbologyData : ProjectSymbologyDataBase, IThinkGeoRasterProps
    {
        public string FileName { get; set; }

        public CustomThinkGeoRasterType ColorRasterType { get; set; }

        public int R { get; set; }

        public int G { get; set; }

        public int B { get; set; }
    }

    /// <summary>The background map layer.</summary>
    [Serializable]
    public class ProjectBackgroundMapData : ProjectSymbologyDataBase, IBackgroundMapProps
    {
        /// <summary>The layer's visibility under the background editor's name.</summary>
        public bool MapVisible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        public BackgroundMapType MapType { get; set; }

        public GoogleMapStyle GoogleMapStyle { get; set; }

        public bool ShapeFileColorRamp { get; set; }

        public bool MapLegendVisible { get; set; }
    }
}
