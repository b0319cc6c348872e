/*
 * Checks whether the straights bundle in a tempObject slot has an acceptable shape, using static
 * arrays on this class as scratch state. extractingAllXsYsFromStraightsBundle fills allXs and
 * allYs with point coordinates from the slot's straights and splines. diffXsYxInStraightsBundle
 * reduces those to near-distinct values in diffXs and diffYs. isValidStraightsBundleShape calls
 * the two in that order and then reads their results. All arrays are 1-based with slot 0 unused,
 * and because the fields are shared static state, a second call overwrites the results of the
 * first. The shape check returns false for collapsed or rejected layouts and true otherwise.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Linq;

using Common;
using GartaTia;
using XML;

namespace Common.Calcs
{
    /// <summary>
    /// Every member is static, so the arrays and counts are shared by all callers and carry over
    /// from one call to the next.
    /// </summary>
    internal class StraightsBundles
    {
        /// <summary>
        /// Every coordinate gathered from the slot is stored from index 1, X values in allXs and Y
        /// values in allYs; allXsCount and allYsCount give the last filled index.
        /// </summary>
        public static double[] allXs = null;
        public static double[] allYs = null;
        public static int allXsCount = 0;
        public static int allYsCount = 0;
        /// <summary>
        /// Tolerance-reduced subsets of allXs and allYs built by diffXsYxInStraightsBundle, also
        /// from index 1; nothing in this class nulls them, so they keep the last computed values.
        /// </summary>
        public static double[] diffXs = null;
        public static double[] diffYs = null;
        public static int diffXsCount = 0;
        public static int diffYsCount = 0;

        // -----------------
        public static bool isValidStraightsBundleShape(int curTempVar)
        {
            // Starts true and is cleared only by the spline-only monotone test below; every other
            // rejection returns false directly.
            bool functionReturnValue = true;

            try
            {
                // Order matters here: the distinct-value step reads allXs, allYs and their counts
                // exactly as the extraction leaves them.
                extractingAllXsYsFromStraightsBundle(curTempVar);
                diffXsYxInStraightsBundle();

                // Fewer than two distinct X values or two distinct Y values means all gathered
                // points share one X or one Y within the comparingSimilarVals tolerance, so the
                // bundle is rejected.
                if (diffXsCount <= 1 || diffYsCount <= 1)
                {
                    allXs = null;
                    allYs = null;

                    return false;
                }
                // The check above has already ruled out a diffYsCount of 1, so this fires only
                // with exactly two distinct X values when both lie within 0.001 of zero, or when
                // the first two distinct Y values lie within 0.01 and 0.001 of zero. Index 2 is in
                // range because both counts are at least 2.
                if ( (diffXsCount == 2 || diffYsCount == 1)
                    && (
                    (Math.Abs(diffXs[1]) <= 0.001 && Math.Abs(diffXs[2]) <= 0.001)
                    || (Math.Abs(diffYs[1]) <= 0.01 && Math.Abs(diffYs[2]) <= 0.001))
                    )
                {
                    allXs = null;
                    allYs = null;

                    return false;
                }

                // Slot 1 of this count array governs the two-straight test below, and slot 2
                // governs the spline tests.
                int[] totElementsCheck = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, Variables.XMLObjectType2.straightsbundle);

                // Two-straight case: scan rows from 1 for the first two straights that pass
                // straightIsValid, and keep each as a { "", start, end } string triple.
                if (totElementsCheck[1] == 2)
                {
                    string[] valStraight00 = null;
                    string[] valStraight01 = null;
                    int valI = 1;
                    int valJ = 0;
                    // Stops at the second valid straight. If fewer are found, one or both triples
                    // stay null and the checks below are skipped.
                    do
                    {
                        valJ += 1;
                        if (Straights.straightIsValid(new string[] { "", XML.XMLObjects.Main.tempObject[curTempVar].straights[valJ, 1], XML.XMLObjects.Main.tempObject[curTempVar].straights[valJ, 2] }))
                        {
                            if (valI == 1)
                            {
                                valI += 1;
                                valStraight00 = new string[3];
                                valStraight00 = new string[] { "", XML.XMLObjects.Main.tempObject[curTempVar].straights[valJ, 1], XML.XMLObjects.Main.tempObject[curTempVar].straights[valJ, 2] };
                            }
                            else if (valI == 2)
                            {
                                valStraight01 = new string[3];
                                valStraight01 = new string[] { "", XML.XMLObjects.Main.tempObject[curTempVar].straights[valJ, 1], XML.XMLObjects.Main.tempObject[curTempVar].straights[valJ, 2] };

                                break;
                            }
                        }
                    } while (valJ < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);

                    // Endpoints are compared as raw strings, so the two straights count as joined
                    // only when the end text of one equals the start text of the other, or the
                    // reverse. With a spline count of zero, two straights that do not meet this
                    // way are rejected.
                    if (totElementsCheck[2] == 0 && valStraight00 != null && valStraight01 != null &&
                        (valStraight00[2] != valStraight01[1]) && (valStraight00[1] != valStraight01[2]))
                    {
                        return false;
                    }

                    // With 1 to 20 splines and unjoined straights, each of the four straight
                    // endpoints must coincide with an end (control point 1 or 4) of some valid
                    // spline. The four goCheck flags record which endpoints have found a match.
                    if (totElementsCheck[2] > 0 && totElementsCheck[2] <= 20 && valStraight00 != null && valStraight01 != null &&
                        (valStraight00[2] != valStraight01[1]) && (valStraight00[1] != valStraight01[2]))
                    {
                        bool goCheck_00 = false;
                        bool goCheck_01 = false;
                        bool goCheck_02 = false;
                        bool goCheck_03 = false;

                        // valsInStraightString yields the point with X at index 1 and Y at index
                        // 2, as every use in this file reads it.
                        double[] straPoint1 = Functions.valsInStraightString(valStraight00[1]);
                        double[] straPoint2 = Functions.valsInStraightString(valStraight00[2]);
                        double[] straPoint3 = Functions.valsInStraightString(valStraight01[1]);
                        double[] straPoint4 = Functions.valsInStraightString(valStraight01[2]);

                        valJ = 0;
                        do
                        {
                            valJ += 1;
                            string[] valSpline = new string[5] { "", XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ, 1], XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ, 2], XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ, 3], XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ, 4] };
                            if(Splines.splineIsValid(valSpline))
                            {
                                double[] splPoint1 = Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ,1]);
                                double[] splPoint2 = Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ,4]);

                                if (goCheck_00 == false)
                                {
                                    // Both coordinates must pass comparingSimilarVals at 0.99.
                                    // Once a flag is set, later splines are no longer compared for
                                    // that endpoint.
                                    if (Functions.comparingSimilarVals(straPoint1[1], splPoint1[1], 0.99) && Functions.comparingSimilarVals(straPoint1[2], splPoint1[2], 0.99))
                                    {
                                        goCheck_00 = true;
                                    }
                                    else if (Functions.comparingSimilarVals(straPoint1[1], splPoint2[1], 0.99) && Functions.comparingSimilarVals(straPoint1[2], splPoint2[2], 0.99))
                                    {
                                        goCheck_00 = true;
                                    }
                                }
                                if (goCheck_01 == false)
                                {
                                    if (Functions.comparingSimilarVals(straPoint2[1], splPoint1[1], 0.99) && Functions.comparingSimilarVals(straPoint2[2], splPoint1[2], 0.99))
                                    {
                                        goCheck_01 = true;
                                    }
                                    else if (Functions.comparingSimilarVals(straPoint2[1], splPoint2[1], 0.99) && Functions.comparingSimilarVals(straPoint2[2], splPoint2[2], 0.99))
                                    {
                                        goCheck_01 = true;
                                    }
                                }
                                if (goCheck_02 == false)
                                {
                                    if (Functions.comparingSimilarVals(straPoint3[1], splPoint1[1], 0.99) && Functions.comparingSimilarVals(straPoint3[2], splPoint1[2], 0.99))
                                    {
                                        goCheck_02 = true;
                                    }
                                    else if (Functions.comparingSimilarVals(straPoint3[1], splPoint2[1], 0.99) && Functions.comparingSimilarVals(straPoint3[2], splPoint2[2], 0.99))
                                    {
                                        goCheck_02 = true;
                                    }
                                }
                                if (goCheck_03 == false)
                                {
                                    if (Functions.comparingSimilarVals(straPoint4[1], splPoint1[1], 0.99) && Functions.comparingSimilarVals(straPoint4[2], splPoint1[2], 0.99))
                                    {
                                        goCheck_03 = true;
                                    }
                                    else if (Functions.comparingSimilarVals(straPoint4[1], splPoint2[1], 0.99) && Functions.comparingSimilarVals(straPoint4[2], splPoint2[2], 0.99))
                                    {
                                        goCheck_03 = true;
                                    }
                                }

                            }
                        } while (valJ < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount);

                        // Any straight endpoint left without a touching spline end rejects the
                        // bundle.
                        if (!(goCheck_00 && goCheck_01 && goCheck_02 && goCheck_03))
                        {
                            return false;
                        }
                    }
                }

                // Spline-only case with fewer than 10 splines: reject bundles whose splines run
                // corner to corner of their bounding box while each spline stays monotone.
                if (totElementsCheck[1] == 0 && totElementsCheck[2] > 0 && totElementsCheck[2] < 10)
                {
                    // -1111 marks a bound as not yet set; the first distinct value fills it.
                    double straMinX = -1111;
                    double straMaxX = -1111;
                    double straMinY = -1111;
                    double straMaxY = -1111;

                        // The extremes come from diffXs and diffYs, the tolerance-reduced lists,
                        // not from the raw arrays.
                        int valJ = 0;
                        do
                        {
                            valJ += 1;

                            if (straMinX == -1111)
                            {
                                straMinX = diffXs[valJ];
                            }
                            else if (diffXs[valJ] < straMinX)
                            {
                                straMinX = diffXs[valJ];
                            }
                            if(straMaxX == -1111)
                            {
                                straMaxX = diffXs[valJ];
                            }
                            else if (diffXs[valJ] > straMaxX)
                            {
                                straMaxX = diffXs[valJ];
                            }

                        } while (valJ < diffXsCount);

                        valJ = 0;
                        do
                        {
                            valJ += 1;

                            if (straMinY == -1111)
                            {
                                straMinY = diffYs[valJ];
                            }
                            else if (diffYs[valJ] < straMinY)
                            {
                                straMinY = diffYs[valJ];
                            }
                            if (straMaxY == -1111)
                            {
                                straMaxY = diffYs[valJ];
                            }
                            else if (diffYs[valJ] > straMaxY)
                            {
                                straMaxY = diffYs[valJ];
                            }

                        } while (valJ < diffYsCount);

                        bool goCheck = true;

                        // If the box width or height collapses under the 0.985 similarity test,
                        // the corner test is skipped and the result stays true.
                        if (Functions.comparingSimilarVals(straMinX,straMaxX,0.985) ||
                            Functions.comparingSimilarVals(straMinY,straMaxY,0.985))
                        {
                            goCheck = false;
                        }

                        if (goCheck)
                        {
                            goCheck = false;
                            bool goCheck_Min = false;
                            bool goCheck_Max = false;

                            // Search every spline, without a validity check, for an end at (minX,
                            // minY) and an end at (maxX, maxY), each within 0.9999 similarity.
                            // Both ends must be found, possibly on different splines.
                            valJ = 0;
                            do
                            {
                                valJ += 1;
                                double[] tempPointXY00 = Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ, 1]);
                                double[] tempPointXY01 = Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ, 4]);

                                if (goCheck_Min == false) 
                                {
                                    if (Functions.comparingSimilarVals(tempPointXY00[1], straMinX, 0.9999) &&
                                        Functions.comparingSimilarVals(tempPointXY00[2], straMinY, 0.9999))
                                    {
                                        goCheck_Min = true;
                                    }
                                    else if (Functions.comparingSimilarVals(tempPointXY01[1], straMinX, 0.9999) &&
                                        Functions.comparingSimilarVals(tempPointXY01[2], straMinY, 0.9999))
                                    {
                                        goCheck_Min = true;
                                    }
 
                                }
                                if (goCheck_Max == false)
                                {
                                    if (Functions.comparingSimilarVals(tempPointXY00[1], straMaxX, 0.9999) &&
                                        Functions.comparingSimilarVals(tempPointXY00[2], straMaxY, 0.9999))
                                    {
                                        goCheck_Max = true;
                                    }
                                    else if (Functions.comparingSimilarVals(tempPointXY01[1], straMaxX, 0.9999) &&
                                        Functions.comparingSimilarVals(tempPointXY01[2], straMaxY, 0.9999))
                                    {
                                        goCheck_Max = true;
                                    }
                                }
                                if (goCheck_Min && goCheck_Max)
                                {
                                    goCheck = true;
                                    break;
                                }
                            } while (valJ < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount);

                            // Monotonicity test over the four control points of each valid spline.
                            // Example: (0,0),(1,1),(2,2),(3,3) rises from point 1 to point 2, then
                            // points 3 and 4 each move up and right of the point before, so the
                            // spline passes.
                            if (goCheck)
                            {
                                valJ = 0;
                                do
                                {
                                    valJ += 1;
                                    string[] valSpline = new string[5] { "", XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ, 1], XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ, 2], XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ, 3], XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ, 4] };
                                    // Only splines that pass splineIsValid are walked here,
                                    // through control points 1 to 4.
                                    if (Splines.splineIsValid(valSpline))
                                    {
                                        // Control points 1 and 2 set the direction: both
                                        // coordinates falling gives a falling spline, both rising
                                        // gives a rising one, and a mixed pair fails at once.
                                        double[] linestart = Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ, 1]);
                                        double[] lineend = Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ, 2]);

                                        goCheck = true;
                                        bool goCheckAlways = true;
                                        bool sameAxisPoints = false;
                                        // If points 1 and 2 share an X or a Y exactly, no
                                        // direction is chosen and the inner check is skipped, so
                                        // this spline passes with goCheck true.
                                        if (linestart[1] == lineend[1] || linestart[2] == lineend[2])
                                        {
                                            sameAxisPoints = true;
                                        }
                                        else if (linestart[1] > lineend[1] && linestart[2] > lineend[2])
                                        {
                                            goCheckAlways = false;
                                        }
                                        else if (linestart[1] <= lineend[1] && linestart[2] <= lineend[2])
                                        {
                                        }
                                        else
                                        {
                                            goCheck = false;
                                        }
                                        if (goCheck && !sameAxisPoints)
                                        {
                                            // countJ takes the values 3 and then 4. The first step
                                            // compares point 1 with point 3, and each point then
                                            // becomes the start for the next comparison.
                                            int countJ = 2;
                                            do
                                            {
                                                countJ += 1;
                                                lineend = Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[valJ, countJ]);
                                                // A point identical to the previous one is ignored.
                                                // Any other point must move strictly the same way in
                                                // both coordinates, or the spline fails.
                                                if (linestart[1] != lineend[1] || linestart[2] != lineend[2])
                                                {

                                                    if (goCheckAlways == false)
                                                    {
                                                        if ((linestart[1] <= lineend[1] || linestart[2] <= lineend[2]))
                                                        {
                                                            goCheck = false;

                                                            break;

                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((linestart[1] >= lineend[1] || linestart[2] >= lineend[2]))
                                                        {
                                                            goCheck = false;

                                                            break;

                                                        }
                                                    }
                                                }
                                                linestart = lineend;
                                            } while (countJ < 4);
                                        }
                                        // One failing spline ends the scan with goCheck false,
                                        // which leaves the result true.
                                        if (!goCheck)
                                        {
                                            break;
                                        }
                                    }
                                } while (valJ < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount);

                                // The bundle is rejected when every valid spline is monotone, and
                                // also when there are no valid splines once the corner match has
                                // succeeded.
                                if (goCheck)
                                {
                                    functionReturnValue = false;
                                }
                            }
                        }
                }

                // On reaching the end of the try block the raw coordinate arrays are released;
                // diffXs and diffYs are kept.
                allXs = null;
                allYs = null;
            }
            catch
            {
                // After the error report the method falls through and returns functionReturnValue,
                // which is still true unless it was cleared above.
                Functions.errorManagement("There was a problem in isValidStraightsBundleShape in file " + Start.curFile_Global.fileName, "", 3000, true, true);
            }
            return functionReturnValue;
        }
        // -------------
        public static void extractingAllXsYsFromStraightsBundle(int curTempVar)
        {
            // The counts are reset first, so a call with no elements leaves them at zero, which
            // the distinct step treats as nothing to do. The arrays themselves are left as they
            // were.
            allXsCount = 0;
            allYsCount = 0;

            int[] valElements = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, Variables.XMLObjectType2.straightsbundle);

            if (valElements[1] == 0 && valElements[2] == 0)
            {
                return;
            }

            try
            {
                // Capacity is two entries per counted element plus the unused slot 0. Example:
                // slot counts of 1 and 1 give length 5, with room for four values at indices 1 to
                // 4.
                allXs = new double[2 * (valElements[1] + valElements[2]) + 1];
                allYs = new double[2 * (valElements[1] + valElements[2]) + 1];
                int valI = 0;
                // Pass 1 reads straight rows with two point strings each; pass 2 reads spline rows
                // with four control points each.
                do
                {
                    valI += 1;
                    int objCount = XML.XMLObjects.Main.tempObject[curTempVar].straightsCount;
                    int countH = 2;
                    string[,] tempArray = XML.XMLObjects.Main.tempObject[curTempVar].straights;
                    if (valI == 2)
                    {
                        objCount = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount;
                        countH = 4;
                        tempArray = XML.XMLObjects.Main.tempObject[curTempVar].splines;
                    }

                    if (objCount != 0)
                    {
                        int valJ = 0;
                        do
                        {
                            valJ += 1;
                            bool goCheck = true;
                            int valK = 0;
                            // A row is used only if all of its point strings are present and
                            // contain a comma; otherwise the whole row is skipped.
                            do
                            {
                                valK += 1;
                                if (tempArray[valJ, valK] == null)
                                {
                                    goCheck = false;
                                }
                                else if (!tempArray[valJ, valK].Contains(","))
                                {
                                    goCheck = false;
                                }
                            } while (valK < countH);

                            if (goCheck)
                            {
                                valK = 0;
                                do
                                {
                                    valK += 1;
                                    double[] tempPointXY = Functions.valsInStraightString(tempArray[valJ, valK]);

                                    // The first point of every used row is always appended, X and
                                    // Y together, so both counts grow in step for it.
                                    if (valK == 1)
                                    {
                                        allXsCount += 1;
                                        allXs[allXsCount] = tempPointXY[1];
                                        allYsCount += 1;
                                        allYs[allYsCount] = tempPointXY[2];
                                    }
                                    else
                                    {
                                        if (!Functions.comparingSimilarVals(tempPointXY[1], tempPointXY[1], 0.99))
                                        {
                                            allXsCount += 1;
                                            allXs[allXsCount] = tempPointXY[1];
                                        }
                                        if (!Functions.comparingSimilarVals(tempPointXY[2], tempPointXY[2], 0.99))
                                        {
                                            allYsCount += 1;
                                            allYs[allYsCount] = tempPointXY[2];
                                        }
                                    }
                                } while (allXsCount < (allXs.GetLength(0) - 1) && allYsCount < (allYs.GetLength(0) - 1) && valK < countH);

                                // Once either array reaches its last index, the row loop and then
                                // the pass loop stop, so surplus points are dropped rather than
                                // written past the end.
                                if (allXsCount >= (allXs.GetLength(0) - 1) || allYsCount >= (allYs.GetLength(0) - 1))
                                {
                                    break;
                                }
                            }
                        } while (valJ < objCount);

                        if (allXsCount >= (allXs.GetLength(0) - 1) || allYsCount >= (allYs.GetLength(0) - 1))
                        {
                            break;
                        }
                    }

                } while (valI < 2);
            }
            catch
            {
                // Errors are reported and swallowed; allXs, allYs and the counts keep whatever was
                // filled before the failure.
                Functions.errorManagement("There was a problem in extractingAllXsYsFromStraightsBundle in file " + Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }
        // -------------
        public static void diffXsYxInStraightsBundle()
        {
            // With nothing gathered, the method returns at once and leaves diffXs, diffYs and
            // their counts as an earlier call set them.
            if (allXsCount == 0 || allYsCount == 0 || allXs == null || allYs == null)
            {
                return;
            }

            // The first value seeds each list. Each later value is appended only if no value
            // already kept is similar under comparingSimilarVals at 0.99. Example: allXs of 2, 7,
            // 2 gives diffXs of 2, 7 when the two 2s compare as similar.
            diffXsCount = 1;
            // Sized to allXsCount + 1, the most that could be kept if no two values are similar.
            diffXs = new double[allXsCount + 1];
            diffXs[diffXsCount] = allXs[1];
            diffYsCount = 1;
            diffYs = new double[allYsCount + 1];
            diffYs[diffYsCount] = allYs[1];

            int valI = 1;
            if (allXsCount > 1)
            {
                do
                {
                    valI += 1;
                    bool doAdding = true;

                    if (diffXsCount > 0)
                    {
                        int valJ = 0;
                        do
                        {
                            valJ += 1;
                            if (Functions.comparingSimilarVals(allXs[valI], diffXs[valJ], 0.99))
                            {
                                doAdding = false;

                                break;
                            }
                        } while (valJ < diffXsCount);
                    }

                    if (doAdding)
                    {
                        diffXsCount += 1;
                        diffXs[diffXsCount] = allXs[valI];
                    }

                } while (valI < allXsCount);
            }
            // Y values are reduced the same way but independently of the X values, so the two
            // distinct counts can differ.
            if (allYsCount > 1)
            {
                valI = 1;
                do
                {
                    valI += 1;
                    bool doAdding = true;

                    if (diffYsCount > 0)
                    {
                        int valJ = 0;
                        do
                        {
                            valJ += 1;
                            if (Functions.comparingSimilarVals(allYs[valI], diffYs[valJ], 0.99))
                            {
                                doAdding = false;

                                break;
                            }
                        } while (valJ < diffYsCount);
                    }

                    if (doAdding)
                    {
                        diffYsCount += 1;
                        diffYs[diffYsCount] = allYs[valI];
                    }

                } while (valI < allYsCount);
            }
        }
    }
}
