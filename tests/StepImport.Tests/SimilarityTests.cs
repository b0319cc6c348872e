/*
 * Checks the comparisons that decide whether two drawn shapes count as the same: straights,
 * circles, arcs and splines, each with a ratio of 0.99 and with pairs that should and should not
 * match. Points are passed as strings after an empty first entry, while circles and arcs are
 * passed as number arrays.
 */
using Xunit;
using XML.ObjectsType1;

namespace StepImport.Tests
{
    public class SimilarityTests
    {
        // The values are read the way the program reads them, which needs the state of a run.
        public SimilarityTests()
        {
            // xUnit builds a new instance for each test, so this conversion runs again before
            // every fact.
            Samples.convert("box.step");
        }

        [Fact]
        public void StraightsAreTheSameInEitherDirectionWithinTheRatio()
        {
            Assert.True(Similarity.twoStraightsAreSimilar(new[] { "", "0,0", "10,0" }, new[] { "", "10,0", "0,0" }, 0.99));
            Assert.True(Similarity.twoStraightsAreSimilar(new[] { "", "1,5", "10,5" }, new[] { "", "1,5", "10.05,5" }, 0.99));
            // Moving the end from 10 to 12 falls outside the ratio, while 10.05 in the line above
            // stays within it.
            Assert.False(Similarity.twoStraightsAreSimilar(new[] { "", "1,5", "10,5" }, new[] { "", "1,5", "12,5" }, 0.99));
        }

        [Fact]
        public void CirclesCompareCentreAndRadius()
        {
            Assert.True(Similarity.twoCirclesAreSimilar(new double[] { 0, 20, 15, 5 }, new double[] { 0, 20, 15, 5.02 }, 0.99));
            Assert.False(Similarity.twoCirclesAreSimilar(new double[] { 0, 20, 15, 5 }, new double[] { 0, 20, 15, 6 }, 0.99));
            Assert.False(Similarity.twoCirclesAreSimilar(new double[] { 0, 20, 15, 5 }, new double[] { 0, 25, 15, 5 }, 0.99));
        }

        [Fact]
        public void ArcsAreTheSameWhenDrawnEitherWayButNotTheOtherHalf()
        {
            double[] arc = { 0, 0, 0, 10, 0, 180 };
            // Changing the last two values to 180 and -180 gives the same arc drawn the other way,
            // while 180 and 180 does not.
            Assert.True(Similarity.twoArcsAreSimilar(arc, new double[] { 0, 0, 0, 10, 180, -180 }, 0.99));
            Assert.False(Similarity.twoArcsAreSimilar(arc, new double[] { 0, 0, 0, 10, 180, 180 }, 0.99));
            Assert.True(Similarity.determineAnglesAlreadyThere(10, 80, 90, -80));
            Assert.False(Similarity.determineAnglesAlreadyThere(10, 80, 90, 80));
        }

        [Fact]
        public void SplinesCompareAllFourPointsInEitherOrder()
        {
            string[] spline = { "", "0,0", "1,2", "3,2", "4,0" };
            Assert.True(Similarity.twoSplinesAreSimilar(spline, new[] { "", "4,0", "3,2", "1,2", "0,0" }, 0.99));
            Assert.False(Similarity.twoSplinesAreSimilar(spline, new[] { "", "0,0", "1,3", "3,2", "4,0" }, 0.99));
        }
    }
}
