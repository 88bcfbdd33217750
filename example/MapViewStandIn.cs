// Stand-in for the host's map view: it draws nothing; it logs each call and each symbology topic
// it receives.
using System;
using System.Collections.Generic;
using LANNOLOR.Welrilio.MapView.Interface.Services;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;

namespace Symbology.Example
{
    /// <summary>The map view as the module sees it: its layers and its selection.</summary>
    public class MapViewStandIn : IMapViewLayers, IMapViewAccessor
    {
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

        public string GetDbTableNameByLayerName(string mapLayerName)
        {
            throw new NotImplementedException("Map stand-in: layer tables come with the layer list issue.");
        }

        #endregion IMapViewLayers Members

        #region IMapViewAccessor Members

        public void ClearNonDbSelection(string mapLayerName, bool refresh)
        {
            _log("Map: ClearNonDbSelection " + mapLayerName);
        }

        #endregion IMapViewAccessor Members

        #region Subscribers

        [EventSubscription("topic://Symbology/ProjectSymbologyUpdated", ThreadOption.UserInterface)]
        public void OnProjectSymbologyUpdated(object sender, DataEventArgs<Dictionary<string, IProjectData>> e)
        {
            _log("Map: topic://Symbology/ProjectSymbologyUpdated " + string.Join(", ", e.Data.Keys));
        }

        #endregion Subscribers
    }
}
