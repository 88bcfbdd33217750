/*
 * Exercises the symbology layer list of a running example host, with a fresh project of fifteen
 * default root layers per test. Each test drives the tree through HostUi helpers (clicks,
 * context-menu handlers, a built drag-drop event) or calls the ISymbologyDataAccessor service
 * directly. It then checks that the root node, the WinForms tree, the accessor's stored data and
 * the host log all agree. _LastLayer and _AssertOrder read that state back from the root.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.MapSuite.UserControls.Symbology;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.SymbologyCommon;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using LANNOLOR.Welrilio.Symbology.Interface.Services;
using LANNOLOR.Welrilio.Symbology.Services;
using Symbology.Example;
using Xunit;

namespace Symbology.Tests
{
    /// <summary>
    /// Layers added, removed, reordered and shown on the map, from the tree's controls and from
    /// other modules through the data accessor.
    /// </summary>
    public class LayerListTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own host and project.
        /// </summary>
        private readonly Host _host = new Host(null, false);

        public LayerListTests()
        {
            // Fills the root with the 15 default layers; the counts and indexes below (16th layer
            // at index 15, bottom at 14) rest on this.
            _host.NewProject();
        }

        private IBackNode Root
        {
            // Read again from the tree view on each use.
            get { return HostUi.Tree(_host).RootNode; }
        }

        private ISymbologyDataAccessor Accessor
        {
            // The service other modules reach, resolved from the root work item.
            get { return _host.RootWorkItem.Services.Get<ISymbologyDataAccessor>(); }
        }

        [Fact]
        public void AddLayerAppendsAnImageAndAFeatureFileLayer()
        {
            var image = HostUi.ImageFile();

            // The image case is checked through IImageLayerSymbology.FileName and the shapefile
            // case through IFeatureFileLayerSymbology.FileName, picked by the type test below.
            foreach (var added in new[] { Tuple.Create(CustomerLayerCatogary.ImageLayer, image), Tuple.Create(CustomerLayerCatogary.FeatureFileLayer, "roads.shp") })
            {
                HostUi.AddLayer(_host, added.Item1, added.Item2);

                // Added layers are appended, so the root's last sub node is the one just added.
                var node = _LastLayer();
                Assert.Equal(added.Item2, HostUi.Tree(_host).Nodes.Cast<TreeNode>().Last().Text);
                var data = Accessor.GetBackNodeData(node.MapLayerName);
                Assert.Equal(added.Item2, data is IImageLayerSymbology ? ((IImageLayerSymbology)data).FileName : ((IFeatureFileLayerSymbology)data).FileName);
                // Each add must end the log with a settings-modified line naming the new layer's
                // map key.
                Assert.EndsWith("SymbologySettingModified " + node.MapLayerName, HostUi.LastLogLine(_host));
            }
            // 15 default layers plus the two added ones.
            Assert.Equal(17, Root.GetSubNodeCount());
        }

        [Fact]
        public void RemoveLayerTakesAUserLayerOutAndClosesItsSettings()
        {
            Accessor.AddShapeFileLayer("roads.shp", true, null);
            var node = _LastLayer();
            // A default layer such as Nodes cannot be removed; the user-added one can.
            Assert.False(HostUi.CanRemove(_host, HostUi.Layer(_host, "Nodes")));
            Assert.True(HostUi.CanRemove(_host, node));
            HostUi.LeftClick(_host, "roads.shp");
            // The click opens exactly one settings view, which the removal must close.
            Assert.Single(_host.Form.ShellMdiContentWorkspace.SmartParts);

            // Registered before the menu handler runs, so the confirmation box it shows is
            // answered Yes.
            HostUi.Answer("MessageBoxForm", form => HostUi.Click(form, "Yes"));
            HostUi.ContextMenu(_host, node, "removeLayerToolStripMenuItem_Click");

            // Root and tree both go from 16 back to 15.
            Assert.Equal(15, Root.GetSubNodeCount());
            Assert.Equal(15, HostUi.Tree(_host).Nodes.Count);
            Assert.Null(Accessor.GetBackNodeData(node.MapLayerName));
            Assert.Empty(_host.Form.ShellMdiContentWorkspace.SmartParts);
            // The map's selection for the layer is cleared, and the remove event is the final log
            // line.
            Assert.Contains("Map: ClearNonDbSelection " + node.MapLayerName, HostUi.Log(_host));
            Assert.EndsWith("SymbologyRemoveLayerEvent " + node.MapLayerName, HostUi.LastLogLine(_host));
        }

        [Fact]
        public void MovesAndADropReorderTheRootAndTheTreeAlike()
        {
            var weirs = HostUi.Layer(_host, "Weirs");

            // Weirs starts at index 8; top moves it to 0 and bottom to 14, the last of 15.
            HostUi.ContextMenu(_host, weirs, "moveLayerTopToolStripMenuItem_Click");
            _AssertOrder(weirs, 0);
            HostUi.ContextMenu(_host, weirs, "moveLayerToBottomToolStripMenuItem_Click");
            _AssertOrder(weirs, 14);
            var tree = HostUi.Tree(_host);
            var target = HostUi.Node(_host, "Nodes");
            // Where the tree shows the node: Mono's node bounds lag behind a reordering.
            var x = target.Bounds.X + target.Bounds.Width / 2;
            // Scans y from -500 to 499 for the first point the tree maps to the Nodes row, then
            // converts to screen coordinates, the form DragEventArgs carries.
            var drop = tree.PointToScreen(new Point(x, Enumerable.Range(-500, 1000).First(y => tree.GetNodeAt(x, y) == target)));
            // With Weirs at the bottom and Nodes at index 1, dropping Weirs on Nodes puts Weirs at
            // 1 and pushes Nodes to 2.
            HostUi.Handle(_host, "backNodeTreeViewSymbology_DragDrop", tree, new DragEventArgs(new DataObject(HostUi.Node(_host, "Weirs")), 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move));
            _AssertOrder(weirs, 1);
        }

        [Fact]
        public void ZoomToAndPanToReachTheMap()
        {
            // Both handlers act on Nodes, and the map is addressed by its key NodesLayer.
            HostUi.ContextMenu(_host, HostUi.Layer(_host, "Nodes"), "zoomToLayerToolStripMenuItem_Click");
            HostUi.ContextMenu(_host, HostUi.Layer(_host, "Nodes"), "panToLayerToolStripMenuItem_Click");

            Assert.Contains("Map: ZoomTo NodesLayer", HostUi.Log(_host));
            Assert.Contains("Map: PanTo NodesLayer", HostUi.Log(_host));
        }

        [Fact]
        public void DataAccessorServesAndChangesTheLayers()
        {
            // The projection string is stored as given.
            Accessor.AddShapeFileLayer("roads.shp", false, "PROJCS[\"UTM\"]");

            var node = _LastLayer();
            var key = node.MapLayerName;
            // Appended after the 15 defaults, so at index 15.
            Assert.Equal("roads.shp", HostUi.Tree(_host).Nodes[15].Text);
            var data = (IFeatureFileLayerSymbology)Accessor.GetBackNodeData(key);
            Assert.Equal("PROJCS[\"UTM\"]", data.Projection);
            Assert.Same(data, Accessor.GetAllBackNodeData()[key]);
            var order = Accessor.GetLayerOrder();
            // The order maps each top-level key to its map layer names: a single layer to itself,
            // the boundary group to its 14 overlays.
            Assert.Equal(new[] { key }, order.Single(layer => layer.Key == key).Value);
            Assert.Equal(14, order.Single(layer => layer.Key == "CSBoundaryOverlays").Value.Count);

            var newData = new ProjectFeatureFileLayerSymbologyData { NodeKeyName = key, PolylineSymbology = new SymbologyPolylineFeatureStyle() };
            // The stored data is replaced by the very object passed in.
            Accessor.UpdateBackNode(key, newData);
            Assert.Same(newData, Accessor.GetBackNodeData(key));

            var boundary = HostUi.Layer(_host, "Boundary Conditions");
            var rainfall = boundary.GetSubNode(0);
            // Moving index 0 of the 14-overlay group to the bottom puts it at 13, and the tree
            // child's Tag follows.
            Accessor.UpdataListBackNode("CSBoundaryOverlays", 0, ListNodeChangedAction.DownBottom, null);
            Assert.Same(rainfall, boundary.GetSubNode(13));
            Assert.Same(rainfall, HostUi.Node(_host, "Boundary Conditions").Nodes[13].Tag);
        }

        [Fact]
        public void RemovingAGroupWithAnUnnamedLayerUnregistersAllItsLayers()
        {
            // With the first overlay's map name cleared, removing the group must still drop its
            // other layers, such as boundaryEvapoTransLayer.
            var boundary = HostUi.Layer(_host, "Boundary Conditions");
            ((SymbologyBackNodeBase)boundary.GetSubNode(0)).MapLayerName = null;

            ((SymbologyDataAccessor)Accessor).RemoveNodeFromDictionary(boundary);

            Assert.Null(Accessor.GetBackNodeData("boundaryEvapoTransLayer"));
        }

        private ISymbologyBackNode _LastLayer()
        {
            // The root's last sub node, where added layers land.
            return (ISymbologyBackNode)Root.GetSubNode(Root.GetSubNodeCount() - 1);
        }

        /// <summary>The layer is at the index in the root and the tree, whose orders agree, and the map got that order.</summary>
        private void _AssertOrder(ISymbologyBackNode layer, int index)
        {
            // Compared by Tag, so the tree must hold the same node objects in the same order as
            // the root.
            var treeOrder = HostUi.Tree(_host).Nodes.Cast<TreeNode>().Select(n => n.Tag);
            Assert.Equal(Enumerable.Range(0, Root.GetSubNodeCount()).Select(Root.GetSubNode), treeOrder);
            Assert.Same(layer, Root.GetSubNode(index));
            // The order event lists all 15 map layer names, comma-separated, in root order.
            var names = Enumerable.Range(0, 15).Select(i => ((ISymbologyBackNode)Root.GetSubNode(i)).MapLayerName);
            Assert.EndsWith("SymbologyLayerOrderChangedEvent " + string.Join(", ", names), HostUi.LastLogLine(_host));
        }
    }
}
