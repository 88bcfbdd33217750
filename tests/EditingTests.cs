/*
 * Each test gets a host with a new project in a shown window and acts as a user would through
 * HostUi: clicking and checking tree nodes, setting the setting view's controls, firing a shell
 * event topic. It then checks the layer's project data, the editor's controls, the tree, the
 * window title and the last log line. Custom labels and legend nodes are built here and handed
 * straight to the setting view, without going through the tree.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.SymbologyCommon;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.Symbology.BackNodes;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using LANNOLOR.Welrilio.Symbology.Views.SymbologySettingView;
using Microsoft.Practices.CompositeUI.EventBroker;
using Symbology.Example;
using Xunit;

namespace Symbology.Tests
{
    /// <summary>
    /// A layer's visibility from the tree, and the editors of network layers, the background map,
    /// custom labels and the legend, in the example host's shown window.
    /// </summary>
    public class EditingTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own host on the sample
        /// database (null) with a fresh project.
        /// </summary>
        private readonly Host _host = HostUi.Start(null);

        public void Dispose()
        {
            // Only this host is closed here, so a test that starts a second host must dispose that
            // host itself.
            _host.Form.Dispose();
        }

        [Fact]
        public void TreeCheckboxSetsVisibilityInDataEditorAndMap()
        {
            // The click opens Nodes in the setting view, so the checkbox asserted below is the one
            // on the Nodes editor.
            HostUi.LeftClick(_host, "Nodes");

            HostUi.Check(_host, "Nodes", false);

            Assert.False(_Data("Nodes").Visible);
            Assert.False(HostUi.Find<CheckBox>(_host, "checkBoxShowSymbol").Checked);
            Assert.EndsWith("SymbologySettingModified NodesLayer", HostUi.LastLogLine(_host));

            // Checking the group node by mouse should check and show every child overlay; the log
            // line then has 15 comma-separated parts, one more than the 14 overlays.
            HostUi.Check(_host, "Boundary Conditions", true);

            var overlays = HostUi.Node(_host, "Boundary Conditions").Nodes.Cast<TreeNode>().ToList();
            Assert.Equal(14, overlays.Count(overlay => overlay.Checked && ((IProjectSymbologyData)((ISymbologyBackNode)overlay.Tag).BackNodeProjectData).Visible));
            Assert.Equal(15, HostUi.LastLogLine(_host).Split(',').Length);
        }

        [Fact]
        public void ClassifyingNodesByAFieldBuildsItsClasses()
        {
            HostUi.LeftClick(_host, "Nodes");
            // The classify field combo is used only after Unique is chosen. The class list is read
            // once, so the later assertions rely on it being updated in place rather than
            // replaced.
            HostUi.Find<ComboBox>(_host, "comboBoxSymbologyType").SelectedItem = "Unique";
            var classifyField = HostUi.Find<ComboBox>(_host, "comboBoxClassifyField");
            var classes = ((ISymbologyCategorySettings)_Data("Nodes")).SpecifiedSymbols;

            // Classifying by a plain text field should give one class for each distinct value.
            classifyField.SelectedItem = "Description";
            Assert.Equal(new[] { "Inlet", "Junction", "Outlet" }, classes.Select(c => c.Description));

            // TypeNo is a domain field, so the classes take the domain's descriptions in domain
            // order (Manhole before Basin), not sorted. The same names appear as child nodes in
            // the tree, and the window title is marked modified.
            classifyField.SelectedItem = "TypeNo";
            var domain = new[] { "Manhole", "Basin", "Outlet", "Storage" };
            Assert.Equal(domain, classes.Select(c => c.Description));
            Assert.Equal(domain, HostUi.Node(_host, "Nodes").Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.EndsWith("(modified)", _host.Form.Text);

            // Apply is what writes the SymbologySettingModified line for the layer to the log.
            HostUi.Find<Button>(_host, "buttonApply").PerformClick();
            Assert.EndsWith("SymbologySettingModified NodesLayer", HostUi.LastLogLine(_host));

            // On the connection layers, the show-symbol and label checkboxes should be disabled.
            foreach (var connections in new[] { "Catchment connections", "Load point connections", "Station connections" })
            {
                HostUi.LeftClick(_host, connections);
                Assert.False(HostUi.Find<CheckBox>(_host, "checkBoxShowSymbol").Enabled);
                Assert.False(HostUi.Find<CheckBox>(_host, "checkBoxLabelVisible").Enabled);
            }
        }

        [Fact]
        public void ANewProjectUpdateKeepsTheIconsAndClassesOfTheTree()
        {
            HostUi.LeftClick(_host, "Nodes");
            HostUi.Find<ComboBox>(_host, "comboBoxSymbologyType").SelectedItem = "Unique";
            HostUi.Find<ComboBox>(_host, "comboBoxClassifyField").SelectedItem = "Description";

            // The update is fired with the same root node. The three Description classes must
            // survive it, and the Pumps node's image key must still be in the tree's image list.
            var args = new OpenOrNewProjectEventArgs { RootBackNode = _host.ProjectRoot };
            _host.RootWorkItem.EventTopics["topic://Shell/PreProjcetUpdated"].Fire(_host, args, _host.RootWorkItem, PublicationScope.Global);

            Assert.Equal(3, HostUi.Node(_host, "Nodes").Nodes.Count);
            Assert.True(HostUi.Tree(_host).ImageList.Images.ContainsKey(HostUi.Node(_host, "Pumps").ImageKey));
        }

        [Fact]
        public void BackgroundMapIsLockedToNoneWithoutAProjectionAndStoresTheChosenMap()
        {
            // LocalDatabase swaps the map projection for a local one, so only None may be chosen
            // as background map.
            var local = HostUi.Start(HostUi.LocalDatabase());
            HostUi.LeftClick(local, "Background map");
            Assert.True(HostUi.Find<RadioButton>(local, "rbNone").Checked);
            Assert.False(HostUi.Find<RadioButton>(local, "rbGoogleMap").Enabled);
            Assert.False(HostUi.Find<RadioButton>(local, "rbShapeFile").Enabled);
            local.Form.Dispose();

            HostUi.LeftClick(_host, "Background map");
            // Before Apply, the data should already hold the last choice made, Google map.
            HostUi.Find<RadioButton>(_host, "rbShapeFile").Checked = true;
            HostUi.Find<RadioButton>(_host, "rbGoogleMap").Checked = true;

            Assert.Equal(BackgroundMapType.GoogleMap, ((IBackgroundMapProps)_Data("Background map")).MapType);
            HostUi.Find<Button>(_host, "buttonApply").PerformClick();
            Assert.EndsWith("SymbologySettingModified BackLayer", HostUi.LastLogLine(_host));
        }

        [Fact]
        public void CustomLabelsAndLegendEditorsChangeTheirNodes()
        {
            var labels = _TwoCustomLabels();
            var list = HostUi.Find<ListBox>(_host, "listBoxLegends");
            list.SelectedIndex = 0;
            HostUi.Find<TextBox>(_host, "textBoxText").Text = "Pump station";
            // Text that does not parse leaves X at its previous value, 100.
            HostUi.Find<TextBox>(_host, "tbX").Text = "abc";
            Assert.Equal(100F, labels.First().X);
            HostUi.Find<TextBox>(_host, "tbX").Text = "12";
            HostUi.Find<RadioButton>(_host, "radioButtonTypeShape").Checked = true;
            HostUi.Find<RadioButton>(_host, "radioButtonScreen").Checked = true;
            Assert.True(HostUi.Find<Panel>(_host, "panelShape").Enabled);
            Assert.False(HostUi.Find<Panel>(_host, "panelText").Enabled);
            // Moving to the second label reloads the text box with its text, so Delete removes the
            // second label and only the edited first one remains.
            list.SelectedIndex = 1;
            Assert.Equal("New Label", HostUi.Find<TextBox>(_host, "textBoxText").Text);
            HostUi.Find<Button>(_host, "buttonDelete").PerformClick();

            var label = labels.Single();
            // The first label keeps every edit: the text, X parsed from "12", and the shape type
            // and screen coordinate from the radio buttons.
            Assert.Equal(new object[] { "Pump station", 12F, CustomLabelType.Shape, CustomLabelCoordinate.Screen }, new object[] { label.Text, label.X, label.Type, label.Coordinate });

            // The legend editor writes the typed name into the first legend of the node's
            // collection.
            var legendNode = new LegendNode(null);
            _SettingView().SetBackNode(legendNode);
            HostUi.Find<TextBox>(_host, "textBoxName").Text = "Manhole cover";
            Assert.Equal("Manhole cover", ((ProjectLegendCollection)legendNode.BackNodeProjectData).Legends[0].Name);
        }

        [Fact]
        public void CustomLabelCoordinatesAreShownInTheCultureTheyAreReadIn()
        {
            var culture = CultureInfo.CurrentCulture;
            // In de-DE the decimal separator is a comma. Selecting the other label and coming back
            // reloads tbY from the label, which checks both the parsing and the display. The
            // finally block restores the thread's culture even when an assertion fails.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var labels = _TwoCustomLabels();
                var list = HostUi.Find<ListBox>(_host, "listBoxLegends");
                list.SelectedIndex = 0;
                HostUi.Find<TextBox>(_host, "tbY").Text = "12,5";
                list.SelectedIndex = 1;
                list.SelectedIndex = 0;

                Assert.Equal(12.5F, labels.First().Y);
                Assert.Equal("12,5", HostUi.Find<TextBox>(_host, "tbY").Text);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        private SymbologySettingView _SettingView()
        {
            // The setting view is the first smart part of the MDI content workspace.
            return (SymbologySettingView)_host.Form.ShellMdiContentWorkspace.SmartParts[0];
        }

        /// <summary>The custom labels editor, shown for a new collection to which the user adds two labels.</summary>
        private ProjectCustomLabelCollection _TwoCustomLabels()
        {
            // Clicking Nodes first puts the setting view on screen; SetBackNode then swaps in a
            // custom labels node that is not in the tree. Each Add press adds one label to the
            // collection.
            HostUi.LeftClick(_host, "Nodes");
            var labels = new ProjectCustomLabelCollection { NodeKeyName = "CustomLabels", NodeTitle = "Custom labels", LayerCatogary = LayerCatogary.CustomLabels };
            _SettingView().SetBackNode(new CustomLabelsNode(null) { BackNodeProjectData = labels });
            HostUi.Find<Button>(_host, "buttonAdd").PerformClick();
            HostUi.Find<Button>(_host, "buttonAdd").PerformClick();
            return labels;
        }

        /// <summary>
        /// The data is cast further in tests to check settings interfaces such as category or
        /// background map properties.
        /// </summary>
        private IProjectSymbologyData _Data(string title)
        {
            return (IProjectSymbologyData)HostUi.Layer(_host, title).BackNodeProjectData;
        }
    }
}
