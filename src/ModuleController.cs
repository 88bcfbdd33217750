/*
 * Sets up the symbology module at startup: it registers the data accessor service, creates the
 * setting view and the tree view, and shows the tree in the left tab workspace. Its event handlers
 * hang the symbology root node under a newly opened or created project. They also bind a clicked
 * tree node to the setting view and show it. They save or restore which back node that view was
 * showing, keyed in the layout manager under "SymbologyModule"/"SymbologySettingViewBackNodeId".
 */
using System;
using System.Windows.Forms;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.Service;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.Symbology.BackNodes;
using LANNOLOR.Welrilio.Symbology.Constants;
using LANNOLOR.Welrilio.Symbology.Interface.Services;
using LANNOLOR.Welrilio.Symbology.Services;
using LANNOLOR.Welrilio.Symbology.Views.SymbologySettingView;
using LANNOLOR.Welrilio.Symbology.Views.SymbologyTreeView;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;

namespace LANNOLOR.Welrilio.Symbology
{
    /// <summary>
    /// Main orchestration class for the workitem.
    /// </summary>
    public class ModuleController : WorkItemController
    {
        #region Workitem override methods
        // Run is called when all WorkItems has been instantiated 
        // Use this method to orchestrate the interaction 
        // between the WorkItems
        public override void Run()
        {
            // Registers the service before creating the views.
            AddServices();
            ExtendMenu();
            ExtendToolStrip();
            AddViews();
        }

        #endregion Workitem override methods

        #region Initialize the module

        /// <summary>
        /// Add service into Service Container.
        /// </summary>
        private void AddServices()
        {
            // Registered on the root work item rather than this module's work item, so code
            // outside this module can also resolve ISymbologyDataAccessor.
            WorkItem.RootWorkItem.Services.AddNew<SymbologyDataAccessor, ISymbologyDataAccessor>();
        }

        private void ExtendMenu()
        {
        }

        private void ExtendToolStrip()
        {
        }

        /// <summary>
        /// The setting view is only created and registered here; it is shown later, when a tree
        /// node is clicked.
        /// </summary>
        private void AddViews()
        {
            var symbologySettingView = WorkItem.SmartParts.AddNew<SymbologySettingView>(ViewNames.SymbologySettingViewName);
            symbologySettingView.Dock = DockStyle.Fill;

            var symbologyTreeView = WorkItem.SmartParts.AddNew<SymbologyTreeView>(ViewNames.SymbologyTreeViewName);
            // The tree view is shown only if the shell provides a workspace by this name;
            // otherwise it stays registered but hidden.
            IWorkspace ws = WorkItem.Workspaces["LeftTabWorkspace"];
            if (ws != null)
            {
                ws.Show(symbologyTreeView);
            }

        }
        #endregion Initialize the module

        #region Event handle method

        /// <summary>
        /// Handles HookModuleToProjectRoot event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        [EventSubscription("HookModuleToProjectRoot", ThreadOption.UserInterface)]
        public void HookModuleToProjectRoot(object sender, HookModuleEventArgs arg)
        {
            // The event argument is cast to OpenOrNewProjectEventArgs each time it is used, so any
            // other argument type throws InvalidCastException. The new root is both added as a
            // child and attached as the module root for the Symbology file reader.
            var nodeRoot = new SymbologyCsRootNode(null, ((OpenOrNewProjectEventArgs) arg).OpenProjectFile);
            ((OpenOrNewProjectEventArgs)arg).RootBackNode.AddSubNode(nodeRoot);
            ((OpenOrNewProjectEventArgs)arg).RootBackNode.AttachModuleRootNode(ProjectFileReaderEnum.Symbology, ModuleRootNodeModelType.RootSubNode, nodeRoot);
        }

