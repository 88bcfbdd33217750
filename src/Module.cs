using LANNOLOR.Welrilio.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace LANNOLOR.Welrilio.Symbology
{
    /// <summary>
    /// This module provides feature symbology user interface for Editor.
    /// </summary>
    public class Module : ModuleInit
    {
        #region Field

        /// <summary>
        /// Holds the root work item that the container injects, so Load can register this module's
        /// controller under it.
        /// </summary>
        private WorkItem _rootWorkItem = null;

        #endregion Field

        #region Constructors

        /// <summary>
        /// Module constructor
        /// </summary>
        /// <remarks>
        /// The container injects the RootWorkItem because the ServiceDependency attribute
        /// specifies that it refers to the root work item.
        /// </remarks>
        [InjectionConstructor]
        public Module(
            [ServiceDependency] WorkItem rootWorkItem)
        {
             _rootWorkItem = rootWorkItem;
        }

        #endregion Constructors

        #region ModuleInit Members

        public override void Load()
        {
            // The controller is added as a child of the root work item. Its Run method registers
            // services and views that the rest of the module looks up by name.
            base.Load();
            // init controller for this module.
            var controller = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
            controller.Controller.Run();
        }

        #endregion ModuleInit Members
    }
}
