/*
 * Validation helpers for splines stored as rows of four point strings in "x,y" form, used at
 * indexes 1 to 4. checkSplinesAreRight, basicCheck_SPLINES and checkCloseContour_SPLINES test a
 * set of splines for shared coordinates, distinct points or a closed contour. splinesValidityCheck
 * filters a scratch object's splines by running cuts between them and, optionally, against the
 * splines of objects already in the file. They work on the shared tempObject array, using slots
 * after curTempVar as scratch, and on the file-level object tables.
 */
using System;
using System.Linq;

using Common;
using XML.XMLObjects;

namespace STEP
{
    class Splines
    {
        /// <summary>
        /// Returns true when at least 80% of the splines touch another one. For each spline k, its
        /// first and fourth points are compared with those of every other spline. An exactly equal
        /// x with x, or y with y, counts at once; otherwise the eight x/x and y/y pairs are tried
        /// with comparingSimilarVals at 0.9. A single shared coordinate is enough. Example: of 5
        /// splines, 4 touching gives 0.8 and passes, while 3 gives 0.6 and fails. One spline or
        /// none returns false.
        /// </summary>
        public static bool checkSplinesAreRight(string[,] validSplinesValsAll, int totValidSplines)
        {
            if (totValidSplines <= 1)
            {
                return false;
            }
            
            bool done = true;

            // This procedure is to make sure that all of the splines are enclosing coordinates.
            int k = 0;
            int minValSplineMatches = 0;
            string[] valSpline2Vals = null;
            // k and l both run from 1 to totValidSplines, because rows of validSplinesValsAll are
            // used from index 1.
            do
            {
                k++;
                int l = 0;
                bool validShape = false;

                // Get the 4 coordinates of the spline
                string[] tempVal1 = validSplinesValsAll[k, 1].Split(new char[] { ',' });
                // Each point string is split on the comma into part 0 as x and part 1 as y; a
                // string without a comma throws when part 1 is read.
                double valSpline1Val1 = Common.Functions.convertToDouble(tempVal1[0]);
                double[] valSpline1Vals1 = new double[30];
                valSpline1Vals1[1] = valSpline1Val1;
                double valSpline1Val2 = Common.Functions.convertToDouble(tempVal1[1]);
                valSpline1Vals1[2] = valSpline1Val2;
                tempVal1 = validSplinesValsAll[k, 4].Split(new char[] { ',' });
                double valSpline1Val3 = Common.Functions.convertToDouble(tempVal1[0]);
                valSpline1Vals1[3] = valSpline1Val3;
                double valSpline1Val4 = Common.Functions.convertToDouble(tempVal1[1]);
                valSpline1Vals1[4] = valSpline1Val4;

                do
                {
                    l++;
                    // A spline is never compared with itself.
                    if (k != l)
                    {
                        // Get the 4 coordinates of the other splines
                        valSpline2Vals = validSplinesValsAll[l, 1].Split(new char[] { ',' });
                        double valSpline2Val1 = Common.Functions.convertToDouble(valSpline2Vals[0]);
                        valSpline1Vals1[5] = valSpline2Val1;
                        double valSpline2Val2 = Common.Functions.convertToDouble(valSpline2Vals[1]);
                        valSpline1Vals1[6] = valSpline2Val2;
                        valSpline2Vals = validSplinesValsAll[l, 4].Split(new char[] { ',' });
                        double valSpline2Val3 = Common.Functions.convertToDouble(valSpline2Vals[0]);
                        valSpline1Vals1[7] = valSpline2Val3;
                        double valSpline2Val4 = Common.Functions.convertToDouble(valSpline2Vals[1]);
                        valSpline1Vals1[8] = valSpline2Val4;

                        // If any of the coordinates match, this spline is good. Exit loop
                        if (valSpline1Val1 == valSpline2Val1 || valSpline1Val1 == valSpline2Val3 ||
                            valSpline1Val2 == valSpline2Val2 || valSpline1Val2 == valSpline2Val4)
                        {
                            validShape = true;
                            break;
                        }
                        else if (valSpline1Val3 == valSpline2Val1 || valSpline1Val3 == valSpline2Val3 ||
                            valSpline1Val4 == valSpline2Val2 || valSpline1Val4 == valSpline2Val4)
                        {
                            validShape = true;
                            break;
                        }
                        else
                        {
                            // check 2 possible scenarios
                            // 10,20 10,50     or      10,20 20,50
                            // 20,50 10,20             50,10 10,50
                            double[,] checkCoordinatesMatch = new double[10, 3];
                            // The eight rows pair each x of this spline with both x values of the
                            // other spline, and each y with both y values; i ends at 8.
                            int i = 1;
                            checkCoordinatesMatch[i, 1] = valSpline1Val1;
                            checkCoordinatesMatch[i, 2] = valSpline2Val1;
                            
                            i = i + 1;
                            checkCoordinatesMatch[i, 1] = valSpline1Val1;
                            checkCoordinatesMatch[i, 2] = valSpline2Val3;

                            i = i + 1;
                            checkCoordinatesMatch[i, 1] = valSpline1Val2;
                            checkCoordinatesMatch[i, 2] = valSpline2Val2;

                            i = i + 1;
                            checkCoordinatesMatch[i, 1] = valSpline1Val2;
                            checkCoordinatesMatch[i, 2] = valSpline2Val4;

                            i = i + 1;
                            checkCoordinatesMatch[i, 1] = valSpline1Val3;
                            checkCoordinatesMatch[i, 2] = valSpline2Val1;

                            i = i + 1;
                            checkCoordinatesMatch[i, 1] = valSpline1Val3;
                            checkCoordinatesMatch[i, 2] = valSpline2Val3;

                            i = i + 1;
                            checkCoordinatesMatch[i, 1] = valSpline1Val4;
                            checkCoordinatesMatch[i, 2] = valSpline2Val2;

                            i = i + 1;
                            checkCoordinatesMatch[i, 1] = valSpline1Val4;
                            checkCoordinatesMatch[i, 2] = valSpline2Val4;

                            // The pairs are tried in order until one is similar within the 0.9
                            // threshold or all eight have failed.
                            double threshhold = 0.9;
                            validShape = false;
                            int pointCount = 0;
                            do
                            {
                                pointCount++;
                                validShape = Common.Functions.comparingSimilarVals(checkCoordinatesMatch[pointCount, 1], checkCoordinatesMatch[pointCount, 2], threshhold);
                            }
                            while (validShape == false && pointCount < i);

                            if (validShape)
                            {
                                break;
                            }
                        }
                    }
                }
                while (l < totValidSplines);

                if (validShape)
                {
                    minValSplineMatches = minValSplineMatches + 1;
                }
            }
            while (k < totValidSplines);

            // The cast to double keeps the ratio fractional; integer division would give 0 for any
            // match count below the total.
            if ((double)minValSplineMatches / totValidSplines < 0.8)
            {
                done = false;
            }

            return done;
        }

