/*
 * Each test starts a host and queues answers for the save dialog and the message box that follows.
 * It then runs the export handler of the tree's context menu and reads the shapefile back with
 * NetTopologySuite's Esri reader. Geometries, attribute names and values, field widths, and the
 * .prj and .cpg files beside it are checked.
 */
using System;
using System.IO;
using System.Linq;
using NetTopologySuite.Features;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using Symbology.Example;
using Xunit;

namespace Symbology.Tests
{
    /// <summary>A network layer exported to a shapefile from the tree's context menu.</summary>
    public class ExportTests
    {
        /// <summary>
        /// Each test instance gets a new folder named by a GUID, so files such as NodesLayer.shp
        /// from different tests never meet.
        /// </summary>
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        [Fact]
        public void NetworkLayersAreWrittenWithTheirGeometriesAndValues()
        {
            var host = HostUi.Start(null);

            var nodes = _Export(host, "Nodes", "NodesLayer");
            Assert.Equal(new[] { "POINT (100 200)", "POINT (150 210)", "POINT (200 190)" }, nodes.Select(f => f.Geometry.AsText()));
            // Every field is a character field (see _Export), so numbers come back as text, such
            // as "11.75".
            Assert.Equal(new object[] { "N2", "Junction", "11.75", "2" }, nodes[1].Attributes.GetValues());

            // L3 has no geometry; the derived Slope and the user-defined Owner are left out.
            var links = _Export(host, "Pipes and canals", "LinksLayer");
            Assert.Equal(new[] { "L1", "L2" }, links.Select(f => f.Attributes["MUID"]));
            // dBase field names hold at most 10 characters, so longer names are cut, Description
            // becoming Descriptio.
            Assert.Equal(new[] { "MUID", "Descriptio", "Diameter", "MaterialID", "InvertLeve", "rtLevelEnd" }, links[0].Attributes.GetNames());
            Assert.Equal(new object[] { "L1", "Main pipe", "0.6", "Concrete", "10.5", "10.25" }, links[0].Attributes.GetValues());
            Assert.Equal(new[] { 100.0, 200, 150, 210 }, links[0].Geometry.Coordinates.SelectMany(c => new[] { c.X, c.Y }));

            var catchments = _Export(host, "Catchments", "CatchmentsLayer");
            Assert.Equal(2800, catchments[0].Geometry.Area);
            // Text values are cut to the 60-character field width: this value is exactly 60
            // characters long.
            Assert.Equal("South area, between the outfall pipe and the river bank, pav", catchments[1].Attributes["Descriptio"]);

            // The sample's projection is written as WKT to the .prj file, and "oem" is written to
            // the .cpg file.
            Assert.StartsWith("PROJCS[\"WGS 84 / UTM zone 32N\"", File.ReadAllText(Path.Combine(_folder, "CatchmentsLayer.prj")));
            Assert.Equal("oem", File.ReadAllText(Path.Combine(_folder, "CatchmentsLayer.cpg")));
            host.Form.Dispose();
        }

        [Fact]
        public void NoPrjIsWrittenForALocalProjection()
        {
            var host = HostUi.Start(HostUi.LocalDatabase());

            _Export(host, "Nodes", "NodesLayer");

            // With a local projection no .prj file is written, but the .cpg file still is.
            Assert.False(File.Exists(Path.Combine(_folder, "NodesLayer.prj")));
            Assert.Equal("oem", File.ReadAllText(Path.Combine(_folder, "NodesLayer.cpg")));
            host.Form.Dispose();
        }

        [Fact]
        public void AnUpperCaseExtensionAndAccentedValuesAreKept()
        {
            // The accented value must come back unchanged, and an upper-case .SHP extension must
            // still produce the .prj and .cpg files under the layer's base name.
            var host = HostUi.Start(HostUi.ChangedDatabase(sample => sample.Replace("Main pipe", "Hauptrohr Süd")));

            var links = _Export(host, "Pipes and canals", "LinksLayer", ".SHP");

            Assert.Equal("Hauptrohr Süd", links[0].Attributes["Descriptio"]);
            Assert.StartsWith("PROJCS", File.ReadAllText(Path.Combine(_folder, "LinksLayer.prj")));
            Assert.Equal("oem", File.ReadAllText(Path.Combine(_folder, "LinksLayer.cpg")));
            host.Form.Dispose();
        }

        /// <summary>Exports the layer as the user would, saving it under the map layer name, and reads the features back.</summary>
        private Feature[] _Export(Host host, string title, string mapLayerName, string extension = ".shp")
        {
            var shapeFile = Path.Combine(_folder, mapLayerName + extension);
            // The answers are queued before the handler runs, since the dialogs are modal and
            // block it. A timer finds each window once it is shown.
            HostUi.SaveAs(shapeFile);
            HostUi.Answer("MessageBoxForm", form => HostUi.Click(form, "OK"));
            HostUi.ContextMenu(host, HostUi.Layer(host, title), "exportLayerToShapeFileToolStripMenuItem_Click");

            using (var reader = Shapefile.OpenRead(shapeFile))
            {
                // Every exported field is a character field 60 characters wide.
                Assert.All(reader.Fields, field => Assert.Equal(60, ((DbfCharacterField)field).Length));
                return reader.ToArray();
            }
        }
    }
}
