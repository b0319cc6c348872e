/*
 * Reconciles the side views (front, back, left, right) of the shared drawing model in
 * XML.XMLObjects.Main.curFile_XML with its main top view, as a final correction stage. Start
 * drives it: curType 1 fixes the stored TOP height from the front and left spans, shifts objects
 * onto the top axis and deletes side objects that area rules mark as redundant. curType 2 removes
 * small objects, moves the front and left groups into their frames, recomputes side heights and
 * inverts or moves profiles. Helpers load one object at a time into the scratch slot
 * tempObject[tempVar] with fromObjectToValues and use tempVar + 1 as a second slot, so a call that
 * reuses tempVar overwrites the object being examined. Objects are 1-based indices into
 * object2Region and objectType2; regions below 1 or flagged in regionWrong are skipped, deletion
 * works on regions, and the index picked by biggestAreaPerViewType is read back from
 * Common.Start.curItem_Global.curTempIndex.
 */
#region

using System;

#endregion

namespace GartaTia.FinalCorrections
{
    using static Common.Functions;
    using viewType = Common.Variables.viewType;
    using XMLObjectType2 = Common.Variables.XMLObjectType2;

    /// <summary>
    /// Holds only static members and keeps no state of its own. Results pass from step to step
    /// through the globals in XML.XMLObjects.Main, Main and Common.Start, so each step sees the
    /// deletions, shifts and height changes made by the steps before it.
    /// </summary>
    internal class nonTopCoordination
    {
        /// <summary>
        /// Dispatches on curType: 1 runs the top-height and redundancy pass, 2 runs the relocation
        /// and height pass, and any other value does nothing. caseIsRevolve cuts each pass down to
        /// the parts that still apply. Every helper called here gets 1 as its slot, so slot 2 is
        /// the one they use as scratch.
        /// </summary>
        public static void Start(bool caseIsRevolve, int curType)
        {
            // The order matters here. The top height is fixed first, then the stored TOP height is
            // revised from the side views, then objects are shifted onto the axis. Only after that
            // are side objects compared against the corrected top extents for deletion.
            if (curType == 1)
            {
                // Revolve cases skip all four height and deletion steps.
                if (!caseIsRevolve)
                {
                    // If the main TOP is wrong, it changes the height or not
                    updateTopHeightIfRequired(1);

                    // Updates the height of the main TOP
                    updatingMainTOPHeight(1);

                    // Moves the all the objects to properly fit the axis
                    movingAllTheObjects(1);

                    // Compare among the objects to delete some right now
                    overDeletingNonTop(1);
                } // if (caseIsRevolve != true)


                // Bundle cleanup also runs for revolve cases, but only when the file holds at
                // least one straights or arcs bundle. The cleanup itself skips circles and
                // top/bottom objects.
                if (XML.XMLObjects.Main.curFile_XML.straightsBundleCount > 0 ||
                    XML.XMLObjects.Main.curFile_XML.arcsBundleCount > 0)
                {
                    wrongNonTopBundles(1);
                }
            } // CurType == 1
            else if (curType == 2)
            {
                if (!caseIsRevolve)
                {
                    // This pass needs a front or left view; with neither, nothing here runs. Small
                    // objects are removed before the relocation frame tests see them, and
                    // outsiders are removed after relocation. Heights are recomputed before
                    // profile inversion and final placement read them.
                    if (XML.XMLObjects.Main.curFile_XML.hasFRONT || XML.XMLObjects.Main.curFile_XML.hasLEFT)
                    {
                        // Get rid of small objects in non-top views
                        deleteSmallNonTopObjects(1);

                        // Relocation of non-top elements
                        relocateNonTopElements(1);

                        // Relocation of outsiders
                        Outsiders.deleteOutsiders(1, 2);

                        // Moves the Left NonTOP to the right if required
                        if (Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP)
                        {
                            // Only STEP input carries the face height data this check reads; the
                            // method repeats the same input-type guard itself.
                            checkIfMoveToParallel(1);
                        }

                        // Modifies non-top height if still valid. Useful for circles remaining
                        // constant
                        updateNonTopHeights(1);

                        // Correct the profile for non-top objects checking global profile
                        inversionProfileNonTop(1, false);

                        // Directly move the element to the proper location
                        properNonTopLocation(1);
                    }
                }
                else if (caseIsRevolve)
                {
                    // For revolve cases only the heights are refreshed, and inversionProfileNonTop
                    // runs with isRevolve true, which skips its per-view deletion and inversion
                    // block.
                    updateNonTopHeights(1);
                    inversionProfileNonTop(1, true);
                }
            } // CurType == 2
        }

        /// <summary>
        /// Raises the stored TOP height when the taller of the front and left vertical spans
        /// exceeds it. It prefers to adjust the top object with the highest height in use. Without
        /// one, it forces the span onto the largest top polygon or bundle. Either way the global
        /// X/Y extents are recomputed afterwards.
        /// </summary>
        private static void updateTopHeightIfRequired(int tempVar)
        {
            // Updates the main TOP height if there are main views FRONT or LEFT
            var curDiff_FRONT = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxY_FRONT -
                                     XML.XMLObjects.Main.curFile_XML.minY_FRONT);
            var curDiff_LEFT = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxY_LEFT -
                                    XML.XMLObjects.Main.curFile_XML.minY_LEFT);
            // maxDiff is the larger of the two spans. Example: front Y from 0 to 40 and left Y
            // from -5 to 50 give 40 and 55, so maxDiff is 55.
            var maxDiff = curDiff_FRONT;
            if (curDiff_LEFT > maxDiff)
                maxDiff = curDiff_LEFT;
            // Nothing changes when the stored TOP height already covers both spans; only the final
            // global refresh runs.
            if (maxDiff > XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP)
            {
                // Tries to correct the TOP if possible
                var curObject = Functions.highestHeightInUse(viewType.top, tempVar, 1, true);
                // highestHeightInUse returns numbers: slot 0 holds the object index, with 0
                // meaning none, and slot 1 holds a height that is doubled below.
                if (curObject[0] > 0)
                {
                    var curIndex = (int) curObject[0];
                    var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[curIndex];
                    var curNewHeight = maxDiff;
                    // The object is loaded into the slot so that validElementsInObject2 can count
                    // its elements by kind for the test that follows.
                    XML.XMLObjects.Functions.fromObjectToValues(curIndex, false, tempVar);
                    var validElements = XML.XMLObjects.Functions.validElementsInObject2(tempVar,
                                         XML.XMLObjects.Main.curFile_XML.objectType2[curIndex]);
                    // Consider a straights bundle or polygon with exactly four elements of the
                    // first counted kind and none of the second. For such an object the new height
                    // comes from the object's own height instead of the span. Example:
                    // curObject[1] of -25 gives 50. If comparingSimilarVals at 0.7 does not judge
                    // 50 similar to 55, the span of 55 is used instead.
                    if (validElements[2] == 0 &&
                        validElements[1] == 4)
                    {
                        if (XML.XMLObjects.Main.curFile_XML.objectType2[curIndex] ==
                            XMLObjectType2.straightsbundle ||
                            XML.XMLObjects.Main.curFile_XML.objectType2[curIndex] == XMLObjectType2.polygon)
                        {
                            curNewHeight = 2.0*Math.Abs(curObject[1]);
                            if (!comparingSimilarVals(curNewHeight, maxDiff, 0.7))
                                curNewHeight = maxDiff;
                        }
                    } // Validation
                    // The region gets absolute height 0 and the new value as its relative height,
                    // and the global X/Y extents are then recomputed from it.
                    modifyXMLHeight(curRegion, 0, curNewHeight, true, viewType.top);
                    updateGlobalMaxMinXY(tempVar);
                }
                else
                {
                    // Plants a new level for the TOP FORCED (horrible situation)
                    var types = new XMLObjectType2[3];
                    // Fallback: the largest-area top polygon, straights bundle or arcs bundle is
                    // looked up, and its index is read back from curItem_Global.curTempIndex
                    // rather than from a return value.
                    types[0] = XMLObjectType2.polygon;
                    types[1] = XMLObjectType2.straightsbundle;
                    types[2] = XMLObjectType2.arcsbundle;
                    var tempViewTypes = new viewType[1];
                    tempViewTypes[0] = viewType.top;
                    biggestAreaPerViewType(tempViewTypes, types, tempVar);
                    // An index of 0 means no candidate was found, and the TOP height stays as it
                    // was.
                    if (Common.Start.curItem_Global.curTempIndex > 0)
                    {
                        var curIndex = XML.XMLObjects.Main.curFile_XML.object2Region[Common.Start.curItem_Global.curTempIndex];
                        modifyXMLHeight(curIndex, 0, maxDiff, true, viewType.top);
                        updateGlobalMaxMinXY(tempVar);
                    }
                }
            }

