/*
 * Decides whether a 2D point lies inside a shape held in XML.XMLObjects.Main.tempObject: a circle
 * by distance to its centre, any other shape by a four-direction test. For a bundle, its straight,
 * spline and arc members each try to block the point in the -x, +x, -y and +y directions. They
 * fill a shared five-slot bool array (slot 0 unused) that each analysing method receives and
 * returns, and the point is inside once all four are set. The member at curIndex of kind curType
 * is left out of that test. Points are 1-based arrays with x at [1] and y at [2], and lastTempVar
 * is handed to arc building as a working slot.
 */
using System;
using System.Windows.Forms;

namespace Common.Calcs
{
    class Containing
    {
        #region Main
        /// <summary>
        /// Circles go to the distance test and every other objectType2 goes to the bundle test;
        /// curIndex, curType and lastTempVar only matter to the bundle test.
        /// </summary>
        public static bool pointContainedByObject(double[] curPoint, int curTempVar, int curIndex, Variables.XMLObjectType1 curType, int lastTempVar)
        {
            bool result = false;

            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.circle)
            {
                result = pointContained_circle(curPoint, curTempVar);
            }
            else
            {
                result = pointContained_bundle(curPoint, curTempVar, curIndex, curType, lastTempVar);
            }

            return result;
        }
        private static bool pointContained_circle(double[] curPoint, int curTempVar)
        {
            bool result = false;
            double[] curPoint2 = { 0.0, XML.XMLObjects.Main.tempObject[curTempVar].coords[1]
                                 , XML.XMLObjects.Main.tempObject[curTempVar].coords[2] };
            // Centre is coords[1],coords[2] and radius coords[3]. The comparison is strict, so a
            // point exactly on the rim is outside: centre (0,0), radius 5 and point (3,4) give
            // distance 5 and false.
            double curDist = Straights.distanceBetweenTwoPoints(curPoint, curPoint2);

            if (curDist < XML.XMLObjects.Main.tempObject[curTempVar].coords[3])
            {
                result = true;
            }

            return result;
        }
        public static bool pointContained_circle00(double[] curPoint, double[] curCircle, int lastTempVar)
        {
            // Tests against any circle array by restarting slot lastTempVar and loading the array
            // as its coords. curCircle needs the centre at [1],[2] and the radius at [3]. Array
            // assignment shares the reference, so later changes to curCircle show through that
            // slot.
            XML.Running.Current_OBJECT.restart(lastTempVar);
            XML.XMLObjects.Main.tempObject[lastTempVar].coords = curCircle;

            return pointContained_circle(curPoint, lastTempVar);
        }

        private static bool pointContained_bundle(double[] curPoint, int curTempVar, int curIndex
            , Variables.XMLObjectType1 curType, int lastTempVar)
        {
            bool result = false;
            // Slots 1..4 record which of -x, +x, -y and +y is blocked by some member; slot 0 is
            // never read.
            bool[] accounted = new bool[5];

            // Straights, then splines, then arcs add to the same array, so each step builds on the
            // sides already blocked by the earlier ones.
            if (XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count + XML.XMLObjects.Main.tempObject[curTempVar].straightsCount > 0)
            {
                accounted = analysingStraights(curPoint, curType, curIndex, curTempVar, accounted, lastTempVar);
            }

            if (XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count + XML.XMLObjects.Main.tempObject[curTempVar].splinesCount > 0)
            {
                accounted = analysingSplines(curPoint, curType, curIndex, curTempVar, accounted, lastTempVar);
            }
            
            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle
                && XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count > 0)
            {
                accounted = analysingArcs(curPoint, curType, curIndex, curTempVar, accounted, lastTempVar);
            }
            
