/*
 * Sets up the symbology tree for a collection-system map. A root node builds a fixed dictionary of
 * layer nodes, keyed by map layer name and each given default styling, then hangs each node under
 * itself or under a boundary-conditions group node. InitBackNodeTree calls
 * InitSystemMapLayerSymbologySetting and uses each node's ParentNode to decide where it goes, so
 * the parent given when a node is built fixes its place in the tree.
 * InitSystemMapLayerNameCatogaryMapping gives the category of each top-level layer name.
 * BuildSubBackNode turns a category and a layer name into a fresh node for layers outside the
 * preset list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.MapView.Interface.Constants;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using ThinkGeo.MapSuite.Core;

namespace LANNOLOR.Welrilio.Symbology.BackNodes
{
    /// <summary>
    /// Root of the collection-system symbology tree; both constructor arguments are passed
    /// unchanged to SymbologyRootNode.
    /// </summary>
    public class SymbologyCsRootNode : SymbologyRootNode
    {
        public SymbologyCsRootNode(IBackNode parentNode, bool isOpenProjectFile = false)
            : base(parentNode, isOpenProjectFile)
        {
        }

        /// <summary>
        /// Builds every preset layer node and returns them keyed by map layer name. Each key equals
        /// the layer name passed as the node's third constructor argument, for example "NodesLayer"
        /// for the Nodes node, so a node can be found by its layer. Basic layers are parented to
        /// this root and tagged CSBasicGISLayers. Boundary layers are parented to the
        /// CSBoundaryOverlays node and start hidden. Each call creates new node instances.
        /// </summary>
        protected override Dictionary<string, ISymbologyBackNode> InitSystemMapLayerSymbologySetting()
        {
            // Dictionary.Add throws on a duplicate key, so each layer name may appear only once
            // below.
            var dict = new Dictionary<string, ISymbologyBackNode>();

            // Base Map Overlays;
            var nodeBackLayer = new SymbologyBackgroundMapNode(this, "BackLayer");
            // The background map node is keyed by the same "BackLayer" name it is given as its
            // layer name.
            dict.Add("BackLayer", nodeBackLayer);

            // Each style lambda acts only when the data it receives is of the expected property
            // type; data of any other type is left as it was. Here every entry in PointStyles gets
            // green fill and outline, point size 4 and outline thickness 1.
            var nodesNode = new SymbologyFeatureNode(this, "Nodes", "NodesLayer", false, (x) =>
              {
                  var fData = x as ProjectBasicPointProperty;
                  if (fData != null)
                  {
                      foreach (var pstyle in fData.PointStyles)
                      {
                          var style = pstyle.Value;
                          style.FillColor = GeoColor.StandardColors.Green.ToColor();
                          style.OutlineColor = GeoColor.StandardColors.Green.ToColor();
                          style.PointSize = 4;
                          style.OutlineThickness = 1;
                      }
                  }
              })
            { LayerCatogary = LayerCatogary.CSBasicGISLayers };
            dict.Add("NodesLayer", nodesNode);

            // Stations use a BlueViolet fill with a DarkRed outline. Load points use BlueViolet
            // for both, so the outline colour is what tells the two point layers apart.
            var stationNode = new SymbologyFeatureNode(this, "Stations", "StationsLayer", false,
                (x) =>
                {
                    var fData = x as ProjectBasicPointProperty;
                    if (fData != null)
                    {
                        foreach (var pstyle in fData.PointStyles)
                        {
                            var style = pstyle.Value;
                            style.FillColor = GeoColor.StandardColors.BlueViolet.ToColor();
                            style.OutlineColor = GeoColor.StandardColors.DarkRed.ToColor();
                            style.PointSize = 4;
                            style.OutlineThickness = 1;
                        }
                    }
                })
            { LayerCatogary = LayerCatogary.CSBasicGISLayers };
            dict.Add("StationsLayer", stationNode);

            var loadpointNode = new SymbologyFeatureNode(this, "Load points", "LoadPointsLayer", false,
                (x) =>
                {
                    var fData = x as ProjectBasicPointProperty;
                    if (fData != null)
                    {
                        foreach (var pstyle in fData.PointStyles)
                        {
                            var style = pstyle.Value;
                            style.FillColor = GeoColor.StandardColors.BlueViolet.ToColor();
                            style.OutlineColor = GeoColor.StandardColors.BlueViolet.ToColor();
                            style.PointSize = 4;
                            style.OutlineThickness = 1;
                        }
                    }
                })
            { LayerCatogary = LayerCatogary.CSBasicGISLayers };
            dict.Add("LoadPointsLayer", loadpointNode);

            // Connection layers first remove the label, overflow sign and surcharge sign entries
            // by key. The recolouring loop then sees only the remaining styles, which get a Bisque
            // fill and thickness 1.
            var loadPointConnNode = new SymbologyFeatureNode(this, "Load point connections", "LoadPointsConnLayer", false,
                (x) =>
                {
                    var lData = x as ProjectBasicPolylineProperty;
                    if (lData != null)
                    {
                        lData.PolylineStyles.Remove(SymbologyOption.LabelStyle);
                        lData.PolylineStyles.Remove(SymbologyOption.OverflowSignStyle);
                        lData.PolylineStyles.Remove(SymbologyOption.SurchargeSignStyle);
                        foreach (var plstyle in lData.PolylineStyles)
                        {
                            var style = plstyle.Value;
                            style.FillColor = GeoColor.StandardColors.Bisque.ToColor();
                            style.LineThickness = 1;
                        }
                    }
                })
            { LayerCatogary = LayerCatogary.CSBasicGISLayers };
            dict.Add("LoadPointsConnLayer", loadPointConnNode);

            // Same removal-then-recolour pattern as load point connections, with DarkSalmon as the
            // line colour.
            var stationConnNode = new SymbologyFeatureNode(this, "Station connections", "StationsConnLayer", false,
                (x) =>
                {
                    var lData = x as ProjectBasicPolylineProperty;
                    if (lData != null)
                    {
                        lData.PolylineStyles.Remove(SymbologyOption.LabelStyle);
                        lData.PolylineStyles.Remove(SymbologyOption.OverflowSignStyle);
                        lData.PolylineStyles.Remove(SymbologyOption.SurchargeSignStyle);
                        foreach (var plstyle in lData.PolylineStyles)
                        {
                            var style = plstyle.Value;
                            style.FillColor = GeoColor.StandardColors.DarkSalmon.ToColor();
                            style.LineThickness = 1;
                        }
                    }
                })
            { LayerCatogary = LayerCatogary.CSBasicGISLayers };
            dict.Add("StationsConnLayer", stationConnNode);

            // Same pattern again for catchment connections, coloured HotPink.
            var catchConnNode = new SymbologyFeatureNode(this, "Catchment connections", "CatchConnsLayer", false,
                (x) =>
                {
                    var lData = x as ProjectBasicPolylineProperty;
                    if (lData != null)
                    {
                        lData.PolylineStyles.Remove(SymbologyOption.LabelStyle);
                        lData.PolylineStyles.Remove(SymbologyOption.OverflowSignStyle);
                        lData.PolylineStyles.Remove(SymbologyOption.SurchargeSignStyle);
                        foreach (var plstyle in lData.PolylineStyles)
                        {
                            var style = plstyle.Value;
                            style.FillColor = GeoColor.StandardColors.HotPink.ToColor();
                            style.LineThickness = 1;
                        }
                    }
                })
            { LayerCatogary = LayerCatogary.CSBasicGISLayers };
            dict.Add("CatchConnsLayer", catchConnNode);

            // One lambda shared by pumps, weirs, valves and orifices, so a change here restyles
            // all four. Every polyline style becomes slate gray, solid and thickness 2.
            Action<IProjectData> actionStructure = (x) =>
                {
                    var lData = x as ProjectBasicPolylineProperty;
                    if (lData != null)
                    {
                        foreach (var plstyle in lData.PolylineStyles)
                        {
                            var style = plstyle.Value;
                            style.FillColor = GeoColor.StandardColors.SlateGray.ToColor();
                            style.LineStyle = LineDashStyle.Solid;
                            style.LineThickness = 2;
                        }
                    }
                };
            var pumpsNode = new SymbologyFeatureNode(this, "Pumps", "PumpsLayer", false, actionStructure)
            { LayerCatogary = LayerCatogary.CSBasicGISLayers };
            // Runs after the node is built, because it reads the node's BackNodeProjectData. It
            // switches image-capable polyline styles to a bitmap symbol named by the given
            // resource string.
            SetStructureImage(pumpsNode, "MOUSE_Pumps");
            dict.Add("PumpsLayer", pumpsNode);

            var weirsNode = new SymbologyFeatureNode(this, "Weirs", "WeirsLayer", false, actionStructure)
            { LayerCatogary = LayerCatogary.CSBasicGISLayers };
            SetStructureImage(weirsNode, "MOUSE_Weirs");
            dict.Add("WeirsLayer", weirsNode);

            var valvesNode = new SymbologyFeatureNode(this, "Valves", "ValvesLayer", false, actionStructure)
            { LayerCatogary = LayerCatogary.CSBasicGISLayers };
            SetStructureImage(valvesNode, "MOUSE_Valves");
            dict.Add("ValvesLayer", valvesNode);

            var orificesNode = new SymbologyFeatureNode(this, "Orifices", "OrificesLayer", false, actionStructure)
            { LayerCatogary = LayerCatogary.CSBasicGISLayers };
            SetStructureImage(orificesNode, "MOUSE_Orifices");
            dict.Add("OrificesLayer", orificesNode);

            // Pipes and canals get Firebrick lines of thickness 1. Unlike the connection layers,
            // no styles are removed, so label and sign styles stay in PolylineStyles.
            var linksNode = new SymbologyFeatureNode(this, "Pipes and canals", "LinksLayer", false,
                (x) =>
                {
                    var lData = x as ProjectBasicPolylineProperty;
                    if (lData != null)
                    {
                        foreach (var plstyle in lData.PolylineStyles)
                        {
                            var style = plstyle.Value;
                            style.FillColor = GeoColor.StandardColors.Firebrick.ToColor();
                            style.LineThickness = 1;
                        }
                    }
                })
            { LayerCatogary = LayerCatogary.CSBasicGISLayers };
            dict.Add("LinksLayer", linksNode);

            // Curb inlets have their own lambda, Fuchsia lines of thickness 3, and also get a
            // bitmap symbol like the structure layers.
            var curbNode = new SymbologyFeatureNode(this, "Curb inlets", "CurbInletLayer", false,
                (x) =>
                {
                    var lData = x as ProjectBasicPolylineProperty;
                    if (lData != null)
                    {
                        foreach (var plstyle in lData.PolylineStyles)
                        {
                            var style = plstyle.Value;
                            style.FillColor = GeoColor.StandardColors.Fuchsia.ToColor();
                            style.LineThickness = 3;
                        }
                    }
                })
            { LayerCatogary = LayerCatogary.CSBasicGISLayers };
            SetStructureImage(curbNode, "MOUSE_Curb_Inlet");
            dict.Add("CurbInletLayer", curbNode);

            // Catchments are polygons: every polygon style gets a LightBlue fill and a SteelBlue
            // outline.
            var catchmentsNode = new SymbologyFeatureNode(this, "Catchments", "CatchmentsLayer", false,
                (x) =>
                {
                    var pData = x as ProjectBasicPolygonProperty;
                    if (pData != null)
                    {
                        foreach (var polystyle in pData.PolygonStyles)
                        {
                            var style = polystyle.Value;
                            style.FillColor = GeoColor.StandardColors.LightBlue.ToColor();
                            style.OutlineColor = GeoColor.StandardColors.SteelBlue.ToColor();
                        }
                    }
                })
            { LayerCatogary = LayerCatogary.CSBasicGISLayers };
            dict.Add("CatchmentsLayer", catchmentsNode);

            // The three boundary lambdas split by geometry. Point data gets an opaque blue made by
            // the RGB overload (red 0, green 0, blue 192), lines get orange at thickness 3, and
            // polygons get yellow at thickness 1. A lambda given data of another geometry does
            // nothing, so each layer must be paired with the lambda for its geometry.
            Action<IProjectData> actionBoundary = (x) =>
                {
                    var pData = x as ProjectBasicPointProperty;
                    if (pData != null)
                    {
                        foreach (var pointstyle in pData.PointStyles)
                        {
                            var style = pointstyle.Value;
                            style.FillColor = Color.FromArgb(0, 0, 192);
                            style.OutlineColor = Color.FromArgb(0, 0, 192);
                        }
                    }
                };
            Action<IProjectData> actionLineBoundary = (x) =>
                {
                    var lData = x as ProjectBasicPolylineProperty;
                    if (lData != null)
                    {
                        foreach (var plstyle in lData.PolylineStyles)
                        {
                            var style = plstyle.Value;
                            style.FillColor = Color.Orange;
                            style.LineThickness = 3;
                        }
                    }
                };
            Action<IProjectData> actionPolygonBoundary = (x) =>
            {
                var pData = x as ProjectBasicPolygonProperty;
                if (pData != null)
                {
                    foreach (var polystyle in pData.PolygonStyles)
                    {
                        var style = polystyle.Value;
                        style.FillColor = Color.Yellow;
                        style.LineThickness = 1f;
                    }
                }
            }; 

            // Hidden group node for the boundary layers. It is added to the dictionary under
            // "CSBoundaryOverlays" so that InitBackNodeTree can find it by that key and attach its
            // children.
            var cSBoundaryNode = new SymbologyBoundaryConditionsNode(this) { IsVisible = false };
            dict.Add("CSBoundaryOverlays", cSBoundaryNode);


            // The parent is cSBoundaryNode, not this root, so InitBackNodeTree attaches this node
            // under the group and not at top level. Boundary layers pass true as the fourth
            // argument, where basic layers pass false. The area-based inputs, rainfall through
            // discharge per PE, use the polygon lambda.
            var boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Rainfall", "boundaryRainfallLayer", true, actionPolygonBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryRainfallLayer", boundaryNode);

            // The boundaryNode variable is reused. Each assignment makes a new node, and the
            // previous one stays reachable through the dictionary entry just added.
            boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Evapo-Transpiration", "boundaryEvapoTransLayer", true, actionPolygonBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryEvapoTransLayer", boundaryNode);

            boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Air Temperature", "boundaryAirTempLayer", true, actionPolygonBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryAirTempLayer", boundaryNode);

            boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Catchment discharge", "boundaryCatchDischargeLayer", true, actionPolygonBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryCatchDischargeLayer", boundaryNode);

            boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Catchment discharge per area", "boundaryCatchDischgAreaLayer", true, actionPolygonBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryCatchDischgAreaLayer", boundaryNode);

            boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Catchment discharge per PE", "boundaryCatchDischgPELayer", true, actionPolygonBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryCatchDischgPELayer", boundaryNode);


            // Load point discharge layers are point-based and use the point lambda.
            boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Load point discharge", "boundaryLoadPointDischarge", true, actionBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryLoadPointDischarge", boundaryNode);

            boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Load point discharge per unit", "boundaryLoadPointDischargePerUnit", true, actionBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryLoadPointDischargePerUnit", boundaryNode);


            boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Inflow to Node", "boundaryInflowToNodeLayer", true, actionBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryInflowToNodeLayer", boundaryNode);

            // Inflow to a link is line-based, so it takes the line lambda while the node inflows
            // take the point lambda.
            boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Inflow to Link", "boundaryInflowToLinkLayer", true, actionLineBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryInflowToLinkLayer", boundaryNode);

            boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Inflow from result file", "boundaryInflowFromResultLayer", true, actionBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryInflowFromResultLayer", boundaryNode);

            boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Outlet water level", "boundaryOutletWLLayer", true, actionBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryOutletWLLayer", boundaryNode);

            boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Exfiltration from node", "boundaryExfiltrationFromNodeLayer", true, actionBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryExfiltrationFromNodeLayer", boundaryNode);

            // Exfiltration from a link likewise uses the line lambda, matching its line geometry.
            boundaryNode = new SymbologyFeatureNode(cSBoundaryNode, "Exfiltration from link", "boundaryExfiltrationFromLinkLayer", true, actionLineBoundary) { IsVisible = false, LayerCatogary = LayerCatogary.BoundaryConditionOverlays };
            dict.Add("boundaryExfiltrationFromLinkLayer", boundaryNode);


            // The dictionary holds the basic layers, the boundary group and its boundary layers,
            // and nothing else.
            return dict;
        }

        /// <summary>
        /// Maps each top-level layer name to its category. The individual boundary layers are not
        /// listed here, only their group "CSBoundaryOverlays". The other names match the keys of
        /// the basic layers built in InitSystemMapLayerSymbologySetting.
        /// </summary>
        protected override Dictionary<string, LayerCatogary> InitSystemMapLayerNameCatogaryMapping()
        {
            var dict = new Dictionary<string, LayerCatogary>
            {
                { "BackLayer", LayerCatogary.BaseMapOverlays },
                { "NodesLayer", LayerCatogary.CSBasicGISLayers },
                { "LinksLayer", LayerCatogary.CSBasicGISLayers },
                { "CurbInletLayer", LayerCatogary.CSBasicGISLayers },
                { "CatchmentsLayer", LayerCatogary.CSBasicGISLayers },
                { "CatchConnsLayer", LayerCatogary.CSBasicGISLayers },
                { "WeirsLayer", LayerCatogary.CSBasicGISLayers },
                { "PumpsLayer", LayerCatogary.CSBasicGISLayers },
                { "ValvesLayer", LayerCatogary.CSBasicGISLayers },
                { "OrificesLayer", LayerCatogary.CSBasicGISLayers },
                { "LoadPointsLayer", LayerCatogary.CSBasicGISLayers },
                { "LoadPointsConnLayer", LayerCatogary.CSBasicGISLayers },
                { "StationsLayer", LayerCatogary.CSBasicGISLayers },
                { "StationsConnLayer", LayerCatogary.CSBasicGISLayers },
                { "CSBoundaryOverlays", LayerCatogary.BoundaryConditionOverlays },
            };

            return dict;
        }

        /// <summary>
        /// Builds the tree in passes over one dictionary. First it attaches the nodes whose parent
        /// is this root, then the children of each group node it finds by key.
        /// </summary>
        protected override void InitBackNodeTree()
        {
            var backNodeDict = this.InitSystemMapLayerSymbologySetting();
            foreach (var backNode in backNodeDict)
            {
                // Only direct children are attached here. CSBoundaryOverlays has this root as its
                // parent and is added in this pass, while its boundary layers point at the group
                // and are skipped.
                if (backNode.Value.ParentNode == this)
                {
                    this.AddSubNode(backNode.Value);
                }
            }

            // The group node is looked up by key, and the result is null when the key is absent.
            var boundarySignalsBackNode = backNodeDict.ContainsKey("CSBoundaryOverlays") ? backNodeDict["CSBoundaryOverlays"] : null;
            foreach (var backNode in backNodeDict)
            {
                // The null test stops the loop from calling AddSubNode on a missing group. With a
                // null group, nodes whose ParentNode is null would otherwise match.
                if (backNode.Value.ParentNode == boundarySignalsBackNode && boundarySignalsBackNode != null)
                {
                    boundarySignalsBackNode.AddSubNode(backNode.Value);
                }
            }

            // Same lookup for a Flooding2DOverlays group. When the key is absent the variable is
            // null and the following loop attaches nothing.
            var flooding2DBackNode = backNodeDict.ContainsKey("Flooding2DOverlays") ? backNodeDict["Flooding2DOverlays"] : null;
            foreach (var backNode in backNodeDict)
            {
                if (backNode.Value.ParentNode == flooding2DBackNode && flooding2DBackNode != null)
                {
                    flooding2DBackNode.AddSubNode(backNode.Value);
                }
            }
        }

        /// <summary>
        /// Creates one node for a given category and layer name, or returns null for any category
        /// not listed and for names that match no case. nodeTitle is used only by the feature-type
        /// branches.
        /// </summary>
        protected override IBackNode BuildSubBackNode(IBackNode parentNode, LayerCatogary catogary, string mapLayerName, string nodeTitle = null)
        {
            IBackNode subNode = null;
            switch (catogary)
            {
                case LayerCatogary.CSBasicGISLayers:
                case LayerCatogary.BoundaryConditionOverlays:
                case LayerCatogary.TimeSeriesFiles:
                    // The boundary group name is checked before the feature-type lookup, so it
                    // yields a group node rather than a feature node.
                    if (mapLayerName == "CSBoundaryOverlays")
                    {
                        subNode = new SymbologyBoundaryConditionsNode(parentNode);
                        break;
                    }

                    // For this name, the break leaves subNode null, so the method returns null.
                    if ("Flooding2DOverlays" == mapLayerName)
                    {
                        break;
                    }

                    // The feature type is derived from the layer name. Types other than Node, Link
                    // and Catchment leave subNode null. Nodes built here get no style lambda,
                    // unlike the preset nodes.
                    var ftype = MapLayerNames.GetFeatureTypeByMapLayerName(mapLayerName);
                    switch (ftype)
                    {
                        case FeatureStyleType.Node:
                            {
                                // A null or empty title falls back to the type name, for example
                                // "Node".
                                var localNodeTitle = string.IsNullOrEmpty(nodeTitle) ? "Node" : nodeTitle;
                                subNode = new SymbologyFeatureNode(parentNode, localNodeTitle, mapLayerName, false);
                            }
                            break;
                        case FeatureStyleType.Link:
                            {
                                var localNodeTitle = string.IsNullOrEmpty(nodeTitle) ? "Link" : nodeTitle;
                                subNode = new SymbologyFeatureNode(parentNode, localNodeTitle, mapLayerName, false);
                            }
                            break;
                        case FeatureStyleType.Catchment:
                            {
                                var localNodeTitle = string.IsNullOrEmpty(nodeTitle) ? "Catchment" : nodeTitle;
                                subNode = new SymbologyFeatureNode(parentNode, localNodeTitle, mapLayerName, false);
                            }
                            break;
                    }
                    break;
                case LayerCatogary.MzChartRaster:
                    subNode = new SymbologyMzChartRasterLayerNode(parentNode);
                    break;
                case LayerCatogary.GeorefMapRaster:
                    subNode = new SymbologyImageLayerNode(parentNode);
                    break;
                case LayerCatogary.AlignmentFile:
                    subNode = new SymbologyFeatureFileLayerNode(parentNode);
                    break;
                case LayerCatogary.TiffRaster:
                    subNode = new SymbologyThinkGeoRasterNode(parentNode);
                    break;
                // Only the CustomLabels, MapConfiguration and Legend names produce a node; any
                // other name in this category returns null.
                case LayerCatogary.BasicMapLayers:
                    if (mapLayerName == "CustomLabels")
                    {
                        subNode = new CustomLabelsNode(parentNode);
                    }
                    else if (mapLayerName == "MapConfiguration")
                    {
                        subNode = new SymbologyMapConfigurationsNode(parentNode);
                    }
                    else if (mapLayerName == "Legend")
                    {
                        subNode = new LegendNode(parentNode);
                    }
                    break;
                case LayerCatogary.BaseMapOverlays:
                    {
                        // The mapLayerName argument is ignored here; a base-map node is always
                        // built for "BackLayer".
                        subNode = new SymbologyBackgroundMapNode(parentNode, "BackLayer");
                    }
                    break;
            }
            return subNode;
        }

        /// <summary>
        /// Gives a structure layer a bitmap symbol by editing the styles already present in the
        /// node's project data.
        /// </summary>
        private void SetStructureImage(SymbologyFeatureNode structureNode, string imageResName)
        {
            var fData = structureNode.BackNodeProjectData as ProjectBasicPolylineProperty;
            // Data that is not a polyline property is left unchanged.
            if (fData == null)
            {
                return;
            }

            foreach (var plstyle in fData.PolylineStyles)
            {
                // Styles that do not implement ISymbologyImagePolylineFeatureStyle are skipped,
                // and the loop goes on to the next one.
                var imgStyle = plstyle.Value as ISymbologyImagePolylineFeatureStyle;
                if (imgStyle != null)
                {
                    imgStyle.SymbolStyle = SymbolStyle.BitmapAsSymbol;
                    imgStyle.Bitmap.BitmapName = imageResName;
                }
            }
        }
    }
}
