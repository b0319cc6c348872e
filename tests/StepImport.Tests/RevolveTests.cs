/*
 * Converts split revolve samples to XML and checks both the written regions and the revolve flags
 * and messages. The shaft yields one pure revolve region, while the hub flange yields a revolve
 * region plus one region per hole. The profile helpers are then tested on a hand-built stepped
 * profile, and the chamfer fix on a plain cone. Samples.convert returns the path of the XML it
 * writes, which XDocument.Load reads back.
 */
using System.Linq;
using System.Xml.Linq;
using GartaTia.Revolve;
using Xunit;

namespace StepImport.Tests
{
    public class RevolveTests
    {
        static string[] profileOf(XElement region)
        {
            // Joins P1 and P2 of each Straight into "P1 P2" strings, in document order, so whole
            // profiles can be compared as arrays.
            return region.Element("Profile").Elements("Straight").Select(s => (string)s.Attribute("P1") + " " + (string)s.Attribute("P2")).ToArray();
        }

        [Fact]
        public void TheShaftIsWrittenAsAPureRevolveWithItsWholeProfile()
        {
            XDocument file = XDocument.Load(Samples.convert("shaft-split.step"));

            Assert.True(XML.XMLObjects.Main.curFile_XML.revolvePure);
            Assert.Contains("TYPE 2 REVOLVE PURE", Common.Start.textboxErrors.Text);
            XElement region = Assert.Single(file.Root.Elements("View").Elements("Region"));
            Assert.Equal("25", (string)region.Attribute("RelHeight"));
            Assert.Equal("Revolution", (string)region.Element("Processing").Element("Boundary").Attribute("Type"));
            Assert.Equal("10", (string)region.Element("Contour").Element("Circle").Attribute("Radius"));
            // The expected profile runs from 0,25 out to 6,25, down the step to 10,10, then to
            // 10,0, and closes back along the axis.
            Assert.Equal(new[] { "0,25 6,25", "6,25 6,10", "6,10 10,10", "10,10 10,0", "10,0 0,0", "0,0 0,25" }, profileOf(region));
        }

        [Fact]
        public void TheHubFlangeIsARevolveWithItsHolesAsTheirOwnRegions()
        {
            XDocument file = XDocument.Load(Samples.convert("hubflange-split.step"));

            Assert.True(XML.XMLObjects.Main.curFile_XML.revolveNonConcentric);
            Assert.Contains("TYPE 2 REVOLVE WITH NON-CONCENTRIC ELEMENTS", Common.Start.textboxErrors.Text);
            XElement[] regions = file.Root.Elements("View").Elements("Region").ToArray();
            Assert.Equal(5, regions.Length);
            Assert.Equal("15", (string)regions[0].Attribute("RelHeight"));
            Assert.Equal("Revolution", (string)regions[0].Element("Processing").Element("Boundary").Attribute("Type"));
            Assert.Equal("20", (string)regions[0].Element("Contour").Element("Circle").Attribute("Radius"));
            Assert.Equal(new[] { "0,15 8,15", "8,15 8,5", "8,5 20,5", "20,5 20,0", "20,0 0,0", "0,0 0,15" }, profileOf(regions[0]));

            // Assert.Single fails if any hole region holds more or fewer than one circle.
            XElement[] holes = regions.Skip(1).Select(r => Assert.Single(r.Element("Contour").Elements("Circle"))).ToArray();
            Assert.All(holes, h => Assert.Equal("2", (string)h.Attribute("Radius")));
            // Sorting with ordinal order makes the check independent of the order in which the
            // holes are written.
            Assert.Equal(new[] { "-14,0", "0,-14", "0,14", "14,0" }, holes.Select(h => (string)h.Attribute("Center")).OrderBy(c => c, System.StringComparer.Ordinal));
        }

        [Fact]
        public void TheProfileRulesFindPointsBaseAndChanges()
        {
            Samples.convert("shaft-split.step");
            // The stepped shaft traced up the axis, out along the top, down the outside and back.
            string[,] profile = new string[8, 5];
            string[] points = { "0,0", "0,25", "6,25", "6,10", "10,10", "10,0", "0,0" };
            // Row i runs from points[i-1] to points[i], so rows 1 to 6 form the closed outline and
            // row 7 stays empty.
            for (int i = 1; i <= 6; i++)
            {
                profile[i, 1] = points[i - 1];
                profile[i, 2] = points[i];
            }

            // Row 3 runs from 6,25 to 6,10, and the expected result is its end point, 6 and 10.
            Assert.Equal(new double[] { 6, 10 }, Functions.radiusHeightFromRevolveProfile(profile, 3, 2));
            Assert.True(Functions.curProfilePosIsValid(profile, 6));
            // Row 7 holds no straight, so it is not a valid position.
            Assert.False(Functions.curProfilePosIsValid(profile, 7));
            Assert.Equal(5, Functions.getPos1Base(profile));
            Assert.Equal(3, Functions.diffRadiusHeightFromPoint(profile, 2, true));
            Assert.Equal(4, Functions.diffRadiusHeightFromPoint(profile, 3, false));
            Assert.Equal(2, Functions.diffRadiusHeightFromPoint(profile, 4, true, 1, false));

            // A value in column 0 of row 3 makes the same call return -1,-1.
            profile[3, 0] = "4";
            Assert.Equal(new double[] { -1, -1 }, Functions.radiusHeightFromRevolveProfile(profile, 3, 2));
        }

        [Fact]
        public void AConeWithNoChamferKeepsItsProfile()
        {
            Samples.convert("shaft-split.step");
            // A closed triangle from 0,0 to 10,0 to 0,25 and back. Assert.Equal compares the
            // arrays cell by cell, so the fix must leave every cell as it was.
            string[,] cone = new string[6, 5];
            string[] points = { "0,0", "10,0", "0,25", "0,0" };
            for (int i = 1; i <= 3; i++)
            {
                cone[i, 1] = points[i - 1];
                cone[i, 2] = points[i];
            }

            Assert.Equal(cone, Enhancements2.fixingChamfers_simple(cone));
        }
    }
}
