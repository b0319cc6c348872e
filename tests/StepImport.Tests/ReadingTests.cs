/*
 * Checks how STEP text is read and stored: the line array, looking up an entity by number, the
 * list of solid breps, the unit factor and the detected input type. Variants are made by editing
 * box.step into copies in the temp folder, one to swap units and schema and one to add a brep. It
 * also checks that two straights leaving one point are merged by fixingStraightsInArcs, and that
 * extractValues keeps exponent numbers whole.
 */
using System.IO;
using Xunit;

namespace StepImport.Tests
{
    public class ReadingTests
    {
        [Fact]
        public void ReadingASampleStoresItsLinesBrepAndUnits()
        {
            Samples.convert("box.step");

            Assert.StartsWith("APPLICATION_PROTOCOL_DEFINITION", STEP.Main.curFile_STEP.linesArray[1, 1]);
            // readLine takes the entity number, so brep #15 is found by its number and not by file
            // position.
            Assert.StartsWith("MANIFOLD_SOLID_BREP", STEP.Functions.readLine(15, true));
            Assert.Equal(1, STEP.Main.curFile_STEP.brepCount);
            Assert.Equal(15, STEP.Main.curFile_STEP.brepArray[1]);
            // Millimetres give a factor of 1.0, with no scaling.
            Assert.Equal(1.0, STEP.Main.curFile_STEP.unitsConversionFactor);
            Assert.Equal(Common.Variables.inputType2.STEP_Type2, Common.Start.curFile_Global.inputType2);
        }

        [Fact]
        public void UnitsAndSchemaComeFromTheFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "inch.step");
            // Swaps the millimetre unit for an inch unit and changes the schema name. The results
            // should then show a factor of 25.4, the name "inches" and a wrongSchema flag.
            File.WriteAllText(file, File.ReadAllText(Samples.path("box.step")).Replace("SI_UNIT(.MILLI.,.METRE.)", "CONVERSION_BASED_UNIT('INCH',#999)").Replace("'CONFIG_CONTROL_DESIGN'", "'AUTOMOTIVE_DESIGN'"));

            Samples.convert(file);

            Assert.Equal(25.4, STEP.Main.curFile_STEP.unitsConversionFactor);
            Assert.Equal("inches", STEP.Main.curFile_STEP.unitsName);
            Assert.True(STEP.Main.curFile_STEP.wrongSchema);
        }

        [Fact]
        public void ABrepThatEndsTheDataIsStoredAfterTheFirst()
        {
            string file = Path.Combine(Path.GetTempPath(), "twobreps.step");
            string text = File.ReadAllText(Samples.path("box.step"));
            // The new brep goes just before the last ENDSEC, which makes it the final entity in
            // the data section.
            File.WriteAllText(file, text.Insert(text.LastIndexOf("ENDSEC;"), "#351 = MANIFOLD_SOLID_BREP('',#16);\n"));

            Samples.convert(file);

            Assert.Equal(2, STEP.Main.curFile_STEP.brepCount);
            Assert.Equal(351, STEP.Main.curFile_STEP.brepArray[2]);
        }

        [Fact]
        public void TwoStraightsMeetingAtAPointStraightAreJoinedPastAnEmptyRow()
        {
            Samples.convert("box.step");
            // Row 2 is a zero-length straight at 0,5. Rows 3 and 4 both leave 0,5, one going to
            // 10,0 and one to 10,10.
            string[,] straights = new string[5, 8];
            straights[2, 1] = "0,5"; straights[2, 2] = "0,5";
            straights[3, 1] = "0,5"; straights[3, 2] = "10,0";
            straights[4, 1] = "0,5"; straights[4, 2] = "10,10";

            string[,] fixedStraights = STEP.Bundles.ArcsBundlesNew.Aux.fixingStraightsInArcs(straights);

            // The two straights become one running from 10,0 to 10,10, written into row 2, and row
            // 3 is left empty.
            Assert.Equal("10,0", fixedStraights[2, 1]);
            Assert.Equal("10,10", fixedStraights[2, 2]);
            Assert.Null(fixedStraights[3, 1]);
        }

        [Fact]
        public void ANumberWithAnExponentIsReadAsOneValue()
        {
            string[,] values = STEP.Reading.ParsingCommon.extractValues("CARTESIAN_POINT('',(1.E-03,2.5E+01,0.))", 0);

            // 1.E-03 must come back as 0.001 and 2.5E+01 as 25, so the sign after the E must not
            // split the value.
            Assert.Equal(0.001, Common.Functions.convertToDouble(values[1, 1]));
            Assert.Equal(25, Common.Functions.convertToDouble(values[1, 2]));
            Assert.Equal(0, Common.Functions.convertToDouble(values[1, 3]));
        }
    }
}
