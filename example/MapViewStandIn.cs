// Stand-in for the host's map view: it draws nothing; it logs each call and each symbology topic
// it receives.
using System;
using System.Collections.Generic;
using System.Linq;
using LANNOLOR.Welrilio.MapView.Interface.Services;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;

namespace Symbology.Example
{
    /// <summary>The map view as the module sees it: its layers and its selection.</summary>
    public class MapViewStandIn : IMapViewLayers, IMapViewAccessor
    {
        /// <summary>
        /// Maps each network map layer name to its model database table, e.g. "PumpsLayer" gives
        /// "msm_Pump"; keys use the default, case-sensitive comparer.
        /// </summary>
        private static readonly Dictionary<string, string> _tableNames = new Dictionary<string, string>
        {
            { "NodesLayer", "msm_Node" },
            { "CatchmentsLayer", "msm_Catchment" },
            { "LinksLayer", "msm_Link" },
            { "CatchConnsLayer", "msm_CatchCon" },
            { "LoadPointsLayer", "msm_LoadPoint" },
            { "LoadPointsConnLayer", "msm_LoadPointConnection" },
            { "StationsLayer", "m_Station" },
            { "StationsConnLayer", "m_StationCon" },
            { "PumpsLayer", "msm_Pump" },
            { "WeirsLayer", "msm_Weir" },
            { "ValvesLayer", "msm_Valve" },
            { "OrificesLayer", "msm_Orifice" },
            { "CurbInletLayer", "msm_CurbInlet" }
        };

        /// <summary>
        /// Every method writes through this without a null check; the host passes its form's Log,
        /// which writes to the console and the log box.
        /// </summary>
        private readonly Action<string> _log;

        public MapViewStandIn(Action<string> log)
        {
            _log = log;
        }

        #region IMapViewLayers Members

        public void ZoomTo(string mapLayerName)
        {
            _log("Map: ZoomTo " + mapLayerName);
        }

        public void PanTo(string mapLayerName)
        {
            _log("Map: PanTo " + mapLayerName);
        }

        /// <summary>The model database table of a network layer; null for any other layer.</summary>
        public string GetDbTableNameByLayerName(string mapLayerName)
        {
            string tableName;
            // Any name not in the table, including one that differs only in case, gives null.
            return _tableNames.TryGetValue(mapLayerName, out tableName) ? tableName : null;
        }

        #endregion IMapViewLayers Members

        #region IMapViewAccessor Members

        /// <summary>
        /// The refresh flag is ignored; only the layer name is logged.
        /// </summary>
        public void ClearNonDbSelection(string mapLayerName, bool refresh)
        {
            _log("Map: ClearNonDbSelection " + mapLayerName);
        }

        #endregion IMapViewAccessor Members

        #region Subscribers

        /// <summary>
        /// These subscriptions are registered when the host adds this object to its root WorkItem's
        /// items. Fire invokes them directly on the caller's thread; the thread option is only
        /// recorded. A null Data throws inside the call, and Fire reports that failure in an
        /// EventTopicException after the other subscribers have run.
        /// </summary>
        [EventSubscription("topic://Symbology/ProjectSymbologyUpdated", ThreadOption.UserInterface)]
        public void OnProjectSymbologyUpdated(object sender, DataEventArgs<Dictionary<string, IProjectData>> e)
        {
            // Logs the map layer names that key the data, joined by ", "; an empty dictionary logs
            // the topic with a trailing space.
            _log("Map: topic://Symbology/ProjectSymbologyUpdated " + string.Join(", ", e.Data.Keys));
        }

        [EventSubscription("topic://Symbology/SymbologySettingModified", ThreadOption.UserInterface)]
        public void OnSymbologySettingModified(object sender, DataEventArgs<Dictionary<string, IProjectData>> e)
        {
            _log("Map: topic://Symbology/SymbologySettingModified " + string.Join(", ", e.Data.Keys));
        }

        [EventSubscription("topic://Symbology/RefreshPalatteClassifyValue", ThreadOption.UserInterface)]
        public void OnRefreshPalatteClassifyValue(object sender, DataEventArgs<Dictionary<string, IProjectData>> e)
        {
            _log("Map: topic://Symbology/RefreshPalatteClassifyValue " + string.Join(", ", e.Data.Keys));
        }

        [EventSubscription("topic://SymbologyViewModule/SymbologyLayerOrderChangedEvent", ThreadOption.UserInterface)]
        public void OnSymbologyLayerOrderChanged(object sender, DataEventArgs<List<KeyValuePair<string, List<string>>>> e)
        {
            // Only each layer's name is logged, in list order; the sub-layer lists are not
            // written.
            _log("Map: topic://SymbologyViewModule/SymbologyLayerOrderChangedEvent " + string.Join(", ", e.Data.Select(layer => layer.Key)));
        }

        [EventSubscription("topic://SymbologyViewModule/SymbologyRemoveLayerEvent", ThreadOption.UserInterface)]
        public void OnSymbologyRemoveLayer(object sender, DataEventArgs<Dictionary<string, IProjectData>> e)
        {
            _log("Map: topic://SymbologyViewModule/SymbologyRemoveLayerEvent " + string.Join(", ", e.Data.Keys));
        }

        #endregion Subscribers
    }
}
