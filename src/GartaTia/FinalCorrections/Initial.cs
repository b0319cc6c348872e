/*
 * Runs a fixed sequence of clean-up passes over the 2D objects once they have been generated: it
 * sets the post-generation flag, resets the temporary object slots, normalises global extents and
 * heights, and then deletes or rebuilds malformed bundles and circles. The object passes walk
 * object IDs from 1 up to the count taken at their start and skip any entry whose region is below
 * 1 or flagged in regionWrong. Each of them loads an object into the numbered tempObject slot
 * tempVar with fromObjectToValues, and removes a whole region through deleteXMLObject when a test
 * fails. Slot tempVar holds the object under inspection and slot tempVar + 1 is scratch space for
 * comparisons, so the two must not be swapped. Several of these methods read results that
 * ClosedContour and Functions leave in static fields right after a call. Start fixes the order of
 * the passes, and later passes run only when the matching counts in curFile_XML are non-zero.
 */
using System;
using System.Linq;

namespace GartaTia.FinalCorrections
{
    class Initial
    {
        /// <summary>
        /// Entry point for the whole sequence. The order matters: degenerate objects are deleted
        /// and the per-view average areas are computed before bundles are improved, circles are
        /// matched against arcs, and radii are calculated.
        /// </summary>
        public static void Start()
        {
            XML.XMLObjects.Main.curFile_XML.xmlObjectsPostGeneration = true;
            // Keeps the object count as it stands before any pass below deletes or creates
            // objects.
            Main.lastObject2Updated = XML.XMLObjects.Main.curFile_XML.object2Count;

            // Memory is released and slots 1 to 3 are restarted before any pass loads values into
            // them, so no pass sees values left over from generation.
            Common.Functions.releaseMemory(false);
            XML.Running.Current_OBJECT.restart(1);
            XML.Running.Current_OBJECT.restart(2);
            XML.Running.Current_OBJECT.restart(3);

            // Global extents are normalised before the heights are fixed, and both happen before
            // any object is loaded into a slot for testing.
            Common.Functions.normalisingMaxMinXYGlobal();
            Common.Functions.fixingGlobalHeights(1);

            Main.updateGlobalVariables(1, 2);
            // Slot 1 is the working slot here. This pass deletes single-item and NaN-angle
            // bundles, so the later passes only meet objects that passed those checks.
            initialActionsAllObjects2(1);

            // The sum is positive only when at least one arcs bundle, straights bundle or polygon
            // exists. Example: 0 arcs bundles, 3 straights bundles and 0 polygons give 3, so the
            // improvement pass runs.
            if (XML.XMLObjects.Main.curFile_XML.arcsBundleCount + XML.XMLObjects.Main.curFile_XML.straightsBundleCount + XML.XMLObjects.Main.curFile_XML.polygonCount > 0)
            { initialBundlesImprovements(1); }

            // Matching circles to arcs needs STEP input and at least one arcs bundle and one
            // circle. Without both kinds of object the nested search has nothing to compare.
            if (Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP && XML.XMLObjects.Main.curFile_XML.arcsBundleCount > 0 && XML.XMLObjects.Main.curFile_XML.circleCount > 0) { removeCirclesLikeArcs(1); }

            // Radii are worked out only after the two deleting passes above, so deleted circles
            // and bundles no longer take part.
            if (XML.XMLObjects.Main.curFile_XML.arcsBundleCount + XML.XMLObjects.Main.curFile_XML.circleCount > 0) { Functions.calculateBiggestRadii(1); }

            // reorderingAllCircles reads revolve entry 1 before it checks the count, so it is
            // called only when at least one entry exists.
            if (XML.XMLObjects.Main.curFile_XML.revolvePreValsCount > 0) { reorderingAllCircles(); }

            if (XML.XMLObjects.Main.curFile_XML.arcsBundleCount > 0) { ArcsBundles.zeroHeightArcsBundles(1); }
        }

        /// <summary>
        /// For every live non-circle object, an arcs bundle whose valid items are exactly items[1]
        /// == 4 and items[2] == 0 is first offered to allArcsSameCoordsSpecial, and if that
        /// rebuilds it, the object is done. Otherwise the contour is tested, and an object with
        /// exactly two loose ends whose missing piece matches one of its own elements has its
        /// region deleted.
        /// </summary>
        static void initialBundlesImprovements(int tempVar)
        {
            int lastTempVar = tempVar + 1;

            // The scratch slot is only restarted when it is still null. allArcsSameCoordsSpecial
            // passes it to checkIfUpdateGlobal.
            if (XML.XMLObjects.Main.tempObject[lastTempVar] == null)
            { XML.Running.Current_OBJECT.restart(lastTempVar); }

            // The count is read once, so objects added while the loop runs, at IDs past this
            // value, are not visited in this pass.
            int object2Count = XML.XMLObjects.Main.curFile_XML.object2Count;

            int objectID2 = 0;
            // Object IDs are 1-based. The ID is incremented before it is used, so the loop covers
            // IDs 1 through object2Count.
            do
            {
                objectID2++;
                int region = XML.XMLObjects.Main.curFile_XML.object2Region[objectID2];
                if (region >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[region])
                {
                    if (XML.XMLObjects.Main.curFile_XML.objectType2[objectID2] != Common.Variables.XMLObjectType2.circle)
                    {
                        XML.XMLObjects.Functions.fromObjectToValues(objectID2, false, tempVar);

                        if (XML.XMLObjects.Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.arcsbundle)
                        {
                            int[] items = XML.XMLObjects.Functions.validElementsInObject2(tempVar, XML.XMLObjects.Main.tempObject[tempVar].objectType2);
                            // After a rebuild, continue inside this do-while jumps to the loop
                            // condition. The replaced bundle therefore skips the contour test
                            // below.
                            if (items[1] == 4 && items[2] == 0)
                            { if (allArcsSameCoordsSpecial(tempVar, lastTempVar)) { continue; } }
                        }

                        // The two false arguments are passed as they stand. The test leaves its
                        // loose ends in ClosedContour.unmatchedPointsCount and unmatchedPoints,
                        // which are read at once here and inside specialWrongArcsBundles, so no
                        // other contour check may run in between.
                        bool contourClosed = XML.ObjectImprovements.ClosedContour.contourIsClosed00(tempVar, false, false);
                        if (!contourClosed && XML.ObjectImprovements.ClosedContour.unmatchedPointsCount != 0)
                        {
                            // Exactly two unmatched points means a single gap. With any other
                            // non-zero number of loose ends, the object is left as it is.
                            if (XML.ObjectImprovements.ClosedContour.unmatchedPointsCount == 2)
                            {
                                if (specialWrongArcsBundles(tempVar))
                                {
                                    // The whole region is removed, not only this object, once one
                                    // of its elements joins the two loose ends.
                                    XML.XMLObjects.Functions.deleteXMLObject(region);
                                }
                            }
                        }
                    }
                }
            } while (objectID2 < object2Count);
        }

