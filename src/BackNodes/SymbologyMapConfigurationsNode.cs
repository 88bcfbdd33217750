/*
 * Represents the map configurations tree node, with the Background category and a fixed section
 * name. Its title defaults to "Map Configurations" whenever none has been set.
 */
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using LANNOLOR.Welrilio.Symbology.BackNodeBase;

namespace LANNOLOR.Welrilio.Symbology.BackNodes
{
    public class SymbologyMapConfigurationsNode : SymbologyBackNodeBase
    {
        public SymbologyMapConfigurationsNode(IBackNode parentNode,string mapLayerName=null):base(parentNode, mapLayerName,false)
        {
            LayerCatogary = LayerCatogary.Background;
        }

        public override string TreeNodeTitle
        {
            get
            {
                if (string.IsNullOrEmpty(_treeNodeTitle))
                {
                    _treeNodeTitle = "Map Configurations";
                }
                return _treeNodeTitle;
            }
            set { _treeNodeTitle = value; }
        }

        /// <summary>
        /// The section name is constant and ignores the map layer name passed to the constructor.
        /// </summary>
        public override string NodeSectionName
        {
            get { return "Map_Configurations"; }
        }
    }
}
