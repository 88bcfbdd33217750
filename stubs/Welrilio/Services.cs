// Stand-in for the host services the module looks up (LANNOLOR.Welrilio.ProjectLoaderPFS
// .Interface.Service, SysCommonModule, Navigator, DataModule and MapView interfaces, with the map
// layer names) and the geometry helpers of the host's shared and editor libraries.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LANNOLOR.Welrilio.MapView.Interface.Constants;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.Service
{
    /// <summary>The open project file.</summary>
    public interface IProjectFileOperations
    {
        ProjectRootData ProjectRootNodeData { get; }

        LayoutManager LayoutManager { get; }
    }

    /// <summary>The project's root data.</summary>
    public class ProjectRootData
    {
        public GlobalOptions GlobalOptions { get; } = new GlobalOptions();
    }

    /// <summary>Options of the whole program.</summary>
    public class GlobalOptions
    {
        /// <summary>Editors share one workspace inside the content area.</summary>
        public bool SingleEditorStyle { get; set; }
    }

    /// <summary>Values that modules keep in the layout, by item and property.</summary>
    public class LayoutManager
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void AddItemPropertyValuePair(string item, string property, object value)
        {
            _values[item + "\n" + property] = value;
        }

        /// <summary>Null when nothing is kept under the item and property.</summary>
        public object this[string item, string property]
        {
            get
            {
                object value;
                return _values.TryGetValue(item + "\n" + property, out value) ? value : null;
            }
        }
    }
}

namespace LANNOLOR.Welrilio.SysCommonModule.Interface.Services
{
    /// <summary>The project's modified state.</summary>
    public interface IProjectStatusManager
    {
        void SetModified(bool modified);
    }
}

namespace LANNOLOR.Welrilio.Navigator.Interface.Services
{
    /// <summary>The project's setup data.</summary>
    public interface ISetupDataAccessor
    {
        IProjectData GetBackNodeData(string backNodeId);

        string GetMapProjectionString();
    }
}

namespace LANNOLOR.Welrilio.DataModule.Interface.Services
{
    /// <summary>The model database's tables.</summary>
    public interface IDataTableContainer
    {
        IMUTable this[string tableName] { get; }

        IMUTable GetCSTable(string tableName);

        /// <summary>A domain's codes and their descriptions.</summary>
        Dictionary<int, string> GetDomain(string tableName, string fieldName, string condition);

        IDataSource DataSource { get; }
    }

    /// <summary>The rows' ids and geometries.</summary>
    public interface IDataSource
    {
        IList<string> GetMUIDs(string tableName);

        /// <summary>The row's geometry as WKB; null when it has none.</summary>
        byte[] GetGeometry(string tableName, string muid);
    }

    /// <summary>One table of the model database.</summary>
    public interface IMUTable
    {
        string TableName { get; }

        IColumnDefinitions Columns { get; }

        IRowData GetRow(string muid);

        List<string> GetDistinctStrings(string field, bool sorted);

        List<double?> GetDistinctDoubles(string field, bool sorted);

        List<int?> GetDistinctInts(string field, bool sorted);
    }

    public interface IColumnDefinitions
    {
        int Count { get; }

        IColumnDefinition this[int index] { get; }
    }

    public interface IColumnDefinition
    {
        string Field { get; }

        DbType DbType { get; }

        string EumItemName { get; }

        bool IsDomain { get; }

        bool IsUserDefined { get; }

        bool IsDerived { get; }
    }

    /// <summary>A row's values as text, in column order.</summary>
    public interface IRowData
    {
        string[] Data { get; }
    }
}

namespace LANNOLOR.Welrilio.MapView.Interface.Services
{
    /// <summary>The map's layers.</summary>
    public interface IMapViewLayers
    {
        void ZoomTo(string mapLayerName);

        void PanTo(string mapLayerName);

        /// <summary>The model database table a network layer shows; null for other layers.</summary>
        string GetDbTableNameByLayerName(string mapLayerName);
    }

    /// <summary>The map's selection.</summary>
    public interface IMapViewAccessor
    {
        void ClearNonDbSelection(string mapLayerName, bool refresh);
    }
}

namespace LANNOLOR.Welrilio.MapView.Interface.Interface
{
    /// <summary>Holds the namespace the WD root imports; nothing of it is used.</summary>
    internal static class NamespaceHolder
    {
    }
}

namespace LANNOLOR.Welrilio.MapView.Interface.Constants
{
    /// <summary>The geometry of a layer's features. Names for one geometry share one value.</summary>
    public enum FeatureStyleType
    {
        None = 0,
        Point = 1,
        Node = 1,
        Line = 2,
        Link = 2,
        Polyline = 2,
        Polygon = 3,
        Catchment = 3
    }

