/*
 * Builds the symbology settings tree for the water distribution map on top of SymbologyRootNode by
 * overriding its setup hooks. InitSystemMapLayerSymbologySetting creates one node per system map
 * layer, each with a callback that writes preset default colours and sizes into its style data.
 * InitSystemMapLayerNameCatogaryMapping assigns a layer category to each of the same ten layer
 * names, and InitBackNodeTree attaches the preset nodes to this root. BuildSubBackNode is a
 * factory that turns a category and layer name back into a node of the matching type.
 */
using System;
using System.Collections.Generic;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.MapView.Interface.Constants;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using LANNOLOR.Welrilio.Symbology.BackNodes;
using LANNOLOR.Welrilio.MapView.Interface.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.Welrilio.Symbology.WDBackNode
{
    /// <summary>
    /// This class inherits from SymbologyRootNode.
    /// </summary>
    public class SymbologyWdRootNode : SymbologyRootNode
    {
        /// <summary>
        /// SymbologyWdRootNode
        /// </summary>
        /// <param name="parentNode">parentNode</param>
        /// <param name="isOpenProjectFile">isOpenProjectFile</param>
        public SymbologyWdRootNode(IBackNode parentNode, bool isOpenProjectFile = false)
            : base(parentNode, isOpenProjectFile)
        {
            // This assignment runs after the base constructor has returned, so anything the base
            // constructor does happens before SectionName holds this value.
            SectionName = "SymbologyWD";
        }

        /// <summary>
        /// InitSystemMapLayerSymbologySetting
        /// </summary>
        /// <returns>dictionary</returns>
        protected override Dictionary<string, ISymbologyBackNode> InitSystemMapLayerSymbologySetting()
        {
            // Keyed by map layer name; Dictionary.Add throws ArgumentException on a duplicate key,
            // so each layer name may be added only once here.
            var dictionary = new Dictionary<string, ISymbologyBackNode>();
            // Unlike the feature nodes below, the background node gets no LayerCatogary
            // initializer here; the mapping table lists BackLayer as Vector.
            var backgroundMapNode = new SymbologyBackgroundMapNode(this, MapLayerNames.BackLayer);

            dictionary.Add(MapLayerNames.BackLayer, backgroundMapNode);

            // Junction
            var junctionNode = new SymbologyFeatureNode(this, "Junction", MapLayerNames.WdJunctionsLayer, false, x =>
            {
                // The callback receives an IProjectData; the "as" cast yields null for any other
                // style type, and then nothing is changed.
                var style = x as ProjectBasicPointProperty;
                if (style != null)
                {
                    // Every point style in the collection gets the same defaults: green fill and
                    // outline, point size 4 and outline thickness 1.
                    foreach (var kvp in style.PointStyles)
                    {
                        var pointStyle = kvp.Value;

                        pointStyle.FillColor = ThinkGeo.MapSuite.Core.GeoColor.StandardColors.Green.ToColor();
                        pointStyle.OutlineColor = ThinkGeo.MapSuite.Core.GeoColor.StandardColors.Green.ToColor();
                        pointStyle.PointSize = 4f;
                        pointStyle.OutlineThickness = 1f;
                    }
                }
            })
            { LayerCatogary = LayerCatogary.SystemLayer };

            dictionary.Add(MapLayerNames.WdJunctionsLayer, junctionNode);

            //// Demand allocation
            var demAllocNode = new SymbologyFeatureNode(this, "Demand allocation", MapLayerNames.WdDemAllocsLayer, false, x =>
            {
                // Same point defaults as the junction layer; a non-point style is left untouched.
                var style = x as ProjectBasicPointProperty;
                if (style != null)
                {
                    foreach (var kvp in style.PointStyles)
                    {
                        var pointStyle = kvp.Value;

                        pointStyle.FillColor = ThinkGeo.MapSuite.Core.GeoColor.StandardColors.Green.ToColor();
                        pointStyle.OutlineColor = ThinkGeo.MapSuite.Core.GeoColor.StandardColors.Green.ToColor();
                        pointStyle.PointSize = 4f;
                        pointStyle.OutlineThickness = 1f;
                    }
                }
            })
            { LayerCatogary = LayerCatogary.SystemLayer };

            dictionary.Add(MapLayerNames.WdDemAllocsLayer, demAllocNode);

            //// Demand allocation connections
            var demAllocConnNode = new SymbologyFeatureNode(this, "Demand allocation Connection", MapLayerNames.WdDemAllocConnsLayer, false, x =>
            {
                // Connections get Firebrick lines of thickness 2; a style that is not
                // ProjectBasicPolylineProperty is left as is.
                var style = x as ProjectBasicPolylineProperty;
                if (style != null)
                {
                    foreach (var kvp in style.PolylineStyles)
                    {
                        // Only the colour and thickness are set; the dash style keeps its current
                        // value.
                        var polylineStyle = kvp.Value;

                        polylineStyle.FillColor = ThinkGeo.MapSuite.Core.GeoColor.StandardColors.Firebrick.ToColor();
                        polylineStyle.LineThickness = 2f;
                    }
                }
            })
            { LayerCatogary = LayerCatogary.SystemLayer };

            dictionary.Add(MapLayerNames.WdDemAllocConnsLayer, demAllocConnNode);

            //// Pump station connections
            var pumpStationConnNode = new SymbologyFeatureNode(this, "Pump station connection", MapLayerNames.WdPumpStationConnsLayer, false, x =>
            {
                // Identical to the demand allocation connection defaults: Firebrick colour and
                // thickness 2, dash style unchanged.
                var style = x as ProjectBasicPolylineProperty;
                if (style != null)
                {
                    foreach (var kvp in style.PolylineStyles)
                    {
                        var polylineStyle = kvp.Value;

                        polylineStyle.FillColor = ThinkGeo.MapSuite.Core.GeoColor.StandardColors.Firebrick.ToColor();
                        polylineStyle.LineThickness = 2f;
                    }
                }
            })
            { LayerCatogary = LayerCatogary.SystemLayer };

            dictionary.Add(MapLayerNames.WdPumpStationConnsLayer, pumpStationConnNode);

            // One callback instance shared by pumps, valves and tanks. Unlike the other polyline
            // callbacks it also forces a solid dash style, in addition to SlateGray colour and
            // thickness 2.
            var defaultPolylineChanged = new Action<IProjectData>(x =>
            {
                var style = x as ProjectBasicPolylineProperty;
                if (style != null)
                {
                    foreach (var kvp in style.PolylineStyles)
                    {
                        var polylineStyle = kvp.Value;

                        polylineStyle.FillColor = ThinkGeo.MapSuite.Core.GeoColor.StandardColors.SlateGray.ToColor();
                        // Setting LineStyle here means any dash pattern already stored is replaced
                        // with Solid whenever this callback runs.
                        polylineStyle.LineStyle = ThinkGeo.MapSuite.Core.LineDashStyle.Solid;
                        polylineStyle.LineThickness = 2f;
                    }
                }
            });

            // Pumps
            var pumpsNode = new SymbologyFeatureNode(this, "Pumps", MapLayerNames.WdPumpsLayer, false, defaultPolylineChanged) { LayerCatogary = LayerCatogary.SystemLayer };
            // Pumps take the shared SlateGray polyline defaults; if the style passed in is not a
            // polyline property, the callback changes nothing.
            dictionary.Add(MapLayerNames.WdPumpsLayer, pumpsNode);

            //// Valves
            var valvesNode = new SymbologyFeatureNode(this, "Valves", MapLayerNames.WdValvesLayer, false, defaultPolylineChanged) { LayerCatogary = LayerCatogary.SystemLayer };

            // Valves share the same defaults object as pumps, so changing defaultPolylineChanged
            // changes both, and tanks too.
            dictionary.Add(MapLayerNames.WdValvesLayer, valvesNode);

            //// Tank
            var tankNode = new SymbologyFeatureNode(this, "Tanks", MapLayerNames.WdTanksLayer, false, defaultPolylineChanged) { LayerCatogary = LayerCatogary.SystemLayer };

            // Tanks also use the polyline callback; a point-typed style passed to it would fall
            // through the cast and stay unchanged.
            dictionary.Add(MapLayerNames.WdTanksLayer, tankNode);

            //// WdPipes
            var pipeNode = new SymbologyFeatureNode(this, "Pipes", MapLayerNames.WdPipesLayer, false, x =>
            {
                // Pipes use the same Firebrick, thickness 2 defaults as the two connection layers.
                var style = x as ProjectBasicPolylineProperty;
                if (style != null)
                {
                    foreach (var kvp in style.PolylineStyles)
                    {
                        var polylineStyle = kvp.Value;

                        polylineStyle.FillColor = ThinkGeo.MapSuite.Core.GeoColor.StandardColors.Firebrick.ToColor();
                        polylineStyle.LineThickness = 2f;
                    }
                }
            })
            { LayerCatogary = LayerCatogary.SystemLayer };

            dictionary.Add(MapLayerNames.WdPipesLayer, pipeNode);

            //// Pump stations
            var pumpStationNode = new SymbologyFeatureNode(this, "Pump station", MapLayerNames.WdPumpStationsLayer, false, x =>
            {
                // Pump stations use the same green point defaults as junctions and demand
                // allocations.
                var style = x as ProjectBasicPointProperty;
                if (style != null)
                {
                    foreach (var kvp in style.PointStyles)
                    {
                        var pointStyle = kvp.Value;

                        pointStyle.FillColor = ThinkGeo.MapSuite.Core.GeoColor.StandardColors.Green.ToColor();
                        pointStyle.OutlineColor = ThinkGeo.MapSuite.Core.GeoColor.StandardColors.Green.ToColor();
                        pointStyle.PointSize = 4f;
                        pointStyle.OutlineThickness = 1f;
                    }
                }
            })
            { LayerCatogary = LayerCatogary.SystemLayer };

            dictionary.Add(MapLayerNames.WdPumpStationsLayer, pumpStationNode);

            // The returned dictionary holds ten entries, the background plus nine water
            // distribution layers, matching the ten names in the category mapping.
            return dictionary;
        }

        /// <summary>
        /// InitSystemMapLayerNameCatogaryMapping
        /// </summary>
        /// <returns>dictionary</returns>
        protected override Dictionary<string, LayerCatogary> InitSystemMapLayerNameCatogaryMapping()
        {
            // Maplayer name catogary mapping. When new system map layer added, update this method.
            var dictionary = new Dictionary<string, LayerCatogary>
            {
                // Layers
                { MapLayerNames.BackLayer, LayerCatogary.Vector },
                { MapLayerNames.WdJunctionsLayer, LayerCatogary.SystemLayer },
                { MapLayerNames.WdPipesLayer, LayerCatogary.SystemLayer },
                { MapLayerNames.WdTanksLayer, LayerCatogary.SystemLayer },
                { MapLayerNames.WdPumpsLayer, LayerCatogary.SystemLayer },
                { MapLayerNames.WdValvesLayer, LayerCatogary.SystemLayer },
                { MapLayerNames.WdDemAllocsLayer, LayerCatogary.SystemLayer },
                { MapLayerNames.WdDemAllocConnsLayer, LayerCatogary.SystemLayer },
                { MapLayerNames.WdPumpStationsLayer, LayerCatogary.SystemLayer },
                { MapLayerNames.WdPumpStationConnsLayer, LayerCatogary.SystemLayer }
            };

            // When a system layer is added to InitSystemMapLayerSymbologySetting, its name must
            // also be added here, or no category will be found for it.
            return dictionary;
        }

        /// <summary>
        /// Init the back node tree.
        /// </summary>
        protected override void InitBackNodeTree()
        {
            // A new dictionary and new node objects are built on each call, so calling this hook
            // twice would attach a second set of nodes.
            var systemMapLayerSymbology = this.InitSystemMapLayerSymbologySetting();
            
            // Add the system Symbology settings. including common Symbology settings and detail Symbology settings.
            foreach (var kvp in systemMapLayerSymbology)
            {
                // ParentNode is compared by reference; every node built above is given this root
                // as parent, so all ten pass and are added as direct children.
                if (kvp.Value.ParentNode == this)
                {
                    this.AddSubNode(kvp.Value);
                }
            }
        }

        /// <summary>
        /// From Pfs file to construct a back node by catogary.
        /// </summary>
        /// <param name="parentNode">parentNode</param>
        /// <param name="catogary">catogary</param>
        /// <param name="mapLayerName">mapLayerName</param>
        /// <param name="nodeTitle">nodeTitle</param>
        /// <returns>IBackNode</returns>
        protected override IBackNode BuildSubBackNode(IBackNode parentNode, LayerCatogary catogary, string mapLayerName, string nodeTitle = null)
        {
            // Stays null for a category with no case below, a feature type other than point, line
            // or polygon, or a Configurations name that matches none of the three names; callers
            // then get null back.
            IBackNode backNode = null;
            string localNodeTitle;

            switch (catogary)
            {
                case LayerCatogary.SystemLayer:
                case LayerCatogary.MemoryLayer:
                    // The feature type derived from the layer name only chooses the default title.
                    // For a point layer with nodeTitle null or empty the title becomes "Node";
                    // with nodeTitle "Hydrants" that title is kept.
                    var featureType = MapLayerNames.GetFeatureTypeByMapLayerName(mapLayerName);

                    switch (featureType)
                    {
                        case FeatureStyleType.Point:
                            localNodeTitle = string.IsNullOrEmpty(nodeTitle) ? "Node" : nodeTitle;
                            // Nodes rebuilt here get no default-style callback, unlike the preset
                            // nodes created in InitSystemMapLayerSymbologySetting.
                            backNode = new SymbologyFeatureNode(parentNode, localNodeTitle, mapLayerName, false);
                            break;
                        case FeatureStyleType.Line:
                            localNodeTitle = string.IsNullOrEmpty(nodeTitle) ? "Link" : nodeTitle;
                            backNode = new SymbologyFeatureNode(parentNode, localNodeTitle, mapLayerName, false);
                            break;
                        case FeatureStyleType.Polygon:
                            localNodeTitle = string.IsNullOrEmpty(nodeTitle) ? "Catchment" : nodeTitle;
                            backNode = new SymbologyFeatureNode(parentNode, localNodeTitle, mapLayerName, false);
                            break;
                    }

                    break;
                // For this case and the raster, shape file and ThinkGeo raster cases, only the
                // parent is passed; mapLayerName and nodeTitle are not used.
                case LayerCatogary.MikeCChart:
                    backNode = new SymbologyMzChartRasterLayerNode(parentNode);
                    break;
                case LayerCatogary.Raster:
                    backNode = new SymbologyImageLayerNode(parentNode);
                    break;
                case LayerCatogary.ShapeFile:
                    backNode = new SymbologyFeatureFileLayerNode(parentNode);
                    break;
                case LayerCatogary.ThinkGeoRaster:
                    backNode = new SymbologyThinkGeoRasterNode(parentNode);
                    break;
                case LayerCatogary.Configurations:
                    // Ordinal, case-sensitive string equality, so a name that differs only in
                    // letter case gives no node.
                    if (mapLayerName == "CustomLabels")
                    {
                        backNode = new CustomLabelsNode(parentNode);
                    }
                    else if (mapLayerName == MapLayerNames.MapConfiguration)
                    {
                        // The two remaining names come from MapLayerNames constants, and they are
                        // tested only after the CustomLabels literal.
                        backNode = new SymbologyMapConfigurationsNode(parentNode);
                    }
                    else if (mapLayerName == MapLayerNames.Legend)
                    {
                        backNode = new LegendNode(parentNode);
                    }
                    break;
                case LayerCatogary.Vector:
                    // Every Vector entry becomes a background map node bound to BackLayer,
                    // whatever mapLayerName was passed.
                    backNode = new SymbologyBackgroundMapNode(parentNode, MapLayerNames.BackLayer);
                    break;
            }

            return backNode;
        }
    }
}