        /// <summary>
        /// Returns true only when every non-degenerate arc lies on the circle of arc 1 and the
        /// valid straights supply exactly eight endpoints, all at that circle's radius from its
        /// centre. In that case the arcs are discarded, up to four new arcs are built between the
        /// endpoints, and the region is replaced by a new arcs bundle. Any other result leaves the
        /// object unchanged and returns false.
        /// </summary>
        static bool allArcsSameCoordsSpecial(int curTempVar, int lastTempVar)
        {
            bool output = false;

            bool sameCoordsAllArcsCurve = true;
            // Index 0 is padding so the values can be read 1-based: [1] and [2] are the centre
            // coordinates and [3] is the radius, all taken from arc 1.
            double[] circlesCoords = { 0, XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[1, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[1, 2], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[1, 3] };

            int arcCircleID = 1;
            // With a single arc there is nothing to compare, so sameCoordsAllArcsCurve stays true.
            if (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count > 1)
            {
                do
                {
                    arcCircleID++;
                    // Columns 4 and 5 are the same columns that are later filled with angles[1]
                    // and angles[2] from calculateArcsAngles00.
                    double[] iteratingCircleCoords = { 0, XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[arcCircleID, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[arcCircleID, 2], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[arcCircleID, 3], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[arcCircleID, 4], XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[arcCircleID, 5] };
                    // An arc with a zero radius or a zero column 5 is skipped. It can neither
                    // confirm nor break the same-circle test.
                    if (iteratingCircleCoords[3] != 0 && iteratingCircleCoords[5] != 0)
                    {
                        // The first arc whose circle differs from arc 1 ends the scan, and no
                        // rebuild happens.
                        if (!XML.ObjectsType1.Similarity.twoCirclesAreSimilar(circlesCoords, iteratingCircleCoords, 0.99))
                        {
                            sameCoordsAllArcsCurve = false;
                            break;
                        }
                    }
                } while (arcCircleID < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count);
            }

            if (sameCoordsAllArcsCurve)
            {
                // The candidate point is the shared centre, used to measure how far each
                // straight's endpoints lie from it.
                double[] delCandidatePoint = { 0, circlesCoords[1], circlesCoords[2] };
                int validStraightsIDsCount = 0;
                // Rows 1 to 8 hold collected endpoints, with column 1 and column 2 as the two
                // coordinates. Row 0 and column 0 are unused padding.
                double[,] validStraightsVals = new double[9, 3]; // 1 and 2, x, y; when only one polyline, this one is the first point
                // Maps each collected endpoint to the straight it came from. Consecutive pairs of
                // entries share a straight ID, for example entries 1 and 2 both point at the first
                // valid straight.
                int[] orderInObject = new int[9];

                // With zero or one straight, nothing is collected and validStraightsIDsCount stays
                // 0, so the eight-endpoint rebuild cannot happen.
                if (XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count > 1)
                {
                    arcCircleID = 0;
                    do
                    {
                        arcCircleID++;
                        // This is just because it can be a polyline of just one line or an actual polyline
                        string[] arcStraight_vals = { "", XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[arcCircleID, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[arcCircleID, 2], XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[arcCircleID, 3], XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[arcCircleID, 4], XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[arcCircleID, 5] };
                        // Invalid straights are skipped silently. A valid straight must have both
                        // endpoints on the circle, and the first one that fails makes the method
                        // return false at once, skipping checkIfUpdateGlobal at the end.
                        if (Common.Calcs.Straights.straightIsValid(arcStraight_vals))
                        {
                            double[] morePoint1 = Common.Functions.valsInStraightString(arcStraight_vals[1]);
                            double[] morePoint2 = Common.Functions.valsInStraightString(arcStraight_vals[2]);

                            double distanceP1Del = Common.Calcs.Straights.distanceBetweenTwoPoints(morePoint1, delCandidatePoint);
                            // Example: with centre (0, 0) and radius 10, an endpoint at (6, 8) is
                            // 10 away and is accepted, while one at (3, 4) is 5 away and causes
                            // the return false.
                            if (Common.Functions.comparingSimilarVals(distanceP1Del, circlesCoords[3], 0.99))
                            {
                                validStraightsIDsCount = validStraightsIDsCount + 1;
                                validStraightsVals[validStraightsIDsCount, 1] = morePoint1[1];
                                validStraightsVals[validStraightsIDsCount, 2] = morePoint1[2];
                                orderInObject[validStraightsIDsCount] = arcCircleID;
                                if (validStraightsIDsCount > 8)
                                {
                                    return false;
                                }

                                double distanceP2Del = Common.Calcs.Straights.distanceBetweenTwoPoints(morePoint2, delCandidatePoint);
                                if (Common.Functions.comparingSimilarVals(distanceP2Del, circlesCoords[3], 0.99))
                                {
                                    validStraightsIDsCount = validStraightsIDsCount + 1;
                                    validStraightsVals[validStraightsIDsCount, 1] = morePoint2[1];
                                    validStraightsVals[validStraightsIDsCount, 2] = morePoint2[2];
                                    orderInObject[validStraightsIDsCount] = arcCircleID;
                                    if (validStraightsIDsCount > 8)
                                    {
                                        return false;
                                    }
                                }
                                else { return false; }
                            }
                            else { return false; }
                        }
                    } while (arcCircleID < XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count);
                }

                // Eight endpoints means exactly four valid straights, each with both ends on the
                // circle.
                if (validStraightsIDsCount == 8)
                {
                    // The arcs are cleared before the closure test, so the contour is judged from
                    // the remaining elements alone and the eight straight endpoints should all
                    // come back as loose ends.
                    XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count = 0;
                    bool contourClosed = XML.ObjectImprovements.ClosedContour.contourIsClosed00(curTempVar, false, false);
                    // The rebuild runs only when the contour check reports exactly the eight loose
                    // ends that the straights supply.
                    if (!contourClosed && XML.ObjectImprovements.ClosedContour.unmatchedPointsCount == 8)
                    {
                        // Getting each arc part connected properly
                        int arcBundleCreatedPartsID = 0;

                        // A static flag array shared through Functions, indexed 1 to 8 in step
                        // with validStraightsVals. It is set back to null once the replacement
                        // bundle has been created.
                        Functions.alreadyDone = new bool[XML.ObjectImprovements.ClosedContour.unmatchedPointsCount + 1];
                        int ontract = 0;
                        // Four rounds, one per arc to create. Each round takes the first endpoint
                        // not yet flagged as its start, so after four rounds every start has been
                        // used.
                        do
                        {
                            ontract = ontract + 1;

                            // -1111 marks a point that has not been found. An arc is written only
                            // when neither point still holds this value.
                            double[] arcStartPoint = { 0, -1111, -1111 };
                            double[] arcEndPoint = { 0, -1111, -1111 };
                            string[] validStraight_iterating = new string[3];
                            string[] validStraight_cur = new string[3];
                            int validStraightID_iterating;
                            // This foor loop is just to get the arc start point
                            for (validStraightID_iterating = 1; validStraightID_iterating <= validStraightsIDsCount; validStraightID_iterating++)
                            {
                                if (!Functions.alreadyDone[validStraightID_iterating])
                                {
                                    arcStartPoint[1] = validStraightsVals[validStraightID_iterating, 1];
                                    arcStartPoint[2] = validStraightsVals[validStraightID_iterating, 2];
                                    Functions.alreadyDone[validStraightID_iterating] = true;
                                    validStraight_iterating[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[orderInObject[validStraightID_iterating], 1];
                                    validStraight_iterating[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[orderInObject[validStraightID_iterating], 2];

                                    // The new END POINT is the closest free end to the start point
                                    arcEndPoint = Functions.closestFreeEnd(arcStartPoint, 1.3, 0, false);

                                    validStraight_cur[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[orderInObject[Common.Start.curItem_Global.curTempIndex], 1];
                                    validStraight_cur[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[orderInObject[Common.Start.curItem_Global.curTempIndex], 2];
                                    break;
                                }
                            }

                            // If no free endpoint is left or no end point comes back, this round
                            // writes nothing and the arc count stays as it is.
                            if (arcStartPoint[1] != -1111 && arcStartPoint[2] != -1111 && arcEndPoint[1] != -1111 && arcEndPoint[2] != -1111)
                            {
                                // FROM HERE WE NEED TO CALCULATE THE MISSING ARC PART
                                // So first of all we need to know which is the correct angle to make the profile work
                                double[] angles = Common.Calcs.Arcs.calculateArcsAngles00(circlesCoords, arcStartPoint, arcEndPoint, validStraight_iterating, validStraight_cur);

                                // Any angles[2] whose magnitude exceeds 180 is passed through
                                // inversing_clockwise before it is stored.
                                if (Math.Abs(angles[2]) > 180)
                                { angles[2] = Common.Calcs.Arcs.inversing_clockwise(angles[2]); }
                                // Same 1-based layout as arcCircle_vals: centre, radius, then the
                                // two angles.
                                double[] val_cur = { 0, circlesCoords[1], circlesCoords[2], circlesCoords[3], angles[1], angles[2] };

                                // From here we just need to write it
                                arcBundleCreatedPartsID = arcBundleCreatedPartsID + 1;
                                for (int valID = 1; valID <= 5; valID++)
                                {
                                    // New arcs overwrite rows 1 upward in place. The count set
                                    // right after makes any older rows above it unread.
                                    XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[arcBundleCreatedPartsID, valID] = val_cur[valID];
                                }
                                XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count = arcBundleCreatedPartsID;
                            }
                        } while (ontract < 4);

                        // The heights are read while the region still exists, because the next
                        // call deletes it and the new bundle is created from these values.
                        string[] heights = Common.Functions.heightsForARegion(XML.XMLObjects.Main.tempObject[curTempVar].region);
                        XML.XMLObjects.Functions.deleteXMLObject(XML.XMLObjects.Main.tempObject[curTempVar].region);
                        // The replacement is built from slot curTempVar with the same view type
                        // and the heights just read, as an arcs bundle.
                        XML.XMLObjects.Main.quickObjectCreation(Common.Variables.XMLObjectType2.arcsbundle, XML.XMLObjects.Main.tempObject[curTempVar].viewType, heights, curTempVar);
                        Functions.alreadyDone = null;

                        output = true;
                    }
                }
            }

            // Runs on every path that does not return early, whether or not a rebuild took place.
            Main.checkIfUpdateGlobal(lastTempVar);

            return output;
        }
        /// <summary>
        /// Returns true when any single arc, valid straight or valid spline of the object in slot
        /// curTempVar has its two endpoints at the two unmatched points left by the last
        /// contourIsClosed00 call, in either order. The tests are tried in turn, and the first
        /// match returns at once. output stays false, so reaching the end means no element matched.
        /// </summary>
        static bool specialWrongArcsBundles(int curTempVar)
        {
            bool output = false;

            int iterating;
            double[,] contourPoints;

            if (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count > 0)
            {
                iterating = 0;
                do
                {
                    iterating = iterating + 1;
                    // Rows 1 and 2 of the returned points are compared as the arc's two endpoints
                    // against unmatchedPoints rows 1 and 2.
                    contourPoints = Common.Calcs.Arcs.threePointsArc(curTempVar, iterating);
                    // Every coordinate must agree within 0.999. Example: an arc running from (0,
                    // 5) to (5, 0) matches loose ends (0, 5) and (5, 0) in this order, and the
                    // next branch accepts them listed as (5, 0) and (0, 5).
                    if (Common.Functions.comparingSimilarVals(contourPoints[1, 1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 1], 0.999) && Common.Functions.comparingSimilarVals(contourPoints[1, 2], XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 2], 0.999) && Common.Functions.comparingSimilarVals(contourPoints[2, 1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 1], 0.999) && Common.Functions.comparingSimilarVals(contourPoints[2, 2], XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 2], 0.999))
                    {
                        return true;
                    }
                    else if (Common.Functions.comparingSimilarVals(contourPoints[2, 1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 1], 0.999) && Common.Functions.comparingSimilarVals(contourPoints[2, 2], XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 2], 0.999) && Common.Functions.comparingSimilarVals(contourPoints[1, 1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 1], 0.999) && Common.Functions.comparingSimilarVals(contourPoints[1, 2], XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 2], 0.999))
                    {
                        return true;
                    }
                }
                while (iterating < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count);
            }

            if (XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count > 0)
            {
                iterating = 0;
                do
                {
                    iterating = iterating + 1;

                    // Only the first two columns of each straight are read, and they are parsed as
                    // its two endpoints.
                    string[] contourStraight = { "", XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[iterating, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[iterating, 2] };
                    if (Common.Calcs.Straights.straightIsValid(contourStraight))
                    {
                        double[] contourPoint1 = Common.Functions.valsInStraightString(contourStraight[1]);
                        double[] contourPoint2 = Common.Functions.valsInStraightString(contourStraight[2]);

                        if (Common.Functions.comparingSimilarVals(contourPoint1[1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 1], 0.999) && Common.Functions.comparingSimilarVals(contourPoint1[2], XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 2], 0.999) && Common.Functions.comparingSimilarVals(contourPoint2[1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 1], 0.999) && Common.Functions.comparingSimilarVals(contourPoint2[2], XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 2], 0.999))
                        {
                            return true;
                        }
                        else if (Common.Functions.comparingSimilarVals(contourPoint2[1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 1], 0.999) && Common.Functions.comparingSimilarVals(contourPoint2[2], XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 2], 0.999) && Common.Functions.comparingSimilarVals(contourPoint1[1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 1], 0.999) && Common.Functions.comparingSimilarVals(contourPoint1[2], XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 2], 0.999))
                        {
                            return true;
                        }
                    }
                }
                while (iterating < XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count);
            }

            if (XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count > 0)
            {
                iterating = 0;
                do
                {
                    iterating = iterating + 1;

                    // Four columns are passed to the validity check, but only columns 1 and 2 are
                    // parsed as the spline's endpoints.
                    string[] contourSpline = { "", XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[iterating, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[iterating, 2], XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[iterating, 3], XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[iterating, 4] };
                    if (Common.Calcs.Splines.splineIsValid(contourSpline))
                    {
                        double[] contourPoint1 = Common.Functions.valsInStraightString(contourSpline[1]);
                        double[] contourPoint2 = Common.Functions.valsInStraightString(contourSpline[2]);

                        if (Common.Functions.comparingSimilarVals(contourPoint1[1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 1], 0.999) && Common.Functions.comparingSimilarVals(contourPoint1[2], XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 2], 0.999) && Common.Functions.comparingSimilarVals(contourPoint2[1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 1], 0.999) && Common.Functions.comparingSimilarVals(contourPoint2[2], XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 2], 0.999))
                        {
                            return true;
                        }
                        else if (Common.Functions.comparingSimilarVals(contourPoint2[1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 1], 0.999) && Common.Functions.comparingSimilarVals(contourPoint2[2], XML.ObjectImprovements.ClosedContour.unmatchedPoints[1, 2], 0.999) && Common.Functions.comparingSimilarVals(contourPoint1[1], XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 1], 0.999) && Common.Functions.comparingSimilarVals(contourPoint1[2], XML.ObjectImprovements.ClosedContour.unmatchedPoints[2, 2], 0.999))
                        {
                            return true;
                        }
                    }
                }
                while (iterating < XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count);
            }

