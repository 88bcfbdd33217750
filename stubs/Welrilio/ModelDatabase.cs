// Stand-in for the host's model database (LANNOLOR.Welrilio.DataModule): the network tables the
// module reads, over a System.Data.DataSet read from an XML file with inline schema (a sample is
// stubs/Data/ModelDatabase.xml). Column facts (EumItemName, IsDomain, IsUserDefined, IsDerived)
// are column extended properties; a "Geometry" column holds each row's WKT and is no field; the
// DataSet's "MapProjection" property is the project's projection, which the stand-in for the
// setup data accessor (LANNOLOR.Welrilio.Navigator) serves; the "m_Domain" table holds the
// domains' codes and descriptions. Rows are found by their "MUID"; geometries are served as WKB.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using LANNOLOR.Welrilio.DataModule.Interface.Services;
using LANNOLOR.Welrilio.Navigator.Interface.Services;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SetupCommon;
using NetTopologySuite.IO;

namespace LANNOLOR.Welrilio.DataModule
{
    /// <summary>The model database's tables, read from a DataSet XML file.</summary>
    public class DataTableContainer : IDataTableContainer
    {
        private readonly DataSet _dataSet = new DataSet();

        public DataTableContainer(string fileName)
        {
            _dataSet.ReadXml(fileName, XmlReadMode.ReadSchema);
        }

        /// <summary>Null when the database has no such table.</summary>
        public IMUTable this[string tableName]
        {
            get { return _dataSet.Tables.Contains(tableName) ? new MUTable(_dataSet.Tables[tableName]) : null; }
        }

        /// <summary>The projection WKT; null when the database has none.</summary>
        public string MapProjection
        {
            get { return _dataSet.ExtendedProperties["MapProjection"] as string; }
        }

        public IMUTable GetCSTable(string tableName)
        {
            return this[tableName];
        }

        /// <summary>
        /// The codes and descriptions the "m_Domain" table holds for the field, among the rows
        /// the condition (a DataTable filter expression; null for all) selects.
        /// </summary>
        public Dictionary<int, string> GetDomain(string tableName, string fieldName, string condition)
        {
            return _dataSet.Tables["m_Domain"].Select(condition)
                .Where(row => (string)row["TableName"] == tableName && (string)row["FieldName"] == fieldName)
                .ToDictionary(row => (int)row["Code"], row => (string)row["Description"]);
        }

        public IDataSource DataSource
        {
            get { return new DataSource(_dataSet); }
        }
    }

    /// <summary>The rows' MUIDs and geometries.</summary>
    public class DataSource : IDataSource
    {
        private readonly DataSet _dataSet;

        public DataSource(DataSet dataSet)
        {
            _dataSet = dataSet;
        }

        /// <summary>The table's MUIDs in row order.</summary>
        public IList<string> GetMUIDs(string tableName)
        {
            return _dataSet.Tables[tableName].Rows.Cast<DataRow>().Select(row => (string)row["MUID"]).ToList();
        }

        /// <summary>The row's WKT geometry as WKB; null when it has none.</summary>
        public byte[] GetGeometry(string tableName, string muid)
        {
            var wkt = MUTable.Find(_dataSet.Tables[tableName], muid)["Geometry"] as string;
            return string.IsNullOrEmpty(wkt) ? null : new WKBWriter().Write(new WKTReader().Read(wkt));
        }
    }

    /// <summary>The project's setup: its coordinate system is the model database's projection.</summary>
    public class SetupDataAccessor : ISetupDataAccessor
    {
        private readonly DataTableContainer _database;

        public SetupDataAccessor(DataTableContainer database)
        {
            _database = database;
        }

        /// <summary>"CoorSys" gives the coordinate system; other ids null.</summary>
        public IProjectData GetBackNodeData(string backNodeId)
        {
            return backNodeId == "CoorSys" ? new ProjectCoordinateSystemData { MapProjection = GetMapProjectionString() } : null;
        }

        public string GetMapProjectionString()
        {
            return _database.MapProjection;
        }
    }