    /// <summary>The names of the map's layers.</summary>
    public static class MapLayerNames
    {
        public const string BackLayer = "BackLayer";
        public const string MapConfiguration = "MapConfiguration";
        public const string Legend = "Legend";
        public const string WdJunctionsLayer = "WdJunctionsLayer";
        public const string WdPipesLayer = "WdPipesLayer";
        public const string WdTanksLayer = "WdTanksLayer";
        public const string WdPumpsLayer = "WdPumpsLayer";
        public const string WdValvesLayer = "WdValvesLayer";
        public const string WdDemAllocsLayer = "WdDemAllocsLayer";
        public const string WdDemAllocConnsLayer = "WdDemAllocConnsLayer";
        public const string WdPumpStationsLayer = "WdPumpStationsLayer";
        public const string WdPumpStationConnsLayer = "WdPumpStationConnsLayer";

        private static readonly Dictionary<string, FeatureStyleType> _featureTypes = new Dictionary<string, FeatureStyleType>
        {
            { "NodesLayer", FeatureStyleType.Point },
            { "StationsLayer", FeatureStyleType.Point },
            { "LoadPointsLayer", FeatureStyleType.Point },
            { "LoadPointsConnLayer", FeatureStyleType.Line },
            { "StationsConnLayer", FeatureStyleType.Line },
            { "CatchConnsLayer", FeatureStyleType.Line },
            { "PumpsLayer", FeatureStyleType.Line },
            { "WeirsLayer", FeatureStyleType.Line },
            { "ValvesLayer", FeatureStyleType.Line },
            { "OrificesLayer", FeatureStyleType.Line },
            { "LinksLayer", FeatureStyleType.Line },
            { "CurbInletLayer", FeatureStyleType.Line },
            { "CatchmentsLayer", FeatureStyleType.Polygon },
            { "boundaryRainfallLayer", FeatureStyleType.Polygon },
            { "boundaryEvapoTransLayer", FeatureStyleType.Polygon },
            { "boundaryAirTempLayer", FeatureStyleType.Polygon },
            { "boundaryCatchDischargeLayer", FeatureStyleType.Polygon },
            { "boundaryCatchDischgAreaLayer", FeatureStyleType.Polygon },
            { "boundaryCatchDischgPELayer", FeatureStyleType.Polygon },
            { "boundaryLoadPointDischarge", FeatureStyleType.Point },
            { "boundaryLoadPointDischargePerUnit", FeatureStyleType.Point },
            { "boundaryInflowToNodeLayer", FeatureStyleType.Point },
            { "boundaryInflowToLinkLayer", FeatureStyleType.Line },
            { "boundaryInflowFromResultLayer", FeatureStyleType.Point },
            { "boundaryOutletWLLayer", FeatureStyleType.Point },
            { "boundaryExfiltrationFromNodeLayer", FeatureStyleType.Point },
            { "boundaryExfiltrationFromLinkLayer", FeatureStyleType.Line },
            { WdJunctionsLayer, FeatureStyleType.Point },
            { WdDemAllocsLayer, FeatureStyleType.Point },
            { WdPumpStationsLayer, FeatureStyleType.Point },
            { WdDemAllocConnsLayer, FeatureStyleType.Line },
            { WdPumpStationConnsLayer, FeatureStyleType.Line },
            { WdPumpsLayer, FeatureStyleType.Line },
            { WdValvesLayer, FeatureStyleType.Line },
            { WdTanksLayer, FeatureStyleType.Line },
            { WdPipesLayer, FeatureStyleType.Line }
        };

        /// <summary>The geometry of a layer's features; None for a layer that is not listed.</summary>
        public static FeatureStyleType GetFeatureTypeByMapLayerName(string mapLayerName)
        {
            FeatureStyleType featureType;
            return mapLayerName != null && _featureTypes.TryGetValue(mapLayerName, out featureType) ? featureType : FeatureStyleType.None;
        }
    }
}

namespace LANNOLOR.Welrilio.SharedComponents
{
    /// <summary>Reads geometries from WKB.</summary>
    public static class GeoAPIHelper
    {
        public static PointShape GetPointFromWKB(byte[] wellKnownBinary)
        {
            var point = (Point)new WKBReader().Read(wellKnownBinary);
            return new PointShape(point.X, point.Y);
        }

        /// <summary>The line's vertices in order.</summary>
        public static List<PointShape> GetLinePointsFromWKB(byte[] wellKnownBinary)
        {
            return new WKBReader().Read(wellKnownBinary).Coordinates.Select(c => new PointShape(c.X, c.Y)).ToList();
        }
    }
}

namespace LANNOLOR.Welrilio.DbEditorCommon.EditorControls
{
    /// <summary>Makes the features of network elements, each with its MUID as the shape's id.</summary>
    public static class NetworkElementSchema
    {
        public static Feature GetPointFeature(PointShape point, string muid)
        {
            point.Id = muid;
            return new Feature(point);
        }

        public static Feature GetLineFeature(List<PointShape> points, string muid)
        {
            return new Feature(new LineShape(points) { Id = muid });
        }
    }
}
