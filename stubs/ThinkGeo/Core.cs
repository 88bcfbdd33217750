// Stand-in for the ThinkGeo map library (ThinkGeo.MapSuite.Core): colours, line and point kinds,
// shapes and the shapefile source the module uses. The colours work; the shapes and the shapefile
// source are plain until the export issue.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace ThinkGeo.MapSuite.Core
{
    /// <summary>A colour by its alpha, red, green and blue parts.</summary>
    public class GeoColor
    {
        public GeoColor(byte alpha, byte red, byte green, byte blue)
        {
            AlphaComponent = alpha;
            RedComponent = red;
            GreenComponent = green;
            BlueComponent = blue;
        }

        public byte AlphaComponent { get; private set; }

        public byte RedComponent { get; private set; }

        public byte GreenComponent { get; private set; }

        public byte BlueComponent { get; private set; }

        /// <summary>The standard named colours.</summary>
        public static class StandardColors
        {
            public static GeoColor Bisque { get { return _FromColor(Color.Bisque); } }

            public static GeoColor BlueViolet { get { return _FromColor(Color.BlueViolet); } }

            public static GeoColor DarkRed { get { return _FromColor(Color.DarkRed); } }

            public static GeoColor DarkSalmon { get { return _FromColor(Color.DarkSalmon); } }

            public static GeoColor Firebrick { get { return _FromColor(Color.Firebrick); } }

            public static GeoColor Fuchsia { get { return _FromColor(Color.Fuchsia); } }

            public static GeoColor Green { get { return _FromColor(Color.Green); } }

            public static GeoColor HotPink { get { return _FromColor(Color.HotPink); } }

            public static GeoColor LightBlue { get { return _FromColor(Color.LightBlue); } }

            public static GeoColor SlateGray { get { return _FromColor(Color.SlateGray); } }

            public static GeoColor SteelBlue { get { return _FromColor(Color.SteelBlue); } }

            private static GeoColor _FromColor(Color color)
            {
                return new GeoColor(color.A, color.R, color.G, color.B);
            }
        }
    }

    public enum PointSymbolType
    {
        Circle
    }

    public enum LineDashStyle
    {
        Solid
    }

    public enum ShapeFileType
    {
        Point,
        Polyline,
        Polygon
    }

    public enum DbfColumnType
    {
        Character
    }

    public enum OverwriteMode
    {
        Overwrite
    }

    public enum ShapeFileReadWriteMode
    {
        ReadWrite
    }

    /// <summary>A text column of a shapefile's table.</summary>
    public class DbfColumn
    {
        public DbfColumn(string columnName, DbfColumnType columnType, int length, int decimalLength)
        {
            ColumnName = columnName;
            ColumnType = columnType;
            Length = length;
            DecimalLength = decimalLength;
        }

        public string ColumnName { get; private set; }

        public DbfColumnType ColumnType { get; private set; }

        public int Length { get; private set; }

        public int DecimalLength { get; private set; }
    }

    /// <summary>A geometry with an id.</summary>
    public abstract class BaseShape
    {
        public string Id { get; set; }
    }

    /// <summary>A point.</summary>
    public class PointShape : BaseShape
    {
    }

    /// <summary>A polygon. Reading WKB is plain until the export issue.</summary>
    public class PolygonShape : BaseShape
    {
        public PolygonShape(byte[] wellKnownBinary)
        {
            throw new NotImplementedException("ThinkGeo stand-in: shapes come with the export issue.");
        }
    }

    /// <summary>A shape with its column values.</summary>
    public class Feature
    {
        private readonly BaseShape _shape;

        public Feature(BaseShape shape)
        {
            _shape = shape;
        }

        public BaseShape GetShape()
        {
            return _shape;
        }
    }

    /// <summary>A shapefile being written. Plain until the export issue.</summary>
    public class ShapeFileFeatureSource
    {
        public ShapeFileFeatureSource(string shapePathFileName, ShapeFileReadWriteMode readWriteMode)
        {
        }

        public static void CreateShapeFile(ShapeFileType shapeType, string pathFileName, IEnumerable<DbfColumn> databaseColumns, Encoding encoding, OverwriteMode overwriteMode)
        {
            throw _NotWritten();
        }

        public void Open()
        {
            throw _NotWritten();
        }

        public void BeginTransaction()
        {
            throw _NotWritten();
        }

        public void AddFeature(BaseShape shape, Dictionary<string, string> columnValues)
        {
            throw _NotWritten();
        }

        public void CommitTransaction()
        {
            throw _NotWritten();
        }

        public void Close()
        {
            throw _NotWritten();
        }

        private static Exception _NotWritten()
        {
            return new NotImplementedException("ThinkGeo stand-in: shapefiles come with the export issue.");
        }
    }
}
