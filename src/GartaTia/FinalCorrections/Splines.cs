/*
 * Runs final clean-up passes over the straights-bundle objects of the current XML drawing. It
 * deletes bundles whose splines look spurious, duplicated or degenerate, and in mode 2 it replaces
 * a matched pair of bundles with one new circle object. Start picks the passes by type0 and runs
 * them in a fixed order. The passes walk curFile_XML's object list by 1-based index and load each
 * candidate into tempObject slot tempVar with fromObjectToValues, using slot tempVar + 1 for the
 * second object of a pair, so both slots are overwritten throughout. Objects are removed by region
 * through deleteXMLObject, and the four top-level passes end with Main.checkIfUpdateGlobal on
 * their slot.
 */
using System;

namespace GartaTia.FinalCorrections {
    /// <summary>
    /// Declares no fields of its own; every pass reads and writes shared static data such as
    /// curFile_XML, tempObject and the ClosedContour results, so the order chosen in Start decides
    /// what each later pass still sees.
    /// </summary>
    internal class Splines {
        /// <summary>
        /// Dispatches on type0: 1 runs the deletion passes with the optional circle pass between
        /// them, 2 runs the circle-building pass and then the close-to-line check, and any other
        /// value returns without changes. Every pass is handed slot 1, so slots 1 and 2 of
        /// tempObject are overwritten.
        /// </summary>
        public static void Start(int type0) {
            if (type0 == 1) {
                deleteWrongSplinesBundles(1, 1);
                // nonTopCirclesFromSplines pairs each bundle with a second bundle, so it only runs
                // when straightsBundleCount reports at least two; running it here means
                // removingWrongSplines works on whatever it leaves.
                if (XML.XMLObjects.Main.curFile_XML.straightsBundleCount >= 2) {
                    nonTopCirclesFromSplines(1);				}
                // Applies the count-based deletions and the pairwise duplicate pruning to the
                // bundles still present after the earlier steps.
                removingWrongSplines(1);
                // The over-circles cleanup for splines is skipped unless there is more than one
                // circle or at least one arcs bundle; with exactly one circle and no arcs bundle
                // it does not run.
                if (XML.XMLObjects.Main.curFile_XML.circleCount > 1 || XML.XMLObjects.Main.curFile_XML.arcsBundleCount > 0) {
                    GartaTia.FinalCorrections.Functions.removingStraightsSplinesOverCircles(1, Common.Variables.XMLObjectType1.spline);
                }
            } else if (type0 == 2) {
                // Mode 2 builds circles first, then calls deleteWrongSplinesBundles with type0 2,
                // which only runs the close-to-line check and never reaches the mode 1 shape
                // checks.
                nonTopCirclesFromSplines2(1);
                deleteWrongSplinesBundles(1, 2);
            }
        }