    /// <summary>One table of the model database.</summary>
    public class MUTable : IMUTable
    {
        private readonly DataTable _table;

        public MUTable(DataTable table)
        {
            _table = table;
        }

        public string TableName
        {
            get { return _table.TableName; }
        }

        /// <summary>Every column but the geometry.</summary>
        public IColumnDefinitions Columns
        {
            get { return new ColumnDefinitions(_Columns()); }
        }

        /// <summary>The row's values as text in the order of Columns; null for an empty value.</summary>
        public IRowData GetRow(string muid)
        {
            var row = Find(_table, muid);
            return new RowData(_Columns().Select(c => row.IsNull(c) ? null : Convert.ToString(row[c], CultureInfo.InvariantCulture)).ToArray());
        }

        /// <summary>The table's row with the MUID.</summary>
        internal static DataRow Find(DataTable table, string muid)
        {
            return table.Rows.Cast<DataRow>().Single(row => (string)row["MUID"] == muid);
        }

        public List<string> GetDistinctStrings(string field, bool sorted)
        {
            return _Distinct(field, sorted, value => value as string);
        }

        public List<double?> GetDistinctDoubles(string field, bool sorted)
        {
            return _Distinct(field, sorted, value => value as double?);
        }

        public List<int?> GetDistinctInts(string field, bool sorted)
        {
            return _Distinct(field, sorted, value => value as int?);
        }

        private List<DataColumn> _Columns()
        {
            return _table.Columns.Cast<DataColumn>().Where(c => c.ColumnName != "Geometry").ToList();
        }

        /// <summary>The field's values without repeats, an empty value (null) included; in order when sorted.</summary>
        private List<T> _Distinct<T>(string field, bool sorted, Func<object, T> convert)
        {
            var values = _table.Rows.Cast<DataRow>().Select(row => convert(row[field])).Distinct();
            return (sorted ? values.OrderBy(value => value) : values).ToList();
        }
    }

    /// <summary>A row's values.</summary>
    public class RowData : IRowData
    {
        public RowData(string[] data)
        {
            Data = data;
        }

        public string[] Data { get; private set; }
    }

    /// <summary>A table's columns.</summary>
    public class ColumnDefinitions : IColumnDefinitions
    {
        private readonly List<DataColumn> _columns;

        public ColumnDefinitions(List<DataColumn> columns)
        {
            _columns = columns;
        }

        public int Count
        {
            get { return _columns.Count; }
        }

        public IColumnDefinition this[int index]
        {
            get { return new ColumnDefinition(_columns[index]); }
        }
    }

    /// <summary>One column: its name, type and the facts kept in its extended properties.</summary>
    public class ColumnDefinition : IColumnDefinition
    {
        private static readonly Dictionary<Type, DbType> _dbTypes = new Dictionary<Type, DbType>
        {
            { typeof(string), DbType.String },
            { typeof(double), DbType.Double },
            { typeof(float), DbType.Single },
            { typeof(int), DbType.Int32 },
            { typeof(short), DbType.Int16 },
            { typeof(long), DbType.Int64 },
            { typeof(bool), DbType.Boolean },
            { typeof(DateTime), DbType.DateTime }
        };

        private readonly DataColumn _column;

        public ColumnDefinition(DataColumn column)
        {
            _column = column;
        }

        public string Field
        {
            get { return _column.ColumnName; }
        }

        public DbType DbType
        {
            get { return _dbTypes[_column.DataType]; }
        }

        public string EumItemName
        {
            get { return _column.ExtendedProperties["EumItemName"] as string; }
        }

        public bool IsDomain
        {
            get { return _IsSet("IsDomain"); }
        }

        public bool IsUserDefined
        {
            get { return _IsSet("IsUserDefined"); }
        }

        public bool IsDerived
        {
            get { return _IsSet("IsDerived"); }
        }

        private bool _IsSet(string fact)
        {
            return "true".Equals(_column.ExtendedProperties[fact] as string, StringComparison.OrdinalIgnoreCase);
        }
    }
}