        /// <summary>
        /// Puts one spline, given as points at indexes 1 to 4 of splineToCheck, into a restarted
        /// scratch object as spline 1, then checks at ratio 0.99 that its four points are distinct.
        /// Index 0 of the array is ignored.
        /// </summary>
        public static bool basicCheck_SPLINES2(string[] splineToCheck, int tempVar)
        {
            XML.Running.Current_OBJECT.restart(tempVar);
            XML.XMLObjects.Main.tempObject[tempVar].splinesCount = 1;
            XML.XMLObjects.Main.tempObject[tempVar].splines[1, 1] = splineToCheck[1];
            XML.XMLObjects.Main.tempObject[tempVar].splines[1, 2] = splineToCheck[2];
            XML.XMLObjects.Main.tempObject[tempVar].splines[1, 3] = splineToCheck[3];
            XML.XMLObjects.Main.tempObject[tempVar].splines[1, 4] = splineToCheck[4];

            bool done = basicCheck_SPLINES(tempVar, 1, 0.99);

            return done;
        }

        // this method checks if one point equals another point in a spline
        public static bool basicCheck_SPLINES(int tempVar, int curIndex, double comparisonRatio)
        {
            // A null scratch slot is restarted before its splines are read.
            if (XML.XMLObjects.Main.tempObject[tempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }

            bool done = true;

            // Every ordered pair of distinct point indexes from 1 to 4 is compared, so each pair
            // is tested twice. The first pair whose x and y are both similar ends both loops with
            // false.
            int i = 0;
            do
            {
                i++;

                // Convert the 2 values in the object into an array
                double[] xVals1 = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[tempVar].splines[curIndex, i]);

                int j = 0;
                do
                {
                    j++;

                    if (i != j)
                    {
                        // Convert the 2 values in the object into an array                        
                        double[] xVals2 = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[tempVar].splines[curIndex, j]);

                        // if x1 == x2 && y1 == y2
                        if (Common.Functions.comparingSimilarVals(xVals1[1], xVals2[1], comparisonRatio) && Common.Functions.comparingSimilarVals(xVals1[2], xVals2[2], comparisonRatio))
                        {
                            done = false;
                            break;
                        }
                    }
                }
                while (j < 4);
            }
            while (done && i < 4);

