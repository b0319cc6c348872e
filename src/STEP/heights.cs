/*
 * Works out, for the current STEP face, which view plane it lies in and its height along that
 * plane, and writes both into Start.curItem_Global.viewType and relHeight. heights_viewType_main
 * follows the face's reference to its surface entity and branches on that entity's text. Bounded
 * b-spline surfaces are read as point grids, b_spline_surface_with_knots as four referenced
 * points, quasi-uniform surfaces as four cartesian points, and any other surface through its axis
 * placement. The placement path fills the shared arrays Main.curFile_STEP.heights_vals1,
 * heights_vals2 and heights_vals3. viewTypeHeightFromValsArrays then classifies the axis, and
 * lastCalculatingBits applies corrections, folds large heights and records them through
 * XML.Heights.populatingGlobalHeightVariables. recheckStraightCoords is a separate entry that
 * re-derives the view from Main.curTemp_STEP.straightsOrigInfo.
 */
using System;
using System.Linq;

using Common;
using XML;
using STEP;

namespace STEP
{
    /// <summary>
    /// Static members only: all state lives on Start.curItem_Global, Main.curFile_STEP and
    /// Main.curTemp_STEP, so results depend on which item and file those hold when a method runs.
    /// </summary>
    class Heights
    {
        //the main funct.
        public static void heights_viewType_main()
        {
            // Any exception in the face analysis is caught at the bottom and reported through
            // errorManagement, for example a null or short argument array or a failed reference
            // read. The item then keeps whatever height and view were written before the failure.
            try
            {
                // Height and the ignore flag are reset first so that early returns leave a defined
                // height. viewType is not reset here, and it carries over from the previous item
                // on any path that never sets it.
                Start.curItem_Global.absHeight = 0;
                Start.curItem_Global.relHeight = 0;
                Start.curItem_Global.ignoreItem = false;
                string startLine = Main.curFile_STEP.curAdvancedFace;
                // Only the first entry of group 2 is used below, as the reference to the face's
                // surface; group 1 serves only in the null check.
                double[] inputArgs = Reading.Parsing.analyseLine(startLine, 1, true);
                double[] inputArgs2 = Reading.Parsing.analyseLine(startLine, 2, true);
                // A face line missing either group is treated as a flat top face at height 0.
                if (inputArgs == null || inputArgs2 == null)
                {
                    Start.curItem_Global.viewType = Common.Variables.viewType.top;
                    Start.curItem_Global.relHeight = 0;
                    return;
                }
                //end of exit conditions.
                string mainLine = STEP.Functions.readLine(Convert.ToInt32(inputArgs2[1]));
                string tempType = Common.Functions.getMainEntity(mainLine);
                Main.curFile_STEP.curAdvancedFaceType = tempType;
                // Cleared for every face and set only when the surface line mentions
                // bounded_surface.
                Start.curItem_Global.height_Bounded_Surface = false;
                if (mainLine.ToLower().Contains("bounded_surface"))
                {
                    Start.curItem_Global.height_Bounded_Surface = true;
                    bool calculationSuccess = false;
                    // The b-spline test looks only at the first 41 characters: 15 for
                    // bounded_surface, 16 for b_spline_surface, plus 10. A line shorter than that
                    // makes Substring throw and ends in the outer catch.
                    if (mainLine.ToLower().Substring(0, "bounded_surface".Length + "b_spline_surface".Length + 10).Contains("b_spline_surface"))
                    {
                        // Group 1 holds point references at indices 1..n-1, where n is the array
                        // length. Row i of splineVal receives x, y and z of point i in columns
                        // 1..3, and row 0 and column 0 stay unused.
                        double[] inputArgs3 = Reading.Parsing.analyseLine(mainLine, 1, true);
                        double[,] splineVal = new double[inputArgs3.GetLength(0), 4];
                        int i = 0;
                        do
                        {
                            i = i + 1;
                            // Each referenced line is parsed and its first three values copied; a
                            // line with fewer than three values throws on the copy.
                            mainLine = STEP.Functions.readLine(Convert.ToInt32(inputArgs3[i]));
                            double[] transitionVal = Reading.Parsing.analyseLine(mainLine, 1, true);

                            int j = 0;
                            do
                            {
                                j = j + 1;
                                splineVal[i, j] = transitionVal[j];
                            } while (j < 3);
                        } while (i < inputArgs3.GetLength(0) - 1);
                        //end of reading splines into a spreadsheet

                        if (inputArgs3.GetLength(0) >= 5)
                            if ((inputArgs3.GetLength(0) - 1) % 2 == 0)
                            {
                                //calculate main height:
                                Start.curItem_Global.viewType = Common.Variables.viewType.undefined;
                                // Only grids with at least 4 points and an even point count reach
                                // this block: n ≥ 5 with n-1 even, so n = 9 gives 8 points. Any
                                // other count leaves calculationSuccess false.
                                double finalVal = 0;
                                int finalI = 0;
                                i = 0;
                                // Walks consecutive pairs (1,2), (2,3) … (n-2,n-1). In each pair
                                // it looks for an axis where exactly one of the two values matches
                                // 0 under comparingSimilarVals with tolerance 0.99, and takes the
                                // other value. If several axes qualify, the highest-numbered one
                                // wins. Every pair must give the same axis, otherwise finalI is
                                // cleared and the loop stops.
                                do
                                {
                                    i = i + 1;
                                    double yes = 0;
                                    int no = 0; //we should be left with the only changing axis
                                    int j = 0;
                                    do
                                    {
                                        j = j + 1;
                                        // Example: the pair (0,0,5),(10,0,0) qualifies on axis 1
                                        // with 10 and on axis 3 with 5, so axis 3 and value 5 are
                                        // kept.
                                        if (Common.Functions.comparingSimilarVals(splineVal[i, j], 0, 0.99) && !Common.Functions.comparingSimilarVals(splineVal[i + 1, j], 0, 0.99))
                                        {
                                            yes = splineVal[i + 1, j];
                                            no = j;
                                        }
                                        else if (!Common.Functions.comparingSimilarVals(splineVal[i, j], 0, 0.99) && Common.Functions.comparingSimilarVals(splineVal[i + 1, j], 0, 0.99))
                                        {
                                            yes = splineVal[i, j];
                                            no = j;
                                        }
                                    } while (j < 3);
                                    // A pair with no qualifying axis gives no answer here, and
                                    // finalI = 0 sends control to the fallback below.
                                    if (no == 0)
                                    {
                                        finalI = 0;
                                        break; //if it's zero then it means two crazy values were found, there is no solution then
                                    }
                                    // A pair naming a different axis than the earlier pairs also
                                    // drops to the fallback.
                                    if (finalI != 0 && no != finalI)
                                    {
                                        finalI = 0;
                                        break;
                                    }
                                    // finalVal ends as the value from the last pair checked.
                                    finalI = no;
                                    finalVal = yes;
                                } while (i < inputArgs3.GetLength(0) - 2);
                                // Fallback: for each axis, counts how many of points 2..n-1 match
                                // point 1 on that axis (tolerance 0.99). An axis qualifies once
                                // the count reaches both 50 and 35% of n; with n = 200 that means
                                // 70 matches, and with n below 52 no axis can qualify. The result
                                // is used only if exactly one axis qualifies, taking point 1's
                                // value there. Zero or several qualifying axes leave finalI at 0.
                                if (finalI == 0)
                                {
                                    int fallbackValue = 0;
                                    double fallBackVal = 0;
                                    int fallbackCounter = 0;
                                    int j = 0;
                                    do
                                    {
                                        j = j + 1;
                                        // finalI is reused as a per-axis found marker and reset
                                        // for each axis.
                                        finalI = 0;
                                        i = 1;
                                        int totFallback = 0;
                                        double axisVal = splineVal[i, j];
                                        do
                                        {
                                            i = i + 1;
                                            if (Common.Functions.comparingSimilarVals(splineVal[i, j], axisVal, 0.99))
                                                totFallback++;
                                            // The threshold is tested after every point, so the
                                            // scan of an axis stops as soon as it is met.
                                            if (totFallback >= 50 && Convert.ToDouble(totFallback) / Convert.ToDouble(inputArgs3.GetLength(0)) >= 0.35)
                                            {
                                                finalI = j;
                                                break;
                                            }
                                        } while (i < inputArgs3.GetLength(0) - 1);
                                        if (finalI > 0)
                                        {
                                            fallbackCounter++;
                                            fallbackValue = finalI;
                                            fallBackVal = splineVal[1, j];
                                        }

                                    } while (j < 3);
                                    if (fallbackCounter == 1)
                                    {
                                        finalI = fallbackValue;
                                        finalVal = fallBackVal;
                                    }
                                    else
                                        finalI = 0;
                                }
                                // The chosen value is scaled by unitsConversionFactor and rounded
                                // to 6 decimals. Axis 1 maps to left, 2 to front and 3 to top.
                                if (finalI != 0)
                                {
                                    Start.curItem_Global.relHeight = Math.Round(finalVal * Main.curFile_STEP.unitsConversionFactor, 6);
                                    if (finalI == 1)
                                        Start.curItem_Global.viewType = Common.Variables.viewType.left;
                                    else if (finalI == 2)
                                        Start.curItem_Global.viewType = Common.Variables.viewType.front;
                                    else if (finalI == 3)
                                        Start.curItem_Global.viewType = Common.Variables.viewType.top;

                                    calculationSuccess = true;
                                }
                                else
                                {
                                    // When neither method finds an axis, the face still counts as
                                    // a success. It becomes top, with height taken from point 1's
                                    // third column as read, unscaled.
                                    calculationSuccess = true;
                                    Start.curItem_Global.viewType = Common.Variables.viewType.top;
                                    //falsifying fix:
                                    try
                                    {
                                        Start.curItem_Global.relHeight = splineVal[1, 3];
                                    }
                                    catch
                                    {
                                        Start.curItem_Global.relHeight = 0;
                                    }
                                }
                            }
                    }
                    // Reached when the b-spline test failed or the point count was rejected. The
                    // item is set to top at height 0 and flagged ignoreItem.
                    if (!calculationSuccess)
                    {
                        Start.curItem_Global.relHeight = 0;
                        Start.curItem_Global.viewType = Common.Variables.viewType.top;
                        Start.curItem_Global.ignoreItem = true;
                    }
                }
                else if (mainLine.ToLower().Contains("b_spline_surface_with_knots"))
                {
                    //go into each other segment and check it's data
                    double[] degFixB = Reading.Parsing.analyseLine(mainLine, 1, true); ;
                    // Group 1 of the knots surface gives four point references at indices 1..4,
                    // loaded into degFixC, degFixName, degFixII and degFixIJ. These first two
                    // reads are outside the inner try, so their failures reach the outer catch.
                    mainLine = STEP.Functions.readLine(Convert.ToInt32(degFixB[1]), true);
                    double[] degFixC = Reading.Parsing.analyseLine(mainLine, 1, true); ;
                    mainLine = STEP.Functions.readLine(Convert.ToInt32(degFixB[2]), true);
                    double[] degFixName = Reading.Parsing.analyseLine(mainLine, 1, true); ;
                    // Empty placeholders; if either read below fails, the method returns before
                    // they are indexed.
                    double[] degFixII = new double[0] { };
                    double[] degFixIJ = new double[0] { };
                    // A failure on the third or fourth reference sets top at height 0 and returns
                    // without further checks.
                    try
                    {
                        mainLine = STEP.Functions.readLine(Convert.ToInt32(degFixB[3]), true);
                        degFixII = Reading.Parsing.analyseLine(mainLine, 1, true); ;
                        mainLine = STEP.Functions.readLine(Convert.ToInt32(degFixB[4]), true);
                        degFixIJ = Reading.Parsing.analyseLine(mainLine, 1, true); ;
                    }
                    catch
                    {
                        Start.curItem_Global.relHeight = 0;
                        Start.curItem_Global.viewType = Common.Variables.viewType.top;
                        return;
                    }
                    int i = 0;
                    do
                    {
                        i = i + 1;
                        // Coordinates 1..3 of all four points are scaled and rounded to 6
                        // decimals, so the exact == comparisons below act on rounded values.
                        degFixC[i] = Math.Round(degFixC[i] * Main.curFile_STEP.unitsConversionFactor, 6);
                        degFixName[i] = Math.Round(degFixName[i] * Main.curFile_STEP.unitsConversionFactor, 6);
                        degFixII[i] = Math.Round(degFixII[i] * Main.curFile_STEP.unitsConversionFactor, 6);
                        degFixIJ[i] = Math.Round(degFixIJ[i] * Main.curFile_STEP.unitsConversionFactor, 6);
                    } while (i < 3);

                    //first run trying to find the two points that determine the height
                    bool calculationSuccess = false;
                    // Looks for three roles among the axes. Axis i has C equal to Name and II
                    // equal to IJ, with the two pairs differing. Axis j has all four points
                    // sharing one value. Axis p has C equal to II and Name equal to IJ, with C
                    // differing from Name. Height is |II[p] - Name[p]| and p sets the view: 3 top,
                    // 2 front, 1 left. A later match overwrites an earlier one.
                    i = 0;
                    do
                    {
                        // Example: C=(0,0,0), Name=(0,0,5), II=(10,0,0), IJ=(10,0,5) give i=1, j=2
                        // and p=3, so the result is top at height 5.
                        i = i + 1;
                        //find which are the same
                        if (degFixC[i] == degFixName[i] && degFixII[i] == degFixIJ[i])
                            if (degFixC[i] != degFixII[i])
                            {
                                //check the other axis
                                int j = 0;
                                do
                                {
                                    j = j + 1;
                                    if (i != j && degFixC[j] == degFixName[j] && degFixII[j] == degFixIJ[j])
                                        if (degFixC[j] == degFixII[j])
                                        {
                                            //finally check for the axis that actually counts
                                            int p = 0;
                                            do
                                            {
                                                p = p + 1;
                                                if (i != j && i != p && degFixII[p] == degFixC[p] && degFixName[p] == degFixIJ[p])
                                                    if (degFixC[p] != degFixName[p])
                                                    {
                                                        Start.curItem_Global.relHeight = Math.Round(Math.Abs(degFixII[p] - degFixName[p]), 6);
                                                        if (p == 3)
                                                            Start.curItem_Global.viewType = Common.Variables.viewType.top;
                                                        else if (p == 2)
                                                            Start.curItem_Global.viewType = Common.Variables.viewType.front;
                                                        else if (p == 1)
                                                            Start.curItem_Global.viewType = Common.Variables.viewType.left;
                                                        calculationSuccess = true;
                                                    }
                                            } while (p < 3);
                                        }

                                } while (j < 3);
                            }
                    } while (i < 3);

                    // No matching arrangement gives top at height 0; unlike the bounded case, the
                    // item is not flagged ignoreItem.
                    if (!calculationSuccess)
                    {
                        Start.curItem_Global.relHeight = 0;
                        Start.curItem_Global.viewType = Common.Variables.viewType.top;
                    }
                }
                else
                {
                    // The quasi-uniform test comes after both spline tests, so a line matching
                    // either of those never reaches it.
                    double[] inputArgs3 = Reading.Parsing.analyseLine(mainLine, 1, true);
                    if (mainLine.ToLower().Contains("quasi_uniform_surface"))
                    {
                        //if we have the quasi_uniform_surface... it's gonna be pretty complicated to check but it's prob. the simpliest case
                        heightDirectlyFromCartesian(inputArgs3);
                    }
                    else
                    {
                        // Follows the first group-1 reference and passes that line on. View and
                        // height change there only if the line names a placement type that method
                        // handles.
                        mainLine = STEP.Functions.readLine(Convert.ToInt32(inputArgs3[1]), true);
                        finalCalcsFrom_axis_placement(mainLine);
                    }
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem while analysing heights/viewType (main) in file " + Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }
        /// <summary>
        /// Acts only when there are exactly four references (array length 5) and every referenced
        /// line mentions cartesian. It reads the four points and finds the axis on which all of
        /// them agree with point 1 within tolerance 0.99. That axis sets the view and its scaled,
        /// rounded value becomes relHeight. With any other count nothing is changed, and a
        /// non-cartesian reference only reports an error.
        /// </summary>
        private static void heightDirectlyFromCartesian(double[] inputArgs)
        {
            if (inputArgs.GetLength(0) == 5)
            {
                string mainLine = STEP.Functions.readLine(Convert.ToInt32(inputArgs[1]), true);
                bool csOK = false;
                if (mainLine.ToLower().Contains("cartesian"))
                {
                    mainLine = STEP.Functions.readLine(Convert.ToInt32(inputArgs[2]), true);
                    if (mainLine.ToLower().Contains("cartesian"))
                    {
                        mainLine = STEP.Functions.readLine(Convert.ToInt32(inputArgs[3]), true);
                        if (mainLine.ToLower().Contains("cartesian"))
                        {
                            mainLine = STEP.Functions.readLine(Convert.ToInt32(inputArgs[4]), true);
                            if (mainLine.ToLower().Contains("cartesian"))
                                csOK = true;
                        }
                    }
                }
                if (csOK)
                {
                    double[,] points = new double[5, 4];
                    int i = 0;
                    do
                    {
                        i = i + 1;
                        mainLine = STEP.Functions.readLine(Convert.ToInt32(inputArgs[i]), true);
                        double[] vals = Reading.Parsing.analyseLine(mainLine, 1, true);
                        points[i, 1] = vals[1]; //hardcoded for safety
                        points[i, 2] = vals[2]; //hardcoded for safety
                        // A point with only two values keeps 0 as its third coordinate.
                        if (vals.GetLength(0) > 3)
                            points[i, 3] = vals[3];
                    } while (i < 4);

                    //trying to deduce our height (we cycle thoigh each axis here and check for the same values
                    bool[] sameCoords = new bool[4];
                    double[] compareTo = new double[4];
                    int j = 0;
                    do
                    {
                        j = j + 1;
                        //at first we'll compare everything back to the first pt value
                        compareTo[j] = points[1, j];
                        // Each axis starts as constant and is cleared by the first later point
                        // that differs from point 1 there.
                        sameCoords[j] = true;
                    } while (j < 3);
                    compareTo[2] = points[1, 2];
                    compareTo[3] = points[1, 3];
                    i = 1;
                    do
                    {
                        i = i + 1;
                        j = 0;
                        do
                        {
                            j = j + 1;
                            if (!Common.Functions.comparingSimilarVals(compareTo[j], points[i, j], 0.99))
                                sameCoords[j] = false;
                        } while (j < 3);

                    } while (i < 4);
                    //as it should be only one height change, we can use it to set viewType
                    Start.curItem_Global.viewType = Common.Variables.viewType.top;
                    // Default before the tests: top at point 1's scaled z. This also stands when
                    // no axis, or more than one axis, stays constant.
                    Start.curItem_Global.relHeight = Math.Round(compareTo[3] * Main.curFile_STEP.unitsConversionFactor, 6);
                    // Exactly one constant axis picks the view. For points
                    // (0,2,0),(5,2,0),(5,2,4),(0,2,4) only y = 2 is constant, which gives front at
                    // 2 × unitsConversionFactor.
                    if (sameCoords[3] && !sameCoords[2] && !sameCoords[1])
                    {
                        Start.curItem_Global.viewType = Common.Variables.viewType.top;
                        Start.curItem_Global.relHeight = Math.Round(compareTo[3] * Main.curFile_STEP.unitsConversionFactor, 6);
                    }
                    else if (sameCoords[2] && !sameCoords[3] && !sameCoords[1])
                    {
                        Start.curItem_Global.viewType = Common.Variables.viewType.front;
                        Start.curItem_Global.relHeight = Math.Round(compareTo[2] * Main.curFile_STEP.unitsConversionFactor, 6);
                    }
                    else if (sameCoords[1] && !sameCoords[3] && !sameCoords[2])
                    {
                        Start.curItem_Global.viewType = Common.Variables.viewType.left;
                        Start.curItem_Global.relHeight = Math.Round(compareTo[1] * Main.curFile_STEP.unitsConversionFactor, 6);
                    }
                }
                else
                {
                    Common.Functions.errorManagement("There was a problem in heightDirectlyFromCartesian in file " + Start.curFile_Global.fileName, "", 3000, true, true);
                }
            }
        }
        /// <summary>
        /// Replaces the three shared arrays (indices 1..3 used, hence length 4), then dispatches on
        /// the placement name. axis2_placement_3d and axis2_placement_2d both use the 3D reader,
        /// and axis1_placement uses its own. Any other line leaves the arrays empty and the item's
        /// height and view untouched.
        /// </summary>
        public static void finalCalcsFrom_axis_placement(string startLine)
        {
            Main.curFile_STEP.heights_vals1 = new double[4];
            Main.curFile_STEP.heights_vals2 = new string[4];
            Main.curFile_STEP.heights_vals3 = new string[4];

            if (startLine.ToLower().Contains("axis2_placement_3d") || startLine.ToLower().Contains("axis2_placement_2d"))
                ExtractInfo_axis2_placement_3D(startLine);

            else if (startLine.ToLower().Contains("axis1_placement"))
                ExtractInfo_axis1_placement(startLine);
        }
        /// <summary>
        /// Reads the first group-1 reference as a point into heights_vals1, scaled and rounded, and
        /// the first group-2 reference as three strings into heights_vals2. After
        /// viewTypeHeightFromValsArrays has set view and height, relHeight is replaced by the third
        /// value adaptValsToViewType gives for that point under the chosen view.
        /// </summary>
        private static void ExtractInfo_axis1_placement(string startLine)
        {
            double[] inputArgs = Reading.Parsing.analyseLine(startLine, 1, true);
            string tempLine = STEP.Functions.readLine(Convert.ToInt32(inputArgs[1]), true);
            Main.curFile_STEP.heights_vals1 = Reading.Parsing.analyseLine(tempLine, 1, true);
            Main.curFile_STEP.heights_vals1[1] = Math.Round(Main.curFile_STEP.heights_vals1[1] * Main.curFile_STEP.unitsConversionFactor, 6);
            Main.curFile_STEP.heights_vals1[2] = Math.Round(Main.curFile_STEP.heights_vals1[2] * Main.curFile_STEP.unitsConversionFactor, 6);
            Main.curFile_STEP.heights_vals1[3] = Math.Round(Main.curFile_STEP.heights_vals1[3] * Main.curFile_STEP.unitsConversionFactor, 6);
            double[] inputArgs2 = Reading.Parsing.analyseLine(startLine, 2, true);
            tempLine = STEP.Functions.readLine(Convert.ToInt32(inputArgs2[1]), true);
            // The return value is discarded. The components are then read from
            // Start.curItem_Global.stringCoords, so this call has to run right before those reads.
            Reading.Parsing.analyseLine(tempLine, 1, true);
            Main.curFile_STEP.heights_vals2[1] = Start.curItem_Global.stringCoords[1];
            Main.curFile_STEP.heights_vals2[2] = Start.curItem_Global.stringCoords[2];
            Main.curFile_STEP.heights_vals2[3] = Start.curItem_Global.stringCoords[3];

            viewTypeHeightFromValsArrays();

            // This overwrites the height set in lastCalculatingBits after that method has already
            // passed its own value to populatingGlobalHeightVariables.
            double[] adaptedVals = Functions.adaptValsToViewType(Main.curFile_STEP.heights_vals1, Start.curItem_Global.viewType, Common.Variables.XMLObjectType1.undefined);
            Start.curItem_Global.relHeight = adaptedVals[3];
        }
        /// <summary>
        /// Reads group-1 references 1, 2 and 3: the first as scaled numbers into heights_vals1, the
        /// other two as strings from stringCoords into heights_vals2 and heights_vals3. A null line
        /// leaves that array with null entries. An exception on the second reference sets top at
        /// height 0, nulls heights_vals2 and returns, while one on the third only nulls
        /// heights_vals3. Failures elsewhere end the method silently.
        /// </summary>
        private static void ExtractInfo_axis2_placement_3D(string startLine)
        {
            try
            {
                string tempLine = startLine;
                double[] inputArgs = Reading.Parsing.analyseLine(tempLine, 1, true);
                tempLine = STEP.Functions.readLine(Convert.ToInt32(inputArgs[1]), true);
                Main.curFile_STEP.heights_vals1 = Reading.Parsing.analyseLine(tempLine, 1, true);
                Main.curFile_STEP.heights_vals1[1] = Math.Round(Main.curFile_STEP.heights_vals1[1] * Main.curFile_STEP.unitsConversionFactor, 6);
                Main.curFile_STEP.heights_vals1[2] = Math.Round(Main.curFile_STEP.heights_vals1[2] * Main.curFile_STEP.unitsConversionFactor, 6);
                Main.curFile_STEP.heights_vals1[3] = Math.Round(Main.curFile_STEP.heights_vals1[3] * Main.curFile_STEP.unitsConversionFactor, 6);
                try
                {
                    // Called with false rather than true here, and a null result skips the copy.
                    tempLine = STEP.Functions.readLine(Convert.ToInt32(inputArgs[2]), false);
                    if (tempLine != null)
                    {
                        Reading.Parsing.analyseLine(tempLine, 1, true);
                        Main.curFile_STEP.heights_vals2[1] = Start.curItem_Global.stringCoords[1];
                        Main.curFile_STEP.heights_vals2[2] = Start.curItem_Global.stringCoords[2];
                        Main.curFile_STEP.heights_vals2[3] = Start.curItem_Global.stringCoords[3];
                    }
                }
                catch
                {
                    Start.curItem_Global.viewType = Common.Variables.viewType.top;
                    Start.curItem_Global.relHeight = 0;
                    Main.curFile_STEP.heights_vals2 = null;
                    return;
                }
                try
                {
                    tempLine = STEP.Functions.readLine(Convert.ToInt32(inputArgs[3]), false);
                    if (tempLine != null)
                    {
                        Reading.Parsing.analyseLine(tempLine, 1, true);
                        Main.curFile_STEP.heights_vals3[1] = Start.curItem_Global.stringCoords[1];
                        Main.curFile_STEP.heights_vals3[2] = Start.curItem_Global.stringCoords[2];
                        Main.curFile_STEP.heights_vals3[3] = Start.curItem_Global.stringCoords[3];
                    }
                }
                catch
                {
                    Main.curFile_STEP.heights_vals3 = null;
                }
                viewTypeHeightFromValsArrays();
            }
            catch
            {
                //nothing
            }

        }
        /// <summary>
        /// Classifies the axis in heights_vals2 by its absolute components rounded to 6 decimals:
        /// (0,0,1) top, (0,1,0) front, (1,0,0) left. A tilted axis goes by its zero component: z
        /// zero gives top, y zero gives front, x zero gives left. Anything else, such as three
        /// non-zero components, falls back to top. For example (0.7071, -0.7071, 0) becomes top.
        /// </summary>
        private static void viewTypeHeightFromValsArrays()
        {
            Common.Variables.viewType viewType = Common.Variables.viewType.top;
            if (Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[1])), 6) == 0 &&
                Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[2])), 6) == 0 &&
                Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[3])), 6) == 1) //exit case if the surface made it is definitely parallel to XY axis
                viewType = Common.Variables.viewType.top;
            else if (Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[1])), 6) == 0 &&
                Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[2])), 6) == 1 &&
                Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[3])), 6) == 0)
                viewType = Common.Variables.viewType.front;
            else if (Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[1])), 6) == 1 &&
                Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[2])), 6) == 0 &&
                Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[3])), 6) == 0)
                viewType = Common.Variables.viewType.left;
            else if (Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[1])), 6) != 0 &&
                Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[2])), 6) != 0 &&
                Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[3])), 6) == 0)
                viewType = Common.Variables.viewType.top;
            else if (Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[1])), 6) != 0 &&
                Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[2])), 6) == 0 &&
                Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[3])), 6) != 0)
                viewType = Common.Variables.viewType.front;
            else if (Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[1])), 6) == 0 &&
                Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[2])), 6) != 0 &&
                Math.Round(Math.Abs(Common.Functions.convertToDouble(Main.curFile_STEP.heights_vals2[3])), 6) != 0)
                viewType = Common.Variables.viewType.left;
            else
            {
                viewType = Common.Variables.viewType.top;
            }
            lastCalculatingBits(Main.curFile_STEP.heights_vals1, Main.curFile_STEP.heights_vals2, Main.curFile_STEP.heights_vals3, viewType);
        }
        private static Common.Variables.viewType parallelViewTypes(Common.Variables.viewType curViewType)
        {
            Common.Variables.viewType output = curViewType;
            //check if we don't have a parallel case, in which case we need to choose the best one..  Top View and Bottom View are sometimes parallel so we need to do this.
            if (curViewType == Common.Variables.viewType.top && Main.curFile_STEP.heights_vals3 != null && Main.curFile_STEP.heights_vals1[3] < 0)
                if (Common.Functions.convertToDoubleUnrounded(Main.curFile_STEP.heights_vals2[1]) != 0 &&
                    Common.Functions.convertToDoubleUnrounded(Main.curFile_STEP.heights_vals2[2]) != 0 &&
                    Common.Functions.convertToDoubleUnrounded(Main.curFile_STEP.heights_vals2[3]) == 1 &&
                    Common.Functions.convertToDoubleUnrounded(Main.curFile_STEP.heights_vals3[1]) == 1 &&
                    Common.Functions.convertToDoubleUnrounded(Main.curFile_STEP.heights_vals2[3]) != 0)
                    output = Common.Variables.viewType.bottom;
            return output;
        }

        //final calcs
        private static void lastCalculatingBits(double[] vals1, string[] vals2, string[] vals3, Common.Variables.viewType viewType)
        {
            double relHeight = Start.curItem_Global.relHeight; //we need to keep it, it has junk on the parameters that might make it problematic
            try
            { 
                // val stays 1 for top and bottom views and for circle or arcsbundle items, and
                // otherwise comes from Corrections_viewType2. A value above 1 forces top. A value
                // of 3 or more also keeps the item's stored relHeight instead of recomputing it.
                int val = 1;
                if (viewType != Common.Variables.viewType.top && viewType != Common.Variables.viewType.bottom)
                {
                    bool relevantObject = true; //exclude some types of items
                    if (Start.curItem_Global.XMLObjectType1 == Common.Variables.XMLObjectType1.circle ||
                        Start.curItem_Global.XMLObjectType2 == Common.Variables.XMLObjectType2.circle ||
                        Start.curItem_Global.XMLObjectType2 == Common.Variables.XMLObjectType2.arcsbundle)
                        relevantObject = false;
                    if (relevantObject)
                    {
                        val = STEP.Corrections.Main.Corrections_viewType2(viewType, Main.curFile_STEP.heights_vals1, Main.curFile_STEP.heights_vals2, Main.curFile_STEP.heights_vals3);
                        if (val > 1)
                            viewType = Common.Variables.viewType.top;
                    } 
                }

                if (val < 3)
                {
                    // Height is the third value adaptValsToViewType returns for the heights_vals1
                    // point under the view chosen above.
                    double[] adaptedVals = Functions.adaptValsToViewType(Main.curFile_STEP.heights_vals1, viewType, Common.Variables.XMLObjectType1.undefined);
                    relHeight = adaptedVals[3];
                    //if we're in some special cases... 33.755,16.995,9.484 gives us -0.239 and -0.267 when we should have 0 on top and 12.748 on front
                    if (Start.curItem_Global.viewType == Common.Variables.viewType.top &&
                        Start.curItem_Global.XMLObjectType2 == Common.Variables.XMLObjectType2.straightsbundle &&
                        Start.curItem_Global.relHeight == 0 &&
                        Main.curFile_STEP.mainSource == STEP.Running.Current_FILE.generationSource.circleFromSplinesBundle)
                    {
                        // The guard tests the item's stored viewType and relHeight, not the local
                        // viewType chosen here. Inside it, a single non-zero value among the first
                        // two adapted values becomes the height; if both or neither are zero, the
                        // third value stays.
                        if (adaptedVals[1] == 0 && adaptedVals[2] != 0)
                            relHeight = adaptedVals[2];
                        else if (adaptedVals[1] != 0 && adaptedVals[2] == 0)
                            relHeight = adaptedVals[1];
                    }
                }
                else
                {
                    relHeight = Start.curItem_Global.relHeight;
                }

                // Heights of magnitude 800 or more are folded against the 1000, 900 or 800 band
                // they fall in, so they come out at most 0. For example 1012.5 gives -12.5, 850
                // gives -50 and -950 gives -50. populatingGlobalHeightVariables only acts on
                // positive heights, so it never records these folded results.
                if (Math.Abs(relHeight) >= 1000)
                    relHeight = 1000 - Math.Abs(relHeight);
                else if (Math.Abs(relHeight) >= 900)
                    relHeight = 900 - Math.Abs(relHeight);
                else if (Math.Abs(relHeight) >= 800)
                    relHeight = 800 - Math.Abs(relHeight);
                // Only an exact -0.1 is snapped to 0; nearby values pass through.
                if (relHeight == -0.1)
                    relHeight = 0; //this happens sometimes so we can make another condition
                //Populating global values about heights
                XML.Heights.populatingGlobalHeightVariables(relHeight, viewType);
                //end of populating
            }
            catch
            {
                //nothing
            }
            // Written back outside the try, so these assignments run even after a swallowed
            // exception, storing whatever the locals held at that point.
            Start.curItem_Global.relHeight = relHeight;
            Start.curItem_Global.viewType = viewType;
        }
        /// <summary>
        /// Re-derives the view from rows 1..totLines, columns 1..3, of
        /// Main.curTemp_STEP.straightsOrigInfo, and needs at least 4 rows. An axis is constant when
        /// every row matches row 1 within tolerance 0.9999. Exactly one constant axis is required,
        /// and finding a second clears the result. Returns undefined when no change applies, and
        /// may also write Start.curItem_Global.relHeight directly.
        /// </summary>
        public static Common.Variables.viewType recheckStraightCoords(int totLines)
        {
            Common.Variables.viewType output = Common.Variables.viewType.undefined;
            if (totLines >= 4)
            {
                // noToCheck is 2 when the item is already front and 1 otherwise. A constant axis
                // equal to it does not by itself change the view.
                int noToCheck = 1;
                if (Start.curItem_Global.viewType == Common.Variables.viewType.front)
                    noToCheck = 2;
                int canBeReplacedBy = 0;
                int i = 0;
                do
                {
                    i = i + 1;
                    bool axisOK = true;
                    int j = 1;
                    do
                    {
                        j = j + 1;
                        if (!Common.Functions.comparingSimilarVals(Main.curTemp_STEP.straightsOrigInfo[1, i], Main.curTemp_STEP.straightsOrigInfo[j, i], 0.9999))
                        {
                            axisOK = false;
                            break;
                        }
                    } while (j < totLines);
                    if (axisOK)
                    {
                        if (canBeReplacedBy == 0)
                            canBeReplacedBy = i;
                        else
                        {
                            axisOK = false;
                            canBeReplacedBy = 0;
                            break;
                        }
                    }
                } while (i < 3);
                if (canBeReplacedBy > 0)
                {
                    // Example: current view top (noToCheck 1) with every row at y = 4 while x and
                    // z vary gives canBeReplacedBy = 2. The result is front with relHeight 4,
                    // taken from the table as stored.
                    if (canBeReplacedBy != noToCheck)
                    {
                        if (canBeReplacedBy == 1)
                            output = Common.Variables.viewType.left;
                        else if (canBeReplacedBy == 2)
                            output = Common.Variables.viewType.front;
                        else if (canBeReplacedBy == 3)
                            output = Common.Variables.viewType.top;
                        Start.curItem_Global.relHeight = Main.curTemp_STEP.straightsOrigInfo[1, canBeReplacedBy];
                    }
                    else if (Main.curTemp_STEP.straightsOrigInfo[1, 3] == 0)
                    {
                        // When the only constant axis is noToCheck and row 1 has z exactly 0, rows
                        // 3..totLines are compared with row 2 on z. If all match and row 2's z is
                        // non-zero, the result is top at that z; z values 0, 7, 7, 7 give top at
                        // 7.
                        i = 2;
                        bool axisOK = true;
                        do
                        {
                            i = i + 1;
                            if (!Common.Functions.comparingSimilarVals(Main.curTemp_STEP.straightsOrigInfo[2, 3], Main.curTemp_STEP.straightsOrigInfo[i, 3], 0.9999))
                            {
                                axisOK = false;
                                break;
                            }
                        } while (i < totLines);
                        if (axisOK && Main.curTemp_STEP.straightsOrigInfo[2, 3] != 0) //mainly occurs when z axis = 0
                        {
                            output = Common.Variables.viewType.top;
                            Start.curItem_Global.relHeight = Main.curTemp_STEP.straightsOrigInfo[2, 3];
                        }
                    }
                }

            }
            return output;

        }
    }
}
