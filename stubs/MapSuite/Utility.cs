// Stand-in for the maker's symbology control library's helpers
// (LANNOLOR.MapSuite.UserControls.Symbology.Utility): style samples for the tree's icons and the
// system layer test.
using System;
using System.Drawing;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;

namespace LANNOLOR.MapSuite.UserControls.Symbology.Utility
{
    public static class SymbologyUtility
    {
        /// <summary>Draws a point, line or polygon in the style on a transparent bitmap.</summary>
        public static Bitmap CreateStyleSample(ISymbologyFeatureStyle style, int width, int height)
        {
            var sample = new Bitmap(width, height);
            if (style == null)
            {
                return sample;
            }
            var alpha = 255 * (100 - Math.Max(0, Math.Min(100, style.Transparency))) / 100;
            var fill = Color.FromArgb(alpha, style.FillColor);
            var outline = Color.FromArgb(alpha, style.OutlineColor);
            using (var graphics = Graphics.FromImage(sample))
            {
                if (style is ISymbologyPointFeatureStyle)
                {
                    var point = (ISymbologyPointFeatureStyle)style;
                    var size = Math.Max(2f, Math.Min(Math.Min(width, height) - 2f, point.PointSize * 2));
                    var bounds = new RectangleF((width - size) / 2, (height - size) / 2, size, size);
                    using (var brush = new SolidBrush(fill))
                    using (var pen = new Pen(outline, point.OutlineThickness))
                    {
                        graphics.FillEllipse(brush, bounds);
                        graphics.DrawEllipse(pen, bounds);
                    }
                }
                else if (style is ISymbologyPolylineFeatureStyle)
                {
                    using (var pen = new Pen(fill, Math.Max(1f, ((ISymbologyPolylineFeatureStyle)style).LineThickness)))
                    {
                        graphics.DrawLine(pen, 1, height - 2, width - 2, 1);
                    }
                }
                else if (style is ISymbologyPolygonFeatureStyle)
                {
                    using (var brush = new SolidBrush(fill))
                    using (var pen = new Pen(outline, Math.Max(1f, ((ISymbologyPolygonFeatureStyle)style).LineThickness)))
                    {
                        graphics.FillRectangle(brush, 1, 1, width - 3, height - 3);
                        graphics.DrawRectangle(pen, 1, 1, width - 3, height - 3);
                    }
                }
            }
            return sample;
        }
    }

    public static class SymbologyHelper
    {
        /// <summary>
        /// A layer of the model itself, as opposed to a file or image a user added; with no data
        /// it is none.
        /// </summary>
        public static bool IsSystemLayer(IProjectSymbologyData data)
        {
            if (data == null)
            {
                return false;
            }
            switch (data.LayerCatogary)
            {
                case LayerCatogary.FeatureMapLayer:
                case LayerCatogary.SystemFeatureFileLayer:
                case LayerCatogary.MzChartRaster:
                case LayerCatogary.GeorefMapRaster:
                case LayerCatogary.TiffRaster:
                    return false;
            }
            return true;
        }
    }
}
