// Stand-in for the host's infrastructure library (LANNOLOR.Welrilio.Infrastructure.Interface):
// module start, WorkItem controllers, presenters, event arguments and the project events the
// module subscribes to.
using System;
using System.Windows.Forms;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using Microsoft.Practices.CompositeUI;

namespace LANNOLOR.Welrilio.Infrastructure.Interface
{
    /// <summary>Base of a module the host loads.</summary>
    public abstract class ModuleInit
    {
        public virtual void Load()
        {
        }
    }

    /// <summary>The controller of a WorkItem.</summary>
    public abstract class WorkItemController
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public virtual void Run()
        {
        }
    }

    /// <summary>A WorkItem that creates its controller in itself.</summary>
    public class ControlledWorkItem<TController> : WorkItem where TController : WorkItemController
    {
        public TController Controller { get; private set; }

        /// <summary>Builds the controller in this WorkItem once it hangs under its parent.</summary>
        protected internal override void OnBuiltUp()
        {
            Controller = Items.AddNew<TController>();
        }
    }

    /// <summary>Base of the presenters of the module's views.</summary>
    public abstract class Presenter<TView> : IDisposable
    {
        public TView View { get; set; }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        public virtual void OnViewReady()
        {
        }

        public abstract void OnCloseView();

        /// <summary>Closes the view in the workspace that shows it.</summary>
        protected void CloseView()
        {
            WorkItem.Workspaces.Close(View);
        }

        /// <summary>The presenter leaves its WorkItem: its subscriptions end with its view.</summary>
        public virtual void Dispose()
        {
            if (WorkItem != null)
            {
                WorkItem.Items.Remove(this);
            }
        }
    }

    /// <summary>Event arguments carrying one value.</summary>
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; private set; }
    }

    /// <summary>Which reader of the project file a module root belongs to.</summary>
    public enum ProjectFileReaderEnum
    {
        Symbology
    }

    /// <summary>How a module root hangs under the project root.</summary>
    public enum ModuleRootNodeModelType
    {
        RootSubNode
    }

    /// <summary>Arguments of "HookModuleToProjectRoot".</summary>
    public class HookModuleEventArgs : EventArgs
    {
    }

    /// <summary>A project being opened or made new.</summary>
    public class OpenOrNewProjectEventArgs : HookModuleEventArgs
    {
        public bool OpenProjectFile { get; set; }

        public IProjectRootBackNode RootBackNode { get; set; }
    }

    /// <summary>The TreeNode check box helper.</summary>
    public static class TreeNodeExtensions
    {
        /// <summary>
        /// Stand-in: the host hides one node's check box through the native Windows tree; Mono's
        /// tree has no such message, so under Mono the box stays.
        /// </summary>
        public static void HideCheckBox(this TreeNode node)
        {
        }
    }
}