            return output;
        }
        
        /// <summary>
        /// For STEP input, each live arcs bundle is first checked with nonTopBundlePotentialWrong
        /// and its region deleted when that returns true. Non-arcs bundles are checked in the same
        /// way. For an arcs bundle with items[3] below 50, every circle in the same view whose
        /// radius falls in the bundle's arc-radius range, and which passes the area filters, is
        /// deleted when it matches one of the bundle's arcs of at least 40 in column 5.
        /// </summary>
        static void removeCirclesLikeArcs(int tempVar)
        {
            // The method returns at once for any non-STEP input, whichever caller reaches it.
            if (Common.Start.curFile_Global.inputType != Common.Variables.inputType.STEP)
            { return; }

            // Slot lastTempVar first holds the biggest-area search and then each circle compared
            // with the bundle in slot tempVar.
            int lastTempVar = tempVar + 1;

            int object2Count = XML.XMLObjects.Main.curFile_XML.object2Count;

            int objectID2 = 0;
            do
            {
                objectID2++;
                int region = XML.XMLObjects.Main.curFile_XML.object2Region[objectID2];
                if (region >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[region])
                {
                    if (XML.XMLObjects.Main.curFile_XML.objectType2[objectID2] != Common.Variables.XMLObjectType2.circle)
                    {
                        XML.XMLObjects.Functions.fromObjectToValues(objectID2, false, tempVar);

                        if (XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.top) { XML.XMLObjects.Main.tempObject[tempVar].straights = XML.XMLObjects.Main.tempObject[tempVar].straights; } // so I look in TOP too because they are removed from the bundles

                        if (XML.XMLObjects.Main.tempObject[tempVar].objectType2 != Common.Variables.XMLObjectType2.arcsbundle)
                        {
                            // Non arcs bundles should be checked as well, because important arcs have
                            // been deleted, so this would allow to convert the polygon into an arcsbundle
                            if (Bundles.nonTopBundlePotentialWrong(tempVar, objectID2, region, XML.XMLObjects.Main.tempObject[tempVar].viewType, lastTempVar))
                            { XML.XMLObjects.Functions.deleteXMLObject(region); ; continue; }
                        }
                        else
                        {
                            // This is just used when the arcs bundle has no arcs
                            if (Bundles.nonTopBundlePotentialWrong(tempVar, objectID2, region, XML.XMLObjects.Main.tempObject[tempVar].viewType, lastTempVar))
                            { XML.XMLObjects.Functions.deleteXMLObject(region); ; continue; }

                            int[] items = XML.XMLObjects.Functions.validElementsInObject2(tempVar, Common.Variables.XMLObjectType2.arcsbundle);
                            // Only bundles with fewer than 50 of items[3] are compared with
                            // circles, as the comment states.
                            if (items[3] < 50) // 50 is a circle defined by points, so too much accurate, this is not meant to remove these ones
                            {
                                Common.Variables.viewType[] filter1 = { XML.XMLObjects.Main.tempObject[tempVar].viewType };
                                Common.Variables.XMLObjectType2[] filter2 = { Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.circle, Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.straightsbundle };
                                // The largest bounding area among arcs bundles, circles, polygons
                                // and straights bundles in this bundle's view. The filters below
                                // compare each circle's area with it.
                                double biggestAreaViewItems = Common.Functions.biggestAreaPerViewType(filter1, filter2, lastTempVar);

                                // Scans every object again looking for circles. The inner ID
                                // restarts at 0 for each bundle.
                                int objectID2_2 = 0;
                                do
                                {
                                    objectID2_2++;
                                    int region2 = XML.XMLObjects.Main.curFile_XML.object2Region[objectID2_2];
                                    if (region2 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[region2])
                                    {
                                        if (XML.XMLObjects.Main.curFile_XML.objectType2[objectID2_2] == Common.Variables.XMLObjectType2.circle)
                                        {
                                            // Loading the circle overwrites slot lastTempVar,
                                            // while the bundle stays in slot tempVar.
                                            XML.XMLObjects.Functions.fromObjectToValues(objectID2_2, false, lastTempVar);
                                            if (XML.XMLObjects.Main.tempObject[lastTempVar].viewType == XML.XMLObjects.Main.tempObject[tempVar].viewType)
                                            {
                                                // A circle is considered only when its ID is at or
                                                // after the bundle's ID, or when the STEP data flags
                                                // it in deletableCircle.
                                                if (objectID2_2 >= objectID2 || STEP.Main.curFile_STEP.deletableCircle[objectID2_2])
                                                {
                                                    // coords[3] is the circle's radius, which must lie
                                                    // between the bundle's smallArcRadius and
                                                    // bigArcRadius inclusive.
                                                    if (XML.XMLObjects.Main.tempObject[lastTempVar].coords[3] >= XML.XMLObjects.Main.tempObject[tempVar].smallArcRadius && XML.XMLObjects.Main.tempObject[lastTempVar].coords[3] <= XML.XMLObjects.Main.tempObject[tempVar].bigArcRadius)
                                                    {
                                                        // --------------- IT MUST BE BIGGER NO MATTER WHAT
                                                        double triAreaCur = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                                                        double triAreaIt = Math.Abs(XML.XMLObjects.Main.tempObject[lastTempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[lastTempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[lastTempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[lastTempVar].maxMin[3]);
                                                        // The empty branches keep the circle. It stays when
                                                        // its box area is more than ten times the bundle's,
                                                        // when its area is within 0.99 of the view's
                                                        // largest, or when it is within 0.8 of the largest
                                                        // and also contains the bundle, either by
                                                        // objectContainingIt00 or by its box enclosing the
                                                        // bundle's box. Example: bundle area 50 and circle
                                                        // area 600 give 60 > 50, so the circle is kept.
                                                        if (0.1 * triAreaIt > triAreaCur) { }
                                                        else if (Common.Functions.comparingSimilarVals(biggestAreaViewItems, triAreaIt, 0.99)) { }
                                                        else if (Common.Functions.comparingSimilarVals(biggestAreaViewItems, triAreaIt, 0.8) && (Main.objectContainingIt00[objectID2] == objectID2_2 || (XML.XMLObjects.Main.tempObject[lastTempVar].maxMin[1] <= XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] && XML.XMLObjects.Main.tempObject[lastTempVar].maxMin[2] >= XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] && XML.XMLObjects.Main.tempObject[lastTempVar].maxMin[3] <= XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] && XML.XMLObjects.Main.tempObject[lastTempVar].maxMin[4] >= XML.XMLObjects.Main.tempObject[tempVar].maxMin[4])))
                                                        { }
                                                        else
                                                        {
                                                            int arcCircleID = 0;
                                                            do
                                                            {
                                                                arcCircleID++;
                                                                double[] arcCircle_iterating = { 0, XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arcCircleID, 1], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arcCircleID, 2], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arcCircleID, 3], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arcCircleID, 4], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arcCircleID, 5] };

                                                                // Arcs with a zero radius are skipped, and so are
                                                                // arcs whose column 5 has a magnitude below 40.
                                                                if (Math.Abs(arcCircle_iterating[3]) == 0) { continue; }
                                                                if (Math.Abs(arcCircle_iterating[5]) < 40) { continue; } // Small arcs are not taken into account

                                                                // Matching uses centre and radius with tolerance
                                                                // 0.99. The first matching arc deletes the circle's
                                                                // region and ends the arc scan, so each circle is
                                                                // deleted at most once per bundle.
                                                                if (XML.ObjectsType1.Similarity.twoCirclesAreSimilar(arcCircle_iterating, XML.XMLObjects.Main.tempObject[lastTempVar].coords, 0.99))
                                                                {
                                                                    XML.XMLObjects.Functions.deleteXMLObject(region2);
                                                                    break;
                                                                }
                                                            } while (arcCircleID < XML.XMLObjects.Main.tempObject[tempVar].arcCircle_count);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                } while (objectID2_2 < object2Count);
                            }
                        }
                    }
                }
            } while (objectID2 < object2Count);

            // Called once after all bundles have been processed, with the working slot.
            Main.checkIfUpdateGlobal(tempVar);
        }

        /// <summary>
        /// Rebuilds allCirclesCoords as one row per distinct centre taken from the revolve entries,
        /// with allCirclesHeights holding the absolute heights seen at that centre and
        /// allCirclesHeightsCount holding how many there are. The count is reset to 0, so earlier
        /// rows are overwritten, not added to. Example: entries A with centre c and height 5, B
        /// with centre c and height -8, and C with centre d and height 3 give group 1 for c with
        /// heights 5 and 8, and group 2 for d with height 3.
        /// </summary>
        static void reorderingAllCircles()
        {
            XML.XMLObjects.Main.curFile_XML.allCirclesCount = 0;
            int revolvePreValID = 0;
            do
            {
                revolvePreValID++;
                double[] iteratingRevolvePreVals = { 0, XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[revolvePreValID, 1], XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[revolvePreValID, 2], XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[revolvePreValID, 3] };
                // Heights are stored as absolute values, so -8 and 8 count as the same height.
                double iteratingRadius = Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight[revolvePreValID]);

                // The lookup against groups already built runs only when circleCount is positive.
                // When it is 0, every revolve entry starts a new group.
                if (XML.XMLObjects.Main.curFile_XML.circleCount > 0)
                {
                    // Searches rows 1 to allCirclesCount, columns 1 to 3, with tolerance 0.99. A
                    // positive result is the row of the matching centre. On the first entry the
                    // count is 0, so nothing is found.
                    int similarCirclesID = Common.Functions.doubleIn2DArray(iteratingRevolvePreVals, XML.XMLObjects.Main.curFile_XML.allCirclesCoords, 1, XML.XMLObjects.Main.curFile_XML.allCirclesCount, 1, 3, 0.99);
                    if (similarCirclesID > 0)
                    {
                        double[] radii = Common.Functions.double1DFrom2DArray(XML.XMLObjects.Main.curFile_XML.allCirclesHeights, similarCirclesID, XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount[similarCirclesID]);
                        // A height already listed for that centre is not added again, and continue
                        // jumps to the loop condition. In the example, B reaches this point with
                        // height 8 already in group 1 and is skipped.
                        if (Common.Functions.doubleInArray(iteratingRadius, radii, 1, XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount[similarCirclesID], 0.99)) { continue; }
                        // The height count is raised first and the new height is then written at
                        // that position, so heights occupy columns 1 to the count.
                        XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount[similarCirclesID] = XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount[similarCirclesID] + 1;

                        XML.XMLObjects.Main.curFile_XML.allCirclesHeights[similarCirclesID, XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount[similarCirclesID]] = iteratingRadius;
                        continue;
                    }
                }

                // Coordinates
                XML.XMLObjects.Main.curFile_XML.allCirclesCount = XML.XMLObjects.Main.curFile_XML.allCirclesCount + 1;
                XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount[XML.XMLObjects.Main.curFile_XML.allCirclesCount] = 1;

                XML.XMLObjects.Main.curFile_XML.allCirclesHeights[XML.XMLObjects.Main.curFile_XML.allCirclesCount, 1] = iteratingRadius;
                XML.XMLObjects.Main.curFile_XML.allCirclesCoords[XML.XMLObjects.Main.curFile_XML.allCirclesCount, 1] = iteratingRevolvePreVals[1];
                XML.XMLObjects.Main.curFile_XML.allCirclesCoords[XML.XMLObjects.Main.curFile_XML.allCirclesCount, 2] = iteratingRevolvePreVals[2];
                XML.XMLObjects.Main.curFile_XML.allCirclesCoords[XML.XMLObjects.Main.curFile_XML.allCirclesCount, 3] = iteratingRevolvePreVals[3];

                // Looks ahead through every other entry and adds its height to the new group when
                // its centre matches this one and its height differs from this entry's. Entries
                // whose centres already fall in one of the earlier groups are left out.
                int revolvePreVals2ID = 0;
                do
                {
                    revolvePreVals2ID++;
                    if (revolvePreVals2ID != revolvePreValID)
                    {
                        double[] iteratingRevolvePreVals2 = { 0, XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[revolvePreVals2ID, 1], XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[revolvePreVals2ID, 2], XML.XMLObjects.Main.curFile_XML.revolvePreValsCoords[revolvePreVals2ID, 3] };
                        // When the new group is the first one, there are no earlier groups to
                        // exclude, so the search is skipped.
                        if (XML.XMLObjects.Main.curFile_XML.allCirclesCount <= 1 || Common.Functions.doubleIn2DArray(iteratingRevolvePreVals2, XML.XMLObjects.Main.curFile_XML.allCirclesCoords, 1, XML.XMLObjects.Main.curFile_XML.allCirclesCount - 1, 1, 3, 0.99) <= 0)
                        {
                            double iteratingRevolvePreVals2Height = Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsHeight[revolvePreVals2ID]);

                            if (iteratingRevolvePreVals2Height != iteratingRadius && Common.Functions.comparing1DDoubleArrays(iteratingRevolvePreVals, iteratingRevolvePreVals2, 1, 3, 0.99))
                            {
                                XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount[XML.XMLObjects.Main.curFile_XML.allCirclesCount] = XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount[XML.XMLObjects.Main.curFile_XML.allCirclesCount] + 1;

                                XML.XMLObjects.Main.curFile_XML.allCirclesHeights[XML.XMLObjects.Main.curFile_XML.allCirclesCount, XML.XMLObjects.Main.curFile_XML.allCirclesHeightsCount[XML.XMLObjects.Main.curFile_XML.allCirclesCount]] = iteratingRevolvePreVals2Height;
                            }
                        }
                    }
                } while (revolvePreVals2ID < XML.XMLObjects.Main.curFile_XML.revolvePreValsCount);
            } while (revolvePreValID < XML.XMLObjects.Main.curFile_XML.revolvePreValsCount);
        }

        /// <summary>
        /// Deletes arcs bundles with exactly one item in total, with items[3] equal to 0, or with a
        /// NaN in column 4 or 5 of any arc. It also deletes straights bundles and polygons whose
        /// items[1] plus items[2] equals 1. Every object kept, circles included, adds its bounding
        /// area to the sum for its view pair, and the averages are stored per pair.
        /// </summary>
        static void initialActionsAllObjects2(int tempVar)
        {
            int object2Count = XML.XMLObjects.Main.curFile_XML.object2Count;

            int object2ID = 0;
            double averArea_TOP = 0;
            double averArea_TOP_MULT = 0;
            double averArea_FRONT = 0;
            double averArea_FRONT_MULT = 0;
            double averArea_LEFT = 0;
            double averArea_LEFT_MULT = 0;
            do
            {
                object2ID++;
                int region = XML.XMLObjects.Main.curFile_XML.object2Region[object2ID];
                if (region >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[region])
                {
                    XML.XMLObjects.Functions.fromObjectToValues(object2ID, false, tempVar);
                    // The item counts are looked up with the type recorded in curFile_XML, not the
                    // type in the loaded slot.
                    int[] items = XML.XMLObjects.Functions.validElementsInObject2(tempVar, XML.XMLObjects.Main.curFile_XML.objectType2[object2ID]);

                    bool correct = true;
                    if (XML.XMLObjects.Main.curFile_XML.objectType2[object2ID] == Common.Variables.XMLObjectType2.arcsbundle)
                    {
                        // Deleting and then continuing jumps to the loop condition, so the object
                        // adds nothing to the averages.
                        if (items[1] + items[2] + items[3] == 1) { XML.XMLObjects.Functions.deleteXMLObject(region); continue; } // Several arcs bundles only with one item (example arc probably because were too small to be considered normal arcs)

                        if (items[3] == 0) { XML.XMLObjects.Functions.deleteXMLObject(region); continue; }

                        int arcCircleID = 0;
                        // The loop reads arc 1 before comparing with arcCircle_count. A single NaN
                        // angle in column 4 or 5 marks the whole bundle for deletion.
                        do
                        {
                            arcCircleID++;
                            if (Double.IsNaN(XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arcCircleID, 4]) || Double.IsNaN(XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arcCircleID, 5]))
                            { correct = false; break; }
                        } while (arcCircleID < XML.XMLObjects.Main.tempObject[tempVar].arcCircle_count);
                    }
                    else if (XML.XMLObjects.Main.curFile_XML.objectType2[object2ID] == Common.Variables.XMLObjectType2.straightsbundle || XML.XMLObjects.Main.curFile_XML.objectType2[object2ID] == Common.Variables.XMLObjectType2.polygon)
                    {
                        // A straights bundle or polygon whose items[1] plus items[2] totals 1 is
                        // deleted below.
                        if (items[1] + items[2] == 1)
                        { correct = false; }
                    }
                    if (!correct) { XML.XMLObjects.Functions.deleteXMLObject(region); continue; }

                    // Same bounding area as in removeCirclesLikeArcs: the span between maxMin[1]
                    // and [2] times the span between [3] and [4].
                    double region_area = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                    // Top and bottom share one average, as do front and back and left and right.
                    // Views outside these pairs are not counted.
                    if (XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.top || XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.bottom)
                    { averArea_TOP = averArea_TOP + region_area; averArea_TOP_MULT = averArea_TOP_MULT + 1; }
                    else if (XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.front || XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.back)
                    { averArea_FRONT = averArea_FRONT + region_area; averArea_FRONT_MULT = averArea_FRONT_MULT + 1; }
                    else if (XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.left || XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.right)
                    { averArea_LEFT = averArea_LEFT + region_area; averArea_LEFT_MULT = averArea_LEFT_MULT + 1; }
                }
            } while (object2ID < object2Count);

            // A pair with no objects keeps whatever average curFile_XML already held. Example:
            // areas 50 and 150 in the top view give 100.
            if (averArea_TOP_MULT > 0) { XML.XMLObjects.Main.curFile_XML.averArea_TOP = averArea_TOP / averArea_TOP_MULT; }
            if (averArea_FRONT_MULT > 0) { XML.XMLObjects.Main.curFile_XML.averArea_FRONT = averArea_FRONT / averArea_FRONT_MULT; }
            if (averArea_LEFT_MULT > 0) { XML.XMLObjects.Main.curFile_XML.averArea_LEFT = averArea_LEFT / averArea_LEFT_MULT; }
        }

        /// <summary>
        /// For straights bundles and polygons with items[1] of at least 6 and items[2] of 0 or
        /// less, looks for a line whose two ends are each shared with a non-similar line for which
        /// twoLinesAreCollinear is non-zero. It then follows the contour outward from the far ends
        /// of those neighbours until no line continues it or a far end reaches a point already
        /// recorded. Recorded lines and points are kept only in local arrays.
        /// </summary>
        static void separatingItemsInBundles_polygons(int tempVar)
        {
            int object2Count = XML.XMLObjects.Main.curFile_XML.object2Count;

            int objectID2 = 0;
            do
            {
                objectID2++;
                int region = XML.XMLObjects.Main.curFile_XML.object2Region[objectID2];
                if (region >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[region])
                {
                    if (XML.XMLObjects.Main.curFile_XML.objectType2[objectID2] == Common.Variables.XMLObjectType2.straightsbundle || XML.XMLObjects.Main.curFile_XML.objectType2[objectID2] == Common.Variables.XMLObjectType2.polygon)
                    {
                        XML.XMLObjects.Functions.fromObjectToValues(objectID2, false, tempVar);
                        int[] items = XML.XMLObjects.Functions.validElementsInObject2(tempVar, XML.XMLObjects.Main.curFile_XML.objectType2[objectID2]);
                        if (items[1] >= 6 && items[2] <= 0)
                        {
                            string[,] lines = XML.XMLObjects.Main.tempObject[tempVar].straights;
                            int lineCount = XML.XMLObjects.Main.tempObject[tempVar].straightsCount;
                            // The lines come from arcStraight_vals when the loaded slot reports an
                            // arcs bundle, and from straights otherwise.
                            if (XML.XMLObjects.Main.tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.arcsbundle)
                            {
                                lines = XML.XMLObjects.Main.tempObject[tempVar].arcStraight_vals;
                                lineCount = XML.XMLObjects.Main.tempObject[tempVar].arcStraight_count;
                            }

                            // Room for two points per line, with row 0 unused, matching the
                            // 1-based indexing used throughout.
                            double[,] repeatedPointsVals = new double[2 * lineCount + 1, 3];
                            int repeatedPointsCount = 0;

                            // repeatedLinesIDs and repeatedLinesCount are declared outside the
                            // line loop. Lines recorded for one line stay recorded when the next
                            // line is examined.
                            int[] repeatedLinesIDs = new int[lineCount + 1]; // in order to store only one time each line that is repeated
                            int repeatedLinesCount = 0;

                            bool breakIt = false;

                            // Rows 1 and 2 hold the far endpoints of up to two neighbouring lines.
                            // twoRepeatedIndexInLineCount holds those lines' indices.
                            double[,] twoPointsAndNewPoint = new double[3, 3];
                            int twoRepeatedID = 0;
                            int[] twoRepeatedIndexInLineCount = new int[3];
                            // What I achieve with this, is to check if one of the new repeated points coordinates, are the ones of the
                            // other lines, this could be fixed afterwards, by checking who is not repeated and then connect
                            // the not repeated points with the newPoint, that is the shared point by the 2 pieces
                            for (int iterating = 1; iterating <= lineCount; iterating++)
                            {
                                string[] iteratingLine = { "", lines[iterating, 1], lines[iterating, 2] };
                                if (Common.Calcs.Straights.straightIsValid(iteratingLine))
                                {
                                    twoRepeatedID = 0;
                                    // Each endpoint takes only the first qualifying neighbour,
                                    // because of the break below. A line is recorded only when
                                    // both of its endpoints find one.
                                    for (int twoPoints = 1; twoPoints <= 2; twoPoints++)
                                    {
                                        double[] iteratingPoint = Common.Functions.valsInStraightString(iteratingLine[twoPoints]);
                                        for (int iterating2 = 1; iterating2 <= lineCount; iterating2++)
                                        {
                                            string[] iterating2Line = { "", lines[iterating2, 1], lines[iterating2, 2] };
                                            // A neighbour must be another valid line that is not
                                            // similar to this one, for which twoLinesAreCollinear
                                            // returns non-zero.
                                            if (iterating != iterating2 && Common.Calcs.Straights.straightIsValid(iterating2Line) && !XML.ObjectsType1.Similarity.twoStraightsAreSimilar(iteratingLine, iterating2Line, 0.99) && Common.Calcs.Straights.twoLinesAreCollinear(tempVar, iterating, tempVar, iterating2, 0.99) != 0)
                                            {
                                                double[] iterating2Point0 = Common.Functions.valsInStraightString(iterating2Line[1]);
                                                double[] iterating2Point1 = Common.Functions.valsInStraightString(iterating2Line[2]);
                                                bool commonPoint = false;
                                                double[] newPoint = new double[3];
                                                // When the shared point is the neighbour's first
                                                // endpoint, its second endpoint becomes the far
                                                // point, and the other way round.
                                                if (Common.Functions.comparingSimilarVals(iteratingPoint[1], iterating2Point0[1], 0.99) && Common.Functions.comparingSimilarVals(iteratingPoint[2], iterating2Point0[2], 0.99))
                                                { newPoint[1] = iterating2Point1[1]; newPoint[2] = iterating2Point1[2]; commonPoint = true; }
                                                else if (Common.Functions.comparingSimilarVals(iteratingPoint[1], iterating2Point1[1], 0.99) && Common.Functions.comparingSimilarVals(iteratingPoint[2], iterating2Point1[2], 0.99))
                                                { newPoint[1] = iterating2Point0[1]; newPoint[2] = iterating2Point0[2]; commonPoint = true; }

                                                if (commonPoint && twoRepeatedID < 2)
                                                {
                                                    twoRepeatedID++;
                                                    twoPointsAndNewPoint[twoRepeatedID, 1] = newPoint[1];
                                                    twoPointsAndNewPoint[twoRepeatedID, 2] = newPoint[2];
                                                    twoRepeatedIndexInLineCount[twoRepeatedID] = iterating2;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    // Both ends are continued, so this line is recorded with both
                                    // of its endpoints.
                                    if (twoRepeatedID == 2)
                                    {
                                        repeatedLinesCount = repeatedLinesCount + 1;
                                        repeatedLinesIDs[repeatedLinesCount] = iterating;

                                        repeatedPointsCount = repeatedPointsCount + 1;
                                        double[] iteratingPoint = Common.Functions.valsInStraightString(iteratingLine[1]);
                                        repeatedPointsVals[repeatedPointsCount, 1] = iteratingPoint[1];
                                        repeatedPointsVals[repeatedPointsCount, 2] = iteratingPoint[2];

                                        repeatedPointsCount = repeatedPointsCount + 1;
                                        iteratingPoint = Common.Functions.valsInStraightString(iteratingLine[2]);
                                        repeatedPointsVals[repeatedPointsCount, 1] = iteratingPoint[1];
                                        repeatedPointsVals[repeatedPointsCount, 2] = iteratingPoint[2];
                                    }

                                    // Once a line has been recorded, the search moves outward from
                                    // the two far points found above.
                                    if (repeatedLinesCount != 0)
                                    {
                                        // A working copy of the frontier, so the recording code
                                        // can refill twoPointsAndNewPoint while the frontier is
                                        // still being read.
                                        double[,] repeatedPointsValsCorrect = Common.Functions.new2DDoubleFromOldOne(twoPointsAndNewPoint);
                                        int[] repeatedPointsIndexInLineCountCorrect = { 0, twoRepeatedIndexInLineCount[1], twoRepeatedIndexInLineCount[2] };

                                        twoRepeatedID = 0;
                                        int commonPointRepeated = 0;
                                        bool breakIt2 = false;
                                        // Each round tries to extend both frontier points by one
                                        // line. The rounds repeat until a continuation reaches a
                                        // point already recorded or the scan runs out of lines.
                                        do
                                        {
                                            int pointID = 0;
                                            do
                                            {
                                                pointID++;
                                                double[] pointCheck = { 0, repeatedPointsValsCorrect[pointID, 1], repeatedPointsValsCorrect[pointID, 2] };

                                                int lineID = 0;
                                                do
                                                {
                                                    lineID++;
                                                    // breakIt2 is raised whenever the last line index is
                                                    // reached, and a match that arrives later clears it
                                                    // again. Only a scan that ends without a match stops
                                                    // the search.
                                                    if (lineID == lineCount) { breakIt2 = true; }

                                                    string[] checkedLine = { "", lines[lineID, 1], lines[lineID, 2] };
                                                    // Lines that are current frontier neighbours, or
                                                    // that are listed in repeatedLinesIDs within the
                                                    // first repeatedPointsCount entries, are not
                                                    // considered again.
                                                    if (!Common.Functions.intInArray(lineID, repeatedPointsIndexInLineCountCorrect, 1, 2) && !Common.Functions.intInArray(lineID, repeatedLinesIDs, 1, repeatedPointsCount) && Common.Calcs.Straights.straightIsValid(checkedLine))
                                                    {
                                                        bool collinearToAll = true;
                                                        if (repeatedLinesCount > 0)
                                                        {
                                                            int repeatedLineID = 0;
                                                            do
                                                            {
                                                                repeatedLineID++;
                                                                // A candidate passes only if twoLinesAreCollinear is
                                                                // non-zero for every checked pair.
                                                                if (Common.Calcs.Straights.twoLinesAreCollinear(tempVar, repeatedLineID, tempVar, lineID, 0.99) == 0)
                                                                { collinearToAll = false; break; }
                                                            } while (repeatedLineID < repeatedLinesCount);
                                                        }

                                                        if (collinearToAll)
                                                        {
                                                            double[] checkedPoint0 = Common.Functions.valsInStraightString(checkedLine[1]);
                                                            double[] checkedPoint1 = Common.Functions.valsInStraightString(checkedLine[2]);
                                                            bool commonPoint = false;
                                                            double[] newPoint = new double[3];
                                                            if (Common.Functions.comparingSimilarVals(pointCheck[1], checkedPoint0[1], 0.99) && Common.Functions.comparingSimilarVals(pointCheck[2], checkedPoint0[2], 0.99))
                                                            { newPoint[1] = checkedPoint1[1]; newPoint[2] = checkedPoint1[2]; commonPoint = true; }
                                                            else if (Common.Functions.comparingSimilarVals(pointCheck[1], checkedPoint1[1], 0.99) && Common.Functions.comparingSimilarVals(pointCheck[2], checkedPoint1[2], 0.99))
                                                            { newPoint[1] = checkedPoint0[1]; newPoint[2] = checkedPoint0[2]; commonPoint = true; }

                                                            if (commonPoint && twoRepeatedID < 2)
                                                            {
                                                                breakIt2 = false;
                                                                twoRepeatedID++;
                                                                twoPointsAndNewPoint[twoRepeatedID, 1] = newPoint[1];
                                                                twoPointsAndNewPoint[twoRepeatedID, 2] = newPoint[2];
                                                                twoRepeatedIndexInLineCount[twoRepeatedID] = lineID;
                                                                // A far point that equals a point already recorded
                                                                // means the followed contour has met itself, so
                                                                // breakIt ends the outer loop after this round.
                                                                // commonPointRepeated remembers which frontier slot
                                                                // met it.
                                                                if (repeatedPointsCount > 0 && Common.Functions.doubleIn2DArray(newPoint, repeatedPointsVals, 1, repeatedPointsCount, 1, 2, 0.99) > 0)
                                                                {
                                                                    breakIt = true;
                                                                    commonPointRepeated = twoRepeatedID;
                                                                }
                                                                break;
                                                            }

                                                            if (lineID == lineCount)
                                                            { breakIt2 = true; break; }
                                                        }
                                                    }
                                                } while (lineID < lineCount);
                                            } while (!breakIt && !breakIt2 && pointID < 2);

                                            // No other line continues the contour
                                            if (breakIt2)
                                            {
                                                repeatedLinesCount = 0;
                                                repeatedPointsCount = 0;
                                                break;
                                            }

                                            // When both frontier points were extended, the current
                                            // frontier lines and their far points are recorded,
                                            // and the new neighbours become the next frontier.
                                            if (twoRepeatedID == 2)
                                            {
                                                repeatedLinesCount = repeatedLinesCount + 1;
                                                repeatedLinesIDs[repeatedLinesCount] = repeatedPointsIndexInLineCountCorrect[1];
                                                repeatedPointsCount = repeatedPointsCount + 1;
                                                repeatedPointsVals[repeatedPointsCount, 1] = repeatedPointsValsCorrect[1, 1];
                                                repeatedPointsVals[repeatedPointsCount, 2] = repeatedPointsValsCorrect[1, 2];

                                                repeatedLinesCount = repeatedLinesCount + 1;
                                                repeatedLinesIDs[repeatedLinesCount] = repeatedPointsIndexInLineCountCorrect[2];
                                                repeatedPointsCount = repeatedPointsCount + 1;
                                                repeatedPointsVals[repeatedPointsCount, 1] = repeatedPointsValsCorrect[2, 1];
                                                repeatedPointsVals[repeatedPointsCount, 2] = repeatedPointsValsCorrect[2, 2];

                                                // On meeting a recorded point, the new neighbour in
                                                // slot 1 is recorded too, and the one in slot 2 as
                                                // well when it was that slot that met a recorded
                                                // point.
                                                if (breakIt)
                                                {
                                                    repeatedLinesCount = repeatedLinesCount + 1;
                                                    repeatedLinesIDs[repeatedLinesCount] = twoRepeatedIndexInLineCount[1];
                                                    if (commonPointRepeated == 2)
                                                    {
                                                        repeatedLinesCount = repeatedLinesCount + 1;
                                                        repeatedLinesIDs[repeatedLinesCount] = twoRepeatedIndexInLineCount[2];
                                                    }
                                                    break;
                                                }

                                                // The frontier advances to the far points and line
                                                // indices found in this round.
                                                repeatedPointsValsCorrect = Common.Functions.new2DDoubleFromOldOne(twoPointsAndNewPoint);
                                                repeatedPointsIndexInLineCountCorrect = new[] { 0, twoRepeatedIndexInLineCount[1], twoRepeatedIndexInLineCount[2] };
                                            }
                                            // Reset so the next round fills both frontier slots
                                            // from 1 again.
                                            twoRepeatedID = 0;
                                        } while (!breakIt);
                                    }
                                }
                            }
                        }
                    }
                }
            } while (objectID2 < object2Count);
        }
    }
}
