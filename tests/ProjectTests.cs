/*
 * Takes a host started by HostUi.Start through close, save and reopen, and checks which tree
 * content, styles, visibility, removability and selection come back. Each test instance gets its
 * own temporary project file. Dispose disposes the host form after each test. The WD root test
 * works on nodes alone, round-tripping them through Host.Sections and Host.RestoreModuleRoot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.MapSuite.UserControls.Symbology;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.Symbology.BackNodes;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using LANNOLOR.Welrilio.Symbology.WDBackNode;
using Symbology.Example;
using Xunit;

namespace Symbology.Tests
{
    /// <summary>A project closed, saved and opened again, its layout, and the WD root.</summary>
    public class ProjectTests : IDisposable
    {
        private readonly Host _host = HostUi.Start(null);
        /// <summary>
        /// GetTempFileName creates an empty file and returns its path, and each test saves its
        /// project there.
        /// </summary>
        private readonly string _projectFile = Path.GetTempFileName();

        public void Dispose()
        {
            // xUnit calls this after each test.
            _host.Form.Dispose();
        }

        [Fact]
        public void CloseEmptiesTheTreeAndDropsPendingEdits()
        {
            HostUi.LeftClick(_host, "Nodes");
            // Changing the size leaves an unapplied edit, which enables Apply.
            HostUi.Find<NumericUpDown>(_host, "numericUpDownSize").Value = 9;
            Assert.True(HostUi.Find<Button>(_host, "buttonApply").Enabled);

            _host.CloseProject();

            Assert.Empty(HostUi.Tree(_host).Nodes);
            // After close, a new project brings back the 15 layers, and the disabled Apply shows
            // the unapplied edit was dropped.
            _host.NewProject();
            Assert.Equal(15, HostUi.Tree(_host).Nodes.Count);
            HostUi.LeftClick(_host, "Nodes");
            Assert.False(HostUi.Find<Button>(_host, "buttonApply").Enabled);
        }

        [Fact]
        public void SaveThenOpenRestoresTheLayersAsSaved()
        {
            HostUi.LeftClick(_host, "Nodes");
            HostUi.Find<NumericUpDown>(_host, "numericUpDownSize").Value = 9;
            HostUi.Check(_host, "Pumps", false);
            var image = HostUi.ImageFile();
            HostUi.AddLayer(_host, CustomerLayerCatogary.ImageLayer, image);
            var root = (IListBackNode)HostUi.Tree(_host).RootNode;
            // With the image appended, the root holds 16. Removing index 14 (the boundary group)
            // leaves the image at 14 and 15 entries. Adding the two nodes at 15 makes 17.
            root.UpdateListBackNode(14, ListNodeChangedAction.Remove, null);
            root.UpdateListBackNode(15, ListNodeChangedAction.Add, new object[] { new List<IBackNode> { new CustomLabelsNode(root), new LegendNode(root) } });

            _host.SaveProject(_projectFile);
            _host.CloseProject();
            _host.OpenProject(_projectFile);

            var titles = HostUi.Tree(_host).Nodes.Cast<TreeNode>().Select(node => node.Text).ToList();
            // 18 = those 17 plus the boundary group, which comes back at the end with its 14
            // overlays after open.
            Assert.Equal(18, titles.Count);
            Assert.Equal(new[] { image, "Custom labels", "Legend", "Boundary Conditions" }, titles.Skip(14));
            Assert.Equal(14, HostUi.Node(_host, "Boundary Conditions").Nodes.Count);
            // The size set without Apply comes back as 9 after save and open.
            Assert.Equal(9F, ((ISymbologyPointDefaultSetting)HostUi.Layer(_host, "Nodes").BackNodeProjectData).PointStyles[SymbologyOption.Simple].PointSize);
            Assert.False(HostUi.Node(_host, "Pumps").Checked);
            Assert.False(HostUi.Layer(_host, "Pumps").IsVisible);
            // The image layer stays removable after the round trip.
            Assert.True(HostUi.CanRemove(_host, HostUi.Layer(_host, image)));
            HostUi.LeftClick(_host, "Custom labels");
            HostUi.Find<Control>(_host, "customLabels");
            HostUi.LeftClick(_host, "Legend");
            HostUi.Find<SymbologyLegendView>(_host, "symbolLegend");
        }

        [Fact]
        public void TheNodeShownAtCloseIsShownAgainAfterOpen()
        {
            // The save comes before the click, so the restored selection is the node shown at
            // close, not something this save wrote.
            _host.SaveProject(_projectFile);
            HostUi.LeftClick(_host, "Pipes and canals");

            _host.CloseProject();
            _host.OpenProject(_projectFile);

            var selected = HostUi.Tree(_host).SelectedNode;
            Assert.Equal("Pipes and canals", selected.Text);
            var editor = HostUi.Find<SymbolSettingView>(_host, "symbolSettingView");
            // The reopened editor edits the selected node's own data object.
            Assert.Same(((ISymbologyBackNode)selected.Tag).BackNodeProjectData, editor.SymbologyProperty);
        }

        [Fact]
        public void WdRootBuildsItsDefaultLayersAndRestoresFromItsSections()
        {
            // The WD root builds 10 default layers.
            var wdRoot = new SymbologyWdRootNode(null);
            var layers = Enumerable.Range(0, wdRoot.GetSubNodeCount()).Select(i => (ISymbologyBackNode)wdRoot.GetSubNode(i)).ToList();
            Assert.Equal(10, layers.Count);
            ((IProjectSymbologyData)layers[1].BackNodeProjectData).Visible = false;

            var restored = new SymbologyWdRootNode(null, true);
            // Built with true and fed the sections of the first root, whose layer 1 was hidden;
            // the names and that hidden state must carry over.
            Host.RestoreModuleRoot(restored, Host.Sections(wdRoot));

            Assert.Equal(layers.Select(layer => layer.MapLayerName), Enumerable.Range(0, restored.GetSubNodeCount()).Select(i => ((ISymbologyBackNode)restored.GetSubNode(i)).MapLayerName));
            Assert.False(((ISymbologyBackNode)restored.GetSubNode(1)).IsVisible);
        }
    }
}
