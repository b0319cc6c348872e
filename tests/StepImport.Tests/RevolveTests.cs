using System.Linq;
using System.Xml.Linq;
using GartaTia.Revolve;
using Xunit;

namespace StepImport.Tests
{
    public class RevolveTests
    {
        [Fact]
        public void TheShaftIsWrittenAsAPureRevolveWithBothRadiiInItsProfile()
        {
            XDocument file = XDocument.Load(Samples.convert("shaft.step"));

            Assert.True(XML.XMLObjects.Main.curFile_XML.revolvePure);
            Assert.Contains("REVOLVE PURE", Common.Start.textboxErrors.Text);
            XElement region = Assert.Single(file.Root.Elements("View").Elements("Region"));
            Assert.Equal("Revolution", (string)region.Element("Processing").Element("Boundary").Attribute("Type"));
            Assert.Equal("10", (string)region.Element("Contour").Element("Circle").Attribute("Radius"));
            string[] radii = region.Element("Profile").Elements("Straight").Select(s => ((string)s.Attribute("P2")).Split(',')[0]).ToArray();
            Assert.Contains("6", radii);
            Assert.Contains("10", radii);
        }

        [Fact]
        public void TheProfileRulesFindPointsBaseAndChanges()
        {
            Samples.convert("shaft.step");
            // The stepped shaft traced up the axis, out along the top, down the outside and back.
            string[,] profile = new string[8, 5];
            string[] points = { "0,0", "0,25", "6,25", "6,10", "10,10", "10,0", "0,0" };
            for (int i = 1; i <= 6; i++)
            {
                profile[i, 1] = points[i - 1];
                profile[i, 2] = points[i];
            }

            Assert.Equal(new double[] { 6, 10 }, Functions.radiusHeightFromRevolveProfile(profile, 3, 2));
            Assert.True(Functions.curProfilePosIsValid(profile, 6));
            Assert.False(Functions.curProfilePosIsValid(profile, 7));
            Assert.Equal(5, Functions.getPos1Base(profile));
            Assert.Equal(3, Functions.diffRadiusHeightFromPoint(profile, 2, true));
            Assert.Equal(4, Functions.diffRadiusHeightFromPoint(profile, 3, false));
            Assert.Equal(2, Functions.diffRadiusHeightFromPoint(profile, 4, true, 1, false));

            profile[3, 0] = "4";
            Assert.Equal(new double[] { -1, -1 }, Functions.radiusHeightFromRevolveProfile(profile, 3, 2));
        }
    }
}
