/*
 * Decides whether a temporary XML object's segments form a contour with no free ends, and records
 * any free end points it finds. The arcs, straights and splines of the object at curTempVar are
 * flattened into start and end string pairs, and each valid spline adds two chords through three
 * Bezier points. contourIsClosed then tests every end against the ends of all other segments. The
 * static unmatchedPoints array and its count are rebuilt by each populating check and stay
 * available afterwards, so checkPointIsFreeEnd answers from the latest one. For arc bundles an
 * optional extra pass appends points where two similar arcs meet.
 */
using Common;
using System;
using System.Windows.Forms;

namespace XML.ObjectImprovements
{
    class ClosedContour
    {
        public static int repeatedEnds = 0;
        /// <summary>
        /// Free ends sit in rows 1 to unmatchedPointsCount, with the two coordinates in columns 1
        /// and 2; the arc pass also writes the count into [0,0].
        /// </summary>
        public static double[,] unmatchedPoints = null;
        public static int unmatchedPointsCount = 0;

        /// <summary>
        /// Any objectType2 other than arcsbundle is handled as a straights bundle.
        /// </summary>
        public static bool contourIsClosed00(int curTempVar, bool ignoreSplines, bool furtherArcsAnalysis)
        {
            bool result = true;
            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                result = contourIsClosed_arcsBundle(curTempVar, ignoreSplines, furtherArcsAnalysis);
            }
            else
            {
                result = contourIsClosed_straightsBundle(curTempVar, ignoreSplines);
            }
            return result;
        }

