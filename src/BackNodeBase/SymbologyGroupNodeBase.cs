/*
 * A symbology tree node that holds ISymbologyBackNode children. It registers each child in its
 * WorkItem when the child is added and unregisters it when the child is removed. It keeps its own
 * visible, valid, touched, layer name and category state, with the same change-only visibility
 * event as the leaf base. Subclasses supply the title and project data.
 */
using System;
using System.Drawing;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.SharedComponents.BackNode;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANNOLOR.Welrilio.Symbology.BackNodeBase
{
    /// <summary>
    /// Base node for Symbology nodes that are lists
    /// </summary>
    public class SymbologyGroupNodeBase : ListBackNodeBase<ISymbologyBackNode>, ISymbologyBackNode
    {
        #region Constructors

        public SymbologyGroupNodeBase(IBackNode parentNode)
            : base(parentNode)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Injected by CompositeUI. While it is null, children are neither registered nor
        /// unregistered.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Adding the child to WorkItem.Items lets CompositeUI build it up, which injects its
        /// WorkItem and wires its event publications into the broker. This step is skipped when
        /// this group has no WorkItem.
        /// </summary>
        protected override void PreAddSubNode(IBackNode backNode)
        {
            if (WorkItem != null)
            {
                WorkItem.Items.Add(backNode);
            }
        }
        /// <summary>
        /// Drops the child from the WorkItem so it is no longer tracked there. Without a WorkItem
        /// this does nothing.
        /// </summary>
        protected override void PostRemoveSubNode(IBackNode backNode)
        {
            if (WorkItem != null)
            {
                WorkItem.Items.Remove(backNode);
            }
        }

        public virtual Bitmap GetBitmap()
        {
            return null;
        }
        public virtual string NodeViewName
        {
            get { return string.Empty; }
        }
        #endregion


        #region ISymbologyBackNode Members

        /// <summary>
        /// Starts true. The setter publishes only when the value actually changes.
        /// </summary>
        private bool _isVisible=true;
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                if(_isVisible != value)
                { 
                    _isVisible = value; 
                    OnNodeVisabilityChanged(this, value); 
                }
            }
        }
        public virtual string NodeClickEventName
        {
            get { return "topic://Symbology/SymbologyModuleViewActive"; }
        }

        public bool Touched { get; set; }

        private bool _isValid = true;
        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                _isValid = value;
            }
        }

        /// <summary>
        /// Holds the enum's default value until a subclass constructor or loaded project data
        /// assigns one.
        /// </summary>
        private LayerCatogary _layerCatogary;
        public LayerCatogary LayerCatogary
        {
            get { return _layerCatogary; }
            set { _layerCatogary = value; }
        }

        /// <summary>
        /// The layer name that this node refers to in the map
        /// </summary>
        public string MapLayerName { get; set; }

        /// <summary>
        /// Uses the same topic as the leaf base, so one subscriber receives visibility changes from
        /// both groups and leaves.
        /// </summary>
        [EventPublication("topic://SymbologyViewModule/SymbologyNodeVisabilityChangedEvent", PublicationScope.Global)]
        public event EventHandler<EventArgs<bool>> BackNodeVisabilityChangedHandler;
        protected void OnNodeVisabilityChanged(object sender, bool value)
        {
            if (BackNodeVisabilityChangedHandler != null)
            {
                EventArgs<bool> args = new EventArgs<bool>(value);
                BackNodeVisabilityChangedHandler(sender, args);
            }
        }

        #endregion

        IBackNode ISymbologyBackNode.RootBackNode
        {
            get { return base.RootBackNode; }
        }
    }
}
