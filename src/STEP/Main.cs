/*
 * Sets up STEP parsing state and runs the analysis of a STEP file. startingSTEP comes first: it
 * marks the global input as STEP type 2, resets the STEP file, STEP temp and XML temp state, and
 * initializes parsing. wholeAnalysisProcess then loads the file's lines and dispatches on the
 * input subtype, and final actions run after either branch.
 */
using Common;
using System.Windows.Forms;

namespace STEP
{
    class Main
    {
        public static STEP.Running.Current_FILE curFile_STEP;
        public static STEP.Running.Current_TEMP curTemp_STEP;

        public enum STEPObjectType1
        {
            undefined,
            circle,//1
            cylindrical_surface,
            circle_b_spline,//3
            line,//4
            spline//5
        }

        public static void startingSTEP()
        {
            // configure current inputType and inputType2
            Start.curFile_Global.inputType = Variables.inputType.STEP;
            Start.curFile_Global.inputType2 = Variables.inputType2.STEP_Type2;

            // temporary files
            STEP.Running.Current_FILE.restartEverything();
             STEP.Running.Current_TEMP.restartEverything();
            Start.tempItem = new XML.Running.Current_TEMP();

            // common
            STEP.Initialize.Start();
            STEP.Reading.ParsingCommon.populateElementsToSkip();

            curFile_STEP.inputFileCode = Variables.inputFileCode.type2;

            STEP.Reading.Parsing.initialisingParsing();
        }

        public static void wholeAnalysisProcess()
        {
            STEP.Reading.LinesStorage.populateLineArrays();
            analyseFile();
        }

        private static void analyseFile()
        {
            try
            {
                if (Start.curFile_Global.inputType2 == Variables.inputType2.STEP_Type2)
                {
                    STEP.Type2.startingType2();
                }
                else if (Start.curFile_Global.inputType2 == Variables.inputType2.STEP_Type1)
                {
                    // Type 1 input is not analysed here; getOut is set, and final actions still
                    // run after it.
                    Start.curFile_Global.getOut = true;
                }

                STEP.FinalActions.FinalActionsMain.startFinalActions();
            }
            catch
            {
                // Any exception from the dispatch or the final actions is reported here with the
                // file name and is not rethrown.
                Common.Functions.errorManagement("There was a problem while carrying out the main analysis for the file " + Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }
    }
}
