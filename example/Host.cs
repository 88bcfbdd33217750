using System;
using System.IO;
using System.Windows.Forms;
using LANNOLOR.Welrilio.DataModule;
using LANNOLOR.Welrilio.DataModule.Interface.Services;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.MapView.Interface.Services;
using LANNOLOR.Welrilio.Navigator.Interface.Services;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.Service;
using LANNOLOR.Welrilio.SharedComponents.BackNode;
using LANNOLOR.Welrilio.Symbology.Interface.Services;
using LANNOLOR.Welrilio.SysCommonModule.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Symbology.Example
{
    /// <summary>
    /// The host's part: the root WorkItem with the host's services and workspaces, the Symbology
    /// module loaded into it, and the project events the host raises.
    /// </summary>
    public class Host : IProjectFileOperations
    {
        #region Constructors

        /// <summary>Registers the host's services and workspaces, then builds and loads the module.</summary>
        /// <param name="databaseFile">The model database file; null for the sample.</param>
        /// <param name="singleEditor">Editors share one workspace inside the content area.</param>
        public Host(string databaseFile, bool singleEditor)
        {
            ProjectRootNodeData.GlobalOptions.SingleEditorStyle = singleEditor;
            var database = new DataTableContainer(databaseFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ModelDatabase.xml"));
            Map = new MapViewStandIn(Form.Log);

            RootWorkItem.Services.Add<IProjectFileOperations>(this);
            RootWorkItem.Services.Add<IProjectStatusManager>(Form);
            RootWorkItem.Services.Add<IDataTableContainer>(database);
            RootWorkItem.Services.Add<ISetupDataAccessor>(new SetupDataAccessor(database));
            RootWorkItem.Services.Add<IMapViewLayers>(Map);
            RootWorkItem.Services.Add<IMapViewAccessor>(Map);
            RootWorkItem.Items.Add(Map);
            RootWorkItem.Workspaces.Add(Form.LeftTabWorkspace, "LeftTabWorkspace");
            RootWorkItem.Workspaces.Add(Form.ShellMdiContentWorkspace, "ShellMdiContentWorkspace");
            RootWorkItem.Workspaces.Add(Form.SingleEditorsWorkspace, "SingleEditorsWorkspace");

            RootWorkItem.Items.AddNew<LANNOLOR.Welrilio.Symbology.Module>().Load();
            Form.AddMenuItem("Map", "Add shapefile layer...", _AddShapeFileLayer);
        }

        #endregion Constructors

        #region Properties

        public WorkItem RootWorkItem { get; } = new WorkItem();

        public ShellForm Form { get; } = new ShellForm();

        public MapViewStandIn Map { get; }

        /// <summary>The open project's root; null while no project is open.</summary>
        public ProjectRootBackNode ProjectRoot { get; private set; }

        #endregion Properties

        #region IProjectFileOperations Members

        public ProjectRootData ProjectRootNodeData { get; } = new ProjectRootData();

        public LayoutManager LayoutManager { get; } = new LayoutManager();

        #endregion IProjectFileOperations Members

        #region Project events

        /// <summary>
        /// A new project: the modules hook their roots to the project root, the nodes of the
        /// Symbology tree join the root WorkItem, then the project is announced.
        /// </summary>
        public void NewProject()
        {
            ProjectRoot = new ProjectRootBackNode();
            var args = new OpenOrNewProjectEventArgs { OpenProjectFile = false, RootBackNode = ProjectRoot };
            _Fire("HookModuleToProjectRoot", args);
            _RegisterNodes(ProjectRoot.GetModuleActiveRootBackNode(ProjectFileReaderEnum.Symbology) as IBackNode);
            _Fire("topic://Shell/PreProjcetUpdated", args);
        }

        #endregion Project events

        /// <summary>
        /// Map > Add shapefile layer..., as the map module does it: the file's .prj when it has
        /// one, else the project's projection.
        /// </summary>
        private void _AddShapeFileLayer(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Shapefiles (*.shp)|*.shp" })
            {
                if (ProjectRoot != null && dialog.ShowDialog(Form) == DialogResult.OK)
                {
                    bool useProjFile = File.Exists(Path.ChangeExtension(dialog.FileName, ".prj"));
                    string projection = RootWorkItem.Services.Get<ISetupDataAccessor>().GetMapProjectionString();
                    RootWorkItem.Services.Get<ISymbologyDataAccessor>().AddShapeFileLayer(dialog.FileName, useProjFile, projection);
                }
            }
        }

        private void _Fire(string topic, EventArgs args)
        {
            RootWorkItem.EventTopics[topic].Fire(this, args, RootWorkItem, PublicationScope.Global);
        }

        /// <summary>Adds the node and every node below it to the root WorkItem's items.</summary>
        private void _RegisterNodes(IBackNode node)
        {
            RootWorkItem.Items.Add(node);
            for (int i = 0; i < node.GetSubNodeCount(); i++)
            {
                _RegisterNodes(node.GetSubNode(i));
            }
        }
    }
}
