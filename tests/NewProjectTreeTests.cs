/*
 * Builds a CS symbology root on its own, with no host, and checks the defaults it creates. These
 * are fifteen layers in fixed order, a boundary group whose 14 overlays are all hidden, the node
 * point styles, the pump bitmap styles and the flat style dictionary over all nodes. The assembly
 * attribute in this file turns off parallel execution for the whole test assembly, so test classes
 * run one at a time.
 */
using System.Drawing;
using System.Linq;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;
using LANNOLOR.Welrilio.Symbology.BackNodes;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using ThinkGeo.MapSuite.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Symbology.Tests
{
    /// <summary>
    /// A new project's symbology root builds the default layers.
    /// </summary>
    public class NewProjectTreeTests
    {
        [Fact]
        public void NewCsRootBuildsTheDefaultLayersWithTheirStyles()
        {
            // Built with a null argument, so only the node's own defaults are in play.
            var root = new SymbologyCsRootNode(null);

            var layers = Enumerable.Range(0, root.GetSubNodeCount()).Select(i => (ISymbologyBackNode)root.GetSubNode(i)).ToList();
            Assert.Equal(new[]
            {
                "BackLayer", "NodesLayer", "StationsLayer", "LoadPointsLayer", "LoadPointsConnLayer", "StationsConnLayer",
                "CatchConnsLayer", "PumpsLayer", "WeirsLayer", "ValvesLayer", "OrificesLayer", "LinksLayer",
                "CurbInletLayer", "CatchmentsLayer", "CSBoundaryOverlays"
            }, layers.Select(x => x.MapLayerName));
            Assert.Equal("Symbology_2", layers[1].NodeSectionName);

            var boundaries = layers[14];
            Assert.Equal(14, boundaries.GetSubNodeCount());
            // The group is hidden, and so is each overlay, both by IsVisible and by ShowSymbol.
            Assert.False(boundaries.IsVisible);
            for (var i = 0; i < boundaries.GetSubNodeCount(); i++)
            {
                var overlay = (ISymbologyBackNode)boundaries.GetSubNode(i);
                Assert.False(overlay.IsVisible);
                Assert.False(((ProjectBasicSymbolPropertyBase)overlay.BackNodeProjectData).ShowSymbol);
            }

            var nodeStyles = ((ProjectBasicPointProperty)layers[1].BackNodeProjectData).PointStyles.Values;
            // Nodes gets four point styles, all green with size 4.
            Assert.Equal(4, nodeStyles.Count);
            Assert.All(nodeStyles, x =>
            {
                Assert.Equal(GeoColor.StandardColors.Green.ToColor(), x.FillColor);
                Assert.Equal(4f, x.PointSize);
            });

            var pumpStyles = ((ProjectBasicPolylineProperty)layers[7].BackNodeProjectData).PolylineStyles.Values.Cast<ISymbologyImagePolylineFeatureStyle>();
            Assert.All(pumpStyles, x =>
            {
                Assert.Equal(SymbolStyle.BitmapAsSymbol, x.SymbolStyle);
                Assert.Equal("MOUSE_Pumps", x.Bitmap.BitmapName);
                // The bitmap resource loaded by that name must be 16 by 16 pixels.
                Assert.Equal(new Size(16, 16), x.Bitmap.GetResourceBitmap(x.Bitmap.BitmapName).Size);
            });

            var styles = root.GetNodesGeoStyle();
            // 29 = the 15 top-level layers plus the 14 boundary overlays, keyed by map layer name.
            Assert.Equal(29, styles.Count);
            // The dictionary holds the nodes' own data objects, not copies.
            Assert.Same(layers[1].BackNodeProjectData, styles["NodesLayer"]);
            Assert.Same(boundaries.GetSubNode(0).BackNodeProjectData, styles["boundaryRainfallLayer"]);
        }
    }
}
