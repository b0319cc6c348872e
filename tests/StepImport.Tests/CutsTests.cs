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
            Assert.Equal(0, Cuts.lineCutByLine(new[] { "", "0,0", "10,10" }, new[] { "", "0,10", "10,0" }, 1));
            Assert.Equal(2, Cuts.lineCutByLine(new[] { "", "0,0", "10,0" }, new[] { "", "5,0", "5,10" }, 1));
            Assert.Equal(-1, Cuts.lineCutByLine(new[] { "", "0,0", "10,0" }, new[] { "", "10,0", "10,10" }, 1));
            Assert.Equal(-1, Cuts.lineCutByLine(new[] { "", "0,0", "10,0" }, new[] { "", "0,5", "10,5" }, 1));
            Assert.Equal(-1, Cuts.lineCutByLine(new[] { "", "0,0", "10,0" }, new[] { "", "20,-5", "20,5" }, 1));
        }

        [Fact]
        public void ALineCutsACircleItCrossesButNotOneItTouches()
        {
            double[] circle = { 0, 20, 15, 5 };
            Assert.True(Cuts.circleCutByLine(new[] { "", "0,15", "40,15" }, circle, 1));
            Assert.False(Cuts.circleCutByLine(new[] { "", "0,20", "40,20" }, circle, 1));
            Assert.False(Cuts.circleCutByLine(new[] { "", "0,0", "40,0" }, circle, 1));
        }

        [Fact]
        public void CirclesCutWhenTheyOverlapButNotWhenTheyTouchOrNest()
        {
            double[] circle = { 0, 0, 0, 10 };
            Assert.True(Cuts.circleCutByCircle(circle, new double[] { 0, 15, 0, 10 }));
            Assert.False(Cuts.circleCutByCircle(circle, new double[] { 0, 20, 0, 10 }));
            Assert.False(Cuts.circleCutByCircle(circle, new double[] { 0, 0, 0, 5 }));
            Assert.False(Cuts.circleCutByCircle(circle, new double[] { 0, 40, 0, 10 }));
        }
    }
}
