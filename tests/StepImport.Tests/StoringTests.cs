/*
 * Checks how circles found in a conversion are stored, and that a repeated or zero-radius circle
 * is refused.
 */
using System.Linq;
using Xunit;

namespace StepImport.Tests
{
    public class StoringTests
    {
        /// <summary>
        /// Collects the value strings of the stored type-1 objects marked as circles; indices run
        /// from 1 to object1Count, so slot 0 is skipped.
        /// </summary>
        static string[] storedCircles()
        {
            XML.Running.Current_FILE_XML file = XML.XMLObjects.Main.curFile_XML;
            return Enumerable.Range(1, file.object1Count).Where(i => file.objectType1[i] == Common.Variables.XMLObjectType1.circle).Select(i => file.object1Vals[i]).ToArray();
        }

        [Fact]
        public void TheHoleOfThePlateIsStoredOnceFromBothOfItsEdges()
        {
            Samples.convert("plate.step");

            string[] circles = storedCircles();
            Assert.Single(circles);
            // The value ends with the view, then centre 20,15, then radius 5.
            Assert.EndsWith("*top*20*15*5", circles[0]);
        }

        [Fact]
        public void ARepeatedOrFlatCircleIsRefused()
        {
            Samples.convert("plate.step");
            Common.Start.curItem_Global.viewType = Common.Variables.viewType.top;

            // A centre of 20.01,15 with radius 5 repeats the stored hole and is refused, and a
            // radius of 0 is refused; only the third call adds a circle, making two.
            Assert.False(XML.ObjectsType1.Storing.storingValues_CIRCLE(new double[] { 0, 20.01, 15, 5 }, new double[] { 0, 5 }, true, 5));
            Assert.False(XML.ObjectsType1.Storing.storingValues_CIRCLE(new double[] { 0, 5, 5, 0 }, new double[] { 0, 5 }, true, 5));
            Assert.True(XML.ObjectsType1.Storing.storingValues_CIRCLE(new double[] { 0, 5, 5, 2 }, new double[] { 0, 5 }, true, 5));
            Assert.Equal(2, storedCircles().Length);
        }
    }
}
