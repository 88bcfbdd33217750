// Stand-in for the maker's symbology control library's data contracts
// (LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface): the options, styles and the
// interfaces of the data its editors show.
using System;
using System.Collections.Generic;
using System.Drawing;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface
{
    /// <summary>
    /// How a layer is drawn. The names the settings presenter and the defaults use for one kind
    /// share one value.
    /// </summary>
    public enum SymbologyOption
    {
        Simple = 0,
        SINGLE = 0,
        WaterCapacity = 0,
        Unique = 1,
        CATEGORY = 1,
        Inflow = 1,
        Graduated = 2,
        VARIABLE = 2,
        OutFlow = 2,
        Advanced = 3,
        ATTRIBUTE = 3,
        Expression = 3,
        LabelStyle = 4,
        OverflowSignStyle = 5,
        SurchargeSignStyle = 6
    }

    public enum FeatureType
    {
        Point,
        Polyline,
        Polygon
    }

    public enum SymbolStyle
    {
        Color,
        Bitmap,
        BitmapAsSymbol
    }

    public enum PositionOfArrow
    {
        Start,
        End,
        Both,
        MidEnd
    }

    public enum BackgroundMapType
    {
        ImageLibrary,
        GoogleMaps,
        GoogleMap = GoogleMaps,
        CountriesShapeFile
    }

    public enum GoogleMapStyle
    {
        E
    }

    public enum CustomFeatureFileType
    {
        Shapefile
    }

    public enum CustomThinkGeoRasterType
    {
        RGB
    }

    public enum ColorPaletteOption
    {
        ClassifiedColors
    }

    [Flags]
    public enum BasicSymbolControlFlags
    {
        MapVisible = 0x1,
        LabelVisible = 0x2
    }

    public enum CustomLabelType
    {
        Text,
        Shape
    }

    public enum CustomLabelCoordinate
    {
        Map,
        Screen
    }

    /// <summary>The data an editor shows.</summary>
    public interface ISymbologyUIControlData
    {
        /// <summary>Whether the layer is drawn.</summary>
        bool Visible { get; set; }
    }

    public interface ISymbologyBasicOptionScope
    {
        SymbologyOption SymbologyType { get; set; }

        bool ShowSymbol { get; set; }
    }

    public interface ISymbologyLabel
    {
        Dictionary<string, string> AllLabelFieldsDescription { get; set; }

        bool LabelVisible { get; set; }

        string LabelField { get; set; }
    }

    /// <summary>The symbols of a classified layer and where its fields and values come from.</summary>
    public interface ISymbologyCategorySettings
    {
        /// <summary>The field whose values are the classes.</summary>
        string SymbolField { get; set; }

        List<ISymbologyCategorySetting> SpecifiedSymbols { get; set; }

        Func<string, FieldValueType> GetFieldValueTypeFromName { get; set; }

        Func<SymbologyOption, Dictionary<string, string>> GetAllFieldsForClassify { get; set; }
    }

    /// <summary>One class of a classified layer.</summary>
    public interface ISymbologyCategorySetting
    {
        SymbologyOption SymbolType { get; set; }

        ISymbologyFeatureStyle SymbolFeature { get; set; }

        string Description { get; set; }
    }

    /// <summary>One class of a classified layer: its symbology type, style and description.</summary>
    [Serializable]
    public class SymbologyCategorySetting : ISymbologyCategorySetting
    {
        public SymbologyOption SymbolType { get; set; }

        public ISymbologyFeatureStyle SymbolFeature { get; set; }

        public string Description { get; set; }
    }

    /// <summary>A field's value type and its values with their descriptions.</summary>
    public class FieldValueType
    {
        public FieldValueType(Type valueType, bool isDomain)
        {
            ValueType = valueType;
            IsDomain = isDomain;
        }

        public Type ValueType { get; private set; }

        public bool IsDomain { get; private set; }

        public Dictionary<string, string> FieldValuesDescriptions { get; } = new Dictionary<string, string>();
    }

    public interface ISymbologyFeatureStyle
    {
        Color FillColor { get; set; }

        Color OutlineColor { get; set; }

        FeatureType FeatureType { get; set; }

        int Transparency { get; set; }
    }

    public interface ISymbologyPointFeatureStyle : ISymbologyFeatureStyle
    {
        float PointSize { get; set; }

        float OutlineThickness { get; set; }

        PointSymbolType PointStyle { get; set; }

        SymbolStyle SymbolStyle { get; set; }

        SymbologyPointBitmap Bitmap { get; set; }
    }

    public interface ISymbologyPolylineFeatureStyle : ISymbologyFeatureStyle
    {
        float LineThickness { get; set; }

        LineDashStyle LineStyle { get; set; }

        bool DrawDirectionArrow { get; set; }

        PositionOfArrow PositionOfArrow { get; set; }

        List<PositionOfArrow> GetPostionArrowSources { get; set; }
    }

    /// <summary>A line style that can draw a bitmap along the line.</summary>
    public interface ISymbologyImagePolylineFeatureStyle : ISymbologyPolylineFeatureStyle
    {
        SymbolStyle SymbolStyle { get; set; }

        SymbologyPointBitmap Bitmap { get; set; }
    }

    public interface ISymbologyPolygonFeatureStyle : ISymbologyFeatureStyle
    {
        float LineThickness { get; set; }

        LineDashStyle OutlineStyle { get; set; }
    }

    public interface ISymbologyPointDefaultSetting
    {
        Dictionary<SymbologyOption, ISymbologyPointFeatureStyle> PointStyles { get; }
    }

    public interface ISymbologyPolylineDefaultSetting
    {
        Dictionary<SymbologyOption, ISymbologyPolylineFeatureStyle> PolylineStyles { get; }
    }

    public interface ISymbologyPolygonDefaultSetting
    {
        Dictionary<SymbologyOption, ISymbologyPolygonFeatureStyle> PolygonStyles { get; }
    }

    /// <summary>A named bitmap and where the bitmaps and their display names come from.</summary>
    [Serializable]
    public class SymbologyPointBitmap
    {
        public string BitmapName { get; set; }

        [field: NonSerialized]
        public Func<string, Bitmap> GetResourceBitmap { get; set; }

        public Dictionary<string, string> ResourceBitmapNames { get; set; }
    }

    [Serializable]

    public class SymbologyPointFeatureStyle : ISymbologyPointFeatureStyle
    {
        public Color FillColor { get; set; }

        public Color OutlineColor { get; set; }

        public FeatureType FeatureType { get; set; }

        public int Transparency { get; set; }

        public float PointSize { get; set; }

        public float OutlineThickness { get; set; }

        public PointSymbolType PointStyle { get; set; }

        public SymbolStyle SymbolStyle { get; set; }

        public SymbologyPointBitmap Bitmap { get; set; }
    }

    [Serializable]

    public class SymbologyPolylineFeatureStyle : ISymbologyImagePolylineFeatureStyle
    {
        public Color FillColor { get; set; }

        public Color OutlineColor { get; set; }

        public FeatureType FeatureType { get; set; }

        public int Transparency { get; set; }

        public float LineThickness { get; set; }

        public LineDashStyle LineStyle { get; set; }

        public bool DrawDirectionArrow { get; set; }

        public PositionOfArrow PositionOfArrow { get; set; }

        public List<PositionOfArrow> GetPostionArrowSources { get; set; }

        public SymbolStyle SymbolStyle { get; set; }

        public SymbologyPointBitmap Bitmap { get; set; }
    }

    [Serializable]

    public class SymbologyPolygonFeatureStyle : ISymbologyPolygonFeatureStyle
    {
        public Color FillColor { get; set; }

        public Color OutlineColor { get; set; }

        public FeatureType FeatureType { get; set; }

        public int Transparency { get; set; }

        public float LineThickness { get; set; }

        public LineDashStyle OutlineStyle { get; set; }
    }

    public interface IFeatureFileLayerSymbology : ISymbologyUIControlData
    {
        string Title { get; set; }

        string FileName { get; set; }

        bool IsProjFile { get; set; }

        string Projection { get; set; }

        CustomFeatureFileType FeatureFileType { get; set; }
    }

    public interface IImageLayerSymbology : ISymbologyUIControlData
    {
        string Title { get; set; }

        string FileName { get; set; }

        bool UseWorldFile { get; set; }

        double LowerLeftX { get; set; }

        double LowerLeftY { get; set; }

        double UpperRightX { get; set; }

        double UpperRightY { get; set; }

        bool ShowSymbol { get; set; }
    }

    public interface IMzChartRasterSymbology : ISymbologyUIControlData
    {
        string Title { get; set; }

        string FileName { get; set; }

        int ItemNo { get; set; }

        string CoordinateSystem { get; set; }

        int ZValueUnitEnum { get; set; }

        int MzChartRasterType { get; set; }
    }

    public interface IThinkGeoRasterProps : ISymbologyUIControlData
    {
        string FileName { get; set; }

        CustomThinkGeoRasterType ColorRasterType { get; set; }

        int R { get; set; }

        int G { get; set; }

        int B { get; set; }
    }

    public interface IBackgroundMapProps : ISymbologyUIControlData
    {
        bool MapVisible { get; set; }

        BackgroundMapType MapType { get; set; }

        GoogleMapStyle GoogleMapStyle { get; set; }

        bool ShapeFileColorRamp { get; set; }

        bool MapLegendVisible { get; set; }
    }

    public interface ILegendCollection : ISymbologyUIControlData
    {
        /// <summary>The legend's entries, each with a Name.</summary>
        System.Collections.IList Legends { get; }
    }

    public interface ICustomLabelCollection : ICollection<CustomLabel>, ISymbologyUIControlData
    {
    }

    /// <summary>A text or shape drawn at a map or screen position.</summary>
    [Serializable]
    public class CustomLabel
    {
        public string Text { get; set; }

        public CustomLabelType Type { get; set; }

        public bool Show { get; set; }

        public Font Font { get; set; }

        public float ShapeHeight { get; set; }

        public Image symbol { get; set; }

        public CustomLabelCoordinate Coordinate { get; set; }

        public float X { get; set; }

        public float Y { get; set; }
    }
}
