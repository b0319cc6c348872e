/*
 * Closes open contours of bundle objects by adding straight connectors between their free ends.
 * Start acts only when the file holds at least one arcs bundle, straights bundle or polygon.
 * closingOpenBundles00 then loads each eligible object into the tempVar slot and, if its contour
 * is still open, passes it to closingOpenedBundles. That method offers every straight, spline and
 * arc endpoint to newLineConnectingTwoFreeEnds, with the slot after tempVar serving as a second
 * object for the cut tests. The shared state is ClosedContour's unmatched-point list and
 * Functions.alreadyDone, which holds one flag per unmatched point and is rebuilt each time a
 * connector is added.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

using Common;
using GartaTia;
using XML;

namespace GartaTia.FinalCorrections
{
    class After
    {
        public static void Start(int tempVar)
        {
            if (XML.XMLObjects.Main.curFile_XML.arcsBundleCount + XML.XMLObjects.Main.curFile_XML.straightsBundleCount + XML.XMLObjects.Main.curFile_XML.polygonCount > 0)
            {
                closingOpenBundles00(tempVar);
            }
        }
        // -------------
        private static void closingOpenBundles00(int tempVar)
        {
            // The slot after tempVar is the second object passed to straightCutsBundle and
            // straightCutsObject; it is initialised here if empty.
            int lastTempVar = tempVar + 1;
            if (XML.XMLObjects.Main.tempObject[lastTempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(lastTempVar);
            }
            // Objects are numbered from 1. An object is skipped when its region index is below 1,
            // its region is flagged wrong, or it is a circle.
            int objectsCount = XML.XMLObjects.Main.curFile_XML.object2Count;
            int valI = 0;
            do
            {
                valI += 1;
                int valJ = XML.XMLObjects.Main.curFile_XML.object2Region[valI];
                if (valJ >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[valJ] && XML.XMLObjects.Main.curFile_XML.objectType2[valI] != Variables.XMLObjectType2.circle)
                {
                    // Fills the tempVar slot from object valI; the closure test and the closing
                    // step both read that slot.
                    XML.XMLObjects.Functions.fromObjectToValues(valI, false, tempVar);
                    // Only open contours that still report unmatched points are worked on, and the
                    // unmatched-point count read next is the one this call leaves behind.
                    if (!XML.ObjectImprovements.ClosedContour.contourIsClosed00(tempVar, false, false) && XML.ObjectImprovements.ClosedContour.unmatchedPointsCount != 0)
                    {
                        closingOpenedBundles(tempVar, lastTempVar);
                    }
                }
            } while (valI < objectsCount);
        }
        // -------------
        private static void closingOpenedBundles(int curTempVar, int lastTempVar)
        {
            // One flag per unmatched point, with index 0 unused; a set flag means that point has
            // already been paired.
            FinalCorrections.Functions.alreadyDone = new bool[XML.ObjectImprovements.ClosedContour.unmatchedPointsCount + 1];
            double secCoeff = 1.3;
            // The average item length sets the threshold above which a connector must also be
            // tested against the second object.
            double averLength = Common.Functions.averageLengthItemsInBundle(curTempVar);
            string[,] tempArr = XML.XMLObjects.Main.tempObject[curTempVar].straights;
            int tempArrCount = XML.XMLObjects.Main.tempObject[curTempVar].straightsCount;
            string[,] tempArr2 = XML.XMLObjects.Main.tempObject[curTempVar].splines;
            int tempArr2Count = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount;
            // Arcs bundles keep their straights and splines in separate arc arrays, so those
            // arrays replace the plain lists.
            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                tempArr = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals;
                tempArrCount = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count;
                tempArr2 = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals;
                tempArr2Count = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count;
            }
            int[] initialVals = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, XML.XMLObjects.Main.tempObject[curTempVar].objectType2);
            // Sum of count slots 1 to 3 at the start. The cut test with a retry on another nearest
            // end runs only when this sum is 15 or fewer.
            int initialElements = initialVals[1] + initialVals[2] + initialVals[3];
            int valI = 0;
            // tempArrCount is read once, so connectors appended during the loop are not revisited.
            // Each valid straight offers both of its endpoints.
            if (tempArrCount > 0)
            {
                do
                {
                    valI += 1;
                    string[] stras = new string[3] { "", tempArr[valI,1], tempArr[valI,2] };
                    if (Common.Calcs.Straights.straightIsValid(stras))
                    {
                        double[,] tempStraPoints = new double[3, 3];
                        double[] point1 = Common.Functions.valsInStraightString(stras[1]);
                        tempStraPoints[1, 1] = point1[1];
                        tempStraPoints[1, 2] = point1[2];
                        point1 = Common.Functions.valsInStraightString(stras[2]);
                        tempStraPoints[2, 1] = point1[1];
                        tempStraPoints[2, 2] = point1[2];
                        int valJ = 0;
                        do
                        {
                            valJ += 1;
                            point1 = new double[3] { 0, tempStraPoints[valJ, 1], tempStraPoints[valJ, 2] };
                            newLineConnectingTwoFreeEnds(point1, secCoeff, 0, averLength, curTempVar, Variables.XMLObjectType1.straight, initialElements, lastTempVar);
                        } while (valJ < 2);
                    }
                } while (valI < tempArrCount);
            }
            // Splines offer only their ends, control points 1 and 4.
            if (tempArr2Count > 0)
            {
                valI = 0;
                do
                {
                    valI += 1;
                    string[] stras = new string[5] { "", tempArr2[valI,1], tempArr2[valI,2], tempArr2[valI,3], tempArr2[valI,4] };
                    if (Common.Calcs.Splines.splineIsValid(stras))
                    {
                        double[,] tempStraPoints = new double[3, 3];
                        double[] point1 = Common.Functions.valsInStraightString(stras[1]);
                        tempStraPoints[1, 1] = point1[1];
                        tempStraPoints[1, 2] = point1[2];
                        point1 = Common.Functions.valsInStraightString(stras[4]);
                        tempStraPoints[2, 1] = point1[1];
                        tempStraPoints[2, 2] = point1[2];
                        int valJ = 0;
                        do
                        {
                            valJ += 1;
                            point1 = new double[3] { 0, tempStraPoints[valJ, 1], tempStraPoints[valJ, 2] };
                            newLineConnectingTwoFreeEnds(point1, secCoeff, 0, averLength, curTempVar, Variables.XMLObjectType1.spline, initialElements, lastTempVar);
                        } while (valJ < 2);
                    }
                } while (valI < tempArr2Count);
            }
            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                if (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count > 0)
                {
                    valI = 0;
                    do
                    {
                        valI += 1;
                        double[] circleVals = new double[6] { 0, XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[valI, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[valI, 2], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[valI, 3], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[valI, 4], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[valI, 5] };
                        // Arcs whose values at positions 3 and 5 are nonzero are used;
                        // threePointsArc supplies their two end points in rows 1 and 2.
                        if (circleVals[3] != 0 && circleVals[5] != 0)
                        {
                            double[,] straPoints = Common.Calcs.Arcs.threePointsArc(curTempVar, valI);
                            double[,] tempStraPoints = new double[3, 3];
                            tempStraPoints[1, 1] = straPoints[1, 1];
                            tempStraPoints[1, 2] = straPoints[1, 2];
                            tempStraPoints[2, 1] = straPoints[2, 1];
                            tempStraPoints[2, 2] = straPoints[2, 2];
                            int valJ = 0;
                            do
                            {
                                valJ += 1;
                                // For each end, the index of the arc's other end in the unmatched
                                // list is looked up and passed on as indexToIgnore: valJ 1 looks
                                // up row 2, and valJ 2 looks up row 1.
                                double[] point1 = new double[3] { 0, tempStraPoints[2, 1], tempStraPoints[2, 2] };
                                if (valJ == 2)
                                {
                                    point1 = new double[3] { 0, tempStraPoints[1, 1], tempStraPoints[1, 2] };
                                }
                                int doIndexCheck = Common.Functions.doubleIn2DArray(point1, XML.ObjectImprovements.ClosedContour.unmatchedPoints, 1, XML.ObjectImprovements.ClosedContour.unmatchedPointsCount, 1, 2, 0.9999);
                                point1 = new double[3] { 0, tempStraPoints[valJ, 1], tempStraPoints[valJ, 2] };
                                newLineConnectingTwoFreeEnds(point1, secCoeff, doIndexCheck, averLength, curTempVar, Variables.XMLObjectType1.straight, initialElements, lastTempVar);
                            } while (valJ < 2);
                        }

                    } while (valI < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count);
                }
            }

            int[] endElements = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, XML.XMLObjects.Main.tempObject[curTempVar].objectType2);
            // If count slot 1 grew, the region is rebuilt. Its heights are read before
            // deleteXMLObject removes it, then quickObjectCreation writes the slot's contents back
            // with the same type and view.
            if (endElements[1] > initialVals[1])
            {
                string[] tempRegionStr = Common.Functions.heightsForARegion(XML.XMLObjects.Main.tempObject[curTempVar].region);
                XML.XMLObjects.Functions.deleteXMLObject(XML.XMLObjects.Main.tempObject[curTempVar].region);
                XML.XMLObjects.Main.quickObjectCreation(XML.XMLObjects.Main.tempObject[curTempVar].objectType2, XML.XMLObjects.Main.tempObject[curTempVar].viewType, tempRegionStr, curTempVar);
            }
        }
        // -------------
        private static bool newLineConnectingTwoFreeEnds(double[] point1, double secCoeff, int indexToIgnore, double averLength, int curTempVar, Variables.XMLObjectType1 curType, int totElements, int lastTempVar)
        {
            // No path sets this to true, so the method returns false in every case. Callers see
            // its effect only in the changed object and flags.
            bool functionReturnValue = false;

            // Cleared first so that, when closestFreeEnd is not called, curTempIndex reads 0 and
            // the check below rejects the pair.
            Common.Start.curItem_Global.curTempIndex = 0;

            bool okAdd = true;

            // -1111 in both coordinates marks that no partner end has been chosen.
            double[] point2 = new double[3] { 0, -1111, -1111 };
            // Index of point1 in the unmatched list, matched within 0.9999 similarity; 0 is
            // treated as not found.
            int point1_Index = Common.Functions.doubleIn2DArray(point1, XML.ObjectImprovements.ClosedContour.unmatchedPoints, 1, XML.ObjectImprovements.ClosedContour.unmatchedPointsCount, 1, 2, 0.9999);
            if (point1_Index > 0 && !Functions.alreadyDone[point1_Index])
            {
                point2 = Functions.closestFreeEnd(point1, secCoeff, indexToIgnore, false);
            }
            // The pair is kept only when a partner index was set, that partner's flag is already
            // set, point1 was found and point1's own flag is still clear.
            if (Common.Start.curItem_Global.curTempIndex == 0 || !Functions.alreadyDone[Common.Start.curItem_Global.curTempIndex] || point1_Index == 0 || Functions.alreadyDone[point1_Index])
            {
                okAdd = false;
            }
            // With at most 15 elements, a connector that cuts the bundle gets one retry. The next
            // closest end is sought with the first partner ignored, and the flags are checked
            // again for it. A retry that also cuts is refused by the cut test further down.
            if (okAdd && totElements <= 15)
            {
                string[] straVals = new string[3];
                straVals[1] = Common.Functions.convertDoubleToString(point1[1]) + "," + Common.Functions.convertDoubleToString(point1[2]);
                straVals[2] = Common.Functions.convertDoubleToString(point2[1]) + "," + Common.Functions.convertDoubleToString(point2[2]);
                if (Common.Calcs.Cuts.straightCutsBundle(straVals, curTempVar, lastTempVar))
                {
                    point2 = Functions.closestFreeEnd(point1, secCoeff, Common.Start.curItem_Global.curTempIndex, false);
                    straVals[1] = Common.Functions.convertDoubleToString(point1[1]) + "," + Common.Functions.convertDoubleToString(point1[2]);
                    straVals[2] = Common.Functions.convertDoubleToString(point2[1]) + "," + Common.Functions.convertDoubleToString(point2[2]);
                    if (!Common.Calcs.Cuts.straightCutsBundle(straVals, curTempVar, lastTempVar))
                    {
                        if (Common.Start.curItem_Global.curTempIndex == 0 || !Functions.alreadyDone[Common.Start.curItem_Global.curTempIndex] || point1_Index == 0 || Functions.alreadyDone[point1_Index])
                        {
                            okAdd = false;
                        }
                    }
                }
            }
            // Both ends are flagged before the final cut test, so a pair rejected there stays
            // flagged until alreadyDone is rebuilt.
            if (okAdd)
            {
                Functions.alreadyDone[point1_Index] = true;
                Functions.alreadyDone[Common.Start.curItem_Global.curTempIndex] = true;
                string[] straVals = new string[3];
                straVals[1] = Common.Functions.convertDoubleToString(point1[1]) + "," + Common.Functions.convertDoubleToString(point1[2]);
                straVals[2] = Common.Functions.convertDoubleToString(point2[1]) + "," + Common.Functions.convertDoubleToString(point2[2]);
                okAdd = true;
                // Any connector that cuts the bundle is refused here, whichever branch produced
                // it.
                okAdd = !Common.Calcs.Cuts.straightCutsBundle(straVals, curTempVar, lastTempVar);
                if (!okAdd)
                {
                    return false;
                }
                double calcLength = Common.Calcs.Straights.totalLengthStraight(straVals);
                // Only connectors at least three quarters of the average item length are tested
                // against the second object. Example: an average length of 4 gives a threshold of
                // 3, so a connector of 2.5 skips this test.
                if (calcLength >= 0.75 * averLength)
                {
                    okAdd = !Common.Calcs.Cuts.straightCutsObject(straVals, lastTempVar);
                }
                if (okAdd)
                {
                    // The connector is appended at count + 1 to either the arc straight list or
                    // the plain straight list. The closure test is then rerun so the unmatched
                    // list reflects the new line, and alreadyDone is rebuilt to the new size with
                    // every flag cleared.
                    if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
                    {
                        XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count + 1;
                        XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count, 1] = straVals[1];
                        XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count, 2] = straVals[2];
                        XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle(curTempVar, false, false);
                        Functions.alreadyDone = new bool[XML.ObjectImprovements.ClosedContour.unmatchedPointsCount + 1];
                    }
                    else
                    {
                        XML.XMLObjects.Main.tempObject[curTempVar].straightsCount = XML.XMLObjects.Main.tempObject[curTempVar].straightsCount + 1;
                        XML.XMLObjects.Main.tempObject[curTempVar].straights[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, 1] = straVals[1];
                        XML.XMLObjects.Main.tempObject[curTempVar].straights[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, 2] = straVals[2];
                        XML.ObjectImprovements.ClosedContour.contourIsClosed00(curTempVar, false, false);
                        Functions.alreadyDone = new bool[XML.ObjectImprovements.ClosedContour.unmatchedPointsCount + 1];
                    }
                }
            }
            return functionReturnValue;
        }
        // -------------
    }
}