            Main.checkIfUpdateGlobal(tempVar);
        }

        /// <summary>
        /// Lets a sparse side view set the main TOP height. It applies only when exactly one side
        /// pair has 1 to 3 objects of the four counted types and the other pair has none. Example:
        /// 2 front/back objects and 0 left/right picks front; 0 and 3 picks left; 2 and 1 does
        /// nothing.
        /// </summary>
        private static void updatingMainTOPHeight(int tempVar)
        {
            // Updates the top main height using front or left views
            var totalFRONT_BIG = totValidObjects(new[] {viewType.front, viewType.back},
                new[] {XMLObjectType2.arcsbundle, XMLObjectType2.circle, XMLObjectType2.polygon, XMLObjectType2.straightsbundle},
                tempVar);
            var totalLEFT_BIG = totValidObjects(new[] {viewType.left, viewType.right},
                new[] {XMLObjectType2.arcsbundle, XMLObjectType2.circle, XMLObjectType2.polygon, XMLObjectType2.straightsbundle},
                tempVar);
            if ((totalFRONT_BIG > 0 && totalFRONT_BIG < 4 && totalLEFT_BIG == 0)||
                (totalFRONT_BIG == 0 && (totalLEFT_BIG > 0 && totalLEFT_BIG < 4)))
            {
                // front is the default. left replaces it only when the left/right count is the
                // non-zero one, and the condition above makes the two cases exclusive.
                var auxViewType = viewType.front;
                if (totalLEFT_BIG > 0)
                    auxViewType = viewType.left;
                nonTopModifyingMainHeight(auxViewType, tempVar);
            }
        }

        /// <summary>
        /// Decides whether to shift every object onto the top axis. With no top objects the shift
        /// is of kind 1. Otherwise kind 2 is chosen only when the largest front or left area
        /// clearly dominates the other two main views. The move itself is done by
        /// moveEverythingToTop.
        /// </summary>
        private static void movingAllTheObjects(int tempVar)
        {
            var totalFRONT = totValidObjects(new[] {viewType.left, viewType.right},
                new[] {XMLObjectType2.polygon, XMLObjectType2.straightsbundle, XMLObjectType2.arcsbundle, XMLObjectType2.circle},
                tempVar);
            var totalLEFT = totValidObjects(new[] {viewType.front, viewType.back},
                new[] {XMLObjectType2.polygon, XMLObjectType2.straightsbundle, XMLObjectType2.arcsbundle, XMLObjectType2.circle},
                tempVar);
            // Only the sum of the two side counts is tested. When no side-view objects exist the
            // method returns here, without the global refresh at the end.
            if (totalFRONT + totalLEFT == 0) return;
            var totalNTop = totValidObjects(new[] {viewType.top},
                new[] {XMLObjectType2.polygon, XMLObjectType2.straightsbundle, XMLObjectType2.arcsbundle, XMLObjectType2.circle},
                tempVar);
            totValidObjects(new[] {viewType.top}, new[] {XMLObjectType2.circle}, tempVar);
            totValidObjects(new[] {viewType.top}, new[] {XMLObjectType2.polygon, XMLObjectType2.straightsbundle}, tempVar);
            totValidObjects(new[] {viewType.front}, new[] {XMLObjectType2.circle}, tempVar);
            totValidObjects(new[] {viewType.left}, new[] {XMLObjectType2.circle}, tempVar);
            totValidObjects(new[] {viewType.front},
                new[] {XMLObjectType2.polygon, XMLObjectType2.straightsbundle, XMLObjectType2.arcsbundle}, tempVar);
            totValidObjects(new[] {viewType.left},
                new[] {XMLObjectType2.polygon, XMLObjectType2.straightsbundle, XMLObjectType2.arcsbundle}, tempVar);
            var correctionValues = false;
            var typeCorrection = 0;
            // With no top object there is nothing to compare areas against, so the x-y only
            // correction of kind 1 is chosen.
            if (totalNTop == 0)
            {
                correctionValues = true;
                typeCorrection = 1;
            } // x-y Only
            else
            {
                var idx = 0;
                // Rows 1 to 3 hold top, front/back and left/right; row 0 and column 0 stay unused
                // to keep the 1-based scheme. Row 1 sets only its first column, so its second
                // entry keeps the enum's default value.
                var tempViewTypes = new viewType[4, 3];
                tempViewTypes[1, 1] = viewType.top;
                tempViewTypes[2, 1] = viewType.front;
                tempViewTypes[2, 2] = viewType.back;
                tempViewTypes[3, 1] = viewType.left;
                tempViewTypes[3, 2] = viewType.right;
                var curMaxAreas = new double[4]; // main views
                var types = new XMLObjectType2[3];
                types[0] = XMLObjectType2.polygon;
                types[1] = XMLObjectType2.straightsbundle;
                types[2] = XMLObjectType2.arcsbundle;
                // idx takes the values 1, 2 and 3, because the loop stops once idx reaches
                // GetLength(0) - 1, which is 3. This fills curMaxAreas[1..3] with the largest
                // polygon or bundle area of each row's views.
                do
                {
                    idx++;
                    curMaxAreas[idx] = biggestAreaPerViewType(new[] {tempViewTypes[idx, 1],
                        tempViewTypes[idx, 2]}, types, tempVar);
                } while (idx < tempViewTypes.GetLength(0) - 1);

                // Check if it should correct according percentages
                if ((curMaxAreas[2] >= curMaxAreas[1]*1.5) && (curMaxAreas[2] >= curMaxAreas[3]*1.5))
                {
                    correctionValues = true;
                    typeCorrection = 2;
                } // Correct according front view
                else if ((curMaxAreas[3] >= curMaxAreas[1]*1.5) && (curMaxAreas[3] >= curMaxAreas[2]*1.5))
                {
                    // Left dominance leads to the same kind 2 correction as front dominance.
                    correctionValues = true;
                    typeCorrection = 2;
                } // correct according left view
            }
            // When top objects exist and neither side dominates, nothing is moved.
            if (correctionValues)
            {
                // Correct according type correction
                Functions.moveEverythingToTop(typeCorrection, tempVar);
            }

            Main.checkIfUpdateGlobal(tempVar);
        }

        /// <summary>
        /// Deletes front, back, left and right objects whose bounding area marks them as redundant
        /// against the top extents or against the biggest object of their own view. Three rules are
        /// tried in order for each object. Circles and top/bottom objects are never deleted here.
        /// The biggest object of a view that holds two or more objects is also spared.
        /// </summary>
        private static void overDeletingNonTop(int tempVar)
        {
            // Gets the max areas in main views to compare later
            var maxFront = biggestAreaPerViewType(new[] {viewType.front},
                new[] {XMLObjectType2.arcsbundle, XMLObjectType2.straightsbundle, XMLObjectType2.polygon}, tempVar);
            // curTempIndex is read right after each call, because the next biggestAreaPerViewType
            // call overwrites it.
            var maxFrontIndex = Common.Start.curItem_Global.curTempIndex;
            var maxBack = biggestAreaPerViewType(new[] {viewType.back},
                new[] {XMLObjectType2.arcsbundle, XMLObjectType2.straightsbundle, XMLObjectType2.polygon}, tempVar);
            var maxBackIndex = Common.Start.curItem_Global.curTempIndex;
            var maxLeft = biggestAreaPerViewType(new[] {viewType.left},
                new[] {XMLObjectType2.arcsbundle, XMLObjectType2.straightsbundle, XMLObjectType2.polygon}, tempVar);
            var maxLeftIndex = Common.Start.curItem_Global.curTempIndex;
            var maxRight = biggestAreaPerViewType(new[] {viewType.right},
                new[] {XMLObjectType2.arcsbundle, XMLObjectType2.straightsbundle, XMLObjectType2.polygon}, tempVar);
            var maxRightIndex = Common.Start.curItem_Global.curTempIndex;
            // Calculates elements in view types
            var tempVar2 = tempVar + 1;
            // The counts use the second slot after restarting it, which leaves slot tempVar free
            // for the per-object loads below.
            XML.Running.Current_OBJECT.restart(tempVar2);
            var totFRONT = totValidObjects(new[] {viewType.front},
                new[] {XMLObjectType2.arcsbundle, XMLObjectType2.straightsbundle, XMLObjectType2.polygon}, tempVar2);
            var totBACK = totValidObjects(new[] {viewType.back},
                new[] {XMLObjectType2.arcsbundle, XMLObjectType2.straightsbundle, XMLObjectType2.polygon}, tempVar2);
            var totLEFT = totValidObjects(new[] {viewType.left},
                new[] {XMLObjectType2.arcsbundle, XMLObjectType2.straightsbundle, XMLObjectType2.polygon}, tempVar2);
            var totRIGHT = totValidObjects(new[] {viewType.right},
                new[] {XMLObjectType2.arcsbundle, XMLObjectType2.straightsbundle, XMLObjectType2.polygon}, tempVar2);
            totValidObjects(new[] {viewType.front}, new[] {XMLObjectType2.circle}, tempVar2);
            totValidObjects(new[] {viewType.back}, new[] {XMLObjectType2.circle}, tempVar2);
            totValidObjects(new[] {viewType.left}, new[] {XMLObjectType2.circle}, tempVar2);
            totValidObjects(new[] {viewType.right}, new[] {XMLObjectType2.circle}, tempVar2);
            // Reference areas for the first rule are a top span times the absolute stored TOP
            // height. The Y span is used for front/back objects and the X span for left/right.
            // Example: top Y span 40 and stored height 30 give 1200.
            var totalAreaTopHeight = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxY_TOP -
                                          XML.XMLObjects.Main.curFile_XML.minY_TOP)*
                                     Math.Abs(XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP);
            var totalAreaTopWidth = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxX_TOP -
                                         XML.XMLObjects.Main.curFile_XML.minX_TOP)*
                                    Math.Abs(XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP);

            // Then checks the non-top objects
            for (var iLoop = 1; iLoop <= XML.XMLObjects.Main.curFile_XML.object2Count; iLoop++)
            {
                var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[iLoop];
                if (curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion]) continue;
                if (XML.XMLObjects.Main.curFile_XML.objectType2[iLoop] == XMLObjectType2.circle) continue;
                XML.XMLObjects.Functions.fromObjectToValues(iLoop, false, tempVar);
                var curCount = 0;
                if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.top ||
                    XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.bottom)
                {
                    continue;
                }
                if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.front)
                {
                    curCount = totFRONT;
                    // The largest object is protected only when its view holds at least two
                    // counted objects. A lone object can still be deleted by the rules below.
                    if (totFRONT >= 2 && iLoop == maxFrontIndex) continue;
                }
                else if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.back)
                {
                    curCount = totBACK;
                    if (totBACK >= 2 && iLoop == maxBackIndex) continue;
                }
                else if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.left)
                {
                    curCount = totLEFT;
                    if (totLEFT >= 2 && iLoop == maxLeftIndex) continue;
                }
                else if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.right)
                {
                    curCount = totRIGHT;
                    if (totRIGHT >= 2 && iLoop == maxRightIndex) continue;
                }
                // Indices beyond the first dimension of containedElements00 are skipped, because
                // the child-count reads below index it with iLoop.
                if (iLoop > Main.containedElements00.GetLength(0) - 1) continue;
                // Bounding-box area: maxMin[1..2] are the X bounds and maxMin[3..4] the Y bounds.
                var curArea = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] -
                                   XML.XMLObjects.Main.tempObject[tempVar].maxMin[1])*
                              Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] -
                                       XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                // These are the front defaults: the top-derived area and the front's biggest area.
                // The branches below swap in the matching pair for back, left and right objects.
                var totalOfAreasX = totalAreaTopHeight;
                var totalOfAreasZ = maxFront;
                if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.back)
                {
                    totalOfAreasX = totalAreaTopHeight;
                    totalOfAreasZ = maxBack;
                }
                else if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.left)
                {
                    totalOfAreasX = totalAreaTopWidth;
                    totalOfAreasZ = maxLeft;
                }
                else if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.right)
                {
                    totalOfAreasX = totalAreaTopWidth;
                    totalOfAreasZ = maxRight;
                }
                // Rule 1 deletes an object whose bounding area is between 50% and 80% of the
                // top-derived area. Example: 30 x 25 = 750 against 1200 gives 0.625. A zero
                // reference area makes the ratio infinite or NaN, so the comparison fails and the
                // later rules are tried.
                if (((curArea/totalOfAreasX >= 0.5) && (curArea/totalOfAreasX <= 0.8)))
                {
                    // Deletes the object because it must be inside the global TOP
                    XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                } // Delete object because of area
                else if ((curArea/totalOfAreasZ >= 0.3) && (curArea/totalOfAreasZ <= 0.7))
                {
                    // It should not have any height on this view
                    var curHeights = heightsForARegion(curRegion);
                    // Rule 2 covers areas between 30% and 70% of the view's biggest area. Such an
                    // object is deleted only when its relative height, entry 1 of
                    // heightsForARegion, is negative or it contains no children. Example: area 400
                    // against a biggest area of 1000 gives 0.4.
                    if (convertToDouble(curHeights[1]) < 0 || Main.containedElements00[iLoop, 0] == 0)
                        XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                } // Delete object because of max area
                else if (curCount <= 2)
                {
                    // Rule 3 applies only in views with at most two counted objects. A childless
                    // object whose area equals the biggest of its view and is at most 20% of the
                    // top-derived area is deleted outright.
                    if ((curArea == totalOfAreasZ) && (Main.containedElements00[iLoop, 0] == 0) &&
                        (curArea/totalOfAreasX <= 0.2)) // No children, small
                    {
                        XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                    }
                    else if ((Main.containedElements00[iLoop, 0] == 0) && // No children, bundle
                             (curArea/totalOfAreasX > 0.2))
                    {
                        // deletes all objects that don't form a shape itself
                        var closedIsValid = true;
                        // Larger childless objects survive only if their contour closes. Circles
                        // were skipped earlier, so every object that is not an arcs bundle takes
                        // the straights check.
                        if (XML.XMLObjects.Main.tempObject[tempVar].objectType2 == XMLObjectType2.arcsbundle)
                            closedIsValid = XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle(tempVar, false, false);
                        else if (XML.XMLObjects.Main.tempObject[tempVar].objectType2 != XMLObjectType2.circle)
                            closedIsValid = XML.ObjectImprovements.ClosedContour.contourIsClosed_straightsBundle(tempVar, false);
                        if (!closedIsValid)
                        {
                            // unmatchedPointsCount is read from the contour check that just ran.
                            // With two or fewer unmatched points, the object is deleted only when
                            // its relative height is 0; with more, it is deleted unconditionally.
                            if (XML.ObjectImprovements.ClosedContour.unmatchedPointsCount <= 2)
                            {
                                var curHeights = heightsForARegion(curRegion);
                                if (convertToDouble(curHeights[1]) == 0)
                                    XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                            } // small object
                            else
                            {
                                XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                            } // wrong object not match
                        } // if (closedIsValid != true)
                    }
                } // only 2, mix cases
            }

            Main.checkIfUpdateGlobal(tempVar);
        }

        /// <summary>
        /// Deletes tall, narrow side objects in crowded views. A non-circle front, back, left or
        /// right object qualifies for testing when it has at least four elements of the first
        /// counted kind. Each one is compared with a top-derived area and with the largest stored
        /// height of its side, under two rules that both require the object to be tall relative to
        /// that height.
        /// </summary>
        private static void wrongNonTopBundles(int tempVar)
        {
            var tempVar2 = tempVar + 1;
            // Unlike overDeletingNonTop, the second slot is restarted here only when it has not
            // been created yet.
            if (XML.XMLObjects.Main.tempObject[tempVar2] == null) XML.Running.Current_OBJECT.restart(tempVar2);
            for (var iLoop = 1; iLoop <= XML.XMLObjects.Main.curFile_XML.object2Count; iLoop++)
            {
                var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[iLoop];
                if (curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion]) continue;
                if (XML.XMLObjects.Main.curFile_XML.objectType2[iLoop] == XMLObjectType2.circle) continue;
                XML.XMLObjects.Functions.fromObjectToValues(iLoop, false, tempVar);
                var validElements = XML.XMLObjects.Functions.validElementsInObject2(tempVar,
                                     XML.XMLObjects.Main.curFile_XML.objectType2[iLoop]);
                if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.top ||
                    XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.bottom || validElements[1] < 4)
                    continue;
                var curHeights = heightsForARegion(curRegion);
                var curH = convertToDouble(curHeights[1]);
                // maxION is the largest stored height of the front side, switched to the left side
                // for left/right objects. topZ is the absolute stored TOP height times the top
                // span along the view's horizontal axis: the Y span for left/right and the X span
                // for front/back.
                var maxION = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_FRONT;
                var topZ = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP);
                if ((XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.left) ||
                    (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.right))
                {
                    maxION = XML.XMLObjects.Main.curFile_XML.maxStoredHeight_LEFT;
                    topZ *= Math.Abs(XML.XMLObjects.Main.curFile_XML.maxY_TOP - XML.XMLObjects.Main.curFile_XML.minY_TOP);
                }
                else topZ *= Math.Abs(XML.XMLObjects.Main.curFile_XML.maxX_TOP - XML.XMLObjects.Main.curFile_XML.minX_TOP);
                // curComp is the object's bounding-box area, using maxMin[1..2] in X and
                // maxMin[3..4] in Y.
                var curComp = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] -
                                    XML.XMLObjects.Main.tempObject[tempVar].maxMin[1])*
                              Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] -
                                       XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                biggestAreaPerViewType(new[] {XML.XMLObjects.Main.tempObject[tempVar].viewType},
                    new[] {XMLObjectType2.arcsbundle, XMLObjectType2.straightsbundle, XMLObjectType2.polygon},
                    tempVar2);
                // Criteria to delete object only for a bundle object
                if ((curComp/topZ <= 0.6) && (Math.Abs(curH)/Math.Abs(maxION) >= 0.4) &&
                    (totValidObjects(new[] {XML.XMLObjects.Main.tempObject[tempVar].viewType},
                         new[] {XMLObjectType2.arcsbundle, XMLObjectType2.circle, XMLObjectType2.straightsbundle,
                             XMLObjectType2.polygon}, tempVar2) >= 5))
                {
                    // This is reached when curComp is at most 60% of topZ, the relative height is
                    // at least 40% of maxION, and the view has at least five counted objects.
                    // Example: topZ 2000, curComp 1000, height 20 against 40, and six objects all
                    // pass. Objects with fewer than five children are then deleted, as are arcs
                    // bundles with at most 30 elements in all.
                    var shouldDelete = false;
                    if (Main.containedElements00[iLoop, 0] < 5)
                        shouldDelete = true;
                    else
                    {
                        if ((XML.XMLObjects.Main.tempObject[tempVar].objectType2 == XMLObjectType2.arcsbundle) &&
                            ((validElements[1] + validElements[2] + validElements[3]) <= 30))
                            shouldDelete = true;
                    } // Contained test
                    if (shouldDelete)
                    {
                        XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                        // continue stops a deleted object from being tested again by the second
                        // rule.
                        continue;
                    }
                }
                // Rule 2 ignores the view's object count. It needs at most 25% of topZ, at least
                // 75% of maxION and seven or more elements in total. Example: curComp 400 against
                // 2000 gives 0.2 and height 30 against 40 gives 0.75; with 8 elements the object
                // is deleted.
                if ((curComp/topZ <= 0.25) && (Math.Abs(curH)/Math.Abs(maxION) >= 0.75) &&
                    ((validElements[1] + validElements[2] + validElements[3]) >= 7))
                {
                    XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                }
            }

            Main.checkIfUpdateGlobal(tempVar);
        }

        /// <summary>
        /// Rebuilds the main TOP object from a side view whose circles lie outside the top frame.
        /// Three things must hold: every item inside the largest top object shares one height, the
        /// outside count is judged similar to the circle count, and each outside circle has
        /// coords[2] near 0. When they do, the children's heights are cleared and the top object is
        /// recreated with twice its relative height. Each outside circle is then recreated with
        /// coords[2] at half that height.
        /// </summary>
        private static bool nonTopModifyingMainHeight(viewType targetViewType, int tempVar)
        {
            var retVal = false;
            biggestAreaPerViewType(new[] {viewType.top},
                new[] {XMLObjectType2.arcsbundle, XMLObjectType2.circle, XMLObjectType2.polygon, XMLObjectType2.straightsbundle},
                tempVar);
            // The largest top object of any of the four types is read from curTempIndex; its
            // relative height is entry 1 of heightsForARegion.
            var nonTopIndex = Common.Start.curItem_Global.curTempIndex;
            var nonTopRegion = XML.XMLObjects.Main.curFile_XML.object2Region[nonTopIndex];
            var nonTopType = XML.XMLObjects.Main.curFile_XML.objectType2[nonTopIndex];
            var curHeights = heightsForARegion(nonTopRegion);
            var curH = convertToDouble(curHeights[1]);
            // Nothing changes unless every item contained in that object has the same height at
            // tolerance 0.99.
            if (!allContainedItemsSameHeight(nonTopIndex, 0, 0.99, tempVar, true)) return false;
            var parallelViewType = getParallelViewType(targetViewType);
            var concentricCount = 0;
            var outsideViewCount = 0;
            // outsideIndices is 1-based with room for four entries. The loop stops after the
            // fourth outside circle, and that also stops the circle count.
            var outsideIndices = new int[5];
            var totalElements = XML.XMLObjects.Main.curFile_XML.object2Count;
            for (var iLoop = 1; iLoop <= totalElements; iLoop++)
            {
                var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[iLoop];
                if (curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion]) continue;
                if (XML.XMLObjects.Main.curFile_XML.objectType2[iLoop] != XMLObjectType2.circle) continue;
                XML.XMLObjects.Functions.fromObjectToValues(iLoop, false, tempVar);
                if ((XML.XMLObjects.Main.tempObject[tempVar].viewType != targetViewType) &&
                    (XML.XMLObjects.Main.tempObject[tempVar].viewType != parallelViewType)) continue;
                // Every circle of the target view or its paired view is counted, whether or not it
                // lies outside.
                concentricCount++;
                if (Functions.objectOutsideViewTypeFrame(tempVar, targetViewType,
                    XML.XMLObjects.Main.tempObject[tempVar].maxMin, false, false, nonTopIndex))
                {
                    outsideViewCount++;
                    outsideIndices[outsideViewCount] = iLoop;
                    if (outsideViewCount >= 4) break;
                }
            }
            // Proceeds when at least one circle is outside and the outside count is judged similar
            // to the total at 0.99, for example 4 outside of 4 counted.
            if ((outsideViewCount > 0) &&
                comparingSimilarVals(Convert.ToDouble(outsideViewCount), Convert.ToDouble(concentricCount), 0.99))
            {
                // Final check
                var proceedReplace = true;
                for (var iLoop = 1; iLoop <= outsideViewCount; iLoop++)
                {
                    var curOutside = outsideIndices[iLoop];
                    XML.XMLObjects.Functions.fromObjectToValues(curOutside, false, tempVar);
                    // Any outside circle whose coords[2] is not judged similar to 0 cancels the
                    // rebuild.
                    if (comparingSimilarVals(XML.XMLObjects.Main.tempObject[tempVar].coords[2], 0, 0.99)) continue;
                    proceedReplace = false;
                    break;
                }
                if (proceedReplace)
                {
                    // Removing heights from all the circles
                    if (Main.containedElements00[nonTopIndex, 0] > 0)
                    {
                        // Every valid child of the top object loses both its absolute and relative
                        // height before the object is replaced.
                        for (var iLoop = 1; iLoop <= Main.containedElements00[nonTopIndex, 0]; iLoop++)
                        {
                            var curChild = Main.containedElements00[nonTopIndex, iLoop];
                            var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[curChild];
                            if (curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion]) continue;
                            modifyXMLHeight(curRegion, 0, 0, true, viewType.undefined);
                        }
                    }
                    // The top object is reloaded into the slot because the loops above overwrote
                    // it. Its region is then deleted, and quickObjectCreation builds a top object
                    // of the same type from that slot with heights 0 and newHeight.
                    XML.XMLObjects.Functions.fromObjectToValues(nonTopIndex, false, tempVar);
                    // Example: a relative height of -12.5 gives a new height of 25, rounded to six
                    // decimals.
                    var newHeight = Math.Round(2.0*Math.Abs(curH), 6);
                    XML.XMLObjects.Functions.deleteXMLObject(nonTopRegion);
                    XML.XMLObjects.Main.quickObjectCreation(nonTopType, viewType.top,
                        new[] {"0", convertDoubleToString(newHeight)}, tempVar);
                    for (var iLoop = 1; iLoop <= outsideViewCount; iLoop++)
                    {
                        var curOutside = outsideIndices[iLoop];
                        var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[curOutside];
                        if (curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion]) continue;
                        XML.XMLObjects.Functions.fromObjectToValues(curOutside, false, tempVar);
                        heightsForARegion(curRegion);
                        // Each outside circle is rebuilt in its own view with heights 0 and 0 and
                        // with coords[2] at half the new height, which is 12.5 in the example
                        // above.
                        XML.XMLObjects.Main.tempObject[tempVar].coords[2] = Math.Round(newHeight/2, 6);
                        XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                        XML.XMLObjects.Main.quickObjectCreation(XML.XMLObjects.Main.tempObject[tempVar].objectType2,
                            XML.XMLObjects.Main.tempObject[tempVar].viewType, new[] {"0", "0"}, tempVar);
                    }
                    // Globals are refreshed before the side heights are recomputed against the new
                    // TOP.
                    Main.updateGlobalVariables(tempVar, 2);
                    updateNonTopHeights(tempVar);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Deletes small objects in sparse side views. An object qualifies when its bounding area
        /// is at most 200 and its view has at most five counted objects. Such an object is deleted
        /// unless it is a circle kept by one of the circle rules.
        /// </summary>
        private static void deleteSmallNonTopObjects(int tempVar)
        {
            var totalObjects = XML.XMLObjects.Main.curFile_XML.object2Count;
            var tempVar2 = tempVar + 1;
            for (var iLoop = 1; iLoop <= totalObjects; iLoop++)
            {
                var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[iLoop];
                if (curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion]) continue;
                XML.XMLObjects.Functions.fromObjectToValues(iLoop, false, tempVar);
                if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.top ||
                    XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.bottom)
                    continue;
                var totalNonTopObjects = totValidObjects(new[] {XML.XMLObjects.Main.tempObject[tempVar].viewType},
                    new[] {XMLObjectType2.circle, XMLObjectType2.arcsbundle, XMLObjectType2.polygon,
                        XMLObjectType2.straightsbundle}, tempVar + 1);
                // Views with more than five objects are left alone. The count uses the second
                // slot, so the loaded object is not overwritten.
                if (totalNonTopObjects > 5) continue;
                var curArea = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] -
                                   XML.XMLObjects.Main.tempObject[tempVar].maxMin[1])*
                              Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] -
                                       XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                // Example: 10 x 15 = 150 qualifies for deletion, while 15 x 15 = 225 is kept.
                if (curArea > 200.0) continue;
                // Non-circles that reach this point are deleted unconditionally.
                var delElement = true;
                if (XML.XMLObjects.Main.tempObject[tempVar].objectType2 == XMLObjectType2.circle)
                {
                    // A circle whose coords[3] is at least 70% of its view's averRadius value is
                    // kept. Example: an averRadius of 5 sets the bar at 3.5.
                    var curDiameter = XML.XMLObjects.Main.curFile_XML.averRadius_TOP;
                    if ((XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.front) ||
                        (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.back))
                        curDiameter = XML.XMLObjects.Main.curFile_XML.averRadius_FRONT;
                    else if ((XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.left) ||
                             (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.right))
                        curDiameter = XML.XMLObjects.Main.curFile_XML.averRadius_LEFT;
                    if (XML.XMLObjects.Main.tempObject[tempVar].coords[3] >= 0.7*curDiameter) continue;
                    var parallelTotalObjects = totValidObjects(new[] {XML.XMLObjects.Main.tempObject[tempVar].viewType},
                        new[] {XMLObjectType2.circle}, tempVar2);
                    // Circles are also kept when their view has at most two circles, or when every
                    // counted object of the view is a circle.
                    if (parallelTotalObjects <= 2) delElement = false;
                    else
                    {
                        if (totalNonTopObjects == parallelTotalObjects)
                            delElement = false;
                    } // circles only
                    // A circle inside another circle is kept as well when circlesAreConcentric,
                    // called with 50, returns a positive value for the pair.
                    if ((Main.objectContainingIt00[iLoop] > 0) &&
                        (XML.XMLObjects.Main.curFile_XML.objectType2[Main.objectContainingIt00[iLoop]] ==
                         XMLObjectType2.circle))
                    {
                        var parentIndex = Main.objectContainingIt00[iLoop];
                        if (circlesAreConcentric(iLoop, parentIndex, 50, tempVar) > 0) delElement = false;
                    } // concentric circles
                } // small circles
                if (delElement) XML.XMLObjects.Functions.deleteXMLObject(curRegion);
            }

            Main.checkIfUpdateGlobal(tempVar);
        }

        /// <summary>
        /// Detects whether the front or left group lies outside its view frame. If so, it works out
        /// X/Y shifts, trims them, and moves each affected object; objects that still cannot fit
        /// may be deleted. Afterwards the front and left frames in curFile_XML are moved by the
        /// same shifts. Returns true only when at least one object was moved.
        /// </summary>
        private static bool relocateNonTopElements(int tempVar)
        {
            var retVal = false;

            // Relocation of non-top elements
            Functions.smallNonTopRemoval(tempVar);
            Main.checkIfUpdateGlobal(tempVar);
            Functions.calculateMaxMinAvailableNonTOP(tempVar);
            // The shift and movement state shared through Main is cleared first, so that only
            // values produced in this pass are read afterwards.
            Main.moving_FRONT = false;
            Main.moving_LEFT = false;
            Main.increaseX_FRONT = 0;
            Main.increaseY_FRONT = 0;
            Main.increaseX_LEFT = 0;
            Main.increaseY_LEFT = 0;
            // Frames are 1-based arrays: [1] min X, [2] max X, [3] min Y, [4] max Y, with slot 0
            // unused. The back view is tested against the front frame only when the front test
            // finds nothing.
            var shouldCorrect =
                Functions.objectOutsideViewTypeFrame(tempVar, viewType.front,
                    new[] {0.0, XML.XMLObjects.Main.curFile_XML.minX_FRONT, XML.XMLObjects.Main.curFile_XML.maxX_FRONT,
                        XML.XMLObjects.Main.curFile_XML.minY_FRONT, XML.XMLObjects.Main.curFile_XML.maxY_FRONT},
                    true, true, 0);
            if (!shouldCorrect)
            {
                shouldCorrect = Functions.objectOutsideViewTypeFrame(tempVar, viewType.back,
                    new[] {
                        0.0, XML.XMLObjects.Main.curFile_XML.minX_FRONT, XML.XMLObjects.Main.curFile_XML.maxX_FRONT,
                        XML.XMLObjects.Main.curFile_XML.minY_FRONT, XML.XMLObjects.Main.curFile_XML.maxY_FRONT}, true,
                    true, 0);
            }
            if (shouldCorrect)
            {
                shouldCorrect = true;
                // The view is treated as not needing correction when its Y shift is near 1111 or 0
                // and its X shift is near plus or minus 1111 or 0. Any other combination sets
                // retVal.
                if ((comparingSimilarVals(Main.increaseY_FRONT, 1111, 0.99)) ||
                    (comparingSimilarVals(Main.increaseY_FRONT, 0, 0.99)))
                {
                    if ((comparingSimilarVals(Math.Abs(Main.increaseX_FRONT), 1111, 0.99)) ||
                        (comparingSimilarVals(Main.increaseX_FRONT, 0, 0.99)))
                    {
                        shouldCorrect = false;
                    } // There are not according similar values
                }
                if (shouldCorrect) retVal = true;
            }
            shouldCorrect =
                Functions.objectOutsideViewTypeFrame(tempVar, viewType.left,
                    new[] {
                        0.0, XML.XMLObjects.Main.curFile_XML.minX_LEFT, XML.XMLObjects.Main.curFile_XML.maxX_LEFT,
                        XML.XMLObjects.Main.curFile_XML.minY_LEFT, XML.XMLObjects.Main.curFile_XML.maxY_LEFT}, true,
                    true, 0);
            if (!shouldCorrect)
            {
                shouldCorrect = Functions.objectOutsideViewTypeFrame(tempVar, viewType.right,
                    new[] {0.0, XML.XMLObjects.Main.curFile_XML.minX_LEFT, XML.XMLObjects.Main.curFile_XML.maxX_LEFT,
                        XML.XMLObjects.Main.curFile_XML.minY_LEFT, XML.XMLObjects.Main.curFile_XML.maxY_LEFT}, true,
                    true, 0);
            }
            if (shouldCorrect)
            {
                shouldCorrect = true;
                if ((comparingSimilarVals(Main.increaseY_LEFT, 1111, 0.99)) ||
                    (comparingSimilarVals(Main.increaseY_LEFT, 0, 0.99)))
                {
                    if ((comparingSimilarVals(Math.Abs(Main.increaseX_LEFT), 1111, 0.99)) ||
                        (comparingSimilarVals(Main.increaseX_LEFT, 0, 0.99)))
                    {
                        shouldCorrect = false;
                    } // There are not according similar values
                }
                if (shouldCorrect) retVal = true;
            }

            // Relocation work
            if (retVal)
            {
                // Check whether there is an empty corner in axial views
                var totArea_FRONT = Math.Abs(Main.maxMin_FRONT[2] - Main.maxMin_FRONT[1])*
                                    Math.Abs(Main.maxMin_FRONT[4] - Main.maxMin_FRONT[3]);
                // Together with totArea_FRONT above, these are the frame areas of the front and
                // left views. They are used to judge whether a single object dominates its frame.
                var totArea_LEFT = Math.Abs(Main.maxMin_LEFT[2] - Main.maxMin_LEFT[1])*
                                   Math.Abs(Main.maxMin_LEFT[4] - Main.maxMin_LEFT[3]);
                var maxArea_FRONT = biggestAreaPerViewType(new[] {viewType.front},
                    new[] {XMLObjectType2.arcsbundle, XMLObjectType2.circle, XMLObjectType2.polygon,
                        XMLObjectType2.straightsbundle}, tempVar);
                var maxArea_LEFT = biggestAreaPerViewType(new[] {viewType.left},
                    new[] {XMLObjectType2.arcsbundle, XMLObjectType2.circle, XMLObjectType2.polygon,
                        XMLObjectType2.straightsbundle}, tempVar);
                var total_FRONT = totValidObjects(new[] {viewType.front},
                    new[] {XMLObjectType2.arcsbundle, XMLObjectType2.circle, XMLObjectType2.polygon,
                        XMLObjectType2.straightsbundle}, tempVar);
                var total_FRONT2 = totValidObjects(new[] {viewType.front},
                    new[] {XMLObjectType2.arcsbundle, XMLObjectType2.circle, XMLObjectType2.polygon,
                        XMLObjectType2.straightsbundle}, tempVar);
                var total_LEFT = totValidObjects(new[] {viewType.left},
                    new[] {XMLObjectType2.arcsbundle, XMLObjectType2.circle, XMLObjectType2.polygon,
                        XMLObjectType2.straightsbundle}, tempVar);
                var total_LEFT2 = totValidObjects(new[] {viewType.left},
                    new[] {XMLObjectType2.arcsbundle, XMLObjectType2.circle, XMLObjectType2.polygon,
                        XMLObjectType2.straightsbundle}, tempVar);
                double concentric_X_FRONT = 0;
                double concentric_X_LEFT = 0;
                // When the front X and Y shifts are judged similar, allCirclesAreConcentric is
                // asked for a value. A positive result replaces the X shift below.
                if ((total_FRONT == total_FRONT2) && comparingSimilarVals(Main.increaseX_FRONT, Main.increaseY_FRONT, 0.99))
                {
                    concentric_X_FRONT = Functions.allCirclesAreConcentric(viewType.front, true, tempVar);
                }
                if ((total_LEFT == total_LEFT2) && comparingSimilarVals(Main.increaseX_LEFT, Main.increaseY_LEFT, 0.99))
                {
                    concentric_X_LEFT = Functions.allCirclesAreConcentric(viewType.left, true, tempVar);
                }
                if (concentric_X_FRONT > 0)
                {
                    // For front, the new X shift is half the frame width minus half the returned
                    // value, keeping the sign of the old shift. Example: width 100 and value 20
                    // give 40, or -40 if the old shift was negative.
                    var newX = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxX_FRONT -
                                    XML.XMLObjects.Main.curFile_XML.minX_FRONT)/2 - concentric_X_FRONT/2;
                    // With slot 0 the value is dropped, and the area rule below decides instead.
                    if (tempVar > 0)
                    {
                        var factorX = 1;
                        if (Main.increaseX_FRONT < 0) factorX = -1;
                        Main.increaseX_FRONT = factorX*newX;
                    }
                    else concentric_X_FRONT = 0;
                } // concentric_X is greater than zero
                if (concentric_X_FRONT == 0)
                {
                    // correction_FRONT becomes false when the biggest front object covers at least
                    // 75% of the frame, for example 900 of 1000. The flag seeds the secure
                    // relocation mode for each front or back object below.
                    if ((maxArea_FRONT > 0) && (totArea_FRONT > 0) && (maxArea_FRONT/
                                                                      totArea_FRONT >=
                                                                      0.75))
                        // The biggest area is at least 75% of the total area
                        Main.correction_FRONT = false;
                    else Main.correction_FRONT = true;
                }
                if (concentric_X_LEFT > 0)
                {
                    // For left, the whole returned value is subtracted rather than half: width 80
                    // and value 20 give 20.
                    var newX = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxX_LEFT -
                                    XML.XMLObjects.Main.curFile_XML.minX_LEFT)/2 - concentric_X_LEFT;
                    if (tempVar > 0)
                    {
                        var factorX = 1;
                        if (Main.increaseX_LEFT < 0) factorX = -1;
                        Main.increaseX_LEFT = factorX*newX;
                    }
                    else concentric_X_LEFT = 0;
                } // concentric_X is greater than zero
                if (concentric_X_LEFT == 0)
                {
                    if ((maxArea_LEFT > 0) && (totArea_LEFT > 0) && (maxArea_LEFT/
                                                                    totArea_LEFT >=
                                                                    0.75))
                        // The biggest area is at least 75% of the total area
                        Main.correction_LEFT = false;
                    else Main.correction_LEFT = true;
                }
                // Either pair of shifts may be reset to 0 when only a few circles lie outside
                // their frame.
                checkXYVariationOK(viewType.left, tempVar);
                checkXYVariationOK(viewType.front, tempVar);
                // Now does the relocation
                var fixedRanges = false;
                var relocateTop = false;
                var relocateLeft = false;
                var correctXY_FRONT = new[] {false, false, false};
                var correctXY_LEFT = new[] {false, false, false};
                // Slot 1 flags an X shift and slot 2 a Y shift. nonTopVariation_NEW may clear
                // these flags and overwrite the shifts with top-derived spans.
                if (Main.increaseX_FRONT != 0) correctXY_FRONT[1] = true;
                if (Main.increaseY_FRONT != 0) correctXY_FRONT[2] = true;
                if (Main.increaseX_LEFT != 0) correctXY_LEFT[1] = true;
                if (Main.increaseY_LEFT != 0) correctXY_LEFT[2] = true;
                nonTopVariation_NEW(correctXY_FRONT, correctXY_LEFT, tempVar);
                var secureRelocate = false;
                var totalFiles = XML.XMLObjects.Main.curFile_XML.object2Count;
                for (var iLoop = 1; iLoop <= totalFiles; iLoop++)
                {
                    var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[iLoop];
                    if (curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion]) continue;
                    XML.XMLObjects.Functions.fromObjectToValues(iLoop, false, tempVar);
                    double[] curViewTypePlane = null;
                    double curX = 0;
                    double curY = 0;
                    // Get the proper viewType
                    if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.front ||
                        XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.back)
                    {
                        curViewTypePlane = Main.maxMin_FRONT;
                        curX = Main.increaseX_FRONT;
                        curY = Main.increaseY_FRONT;
                        // secureRelocate starts again from the view's correction flag for each
                        // object, so a choice made for one object does not carry over to the next.
                        secureRelocate = Main.correction_FRONT;
                    }
                    else if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.left ||
                             XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.right)
                    {
                        curViewTypePlane = Main.maxMin_LEFT;
                        curX = Main.increaseX_LEFT;
                        curY = Main.increaseY_LEFT;
                        secureRelocate = Main.correction_LEFT;
                    }
                    else continue;
                    // If it's still outside, should be deleted
                    bool deletePosition;
                    // The bounds are shifted by the pending offsets before the frame test, so the
                    // test judges where the object would end up. The paired view's frame is tried
                    // when the object's own view finds nothing.
                    var movingRegion = XML.XMLObjects.Main.tempObject[tempVar].maxMin;
                    movingRegion[1] = XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] + curX;
                    movingRegion[2] = XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] + curX;
                    movingRegion[3] = XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] + curY;
                    movingRegion[4] = XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] + curY;
                    deletePosition =
                        Functions.objectOutsideViewTypeFrame(tempVar, XML.XMLObjects.Main.tempObject[tempVar].viewType,
                            movingRegion,
                            false, false, 0);
                    if (!deletePosition)
                        deletePosition =
                            Functions.objectOutsideViewTypeFrame(tempVar,
                                getParallelViewType(XML.XMLObjects.Main.tempObject[tempVar].viewType),
                                movingRegion, false, false, 0);
                    if (deletePosition)
                    {
                        var curArea = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] -
                                           XML.XMLObjects.Main.tempObject[tempVar].maxMin[1])*
                                      Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] -
                                               XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                        var curCompArea = Math.Abs(curViewTypePlane[2] - curViewTypePlane[1])*
                                          Math.Abs(curViewTypePlane[4] - curViewTypePlane[3]);
                        // An object that would still lie outside is deleted unless its bounding
                        // area is at least 75% of the frame area, for example 800 of 1000. A kept
                        // object is not moved.
                        if (curArea/curCompArea >= 0.75) continue;
                        XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                        continue;
                    } // it cannot be fitted
                    // Objects move only when at least one shift is non-zero.
                    if ((curX != 0) || (curY != 0))
                    {
                        if (secureRelocate)
                        {
                            secureRelocate = false;
                            // Secure mode survives only if one bound of the object is judged
                            // similar to the matching frame bound at 0.985, meaning the object
                            // lies on a frame edge. It must also stay inside after a 1% inset of
                            // the shift.
                            for (var jLoop = 1; jLoop <= 4; jLoop++)
                            {
                                if (comparingSimilarVals(XML.XMLObjects.Main.tempObject[tempVar].maxMin[jLoop],
                                                         curViewTypePlane[jLoop], 0.985))
                                {
                                    secureRelocate = true;
                                    break;
                                }
                            }
                            if (secureRelocate)
                            {
                                var changedPlane = XML.XMLObjects.Main.tempObject[tempVar].maxMin;
                                // changedPlane is the same array as maxMin, which already holds
                                // the shifted bounds; the 1% inset is applied to them.
                                changedPlane[1] = XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] + 0.01*curX;
                                changedPlane[2] = XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - 0.01*curX;
                                changedPlane[3] = XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] + 0.01*curY;
                                changedPlane[4] = XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - 0.01*curY;
                                deletePosition =
                                    Functions.objectOutsideViewTypeFrame(tempVar,
                                        XML.XMLObjects.Main.tempObject[tempVar].viewType, changedPlane, false,
                                        false, 0);
                                if (!deletePosition)
                                    deletePosition =
                                        Functions.objectOutsideViewTypeFrame(tempVar,
                                            getParallelViewType(XML.XMLObjects.Main.tempObject[tempVar].viewType),
                                            changedPlane, false, false, 0);
                                if (deletePosition) secureRelocate = false;
                            }
                        } // Secure relocation forced movement
                        // The second slot is passed so that the move does not disturb the object
                        // loaded in slot tempVar.
                        Functions.relocateObjectsInView(iLoop, curX, curY, tempVar + 1, secureRelocate, curViewTypePlane);
                        fixedRanges = true;
                        if ((XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.front) ||
                            (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.back))
                        {
                            Main.moving_FRONT = true;
                            relocateTop = true;
                        } // Main.FRONT
                        else if ((XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.left) ||
                                 (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.right))
                        {
                            Main.moving_LEFT = true;
                            relocateLeft = true;
                        } // Main.LEFT
                    } // moving is valid
                }
                // Frames are moved once, after the loop, by the full shifts of each view that had
                // at least one object moved; relocateTop tracks the front group. Example:
                // minX_FRONT 10 with increaseX_FRONT 40 becomes 50.
                if (fixedRanges)
                {
                    if (relocateTop)
                    {
                        XML.XMLObjects.Main.curFile_XML.minX_FRONT = XML.XMLObjects.Main.curFile_XML.minX_FRONT + Main.increaseX_FRONT;
                        XML.XMLObjects.Main.curFile_XML.maxX_FRONT = XML.XMLObjects.Main.curFile_XML.maxX_FRONT + Main.increaseX_FRONT;
                        XML.XMLObjects.Main.curFile_XML.minY_FRONT = XML.XMLObjects.Main.curFile_XML.minY_FRONT + Main.increaseY_FRONT;
                        XML.XMLObjects.Main.curFile_XML.maxY_FRONT = XML.XMLObjects.Main.curFile_XML.maxY_FRONT + Main.increaseY_FRONT;
                    } // relocateTop is true
                    if (relocateLeft)
                    {
                        XML.XMLObjects.Main.curFile_XML.minX_LEFT = XML.XMLObjects.Main.curFile_XML.minX_LEFT + Main.increaseX_LEFT;
                        XML.XMLObjects.Main.curFile_XML.maxX_LEFT = XML.XMLObjects.Main.curFile_XML.maxX_LEFT + Main.increaseX_LEFT;
                        XML.XMLObjects.Main.curFile_XML.minY_LEFT = XML.XMLObjects.Main.curFile_XML.minY_LEFT + Main.increaseY_LEFT;
                        XML.XMLObjects.Main.curFile_XML.maxY_LEFT = XML.XMLObjects.Main.curFile_XML.maxY_LEFT + Main.increaseY_LEFT;
                    } // relocateLeft is true
                } // fixedRanges is true
                retVal = fixedRanges;
            }
            Main.checkIfUpdateGlobal(tempVar);

            return retVal;
        }

        /// <summary>
        /// Clears a view's shifts when the only objects outside its frame are at most two circles,
        /// making up at most 25% of the objects of the view and its paired view. A view is not
        /// checked at all when each of its X and Y shifts is 0 or plus or minus 1111.
        /// </summary>
        private static void checkXYVariationOK(viewType curViewType, int tempVar)
        {
            var shouldCheck = false;
            if ((curViewType == viewType.front) || (curViewType == viewType.back))
            {
                if (((Math.Abs(Main.increaseX_FRONT) != 1111) && (Math.Abs(Main.increaseX_FRONT) != 0)) ||
                    ((Math.Abs(Main.increaseY_FRONT) != 1111) && (Math.Abs(Main.increaseY_FRONT) != 0)))
                    shouldCheck = true;
            }
            else if ((curViewType == viewType.left) || (curViewType == viewType.right))
            {
                if (((Math.Abs(Main.increaseX_LEFT) != 1111) && (Math.Abs(Main.increaseX_LEFT) != 0)) ||
                    ((Math.Abs(Main.increaseY_LEFT) != 1111) && (Math.Abs(Main.increaseY_LEFT) != 0)))
                    shouldCheck = true;
            }
            if (!shouldCheck) return;
            var curWrongElements = 0;
            var curViewElements = 0;
            var totalFiles = XML.XMLObjects.Main.curFile_XML.object2Count;
            var isOnlyCircles = true;
            for (var iLoop = 1; iLoop <= totalFiles; iLoop++)
            {
                var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[iLoop];
                if (curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion]) continue;
                XML.XMLObjects.Functions.fromObjectToValues(iLoop, false, tempVar);
                if ((XML.XMLObjects.Main.tempObject[tempVar].viewType != curViewType) &&
                    (XML.XMLObjects.Main.tempObject[tempVar].viewType != getParallelViewType(curViewType))) continue;
                curViewElements++;
                var isInside = false;
                var curFrame = Main.maxMin_FRONT;
                if ((curViewType == viewType.left) || (curViewType == viewType.right)) curFrame = Main.maxMin_LEFT;
                // Containment is tested against the frame of the checked view. Example:
                // one circle out of five is 0.2, so the shift is reset.
                if ((curFrame[1] <= XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]) &&
                    (curFrame[2] >= XML.XMLObjects.Main.tempObject[tempVar].maxMin[2]) &&
                    (curFrame[3] <= XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]) &&
                    (curFrame[4] >= XML.XMLObjects.Main.tempObject[tempVar].maxMin[4]))
                    isInside = true;
                if (isInside) continue;
                curWrongElements++;
                if (XML.XMLObjects.Main.curFile_XML.objectType2[iLoop] != XMLObjectType2.circle) isOnlyCircles = false;
            }
            // Example: 2 circles outside of 10 gives 0.2 and the shifts are reset, while 2 of 6
            // gives 0.33 and they stay. No outside object at all gives 0 and also resets them. A
            // view with no objects gives NaN, so the test fails.
            if (isOnlyCircles && (curWrongElements <= 2) &&
                (Convert.ToDouble(curWrongElements)/Convert.ToDouble(curViewElements) <= 0.25))
            {
                // Resets the current correction according XY variation
                if ((curViewType == viewType.front) || (curViewType == viewType.back))
                {
                    Main.increaseX_FRONT = 0;
                    Main.increaseY_FRONT = 0;
                }
                else if ((curViewType == viewType.left) || (curViewType == viewType.right))
                {
                    Main.increaseX_LEFT = 0;
                    Main.increaseY_LEFT = 0;
                }
            } // ratio OK so just Circles are outside
        }

        /// <summary>
        /// For STEP input, moves left-view objects whose face height data match one fixed pattern
        /// into the paired view. They are placed at that view's absolute height with a negative
        /// relative height.
        /// </summary>
        private static void checkIfMoveToParallel(int tempVar)
        {
            if (Common.Start.curFile_Global.inputType != Common.Variables.inputType.STEP) return;
            var totalObjects = XML.XMLObjects.Main.curFile_XML.object2Count;
            for (var iLoop = 1; iLoop <= totalObjects; iLoop++)
            {
                var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[iLoop];
                if (curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion]) continue;
                XML.XMLObjects.Functions.fromObjectToValues(iLoop, false, tempVar);
                // Front objects pass this filter, but the pattern below requires the left view.
                if ((XML.XMLObjects.Main.tempObject[tempVar].viewType != viewType.front) &&
                    (XML.XMLObjects.Main.tempObject[tempVar].viewType != viewType.left)) continue;
                // The object's advanced face is selected before heights_viewType_main runs; the
                // results are then read from heights_vals1, heights_vals2 and heights_vals3.
                STEP.Main.curFile_STEP.curAdvancedFace = STEP.Main.curFile_STEP.object2AdvancedFace[iLoop];
                STEP.Heights.heights_viewType_main();
                var finalCond = false;
                // heights_vals1[3] must be positive. heights_vals2 must convert to exactly 1, 0, 0
                // and heights_vals3 to 0, 0, -1. The leading-character checks reject strings that
                // start with a minus sign even when they convert to 0.
                if ((XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.left) &&
                    (STEP.Main.curFile_STEP.heights_vals1[3] > 0) &&
                    (convertToDouble(STEP.Main.curFile_STEP.heights_vals2[1]) == 1) &&
                    (convertToDouble(STEP.Main.curFile_STEP.heights_vals2[2]) == 0) &&
                    (convertToDouble(STEP.Main.curFile_STEP.heights_vals2[3]) == 0) &&
                    (STEP.Main.curFile_STEP.heights_vals2[1].Substring(0, 1) != "-") &&
                    (STEP.Main.curFile_STEP.heights_vals2[2].Substring(0, 1) != "-") &&
                    (STEP.Main.curFile_STEP.heights_vals2[3].Substring(0, 1) != "-") &&
                    (convertToDouble(STEP.Main.curFile_STEP.heights_vals3[1]) == 0) &&
                    (convertToDouble(STEP.Main.curFile_STEP.heights_vals3[2]) == 0) &&
                    (convertToDouble(STEP.Main.curFile_STEP.heights_vals3[3]) == -1) &&
                    (STEP.Main.curFile_STEP.heights_vals3[1].Substring(0, 1) != "-") &&
                    (STEP.Main.curFile_STEP.heights_vals3[2].Substring(0, 1) != "-"))
                    finalCond = true;
                if (!finalCond) continue;
                // Proceed to move it to the parallel position
                var parallelViewType = getParallelViewType(XML.XMLObjects.Main.tempObject[tempVar].viewType);
                // Example: a paired-view absolute height of 80 and a relative height of 12 give
                // heights 80 and -12.
                var newParallelPosition = calculateAbsHeight(parallelViewType);
                var curHeights = heightsForARegion(curRegion);
                var curH = -1*Math.Abs(convertToDouble(curHeights[1]));
                var newHeights = new[] {convertDoubleToString(newParallelPosition), convertDoubleToString(curH)};
                // The region is deleted, and an object of the same type is created in the paired
                // view from the loaded slot.
                XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                XML.XMLObjects.Main.quickObjectCreation(XML.XMLObjects.Main.tempObject[tempVar].objectType2,
                    parallelViewType, newHeights, tempVar);
            }
        }

        /// <summary>
        /// Scans front and left objects to decide, per axis, whether a group shift is allowed, and
        /// sets the shifts from the top extents when it is. The front X shift is the top X span,
        /// the left X shift is the top Y span, and both Y shifts are the absolute stored TOP
        /// height. The flag arrays are changed in place, so the caller sees any cleared flags.
        /// </summary>
        private static double nonTopVariation_NEW(bool[] toCorrect_FRONT, bool[] toCorrect_LEFT, int tempVar)
        {
            var retVal = 0.0;
            var wrongFRONT = new double[3];
            wrongFRONT[1] = -1111;
            wrongFRONT[2] = -1111;
            // Slot 1 is X, using maxMin[2], and slot 2 is Y, using maxMin[4]. For each axis, up to
            // two objects whose max bound is non-negative are recorded, with 1-based indices. A
            // third such object disables correction for that axis.
            var wrong_FRONT = new[] {0, 0, 0}; // no issues // max 2
            var wrongIndices_FRONT = new int[3, 3]; // index first position // max 2
            var totFRONT = 0;
            var wrongLEFT = new double[3];
            wrongLEFT[1] = -1111;
            wrongLEFT[2] = -1111;
            var wrong_LEFT = new[] {0, 0, 0};
            var wrongIndices_LEFT = new int[3, 3];
            var totLEFT = 0;
            var totFiles = XML.XMLObjects.Main.curFile_XML.object2Count;
            for (var iLoop = 1; iLoop <= totFiles; iLoop++)
            {
                var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[iLoop];
                // As in the other loops, region 0 or below is skipped.
                if (curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion]) continue;
                XML.XMLObjects.Functions.fromObjectToValues(iLoop, false, tempVar);
                // Back and right objects are neither counted nor tested.
                if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.front)
                {
                    totFRONT++;
                    if (toCorrect_FRONT[1])
                    {
                        // An object with max X below 0 lies wholly on the negative side.
                        // wrongFRONT[1] keeps the smallest absolute such max, with -1111 marking
                        // that none has been seen yet.
                        if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] < 0)
                        {
                            if (wrongFRONT[1] == -1111)
                                wrongFRONT[1] = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2]);
                            else
                            {
                                if (Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2]) < wrongFRONT[1])
                                    wrongFRONT[1] = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2]);
                            } // Replace the max var
                        } // Abs value
                        else
                        {
                            // Example: with three front objects whose max X is 0 or more, the
                            // first two are recorded and the third clears toCorrect_FRONT[1].
                            // Clearing the flag also stops further checks on that axis for later
                            // objects.
                            if (wrong_FRONT[1] < 2)
                            {
                                wrong_FRONT[1] = wrong_FRONT[1] + 1;
                                wrongIndices_FRONT[1, wrong_FRONT[1]] = iLoop;
                            }
                            else toCorrect_FRONT[1] = false;
                        } // Absolute values more dominant
                    } // toCorrect_FRONT(1).value
                    if (toCorrect_FRONT[2])
                    {
                        if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] < 0)
                        {
                            if (wrongFRONT[2] == -1111)
                                wrongFRONT[2] = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4]);
                            else
                            {
                                if (Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4]) < wrongFRONT[2])
                                    wrongFRONT[2] = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4]);
                            } // Replace the max var
                        } // Abs value
                        else
                        {
                            if (wrong_FRONT[2] < 2)
                            {
                                wrong_FRONT[2] = wrong_FRONT[2] + 1;
                                wrongIndices_FRONT[2, wrong_FRONT[2]] = iLoop;
                            }
                            else toCorrect_FRONT[2] = false;
                        } // Absolute values more dominant
                    } // toCorrect_FRONT(2).value
                } // front
                else if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.left)
                {
                    totLEFT++;
                    if (toCorrect_LEFT[1])
                    {
                        if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] < 0)
                        {
                            if (wrongLEFT[1] == -1111)
                                wrongLEFT[1] = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2]);
                            else
                            {
                                if (Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2]) < wrongLEFT[1])
                                    wrongLEFT[1] = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2]);
                            } // Replace the max var
                        } // Abs value
                        else
                        {
                            if (wrong_LEFT[1] < 2)
                            {
                                wrong_LEFT[1] = wrong_LEFT[1] + 1;
                                wrongIndices_LEFT[1, wrong_LEFT[1]] = iLoop;
                            }
                            else toCorrect_LEFT[1] = false;
                        } // Absolute values more dominant
                    } // toCorrect_LEFT(1).value
                    if (toCorrect_LEFT[2])
                    {
                        if (XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] < 0)
                        {
                            if (wrongLEFT[2] == -1111)
                                wrongLEFT[2] = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4]);
                            else
                            {
                                if (Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4]) < wrongLEFT[2])
                                    wrongLEFT[2] = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4]);
                            } // Replace the max var
                        } // Abs value
                        else
                        {
                            if (wrong_LEFT[2] < 2)
                            {
                                wrong_LEFT[2] = wrong_LEFT[2] + 1;
                                wrongIndices_LEFT[2, wrong_LEFT[2]] = iLoop;
                            }
                            else toCorrect_LEFT[2] = false;
                        } // Absolute values more dominant
                    } // toCorrect_LEFT(2).value
                } // left
            }
            if (toCorrect_FRONT[1])
            {
                // Example: a top X range from -20 to 60 gives an X shift of 80 when the group
                // check passes.
                if (curGroupIsOK(wrong_FRONT, wrongIndices_FRONT, 1, viewType.front, totFRONT))
                {
                    var increaseX = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxX_TOP - XML.XMLObjects.Main.curFile_XML.minX_TOP);
                    Main.increaseX_FRONT = increaseX;
                } // correct the group
            } // Increase X
            if (toCorrect_FRONT[2])
            {
                if (curGroupIsOK(wrong_FRONT, wrongIndices_FRONT, 2, viewType.front, totFRONT))
                {
                    Main.increaseY_FRONT = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP);
                } // correct the group
            } // Increase Y
            if (toCorrect_LEFT[1])
            {
                if (curGroupIsOK(wrong_LEFT, wrongIndices_LEFT, 1, viewType.left, totLEFT))
                {
                    var increaseX = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxY_TOP - XML.XMLObjects.Main.curFile_XML.minY_TOP);
                    Main.increaseX_LEFT = increaseX;
                } // correct the group
            } // Increase X
            if (toCorrect_LEFT[2])
            {
                if (curGroupIsOK(wrong_LEFT, wrongIndices_LEFT, 2, viewType.left, totLEFT))
                {
                    Main.increaseY_LEFT = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP);
                } // correct the group
            } // Increase Y

            return retVal;
        }

        /// <summary>
        /// Accepts an axis correction when no object was recorded on the non-negative side.
        /// Otherwise it accepts only when the view holds at least 15 objects and every recorded
        /// object, whether one or two, is a circle. Example: 20 objects with one recorded circle
        /// passes, while 10 objects with any recorded object fails.
        /// </summary>
        private static bool curGroupIsOK(int[] wrong_CURRENT, int[,] wrongIndices_CURRENT, int curXY,
                                      viewType curViewType, int totObjects)
        {
            var retVal = false;
            if (wrong_CURRENT[curXY] == 0) retVal = true;
            else
            {
                retVal = false;
                if ((totObjects >= 15) &&
                    (XML.XMLObjects.Main.curFile_XML.objectType2[wrongIndices_CURRENT[curXY, 1]] == XMLObjectType2.circle))
                    retVal = true;
                if (retVal && (wrong_CURRENT[curXY] == 2))
                {
                    retVal = false;
                    if ((totObjects >= 15) &&
                        (XML.XMLObjects.Main.curFile_XML.objectType2[wrongIndices_CURRENT[curXY, 2]] ==
                         XMLObjectType2.circle)) retVal = true;
                } // Second condition
            }
            return retVal;
        }

        /// <summary>
        /// Recomputes the absolute and relative height of every front, back, left and right region
        /// against the top extents. Zero relative heights clear the region, and heights that reach
        /// the equivalent top span are shrunk or cleared. The sign of each remaining relative
        /// height depends on whether the object has children and on a midpoint.
        /// </summary>
        public static void updateNonTopHeights(int tempVar)
        {
            Main.updateGlobalVariables(tempVar, 2);
            var totalObjects = XML.XMLObjects.Main.curFile_XML.object2Count;
            for (var iLoop = 1; iLoop <= totalObjects; iLoop++)
            {
                var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[iLoop];
                if (curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion]) continue;
                XML.XMLObjects.Functions.fromObjectToValues(iLoop, false, tempVar);
                if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.top ||
                    XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.bottom)
                    continue;
                var absHeight = calculateAbsHeight(XML.XMLObjects.Main.tempObject[tempVar].viewType);
                var curHeights = heightsForARegion(curRegion);
                var curH = convertToDouble(curHeights[1]);
                // An object already at its view's absolute height with a negative relative height
                // is left as is.
                if ((convertToDouble(curHeights[0]) == absHeight) && (curH < 0)) continue;
                // A relative height of 0 means a full side object, so any absolute height is
                // cleared too.
                if (convertToDouble(curHeights[1]) == 0)
                {
                    if (convertToDouble(curHeights[0]) != 0)
                    {
                        modifyXMLHeight(curRegion, 0, 0, true, viewType.undefined);
                    }
                    continue;
                } // Removes to get it full non-top
                var equivalentTopLength = 0.0;
                // Front/back objects are compared with the top Y span and left/right objects with
                // the top X span.
                if ((XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.front) ||
                    (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.back))
                {
                    equivalentTopLength = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxY_TOP -
                                               XML.XMLObjects.Main.curFile_XML.minY_TOP);
                }
                else if ((XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.left) ||
                         (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.right))
                {
                    equivalentTopLength = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxX_TOP -
                                               XML.XMLObjects.Main.curFile_XML.minX_TOP);
                }
                var newRelHeight = absHeight;
                // When the span is judged similar to this view's absolute height, the paired
                // view's absolute height becomes the reference instead.
                if (comparingSimilarVals(equivalentTopLength, absHeight, 0.99))
                    newRelHeight = calculateAbsHeight(getParallelViewType(XML.XMLObjects.Main.tempObject[tempVar].viewType));
                // medMaxHeight is the midpoint between the reference and the span. Example:
                // reference 20 and span 60 give 40.
                var medMaxHeight = newRelHeight + Math.Abs(equivalentTopLength - newRelHeight)/2;
                // Handles a relative height that reaches the span. A childless object loses both
                // heights. Otherwise the height is cut to 98.5%, for example -60 to -59.1, stored
                // with the absolute height, and then rewritten below as negative.
                if ((Math.Abs(curH) >= equivalentTopLength) ||
                    comparingSimilarVals(Math.Abs(curH), equivalentTopLength, 0.99))
                {
                    if (Main.containedElements00[iLoop, 0] == 0)
                    {
                        modifyXMLHeight(curRegion, 0, 0, true, viewType.undefined);
                        continue;
                    }
                    curH = 0.985*curH;
                    modifyXMLHeight(curRegion, absHeight, curH, true, viewType.undefined);
                    curHeights[1] = convertDoubleToString(curH);
                } // if heights are above than the top
                // Check the changes according the heights
                if (Main.containedElements00[iLoop, 0] == 0)
                {
                    // For childless objects, a height below the midpoint is stored negative. At or
                    // above the midpoint it is stored negative when absHeight is not above the
                    // reference, and positive otherwise. Example: absHeight 20, reference 20 and
                    // height 45 against a midpoint of 40 is stored as -45.
                    if (Math.Abs(curH) < medMaxHeight)
                    {
                        modifyXMLHeight(curRegion, absHeight, -1*Math.Abs(curH), true,
                            XML.XMLObjects.Main.tempObject[tempVar].viewType);
                    }
                    else if (absHeight <= newRelHeight)
                    {
                        modifyXMLHeight(curRegion, absHeight, -1*Math.Abs(curH), true,
                            XML.XMLObjects.Main.tempObject[tempVar].viewType);
                    }
                    else
                    {
                        modifyXMLHeight(curRegion, absHeight, Math.Abs(curH), true,
                            XML.XMLObjects.Main.tempObject[tempVar].viewType);
                    }
                }
                else
                {
                    // Objects with children always get a negative relative height.
                    modifyXMLHeight(curRegion, absHeight, -1*Math.Abs(curH), true,
                        XML.XMLObjects.Main.tempObject[tempVar].viewType);
                }
            }

            Main.checkIfUpdateGlobal(tempVar);
        }

        /// <summary>
        /// Height pass that first handles concentric circle groups through
        /// nonTopHeightsPreAnalysis, then walks the remaining front, back, left and right objects.
        /// Very low objects move to the paired view, heights that reach the top span are reset, and
        /// a circle holding one childless circle is treated as a pair. Any exception ends the pass
        /// silently, and changes made before it remain.
        /// </summary>
        public static void updateNonTopHeights_OLD(int tempVar)
        {
            try
            {
                Main.updateGlobalVariables(tempVar, 2);
                var outputAlreadyDone = nonTopHeightsPreAnalysis(tempVar);
                var totalNTop3 = totValidObjects(new[] {viewType.left, viewType.right},
                    new[] {XMLObjectType2.polygon, XMLObjectType2.straightsbundle, XMLObjectType2.arcsbundle,
                        XMLObjectType2.circle}, tempVar);
                totalNTop3 += totValidObjects(new[] {viewType.front, viewType.back},
                    new[] {XMLObjectType2.polygon, XMLObjectType2.straightsbundle, XMLObjectType2.arcsbundle,
                        XMLObjectType2.circle}, tempVar);
                if (totalNTop3 == 0) return;
                var totalObjects = XML.XMLObjects.Main.curFile_XML.object2Count;
                // The loop uses slot tempVar itself; only the pre-analysis uses the next slot.
                var tempVar2 = tempVar;
                var iLoop = 0;
                double curEquivalentTop = 0;
                // The do-while starts at index 1 and runs up to totalObjects. Indices already
                // handled by the circle pre-analysis are skipped.
                do
                {
                    iLoop++;
                    var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[iLoop];
                    if (outputAlreadyDone[iLoop] || curRegion < 1 ||
                        XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion]) continue;
                    XML.XMLObjects.Functions.fromObjectToValues(iLoop, false, tempVar2);
                    if (XML.XMLObjects.Main.tempObject[tempVar2].viewType == viewType.top ||
                        XML.XMLObjects.Main.tempObject[tempVar2].viewType == viewType.bottom)
                        continue;
                    if ((XML.XMLObjects.Main.tempObject[tempVar2].viewType == viewType.front) ||
                        (XML.XMLObjects.Main.tempObject[tempVar2].viewType == viewType.back))
                    {
                        curEquivalentTop =
                            Math.Abs(XML.XMLObjects.Main.curFile_XML.maxY_TOP - XML.XMLObjects.Main.curFile_XML.minY_TOP);
                    }
                    else if ((XML.XMLObjects.Main.tempObject[tempVar2].viewType == viewType.left) ||
                             (XML.XMLObjects.Main.tempObject[tempVar2].viewType == viewType.right))
                    {
                        curEquivalentTop =
                            Math.Abs(XML.XMLObjects.Main.curFile_XML.maxX_TOP - XML.XMLObjects.Main.curFile_XML.minX_TOP);
                    }
                    var absHeight = calculateAbsHeight(XML.XMLObjects.Main.tempObject[tempVar2].viewType);
                    var curHeights = heightsForARegion(curRegion);
                    var curH = convertToDouble(curHeights[1]);
                    if (curH == 0)
                    {
                        modifyXMLHeight(curRegion, 0, 0, true, viewType.undefined);
                        continue;
                    }
                    // An object whose relative height is at most 10% of the span, with a span of
                    // at least 20, is recreated in the paired view. It gets that view's absolute
                    // height and a negative relative height. Example: span 50 and height 4 give
                    // 0.08, so the object moves.
                    if ((Math.Abs(curH)/curEquivalentTop <= 0.1) && (curEquivalentTop >= 20)) // to invert
                    {
                        XML.XMLObjects.Main.tempObject[tempVar2].viewType =
                            getParallelViewType(XML.XMLObjects.Main.tempObject[tempVar2].viewType);
                        absHeight = calculateAbsHeight(XML.XMLObjects.Main.tempObject[tempVar2].viewType);
                        curHeights = new[] {"", convertDoubleToString(absHeight), convertDoubleToString(-1*Math.Abs(curH))};
                        XML.XMLObjects.Functions.deleteXMLObject(curRegion);
                        XML.XMLObjects.Main.quickObjectCreation(XML.XMLObjects.Main.tempObject[tempVar2].objectType2,
                            XML.XMLObjects.Main.tempObject[tempVar2].viewType, curHeights, tempVar2);
                    } // relocated object
                    // A relative height that reaches the span is set to 0; for childless objects,
                    // entry 0 of the height strings is also set to "0".
                    if ((Math.Abs(curH) >= curEquivalentTop) ||
                        comparingSimilarVals(Math.Abs(curH), curEquivalentTop, 0.99))
                    {
                        curH = 0;
                        if (Main.containedElements00[iLoop, 0] == 0) curHeights[0] = "0";
                        else curH = Math.Round(0.985*curH, 6);
                        curHeights[1] = convertDoubleToString(curH);
                    } // if heights are above than the top
                    // Check the changes according the heights
                    var proceedChange = false;
                    // Every side view reaches this point, so proceedChange is true for front,
                    // back, left and right.
                    if ((XML.XMLObjects.Main.tempObject[tempVar2].viewType == viewType.front) ||
                        (XML.XMLObjects.Main.tempObject[tempVar2].viewType == viewType.back))
                    {
                        proceedChange = true;
                    }
                    else if ((XML.XMLObjects.Main.tempObject[tempVar2].viewType == viewType.left) ||
                             (XML.XMLObjects.Main.tempObject[tempVar2].viewType == viewType.right))
                    {
                        proceedChange = true;
                    }
                    if (proceedChange)
                    {
                        var changeNormally = true;
                        var changeVal = -1*Math.Abs(curH);
                        if (XML.XMLObjects.Main.curFile_XML.objectType2[iLoop] == XMLObjectType2.circle)
                        {
                            if (iLoop > Main.containedElements00.GetLength(0) - 1) continue;
                            // Pair rule: the circle has exactly one child, which is a circle, has
                            // no children itself, and names this circle as its container. The
                            // outer circle gets the larger absolute height of the two, stored
                            // negative. The inner one is cleared and marked done so the loop skips
                            // it.
                            if ((Main.containedElements00[iLoop, 0] == 1) &&
                                (XML.XMLObjects.Main.curFile_XML.objectType2[Main.containedElements00[iLoop, 1]] ==
                                 XMLObjectType2.circle) &&
                                Main.containedElements00[Main.containedElements00[iLoop, 1], 0] == 0 &&
                                Main.objectContainingIt00[Main.containedElements00[iLoop, 1]] == iLoop)
                            {
                                var nextHeights =
                                    heightsForARegion(XML.XMLObjects.Main.curFile_XML.object2Region[Main.containedElements00[iLoop, 1]]);
                                var nextH = convertToDouble(nextHeights[1]);
                                if ((Math.Abs(nextH) >= curEquivalentTop) ||
                                    comparingSimilarVals(Math.Abs(nextH), curEquivalentTop, 0.99))
                                {
                                    nextH = 0;
                                    if (Main.containedElements00[iLoop, 0] == 0) nextHeights[0] = "0";
                                    else nextH = Math.Round(0.985*nextH, 6);
                                    nextHeights[1] = convertDoubleToString(nextH);
                                } // if heights are above than the top
                                var use2Values = Math.Abs(nextH);
                                if (Math.Abs(changeVal) > Math.Abs(use2Values)) use2Values = Math.Abs(changeVal);
                                // Example: heights -8 and -12 give -12. If both are 0, 5% of the
                                // span is used, so a span of 40 gives -2.
                                if (use2Values == 0) use2Values = 0.05*curEquivalentTop;
                                changeNormally = false;
                                if (iLoop > Main.containedElements00.GetLength(0) - 1) continue;
                                outputAlreadyDone[Main.containedElements00[iLoop, 1]] = true;
                                modifyXMLHeight(curRegion, absHeight, -1*Math.Abs(use2Values), true,
                                    viewType.undefined);
                                modifyXMLHeight(XML.XMLObjects.Main.curFile_XML.object2Region[Main.containedElements00[iLoop, 1]],
                                    0, 0, true, viewType.undefined);
                            } // secondary element
                        } // circle
                        if (changeNormally) modifyXMLHeight(curRegion, absHeight, changeVal, true, viewType.undefined);
                    }
                    curHeights = heightsForARegion(curRegion);
                    // Any region whose stored relative height ends at 0 has its absolute height
                    // cleared as well.
                    if (convertToDouble(curHeights[1]) == 0) modifyXMLHeight(curRegion, 0, 0, true, viewType.undefined);
                } while (iLoop < totalObjects);

                Main.updateGlobalVariables(tempVar, 2);
            } catch
            {
            }
        }

        /// <summary>
        /// Finds front, back, left and right circles that have children and lets
        /// nonTopHeights_Circles process the concentric group of each. Returns a 1-based array of
        /// handled object indices.
        /// </summary>
        private static bool[] nonTopHeightsPreAnalysis(int tempVar)
        {
            var tempVar2 = tempVar + 1;
            XML.Running.Current_OBJECT.restart(tempVar2);
            var totalObjects = XML.XMLObjects.Main.curFile_XML.object2Count;
            // The array is sized count + 1 so that index 0 stays unused.
            var outputAlreadyDone = new bool[totalObjects + 1];
            for (var iLoop = 1; iLoop <= totalObjects; iLoop++)
            {
                var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[iLoop];
                if (curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] ||
                    outputAlreadyDone[iLoop])
                    continue;
                XML.XMLObjects.Functions.fromObjectToValues(iLoop, false, tempVar);
                if (XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.top ||
                    XML.XMLObjects.Main.tempObject[tempVar].viewType == viewType.bottom)
                    continue;
                if (XML.XMLObjects.Main.curFile_XML.objectType2[iLoop] != XMLObjectType2.circle) continue;
                // Concentric Check
                if (Main.containedElements00[iLoop, 0] <= 0) continue;
                // nonTopHeights_Circles reads the circle that was just loaded into slot tempVar.
                outputAlreadyDone = nonTopHeights_Circles(tempVar, outputAlreadyDone);
            }
            return outputAlreadyDone;
        }

        /// <summary>
        /// Collects the loaded circle and those contained circles that share its view and are
        /// reported concentric at 50. It tracks the largest absolute relative height among them,
        /// and groups of two or more are passed on for height changes.
        /// </summary>
        private static bool[] nonTopHeights_Circles(int tempVar0, bool[] alreadyDone)
        {
            var originalIndex = XML.XMLObjects.Main.tempObject[tempVar0].globalIndex;
            var originalRegion = XML.XMLObjects.Main.tempObject[tempVar0].region;
            var originalViewType = XML.XMLObjects.Main.tempObject[tempVar0].viewType;
            var curHeights = heightsForARegion(originalRegion);
            var curOriginalH = convertToDouble(curHeights[1]);
            var tempCheck = tempVar0 + 1;
            var concentricCount = 1;
            // There is room for the original at index 1 plus every child, using 1-based indices.
            var concentricIndices = new int[Main.containedElements00[originalIndex, 0] + 2];
            concentricIndices[1] = originalIndex;
            var maxCurH = Math.Abs(curOriginalH);
            for (var iLoop = 1; iLoop <= Main.containedElements00[originalIndex, 0]; iLoop++)
            {
                var curCheck = Main.containedElements00[originalIndex, iLoop];
                var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[curCheck];
                // Skips the circle itself, entries already done, invalid regions and non-circles.
                // Contained objects are loaded into the next slot, so slot tempVar0 keeps the
                // original.
                if ((curCheck == originalIndex) || alreadyDone[curRegion] || curRegion == originalRegion ||
                    curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion]) continue;
                if (XML.XMLObjects.Main.curFile_XML.objectType2[curCheck] != XMLObjectType2.circle) continue;
                XML.XMLObjects.Functions.fromObjectToValues(curCheck, false, tempCheck);
                if ((XML.XMLObjects.Main.tempObject[tempCheck].viewType != originalViewType) ||
                    (circlesAreConcentric(originalIndex, curCheck, 50, tempCheck) <= 0)) continue;
                concentricCount++;
                concentricIndices[concentricCount] = curCheck;
                var curHeights2 = heightsForARegion(curRegion);
                var curCheckHeight = convertToDouble(curHeights2[1]);
                if (Math.Abs(curCheckHeight) > maxCurH) maxCurH = Math.Abs(curCheckHeight);
            }
            if (concentricCount > 1)
                alreadyDone = actionsNonTopHeights_Circles(originalViewType, maxCurH, concentricIndices,
                    concentricCount, alreadyDone);
            return alreadyDone;
        }

        /// <summary>
        /// Applies heights to a concentric circle group. If the tallest height matches this view's
        /// absolute height and the paired view's is non-zero, circles get absolute height
        /// medMaxHeight. If it instead matches the paired view's absolute height at 0.9, they get
        /// this view's absolute height. The tallest circles get relative height 0 when childless,
        /// or 98.5% otherwise. With neither match nothing changes.
        /// </summary>
        private static bool[] actionsNonTopHeights_Circles(viewType viewType0, double maxHeight, int[] concentricIndices,
                                                        int concentricCount, bool[] alreadyDone)
        {
            var absHeight1 = calculateAbsHeight(viewType0); // Original height
            var absHeight2 = calculateAbsHeight(getParallelViewType(viewType0)); // Next height
            var isMatch = false;
            if (comparingSimilarVals(maxHeight, Math.Abs(absHeight1), 0.99) && Math.Abs(absHeight2) > 0.0)
                isMatch = true;
            if (isMatch)
            {
                var minDiameter = absHeight2;
                if (absHeight1 < absHeight2) minDiameter = absHeight1;
                // Example: absolute heights 30 and 20 give 20 + 25 = 45.
                var medMaxHeight = minDiameter + Math.Abs(absHeight1 + absHeight2)/2;
                if (medMaxHeight != 0)
                {
                    for (var iLoop = 1; iLoop <= concentricCount; iLoop++)
                    {
                        var curCheck = concentricIndices[iLoop];
                        var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[curCheck];
                        var curHeights2 = heightsForARegion(curRegion);
                        var curCheckHeight = convertToDouble(curHeights2[1]);
                        curCheckHeight = Math.Abs(curCheckHeight);
                        var compurHeig = medMaxHeight;
                        if (comparingSimilarVals(curCheckHeight, Math.Abs(maxHeight), 0.99))
                        {
                            if (Main.containedElements00[curCheck, 0] == 0)
                            {
                                compurHeig = 0;
                                curCheckHeight = 0;
                            }
                            else curCheckHeight = Math.Round(0.985*curCheckHeight, 6);
                        }
                        // Relative heights are written as positive values here; a childless
                        // tallest circle also gets absolute height 0.
                        modifyXMLHeight(curRegion, compurHeig, curCheckHeight, true, viewType0);
                        alreadyDone[curCheck] = true;
                    }
                }
            }
            else if (comparingSimilarVals(Math.Abs(maxHeight), Math.Abs(absHeight2), 0.9))
            {
                for (var iLoop = 1; iLoop <= concentricCount; iLoop++)
                {
                    var curCheck = concentricIndices[iLoop];
                    var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[curCheck];
                    var curHeights3 = heightsForARegion(curRegion);
                    var curCheckHeight = Math.Abs(convertToDouble(curHeights3[1]));
                    if (comparingSimilarVals(curCheckHeight, Math.Abs(maxHeight), 0.99))
                    {
                        if (Main.containedElements00[curCheck, 0] == 0)
                        {
                            curCheckHeight = 0;
                        }
                        else curCheckHeight = Math.Round(0.985*curCheckHeight, 6);
                    }
                    modifyXMLHeight(curRegion, absHeight1, curCheckHeight, true, viewType0);
                    alreadyDone[curCheck] = true;
                }
            }
            return alreadyDone;
        }

        /// <summary>
        /// Compares the largest front/back and left/right objects with the area the top extents
        /// imply. Objects clearly larger than that area are deleted. The others are inverted with
        /// nonTopShapeInversion when they match the frame, or with nonTopShapeInversion2 when only
        /// their size matches. With isRevolve true the per-view block is skipped, so the call only
        /// refreshes globals and clears absHeight and relHeight.
        /// </summary>
        private static void inversionProfileNonTop(int tempVar, bool isRevolve)
        {
            Main.updateGlobalVariables(tempVar, 2);
            biggestAreaPerViewType(new[] {viewType.top},
                new[] {XMLObjectType2.arcsbundle, XMLObjectType2.straightsbundle, XMLObjectType2.polygon, XMLObjectType2.circle},
                tempVar);
            Common.Start.curItem_Global.absHeight = 0;
            Common.Start.curItem_Global.relHeight = 0;
            // A top object must exist. Its type matters only in revolve cases, where a circle
            // skips everything.
            if (Common.Start.curItem_Global.curTempIndex > 0)
            {
                if ((XML.XMLObjects.Main.curFile_XML.objectType2[Common.Start.curItem_Global.curTempIndex] !=
                     XMLObjectType2.circle) || isRevolve == false)
                {
                    var totalTop_X = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxX_TOP - XML.XMLObjects.Main.curFile_XML.minX_TOP);
                    var totalTop_Y = Math.Abs(XML.XMLObjects.Main.curFile_XML.maxY_TOP - XML.XMLObjects.Main.curFile_XML.minY_TOP);
                    var curViewTypes = new viewType[3];
                    curViewTypes[1] = viewType.front;
                    curViewTypes[2] = viewType.left;
                    // Expected side areas use 1-based slots: [1] for front/back is the top X span
                    // times the stored TOP height, and [2] for left/right is the top Y span times
                    // that height.
                    var totalAreas = new[] {0.0, totalTop_X*XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP,
                        totalTop_Y*XML.XMLObjects.Main.curFile_XML.maxStoredHeight_TOP};
                    var tempViewTypes = new viewType[3, 3];
                    tempViewTypes[1, 1] = viewType.front;
                    tempViewTypes[1, 2] = viewType.back;
                    tempViewTypes[2, 1] = viewType.left;
                    tempViewTypes[2, 2] = viewType.right;
                    var maxMinInfo = new double[3, 5];
                    var iLoop = 0;
                    // Copies slots 1 to 4 of the front and left frames into rows 1 and 2.
                    do
                    {
                        iLoop++;
                        maxMinInfo[1, iLoop] = Main.maxMin_FRONT[iLoop];
                    } while (iLoop < 4);
                    iLoop = 0;
                    do
                    {
                        iLoop++;
                        maxMinInfo[2, iLoop] = Main.maxMin_LEFT[iLoop];
                    } while (iLoop < 4);
                    if (isRevolve != true)
                    {
                        iLoop = 0;
                        // Runs twice: iLoop 1 for front/back and iLoop 2 for left/right.
                        do
                        {
                            iLoop++;
                            var curArea = totalAreas[iLoop];
                            var curMaxArea = biggestAreaPerViewType(new[] {tempViewTypes[iLoop, 1], tempViewTypes[iLoop, 2]},
                                new[] {XMLObjectType2.circle, XMLObjectType2.arcsbundle, XMLObjectType2.straightsbundle,
                                    XMLObjectType2.polygon}, tempVar);
                            var maxVals = new[] {0.0, maxMinInfo[iLoop, 1], maxMinInfo[iLoop, 2], maxMinInfo[iLoop, 3],
                                maxMinInfo[iLoop, 4]};
                            if (Common.Start.curItem_Global.curTempIndex > 0 &&
                                XML.XMLObjects.Main.curFile_XML.objectType2[Common.Start.curItem_Global.curTempIndex] !=
                                XMLObjectType2.circle)
                            {
                                Common.Start.curItem_Global.viewType = curViewTypes[iLoop];
                                var geoDistanceIndex = Common.Start.curItem_Global.curTempIndex;
                                XML.XMLObjects.Functions.fromObjectToValues(geoDistanceIndex, false, tempVar);
                                // An object at least 2% bigger than the expected area is deleted.
                                // Example: with an expected 1000, a biggest area of 1030 is
                                // deleted while 1010 goes on.
                                if (curMaxArea >= 1.02*curArea)
                                    XML.XMLObjects.Functions.deleteXMLObject(
                                        XML.XMLObjects.Main.curFile_XML.object2Region[geoDistanceIndex]);
                                else
                                {
                                    // When the areas are judged similar at 0.99, the object goes
                                    // straight to nonTopShapeInversion. Otherwise it needs three
                                    // sides of the frame rectangle matched by collinear object
                                    // lines.
                                    if (!comparingSimilarVals(curMaxArea, curArea, 0.99))
                                    {
                                        // The frame's four sides are built as segments. For each
                                        // valid side, the object's straights, or its arc straight
                                        // values for arcs bundles, are scanned for a collinear
                                        // one, counting at most one match per side.
                                        var curZeroValues = Common.Calcs.Polygons.polygonFromMaxMinVals(maxVals);
                                        var totalZv = 4;
                                        var zVariables = XML.XMLObjects.Main.tempObject[tempVar].straights;
                                        var totalZVars = XML.XMLObjects.Main.tempObject[tempVar].straightsCount;
                                        if (XML.XMLObjects.Main.tempObject[tempVar].objectType2 ==
                                            XMLObjectType2.arcsbundle)
                                        {
                                            zVariables = XML.XMLObjects.Main.tempObject[tempVar].arcStraight_vals;
                                            totalZVars = XML.XMLObjects.Main.tempObject[tempVar].arcStraight_count;
                                        }
                                        var minValUnmatch = 0;
                                        for (var iLoopZ = 1; iLoopZ <= totalZv; iLoopZ++)
                                        {
                                            var curZ = new[] {"", curZeroValues[iLoopZ, 1], curZeroValues[iLoopZ, 2]};
                                            if (Common.Calcs.Straights.straightIsValid(curZ))
                                            {
                                                for (var jLoopZ = 1; jLoopZ <= totalZVars; jLoopZ++)
                                                {
                                                    var curJZ = new[] {"", zVariables[jLoopZ, 1], zVariables[jLoopZ, 2]};
                                                    if (Common.Calcs.Straights.straightIsValid(curJZ) &&
                                                        (Common.Calcs.Straights.twoLinesAreCollinear00(curZ, curJZ, 0.99,
                                                             tempVar + 1) >= 0))
                                                    {
                                                        minValUnmatch++;
                                                        break;
                                                    }
                                                }
                                                if (minValUnmatch >= 3) break;
                                            }
                                        }
                                        var preciseModification = false;
                                        if (minValUnmatch >= 3) preciseModification = true;
                                        else
                                        {
                                            // With fewer than three sides matched,
                                            // nonTopShapeInversion2 is applied if the frame's
                                            // width and height are each judged similar at 0.85 to
                                            // the object's bounding box. Either way the object is
                                            // then skipped.
                                            var totalAreaZero = Math.Abs(maxVals[2] - maxVals[1]);
                                            var totalZWidth = Math.Abs(maxVals[4] - maxVals[3]);
                                            var totalZIndexX = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] -
                                                                    XML.XMLObjects.Main.tempObject[tempVar].maxMin[1]);
                                            var totalZIndexY = Math.Abs(XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] -
                                                                    XML.XMLObjects.Main.tempObject[tempVar].maxMin[3]);
                                            if (comparingSimilarVals(totalAreaZero, totalZIndexX, 0.85) &&
                                                comparingSimilarVals(totalZWidth, totalZIndexY, 0.85))
                                                Functions.nonTopShapeInversion2(maxVals, tempVar);
                                        } // matches
                                        if (!preciseModification) continue;
                                    } // no equal values
                                    Functions.nonTopShapeInversion(maxVals, tempVar);
                                } // secureDelete possibility
                            } // valid object
                        } while (iLoop < 2);
                    } // isRevolve false
                } // Nothing to do with circles
            }

            Main.checkIfUpdateGlobal(tempVar);
        }

        /// <summary>
        /// Moves the largest left-view object to the right view under several conditions. It must
        /// be a free-standing non-circle, and its top-edge segments must be mirrored by right-edge
        /// segments of top-view objects. Those top objects must also share one common width. The
        /// moved object gets the right view's absolute height and minus that width as its relative
        /// height.
        /// </summary>
        private static void properNonTopLocation(int tempVar)
        {
            Main.updateGlobalVariables(tempVar, 2);
            var maxMin = new double[5];
            var popularCount = 0;
            var totalFiles = XML.XMLObjects.Main.curFile_XML.object2Count;
            var tempVar2 = tempVar + 1;
            biggestAreaPerViewType(new[] {viewType.left},
                new[] {XMLObjectType2.circle, XMLObjectType2.arcsbundle, XMLObjectType2.polygon, XMLObjectType2.straightsbundle},
                tempVar);
            var curIndex = Common.Start.curItem_Global.curTempIndex;
            // Circles, objects with children and contained objects are left in place.
            if ((XML.XMLObjects.Main.curFile_XML.objectType2[curIndex] == XMLObjectType2.circle) ||
                (Main.containedElements00[curIndex, 0] != 0) || (Main.objectContainingIt00[curIndex] != 0))
            {
                Main.checkIfUpdateGlobal(tempVar);
                return;
            }
            XML.XMLObjects.Functions.fromObjectToValues(curIndex, false, tempVar);
            // Straight segments are stored 1-based as pairs of endpoint strings in columns 1 and
            // 2; arcs bundles supply their arc straight values instead.
            var zMaxVars = XML.XMLObjects.Main.tempObject[tempVar].straights;
            var zTotalVars = XML.XMLObjects.Main.tempObject[tempVar].straightsCount;
            if (XML.XMLObjects.Main.tempObject[tempVar].objectType2 == XMLObjectType2.arcsbundle)
            {
                zMaxVars = XML.XMLObjects.Main.tempObject[tempVar].arcStraight_vals;
                zTotalVars = XML.XMLObjects.Main.tempObject[tempVar].arcStraight_count;
            }
            var zValidVals = new string[zTotalVars + 1, 3];
            var totalV2 = 0;
            maxMin = XML.XMLObjects.Main.tempObject[tempVar].maxMin;
            for (var iLoop = 1; iLoop <= zTotalVars; iLoop++)
            {
                var curStr = new[] {"", zMaxVars[iLoop, 1], zMaxVars[iLoop, 2]};
                if (!Common.Calcs.Straights.straightIsValid(curStr)) continue;
                var curV1 = valsInStraightString(curStr[1]);
                var curV2 = valsInStraightString(curStr[2]);
                // Keeps segments whose endpoints both have their second value at the top of the
                // bounding box, maxMin[4]. At least two such segments are needed.
                if (!comparingSimilarVals(curV1[2], maxMin[4], 0.99) || !comparingSimilarVals(curV2[2], maxMin[4], 0.99))
                    continue;
                totalV2++;
                zValidVals[totalV2, 1] = curStr[1];
                zValidVals[totalV2, 2] = curStr[2];
            }
            if (totalV2 <= 1)
            {
                Main.checkIfUpdateGlobal(tempVar);
                return;
            }
            // Collecting matches
            var matches = 0;
            var outputVals = new double[totalV2 + 1];
            // Top-view non-circle objects with at least two elements of the first counted kind are
            // loaded into the second slot. Slot tempVar therefore keeps the left object for the
            // deletion below.
            for (var iLoop = 1; iLoop <= totalFiles; iLoop++)
            {
                var curRegion = XML.XMLObjects.Main.curFile_XML.object2Region[iLoop];
                if (curRegion < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[curRegion] ||
                    XML.XMLObjects.Main.curFile_XML.objectType2[iLoop] == XMLObjectType2.circle) continue;
                XML.XMLObjects.Functions.fromObjectToValues(iLoop, false, tempVar2);
                if (XML.XMLObjects.Main.tempObject[tempVar2].viewType != viewType.top) continue;
                var validObjectsCount = XML.XMLObjects.Functions.validElementsInObject2(tempVar2,
                    XML.XMLObjects.Main.tempObject[tempVar2].objectType2);
                if (validObjectsCount[1] < 2) continue;
                maxMin = XML.XMLObjects.Main.tempObject[tempVar2].maxMin;
                var curStraights = XML.XMLObjects.Main.tempObject[tempVar2].straights;
                var curStraightsCount = XML.XMLObjects.Main.tempObject[tempVar2].straightsCount;
                if (XML.XMLObjects.Main.curFile_XML.objectType2[iLoop] == XMLObjectType2.arcsbundle)
                {
                    curStraights = XML.XMLObjects.Main.tempObject[tempVar2].arcStraight_vals;
                    curStraightsCount = XML.XMLObjects.Main.tempObject[tempVar2].arcStraight_count;
                }
                var similarLocation = new bool[totalV2 + 1];
                for (var jLoop = 1; jLoop <= curStraightsCount; jLoop++)
                {
                    var curStr = new[] {"", curStraights[jLoop, 1], curStraights[jLoop, 2]};
                    if (!Common.Calcs.Straights.straightIsValid(curStr)) continue;
                    var curV1 = valsInStraightString(curStr[1]);
                    var curV2 = valsInStraightString(curStr[2]);
                    // Only segments on the object's right edge are compared, meaning both
                    // endpoints have their first value near maxMin[2].
                    if (!comparingSimilarVals(curV1[1], maxMin[2], 0.99) ||
                        !comparingSimilarVals(curV2[1], maxMin[2], 0.99)) continue;
                    for (var kLoop = 1; kLoop <= totalV2; kLoop++)
                    {
                        var curStr2 = new[] {"", zValidVals[kLoop, 1], zValidVals[kLoop, 2]};
                        if (!Common.Calcs.Straights.straightIsValid(curStr2)) continue;
                        var curV1Inverted = valsInStraightString(curStr2[1]);
                        var curV2Inverted = valsInStraightString(curStr2[2]);
                        var isInverted = false;
                        // A match means the left segment's first values equal this segment's
                        // second values, endpoint for endpoint in either order. Each match records
                        // the top object's width.
                        if (comparingSimilarVals(curV1Inverted[1], curV1[2], 0.99) &&
                            comparingSimilarVals(curV2Inverted[1], curV2[2], 0.99)) isInverted = true;
                        else if (comparingSimilarVals(curV2Inverted[1], curV1[2], 0.99) &&
                                 comparingSimilarVals(curV1Inverted[1], curV2[2], 0.99)) isInverted = true;
                        if (isInverted)
                        {
                            // Stores popular values
                            matches++;
                            outputVals[matches] = Math.Abs(maxMin[2] - maxMin[1]);
                            similarLocation[kLoop] = true;
                        }
                        if (matches >= 2) break;
                    }
                    if (matches >= 2) break;
                }
                // Searching stops at two matches, and the test after the loop needs matches to
                // equal totalV2. As a result, only a left object with exactly two top-edge
                // segments can pass.
                if (matches >= 2) break;
            }
            // Return if there is no similar value
            if (matches != totalV2)
            {
                Main.checkIfUpdateGlobal(tempVar);
                return;
            }
            var popularValue = true;
            var popularVal = Math.Abs(outputVals[1]);
            popularCount = 1;
            // Every recorded width must be judged similar to the first. Example: widths 35 and 35
            // pass and give -35 as the relative height.
            do
            {
                popularCount++;
                if (!comparingSimilarVals(Math.Abs(outputVals[popularCount]), popularVal, 0.99))
                {
                    popularValue = false;
                    break;
                }
            } while (popularCount < matches);
            if (popularValue)
            {
                // Starts the process of relocation
                var tempHeights = new[] {convertDoubleToString(calculateAbsHeight(viewType.right)),
                    convertDoubleToString(-1*popularVal)};
                // Common.Start.curItem_Global.viewType is set to right before the object is
                // recreated there from slot tempVar.
                XML.XMLObjects.Functions.deleteXMLObject(XML.XMLObjects.Main.tempObject[tempVar].region);
                Common.Start.curItem_Global.viewType = viewType.right;
                XML.XMLObjects.Main.quickObjectCreation(XML.XMLObjects.Main.tempObject[tempVar].objectType2,
                    Common.Start.curItem_Global.viewType, tempHeights, tempVar);
            }
            Main.checkIfUpdateGlobal(tempVar);
        }
    }
}
