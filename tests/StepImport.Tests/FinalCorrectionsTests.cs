/*
 * Covers the last correction passes on plate.step. A hand-made rectangle cut against a circle from
 * the file must flag the circle's region and leave exactly one arcs bundle, which
 * ArcsBundles.Start then records. A second test checks how an arcs bundle and a circle report
 * which one holds the other. Objects are staged in temp slots 5 and 6, which the intersection and
 * containment calls take by index.
 */
using System.Linq;
using Xunit;

namespace StepImport.Tests
{
    public class FinalCorrectionsTests
    {
        [Fact]
        public void APolygonCuttingTheHoleTurnsItIntoAnArcsBundleThatTheArcsInfoLists()
        {
            Samples.convert("plate.step");
            XML.Running.Current_FILE_XML file = XML.XMLObjects.Main.curFile_XML;
            // Objects are numbered from 1 to object2Count. First throws if the sample holds no
            // circle.
            int circle = Enumerable.Range(1, file.object2Count).First(i => file.objectType2[i] == Common.Variables.XMLObjectType2.circle);
            // Copies that circle into temp slot 5 so it can be intersected with slot 6.
            XML.XMLObjects.Functions.fromObjectToValues(circle, false, 5);

            XML.Running.Current_OBJECT.restart(6);
            XML.Running.Current_OBJECT frame = XML.XMLObjects.Main.tempObject[6];
            frame.objectType2 = Common.Variables.XMLObjectType2.polygon;
            frame.viewType = Common.Variables.viewType.top;
            // The rectangle spans 18 to 30 across and 5 to 25 up, and i % 4 closes it back to the
            // first corner.
            string[] corners = { "18,5", "30,5", "30,25", "18,25" };
            for (int i = 1; i <= 4; i++)
            {
                frame.straights[i, 1] = corners[i - 1];
                frame.straights[i, 2] = corners[i % 4];
            }
            frame.straightsCount = 4;

            GartaTia.FinalCorrections.Functions.newObjectFromOthersIntersection(5, 6);

            Assert.True(file.regionWrong[file.object2Region[circle]]);
            // Single throws unless exactly one arcs bundle exists, so this also checks that no
            // second bundle was made.
            int bundle = Enumerable.Range(1, file.object2Count).Single(i => file.objectType2[i] == Common.Variables.XMLObjectType2.arcsbundle);

            GartaTia.FinalCorrections.ArcsBundles.Start(1);

            Assert.Equal(1, file.circlesInArcsBundleCount);
            Assert.Equal(bundle, file.circlesInArcsBundle[1, 0]);
            // Column 0 holds the bundle's object number and column 3 holds the temp slot 5 used
            // above.
            Assert.Equal(5, file.circlesInArcsBundle[1, 3]);
        }

        [Fact]
        public void AnArcsBundleAndACircleTellWhichHoldsTheOther()
        {
            Samples.convert("plate.step");
            XML.Running.Current_OBJECT.restart(5);
            XML.Running.Current_OBJECT bundle = XML.XMLObjects.Main.tempObject[5];
            bundle.objectType2 = Common.Variables.XMLObjectType2.arcsbundle;
            for (int j = 1; j <= 4; j++)
            {
                // Each of the four arc rows gets 10 in column 3, and the circles below are sized
                // against that 10.
                bundle.arcCircle_vals[j, 3] = 10;
            }
            bundle.arcCircle_count = 4;
            XML.Running.Current_OBJECT.restart(6);
            XML.Running.Current_OBJECT circle = XML.XMLObjects.Main.tempObject[6];
            circle.objectType2 = Common.Variables.XMLObjectType2.circle;

            circle.coords = new double[] { 0, 1, 1, 2 };
            // A radius-2 circle at 1,1 gives 1, a radius-20 circle at the origin gives 2, and a
            // circle at 30,0 gives 0.
            Assert.Equal(1, XML.ObjectImprovements.Functions.circlesArcsBundlesContained(5, 6, false));
            circle.coords = new double[] { 0, 0, 0, 20 };
            Assert.Equal(2, XML.ObjectImprovements.Functions.circlesArcsBundlesContained(5, 6, false));
            circle.coords = new double[] { 0, 30, 0, 2 };
            Assert.Equal(0, XML.ObjectImprovements.Functions.circlesArcsBundlesContained(5, 6, false));
        }
    }
}
