/*
 * Converts sample STEP files and checks the XML written for them: the root and version, the single
 * view, the regions with their heights, the machine entries and the contour shapes.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace StepImport.Tests
{
    public class XMLFileTests
    {
        [Fact]
        public void ThePlateGivesItsOutlineHoleHeightsAndMachines()
        {
            XDocument file = XDocument.Load(Samples.convert("plate.step"));

            Assert.Equal("renleVan3DObjects", file.Root.Name.LocalName);
            Assert.Equal("1.0", (string)file.Root.Attribute("VersionId"));
            XElement view = Assert.Single(file.Root.Elements("View"));
            Assert.Equal("Top", (string)view.Attribute("Type"));

            XElement[] regions = view.Elements("Region").ToArray();
            // One region is the outer outline and the second holds the hole.
            Assert.Equal(2, regions.Length);
            Assert.Equal(2, view.Elements("Machine").Count(m => (string)m.Attribute("Id") == "41"));
            Assert.Equal("0", (string)regions[0].Attribute("BaseHeight"));
            Assert.Equal("5", (string)regions[0].Attribute("RelHeight"));
            // The four sides of a 40 by 30 rectangle, each given as start and end point.
            Assert.Equal(new[] { "0,0 0,30", "0,0 40,0", "40,0 40,30", "0,30 40,30" },
                regions[0].Element("Contour").Elements("Straight").Select(s => (string)s.Attribute("P1") + " " + (string)s.Attribute("P2")));

            XElement hole = regions[1].Element("Contour").Element("Circle");
            Assert.Equal("20,15", (string)hole.Attribute("Center"));
            Assert.Equal("5", (string)hole.Attribute("Radius"));
            // The conversion also writes its messages into the shared error textbox.
            Assert.Contains("Analysis completed successfully!", Common.Start.textboxErrors.Text);
        }

        [Fact]
        public void TheLPlateKeepsOneTopRegionWithItsSixSides()
        {
            XDocument file = XDocument.Load(Samples.convert("lplate.step"));

            // An L-shaped plate gives only one region, its outline made of six straight sides.
            XElement region = Assert.Single(file.Root.Elements("View").Elements("Region"));
            Assert.Equal("5", (string)region.Attribute("RelHeight"));
            Assert.Equal(6, region.Element("Contour").Elements("Straight").Count());
        }
    }
}