            // Inside only when all four directions are blocked; three blocked sides do not pass
            // here.
            if (accounted[1] && accounted[2] && accounted[3] && accounted[4])
            {
                result = true;
            }
            else if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle
                    && XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count > 0)
            {
                // Fallback for arc bundles: accounted0 keeps a snapshot of the first pass, and a
                // fresh array collects a second pass made from another point.
                bool[] accounted0 = { false, accounted[1], accounted[2], accounted[3], accounted[4] };
                accounted = new bool[5];

                // The arc at curIndex is built twice, once as stored and once with its [5] value
                // passed through Arcs.inversing_clockwise. Row 3 of each result is the point
                // compared against curPoint below.
                double[] curVals = { 0.0
                    , XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 1]
                    , XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 2]
                    , XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 3]
                    , XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 4]
                    , XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 5] };
                double[] curVals0 = { curVals[0] , curVals[1] , curVals[2]
                     , curVals[3] , curVals[4] , Arcs.inversing_clockwise(curVals[5]) };
                
                double[,] arc1 = Arcs.threePointsArc00(curVals, lastTempVar);
                double[,] arc2 = Arcs.threePointsArc00(curVals0, lastTempVar);
                double[] arcMiddle = null;
                // Only if curPoint matches one arc middle within 0.99 does arcMiddle get set.
                // Otherwise the point counts as outside.
                if(Functions.comparingSimilarVals(curPoint[1], arc1[3, 1], 0.99) && Functions.comparingSimilarVals(curPoint[2], arc1[3, 2], 0.99))
                {
                    double[] temp = { 0.0, arc2[3, 1], arc2[3, 2] };
                    arcMiddle = temp;
                }
                else if(Functions.comparingSimilarVals(curPoint[1], arc2[3, 1], 0.99) && Functions.comparingSimilarVals(curPoint[2], arc2[3, 2], 0.99))
                {
                    double[] temp = { 0.0, arc1[3, 1], arc1[3, 2] };
                    arcMiddle = temp;
                }
                if (arcMiddle == null)
                {
                    return result;
                }

                // The second pass repeats the member analysis from arcMiddle, the other arc's
                // row-3 point. analysingArcs runs without a count check because this branch
                // already requires arcCircle_count > 0.
                if (XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count + XML.XMLObjects.Main.tempObject[curTempVar].straightsCount > 0)
                {
                    accounted = analysingStraights(arcMiddle, curType, curIndex, curTempVar, accounted, lastTempVar);
                }

                if (XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count + XML.XMLObjects.Main.tempObject[curTempVar].splinesCount > 0)
                {
                    accounted = analysingSplines(arcMiddle, curType, curIndex, curTempVar, accounted, lastTempVar);
                }

                accounted = analysingArcs(arcMiddle, curType, curIndex
                    , curTempVar, accounted, lastTempVar);
                // Counts blocked sides in each pass over slots 1..4. The point is inside only with
                // strictly more blocked sides than arcMiddle: 3 against 2 gives true, 3 against 3
                // gives false.
                int count0 = 0;
                int countPi = 0;
                int curCount = 0;
                do
                {
                    curCount += 1;

                    if (accounted0[curCount])
                    {
                        count0 += 1;
                    }
                    if (accounted[curCount])
                    {
                        countPi += 1;
                    }
                } while (curCount < 4);
                if(count0 > countPi)
                {
                    result = true;
                }
            }
            
            return result;
        }
        #endregion

        #region Surroundings
        private static bool[] analysingStraights(double[] curPoint, Variables.XMLObjectType1 curType
            , int curIndex, int curTempVar, bool[] accounted, int lastTempVar)
        {
            // Arc bundles keep their straights in arcStraight_vals and arcStraight_count instead
            // of straights and straightsCount. Rows are 1-based, with the two end strings in
            // columns 1 and 2.
            string[,] allLines = XML.XMLObjects.Main.tempObject[curTempVar].straights;
            int linesCount = XML.XMLObjects.Main.tempObject[curTempVar].straightsCount;
            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                allLines = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals;
                linesCount = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count;
            }

            int curCount = 0;
            // The do-while visits rows 1..linesCount and always runs at least once, which is why
            // callers check the counts first.
            do
            {
                curCount += 1;

                // Only when curType is straight is row curIndex left out.
                if (curType != Variables.XMLObjectType1.straight || curCount != curIndex)
                {
                    string[] curLine = { "", allLines[curCount, 1], allLines[curCount, 2] };
                    // Rows failing straightIsValid are skipped; the others have their ends parsed
                    // to 1-based coordinate arrays and tested as a straight segment.
                    if (Straights.straightIsValid(curLine))
                    {
                        double[] coords1 = Functions.valsInStraightString(curLine[1]);
                        double[] coords2 = Functions.valsInStraightString(curLine[2]);

                        accounted = coordsSurroundPoint(curPoint, coords1, coords2, null, accounted);
                        // Returns as soon as every direction is blocked, since further rows cannot
                        // unset a slot.
                        if (accounted[1] && accounted[2] && accounted[3] && accounted[4])
                        {
                            return accounted;
                        }
                    }
                }
            } while (curCount < linesCount);
            
            return accounted;
        }
        private static bool[] analysingSplines(double[] curPoint, Variables.XMLObjectType1 curType
            , int curIndex, int curTempVar, bool[] accounted, int lastTempVar)
        {
            // Same walk as analysingStraights, but over spline rows of four columns; arc bundles
            // use arcSpline_vals and arcSpline_count.
            string[,] allLines = XML.XMLObjects.Main.tempObject[curTempVar].splines;
            int linesCount = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount;
            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                allLines = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals;
                linesCount = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count;
            }

            int curCount = 0;
            do
            {
                curCount += 1;

                if (curType != Variables.XMLObjectType1.spline || curCount != curIndex)
                {
                    // Columns 1 and 4 are taken as the ends, so the spline is tested as the
                    // straight chord between them. Columns 2 and 3 only reach the validity check.
                    string[] curLine = { "", allLines[curCount, 1], allLines[curCount, 2]
                        , allLines[curCount, 3], allLines[curCount, 4] };
                    if (Straights.straightIsValid(curLine))
                    {
                        double[] coords1 = Functions.valsInStraightString(curLine[1]);
                        double[] coords2 = Functions.valsInStraightString(curLine[4]);

                        accounted = coordsSurroundPoint(curPoint, coords1, coords2, null, accounted);
                        if (accounted[1] && accounted[2] && accounted[3] && accounted[4])
                        {
                            return accounted;
                        }
                    }
                }
            } while (curCount < linesCount);
            
            return accounted;
        }
        private static bool[] analysingArcs(double[] curPoint, Variables.XMLObjectType1 curType
            , int curIndex, int curTempVar, bool[] accounted, int lastTempVar)
        {
            // Walks arcCircle_vals rows 1..arcCircle_count and skips row curIndex when curType is
            // arc or circle.
            int curCount = 0;
            do
            {
                curCount += 1;

                if ((!(curType == Variables.XMLObjectType1.arc || curType == Variables.XMLObjectType1.circle)) || curCount != curIndex)
                {
                    double[] curVals = { 0.0, XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curCount, 1]
                    , XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curCount, 2]
                    , XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curCount, 3]
                    , XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curCount, 4]
                    , XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curCount, 5] };

                    // Rows with zero at [3] or at [5] are passed over.
                    if (curVals[3] != 0.0 && curVals[5] != 0.0)
                    {
                        // threePointsArc00 builds the arc using slot lastTempVar. Rows 1 and 2 of
                        // its result are passed on as the ends and row 3 as the third point for
                        // the arc side test.
                        double[,] coordsArc = Arcs.threePointsArc00(curVals, lastTempVar);
                        double[] coords1 = { 0.0, coordsArc[1, 1], coordsArc[1, 2] };
                        double[] coords2 = { 0.0, coordsArc[2, 1], coordsArc[2, 2] };
                        double[] coords3 = { 0.0, coordsArc[3, 1], coordsArc[3, 2] };

                        accounted = coordsSurroundPoint_arc(curPoint, coords1, coords2, coords3, accounted);

                        if (accounted[1] && accounted[2] && accounted[3] && accounted[4])
                        {
                            return accounted;
                        }
                    }
                }

            } while (curCount < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count);


            // After the loop, counts the sides still open. If at most two are open, the chord
            // between the first two points of Arcs.threePointsArc for curIndex is also tried as a
            // straight, which can block more sides.
            int countFalses = 0;
            curCount = 0;
            do
            {
                curCount += 1;

                if (!accounted[curCount])
                {
                    countFalses += 1;
                }
            } while (curCount < 4);
            if (countFalses <= 2)
            {
                double[,] threePointsAra = Arcs.threePointsArc(curTempVar, curIndex);
                double[] coordsA = { 0.0, threePointsAra[1, 1], threePointsAra[1, 2] };
                double[] coordsZ = { 0.0, threePointsAra[2, 1], threePointsAra[2, 2] };

                accounted = coordsSurroundPoint(curPoint, coordsA, coordsZ, null, accounted);
            }

            return accounted;
        }

        private static bool[] coordsSurroundPoint(double[] curPoint, double[] surrCoords1, double[] surrCoords2, double[] surrCoords3, bool[] accounted)
        {
            
            // A third point selects the arc test; null selects the straight test.
            if (surrCoords3 != null)
            {
                accounted = coordsSurroundPoint_arc(curPoint, surrCoords1, surrCoords2, surrCoords3, accounted);
            }
            else
            {
                accounted = coordsSurroundPoint_straight(curPoint, surrCoords1, surrCoords2, accounted);
            }
            
            return accounted;
        }
        private static bool[] coordsSurroundPoint_straight(double[] curPoint, double[] surrCoords1, double[] surrCoords2, bool[] accounted)
        {
            // slopeAngle is the segment's angle to the x axis in 0..pi/2, taken from absolute
            // differences. It stays 0 when x does not change, and it is also 0 for a level
            // segment.
            double devision = Math.Abs(surrCoords1[1] - surrCoords2[1]);
            double divident = Math.Abs(surrCoords1[2] - surrCoords2[2]);
            double slopeAngle = 0.0;
            if (devision > 0.0)
            {
                slopeAngle = Math.Atan(divident / devision);
            }
            
            // Direction table, slots 1..4 (slot 0 unused): rayAxis is the axis the ray runs along,
            // straddleAxis the axis the segment must straddle. Slot 1 is -x, 2 is +x, 3 is -y, 4 is +y.
            int[] rayAxis = { 0, 1, 1, 2, 2 };
            int[] straddleAxis = { 0, 2, 2, 1, 1 };
            // positiveDirection marks the positive direction of a slot; it picks whether the segment
            // end must lie above or below the point along rayAxis.
            bool[] positiveDirection = { false, false, true, false, true };
            // Each of slots 1..4 is checked once. Slots already set are left alone, so results
            // only accumulate across calls.
            int curCount = 0;
            do
            {
                curCount += 1;

                if (!accounted[curCount])
                {
                    // surrCoords ends up as the segment end lying farthest in the slot's direction
                    // along rayAxis; on a tie surrCoords1 is kept.
                    double[] surrCoords = { 0.0, surrCoords1[1], surrCoords1[2] };

                    bool doST_surr1 = false;
                    if (positiveDirection[curCount] && surrCoords1[rayAxis[curCount]] < surrCoords2[rayAxis[curCount]])
                    {
                        doST_surr1 = true;
                    }
                    else if (!positiveDirection[curCount] && surrCoords1[rayAxis[curCount]] > surrCoords2[rayAxis[curCount]])
                    {
                        doST_surr1 = true;
                    }

                    if (doST_surr1)
                    {
                        double[] temp = { 0.0, surrCoords2[1], surrCoords2[2] };
                        surrCoords = temp;
                    }

                    bool doContinue = false;
                    // A segment can only block a side if its ends lie strictly on opposite sides
                    // of the point along straddleAxis. An end exactly level with the point never
                    // counts.
                    if (surrCoords1[straddleAxis[curCount]] < curPoint[straddleAxis[curCount]] && surrCoords2[straddleAxis[curCount]] > curPoint[straddleAxis[curCount]]
                        || surrCoords2[straddleAxis[curCount]] < curPoint[straddleAxis[curCount]] && surrCoords1[straddleAxis[curCount]] > curPoint[straddleAxis[curCount]])
                    {
                        // If both ends lie beyond the point in the slot's direction, the segment
                        // blocks without any projection.
                        if (positiveDirection[curCount] && surrCoords1[rayAxis[curCount]] > curPoint[rayAxis[curCount]] && surrCoords2[rayAxis[curCount]] > curPoint[rayAxis[curCount]])
                        {
                            doContinue = true;
                        }
                        else if (!positiveDirection[curCount] && surrCoords1[rayAxis[curCount]] < curPoint[rayAxis[curCount]] && surrCoords2[rayAxis[curCount]] < curPoint[rayAxis[curCount]])
                        {
                            doContinue = true;
                        }

                        if (!doContinue)
                        {
                            // Otherwise the crossing lies between the ends, so project from the
                            // chosen end along the slope. For example, with a 45 degree segment
                            // and dist3 = 2, dist4 is 2, so the side counts only while the end
                            // lies more than about 2.03 away along rayAxis (0.985 margin).
                            double dist3 = Math.Abs(surrCoords[straddleAxis[curCount]] - curPoint[straddleAxis[curCount]]);
                            // dist4 turns the straddleAxis gap into the rayAxis offset between the
                            // chosen end and the crossing. An end behind the point makes the right
                            // side negative, so the side stays open. With rayAxis 1 and slopeAngle
                            // 0, the division gives infinity and never blocks.
                            double dist4 = (rayAxis[curCount] == 1) ? dist3 / Math.Tan(slopeAngle) : dist3 * Math.Tan(slopeAngle);

                            if (dist4 < 0.985 * (positiveDirection[curCount] ? surrCoords[rayAxis[curCount]] - curPoint[rayAxis[curCount]] : curPoint[rayAxis[curCount]] - surrCoords[rayAxis[curCount]]))
                            {
                                doContinue = true;
                            }
                        }
                    }

                    if (doContinue)
                    {
                        accounted[curCount] = true;
                    }
                }
            } while (curCount < 4);  

            return accounted;
        }
        /// <summary>
        /// Arc version of the side test: the arc's ends must straddle the point along straddleAxis,
        /// and its third point, which is treated as the bulge, decides on which side it lies.
        /// </summary>
        private static bool[] coordsSurroundPoint_arc(double[] curPoint, double[] surrCoords1, double[] surrCoords2, double[] surrCoords3, bool[] accounted)
        {
            // These slot tables are the same as in the straight test.
            int[] rayAxis = { 0, 1, 1, 2, 2 };
            int[] straddleAxis = { 0, 2, 2, 1, 1 };
            bool[] positiveDirection = { false, false, true, false, true };
            int curCount = 0;
            do
            {
                curCount += 1;

                if (!accounted[curCount])
                {
                    bool doContinue = false;
                    if (surrCoords1[straddleAxis[curCount]] < curPoint[straddleAxis[curCount]] && surrCoords2[straddleAxis[curCount]] > curPoint[straddleAxis[curCount]]
                        || surrCoords2[straddleAxis[curCount]] < curPoint[straddleAxis[curCount]] && surrCoords1[straddleAxis[curCount]] > curPoint[straddleAxis[curCount]])
                    {
                        // There is no slope projection here. Only the third point, lying strictly
                        // beyond curPoint along rayAxis in the slot's direction, decides.
                        if (positiveDirection[curCount] && surrCoords3[rayAxis[curCount]] > curPoint[rayAxis[curCount]])
                        {
                            doContinue = true;
                        }
                        else if (!positiveDirection[curCount] && surrCoords3[rayAxis[curCount]] < curPoint[rayAxis[curCount]])
                        {
                            doContinue = true;
                        }
                    }

                    if (doContinue)
                    {
                        accounted[curCount] = true;
                    }
                }
            } while (curCount < 4);  

            return accounted;
        }
        #endregion
    }
}