        //Referring to the Main_Current_OBJECT state
        private static void deleteWrongSplinesBundles(int tempVar, int type0) {
            // Decides per straights bundle whether to delete it. With type0 2 only bundles with at
            // least 25 in totElements[2] are checked for lying along lines. Otherwise only bundles
            // with no counted straights are judged: an open contour is deleted when its spline
            // chords repeat one inclination, when its unmatched points touch two sides of its
            // end-point box, or when its box area is below the view's average; a closed contour is
            // deleted when small and not near square. Survivors in mode 1 go on to
            // deleteSplinesOverOtherTwo.
            int maxObjN = XML.XMLObjects.Main.curFile_XML.object2Count;
            bool deleteObj = false;
            int i = 0;
            // Objects are addressed from index 1 because i is incremented before use; maxObjN is
            // read once before the loop, so the bound does not change while objects are deleted.
            do {
                i++;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                // Only regions numbered 1 or higher, not flagged in regionWrong and typed
                // straightsbundle are considered; the same filter opens every pass below.
                if (curRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] != true && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.straightsbundle) {
                    // Copies object i into slot tempVar; every later read in this iteration goes
                    // through that slot until the next iteration overwrites it.
                    XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                    // totElements[1] is the count the code treats as straights, and totElements[2]
                    // is the count it uses as the spline total in every ratio and threshold below.
                    int[] totElements = XML.XMLObjects.Functions.validElementsInObject2(tempVar, Common.Variables.XMLObjectType2.straightsbundle);
                    if (type0 == 2) {
                        // Only bundles with at least 25 in totElements[2] are examined for lying
                        // along lines: 24 are skipped, 25 go on to deleteSplinesBundleCloseToLine.
                        if (totElements[2] >= 25) {
                            deleteSplinesBundleCloseToLine(tempVar);
                        }
                    } else {
                        //only deal with loose beziers and splines suych as these:
                        if (totElements[1] <= 0) {//no straights
                            if (XML.XMLObjects.Main.tempObject[tempVar].splines[1, 1] == "180.633419,97.268845") {
                                XML.XMLObjects.Main.tempObject[tempVar].splines = XML.XMLObjects.Main.tempObject[tempVar].splines;
                            }
                            // Bounding box of the spline end points, built here instead of taken
                            // from tempObject maxMin: slots 1 and 2 receive x values, slots 3 and
                            // 4 receive y values, slot 0 is unused, and all start at -1111, the
                            // same marker used for oldPtInclination.
                            double[] Max_Min = new double[] { 0, -1111, -1111, -1111, -1111 };
                            int s0 = 0;
                            // Walks every spline row from 1 to splinesCount; rows that fail
                            // splineIsValid are skipped, so only valid splines shape the box.
                            do {
                                s0++;
                                string[] spline = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].splines[s0, 1], XML.XMLObjects.Main.tempObject[tempVar].splines[s0, 2], XML.XMLObjects.Main.tempObject[tempVar].splines[s0, 3], XML.XMLObjects.Main.tempObject[tempVar].splines[s0, 4] };
                                if (Common.Calcs.Splines.splineIsValid(spline) == true) {
                                    double[] point1 = Common.Functions.valsInStraightString(spline[1]);
                                    // Each end point is passed as a one-point box (x in slots 1
                                    // and 2, y in slots 3 and 4) so updatingMaxMin can widen
                                    // Max_Min with it; only control points 1 and 4 are used, not
                                    // the two inner control points.
                                    double[] tempMaxMin0 = new double[]{0,          //0
                                                                        point1[1],          //1
                                                                        point1[1],          //2
                                                                        point1[2],          //3
                                                                        point1[2]};         //4
                                    Common.Functions.updatingMaxMin(tempMaxMin0, Max_Min);
                                    point1 = Common.Functions.valsInStraightString(spline[4]);
                                    double[] tempMaxMin = new double[]{0,          //0
                                                                        point1[1],          //1
                                                                        point1[1],          //2
                                                                        point1[2],          //3
                                                                        point1[2]};         //4
                                    Common.Functions.updatingMaxMin(tempMaxMin, Max_Min);
                                }
                            } while (s0 < XML.XMLObjects.Main.tempObject[tempVar].splinesCount);
                            // Reset for each bundle because deleteObj is declared outside the
                            // object loop; without it, a verdict would carry over into the next
                            // bundle.
                            deleteObj = false;
                            // The && order makes contourIsClosed_straightsBundle run for this slot
                            // before unmatchedPointsCount is read, and the unmatchedPoints table
                            // is read further down only in this branch, after the same call.
                            if (XML.ObjectImprovements.ClosedContour.contourIsClosed_straightsBundle(tempVar, false) == false && XML.ObjectImprovements.ClosedContour.unmatchedPointsCount > 0) {
                                // Open contours of five or more splines are tested first for a
                                // repeated chord inclination.
                                if (totElements[2] >= 5) {
                                    double[] startInitPoint = new double[]{   0,     //0
                                                            0,          //1
                                                            0};         //2
                                    double[] endInitPoint = new double[]{0,     //0
                                                                0,          //1
                                                                0};         //2
                                    double totalInc = 0;
                                    int allMatchingIncslopes = 0;
                                    double oldPtInclination = -1111;
                                    // s1 starts at 1 and is incremented before use, so spline row
                                    // 1 is left out and the scan covers rows 2 to splinesCount.
                                    int s1 = 1;
                                    do {
                                        s1++;
                                        string[] spline = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].splines[s1, 1], XML.XMLObjects.Main.tempObject[tempVar].splines[s1, 2], XML.XMLObjects.Main.tempObject[tempVar].splines[s1, 3], XML.XMLObjects.Main.tempObject[tempVar].splines[s1, 4] };
                                        if (Common.Calcs.Splines.splineIsValid(spline) == true) {
                                            double[] point1 = Common.Functions.valsInStraightString(spline[1]);
                                            double[] point2 = Common.Functions.valsInStraightString(spline[4]);
                                            double diffX_pts = Math.Abs(point1[1] - point2[1]);
                                            double diffY_pts = Math.Abs(point1[2] - point2[2]);
                                            //need to know what segment to subtract from the total contour, so need to know which of the 4 sides they are on:
                                            if (Common.Functions.comparingSimilarVals(point1[1], XML.XMLObjects.Main.tempObject[tempVar].maxMin[1], 0.999) == true) {
                                                if (Common.Functions.comparingSimilarVals(point1[2], XML.XMLObjects.Main.tempObject[tempVar].maxMin[3], 0.999) == true || Common.Functions.comparingSimilarVals(point1[2], XML.XMLObjects.Main.tempObject[tempVar].maxMin[4], 0.999) == true) {
                                                    startInitPoint[1] = point1[1];
                                                    startInitPoint[2] = point1[2];
                                                }
                                            } else if (Common.Functions.comparingSimilarVals(point1[1], XML.XMLObjects.Main.tempObject[tempVar].maxMin[2], 0.999) == true) {
                                                if (Common.Functions.comparingSimilarVals(point1[2], XML.XMLObjects.Main.tempObject[tempVar].maxMin[3], 0.999) == true || Common.Functions.comparingSimilarVals(point1[2], XML.XMLObjects.Main.tempObject[tempVar].maxMin[4], 0.999) == true) {
                                                    endInitPoint[1] = point1[1];
                                                    endInitPoint[2] = point1[2];
                                                }
                                            }
                                            if (Common.Functions.comparingSimilarVals(point2[1], XML.XMLObjects.Main.tempObject[tempVar].maxMin[1], 0.999) == true) {
                                                if (Common.Functions.comparingSimilarVals(point2[2], XML.XMLObjects.Main.tempObject[tempVar].maxMin[3], 0.999) == true || Common.Functions.comparingSimilarVals(point2[2], XML.XMLObjects.Main.tempObject[tempVar].maxMin[4], 0.999) == true) {
                                                    startInitPoint[1] = point2[1];
                                                    startInitPoint[2] = point2[2];
                                                }
                                            } else if (Common.Functions.comparingSimilarVals(point2[1], XML.XMLObjects.Main.tempObject[tempVar].maxMin[2], 0.999) == true) {
                                                if (Common.Functions.comparingSimilarVals(point2[2], XML.XMLObjects.Main.tempObject[tempVar].maxMin[3], 0.999) == true || Common.Functions.comparingSimilarVals(point2[2], XML.XMLObjects.Main.tempObject[tempVar].maxMin[4], 0.999) == true) {
                                                    endInitPoint[1] = point2[1];
                                                    endInitPoint[2] = point2[2];
                                                }
                                            }
                                            // Chord inclination is Math.Atan of the x extent over
                                            // the y extent, and the value stays 90.0 when the
                                            // chord has no x extent; end points (0,0) and (3,3)
                                            // give Atan(1), about 0.785.
                                            double ptInclination = 90.0;
                                            if (diffX_pts > 0) {
                                                ptInclination = Math.Atan(diffX_pts / diffY_pts);
                                            }
                                            totalInc = totalInc + ptInclination;
                                            // Counts each valid spline whose inclination is
                                            // similar, at 0.99, to that of the previous valid
                                            // spline; the -1111 marker keeps the first one from
                                            // being compared, so ten splines on one straight run
                                            // give 9 matches.
                                            if (oldPtInclination != -1111 && Common.Functions.comparingSimilarVals(ptInclination, oldPtInclination, 0.99) == true) {
                                                allMatchingIncslopes++;
                                            }
                                            oldPtInclination = ptInclination;
                                        }
                                    } while (s1 < XML.XMLObjects.Main.tempObject[tempVar].splinesCount);
                                    //if the contour is a circle:
                                    if (allMatchingIncslopes >= 5 && (Convert.ToDouble(allMatchingIncslopes) / Convert.ToDouble(totElements[2])) >= 0.95) {
                                        // Deletion needs at least 5 matches that make up 95% of
                                        // totElements[2], or at least 15 that make up 80%. With 20
                                        // splines, 19 matches pass the first rule and 16 pass only
                                        // the second; 14 of 15 (0.93) fail both.
                                        XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                                        // continue inside a do-while jumps to the while test, so
                                        // the loop moves on to the next object and skips the later
                                        // checks for this one.
                                        continue;
                                    } else if (allMatchingIncslopes >= 15 && (Convert.ToDouble(allMatchingIncslopes) / Convert.ToDouble(totElements[2])) >= 0.80) {
                                        XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                                        continue;
                                    }
                                }
                                
                                // Counts how many distinct sides of the Max_Min box the contour's
                                // unmatched points lie on; two or more sides lead to deletion.
                                int overCountOnContour = 0;
                                bool[] vals = new bool[5];
                                double[,] unmatchedPts = XML.ObjectImprovements.ClosedContour.unmatchedPoints;
                                int uMatched = 0;
                                // The scan starts at unmatched point 1 and stops after two sides
                                // are found or all unmatchedPointsCount points are read; the guard
                                // on the branch ensures there is at least one point.
                                do {
                                    uMatched++;
                                    double[] cPt = new double[] { 0, unmatchedPts[uMatched, 1], unmatchedPts[uMatched, 2] };
                                    // The else-if chain lets one point mark at most one side,
                                    // tried in the order x slot 1, x slot 2, y slot 3, y slot 4,
                                    // and vals keeps a side from being counted twice; all four
                                    // comparisons use tolerance 0.95.
                                    if (vals[1] != true && Common.Functions.comparingSimilarVals(cPt[1], Max_Min[1], 0.95) == true) {
                                        vals[1] = true;
                                        overCountOnContour++;
                                    } else if (vals[2] != true && Common.Functions.comparingSimilarVals(cPt[1], Max_Min[2], 0.95) == true) {
                                        vals[2] = true;
                                        overCountOnContour++;
                                    } else if (vals[3] != true && Common.Functions.comparingSimilarVals(cPt[2], Max_Min[3], 0.95) == true) {
                                        vals[3] = true;
                                        overCountOnContour++;
                                    } else if (vals[4] != true && Common.Functions.comparingSimilarVals(cPt[2], Max_Min[4], 0.95) == true) {
                                        vals[4] = true;
                                        overCountOnContour++;
                                    }
                                } while (overCountOnContour < 2 && uMatched < XML.ObjectImprovements.ClosedContour.unmatchedPointsCount);
                                if (overCountOnContour >= 2) {
                                    deleteObj = true;
                                } else {
                                    // With fewer than two sides touched, the bundle is judged by
                                    // size, using the box from tempObject maxMin rather than
                                    // Max_Min; a 20 by 5 box gives an area of 100.
                                    double totArea1 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                                    // The average starts as the top-view value and is replaced for
                                    // front or back and for left or right views; any other view
                                    // keeps the top value.
                                    double averForShape = XML.XMLObjects.Main.curFile_XML.averArea_TOP;
                                    if ((XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.front) || (XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.back)) {
                                        averForShape = XML.XMLObjects.Main.curFile_XML.averArea_FRONT;
                                    } else if ((XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.left) || (XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.right)) {
                                        averForShape = XML.XMLObjects.Main.curFile_XML.averArea_LEFT;
                                    }
                                    // Deleted only when strictly smaller than the average and not
                                    // judged similar to it at tolerance 0.1, so an area close to
                                    // the average survives.
                                    if (totArea1 < averForShape && Common.Functions.comparingSimilarVals(totArea1, averForShape, 0.1) != true) {
                                        deleteObj = true;
                                    }
                                }
                            } else {
                                // Reached when the contour is closed or reports no unmatched
                                // points; the box sides come from the end-point box Max_Min.
                                double diffX = Math.Abs(Max_Min[2] - Max_Min[1]);
                                double diffY = Math.Abs(Max_Min[4] - Max_Min[3]);
                                // Deleted when box width and height are not similar at tolerance
                                // 0.3 and there are fewer than 10 splines; a bundle with 10 or
                                // more splines is kept whatever its proportions.
                                if ((Common.Functions.comparingSimilarVals(diffX, diffY, 0.3) != true) && totElements[2] < 10) {
                                    deleteObj = true;
                                }
                            }
                            // The verdict is applied by region; in mode 1 a kept bundle is also
                            // tested against the other bundles by deleteSplinesOverOtherTwo, which
                            // reads slot tempVar as loaded here and fills slot tempVar + 1.
                            if (deleteObj == true) {
                                XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                            } else if (type0 == 1) {
                                deleteSplinesOverOtherTwo(tempVar);
                            }
                        }
                    }
                }
            } while (i < maxObjN);
            // Called once after the whole object loop rather than after each deletion.
            Main.checkIfUpdateGlobal(tempVar);
        }

        //Referring to the Main.tempObject state
        private static void deleteSplinesOverOtherTwo(int curTempVar) {
            // Works on the bundle the caller already loaded into curTempVar and does not reload
            // it; its region tells it apart from the other objects and is what gets deleted.
            int curRegion = XML.XMLObjects.Main.tempObject[curTempVar].region;
            int[] totElements = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, Common.Variables.XMLObjectType2.straightsbundle);
            // Each other candidate bundle is loaded into the next slot, so slot curTempVar + 1 is
            // overwritten each time a candidate passes the filter.
            int auxTempVar = curTempVar + 1;
            int maxObjN = XML.XMLObjects.Main.curFile_XML.object2Count;
            int i = 0;
            int allOverlinesOverContourCount = 0;
            do {
                i++;
                int curRegion2 = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                // Skips the bundle's own region as well as flagged regions and objects of other
                // types.
                if ((curRegion2 != curRegion) && curRegion2 >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion2] != true && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.straightsbundle) {
                    XML.XMLObjects.Functions.fromObjectToValues(i, false, auxTempVar);
                    int[] totElements2 = XML.XMLObjects.Functions.validElementsInObject2(auxTempVar, Common.Variables.XMLObjectType2.straightsbundle);
                    // Only other bundles with no counted straights are compared, the same kind the
                    // caller judges.
                    if (totElements2[1] <= 0) {//no straights
                        // Tolerance for every coordinate comparison between the two bundles.
                        double significance1 = 0.95;
                        int identicalSplines = 0;
                        int s0 = 0;
                        // Every valid spline of the current bundle is compared with every valid
                        // spline of the other, so the work grows with the product of the two
                        // spline counts: 30 by 40 gives 1200 comparisons.
                        do {
                            s0++;
                            string[] spline = new string[] { "", XML.XMLObjects.Main.tempObject[curTempVar].splines[s0, 1], XML.XMLObjects.Main.tempObject[curTempVar].splines[s0, 2], XML.XMLObjects.Main.tempObject[curTempVar].splines[s0, 3], XML.XMLObjects.Main.tempObject[curTempVar].splines[s0, 4] };
                            if (Common.Calcs.Splines.splineIsValid(spline) == true) {
                                int s1 = 0;
                                do {
                                    s1++;
                                    string[] spline2 = new string[] { "", XML.XMLObjects.Main.tempObject[auxTempVar].splines[s1, 1], XML.XMLObjects.Main.tempObject[auxTempVar].splines[s1, 2], XML.XMLObjects.Main.tempObject[auxTempVar].splines[s1, 3], XML.XMLObjects.Main.tempObject[auxTempVar].splines[s1, 4] };
                                    if (Common.Calcs.Splines.splineIsValid(spline2) == true) {
                                        bool matching = true;
                                        int e1 = 0;
                                        // Two splines match only when all four control points
                                        // agree in both x and y, point by point in the same order,
                                        // so a spline stored reversed does not match; the first
                                        // differing point ends the check.
                                        do {
                                            e1++;
                                            double[] point1 = Common.Functions.valsInStraightString(spline[e1]);
                                            double[] point2 = Common.Functions.valsInStraightString(spline2[e1]);
                                            if (Common.Functions.comparingSimilarVals(point1[1], point2[1], significance1) != true || Common.Functions.comparingSimilarVals(point1[2], point2[2], significance1) != true) {
                                                matching = false;
                                                break;
                                            }
                                        } while (e1 < 4);
                                        if (matching == true) {
                                            // Counts matching pairs, not distinct splines, so one
                                            // spline that matches two splines of the other bundle
                                            // adds 2.
                                            identicalSplines++;
                                        }
                                    }
                                } while (s1 < XML.XMLObjects.Main.tempObject[auxTempVar].splinesCount);
                            }
                        } while (s0 < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount);
                        // val3 is the smaller of the two spline totals: totals of 12 and 9 give 9.
                        int val3 = totElements[2];
                        if (totElements2[2] < val3) {
                            val3 = totElements2[2];
                        }
                        // Another bundle counts as overlying when 50 or more pairs match, or when
                        // at least 5 match and that count is similar at 0.85 to val3; with val3 9,
                        // four matches never pass because they are below 5.
                        if (identicalSplines >= 50 || (identicalSplines >= 5 && Common.Functions.comparingSimilarVals(Convert.ToDouble(identicalSplines), Convert.ToDouble(val3), 0.85) == true)) {
                            allOverlinesOverContourCount++;
                        }
                        // The count adds up across all other bundles, so the current bundle is
                        // deleted as soon as a second overlying bundle is found, and the method
                        // returns without comparing the rest.
                        if (allOverlinesOverContourCount >= 2) {
                            XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                            return;
                        }
                    }
                }
            } while (i < maxObjN);
        }

        //Referring to the Main.tempObject state
        private static void deleteSplinesBundleCloseToLine(int curTempVar) {
            // Deletes the bundle in curTempVar when the chord of every valid spline is vertical,
            // or when every chord is horizontal, unless an early return below keeps it.
            int[] totElements = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, Common.Variables.XMLObjectType2.straightsbundle);
            int curGlobalIndex = XML.XMLObjects.Main.tempObject[curTempVar].globalIndex;
            // A value above zero in column 0 of containedElements00 for this global index returns
            // at once and leaves the bundle untouched.
            if (GartaTia.FinalCorrections.Main.containedElements00[curGlobalIndex, 0] > 0) {//this obj cannot be contained in anything else
                return;
            }
            // Finds the biggest-area top-view object among arcs bundles, circles, polygons and
            // straights bundles, using slot curTempVar + 1 for its work; the result is read back
            // through curItem_Global.curTempIndex.
            Common.Functions.biggestAreaPerViewType(new Common.Variables.viewType[1] { Common.Variables.viewType.top }, new Common.Variables.XMLObjectType2[4] { Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.circle, Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.straightsbundle }, (curTempVar + 1));
            if (Common.Start.curItem_Global.curTempIndex == curGlobalIndex) {//it is the biggest shape in TOP
                return;
            }
            // Only bundles with at most two counted straights go on to the line test.
            if (totElements[1] <= 2) {
                // Spline row 1 is read without a splineIsValid check and decides which coordinate
                // all later rows must share.
                double[] firstPoint = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[1, 1]);
                double[] lastPoint = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[1, 4]);
                bool insideContour = false;
                bool xCoordMatch = true;
                // End points with similar x at 0.99 select the x test; failing that, similar y
                // selects the y test; with neither, the method returns. A first spline from (10,0)
                // to (10,8) selects x, and one from (0,5) to (9,5) selects y.
                if (Common.Functions.comparingSimilarVals(firstPoint[1], lastPoint[1], 0.99) == true) {
                    insideContour = true;
                } else if (Common.Functions.comparingSimilarVals(firstPoint[2], lastPoint[2], 0.99) == true) {
                    xCoordMatch = false;
                    insideContour = true;
                }
                if (insideContour != true) {
                    return;
                }
                // Rows from 2 onward are checked with the chosen coordinate; the first valid
                // spline whose end points differ in it ends the scan and keeps the bundle.
                int s0 = 1;
                do {
                    s0++;
                    string[] spline = new string[] { "", XML.XMLObjects.Main.tempObject[curTempVar].splines[s0, 1], XML.XMLObjects.Main.tempObject[curTempVar].splines[s0, 2], XML.XMLObjects.Main.tempObject[curTempVar].splines[s0, 3], XML.XMLObjects.Main.tempObject[curTempVar].splines[s0, 4] };
                    if (Common.Calcs.Splines.splineIsValid(spline) == true) {
                        firstPoint = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[s0, 1]);
                        lastPoint = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[s0, 4]);
                        if ((xCoordMatch == true && Common.Functions.comparingSimilarVals(firstPoint[1], lastPoint[1], 0.99) != true) || (xCoordMatch != true && Common.Functions.comparingSimilarVals(firstPoint[2], lastPoint[2], 0.99) != true)) {
                            insideContour = false;
                            break;
                        }
                    }
                } while (s0 < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount);
                // Deleted by the region stored in the slot.
                if (insideContour == true) {
                    XML.XMLObjects.Functions.deleteXMLObject(XML.XMLObjects.Main.tempObject[curTempVar].region);
                }
            }
        }

        //Referring to the Main_Current_OBJECT state
        private static void nonTopCirclesFromSplines(int tempVar) {
            // Looks for a partner bundle that, together with the current bundle, forms a flat
            // circle; when circleFromSplinesFinalActions accepts the pair, both source regions are
            // deleted. The current bundle sits in tempVar and each partner in tempVar + 1.
            int auxTempVar = tempVar + 1;
            int maxObjN = XML.XMLObjects.Main.curFile_XML.object2Count;
            int i = 0;
            do {
                i++;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                if (curRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] != true && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.straightsbundle) {
                    XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                    int[] totElements = XML.XMLObjects.Functions.validElementsInObject2(tempVar, Common.Variables.XMLObjectType2.straightsbundle);
                    // A bundle qualifies with at most two counted straights or at least 10
                    // splines: 3 straights with 12 splines qualify, 3 straights with 8 splines do
                    // not.
                    if (totElements[1] <= 2 || totElements[2] >= 10) {
                        //0²: All splines must have the same midle area:
                        int s0 = 0;
                        bool midPointsForT = false;
                        // With more than one spline, each valid spline is compared with later rows
                        // on the line through control points 1 and 2 at tolerance 0.985; one
                        // dissimilar pair sets midPointsForT to false and ends both loops.
                        if (totElements[2] > 1) {
                            midPointsForT = true;
                            do {
                                s0++;
                                string[] spline = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].splines[s0, 1], XML.XMLObjects.Main.tempObject[tempVar].splines[s0, 2], XML.XMLObjects.Main.tempObject[tempVar].splines[s0, 3], XML.XMLObjects.Main.tempObject[tempVar].splines[s0, 4] };
                                if (Common.Calcs.Splines.splineIsValid(spline) == true) {
                                    int s1 = s0;
                                    do {
                                        s1++;
                                        string[] spline2 = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].splines[s1, 1], XML.XMLObjects.Main.tempObject[tempVar].splines[s1, 2], XML.XMLObjects.Main.tempObject[tempVar].splines[s1, 3], XML.XMLObjects.Main.tempObject[tempVar].splines[s1, 4] };
                                        if (Common.Calcs.Splines.splineIsValid(spline2) == true) {
                                            if (Common.Calcs.Straights.twoLinesSimilarInclination(new string[3] { "", spline[1], spline[2] }, new string[3] { "", spline2[1], spline2[2] }, 0.985) != true) {
                                                midPointsForT = false;
                                                break;
                                            }
                                        }
                                    } while (s1 < XML.XMLObjects.Main.tempObject[auxTempVar].splinesCount);
                                    if (midPointsForT != true) {
                                        break;
                                    }
                                }
                            } while (s0 < (XML.XMLObjects.Main.tempObject[auxTempVar].splinesCount - 1));
                            //all lines must have the same middle incl. Otherwise is not a complete flat circle
                            if (midPointsForT != true) {
                                // Inside the do-while this continue moves on to the next object
                                // and skips the circle steps for this one.
                                continue;
                            }
                        }
                        //PASS 2: BEZIERS CAN CONTAIN 1 OR 2 STRAIGHT LINES: (The normal make circle)
                        double[] circleIntermCalcs = Functions.circleFromSplinesIntermCalcs(tempVar);
                        if (circleIntermCalcs[0] == 1) {
                            int j0 = 0;
                            bool otherSplinesBundle = false;
                            // One tolerance shared by the bulge comparisons and the itemInbundle
                            // check in this partner search.
                            double significancy = 0.95;
                            do {
                                j0++;
                                int otherRegion = XML.XMLObjects.Main.curFile_XML.object2Region[j0];
                                // Partner candidates exclude the current index and region and must
                                // pass the same region and type filter.
                                if (j0 != i && otherRegion != curRegion && otherRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[otherRegion] != true && XML.XMLObjects.Main.curFile_XML.objectType2[j0] == Common.Variables.XMLObjectType2.straightsbundle) {
                                    XML.XMLObjects.Functions.fromObjectToValues(j0, false, auxTempVar);
                                    if (XML.XMLObjects.Main.tempObject[auxTempVar].viewType == XML.XMLObjects.Main.tempObject[auxTempVar].viewType) {
                                        int[] totElements2 = XML.XMLObjects.Functions.validElementsInObject2(auxTempVar, Common.Variables.XMLObjectType2.straightsbundle);
                                        // The partner must meet the same straights-or-spline-count
                                        // rule as the current bundle.
                                        if (totElements2[1] <= 2 || totElements2[2] >= 10) {
                                            //0²: All splines must have the same middle straight:
                                            int s2 = 0;
                                            // totAllIncsMatching goes up once for each partner
                                            // spline that finds a later row of the current
                                            // bundle's table whose chord (points 1 to 4) is
                                            // dissimilar at 0.985; once that count reaches 75% of
                                            // the partner's spline total, the partner is dropped,
                                            // e.g. 6 rows out of 8.
                                            if (totElements2[2] > 1) {
                                                int totAllIncsMatching = 0;
                                                bool midPointsForT2 = true;
                                                do {
                                                    s2++;
                                                    string[] spline = new string[] { "", XML.XMLObjects.Main.tempObject[auxTempVar].splines[s2, 1], XML.XMLObjects.Main.tempObject[auxTempVar].splines[s2, 2], XML.XMLObjects.Main.tempObject[auxTempVar].splines[s2, 3], XML.XMLObjects.Main.tempObject[auxTempVar].splines[s2, 4] };
                                                    if (Common.Calcs.Splines.splineIsValid(spline) == true) {
                                                        int s1 = s2;
                                                        do {
                                                            s1++;
                                                            string[] spline2 = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].splines[s1, 1], XML.XMLObjects.Main.tempObject[tempVar].splines[s1, 2], XML.XMLObjects.Main.tempObject[tempVar].splines[s1, 3], XML.XMLObjects.Main.tempObject[tempVar].splines[s1, 4] };
                                                            if (j0 != s2 && Common.Calcs.Splines.splineIsValid(spline2) == true) {
                                                                if (Common.Calcs.Straights.twoLinesSimilarInclination(new string[3] { "", spline[1], spline[4] }, new string[3] { "", spline2[1], spline2[4] }, 0.985) != true) {
                                                                    totAllIncsMatching++;
                                                                    break;
                                                                }
                                                            }
                                                        } while (s1 < XML.XMLObjects.Main.tempObject[auxTempVar].splinesCount);
                                                        if (((Convert.ToDouble(totAllIncsMatching) / Convert.ToDouble(totElements2[2])) >= 0.75)) {
                                                            midPointsForT2 = false;
                                                            break;
                                                        }
                                                    }
                                                } while (s2 < (XML.XMLObjects.Main.tempObject[auxTempVar].splinesCount - 1));
                                                //all lines must have the same middle incl. Otherwise is not a circle:
                                                if (midPointsForT2 != true) {
                                                    // continue moves the partner loop on to the next j0.
                                                    continue;
                                                }
                                            }
                                            // Only partners with at least one counted straight get
                                            // their own intermediate circle calculation.
                                            if (totElements2[1] >= 1) {
                                                double[] circleIntermCalcs2 = Functions.circleFromSplinesIntermCalcs(auxTempVar);
                                                if (circleIntermCalcs2[0] == 1) {
                                                    bool otherContoursSimilarToMainShape = false;
                                                    // In that case the two bundles must have nearly the
                                                    // same box: each of the four maxMin slots must
                                                    // differ by less than 20, and where they differ, the
                                                    // smaller over the larger must exceed 0.2.
                                                    if (circleIntermCalcs2[2] == 0) {//completely flat line, no outward or inward bulges
                                                        otherContoursSimilarToMainShape = true;
                                                        double[] diffInDims = new double[] { 0, 0, 0, 0, 0 };
                                                        int c0 = 0;
                                                        // Slots of 100 and 110 differ by 10 with a ratio of
                                                        // 0.91 and pass; 5 and 30 differ by 25 and fail; 2
                                                        // and 15 differ by 13 but give 0.13 and fail. Equal
                                                        // values skip the ratio, so two zeros cause no
                                                        // division.
                                                        double maxDiffToRegist = 20;
                                                        do {
                                                            c0++;
                                                            diffInDims[c0] = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[c0] - XML.XMLObjects.Main.tempObject[auxTempVar].maxMin[c0]);
                                                            if (diffInDims[c0] >= maxDiffToRegist) {
                                                                otherContoursSimilarToMainShape = false;
                                                                break;
                                                            } else if (diffInDims[c0] > 0) {
                                                                double ratio1 = Common.Functions.smallBigTwoVals(XML.XMLObjects.Main.tempObject[tempVar].maxMin[c0], XML.XMLObjects.Main.tempObject[auxTempVar].maxMin[c0], Common.Variables.smallOrbig.small) / Common.Functions.smallBigTwoVals(XML.XMLObjects.Main.tempObject[tempVar].maxMin[c0], XML.XMLObjects.Main.tempObject[auxTempVar].maxMin[c0], Common.Variables.smallOrbig.big);
                                                                if (ratio1 <= 0.2) {
                                                                    otherContoursSimilarToMainShape = false;
                                                                    break;
                                                                }
                                                            }
                                                        } while (c0 < 4);
                                                    } else if (Common.Functions.comparingSimilarVals(circleIntermCalcs[1], circleIntermCalcs2[2], significancy) == true) {//same bulge for all bundles
                                                        // Otherwise the current circleIntermCalcs[1] must be
                                                        // similar at 0.95 to the partner's slot 2; the flag
                                                        // set here is passed on to
                                                        // circleFromSplinesFinalActions, and the pair only
                                                        // goes on if itemInbundle finds at least one valid
                                                        // partner straight within the current bundle.
                                                        otherSplinesBundle = true;
                                                        otherContoursSimilarToMainShape = false;//not all are completely straight
                                                        int s3 = 0;
                                                        do {
                                                            s3++;
                                                            string[] line = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].straights[s3, 1], XML.XMLObjects.Main.tempObject[tempVar].straights[s3, 2] };
                                                            if (Common.Calcs.Straights.straightIsValid(line) == true) {
                                                                int s1 = 0;
                                                                do {
                                                                    s1++;
                                                                    string[] line1 = new string[] { "", XML.XMLObjects.Main.tempObject[auxTempVar].straights[s1, 1], XML.XMLObjects.Main.tempObject[auxTempVar].straights[s1, 2] };
                                                                    if (Common.Calcs.Straights.straightIsValid(line1) == true) {
                                                                        bool itemInTheBundle1 = Common.Functions.itemInbundle(auxTempVar, Common.Variables.XMLObjectType2.straightsbundle, Common.Variables.XMLObjectType1.straight, s1, tempVar, significancy, false);
                                                                        if (itemInTheBundle1 == true) {
                                                                            otherContoursSimilarToMainShape = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                } while (s1 < XML.XMLObjects.Main.tempObject[auxTempVar].straightsCount);
                                                                if (otherContoursSimilarToMainShape == true) {
                                                                    break;
                                                                }
                                                            }
                                                        } while (s3 < XML.XMLObjects.Main.tempObject[tempVar].straightsCount);
                                                    }
                                                    if (otherContoursSimilarToMainShape == true) {
                                                        int foundIntermBulges = 0;
                                                        // Sized one past the larger of the two straight
                                                        // counts and filled from index 1.
                                                        double[] intermBulges = new double[(int)Common.Functions.smallBigTwoVals(XML.XMLObjects.Main.tempObject[tempVar].straightsCount, XML.XMLObjects.Main.tempObject[auxTempVar].straightsCount, Common.Variables.smallOrbig.big) + 1];
                                                        // When circleIntermCalcs[1] is 0, a bulge is
                                                        // measured with twoLinesAreParallel_simple for every
                                                        // pair of valid straights across the two bundles,
                                                        // and only positive results are kept.
                                                        if (circleIntermCalcs[1] == 0) {
                                                            int s4 = 0;
                                                            do {
                                                                s4++;
                                                                string[] line = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].straights[s4, 1], XML.XMLObjects.Main.tempObject[tempVar].straights[s4, 2] };
                                                                if (Common.Calcs.Straights.straightIsValid(line) == true) {
                                                                    int s1 = 0;
                                                                    do {
                                                                        s1++;
                                                                        string[] line1 = new string[] { "", XML.XMLObjects.Main.tempObject[auxTempVar].straights[s1, 1], XML.XMLObjects.Main.tempObject[auxTempVar].straights[s1, 2] };
                                                                        if (Common.Calcs.Straights.straightIsValid(line1) == true) {
                                                                            double simple1 = Common.Calcs.Straights.twoLinesAreParallel_simple(line, line1, significancy, (0.75 * significancy), false);
                                                                            if (simple1 > 0) {
                                                                                foundIntermBulges++;
                                                                                intermBulges[foundIntermBulges] = simple1;
                                                                            }
                                                                        }
                                                                    } while (s1 < XML.XMLObjects.Main.tempObject[auxTempVar].straightsCount);
                                                                }
                                                            } while (s4 < XML.XMLObjects.Main.tempObject[tempVar].straightsCount);
                                                            // No positive result ends this pair; a single one is
                                                            // adopted as circleIntermCalcs[1]; with several,
                                                            // each must be similar at 0.95 to the first. The
                                                            // adopted value is written into circleIntermCalcs,
                                                            // which stays in place for later partners in the
                                                            // same j0 loop.
                                                            if (foundIntermBulges == 0) {
                                                                otherContoursSimilarToMainShape = false;
                                                            } else if (foundIntermBulges == 1) {
                                                                circleIntermCalcs[1] = intermBulges[1];
                                                            } else {
                                                                circleIntermCalcs[1] = intermBulges[1];
                                                                int b0 = 1;
                                                                do {
                                                                    b0++;
                                                                    if (Common.Functions.comparingSimilarVals(circleIntermCalcs[1], intermBulges[b0], significancy) != true) {
                                                                        otherContoursSimilarToMainShape = false;
                                                                        break;
                                                                    }
                                                                } while (b0 < foundIntermBulges);
                                                            }
                                                        }
                                                        if (otherContoursSimilarToMainShape == true) {
                                                            // The final check decides; on success both regions
                                                            // are deleted and the partner search stops, so the
                                                            // current bundle is paired with at most one partner.
                                                            otherContoursSimilarToMainShape = Functions.circleFromSplinesFinalActions(tempVar, auxTempVar, otherSplinesBundle, circleIntermCalcs[1]);
                                                            if (otherContoursSimilarToMainShape == true) {
                                                                XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                                                                XML.XMLObjects.Functions.deleteXMLObject(otherRegion);
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            } while (j0 < XML.XMLObjects.Main.curFile_XML.object2Count);
                        }
                    }
                }
            } while (i < XML.XMLObjects.Main.curFile_XML.object2Count);
            // Called once after all bundles have been tried.
            Main.checkIfUpdateGlobal(tempVar);
        }

        //Referring to the Main.tempObject state. Outtermost bezier in splines bundle
        private static void nonTopCirclesFromSplines2(int tempVar) {
            // Height of the tallest valid top-view object, read before any circle is added; half
            // of it becomes the new circle's coords[2].
            double highestHeightValidObjects = Functions.highestHeightValidObjects(Common.Variables.viewType.top, tempVar);
            // Stores the object count before this pass can add circles through
            // quickObjectCreation.
            Main.prev_object2Count = XML.XMLObjects.Main.curFile_XML.object2Count;
            int auxTempVar = tempVar + 1;
            // maxObjN is fixed here and bounds both the i loop and the j5 loop, so objects at
            // indexes above it are not visited in this pass.
            int maxObjN = XML.XMLObjects.Main.curFile_XML.object2Count;
            int i = 0;
            do {
                i++;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                if (curRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] != true && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.straightsbundle) {
                    XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                    int[] totElements = XML.XMLObjects.Functions.validElementsInObject2(tempVar, Common.Variables.XMLObjectType2.straightsbundle);
                    // Only bundles with exactly two counted straights and at least 10 splines are
                    // tried, e.g. two straights with 14 splines.
                    if (totElements[1] == 2 && totElements[2] >= 10) {
                        bool oneMatchingLine = true;//we start by asumming we are going to get 2 matching beziers, and later we can test for MT too, if one of them is a MT
                        // assumptionVertical records that a shared coordinate was found, and
                        // oneMatchingLine then tells which one: true when x matched, false when y
                        // matched.
                        bool assumptionVertical = false;
                        string[] curShapeHoriz1 = null;
                        string[] curShapeHoriz2 = null;
                        int s0 = 0;
                        // For each valid straight, each of its two end points (s1) and each
                        // coordinate (s2: 1 for x, 2 for y) is tried until one works.
                        do {
                            s0++;
                            string[] curShapeLine1 = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].straights[s0, 1], XML.XMLObjects.Main.tempObject[tempVar].straights[s0, 2] };
                            if (Common.Calcs.Straights.straightIsValid(curShapeLine1) == true) {
                                int s1 = 0;
                                do {
                                    oneMatchingLine = true;
                                    s1++;
                                    // valsInStraightString turns the point string into a 1-based
                                    // pair, with x in slot 1 and y in slot 2, as every use in this
                                    // class reads it.
                                    double[] pts = Common.Functions.valsInStraightString(curShapeLine1[s1]);
                                    int s2 = 0;
                                    do {
                                        s2++;
                                        double coordForXnYcheck = pts[s2];
                                        /////////////////////////////////////////////////////////////////////////////////////
                                        /////////////////////////////////////////////////////////////////////////////////////
                                        oneMatchingLine = true;
                                        int matches1 = 0;
                                        int notMatches1 = 0;
                                        int s3 = 0;
                                        // Counts valid splines that have any control point whose
                                        // same coordinate equals the end point's at 0.999, such as
                                        // a spline touching x 12.0 when the straight ends at x
                                        // 12.0.
                                        do {
                                            s3++;
                                            string[] start1 = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].splines[s3, 1], XML.XMLObjects.Main.tempObject[tempVar].splines[s3, 2], XML.XMLObjects.Main.tempObject[tempVar].splines[s3, 3], XML.XMLObjects.Main.tempObject[tempVar].splines[s3, 4] };
                                            if (Common.Calcs.Splines.splineIsValid(start1) == true) {
                                                bool ptIsInSpline = false;
                                                int s4 = 0;
                                                do {
                                                    s4++;
                                                    double[] ptsStart1 = Common.Functions.valsInStraightString(start1[s4]);
                                                    if (Common.Functions.comparingSimilarVals(coordForXnYcheck, ptsStart1[s2], 0.999) == true) {
                                                        ptIsInSpline = true;
                                                        matches1++;
                                                        break;
                                                    }
                                                } while (s4 < 4);
                                                if (ptIsInSpline != true) {
                                                    notMatches1++;
                                                }
                                                // Stops counting once 5 splines miss or misses reach
                                                // 10% of totElements[2]: with 20 splines, 2 misses
                                                // stop it; with 80 splines, 5 do.
                                                if (notMatches1 >= 5 || (Convert.ToDouble(notMatches1) / Convert.ToDouble(totElements[2])) >= 0.1) {
                                                    break;
                                                }
                                            }
                                        } while (s3 < XML.XMLObjects.Main.tempObject[tempVar].splinesCount);
                                        /////////////////////////////////////////////////////////////////////////////////////
                                        /////////////////////////////////////////////////////////////////////////////////////
                                        if ((Convert.ToDouble(matches1) / Convert.ToDouble(totElements[2])) >= 0.95) {
                                            // On an x match the loop ends with oneMatchingLine
                                            // still true; on a y match (s2 equal to 2) it is set
                                            // to false first.
                                            assumptionVertical = true;
                                            if (s2 != 2) {
                                                break;
                                            }
                                            oneMatchingLine = false;
                                            break;
                                        }
                                    } while (s2 < 2);
                                    // The matched end point sets the order: a match on end point 2
                                    // makes straight row 1 curShapeHoriz1 and row 2
                                    // curShapeHoriz2, and a match on end point 1 swaps them. Only
                                    // rows 1 and 2 of the straights table are used, whichever row
                                    // s0 matched.
                                    if (assumptionVertical == true) {
                                        curShapeHoriz1 = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1], XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] };
                                        curShapeHoriz2 = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1], XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] };
                                        if (s1 != 1) {
                                            break;
                                        } else {
                                            curShapeHoriz1 = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].straights[2, 1], XML.XMLObjects.Main.tempObject[tempVar].straights[2, 2] };
                                            curShapeHoriz2 = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1], XML.XMLObjects.Main.tempObject[tempVar].straights[1, 2] };
                                            break;
                                        }
                                    }
                                } while (s1 < 2);
                                // Leaves the straights loop once a shared coordinate has been
                                // found.
                                if (assumptionVertical == true) {
                                    break;
                                }
                            }
                        } while (s0 < XML.XMLObjects.Main.tempObject[tempVar].straightsCount);
                        // Second stage: looks for a partner bundle, loaded into tempVar + 1, that
                        // shares an end point with curShapeHoriz1; assumptionVertical is cleared
                        // so that from here on it records a partner match.
                        if (assumptionVertical == true && curShapeHoriz1 != null) {
                            int otherRegion = 0;
                            assumptionVertical = false;
                            string[] otherShapeHoriz1 = null;
                            int j5 = 0;
                            do {
                                j5++;
                                otherRegion = XML.XMLObjects.Main.curFile_XML.object2Region[j5];
                                if (j5 != i && otherRegion != curRegion && otherRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[otherRegion] != true && XML.XMLObjects.Main.curFile_XML.objectType2[j5] == Common.Variables.XMLObjectType2.straightsbundle) {
                                    XML.XMLObjects.Functions.fromObjectToValues(j5, false, auxTempVar);
                                    int[] totElements2 = XML.XMLObjects.Functions.validElementsInObject2(auxTempVar, Common.Variables.XMLObjectType2.straightsbundle);
                                    // The partner must meet the same rule of two straights and at
                                    // least 10 splines.
                                    if (totElements2[1] == 2 && totElements2[2] >= 10) {
                                        string[] otherShapeLine = null;
                                        s0 = 0;
                                        do {
                                            s0++;
                                            string[] spline = new string[] { "", XML.XMLObjects.Main.tempObject[auxTempVar].straights[s0, 1], XML.XMLObjects.Main.tempObject[auxTempVar].straights[s0, 2] };
                                            if (Common.Calcs.Straights.straightIsValid(spline) == true) {
                                                // End point number s0 of the partner's straight s0
                                                // is compared at 0.99 in x and y with each end of
                                                // curShapeHoriz1; on a match, otherShapeHoriz1
                                                // becomes the partner's other straight, row 2 when
                                                // s0 is 1 and row 1 otherwise.
                                                double[] point1 = Common.Functions.valsInStraightString(spline[s0]);
                                                double[] valPoints1 = Common.Functions.valsInStraightString(curShapeHoriz1[1]);
                                                if (Common.Functions.comparingSimilarVals(point1[1], valPoints1[1], 0.99) == true && Common.Functions.comparingSimilarVals(point1[2], valPoints1[2], 0.99) == true) {
                                                    otherShapeLine = new string[] { "", XML.XMLObjects.Main.tempObject[auxTempVar].straights[1, 1], XML.XMLObjects.Main.tempObject[auxTempVar].straights[1, 2] };
                                                    otherShapeHoriz1 = otherShapeLine;
                                                    if (s0 != 1) {
                                                        break;
                                                    } else {
                                                        otherShapeLine = new string[] { "", XML.XMLObjects.Main.tempObject[auxTempVar].straights[2, 1], XML.XMLObjects.Main.tempObject[auxTempVar].straights[2, 2] };
                                                        otherShapeHoriz1 = otherShapeLine;
                                                        break;
                                                    }
                                                } else {
                                                    valPoints1 = Common.Functions.valsInStraightString(curShapeHoriz1[2]);
                                                    if (Common.Functions.comparingSimilarVals(point1[1], valPoints1[1], 0.99) == true && Common.Functions.comparingSimilarVals(point1[2], valPoints1[2], 0.99) == true) {
                                                        otherShapeLine = new string[] { "", XML.XMLObjects.Main.tempObject[auxTempVar].straights[1, 1], XML.XMLObjects.Main.tempObject[auxTempVar].straights[1, 2] };
                                                        otherShapeHoriz1 = otherShapeLine;
                                                        if (s0 != 1) {
                                                            break;
                                                        } else {
                                                            otherShapeLine = new string[] { "", XML.XMLObjects.Main.tempObject[auxTempVar].straights[2, 1], XML.XMLObjects.Main.tempObject[auxTempVar].straights[2, 2] };
                                                            otherShapeHoriz1 = otherShapeLine;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        } while (s0 < XML.XMLObjects.Main.tempObject[auxTempVar].straightsCount);
                                        //so far so good
                                        //now the other biezier curve (non commone with the advanced face or the other one)
                                        if (otherShapeLine != null) {
                                            // The partner's splines must share a coordinate with
                                            // an end of that other straight: x when the current
                                            // bundle matched on x, y when it matched on y, as
                                            // oneMatchingLine records.
                                            double[] ptsOtherLine1 = Common.Functions.valsInStraightString(otherShapeLine[1]);
                                            double[] ptsOtherLine2 = Common.Functions.valsInStraightString(otherShapeLine[2]);
                                            double[] findWhichValToCompare = new double[] { 0, ptsOtherLine1[1], ptsOtherLine2[1] };
                                            int s1 = 1;
                                            if (oneMatchingLine != true) {
                                                s1 = 2;
                                                findWhichValToCompare = new double[] { 0, ptsOtherLine1[2], ptsOtherLine2[2] };
                                            }
                                            int s2 = 0;
                                            do {
                                                s2++;
                                                double coordToBeComparedInDim = findWhichValToCompare[s2];
                                                int totMatchingCoordntesBezier = 0;
                                                int totNotMatchingToBezier = 0;
                                                int s3 = 0;
                                                do {
                                                    s3++;
                                                    string[] spline = new string[] { "", XML.XMLObjects.Main.tempObject[auxTempVar].splines[s3, 1], XML.XMLObjects.Main.tempObject[auxTempVar].splines[s3, 2], XML.XMLObjects.Main.tempObject[auxTempVar].splines[s3, 3], XML.XMLObjects.Main.tempObject[auxTempVar].splines[s3, 4] };
                                                    if (Common.Calcs.Splines.splineIsValid(spline) == true) {
                                                        totNotMatchingToBezier = 0;
                                                        bool ptIsInSpline = false;
                                                        int s4 = 0;
                                                        do {
                                                            s4++;
                                                            double[] ptsSpline = Common.Functions.valsInStraightString(spline[s4]);
                                                            // Counts partner splines that have any control point
                                                            // equal at 0.999 in the chosen coordinate.
                                                            if (Common.Functions.comparingSimilarVals(coordToBeComparedInDim, ptsSpline[s1], 0.999) == true) {
                                                                ptIsInSpline = true;
                                                                totMatchingCoordntesBezier++;
                                                                break;
                                                            }
                                                        } while (s4 < 4);
                                                        if (ptIsInSpline != true) {
                                                            totNotMatchingToBezier++;
                                                        }
                                                        if ((totNotMatchingToBezier >= 5 || (Convert.ToDouble(totNotMatchingToBezier) / Convert.ToDouble(totElements2[2]) >= 0.1))) {
                                                            break;
                                                        }
                                                    }
                                                } while (s3 < XML.XMLObjects.Main.tempObject[tempVar].splinesCount);
                                                // Accepted with 25 or more matches and a zero miss
                                                // count, or with matches of at least 95% of the
                                                // partner's total, such as 19 of 20; the j5 loop
                                                // then stops with otherRegion holding this partner's
                                                // region.
                                                if ((totMatchingCoordntesBezier >= 25 && totNotMatchingToBezier == 0) || (Convert.ToDouble(totMatchingCoordntesBezier) / Convert.ToDouble(totElements2[2])) >= 0.95) {
                                                    assumptionVertical = true;
                                                    break;
                                                }
                                            } while (s2 < 2);
                                        }
                                        if (assumptionVertical == true) {
                                            break;
                                        }
                                    }
                                }
                            } while (j5 < maxObjN);
                            //WE HAVE FOUND THE EXTERNAL CURVE::::: WE NEED TO MAKE THE CIRCLE AND COMBINE IT WITH THE INNER BEZIER
                            if (assumptionVertical == true && otherShapeHoriz1 != null) {
                                // Two measures from twoLinesAreParallel_simple: dimArcPoints
                                // between the current second straight and the partner's straight,
                                // and bulgeValue between the current bundle's two straights; only
                                // positive results are used.
                                double dimArcPoints = Common.Calcs.Straights.twoLinesAreParallel_simple(curShapeHoriz2, otherShapeHoriz1, 0.95, 0.95 * 0.75, false);
                                if (dimArcPoints > 0) {
                                    double bulgeValue = Common.Calcs.Straights.twoLinesAreParallel_simple(curShapeHoriz2, curShapeHoriz1, 0.95, 0.95 * 0.75, false);
                                    // The gap to the partner must be about twice the bulge, at
                                    // 0.985, e.g. dimArcPoints 16 with bulgeValue 8.
                                    if (bulgeValue > 0 && Common.Functions.comparingSimilarVals((dimArcPoints / 2), bulgeValue, 0.985) == true) {
                                        double[] curLinePt1 = Common.Functions.valsInStraightString(curShapeHoriz2[1]);
                                        double[] curLinePt2 = Common.Functions.valsInStraightString(curShapeHoriz2[2]);
                                        double[] otherLinePt1 = Common.Functions.valsInStraightString(otherShapeHoriz1[1]);
                                        double[] otherLinePt2 = Common.Functions.valsInStraightString(otherShapeHoriz1[2]);
                                        double[] initialHoriz1Line = Common.Functions.valsInStraightString(curShapeHoriz1[1]);
                                        double[] initialHoriz2Line = Common.Functions.valsInStraightString(curShapeHoriz1[2]);
                                        double diffX1 = Math.Abs(curLinePt2[1] - curLinePt1[1]);
                                        double diffY1 = Math.Abs(curLinePt2[2] - curLinePt1[2]);
                                        // Euclidean lengths of the two straights being compared,
                                        // so (0,0) to (6,8) gives 10; the two lengths must be
                                        // similar at 0.985.
                                        double initShapeHorizDim = Math.Pow((Math.Pow(diffX1, 2) + Math.Pow(diffY1, 2)), 0.5);
                                        diffX1 = Math.Abs(otherLinePt2[1] - otherLinePt1[1]);
                                        diffY1 = Math.Abs(otherLinePt2[2] - otherLinePt1[2]);
                                        double otherShapeHorizDim = Math.Pow((Math.Pow(diffX1, 2) + Math.Pow(diffY1, 2)), 0.5);
                                        if (Common.Functions.comparingSimilarVals(initShapeHorizDim, otherShapeHorizDim, 0.985) == true) {//horizontals straight points matching similar values
                                            double cornerBulge = bulgeValue;
                                            // Only short straights with small bulges become a
                                            // circle: length 30 with bulge 8 passes, while length
                                            // 45 or bulge 12 does not.
                                            if (initShapeHorizDim <= 40 && cornerBulge <= 10) {//determines whether shape is circle
                                                // Both source bundles are deleted before the circle
                                                // is built from the points already read into local
                                                // arrays.
                                                XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                                                XML.XMLObjects.Functions.deleteXMLObject(otherRegion);
                                                double[] otherAuxPt1 = curLinePt1;
                                                double[] otherAuxPt2 = otherLinePt1;
                                                // otherAuxPt2 is the partner end point whose
                                                // distance from curLinePt1 matches the absolute
                                                // dimArcPoints at 0.999, or else the partner's
                                                // second point; with curLinePt1 (0,0), otherLinePt1
                                                // (16,0) and dimArcPoints 16, the first point is
                                                // kept.
                                                double distBetPoints = Math.Pow((Math.Pow(Math.Abs(otherAuxPt1[1] - otherAuxPt2[1]), 2) + Math.Pow(Math.Abs(otherAuxPt1[2] - otherAuxPt2[2]), 2)), 0.5);
                                                if (Common.Functions.comparingSimilarVals(distBetPoints, System.Math.Abs(dimArcPoints), 0.999) != true) {
                                                    otherAuxPt2 = otherLinePt2;
                                                }
                                                double[] middlePoint = new double[] { 0, 0, 0, 0 };
                                                // middlePoint keeps the origin in slots 1 and 2 and
                                                // holds in slot 3 the distance of otherAuxPt1 from
                                                // the origin; for the point (3,4) that is 5.
                                                double radiusNew = Math.Pow((Math.Pow(otherAuxPt1[1], 2) + Math.Pow(otherAuxPt1[2], 2)), 0.5);
                                                middlePoint = new double[] { 0, 0, 0, radiusNew };
                                                // The two angles returned in slots 1 and 2 are
                                                // summed into TOP_angle, from which
                                                // viewTypeFromTOPAngle picks the view.
                                                double[] dimensions = Common.Calcs.Arcs.calculateArcAngles(otherAuxPt1, otherAuxPt2, middlePoint, 0, 0, 0, false);
                                                double TOP_angle = (dimensions[1] + dimensions[2]);
                                                // The slot is restarted first; the view type, coords
                                                // and STEP face are all written after this call and
                                                // before quickObjectCreation receives the slot.
                                                XML.Running.Current_OBJECT.restart(tempVar);
                                                Common.Start.curItem_Global.viewType = Common.Functions.viewTypeFromTOPAngle(TOP_angle);
                                                XML.XMLObjects.Main.tempObject[tempVar].viewType = Common.Start.curItem_Global.viewType;
                                                Common.Start.curItem_Global.absHeight = Common.Functions.calculateAbsHeight(Common.Start.curItem_Global.viewType);
                                                // relHeight is minus 1.1 times the straight's
                                                // length, rounded to 6 places, so a length of 30
                                                // gives -33.
                                                Common.Start.curItem_Global.relHeight = (-1) * System.Math.Abs(System.Math.Round(initShapeHorizDim * 1.1, 6));
                                                // absHeight and relHeight are passed to
                                                // quickObjectCreation as strings, in that order.
                                                string[] dim00 = new string[] { Common.Functions.convertDoubleToString(Common.Start.curItem_Global.absHeight), Common.Functions.convertDoubleToString(Common.Start.curItem_Global.relHeight) };
                                                //fix the height here:
                                                XML.XMLObjects.Main.tempObject[tempVar].coords[2] = System.Math.Round(highestHeightValidObjects / 2, 6);
                                                // coords[1] takes the first point of curShapeHoriz1:
                                                // its x for front or back views and its y for left
                                                // or right; any other view leaves coords[1] as it
                                                // is.
                                                if ((Common.Start.curItem_Global.viewType == Common.Variables.viewType.front) || (Common.Start.curItem_Global.viewType == Common.Variables.viewType.back)) {
                                                    XML.XMLObjects.Main.tempObject[tempVar].coords[1] = initialHoriz1Line[1];
                                                } else if ((Common.Start.curItem_Global.viewType == Common.Variables.viewType.left) || (Common.Start.curItem_Global.viewType == Common.Variables.viewType.right)) {
                                                    XML.XMLObjects.Main.tempObject[tempVar].coords[1] = initialHoriz1Line[2];
                                                }
                                                // coords[3] holds the bulge, which the earlier test
                                                // limits to at most 10.
                                                XML.XMLObjects.Main.tempObject[tempVar].coords[3] = cornerBulge;
                                                // For STEP input the current advanced face is set
                                                // from the slot's globalIndex before the circle is
                                                // created.
                                                if (Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP) {
                                                    STEP.Main.curFile_STEP.curAdvancedFace = STEP.Main.curFile_STEP.object2AdvancedFace[XML.XMLObjects.Main.tempObject[tempVar].globalIndex];
                                                }
                                                XML.XMLObjects.Main.quickObjectCreation(Common.Variables.XMLObjectType2.circle, Common.Start.curItem_Global.viewType, dim00, tempVar);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } while (i < maxObjN);
            // Called once after all bundles have been tried.
            Main.checkIfUpdateGlobal(tempVar);
        }

        private static void removingWrongSplines(int tempVar) {
            // Runs numbered passes. Pass 1 deletes bundles with too few elements or with a single
            // straight among many splines. Pass 4 keeps one dominant top-view bundle and clears
            // small bundles and non-bundle top objects. Passes 2 and 3 compare bundles in pairs
            // and strip repeated splines from one of them.
            int maxObjN = XML.XMLObjects.Main.curFile_XML.object2Count;
            // findEle counts surviving top-view bundles with no counted splines; findI and
            // topMaxAr hold the pass 4 candidate.
            int findEle = 0;
            int findI = 0;
            double topMaxAr = 0;
            int i = 0;
            do {
                i++;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                if (curRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] != true && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.straightsbundle) {
                    XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                    int[] totElements = XML.XMLObjects.Functions.validElementsInObject2(tempVar, Common.Variables.XMLObjectType2.straightsbundle);
                    // Pass 1 deletes a bundle with exactly one straight and 6 or more splines, or
                    // one with fewer than 4 elements in all that has any spline: 1 straight with 2
                    // splines goes, while 3 straights with no splines stay.
                    if (totElements[2] >= 6 && totElements[1] == 1) {//PASS 1
                        XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                        continue;
                    } else if ((totElements[1] + totElements[2]) < 4 && totElements[2] > 0) {//PASS 1
                        XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                        continue;
                    } else if (totElements[1] >= 10 && totElements[2] >= 20 && XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.top) {//PASS 4
                        // A top-view bundle with at least 10 straights and 20 splines becomes the
                        // pass 4 candidate along with its box area, and a later qualifying bundle
                        // replaces an earlier one; a 100 by 50 box gives 5000.
                        findI = i;
                        topMaxAr = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                    }
                    // Bundles deleted above have already left through continue, so only surviving
                    // top bundles without splines are counted.
                    if (totElements[2] == 0 && XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.top) {
                        findEle++;
                    }
                }
            } while (i < maxObjN);
            // Pass 4 runs only when a candidate exists and no top bundle without splines was
            // counted.
            if (findI > 0 && findEle == 0) {//PASS 4
                // totElements1 counts valid top-view objects of the four listed types, and
                // detailedSplinesN counts only the straights bundles among them; pass 4 goes on
                // when bundles make up at least 75%, e.g. 6 of 8.
                int totElements1 = Common.Functions.totValidObjects(new Common.Variables.viewType[1] { Common.Variables.viewType.top }, new Common.Variables.XMLObjectType2[4] { Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.circle, Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.straightsbundle }, tempVar);
                int detailedSplinesN = Common.Functions.totValidObjects(new Common.Variables.viewType[1] { Common.Variables.viewType.top }, new Common.Variables.XMLObjectType2[1] { Common.Variables.XMLObjectType2.straightsbundle }, tempVar);
                if (Convert.ToDouble(detailedSplinesN) / Convert.ToDouble(totElements1) >= 0.75) {
                    i = 0;
                    do {
                        i++;
                        int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                        // Every other valid object is loaded, of any type, and only top-view ones
                        // are judged.
                        if (i != findI && curRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] != true) {
                            XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                            if (XML.XMLObjects.Main.tempObject[tempVar].viewType == Common.Variables.viewType.top) {
                                bool dontEraseRegion = false;
                                // A non-bundle object is flagged outright; a bundle is flagged
                                // when its box area is at most 10% of the candidate's, e.g. 400
                                // against 5000 gives 0.08.
                                if (XML.XMLObjects.Main.curFile_XML.objectType2[i] != Common.Variables.XMLObjectType2.straightsbundle) {//only erase other splines, which might be heavily wrong identified as circle\n, arc bundles or other shapes
                                    dontEraseRegion = true;
                                } else {
                                    double totArea1 = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) * Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                                    if ((totArea1 / topMaxAr) <= 0.1) {
                                        dontEraseRegion = true;
                                    }
                                }
                                // Flagged objects are deleted by region.
                                if (dontEraseRegion == true) {
                                    XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                                }
                            }
                        }
                    } while (i < maxObjN);
                }
            }
            // Passes 2 and 3 load the current bundle into tempVar and each other bundle into
            // tempVar2, the next slot.
            int tempVar2 = tempVar + 1;
            i = 0;
            do {
                i++;
                int curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[i];
                if (curRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] != true && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.straightsbundle) {
                    XML.XMLObjects.Functions.fromObjectToValues(i, false, tempVar);
                    // splines and splinesCount are read from the slot once per current bundle and
                    // serve as the reference table in the comparisons.
                    string[,] splines = XML.XMLObjects.Main.tempObject[tempVar].splines;
                    int splinesCount = XML.XMLObjects.Main.tempObject[tempVar].splinesCount;
                    int[] totElements = XML.XMLObjects.Functions.validElementsInObject2(tempVar, Common.Variables.XMLObjectType2.straightsbundle);
                    // Both bundles need at least 6 splines, and the other one must not form a
                    // closed contour.
                    if (totElements[2] >= 6) {//PASS 2 and 3
                        int j = 0;
                        do {
                            j++;
                            int otherRegion = XML.XMLObjects.Main.curFile_XML.object2Region[j];
                            if (j != i && otherRegion != curRegion && otherRegion >= 1 && XML.XMLObjects.Main.curFile_XML.regionWrong[otherRegion] != true && XML.XMLObjects.Main.curFile_XML.objectType2[j] == Common.Variables.XMLObjectType2.straightsbundle) {
                                XML.XMLObjects.Functions.fromObjectToValues(j, false, tempVar2);
                                string[,] splines2 = XML.XMLObjects.Main.tempObject[tempVar2].splines;
                                int splinesCount2 = XML.XMLObjects.Main.tempObject[tempVar2].splinesCount;
                                int[] totElements2 = XML.XMLObjects.Functions.validElementsInObject2(tempVar2, Common.Variables.XMLObjectType2.straightsbundle);
                                if (totElements2[2] >= 6 && XML.ObjectImprovements.ClosedContour.contourIsClosed_straightsBundle(tempVar2, false) != true) {
                                    int worstOneWins = 0;//PASS 2
                                    // Pass 2 picks by straights: a side wins with at least 1.2
                                    // times the other's count, e.g. 12 against 10. Pass 3, used
                                    // only when pass 2 finds no winner, does the same with
                                    // straights plus splines, so 30 against 25 wins because 30
                                    // reaches 30. Closer counts leave worstOneWins at 0 and skip
                                    // the pair.
                                    if ((totElements[1] >= 1.2 * totElements2[1])) {
                                        worstOneWins = i;
                                    } else if ((totElements2[1] >= 1.2 * totElements[1])) {
                                        worstOneWins = j;
                                    }
                                    if (worstOneWins == 0) {//PASS 3
                                        if ((totElements[1] + totElements[2]) >= 1.2 * (totElements2[1] + totElements2[2])) {
                                            worstOneWins = i;
                                        } else if ((totElements2[1] + totElements2[2]) >= 1.2 * (totElements[1] + totElements[2])) {
                                            worstOneWins = j;
                                        }
                                    }
                                    if (worstOneWins != 0) {
                                        if (worstOneWins == 2) {
                                            string[,] splinesAux = splines;
                                            int splinesCountAux = splinesCount;
                                            int tempVarAux = tempVar;
                                            splines = splines2;
                                            splinesCount = splinesCount2;
                                            splines2 = splinesAux;
                                            splinesCount2 = splinesCountAux;
                                            tempVar = tempVar2;
                                            tempVar2 = tempVarAux;
                                        }
                                        // de counts splines of the table loaded in tempVar2 that
                                        // repeat a spline of the reference table.
                                        int de = 0;
                                        // Tolerance applied to every coordinate comparison in this
                                        // repeat search.
                                        double significance1 = 0.6;
                                        bool lastResult = false;
                                        int s0 = 0;
                                        do {
                                            s0++;
                                            string[] spline = new string[] { "", splines2[s0, 1], splines2[s0, 2], splines2[s0, 3], splines2[s0, 4] };
                                            if (Common.Calcs.Splines.splineIsValid(spline) == true) {
                                                bool regWorstPoint = false;
                                                int s1 = 0;
                                                do {
                                                    s1++;
                                                    string[] spline2 = new string[] { "", splines[s1, 1], splines[s1, 2], splines[s1, 3], splines[s1, 4] };
                                                    if (Common.Calcs.Splines.splineIsValid(spline2) == true) {
                                                        bool matching = true;
                                                        int s2 = 0;
                                                        // A spline repeats only when all four control points
                                                        // match in x and y in the same order; the first
                                                        // matching reference spline is enough.
                                                        do {
                                                            s2++;
                                                            double[] point1 = Common.Functions.valsInStraightString(spline2[s2]);
                                                            double[] point2 = Common.Functions.valsInStraightString(spline[s2]);
                                                            if (Common.Functions.comparingSimilarVals(point1[1], point2[1], significance1) != true || Common.Functions.comparingSimilarVals(point1[2], point2[2], significance1) != true) {
                                                                matching = false;
                                                                break;
                                                            }
                                                        } while (s2 < 4);
                                                        if (matching == true) {
                                                            regWorstPoint = true;
                                                            break;
                                                        }
                                                    }
                                                } while (s1 < splinesCount);
                                                if (regWorstPoint == true) {
                                                    lastResult = true;
                                                    de++;
                                                    int f0 = 0;
                                                    do {
                                                        f0++;
                                                        // The four control point entries of the repeated
                                                        // spline in slot tempVar2 are set to null.
                                                        XML.XMLObjects.Main.tempObject[tempVar2].splines[s0, f0] = null;
                                                    } while (f0 < 4);
                                                }
                                            }
                                        } while (s0 < splinesCount2);
                                        if (lastResult != false) {
                                            // The bundle in tempVar2 is deleted when repeats reach
                                            // 25% of totElements[2] or number 10 or more; with 20
                                            // splines, 5 repeats are enough.
                                            if ((Convert.ToDouble(de) / Convert.ToDouble(totElements[2]) >= 0.25 || de >= 10)) {
                                                XML.XMLObjects.Functions.deleteXMLObject(XML.XMLObjects.Main.tempObject[tempVar2].region);
                                            }
                                        }
                                    }
                                }
                            }
                        } while (j < maxObjN);
                    }
                }
            } while (i < maxObjN);
            // Called once after all pairs have been compared.
            Main.checkIfUpdateGlobal(tempVar);
        }
    }
}
