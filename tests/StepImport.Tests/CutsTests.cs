/*
 * Checks the geometry helpers on small hand-made shapes: whether two straights cross, whether a
 * straight or a circle cuts a circle, whether a point lies in a triangle or an arc, and how an arc
 * crossing the centre has its sweep turned. Points are "x,y" strings in slots 1 and 2 of a row
 * whose slot 0 is left empty. Circles are number arrays with slot 0 unused, the centre in slots 1
 * and 2 and the radius in slot 3. Every test depends on the run state that the constructor builds
 * from box.step.
 */
using Common.Calcs;
using Xunit;

namespace StepImport.Tests
{
    public class CutsTests
    {
        // The values are read the way the program reads them, which needs the state of a run.
        public CutsTests()
        {
            Samples.convert("box.step");
        }

        [Fact]
        public void LinesCutWhenTheyCrossButNotWhenTheyOnlyShareAnEnd()
        {
            // Two diagonals crossing midway give 0. A segment starting on the inside of the first
            // gives 2. A shared end, a parallel line and a segment at x=20 that would meet only if
            // extended past 10 all give -1.
            Assert.Equal(0, Cuts.lineCutByLine(new[] { "", "0,0", "10,10" }, new[] { "", "0,10", "10,0" }, 1));
            Assert.Equal(2, Cuts.lineCutByLine(new[] { "", "0,0", "10,0" }, new[] { "", "5,0", "5,10" }, 1));
            Assert.Equal(-1, Cuts.lineCutByLine(new[] { "", "0,0", "10,0" }, new[] { "", "10,0", "10,10" }, 1));
            Assert.Equal(-1, Cuts.lineCutByLine(new[] { "", "0,0", "10,0" }, new[] { "", "0,5", "10,5" }, 1));
            Assert.Equal(-1, Cuts.lineCutByLine(new[] { "", "0,0", "10,0" }, new[] { "", "20,-5", "20,5" }, 1));
        }

        [Fact]
        public void ALineCutsACircleItCrossesButNotOneItTouches()
        {
            // The circle is centred at 20,15 with radius 5. So y=15 passes through the centre,
            // y=20 only touches the top, since 15+5=20, and y=0 misses the circle.
            double[] circle = { 0, 20, 15, 5 };
            Assert.True(Cuts.circleCutByLine(new[] { "", "0,15", "40,15" }, circle, 1));
            Assert.False(Cuts.circleCutByLine(new[] { "", "0,20", "40,20" }, circle, 1));
            Assert.False(Cuts.circleCutByLine(new[] { "", "0,0", "40,0" }, circle, 1));
        }

        [Fact]
        public void CirclesCutWhenTheyOverlapButNotWhenTheyTouchOrNest()
        {
            // The centres here are 15, 20, 0 and 40 apart, with radii of 10 each except a nested
            // 5. Only 15 < 10+10 is a real overlap: at 20 the circles touch, and the radius-5
            // circle lies wholly inside.
            double[] circle = { 0, 0, 0, 10 };
            Assert.True(Cuts.circleCutByCircle(circle, new double[] { 0, 15, 0, 10 }));
            Assert.False(Cuts.circleCutByCircle(circle, new double[] { 0, 20, 0, 10 }));
            Assert.False(Cuts.circleCutByCircle(circle, new double[] { 0, 0, 0, 5 }));
            Assert.False(Cuts.circleCutByCircle(circle, new double[] { 0, 40, 0, 10 }));
        }

        [Fact]
        public void APointIsInsideASlantedTriangleOnlyWhereItLies()
        {
            // Slot 6 is cleared with restart and then filled as a closed triangle. The i % 3 makes
            // edge 3 run from corner 3 back to corner 1.
            XML.Running.Current_OBJECT.restart(6);
            XML.Running.Current_OBJECT triangle = XML.XMLObjects.Main.tempObject[6];
            triangle.objectType2 = Common.Variables.XMLObjectType2.straightsbundle;
            string[] corners = { "-2,-1", "3,-2", "1,3" };
            for (int i = 1; i <= 3; i++)
            {
                triangle.straights[i, 1] = corners[i - 1];
                triangle.straights[i, 2] = corners[i % 3];
            }
            triangle.straightsCount = 3;

            // The points read as 0,0, which lies inside the triangle, and 2.5,1.5, which lies just
            // outside the edge from 3,-2 to 1,3.
            Assert.True(Containing.pointContainedByObject(new double[] { 0, 0, 0 }, 6, 0, Common.Variables.XMLObjectType1.undefined, 7));
            Assert.False(Containing.pointContainedByObject(new double[] { 0, 2.5, 1.5 }, 6, 0, Common.Variables.XMLObjectType1.undefined, 7));
        }

        [Fact]
        public void APointBelowOrLeftOfTheCentreLiesInTheArcThatSpansIt()
        {
            // The arc is on the unit circle about the origin. The point 0,-1 sits at 270 degrees
            // and 0,1 at 90 degrees.
            Assert.True(Arcs.pointInArc(new double[] { 0, 0, 0, 1, 180, 180 }, new double[] { 0, 0, -1 }, 7));
            Assert.True(Arcs.pointInArc(new double[] { 0, 0, 0, 1, 90, 180 }, new double[] { 0, -1, 0 }, 7));
            Assert.False(Arcs.pointInArc(new double[] { 0, 0, 0, 1, 180, 180 }, new double[] { 0, 0, 1 }, 7));
        }

        [Fact]
        public void AnArcAcrossTheCentreIsTurnedOnlyWhenItsEndsAndNeighboursSpreadAlike()
        {
            double[] circle = { 0, 0, 0, 10 };
            double[] sweep = { 0, 0, 90 };
            bool[] fromCircle = new bool[3];

            // Rows 1 and 2 of each array are the same point. The first arc end is at 10,-1 and the
            // last at -10,1, on opposite sides of the centre.
            double[,] first = { { 0, 0, 0 }, { 0, 10, -1 }, { 0, 10, -1 } };
            double[,] last = { { 0, 0, 0 }, { 0, -10, 1 }, { 0, -10, 1 } };
            // -270 is the 90-degree sweep less a full turn of 360.
            Assert.Equal(-270, Common.Functions.dealingWithConvergDivergCases(first, last, circle, sweep, fromCircle));

            // Moving only the row-2 points, so they spread differently from the ends, makes the
            // sweep come back as 90, unturned.
            first[2, 1] = 1; first[2, 2] = -20;
            last[2, 1] = -1; last[2, 2] = 20;
            Assert.Equal(90, Common.Functions.dealingWithConvergDivergCases(first, last, circle, sweep, fromCircle));
        }
    }
}
