/*
 * A leaf node in the symbology tree. It stores the node's map layer name, layer category, boundary
 * flag and its touched, valid and visible flags. When visibility really changes, it publishes a
 * global event. It can also publish a dictionary that maps this node's section name to its current
 * project data. Subclasses set their own layer category and may override the bitmap, view name and
 * project data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LANNOLOR.Welrilio.Infrastructure.Interface;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.SharedComponents.BackNode;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;

namespace LANNOLOR.Welrilio.Symbology.BackNodeBase
{
    public class SymbologyBackNodeBase:LANNOLOR.Welrilio.SharedComponents.BackNode.BackNodeBase,ISymbologyBackNode
    {
        #region field

        /// <summary>
        /// Set once in the constructor and exposed read-only through IsBoundaryNode.
        /// </summary>
        private readonly bool _isBoundaryNode;

        #endregion

        #region properties

        /// <summary>
        /// Filled in by the CompositeUI container when the node is built up through a WorkItem, for
        /// example when a group node adds it to WorkItem.Items. It stays null otherwise.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
        #endregion
        /// <summary>
        /// The category defaults to BackChart here; subclasses replace it in their own
        /// constructors, which run after this one.
        /// </summary>
        public SymbologyBackNodeBase(IBackNode parentNode, string mapLayerName, bool isBoundaryNode = false)
            : base(parentNode)
        {
            _isBoundaryNode = isBoundaryNode;
            LayerCatogary = LayerCatogary.BackChart;
            MapLayerName = mapLayerName;
        }

        #region Methods

        /// <summary>
        /// Returns no bitmap unless a subclass overrides it.
        /// </summary>
        public virtual Bitmap GetBitmap()
        {
            return null;
        } 
        #endregion
        #region ISymbologyBackNode Members

        public virtual string NodeViewName
        {
            // Empty unless overridden; the file-backed subclasses return the symbology setting
            // view name.
            get { return string.Empty; }
        }
        public virtual string NodeClickEventName
        {
            // The same topic for every symbology node unless a subclass overrides it.
            get { return "topic://Symbology/SymbologyModuleViewActive"; }
        }

        public bool Touched { get; set; }

        /// <summary>
        /// Starts true; unlike IsVisible, changing it publishes nothing.
        /// </summary>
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

        private bool _isVisible = true;
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                // Publishes only on a real change, so assigning the current value again, as
                // loading project data often does, raises no event.
                if(_isVisible != value)
                { 
                    _isVisible = value; 
                    OnNodeVisabilityChanged(this, value); 
                }
            }
        }

        /// <summary>
        /// The layer name that this node refers to in the map
        /// </summary>
        public string MapLayerName { get; set; }

        public bool IsBoundaryNode
        {
            get { return _isBoundaryNode; }
        }

        /// <summary>
        /// Global scope delivers the event to subscribers in any WorkItem, not only this node's.
        /// </summary>
        [EventPublication("topic://SymbologyViewModule/SymbologyNodeVisabilityChangedEvent", PublicationScope.Global)]
        public event EventHandler<EventArgs<bool>> BackNodeVisabilityChangedHandler;
        [EventPublication("topic://Symbology/SymbologyTreeNodeUpdateEvent", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<Dictionary<string, IProjectData>>> PropertyChanged;
        /// <summary>
        /// Does nothing when there are no subscribers. Otherwise it sends a one-entry dictionary
        /// keyed by NodeSectionName. Subclass getters refresh the data from the node's fields as it
        /// is read, so the payload reflects the node's current state.
        /// </summary>
        protected void OnPropertyChanged(String propertyName)
        {
            if ((PropertyChanged != null))
            {
                Dictionary<string, IProjectData> data = new Dictionary<string, IProjectData>
                                                                  {
                                                                      {NodeSectionName, BackNodeProjectData}
                                                                  };

                DataEventArgs<Dictionary<string, IProjectData>> args = new DataEventArgs<Dictionary<string, IProjectData>>(data);
                PropertyChanged(this, args);
            }
        }
        protected void OnNodeVisabilityChanged(object sender, bool value)
        {
            if (BackNodeVisabilityChangedHandler != null)
            {
                EventArgs<bool> args = new EventArgs<bool>(value);
                BackNodeVisabilityChangedHandler(sender, args);
            }
        }
        public LayerCatogary LayerCatogary { get; set; }
        #endregion

        /// <summary>
        /// The explicit implementation exposes the base class's RootBackNode through
        /// ISymbologyBackNode.
        /// </summary>
        IBackNode ISymbologyBackNode.RootBackNode
        {
            get { return base.RootBackNode; }
        }
    }
}
