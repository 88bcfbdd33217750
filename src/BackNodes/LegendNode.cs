/*
 * A leaf node for a legend. It builds a ProjectLegendCollection with seven named entries and syncs
 * it with the node's title, layer name, category and visibility. It also exposes ShowLegend and
 * ShowScaleBar flags, which are held only on the node. The constructor sets the category to
 * CustomLabels.
 */
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.SymbologyCommon;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;
namespace LANNOLOR.Welrilio.Symbology.BackNodes
{
    public class LegendNode : SymbologyBackNodeBase
    {
        #region constructor

        public LegendNode(IBackNode parentNode, string mapLayerName = null)
            : base(parentNode, mapLayerName)
        {
            LayerCatogary = LayerCatogary.CustomLabels;
        }
        #endregion
        #region properties

        private bool _showLegend;
        #region overwritten properties
        public override string TreeNodeTitle
        {
            get
            {
                // A null or empty title falls back to "Legend", which is then cached.
                if (string.IsNullOrEmpty(_treeNodeTitle))
                {
                    _treeNodeTitle = "Legend";
                }
                return _treeNodeTitle;
            }
            set
            {
                _treeNodeTitle = value;
            }
        }
        public override string NodeViewName
        {
            get { return Constants.ViewNames.SymbologySettingViewName; }
        }
        #endregion
        
        /// <summary>
        /// Held only on the node. The project data sync below never reads or writes it.
        /// </summary>
        public bool ShowLegend
        {
            get { return _showLegend; }
            set
            {
                if (_showLegend != value)
                {
                    _showLegend = value;
                }
            }
        }

        /// <summary>
        /// Like ShowLegend, this lives only on the node and is not part of the project data.
        /// </summary>
        private bool _showScaleBar;
        public bool ShowScaleBar
        {
            get { return _showScaleBar; }
            set
            {
                if (_showScaleBar != value)
                {
                    _showScaleBar = value;
                }
            }
        }

        #endregion

        #region override methods
        protected override void InitBackNodeData()
        {
            _ConstructLegendsList();
        }

        /// <summary>
        /// The collection copies the node's current category and visibility. Routing it through the
        /// BackNodeProjectData setter copies them back unchanged. The same setter also sets
        /// TreeNodeTitle to "Legend" and replaces MapLayerName with "Legend", whatever name the
        /// constructor received.
        /// </summary>
        private void _ConstructLegendsList()
        {
            ProjectLegendCollection legends = new ProjectLegendCollection()
            {
                NodeKeyName = "Legend",
                NodeTitle = "Legend",
                LayerCatogary = LayerCatogary,
                Visible = IsVisible
            };
            // Entries appear in the order they are added: seven in all, from Manhole to Orifice.
            legends.Legends.Add(new Legend("Manhole"));
            legends.Legends.Add(new Legend("Basin"));
            legends.Legends.Add(new Legend("Outlet"));
            legends.Legends.Add(new Legend("Link"));
            legends.Legends.Add(new Legend("Weir"));
            legends.Legends.Add(new Legend("Pump"));
            legends.Legends.Add(new Legend("Orifice"));
            BackNodeProjectData = legends;
        }

        /// <summary>
        /// Returns null for data of another type. Otherwise all four node fields are written into
        /// the data before it is returned.
        /// </summary>
        public override IProjectData BackNodeProjectData
        {
            get
            {
                ProjectLegendCollection data = base.BackNodeProjectData as ProjectLegendCollection;
                if (data != null)
                {
                    data.NodeTitle = TreeNodeTitle;
                    data.NodeKeyName = MapLayerName;
                    data.LayerCatogary = LayerCatogary;
                    data.Visible = IsVisible;
                }
                return data;
            }
            // Stores the value first, then copies title, key name, category and visibility onto
            // the node. Visibility publishes only if it changed.
            set
            {
                base.BackNodeProjectData = value;
                ProjectLegendCollection data = value as ProjectLegendCollection;
                if (data != null)
                {
                    TreeNodeTitle = data.NodeTitle;
                    MapLayerName = data.NodeKeyName;
                    LayerCatogary = data.LayerCatogary;
                    IsVisible = data.Visible;
                }
            }
        }
        #endregion
    }
}
