using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using LANNOLOR.Welrilio.DataModule;
using LANNOLOR.Welrilio.DataModule.Interface.Services;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.MapView.Interface.Services;
using LANNOLOR.Welrilio.Navigator.Interface.Services;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.Service;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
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
            Form.AddMenuItem("Project", "New", (sender, e) => { _CloseOpenProject(); NewProject(); });
            Form.AddMenuItem("Project", "Open...", _OpenProject);
            Form.AddMenuItem("Project", "Save...", _SaveProject);
            Form.AddMenuItem("Project", "Close", (sender, e) => _CloseOpenProject());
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
            _StartProject(null);
        }

        /// <summary>
        /// Closes the project: the modules save their layout, then hear of the closing; the
        /// project's nodes leave the root WorkItem.
        /// </summary>
        public void CloseProject()
        {
            _Fire("topic://Shell/ProjectItemsLayoutRestoreOrSave", new EventArgs<bool>(false));
            _Fire("topic://Shell/ProjectClosing", EventArgs.Empty);
            _ForEachNode(_ModuleRoot, node => RootWorkItem.Items.Remove(node));
            ProjectRoot = null;
            Form.SetModified(false);
        }

        /// <summary>Writes the Symbology tree's sections to the file, the host's project file stand-in.</summary>
        public void SaveProject(string projectFile)
        {
            using (var stream = File.Create(projectFile))
            {
                new BinaryFormatter().Serialize(stream, Sections(_ModuleRoot));
            }
            Form.SetModified(false);
        }

        /// <summary>
        /// Opens a saved project: the modules hook their roots for an opened file, the Symbology
        /// tree is restored from the file's sections and joins the root WorkItem, the project is
        /// announced and the layout restored.
        /// </summary>
        public void OpenProject(string projectFile)
        {
            Dictionary<string, IProjectData> sections;
            using (var stream = File.OpenRead(projectFile))
            {
                sections = (Dictionary<string, IProjectData>)new BinaryFormatter().Deserialize(stream);
            }
            _StartProject(sections);
            _Fire("topic://Shell/ProjectItemsLayoutRestoreOrSave", new EventArgs<bool>(true));
        }

        /// <summary>Each node's data by its section name, the module root's included.</summary>
        public static Dictionary<string, IProjectData> Sections(IBackNode moduleRoot)
        {
            var sections = new Dictionary<string, IProjectData>();
            _ForEachNode(moduleRoot, node => sections[node.NodeSectionName] = node.BackNodeProjectData);
            return sections;
        }

        /// <summary>
        /// Restores a module root from saved sections as the host's project loader does: the root
        /// gets a copy of them (the restore clears what it is given), then each node from the root
        /// down its saved data, which makes a list node rebuild its children; last the layers the
        /// sections lack are added.
        /// </summary>
        public static void RestoreModuleRoot(IModuleRootBackNode moduleRoot, Dictionary<string, IProjectData> sections)
        {
            moduleRoot.SetNodesData(new Dictionary<string, IProjectData>(sections));
            _ForEachNode((IBackNode)moduleRoot, node =>
            {
                IProjectData data;
                if (sections.TryGetValue(node.NodeSectionName, out data))
                {
                    node.BackNodeProjectData = data;
                }
            });
            moduleRoot.CheckVersionOfNodes();
        }

        #endregion Project events

        #region Menu commands

        private const string _ProjectFilter = "Symbology projects (*.symbology)|*.symbology";

        private void _CloseOpenProject()
        {
            if (ProjectRoot != null)
            {
                CloseProject();
            }
        }

        /// <summary>Project > Open...: the chosen project replaces the open one.</summary>
        private void _OpenProject(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = _ProjectFilter })
            {
                if (dialog.ShowDialog(Form) == DialogResult.OK)
                {
                    _CloseOpenProject();
                    OpenProject(dialog.FileName);
                }
            }
        }

        private void _SaveProject(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = _ProjectFilter })
            {
                if (ProjectRoot != null && dialog.ShowDialog(Form) == DialogResult.OK)
                {
                    SaveProject(dialog.FileName);
                }
            }
        }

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

        #endregion Menu commands

        /// <summary>
        /// The modules hook their roots to a new project root, the Symbology tree is restored
        /// from the saved sections (none for a new project), its nodes join the root WorkItem,
        /// then the project is announced.
        /// </summary>
        private void _StartProject(Dictionary<string, IProjectData> sections)
        {
            ProjectRoot = new ProjectRootBackNode();
            var args = new OpenOrNewProjectEventArgs { OpenProjectFile = sections != null, RootBackNode = ProjectRoot };
            _Fire("HookModuleToProjectRoot", args);
            if (sections != null)
            {
                RestoreModuleRoot((IModuleRootBackNode)_ModuleRoot, sections);
            }
            _ForEachNode(_ModuleRoot, node => RootWorkItem.Items.Add(node));
            _Fire("topic://Shell/PreProjcetUpdated", args);
        }

        private void _Fire(string topic, EventArgs args)
        {
            RootWorkItem.EventTopics[topic].Fire(this, args, RootWorkItem, PublicationScope.Global);
        }

        private IBackNode _ModuleRoot
        {
            get { return ProjectRoot.GetModuleActiveRootBackNode(ProjectFileReaderEnum.Symbology) as IBackNode; }
        }

        /// <summary>Runs the action on the node, then on every node below it.</summary>
        private static void _ForEachNode(IBackNode node, Action<IBackNode> action)
        {
            action(node);
            for (int i = 0; i < node.GetSubNodeCount(); i++)
            {
                if (node.GetSubNode(i) != null)
                {
                    _ForEachNode(node.GetSubNode(i), action);
                }
            }
        }
    }
}
