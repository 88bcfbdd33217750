/*
 * Checks what the example host does when built and on NewProject. The accessor service is
 * registered, and the tree view is placed in the left tab. The tree, the accessor and the
 * published styles are filled. The settings view goes to the MDI or the single-editor workspace by
 * the host flag, and a group without a view opens nothing. StylesListener records the dictionary
 * the module publishes on its project-symbology topic.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANNOLOR.MapSuite.UserControls.Symbology;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using LANNOLOR.Welrilio.Symbology.Interface.Services;
using LANNOLOR.Welrilio.Symbology.UserControls;
using LANNOLOR.Welrilio.Symbology.Views.SymbologySettingView;
using LANNOLOR.Welrilio.Symbology.Views.SymbologyTreeView;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Symbology.Example;
using Xunit;

namespace Symbology.Tests
{
    /// <summary>
    /// The module loaded, a new project shown and a layer selected, as the example host does it.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void LoadRegistersTheDataAccessorAndShowsTheTree()
        {
            // Building the host alone loads the module; no project is created here.
            var host = new Host(null, false);

            Assert.NotNull(host.RootWorkItem.Services.Get<ISymbologyDataAccessor>());
            Assert.IsType<SymbologyTreeView>(Assert.Single(host.Form.LeftTabWorkspace.SmartParts));
            Assert.Equal("Layers and symbols", host.Form.LeftTabWorkspace.TabPages[0].Text);
        }

        [Fact]
        public void NewProjectFillsTheTreeTheDataAccessorAndTheMap()
        {
            var host = new Host(null, false);
            var listener = new StylesListener();
            // Added before NewProject, so the event broker has wired its subscription when the
            // styles are published.
            host.RootWorkItem.Items.Add(listener);

            host.NewProject();

            var tree = HostUi.Tree(host);
            Assert.Equal(15, tree.Nodes.Count);
            // Nodes starts visible and the boundary group hidden.
            Assert.True(tree.Nodes[1].Checked);
            Assert.False(tree.Nodes[14].Checked);
            var accessor = host.RootWorkItem.Services.Get<ISymbologyDataAccessor>();
            var nodesData = accessor.GetBackNodeData("NodesLayer");
            Assert.Same(((ISymbologyBackNode)tree.Nodes[1].Tag).BackNodeProjectData, nodesData);
            // xUnit compares the two dictionaries by their entries.
            Assert.Equal(accessor.GetAllBackNodeData(), listener.Styles);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ClickOnALayerOpensItsSettings(bool singleEditor)
        {
            // The second argument selects the single-editor workspace.
            var host = new Host(null, singleEditor);
            host.NewProject();

            HostUi.LeftClick(host, "Nodes");

            var content = host.Form.ShellMdiContentWorkspace;
            var view = Assert.IsType<SymbologySettingView>(Assert.Single(singleEditor ? host.Form.SingleEditorsWorkspace.SmartParts : content.SmartParts));
            if (singleEditor)
            {
                // In single-editor mode that workspace is itself the only part in the MDI
                // workspace, under a tab titled "Symbology settings".
                Assert.Same(host.Form.SingleEditorsWorkspace, Assert.Single(content.SmartParts));
                Assert.Equal("Symbology settings", content.TabPages[0].Text);
            }
            Assert.Equal("Nodes", view.Controls.Find("labelNodeTitle", true).Single().Text);
            var editor = Assert.IsType<SymbolSettingView>(view.Controls.Find("symbolSettingView", true).Single());
            HostUi.LeftClick(host, "Pumps");
            // Selecting another layer disposes the previous editor.
            Assert.True(editor.IsDisposed);
        }

        [Fact]
        public void ClickOnAGroupWithoutViewOpensNothing()
        {
            var host = new Host(null, false);
            host.NewProject();

            HostUi.LeftClick(host, "Boundary Conditions");

            // The boundary group has no settings view, so the content workspace stays empty.
            Assert.Empty(host.Form.ShellMdiContentWorkspace.SmartParts);
        }

        /// <summary>Collects the styles the module announces for a project.</summary>
        public class StylesListener
        {
            public Dictionary<string, IProjectData> Styles { get; private set; }

            /// <summary>
            /// ThreadOption.UserInterface has the broker call this on the UI thread.
            /// </summary>
            [EventSubscription("topic://Symbology/ProjectSymbologyUpdated", ThreadOption.UserInterface)]
            public void OnProjectSymbologyUpdated(object sender, DataEventArgs<Dictionary<string, IProjectData>> e)
            {
                // Replaced on each publish and null until the first one.
                Styles = e.Data;
            }
        }
    }
}
