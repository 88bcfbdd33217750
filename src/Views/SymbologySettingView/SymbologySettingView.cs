/*
 * Hosts one editor control, chosen by the type of symbology data on the selected tree node, and
 * relays that editor's changes to the presenter and the event broker. SetBackNode stores the node
 * in the presenter, shows its title, rebuilds the panel through _SetupUI and then hands the data
 * to the new editor. Editor events flow into OnSymbologyPropertyChanged, which flags the view
 * modified, publishes a tree-node update and records the node; visibility properties are applied
 * at once through _ApplyChange, other changes wait for the Apply button. Visibility toggled in the
 * tree arrives through the subscribed handler and is pushed into the editor and republished. The
 * presenter must be injected through the Presenter setter before OnLoad, since nearly every member
 * dereferences it.
 */
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;
using LANNOLOR.Welrilio.Symbology.Interface.Interface;
using LANNOLOR.Welrilio.Symbology.UserControls;
using LANNOLOR.MapSuite.UserControls.Symbology;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOLOR.Welrilio.Symbology.Views.SymbologySettingView
{
    /// <summary>
    /// SymbologySettingView
    /// </summary>
    [SmartPart]
    public partial class SymbologySettingView : UserControl, ISymbologySettingView, ISmartPartInfoProvider
    {
        #region Fields

        /// <summary>
        /// The one editor currently inside panelContainer; null before any node is shown or when
        /// the node's data matched none of the editor types.
        /// </summary>
        private Control _subControl;
        /// <summary>
        /// Injected through the Presenter setter; holds the shown node, the modified flags and the
        /// WorkItem used to reach event topics.
        /// </summary>
        private SymbologySettingViewPresenter _presenter;                        // Presenter

        #endregion Fields

        #region Constructor

        public SymbologySettingView()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Override Functions

        /// <summary>
        /// The presenter is told first, so it is ready before base.OnLoad raises the Load event to
        /// other handlers.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        #endregion Override Functions

        #region ISymbologySettingView Order Functions

        /// <summary>
        /// Writes only when the value differs, so the presenter's setter is not run for a no-op.
        /// </summary>
        public void SetModifyFlag(bool bModified = true)
        {
            if (_presenter.TreeNodeDataModified != bModified)
            {
                _presenter.TreeNodeDataModified = bModified;
            }
        }

        /// <summary>
        /// Set and Parse the BackNode
        /// </summary>
        public void SetBackNode(ISymbologyBackNode backNode)
        {
            // Reselecting the node already shown, or passing null, does nothing, so the editor is
            // not disposed and rebuilt.
            if (backNode != null && backNode != _presenter.ViewBackNode)
            {
                // Data that does not implement ISymbologyUIControlData becomes null here; _SetupUI
                // then leaves the panel empty and none of the branches below match.
                var symbol = backNode.BackNodeProjectData as ISymbologyUIControlData;

                // Stored before the editor is built because the editor's change handlers read the
                // node back from the presenter.
                _presenter.ViewBackNode = backNode;
                labelNodeTitle.Text = backNode.TreeNodeTitle;
                _SetupUI(symbol);

                // Only the symbol editor gets the per-layer restriction, and only after its data
                // has been assigned.
                if (_subControl is SymbolSettingView)
                {
                    (_subControl as SymbolSettingView).SymbologyProperty = symbol;
                    _EnbleSubControl(backNode);
                }
                else if (_subControl is SymbologyLegendView)
                {
                    (_subControl as SymbologyLegendView).SymbologyProperty = symbol;
                }
                else if (_subControl is CustomLabels)
                {
                    (_subControl as CustomLabels).SymbologyProperty = symbol;
                }
                else if (_subControl is CustomLayerSettingView)
                {
                    (_subControl as CustomLayerSettingView).SymbologyProperty = symbol;
                }
            }
        }

        /// <summary>
        /// Sets up the smart part info.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // The type must have a public parameterless constructor and implement ISmartPartInfo,
            // otherwise creation or the cast throws.
            ISmartPartInfo info = (ISmartPartInfo)Activator.CreateInstance(smartPartInfoType);
            info.Title = "Symbology settings";
            info.Description = "Set node symbology";
            return info;
        }

        private void _EnbleSubControl(ISymbologyBackNode backNode)
        {
            // For the three connection layers the map-visibility and label-visibility controls are
            // passed false; any other layer name leaves the editor as built.
            switch (backNode.MapLayerName)
            {
                case "CatchConnsLayer":
                case "LoadPointsConnLayer":
                case "StationsConnLayer":
                    if (_subControl is SymbolSettingView)
                    {
                        (_subControl as SymbolSettingView).EnableSymbolControl(BasicSymbolControlFlags.MapVisible | BasicSymbolControlFlags.LabelVisible, false);
                    }
                    break;

            }
        }

        private void _SetupUI(ISymbologyUIControlData basicSymbol)
        {
            // Clears and disposes the old editor before building a new one. When the data matches
            // no known interface, the panel stays empty and _subControl stays null, so every later
            // "is" check on it fails quietly.
            if (_subControl != null)
                _subControl.Dispose();
            // The panel is emptied and the field reset even when the new data matches no editor,
            // so a stale editor is never left behind.
            panelContainer.Controls.Clear();
            _subControl = null;

            if (basicSymbol != null)
            {
                // Branches are tested in order and the first match wins, so data implementing
                // several of these interfaces gets the symbol editor.
                if (basicSymbol is ISymbologyBasicOptionScope)
                {
                    // Runs before the editor is created, so the presenter is prepared for this
                    // data by the time the editor exists.
                    _presenter.SetClassifyFieldValueFunction(basicSymbol);
                    SymbolSettingView symbolSettingView = new SymbolSettingView(_presenter.IsGeoStyleDirty);
                    symbolSettingView.BackColor = System.Drawing.SystemColors.Control;
                    symbolSettingView.Dock = System.Windows.Forms.DockStyle.Fill;
                    symbolSettingView.Location = new System.Drawing.Point(0, 0);
                    symbolSettingView.Margin = new System.Windows.Forms.Padding(2);
                    symbolSettingView.Name = "symbolSettingView";
                    symbolSettingView.Size = new System.Drawing.Size(542, 358);
                    symbolSettingView.TabIndex = 3;
                    // The assignment inside Add stores the editor in _subControl as it is placed
                    // in the panel.
                    panelContainer.Controls.Add(_subControl = symbolSettingView);
                    // The symbol and layer editors share these two handlers; the legend and label
                    // editors below use only the change handler and have no Apply wiring.
                    symbolSettingView.SymbologyPropertyChanged += new EventHandler<PropertyChangedEventArgs>(symbolSettingView_SymbologyPropertyChanged);
                    symbolSettingView.ApplyButtonClick += new EventHandler(symbolSettingView_ApplyButtonClick);
                }
                else if (basicSymbol is IFeatureFileLayerSymbology || 
                         basicSymbol is IImageLayerSymbology ||
                         basicSymbol is IMzChartRasterSymbology ||
                         basicSymbol is IBackgroundMapProps ||
                         basicSymbol is IThinkGeoRasterProps)
                {
                    CustomLayerSettingView layerSettingView = null;
                    // Background map data gets the extended layer editor, which also receives the
                    // WorkItem; the other layer types use the base editor.
                    if (basicSymbol is IBackgroundMapProps)
                    {
                        layerSettingView = new CustomLayerSettingViewEx(_presenter.WorkItem, _presenter.IsGeoStyleDirty);
                    }
                    else
                    {
                        layerSettingView = new LANNOLOR.MapSuite.UserControls.Symbology.CustomLayerSettingView(_presenter.IsGeoStyleDirty);
                    }
                    layerSettingView.BackColor = System.Drawing.SystemColors.Control;
                    layerSettingView.Dock = System.Windows.Forms.DockStyle.Fill;
                    layerSettingView.Location = new System.Drawing.Point(0, 0);
                    layerSettingView.Margin = new System.Windows.Forms.Padding(2);
                    layerSettingView.Name = "shapeFileSettingView";
                    layerSettingView.Size = new System.Drawing.Size(542, 358);
                    layerSettingView.TabIndex = 3;
                    panelContainer.Controls.Add(_subControl = layerSettingView);
                    layerSettingView.SymbologyPropertyChanged += new EventHandler<PropertyChangedEventArgs>(symbolSettingView_SymbologyPropertyChanged);
                    layerSettingView.ApplyButtonClick += new EventHandler(symbolSettingView_ApplyButtonClick);
                }
                else if (basicSymbol is ILegendCollection)
                {
                    var symbolLegend = new SymbologyLegendView();
                    symbolLegend.BackColor = System.Drawing.SystemColors.Control;
                    symbolLegend.Dock = System.Windows.Forms.DockStyle.Fill;
                    symbolLegend.Location = new System.Drawing.Point(0, 0);
                    symbolLegend.Margin = new System.Windows.Forms.Padding(2);
                    symbolLegend.Name = "symbolLegend";
                    symbolLegend.Size = new System.Drawing.Size(542, 358);
                    symbolLegend.TabIndex = 3;
                    // Legend and label editors are both put in bind mode before being added.
                    symbolLegend.SetBindMode(true);
                    panelContainer.Controls.Add(_subControl = symbolLegend);
                    symbolLegend.SymbologyPropertyChanged += new EventHandler<PropertyChangedEventArgs>(symbolLegend_SymbologyPropertyChanged);
                }
                else if (basicSymbol is ICustomLabelCollection)
                {
                    var customlabel = new CustomLabels();
                    customlabel.BackColor = System.Drawing.SystemColors.Control;
                    customlabel.Dock = System.Windows.Forms.DockStyle.Fill;
                    customlabel.Location = new System.Drawing.Point(0, 0);
                    customlabel.Margin = new System.Windows.Forms.Padding(2);
                    customlabel.Name = "customLabels";
                    customlabel.Size = new System.Drawing.Size(542, 358);
                    customlabel.TabIndex = 3;
                    customlabel.SetBindMode(true);
                    panelContainer.Controls.Add(_subControl = customlabel);
                    customlabel.SymbologyPropertyChanged += new EventHandler<PropertyChangedEventArgs>(symbolLegend_SymbologyPropertyChanged);
                }
            }
        }

        void symbolSettingView_ApplyButtonClick(object sender, EventArgs e)
        {
            // Apply sends every change collected since the last successful apply.
            _ApplyChange();
        }

        void symbolLegend_SymbologyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Legend and label edits get only the common handling, with none of the visibility or
            // palette extras.
            OnSymbologyPropertyChanged(e);
        }

        private void _ApplyChange()
        {
            // The payload is whatever the presenter has gathered as modified, keyed by layer name.
            var ea = new DataEventArgs<Dictionary<string, IProjectData>>(_presenter.GetModifiedGeoStyle());
            try
            {
                _presenter.WorkItem.EventTopics["topic://Symbology/SymbologySettingModified"].Fire(this, ea, null, PublicationScope.Global);

                // Reached only when Fire returns normally, so after a failed publish the modified
                // record stays for the next apply.
                _presenter.ClearModifiedNodesDictionary();
            }
            catch (EventTopicException ex)
            {
                // For a broker failure with inner exceptions only the first one's message and
                // stack trace are shown; with none, the outer exception is shown.
                MessageBox.Show(ex.Exceptions.Count > 0 ? ex.Exceptions[0].Message + ex.Exceptions[0].StackTrace : ex.Message + ex.StackTrace);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Common handling runs first, and for ShowSymbol and MapVisible it has already applied the
        /// change before the visibility topic below is fired.
        /// </summary>
        private void symbolSettingView_SymbologyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnSymbologyPropertyChanged(e);

            if (e.PropertyName == "ShowSymbol" || e.PropertyName == "MapVisible")
            {
                var ea = new DataEventArgs<ISymbologyBackNode>(_presenter.ViewBackNode);
                // Visibility is published only within this WorkItem, unlike the global topics used
                // elsewhere.
                _presenter.WorkItem.EventTopics[Constants.EventTopicNames.SymbologySettingVisibileChanged].Fire(this, ea, _presenter.WorkItem, PublicationScope.WorkItem);
            }
            else if (e.PropertyName == "Palette")
            {
                // Fire Event to Refresh
                var dic = new Dictionary<string, IProjectData>()
                    {
                        {_presenter.ViewBackNode.MapLayerName, _presenter.ViewBackNode.BackNodeProjectData}
                    };
                // Single entry keyed by the shown node's layer name, sent with the node itself as
                // sender.
                var ea = new DataEventArgs<Dictionary<string, IProjectData>>(dic);

                _presenter.WorkItem.EventTopics["topic://Symbology/RefreshPalatteClassifyValue"].Fire(_presenter.ViewBackNode, ea, null, PublicationScope.Global);

                //Updated the nodeproperty
                if (_subControl is CustomLayerSettingView)
                {
                    var control = _subControl as CustomLayerSettingView;
                    // Reassigning the data makes the layer editor show the node's current values
                    // after the refresh event has run.
                    control.SymbologyProperty = _presenter.ViewBackNode.BackNodeProjectData as ISymbologyUIControlData;
                }
            }
        }

        /// <summary>
        /// OnSymbologyPropertyChanged
        /// </summary>
        private void OnSymbologyPropertyChanged(PropertyChangedEventArgs e)
        {
            // Every edit marks the view modified before anything is published.
            SetModifyFlag(true);

            var dic = new Dictionary<string, IProjectData>();
            // Dictionary.Add on a new dictionary, so exactly one entry: this node's layer name and
            // its data.
            dic.Add(_presenter.ViewBackNode.MapLayerName, _presenter.ViewBackNode.BackNodeProjectData);
            var ea = new DataEventArgs<Dictionary<string, IProjectData>>(dic);

            // Fire Event to NodeTreeView
            _presenter.WorkItem.EventTopics["topic://Symbology/SymbologyTreeNodeUpdateEvent"].Fire(_presenter.ViewBackNode, ea, null, PublicationScope.Global);
            // The node is recorded as modified after the tree-node update so a later _ApplyChange
            // includes it.
            _presenter.AddModifiedNodes();
            // The project file is flagged as changed on every edit, applied or not.
            _presenter.SetProjectFileModified(true);

            //afterchanged
            if (e.PropertyName == "ShowSymbol" || e.PropertyName == "MapVisible" || e.PropertyName == "LabelVisible")
            {
                // Only these three properties are applied immediately; for example a Palette edit
                // stays pending until Apply is clicked.
                _ApplyChange();
            }

        }

        /// <summary>
        /// Subscribes to the event
        /// </summary>
        [EventSubscription(Constants.EventTopicNames.SymbologyTreeNodeVisibileChanged, ThreadOption.UserInterface)]
        public void OnSymbologyTreeNodeVisibileChanged(object sender, DataEventArgs<ISymbologyBackNode> e)
        {
            // Null when the node's data is not IProjectSymbologyData, in which case no Visible
            // flag is written below.
            var projectSymbologyData = e.Data.BackNodeProjectData as IProjectSymbologyData;
            // Reference comparison; only the node on screen also has its editor updated, any other
            // node just gets its data flag set.
            if (e.Data == _presenter.ViewBackNode)
            {
                if (projectSymbologyData != null)
                {
                    projectSymbologyData.Visible = e.Data.IsVisible;
                    var symbolsetting = _subControl as SymbolSettingView;
                    if (symbolsetting != null)
                    {
                        symbolsetting.ChangeVisible(e.Data.IsVisible);
                    }
                    var shpsetting = _subControl as CustomLayerSettingView;
                    if (shpsetting != null)
                    {
                        shpsetting.ChangeVisible(e.Data.IsVisible);
                    }
                }
            }
            else
            {
                if (projectSymbologyData != null)
                {
                    projectSymbologyData.Visible = e.Data.IsVisible;
                }
            }

            // The view is flagged modified even when the node carried no IProjectSymbologyData.
            SetModifyFlag(true);
            var dic = new Dictionary<string, IProjectData>()
            {
                {e.Data.MapLayerName, e.Data.BackNodeProjectData}
            };
            // For a group node, every sub node that is an ISymbologyBackNode is added;
            // Dictionary.Add throws ArgumentException if two share a layer name with each other or
            // with the group.
            if (e.Data is SymbologyGroupNodeBase)
            {
                for (int i = 0; i < e.Data.GetSubNodeCount(); i++)
                {
                    if (e.Data.GetSubNode(i) is ISymbologyBackNode subNode)
                    {
                        dic.Add(subNode.MapLayerName, subNode.BackNodeProjectData);
                        if (subNode == _presenter.ViewBackNode)
                        {
                            var symbolsetting = _subControl as SymbolSettingView;
                            if (symbolsetting != null)
                            {
                                // The shown sub node's symbol editor takes the group's Visible
                                // value, or false when the group's data is not
                                // IProjectSymbologyData.
                                symbolsetting.ChangeVisible(projectSymbologyData != null && projectSymbologyData.Visible);
                            }
                        }
                    }
                }
            }

            var ea = new DataEventArgs<Dictionary<string, IProjectData>>(dic);
            // Group and sub nodes are published together; unlike _ApplyChange this does not clear
            // the presenter's modified record.
            _presenter.WorkItem.EventTopics["topic://Symbology/SymbologySettingModified"].Fire(this, ea, null, PublicationScope.Global);
            _presenter.SetProjectFileModified(true);
        }
        #endregion ISymbologySettingView Order Functions

        public string GetBackNodeId()
        {
            // Null until the first node has been shown.
            if (_presenter.ViewBackNode != null)
            {
                return _presenter.ViewBackNode.NodeSectionName;
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed with the view; the editor inside panelContainer is
                // disposed by base.Dispose as a child control.
                if (_presenter != null)
                    _presenter.Dispose();
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Section Properties

        /// <summary>
        /// Gets or sets the Presenter. This property is intercepted by the container
        /// which adds the Presenter to the collection and it is instantiated by the container
        /// before it is passed to the object.
        /// </summary>
        [CreateNew]
        public SymbologySettingViewPresenter Presenter
        {
            set
            {
                // The container creates a fresh presenter for each view through CreateNew and
                // passes it in here; the back-link lets the presenter call the view.
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion Section Properties
    }
}
