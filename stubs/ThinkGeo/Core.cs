// Stand-in for the ThinkGeo map library (ThinkGeo.MapSuite.Core): colours, line and point kinds,
// shapes and the shapefile source the module uses. Shapes hold NetTopologySuite geometries, and
// the shapefile source writes through NetTopologySuite.IO.Esri.Shapefile.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;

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

        /// <summary>The shape as a NetTopologySuite geometry, which the shapefile writer takes.</summary>
        internal abstract Geometry ToGeometry();
    }

    /// <summary>A point.</summary>
    public class PointShape : BaseShape
    {
        public PointShape(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        internal override Geometry ToGeometry()
        {
            return new NetTopologySuite.Geometries.Point(X, Y);
        }
    }

    /// <summary>A line through its points.</summary>
    public class LineShape : BaseShape
    {
        private readonly List<PointShape> _points;

        public LineShape(IEnumerable<PointShape> points)
        {
            _points = points.ToList();
        }

        internal override Geometry ToGeometry()
        {
            return new LineString(_points.Select(p => new Coordinate(p.X, p.Y)).ToArray());
        }
    }

    /// <summary>A polygon, read from its well-known binary.</summary>
    public class PolygonShape : BaseShape
    {
        private readonly Geometry _polygon;

        public PolygonShape(byte[] wellKnownBinary)
        {
            _polygon = new WKBReader().Read(wellKnownBinary);
        }

        internal override Geometry ToGeometry()
        {
            return _polygon;
        }
    }

    /// <summary>A shape with its column values.</summary>
    public class Feature
    {
        /// <summary>
        /// This stub's feature keeps only the shape, while ThinkGeo's Feature also carries an id
        /// and a dictionary of column values, so code that needs a feature's values or id gets
        /// nothing of them here.
        /// </summary>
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

    /// <summary>
    /// A shapefile opened for editing. Open reads its kind, columns and features; the features a
    /// transaction adds reach the file when it is committed, which rewrites the file with them.
    /// </summary>
    public class ShapeFileFeatureSource
    {
        private static readonly Dictionary<ShapeFileType, ShapeType> _shapeTypes = new Dictionary<ShapeFileType, ShapeType>
        {
            { ShapeFileType.Point, ShapeType.Point },
            { ShapeFileType.Polyline, ShapeType.PolyLine },
            { ShapeFileType.Polygon, ShapeType.Polygon }
        };

        private readonly string _shapePathFileName;

        private ShapefileWriterOptions _options;

        private List<IFeature> _features;

        private List<IFeature> _transaction;

        /// <summary>
        /// ThinkGeo keeps the read-write mode and lets a source be edited only in ReadWrite mode;
        /// this stub ignores the argument, which gives the same result because ReadWrite is the one
        /// value its enum offers.
        /// </summary>
        public ShapeFileFeatureSource(string shapePathFileName, ShapeFileReadWriteMode readWriteMode)
        {
            _shapePathFileName = shapePathFileName;
        }

        /// <summary>Writes an empty shapefile (.shp, .shx, .dbf) of the kind with the text columns.</summary>
        public static void CreateShapeFile(ShapeFileType shapeType, string pathFileName, IEnumerable<DbfColumn> databaseColumns, Encoding encoding, OverwriteMode overwriteMode)
        {
            var fields = databaseColumns.Select(c => (DbfField)new DbfCharacterField(c.ColumnName, c.Length)).ToArray();
            using (Shapefile.OpenWrite(pathFileName, new ShapefileWriterOptions(_shapeTypes[shapeType], fields) { Encoding = encoding }))
            {
            }
        }

        public void Open()
        {
            using (var reader = Shapefile.OpenRead(_shapePathFileName))
            {
                _options = new ShapefileWriterOptions(reader);
                _features = reader.Cast<IFeature>().ToList();
            }
        }

        public void BeginTransaction()
        {
            _transaction = new List<IFeature>();
        }

        /// <summary>Adds the shape with its values by column name to the transaction.</summary>
        public void AddFeature(BaseShape shape, Dictionary<string, string> columnValues)
        {
            var attributes = new AttributesTable();
            foreach (var columnValue in columnValues)
            {
                attributes.Add(columnValue.Key, columnValue.Value);
            }
            _transaction.Add(new NetTopologySuite.Features.Feature(shape.ToGeometry(), attributes));
        }

        public void CommitTransaction()
        {
            _features.AddRange(_transaction);
            _transaction = null;
            using (var writer = Shapefile.OpenWrite(_shapePathFileName, _options))
            {
                writer.Write(_features);
            }
        }

        public void Close()
        {
            _options = null;
            _features = null;
        }
    }
}
