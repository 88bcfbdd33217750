// Stand-ins for three small libraries the module references: the result chart palette
// (LANNOLOR.Generic.MikeZero.MzChart), map projections (LANNOLOR.Projections) and the layout
// file reader (LANNOLOR.LayoutIO.PFS), whose namespace the tree view imports without using it.
using System;
using System.ComponentModel;
using System.Drawing;

namespace LANNOLOR.Generic.MikeZero.MzChart
{
    /// <summary>The colours a result raster is drawn with: a ramp from the lowest to the highest value.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    public class MzPalette
    {
        public Color LowColor { get; set; } = Color.Blue;

        public Color HighColor { get; set; } = Color.Red;
    }
}

namespace LANNOLOR.Projections
{
    /// <summary>Facts about a projection given as well-known text.</summary>
    public static class MapProjection
    {
        /// <summary>A local coordinate system: well-known text of kind LOCAL_CS.</summary>
        public static bool IsLocal(string projection)
        {
            return projection != null && projection.TrimStart().StartsWith("LOCAL_CS", StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace LANNOLOR.LayoutIO.PFS
{
    /// <summary>Holds the namespace the tree view imports; nothing of it is used.</summary>
    internal static class NamespaceHolder
    {
    }
}
