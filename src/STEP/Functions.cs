/*
 * Reads stored STEP entity text back by its global entity number, and reorders a 1-based
 * coordinate triple for a chosen view. readLine splits the number into a block and a slot through
 * LinesStorage.getArrayLocalValues, then indexes the shared Main.curFile_STEP.linesArray. It
 * therefore only gives text after LinesStorage.populateLineArrays has filled that array. Neither
 * method throws; problems go to Common.Functions.errorManagement.
 */
using System;

using STEP.Reading;

using static Common.Start;

namespace STEP
{
    class Functions
    {
        /// <summary>
        /// Returns the stored text with one leading "(" removed, or null for an empty slot. It
        /// returns an empty string when the index falls outside the array or the stored text is
        /// empty, because the exception lands in the catch before rtnVal changes.
        /// </summary>
        public static string readLine(int globalLineNumber, bool showError = true)
        {
            string rtnVal = "";

            try
            {
                int[] tmpArr = LinesStorage.getArrayLocalValues(globalLineNumber);
                int arrNum = tmpArr[1];
                int localLineNum = tmpArr[2];

                rtnVal = Main.curFile_STEP.linesArray[arrNum, localLineNum];

                // With showError false, a null slot reaches the Substring call below, and its
                // exception is caught silently, so null still comes back but with no message.
                if (rtnVal == null)
                {
                    if (showError == true)
                    {
                        Common.Functions.errorManagement("ERROR IN THE FILE STRUCTURE --- The referred line #" + globalLineNumber + " is not present in file " + curFile_Global.fileName, "", 3000, true, true);
                        // getOut is the shared stop flag that LinesStorage.populateLineArrays also
                        // checks.
                        curFile_Global.getOut = true;
                        return null;
                    }
                }

                if (rtnVal.Substring(0, 1) == "(")
                {
                    rtnVal = rtnVal.Substring(1, rtnVal.Length - 1);
                }
            }

            catch
            {
                if (showError == true)
                {
                    Common.Functions.errorManagement("WRONG FILE FORMAT -- The referred line #" + globalLineNumber + " is not present in file " + curFile_Global.fileName, "", 3000, true, true);
                }
            }
            return rtnVal;
        }


        /// <summary>
        /// Fills a new 4-element array from input slots 1 to 3 in an order set by the view, leaving
        /// index 0 at zero. For example, {0,10,20,30} gives {0,20,30,10} for a left view and
        /// {0,10,30,20} for a front view.
        /// </summary>
        public static double[] adaptValsToViewType(double[] inputVals, Common.Variables.viewType inputViewType, Common.Variables.XMLObjectType1 inputType1)
        {
            double[] tmpVals = new double[4];

            try
            {
                // Inputs shorter than 4 skip the view mapping: exactly 3 elements copies slots 1
                // and 2 unchanged, and anything shorter returns all zeros.
                if (inputVals.GetLength(0) < 4)
                {
                    if (inputVals.GetLength(0) == 3)
                    {
                        tmpVals[1] = inputVals[1];
                        tmpVals[2] = inputVals[2];
                    }
                    return tmpVals;
                }

                if (inputViewType == Common.Variables.viewType.bottom || inputViewType == Common.Variables.viewType.top)
                {
                    tmpVals[1] = inputVals[1]; tmpVals[2] = inputVals[2]; tmpVals[3] = inputVals[3];
                }
                else if (inputViewType == Common.Variables.viewType.left || inputViewType == Common.Variables.viewType.right)
                {
                    tmpVals[1] = inputVals[2]; tmpVals[2] = inputVals[3]; tmpVals[3] = inputVals[1];
                }
                else if (inputViewType == Common.Variables.viewType.front || inputViewType == Common.Variables.viewType.back)
                {
                    tmpVals[1] = inputVals[1]; tmpVals[2] = inputVals[3]; tmpVals[3] = inputVals[2];
                }
                else
                {
                    // An unlisted view type, or an exception such as a null input, is reported and
                    // leaves the result all zeros.
                    Common.Functions.errorManagement("There was a problem while extracting the values for a " + inputType1.ToString().ToUpper() + " in file " + curFile_Global.fileName, "", 3000, true, true);
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem while extracting the values for a " + inputType1.ToString().ToUpper() + " in file " + curFile_Global.fileName, "", 3000, true, true);
            }
            return tmpVals;
        }
    }
}