        public static bool contourIsClosed_arcsBundle(int curTempVar, bool ignoreSplines, bool furtherArcsAnalysis)
        {
            bool result = false;

            // This is the row capacity of linesEnds, and each spline reserves three rows although
            // it adds at most two segments. With 4 arcs, 2 straights and 1 spline the total is 9,
            // so linesEnds has rows 0 to 9.
            int totContours = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count + XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count + 3 * XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count;

            // An object with no arcs, straights or splines counts as closed, and unmatchedPoints
            // keeps whatever the previous check left there.
            if (totContours == 0)
            {
                return true;
            }

            // Only rows from 1 and columns 1 and 2 are filled, holding each segment's start and
            // end as "x,y" strings.
            string[,] linesEnds = new string[totContours + 1, 5];
            int linesCount = 0;
            int index = 0;
            if (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count > 0)
            {
                do
                {
                    string[] curArc;
                    index++;
                    curArc = Common.Calcs.Arcs.returnArcEnds(curTempVar, index);
                    linesCount++;
                    linesEnds[linesCount, 1] = curArc[1];
                    linesEnds[linesCount, 2] = curArc[2];
                } while (index < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count);
            }

            repeatedEnds = 0;
            int curShot;
            if (XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count > 0)
            {
                index = 0;
                do
                {
                    index++;
                    // Straights with a missing end are skipped, so linesCount can end below
                    // totContours.
                    if (XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[index, 1] != null && XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[index, 2] != null)
                    {
                        linesCount++;
                        curShot = 0;
                        do
                        {
                            curShot++;
                            linesEnds[linesCount, curShot] = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[index, curShot];
                        } while (curShot < 2);
                    }
                } while (index < XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count);
            }

            if (!ignoreSplines && XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count > 0)
            {
                index = 0;
                do
                {
                    index++;
                    string[] tempSpline = new string[] { "", XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[index, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[index, 2], XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[index, 3], XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[index, 4] };
                    if (Common.Calcs.Splines.splineIsValid(tempSpline))
                    {
                        // linesCount moves only after ComputeBezier_tempVar returns, so a spline
                        // whose computation throws is simply left out of the check.
                        try
                        {
                            XML.XMLObjects.Main.tempObject[curTempVar].objectType2 = Variables.XMLObjectType2.arcsbundle;
                            // The three computed points give two chords, first to second and
                            // second to third, so a spline is judged only by those sampled points.
                            double[,] bezierPoints = Common.Calcs.Splines.ComputeBezier_tempVar(curTempVar, index, 3);
                            linesCount++;
                            linesEnds[linesCount, 1] = Common.Functions.convertDoubleToString(bezierPoints[1, 1]) + "," + Common.Functions.convertDoubleToString(bezierPoints[1, 2]);
                            linesEnds[linesCount, 2] = Common.Functions.convertDoubleToString(bezierPoints[2, 1]) + "," + Common.Functions.convertDoubleToString(bezierPoints[2, 2]);

                            linesCount++;
                            linesEnds[linesCount, 1] = Common.Functions.convertDoubleToString(bezierPoints[2, 1]) + "," + Common.Functions.convertDoubleToString(bezierPoints[2, 2]);
                            linesEnds[linesCount, 2] = Common.Functions.convertDoubleToString(bezierPoints[3, 1]) + "," + Common.Functions.convertDoubleToString(bezierPoints[3, 2]);
                        }
                        catch
                        {
                        }
                    }
                } while (index < XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count);
            }

            // populateUnmatched is true here, so the free ends found replace the static
            // unmatchedPoints.
            result = contourIsClosed(linesEnds, linesCount, true);

            // The extra pass runs only when requested, when free ends were found and when there
            // are more than 3 circle arcs. It only grows unmatchedPoints and never changes the
            // returned result.
            if (furtherArcsAnalysis && unmatchedPointsCount > 0 && XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count > 3)
            {
                bool[] itemUsed = new bool[XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count + 1];

                // Arrays are reference types, so linesEnds_2 is the same array as unmatchedPoints;
                // the [0,0] count and the points appended below show up in both.
                double[,] linesEnds_2 = unmatchedPoints;

                linesEnds_2[0, 0] = unmatchedPointsCount;

                index = 0;
                do
                {
                    index++;

                    double[] curCircle = new double[] { 0, XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index, 2], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index, 3], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index, 4], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index, 5] };
                    // Arcs whose third or fifth value is 0 are skipped, and so are arcs already
                    // paired.
                    if (!itemUsed[index] && curCircle[3] != 0 && curCircle[5] != 0)
                    {
                        double[,] locateUnmached = Common.Calcs.Arcs.threePointsArc(curTempVar, index);
                        int point1Count = 0;
                        do
                        {
                            point1Count++;

                            double[] point_1 = new double[] { 0, locateUnmached[point1Count, 1], locateUnmached[point1Count, 2] };
                            // Only end points of this arc that are not already recorded as free,
                            // at a 0.99 ratio, are looked up against other arcs.
                            if (!Common.Functions.pointInPointsArray(point_1, linesEnds_2, 99.0 / 100))
                            {
                                int index_2 = 0;
                                do
                                {
                                    index_2++;
                                    double[] circle_2 = new double[] { 0, XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index_2, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index_2, 2], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index_2, 3], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index_2, 4], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[index_2, 5] };
                                    // A partner must be another unpaired arc with nonzero third
                                    // and fifth values, and its first three values must be similar
                                    // to this arc's at a 0.99 ratio.
                                    if (!itemUsed[index_2] && (index_2 != index) && (circle_2[3] != 0) && (circle_2[5] != 0) && (Common.Functions.comparingSimilarVals(curCircle[1], circle_2[1], 99.0 / 100)) && (Common.Functions.comparingSimilarVals(curCircle[2], circle_2[2], 99.0 / 100)) && (Common.Functions.comparingSimilarVals(curCircle[3], circle_2[3], 99.0 / 100)))
                                    {
                                        double[,] locateUnmached2 = Common.Calcs.Arcs.threePointsArc(curTempVar, index_2);
                                        int point1Count2 = 0;
                                        do
                                        {
                                            point1Count2++;

                                            double[] point_2 = new double[] { 0, locateUnmached2[point1Count2, 1], locateUnmached2[point1Count2, 2] };
                                            // A shared end point is recorded when both coordinates
                                            // match at 0.99, the absolute fifth values are not
                                            // similar at a 0.5 ratio, and arcContainsOther holds;
                                            // both arcs are then marked as used.
                                            if (Common.Functions.comparingSimilarVals(point_1[1], point_2[1], 99.0 / 100) && Common.Functions.comparingSimilarVals(point_1[2], point_2[2], 99.0 / 100) && !Common.Functions.comparingSimilarVals(Math.Abs(curCircle[5]), Math.Abs(circle_2[5]), 50.0 / 100)
                                                && Common.Calcs.Arcs.arcContainsOther(curCircle, circle_2, 99.0 / 100)
                                                )
                                            {
                                                unmatchedPointsCount++;
                                                unmatchedPoints[unmatchedPointsCount, 1] = point_1[1];
                                                unmatchedPoints[unmatchedPointsCount, 2] = point_1[2];
                                                itemUsed[index] = true;
                                                itemUsed[index_2] = true;
                                            }
                                        } while (point1Count2 < 2);
                                    }
                                } while (index_2 < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count);
                            }
                        } while (point1Count < 2);
                    }
                } while (index < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count);
            }

            return result;
        }

        public static bool contourIsClosed_straightsBundle(int curTempVar, bool ignoreSplines)
        {
            int totContours = XML.XMLObjects.Main.tempObject[curTempVar].straightsCount + 3 * XML.XMLObjects.Main.tempObject[curTempVar].splinesCount;
            // Math.Max keeps at least rows 0 and 1 when there is nothing to add. Unlike the arc
            // version, this method does not return early on an empty object, and its result still
            // comes from contourIsClosed.
            string[,] linesEnds = new string[Math.Max(totContours, 1) + 1, 5];
            int linesCount = 0;
            int index = 0;
            repeatedEnds = 0;
            if (XML.XMLObjects.Main.tempObject[curTempVar].straightsCount > 0)
            {
                index = 0;
                do
                {
                    index++;
                    if (XML.XMLObjects.Main.tempObject[curTempVar].straights[index, 1] != null && XML.XMLObjects.Main.tempObject[curTempVar].straights[index, 2] != null)
                    {
                        linesCount++;
                        int curShot = 0;
                        do
                        {
                            curShot++;
                            linesEnds[linesCount, curShot] = XML.XMLObjects.Main.tempObject[curTempVar].straights[index, curShot];
                        } while (curShot < 2);
                    }
                } while (index < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);
            }

            if (!ignoreSplines && XML.XMLObjects.Main.tempObject[curTempVar].splinesCount > 0)
            {
                index = 0;
                do
                {
                    index++;
                    string[] tempSpline = new string[] { "", XML.XMLObjects.Main.tempObject[curTempVar].splines[index, 1], XML.XMLObjects.Main.tempObject[curTempVar].splines[index, 2], XML.XMLObjects.Main.tempObject[curTempVar].splines[index, 3], XML.XMLObjects.Main.tempObject[curTempVar].splines[index, 4] };
                    if (Common.Calcs.Splines.splineIsValid(tempSpline))
                    {
                        try
                        {
                            // objectType2 is set to straightsbundle right before the Bezier call,
                            // as the arc version sets arcsbundle.
                            XML.XMLObjects.Main.tempObject[curTempVar].objectType2 = Variables.XMLObjectType2.straightsbundle;
                            double[,] bezierPoints = Common.Calcs.Splines.ComputeBezier_tempVar(curTempVar, index, 3);
                            linesCount++;
                            linesEnds[linesCount, 1] = Common.Functions.convertDoubleToString(bezierPoints[1, 1]) + "," + Common.Functions.convertDoubleToString(bezierPoints[1, 2]);
                            linesEnds[linesCount, 2] = Common.Functions.convertDoubleToString(bezierPoints[2, 1]) + "," + Common.Functions.convertDoubleToString(bezierPoints[2, 2]);

                            linesCount++;
                            linesEnds[linesCount, 1] = Common.Functions.convertDoubleToString(bezierPoints[2, 1]) + "," + Common.Functions.convertDoubleToString(bezierPoints[2, 2]);
                            linesEnds[linesCount, 2] = Common.Functions.convertDoubleToString(bezierPoints[3, 1]) + "," + Common.Functions.convertDoubleToString(bezierPoints[3, 2]);
                        }
                        catch
                        {
                        }
                    }
                } while (index < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount);
            }

            return contourIsClosed(linesEnds, linesCount, true);
        }

        /// <summary>
        /// Returns true only if each end of each valid segment matches an end of some other valid
        /// segment, at a 0.9999 ratio on both coordinates. Segments (0,0)-(1,0), (1,0)-(1,1) and
        /// (1,1)-(0,0) give true; without the third, (0,0) and (1,1) are free and the result is
        /// false. A point shared by three or more ends still counts as connected, so branches pass.
        /// Segments that fail straightIsValid are ignored both as subjects and as partners.
        /// </summary>
        private static bool contourIsClosed(string[,] allEnds, int allEndsCount, bool populateUnmatched)
        {
            if (populateUnmatched)
            {
                // Each segment has two ends, so 2 * allEndsCount rows plus row 0 can hold every
                // free end; the previous array is replaced, not cleared.
                unmatchedPoints = new double[(int)Math.Ceiling(Convert.ToDouble(2 * allEndsCount)) + 1, 3];
                unmatchedPointsCount = 0;
            }

            bool result = true;
            int index = 0;
            do
            {
                index++;
                string[] curLine = new string[] { "", allEnds[index, 1], allEnds[index, 2] };
                if (Common.Calcs.Straights.straightIsValid(curLine))
                {
                    int curShot = 0;
                    do
                    {
                        curShot++;
                        double[] point1 = Common.Functions.valsInStraightString(curLine[curShot]);

                        bool pointIsConnected = false;
                        int index_2 = 0;
                        do
                        {
                            index_2++;
                            // A segment never matches itself, so a segment whose two ends coincide
                            // still needs another segment at that point.
                            if (index != index_2)
                            {
                                string[] curLine_2 = new string[] { "", allEnds[index_2, 1], allEnds[index_2, 2] };
                                if (Common.Calcs.Straights.straightIsValid(curLine_2))
                                {
                                    int curShot_2 = 0;
                                    do
                                    {
                                        curShot_2++;
                                        double[] point2 = Common.Functions.valsInStraightString(curLine_2[curShot_2]);
                                        if (Common.Functions.comparingSimilarVals(point1[1], point2[1], 9999.0 / 10000) && Common.Functions.comparingSimilarVals(point1[2], point2[2], 9999.0 / 10000))
                                        {
                                            pointIsConnected = true;
                                            break;
                                        }
                                    } while (curShot_2 < 2);

                                    if (pointIsConnected)
                                    {
                                        break;
                                    }
                                }
                            }
                        } while (index_2 < allEndsCount);

                        if (!pointIsConnected)
                        {
                            result = false;

                            // When recording, the scan continues past the first free end so all of
                            // them are collected. The else branch ends this segment's end loop
                            // when recording is off or the array is full.
                            if (populateUnmatched && unmatchedPointsCount < unmatchedPoints.GetLength(0) - 1)
                            {
                                unmatchedPointsCount++;
                                unmatchedPoints[unmatchedPointsCount, 1] = point1[1];
                                unmatchedPoints[unmatchedPointsCount, 2] = point1[2];
                            }
                            else
                            {
                                break;
                            }
                        }
                    } while (curShot < 2);

                    // Without recording, the first free end settles the answer, so the scan stops.
                    if (!result && !populateUnmatched)
                    {
                        break;
                    }
                }
            } while (index < allEndsCount);
            return result;
        }

        /// <summary>
        /// Answers from the free ends left by the last populating contour check, plus any the arc
        /// pass added; returns false when none are recorded.
        /// </summary>
        public static bool checkPointIsFreeEnd(double[] curPoint, double comparisonRatio)
        {
            bool result = false;

            // can use this method while carrying out improvement for closed arcs
            if (unmatchedPointsCount < 1)
            {
                return false;
            }

            int index = 0;
            do
            {
                index++;

                // Both coordinates must be similar at the caller's comparisonRatio, and the first
                // match returns true.
                if (Common.Functions.comparingSimilarVals(curPoint[1], unmatchedPoints[index, 1], comparisonRatio) && Common.Functions.comparingSimilarVals(curPoint[2], unmatchedPoints[index, 2], comparisonRatio))
                {
                    return true;
                }
            } while (index < unmatchedPointsCount);

            return result;
        }
    }
}