            return done;
        }

        /// <summary>
        /// Returns true when every point of every complete spline (all four strings present)
        /// matches, at ratio 0.99, some point of another complete spline. Incomplete rows are
        /// skipped on both sides. A lone complete spline fails, because its only candidate is
        /// itself, and the first unmatched point returns false.
        /// </summary>
        public static bool checkCloseContour_SPLINES(int curTempVar)
        {
            bool done = true;

            int i = 0;
            do
            {
                i++;
                if (XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 1] != null && XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 2] != null && XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 3] != null && XML.XMLObjects.Main.tempObject[curTempVar].splines[i, 4] != null)
                {
                    int j = 0;
                    do
                    {
                        j++;

                        // Convert the 2 values in the object into an array
                        double[] xVals1 = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[i, j]);

                        // We iterate amongst all other objects looking for any possible matches
                        bool checkMatch = false;
                        // k runs over rows 1 to splinesCount and stops at the first row with a
                        // matching point.
                        int k = 0;
                        do
                        {
                            k++;
                            if (XML.XMLObjects.Main.tempObject[curTempVar].splines[k, 1] != null && XML.XMLObjects.Main.tempObject[curTempVar].splines[k, 2] != null && XML.XMLObjects.Main.tempObject[curTempVar].splines[k, 3] != null && XML.XMLObjects.Main.tempObject[curTempVar].splines[k, 4] != null)
                            {
                                int l;
                                // Points of the same spline never count as a match.
                                if (i != k)
                                {
                                    l = 0;
                                    do
                                    {
                                        l++;

                                        // Convert the 2 values in the object into an array                        
                                        double[] xVals2 = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[k, l]);

                                        if (Common.Functions.comparingSimilarVals(xVals1[1], xVals2[1], 0.99) && Common.Functions.comparingSimilarVals(xVals1[2], xVals2[2], 0.99))
                                        {
                                            checkMatch = true;
                                            break;
                                        }
                                    }
                                    while (l < 4);
                                }

                                if (checkMatch)
                                {
                                    break;
                                }
                            }
                        }
                        while (k < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount);
                        if (checkMatch == false)
                        {
                            done = false;
                            break;
                        }
                    }
                    while (j < 4);
                    if (done == false)
                    {
                        break;
                    }
                }
            }
            while (i < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount);

            return done;
        }

        /// <summary>
        /// Filters the splines of tempObject[curTempVar] in two passes and writes the survivors
        /// back to the same fields; when isArcsBundle is set, the arc-spline fields are used
        /// instead. The first pass keeps each complete spline that no earlier spline has cut. The
        /// second pass, run only when checkPrevious is set, drops survivors that cut a spline of an
        /// existing object. Slots curTempVar + 1 and curTempVar + 3 are overwritten as scratch, and
        /// an empty input leaves the object untouched.
        /// </summary>
        public static void splinesValidityCheck(int curTempVar, bool isArcsBundle, bool checkPrevious)
        {
            int prevVar = 3;
            // tempVar2 holds the spline list that the cuts run on; tempVar3 only serves to derive
            // tempVar4.
            int tempVar2 = curTempVar + 1;
            int tempVar3 = tempVar2 + 1;

            int i;
            int splineCount = 0;

            int splinesCount = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount;
            string[,] splines = XML.XMLObjects.Main.tempObject[curTempVar].splines;
            if (isArcsBundle)
            {
                splinesCount = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count;
                splines = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals;
            }
            if (splinesCount == 0)
            {
                return;
            }

            int tempCount = 0;

            // This is an array to store the IDs of matches
            string[,] splines2 = new string[splinesCount + 1, 4 + 1];

            // This stores wheter a spline has been cut already. In that case, we don't want to count that same spline in different cuts
            bool[] splinesCut = new bool[splinesCount + 1];

            // Example: take complete splines 1, 2 and 3, where 1 cuts 2. Spline 1 is kept and 2 is
            // marked. Spline 2 is skipped when copying but is still searched against 3. If 3 is
            // not cut, it is kept, leaving two rows.
            do
            {
                splineCount = splineCount + 1;
                // A splineCount past splinesCount ends the loop.
                if (splineCount > splinesCount)
                {
                    break;
                }

                // We check the spline first
                bool done = true;
                // A row with any null point string is neither kept nor used for cuts.
                i = 0;
                do
                {
                    i = i + 1;
                    if (splines[splineCount, i] == null)
                    {
                        done = false;
                        break;
                    }
                }
                while (i < 4);

                if (done)
                {
                    // Kept rows are renumbered from 1 in splines2, in their original order.
                    if (splinesCut[splineCount] == false)
                    {
                        tempCount = tempCount + 1;
                        i = 0;
                        do
                        {
                            i = i + 1;
                            splines2[tempCount, i] = splines[splineCount, i];
                        }
                        while (i < 4);
                    }

                    // We run a cut
                    XML.Running.Current_OBJECT.restart(tempVar2);
                    // tempVar2 is rebuilt as a straights bundle that shares the same splines array
                    // reference, so each cut compares rows of the original list.
                    XML.XMLObjects.Main.tempObject[tempVar2].objectType2 = Common.Variables.XMLObjectType2.straightsbundle;
                    XML.XMLObjects.Main.tempObject[tempVar2].splinesCount = splinesCount;
                    XML.XMLObjects.Main.tempObject[tempVar2].splines = splines;

                    // Only later rows i2 are searched, and the search stops at the first row that
                    // is cut, so each turn marks at most one other spline.
                    int i2 = splineCount;
                    do
                    {
                        i2 = i2 + 1;

                        done = true;
                        i = 0;
                        do
                        {
                            i = i + 1;
                            if (splines[i2, i] == null)
                            {
                                done = false;
                                break;
                            }
                        }
                        while (i < 4);

                        if (done)
                        {
                            done = Common.Calcs.Cuts.cutMethod_tempVar(tempVar2, Common.Variables.XMLObjectType1.spline, splineCount, tempVar2, Common.Variables.XMLObjectType1.spline, i2, prevVar);
                            if (done)
                            {
                                // A marked row is only excluded from copying; it still acts as the
                                // first spline of the cut when its own turn comes.
                                splinesCut[i2] = true;
                                break;
                            }
                        }
                    }
                    while (i2 < splinesCount); 
                }
            }
            while (splineCount < splinesCount);

            // From here on, splines refers to the first pass's survivors and splinesCount to their
            // number.
            splinesCount = tempCount;
            splines = splines2;

            // we cut all the other splines from previous analysis in cuts mode (cutProcedureNo: 3) <-- it checks any overlapping with the 1st spline already validated
            if (checkPrevious)
            {
                // This is an array to store the IDs of matches
                tempCount = 0;
                // A fresh output array is sized for the survivors of the first pass.
                splines2 = new string[splinesCount + 1, 4 + 1];

                // We need to know how many splines we have
                int totSplines = 0;
                int tempVar4 = tempVar3 + 1;
                int i3 = 0;
                // Objects whose region is at least 1 and not marked wrong, and that are neither
                // circles nor polygons, are loaded into tempVar4. Each one replaces the previous
                // one, so after the scan tempVar4 and totSplines describe only the last qualifying
                // object; arc bundles supply their arc-spline count.
                do
                {
                    i3 = i3 + 1;
                    if (XML.XMLObjects.Main.curFile_XML.object2Region[i3] >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[XML.XMLObjects.Main.curFile_XML.object2Region[i3]] == false && XML.XMLObjects.Main.curFile_XML.objectType2[i3] != Common.Variables.XMLObjectType2.circle && XML.XMLObjects.Main.curFile_XML.objectType2[i3] != Common.Variables.XMLObjectType2.polygon)
                    {
                        XML.XMLObjects.Functions.fromObjectToValues(i3, false, tempVar4);
                        totSplines = XML.XMLObjects.Main.tempObject[tempVar4].splinesCount;
                        if (XML.XMLObjects.Main.curFile_XML.objectType2[i3] == Common.Variables.XMLObjectType2.arcsbundle)
                        {
                            totSplines = XML.XMLObjects.Main.tempObject[tempVar4].arcSpline_count;
                        }
                    }
                }
                while (i3 < XML.XMLObjects.Main.curFile_XML.object2Count);

                // With no previous splines, every first-pass survivor is kept unchanged.
                if (totSplines > 0)
                {
                    // tempVar2 now holds the survivors, so the cut indexes refer to their new row
                    // numbers.
                    XML.XMLObjects.Main.tempObject[tempVar2].splinesCount = splinesCount;
                    XML.XMLObjects.Main.tempObject[tempVar2].splines = splines;
                    splineCount = 0;
                    do
                    {
                        splineCount = splineCount + 1;

                        // We check the spline first
                        bool done = true;
                        i = 0;
                        do
                        {
                            i = i + 1;
                            if (splines[splineCount, i] == null)
                            {
                                done = false;
                                break;
                            }
                        }
                        while (i < 4);

                        if (done)
                        {
                            // We compare against the other splines
                            bool checkPrevious2 = false;
                            // Each survivor is cut against the complete rows 1 to totSplines of
                            // tempVar4, and the first successful cut drops it.
                            int i4 = 0;
                            do
                            {
                                i4 = i4 + 1;

                                // We check the spline first
                                done = true;
                                i = 0;
                                do
                                {
                                    i = i + 1;
                                    if (XML.XMLObjects.Main.tempObject[tempVar4].splines[i4, i] == null)
                                    {
                                        done = false;
                                        break;
                                    }
                                }
                                while (i < 4);

                                if (done)
                                {
                                    done = Common.Calcs.Cuts.cutMethod_tempVar(tempVar2, Common.Variables.XMLObjectType1.spline, splineCount, tempVar4, Common.Variables.XMLObjectType1.spline, i4, prevVar);
                                    if (done)
                                    {
                                        checkPrevious2 = true;
                                        break;
                                    }
                                }
                            }
                            while (i4 < totSplines);

                            // Survivors that were not cut are copied to splines2, again renumbered
                            // from 1.
                            if (checkPrevious2 == false)
                            {
                                tempCount = tempCount + 1;
                                i = 0;
                                do
                                {
                                    i = i + 1;
                                    splines2[tempCount, i] = splines[splineCount, i];
                                }
                                while (i < 4);
                            }
                        }
                    }
                    while (splineCount < splinesCount);
                }
                else
                {
                    tempCount = splinesCount;
                    splines2 = splines;
                }
            }

            // For arc bundles the surviving count and array are stored in the arc fields.
            if (isArcsBundle)
            {
                // When checkPrevious is false, tempCount and splines2 still hold the first pass's
                // result, and that is what gets stored.
                XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count = tempCount;
                XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals = splines2;
            }
            else
            {
                XML.XMLObjects.Main.tempObject[curTempVar].splinesCount = tempCount;
                XML.XMLObjects.Main.tempObject[curTempVar].splines = splines2;
            }
        }
    }
}
