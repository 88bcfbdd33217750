using System.Drawing;
using LANNOLOR.Welrilio.Infrastructure.Interface.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.Welrilio.Symbology.Interface.Interface
{
    /// <summary>
    /// A node of the symbology tree: one map layer, or a group of layers.
    /// </summary>
    public interface ISymbologyBackNode : IBackNode
    {
        /// <summary>
        /// The layer name that this node refers to in the map.
        /// </summary>
        string MapLayerName { get; }

        /// <summary>
        /// Gets or sets whether the layer is shown on the map.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets whether the user has selected the node.
        /// </summary>
        bool Touched { get; set; }

        /// <summary>
        /// Gets whether the node's settings are valid.
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Gets the kind of the layer.
        /// </summary>
        LayerCatogary LayerCatogary { get; }

        /// <summary>
        /// Gets the name of the view shown when the node is selected.
        /// </summary>
        string NodeViewName { get; }

        /// <summary>
        /// Gets the topic fired when the node is selected.
        /// </summary>
        string NodeClickEventName { get; }

        /// <summary>
        /// Gets the root of the tree the node belongs to.
        /// </summary>
        IBackNode RootBackNode { get; }

        /// <summary>
        /// Gets the node's icon, or null when it has none.
        /// </summary>
        Bitmap GetBitmap();
    }
}
