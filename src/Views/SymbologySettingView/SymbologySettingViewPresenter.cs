/*
 * Presenter for a symbology settings view. It holds the back node for the layer being edited,
 * keeps one pending project-data entry per map layer name that callers fill, read and clear, and
 * marks the project modified when geo properties change. It also gives category and label settings
 * objects callbacks that map the node's key name to a database table, list that table's field
 * names filtered by column type, and gather distinct values or domain descriptions for one field.
 * ViewBackNode must be set before those callbacks run, because they read it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.DataModule.Interface.Services;
using LANNOLOR.Welrilio.SysCommonModule.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;

namespace LANNOLOR.Welrilio.Symbology.Views.SymbologySettingView {

    public class SymbologySettingViewPresenter : Presenter<ISymbologySettingView> {
        public override void OnViewReady() {
            base.OnViewReady();
        }

        public override void OnCloseView() {
            CloseView();
        }

        /// <summary>
        /// Pending edits keyed by MapLayerName; each value is whatever BackNodeProjectData returned
        /// at the last AddModifiedNodes call for that layer, so a layer never has more than one
        /// entry.
        /// </summary>
        private Dictionary<string, IProjectData> _modifiedGeoStyle = new Dictionary<string, IProjectData>();

        private ISymbologyBackNode _backNode;
        private bool _isModified;
        private IDataTableContainer _dbContainer;

        public bool TreeNodeDataModified {
            get { return _isModified; }
            set {
                if (_isModified != value)
                    _isModified = value;
            }
        }

        /// <summary>
        /// The node whose layer this view edits. Every table lookup below starts from its
        /// BackNodeProjectData.NodeKeyName, read when the lookup runs rather than when callbacks
        /// are wired.
        /// </summary>
        public ISymbologyBackNode ViewBackNode {
            get { return _backNode; }
            set {
                if (_backNode != value) {
                    _backNode = value;                    
                }
            }
        }

        /// <summary>
        /// Filled by CompositeUI service injection. Only GetClassifyFieldValuesFunction uses this
        /// field; the field-list methods fetch IDataTableContainer from WorkItem.Services on each
        /// call instead.
        /// </summary>
        [ServiceDependency]
        public IDataTableContainer DBContainerService {
            set {
                _dbContainer = value;
            }
        }

        /// <summary>
        /// The status manager is looked up on every call; if none is registered the call does
        /// nothing and raises no error.
        /// </summary>
        public void SetProjectFileModified(bool bModified = true) {
            IProjectStatusManager service = WorkItem.Services.Get<IProjectStatusManager>();
            if (null != service) {
                service.SetModified(bModified);
            }
        }

        /// <summary>
        /// Does nothing while no back node is set. Otherwise it inserts or overwrites: calling it
        /// twice for layer "A" leaves Count at 1, with the value from the second call.
        /// </summary>
        public void AddModifiedNodes() {
                if (_backNode != null) {
                    if (!_modifiedGeoStyle.ContainsKey(_backNode.MapLayerName)) //add/update geostyle if update symbology in pop window.
                        _modifiedGeoStyle.Add(_backNode.MapLayerName, _backNode.BackNodeProjectData);
                    else  
                        _modifiedGeoStyle[_backNode.MapLayerName] = _backNode.BackNodeProjectData;
                    }            
        }

        public void ClearModifiedNodesDictionary() {
            _modifiedGeoStyle.Clear();
        }

        /// <summary>
        /// True once at least one layer has been recorded since the last Clear, whether from
        /// ClearModifiedNodesDictionary or project closing.
        /// </summary>
        public bool IsGeoStyleDirty {
            get { return _modifiedGeoStyle.Count > 0; }
        }

        /// <summary>
        /// Returns the presenter's own dictionary, not a copy, so a caller that adds or removes
        /// entries changes IsGeoStyleDirty and what later callers see.
        /// </summary>
        public Dictionary<string, IProjectData> GetModifiedGeoStyle() {
            return _modifiedGeoStyle;
        }

        /// <summary>
        /// Runs on the UI thread. It re-sends the current back node to the view and flags the
        /// project file modified, but it does not record the layer in the pending dictionary; that
        /// still needs AddModifiedNodes.
        /// </summary>
        [EventSubscription("topic://Symbology/GeoPropertiesModified", ThreadOption.UserInterface)]
        public void OnSymbologyTreeNodeContextMenuModified(object sender, EventArgs eventArgs) {
            View.SetBackNode(_backNode);
            SetProjectFileModified(true);
        }


        /// <summary>
        /// Drops all pending layer entries when the project closes, so edits recorded for one
        /// project are not reported as dirty after another is opened.
        /// </summary>
        [EventSubscription("topic://Shell/ProjectClosing", ThreadOption.UserInterface)]
        public void OnProjectClosing(object sender, EventArgs e) {
            _modifiedGeoStyle.Clear();
        }

        /// <summary>
        /// True for the listed DbType values, which include Boolean and Time besides the integer
        /// types. Single is also listed, but GetClassifyFieldValuesFunction tests for Double and
        /// Single first, so a Single column never reaches its integer branch.
        /// </summary>
        private bool _IsIntTypeField(DbType dbType) {
            bool res = false;
            switch (dbType) {
                case (DbType.Byte):
                case (DbType.Boolean):
                case (DbType.Int16):
                case (DbType.Int32):
                case (DbType.Int64):
                case (DbType.SByte):
                case (DbType.Single):
                case (DbType.Time):
                case (DbType.UInt16):
                case (DbType.UInt32):
                case (DbType.UInt64):
                    res = true;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Only Double and Single count here. Integer columns are therefore not offered for
        /// VARIABLE or ATTRIBUTE symbology.
        /// </summary>
        private bool _IsNumericField(DbType dbType) {
            bool res = false;
            switch (dbType) {
                case (DbType.Double):
                case (DbType.Single):
                    res = true; break;
            }
            return res;
        }

        /// <summary>
        /// A geo field is recognised only by an exact match of EumItemName with one of three fixed
        /// names. Such columns are left out of every field list below.
        /// </summary>
        private bool _IsGeoField(IColumnDefinition column) {
            return column.EumItemName == "eumIGeographicalCoordinate" || column.EumItemName == "eumIGeoDeviation"
                || column.EumItemName == "eumICatchmentArea";
        }

        /// <summary>
        /// Collects the non-geo Double or Single columns with a non-empty Field, using the field
        /// name as both key and value. The SortedDictionary orders the names, and the returned
        /// Dictionary is filled in that sorted order. Two columns with the same Field would make
        /// Add throw ArgumentException.
        /// </summary>
        private Dictionary<string, string> _GetNumericFields(IColumnDefinitions columns) {
            SortedDictionary<string, string> ordDic = new SortedDictionary<string, string>();
            for (int i = 0; i < columns.Count; i++) {
                var fieldName = columns[i].Field;
                if (!string.IsNullOrEmpty(fieldName) && !_IsGeoField(columns[i]) && _IsNumericField(columns[i].DbType)) {
                    ordDic.Add(fieldName, fieldName);
                }
            }
            return new Dictionary<string, string>(ordDic);
        }

        /// <summary>
        /// Same as _GetNumericFields, except that it keeps every non-geo column whatever its
        /// DbType. Empty or null field names are skipped, and a repeated name throws on Add.
        /// </summary>
        private Dictionary<string, string> _GetAllFields(IColumnDefinitions columns) {
            SortedDictionary<string, string> ordDic = new SortedDictionary<string, string>();
            for (int i = 0; i < columns.Count; i++) {
                if (!_IsGeoField(columns[i])) {
                    var field = columns[i].Field;
                    if (!string.IsNullOrEmpty(field)) {
                        ordDic.Add(field, field);
                    }
                }
            }
            return new Dictionary<string, string>(ordDic);
        }

        /// <summary>
        /// Field list for labels. It returns an empty dictionary when the container service is
        /// missing, when the project data is not ISymbologyCategorySettings (a failed cast gives
        /// null, so the 'is' test is false), or when the key name has no table below. _backNode
        /// itself must not be null.
        /// </summary>
        private Dictionary<string, string> _GetAllFields() {
            Dictionary<string, string> res = new Dictionary<string, string>();
            IProjectSymbologyData pData = _backNode.BackNodeProjectData as IProjectSymbologyData;
            var dbContainer = WorkItem.Services.Get<IDataTableContainer>();
            if (dbContainer != null && pData is ISymbologyCategorySettings) {
                IColumnDefinitions columnDef = null;
                // Maps thirteen layer key names to table names. The same mapping is repeated in
                // _GetAllFieldsBySymbologyType and GetClassifyFieldValuesFunction, so a new layer
                // has to be added in all three to appear everywhere.
                switch (pData.NodeKeyName) {
                    case "NodesLayer":
                        columnDef = dbContainer.GetCSTable("msm_Node").Columns;
                        break;
                    case "CatchmentsLayer":
                        columnDef = dbContainer.GetCSTable("msm_Catchment").Columns;
                        break;
                    case "LinksLayer":
                        columnDef = dbContainer.GetCSTable("msm_Link").Columns;
                        break;
                    case "CatchConnsLayer":
                        columnDef = dbContainer.GetCSTable("msm_CatchCon").Columns;
                        break;
                    case "LoadPointsLayer":
                        columnDef = dbContainer.GetCSTable("msm_LoadPoint").Columns;
                        break;
                    case "LoadPointsConnLayer":
                        columnDef = dbContainer.GetCSTable("msm_LoadPointConnection").Columns;
                        break;                    
                    case "StationsLayer":
                        columnDef = dbContainer.GetCSTable("m_Station").Columns;
                        break;
                    case "StationsConnLayer":
                        columnDef = dbContainer.GetCSTable("m_StationCon").Columns;
                        break;                    
                    case "PumpsLayer":
                        columnDef = dbContainer.GetCSTable("msm_Pump").Columns;
                        break;
                    case "WeirsLayer":
                        columnDef = dbContainer.GetCSTable("msm_Weir").Columns;
                        break;
                    case "ValvesLayer":
                        columnDef = dbContainer.GetCSTable("msm_Valve").Columns;
                        break;
                    case "OrificesLayer":
                        columnDef = dbContainer.GetCSTable("msm_Orifice").Columns;
                        break;
                    case "CurbInletLayer":
                        columnDef = dbContainer.GetCSTable("msm_CurbInlet").Columns;
                        break;
                }
                // columnDef stays null when NodeKeyName matches no case, which leaves the empty
                // result.
                if (columnDef != null) {
                    res = _GetAllFields(columnDef);
                }
            }
            return res;
        }

        /// <summary>
        /// Callback that lists the fields a classification may use. With a known table, SINGLE
        /// gives an empty list, VARIABLE and ATTRIBUTE give only Double or Single columns, and
        /// CATEGORY gives every non-geo column. Any other option also falls through to the empty
        /// list. For example, an INT column on the links table appears for CATEGORY but not for
        /// VARIABLE.
        /// </summary>
        private Dictionary<string, string> _GetAllFieldsBySymbologyType(SymbologyOption symbologyType) {
            Dictionary<string, string> res = new Dictionary<string, string>();
            IProjectSymbologyData pData = _backNode.BackNodeProjectData as IProjectSymbologyData;
            var dbContainer = WorkItem.Services.Get<IDataTableContainer>();
            if (dbContainer != null && pData is ISymbologyCategorySettings) {
                IColumnDefinitions columnDef = null;
                switch (pData.NodeKeyName) {
                    case "NodesLayer":
                        columnDef = dbContainer.GetCSTable("msm_Node").Columns;
                        break;
                    case "CatchmentsLayer":
                        columnDef = dbContainer.GetCSTable("msm_Catchment").Columns;
                        break;
                    case "LinksLayer":
                        columnDef = dbContainer.GetCSTable("msm_Link").Columns;
                        break;
                    case "CatchConnsLayer":
                        columnDef = dbContainer.GetCSTable("msm_CatchCon").Columns;
                        break;
                    case "LoadPointsLayer":
                        columnDef = dbContainer.GetCSTable("msm_LoadPoint").Columns;
                        break;
                    case "LoadPointsConnLayer":
                        columnDef = dbContainer.GetCSTable("msm_LoadPointConnection").Columns;
                        break;                    
                    case "StationsLayer":
                        columnDef = dbContainer.GetCSTable("m_Station").Columns;
                        break;
                    case "StationsConnLayer":
                        columnDef = dbContainer.GetCSTable("m_StationCon").Columns;
                        break;
                    case "PumpsLayer":
                        columnDef = dbContainer.GetCSTable("msm_Pump").Columns;
                        break;
                    case "WeirsLayer":
                        columnDef = dbContainer.GetCSTable("msm_Weir").Columns;
                        break;
                    case "ValvesLayer":
                        columnDef = dbContainer.GetCSTable("msm_Valve").Columns;
                        break;
                    case "OrificesLayer":
                        columnDef = dbContainer.GetCSTable("msm_Orifice").Columns;
                        break;
                    case "CurbInletLayer":
                        columnDef = dbContainer.GetCSTable("msm_CurbInlet").Columns;
                        break;                    
                }
                if (columnDef != null) {
                    // The type filter runs only after a table is found, so an unknown layer
                    // returns empty for every option.
                    switch (symbologyType) {
                        case (SymbologyOption.SINGLE):
                            break;
                        case (SymbologyOption.VARIABLE):
                        case (SymbologyOption.ATTRIBUTE):
                            res = _GetNumericFields(columnDef);
                            break;
                        case (SymbologyOption.CATEGORY):
                            res = _GetAllFields(columnDef);
                            break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Linear scan that returns the first column whose Field equals the name by exact,
        /// case-sensitive string comparison, or null when none does.
        /// </summary>
        private IColumnDefinition _FindColumnDefine(IColumnDefinitions columns, string field) {            
            IColumnDefinition res  = null;
            for(int i=0; i< columns.Count; i++) {
                IColumnDefinition define = columns[i];
                if (define.Field == field) {
                    res = define;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Callback that describes the values of one field. It returns null when the node data is
        /// not IProjectSymbologyData, the field name is empty, no container was injected, the layer
        /// has no table, the column is missing, or the column type falls into none of the three
        /// branches. Each FieldValuesDescriptions entry maps a value's text to its display text.
        /// </summary>
        private FieldValueType GetClassifyFieldValuesFunction(string field) {            
            FieldValueType res = null;
            var pData = ViewBackNode.BackNodeProjectData as IProjectSymbologyData;
            // Unlike the field-list methods, this uses the injected _dbContainer, so it needs
            // DBContainerService to have been set.
            if (pData != null && !string.IsNullOrEmpty(field) && _dbContainer!= null) {                
                IMUTable table = null;
                switch (pData.NodeKeyName) {
                    case "NodesLayer":
                        table = _dbContainer.GetCSTable("msm_Node");
                        break;
                    case "CatchmentsLayer":
                        table = _dbContainer.GetCSTable("msm_Catchment");
                        break;
                    case "LinksLayer":
                        table = _dbContainer.GetCSTable("msm_Link");
                        break;
                    case "CatchConnsLayer":
                        table = _dbContainer.GetCSTable("msm_CatchCon");
                        break;
                    case "LoadPointsLayer":
                        table = _dbContainer.GetCSTable("msm_LoadPoint");
                        break;
                    case "LoadPointsConnLayer":
                        table = _dbContainer.GetCSTable("msm_LoadPointConnection");
                        break;                    
                    case "StationsLayer":
                        table = _dbContainer.GetCSTable("m_Station");
                        break;
                    case "StationsConnLayer":
                        table = _dbContainer.GetCSTable("m_StationCon");
                        break;                    
                    case "PumpsLayer":
                        table = _dbContainer.GetCSTable("msm_Pump");
                        break;
                    case "WeirsLayer":
                        table = _dbContainer.GetCSTable("msm_Weir");
                        break;
                    case "ValvesLayer":
                        table = _dbContainer.GetCSTable("msm_Valve");
                        break;
                    case "OrificesLayer":
                        table = _dbContainer.GetCSTable("msm_Orifice");
                        break;
                    case "CurbInletLayer":
                        table = _dbContainer.GetCSTable("msm_CurbInlet");
                        break;
                }
                if (table != null) {
                    var tableColDefine = _FindColumnDefine(table.Columns, field);                    
                    if (tableColDefine != null) {
                        // Text columns take their distinct values from the table, and null or
                        // empty strings are skipped. The false flag matches the plain-value case;
                        // only the domain branch passes true.
                        if (tableColDefine.DbType == DbType.String || tableColDefine.DbType == DbType.AnsiString) {
                            res = new FieldValueType(typeof(string), false);
                            var lstStrVals = table.GetDistinctStrings(field, true);                            
                            lstStrVals.ForEach(x => {
                                if (!string.IsNullOrEmpty(x)) {
                                    res.FieldValuesDescriptions.Add(x, x);
                                }
                            });
                        }
                        else if (tableColDefine.DbType == DbType.Double || tableColDefine.DbType == DbType.Single) {
                            res = new FieldValueType(typeof(double), false);
                            var lstDbVals = table.GetDistinctDoubles(field, true);
                            lstDbVals.ForEach(x => {
                                if (x != null) {
                                    res.FieldValuesDescriptions.Add(x.ToString(), x.ToString());
                                }
                            });
                        } else if (_IsIntTypeField(tableColDefine.DbType)) {
                            // For a domain column the descriptions come from the container's
                            // domain for this table and field: each key's text maps to its value's
                            // text, and the FieldValueType flag is true. For example, a domain
                            // entry 1 with value "Open" adds key "1" with description "Open".
                            if (tableColDefine.IsDomain) {
                                res = new FieldValueType(typeof(int), true);
                                var domain = _dbContainer.GetDomain(table.TableName, tableColDefine.Field, null);
                                foreach (var kvp in domain) {
                                    res.FieldValuesDescriptions.Add(kvp.Key.ToString(), kvp.Value.ToString());
                                }

                            }
                            else {
                                // Integer-like columns that are not domains list their distinct
                                // non-null values, each used as both key and description.
                                res = new FieldValueType(typeof(int), false);
                                var lstIntVals = table.GetDistinctInts(field, true);
                                lstIntVals.ForEach(x => {
                                    if (x != null) {
                                        res.FieldValuesDescriptions.Add(x.ToString(), x.ToString());
                                    }
                                });
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Wires this presenter into a settings object. The object may implement both interfaces,
        /// and each part is handled on its own. The category delegates are invoked later and read
        /// the back node current at that time. The label field list is instead computed once, now,
        /// so it reflects the back node at this call and needs _backNode set first.
        /// </summary>
        public void SetClassifyFieldValueFunction(ISymbologyUIControlData data) {
            var categoryData = data as ISymbologyCategorySettings;
            if (categoryData != null) {
                categoryData.GetFieldValueTypeFromName = GetClassifyFieldValuesFunction;
                categoryData.GetAllFieldsForClassify = _GetAllFieldsBySymbologyType;
            }
            var labelData = data as ISymbologyLabel;
            if (labelData != null) {
                labelData.AllLabelFieldsDescription = _GetAllFields();
            }
        }

        [EventSubscription("topic://SymbologyViewModule/SymbologyRemoveLayerEvent", ThreadOption.UserInterface)]
        public void OnSymbologyRemoveLayerEvent(object sender, DataEventArgs<Dictionary<string, IProjectData>> args) {
            // The removed layers are keyed by MapLayerName. Closing the view here does not remove
            // that layer's pending entry.
            if (ViewBackNode != null && args.Data.ContainsKey(ViewBackNode.MapLayerName)) {
                CloseView();
            }
        }
    }
}