        /// <summary>
        /// When a symbology tree node is clicked, active corresponding view.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="eventArgs">event data</param>
        [EventSubscription("topic://Symbology/SymbologyModuleViewActive", ThreadOption.UserInterface)]
        public void OnSymbologyTreeNodeClick(object sender, DataEventArgs<object[]> eventArgs)
        {
            try
            {
                if (eventArgs.Data != null)
                {
                    // Data[0] must be the view name and Data[1] the back node; if Data[1] is not
                    // an ISymbologyBackNode, the cast gives null and null is passed on.
                    string viewName = eventArgs.Data[0] as string;
                    // Only a SymbologySettingView registered under that name is acted on; any
                    // other name is silently ignored.
                    var view = WorkItem.SmartParts[viewName] as SymbologySettingView;
                    if (view != null)
                    {
                        view.SetBackNode(eventArgs.Data[1] as LANNOLOR.Welrilio.Symbology.Interface.Interface.ISymbologyBackNode);
                        var projFileOpt = WorkItem.Services.Get<IProjectFileOperations>();
                        var globalOpt = projFileOpt.ProjectRootNodeData.GlobalOptions;
                        // In single-editor mode the view goes inside the SingleEditorsWorkspace,
                        // which is itself shown in the MDI workspace. The view's smart part info
                        // is then copied onto that container so it takes the view's details.
                        if (globalOpt.SingleEditorStyle)
                        {
                            var singleEditorsW = WorkItem.Workspaces["SingleEditorsWorkspace"];
                            WorkItem.Workspaces["ShellMdiContentWorkspace"].Show(singleEditorsW);
                            singleEditorsW.Show(view);
                            var info = ((ISmartPartInfoProvider)view).GetSmartPartInfo(typeof(SmartPartInfo));
                            WorkItem.Workspaces["ShellMdiContentWorkspace"].ApplySmartPartInfo(singleEditorsW, info);
                        }
                        else
                        {
                            WorkItem.Workspaces["ShellMdiContentWorkspace"].Show(view);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while binding or showing the view is reported to the user in a
                // message box instead of being passed up the event broker.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>Handles ProjectItemsLayoutRestoreOrSave event.</summary>
        /// <param name="sender">object.</param>
        /// <param name="e">e.</param>
        [EventSubscription("topic://Shell/ProjectItemsLayoutRestoreOrSave", ThreadOption.UserInterface)]
        public void ProjectLayoutHandle(object sender, LANNOLOR.Welrilio.Infrastructure.Interface.EventArgs<bool> e)
        {
            // e.Data selects the direction: false saves the current back node id, true restores
            // it.
            var projOperation = WorkItem.Services.Get<IProjectFileOperations>();
            var mdiWorkspace = WorkItem.Workspaces["ShellMdiContentWorkspace"];
            if (projOperation.LayoutManager == null)
            {
                return;
            }
            var currentView = WorkItem.SmartParts[ViewNames.SymbologySettingViewName] as ISymbologySettingView;
            if (currentView == null)
            {
                return;
            }

            if (e.Data == false) // save layout when program exit
            {
                // The id is saved only while the setting view sits directly in the MDI content
                // workspace, and only if it is not empty.
                if (mdiWorkspace.SmartParts.Contains(currentView))
                {
                    var lastBackNodeId = currentView.GetBackNodeId();
                    if (string.IsNullOrEmpty(lastBackNodeId))
                    {
                        return;
                    }
                    projOperation.LayoutManager.AddItemPropertyValuePair("SymbologyModule", "SymbologySettingViewBackNodeId", lastBackNodeId);
                }
            }
            else // restore layout when program start
            {
                var lastBackNodeId = projOperation.LayoutManager["SymbologyModule", "SymbologySettingViewBackNodeId"] as string;
                if (string.IsNullOrEmpty(lastBackNodeId))
                {
                    return;
                }
                var symbologyView = WorkItem.SmartParts[Constants.ViewNames.SymbologyTreeViewName] as ISymbologyTreeView;
                if (symbologyView != null)
                {
                    // Restoring selects the matching node in the tree and binds it to the setting
                    // view; if no tree view is registered, nothing happens.
                    var curNode = symbologyView.SelectTreeNodeByNodeId(lastBackNodeId);
                    currentView.SetBackNode(curNode);
                }
            }
        }
        #endregion Event handle method
    }
}
