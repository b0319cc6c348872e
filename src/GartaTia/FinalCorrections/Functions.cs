/*
 * Post-processing rules for the drawing objects held in curFile_XML, changing their heights,
 * positions, containment links and existence after they have been read. Many methods walk the
 * 1-based object list, skip entries whose region is below 1 or flagged in regionWrong, load each
 * object into a numbered tempObject slot with fromObjectToValues, and then act through
 * deleteXMLObject, quickObjectCreation and modifyXMLHeight. Callers pass the slot numbers. The
 * object under study sits in the given slot, and many helpers use the slot one above it (or one
 * above the larger of two) as scratch, so data kept there does not survive these calls.
 * Containment comes from Main.containedElements00 and Main.objectContainingIt00: the height rules
 * read them, and quickContainintItPopulate and containingItUpdate rebuild them. The static fields
 * link calls: selectedMaxMinX/Y carry corners from checkStraightTouchesCountour to
 * circleFromSplines_shape, and alreadyDone carries used points between closestFreeEnd calls.
 */
using Common;
using XML;
using XML.ObjectImprovements;
using XML.Running;
using System;
using System.Linq;
using System.Windows.Forms;
using static Common.Functions;
using static Common.Variables;
using static XML.XMLObjects.Functions;
using static XML.XMLObjects.Main;

namespace GartaTia.FinalCorrections
{
    /// <summary>
    /// All members are static. The working data lives in curFile_XML, the numbered tempObject slots
    /// and the Main and Start globals, so a call made from anywhere sees and changes the same
    /// state. The slot numbers passed in decide which slots a method may overwrite.
    /// </summary>
    class Functions
    {
        /// <summary>
        /// Corner indices into a maxMin array, kept at positions 1 and 2: 1 or 2 for the x side, 3
        /// or 4 for the y side. checkStraightTouchesCountour writes the pair for the position it
        /// returns. circleFromSplinesFinalActions reallocates both arrays before its circle scan,
        /// and circleFromSplines_shape reads them to choose frame corners.
        /// </summary>
        private static int[] selectedMaxMinX;
        /// <summary>
        /// Y-side partner of selectedMaxMinX. Both arrays are allocated together and written
        /// together at the same position, so position k names one corner as the pair
        /// (selectedMaxMinX[k], selectedMaxMinY[k]).
        /// </summary>
        private static int[] selectedMaxMinY;
        /// <summary>
        /// One flag per ClosedContour unmatched point, indexed from 1. closestFreeEnd sizes it from
        /// unmatchedPointsCount when firstTime is true and marks each point it returns, so later
        /// calls in the same sequence skip points already handed out.
        /// </summary>
        public static bool[] alreadyDone;

        // FROM STEP FILES ONLY

        #region CROSSCHECK

        public static bool crossCheckLastCircles(double[] coords, Variables.viewType circleViewType, int tempVar)
        {
            // Returns false as soon as the circle in coords matches an arc of some valid arcs
            // bundle. coords holds the centre in positions 1 and 2 and the radius in 3. A match
            // needs both centre coordinates near-equal at 0.975 and a radius of at least 99% of
            // the arc's. With no bundles, or no match, the result stays true. Each bundle is
            // loaded into slot tempVar, so that slot's earlier content is lost.
            bool correctCircle = true;

            // Cross checking with ARCS BUNDLES
            if (curFile_XML.arcsBundleCount > 0)
            {
                // count2 is raised before it is used, so the loop visits object indices 1 to
                // object2Count, the same 1-based range the other loops in this class use.
                int count2 = 0;
                while (count2 < curFile_XML.object2Count)
                {
                    count2++;
                    // Objects whose region is negative or flagged in regionWrong are passed over,
                    // and so is every type other than arcs bundle.
                    int region = curFile_XML.object2Region[count2];
                    if (region >= 0 && (!curFile_XML.regionWrong[region] && curFile_XML.objectType2[count2] == Variables.XMLObjectType2.arcsbundle))
                    {
                        Current_OBJECT.restart(tempVar);
                        fromObjectToValues(count2, false, tempVar);

                        // little sub cycle for all of the arc cylces within the bundle
                        for (int count5 = 1; count5 <= tempObject[tempVar].arcCircle_count; count5++)
                        {
                            // Example: a circle of radius 10 against an arc of radius 10.05 gives
                            // 10 >= 9.9495, so with matching centres the circle counts as already
                            // drawn by the bundle. Against an arc of radius 10.2 the limit is
                            // 10.098, and the circle passes.
                            if (comparingSimilarVals(coords[1], tempObject[tempVar].arcCircle_vals[count5, 1], 0.975) && comparingSimilarVals(coords[2], tempObject[tempVar].arcCircle_vals[count5, 2], 0.975) && coords[3] >= 0.99 * tempObject[tempVar].arcCircle_vals[count5, 3])
                            {
                                correctCircle = false;
                            }

                            // The inner break leaves the arc loop at the first match and the outer
                            // one leaves the object loop, because one match already settles the
                            // answer.
                            if (correctCircle == false)
                            {
                                break;
                            }
                        }

                        if (correctCircle == false)
                        {
                            break;
                        }
                    }
                }
            }

            return correctCircle;
        }
        #endregion

        #region foundSpecialObjects
        /// <summary>
        /// Appends to slot curTempVar's listObject2Indices the index of every valid arcs bundle
        /// (region 1 or more, not flagged) that contains at least one object and whose absolute and
        /// relative heights sum to about zero. listObject2IndicesCount is raised before each write,
        /// so entries start at position 1. The slot is restarted once, before the loop, and is then
        /// reused to load each bundle.
        /// </summary>
        public static void zeroHeightArcsBundles(int curTempVar)
        {
            Current_OBJECT.restart(curTempVar);

            for (int count3 = 1; count3 <= curFile_XML.object2Count; count3++)
            {
                int region = curFile_XML.object2Region[count3];
                if (region >= 1 && (!curFile_XML.regionWrong[region] && curFile_XML.objectType2[count3] == Variables.XMLObjectType2.arcsbundle))
                {
                    fromObjectToValues(count3, false, curTempVar);
                    string[] heights = heightsForARegion(region);
                    double height1 = convertToDouble(heights[0]);
                    double height2 = convertToDouble(heights[1]);

                    // heightsForARegion gives the heights as strings, index 0 absolute and index 1
                    // relative. Example: absolute 5 and relative -5 sum to 0, so a bundle that
                    // contains something is listed; 5 and -3 sum to 2, and it is not.
                    if (Main.containedElements00[count3, 0] > 0 && comparingSimilarVals(Math.Abs(height1 + height2), 0, 0.99))
                    {
                        tempObject[curTempVar].listObject2IndicesCount = tempObject[curTempVar].listObject2IndicesCount + 1;
                        tempObject[curTempVar].listObject2Indices[tempObject[curTempVar].listObject2IndicesCount] = count3;
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the largest and average radius for each view group from valid circles and
        /// arcs bundles. TOP covers top and bottom, FRONT covers front and back, LEFT covers left
        /// and right. Objects of any other view are loaded but counted in no group. Each object
        /// goes through slot tempVar. The maxima are reset to 0 first, so a group with no objects
        /// ends with 0 for both values.
        /// </summary>
        public static void calculateBiggestRadii(int tempVar)
        {
            // biggest radii
            curFile_XML.biggestRadius_TOP = 0;
            curFile_XML.biggestRadius_FRONT = 0;
            curFile_XML.biggestRadius_LEFT = 0;

            // average radii
            double radii1 = 0, radii2 = 0, radii3 = 0, total1 = 0, total2 = 0, total3 = 0;

            // Running sums radii1 to radii3 and counts total1 to total3 are kept per group; the
            // divisions after the loop turn each sum into a mean.
            for (int count3 = 1; count3 <= curFile_XML.object2Count; count3++)
            {
                int region = curFile_XML.object2Region[count3];
                if (region < 1 || curFile_XML.regionWrong[region]) { continue; }
                if (curFile_XML.objectType2[count3] != Variables.XMLObjectType2.circle && curFile_XML.objectType2[count3] != Variables.XMLObjectType2.arcsbundle) { continue; }

                fromObjectToValues(count3, false, tempVar);

                // A circle contributes its radius. A bundle contributes, per the note below, the
                // smallest radius among its arcs whose fifth arc value has magnitude 225 or more.
                // If no arc passes, it contributes 0, and that 0 still counts toward the group's
                // average. Example: arcs of radius 8 (value 300), 5 (value 100) and 6 (value -250)
                // give 6, because the radius 5 arc fails the filter.
                double radius3 = 0;
                if (curFile_XML.objectType2[count3] == Variables.XMLObjectType2.circle) { radius3 = tempObject[tempVar].coords[3]; }
                else
                {
                    for (int count4 = 1; count4 <= tempObject[tempVar].arcCircle_count; count4++)
                    {
                        if (Math.Abs(tempObject[tempVar].arcCircle_vals[count4, 5]) < 225) { continue; }
                        // Of the arcs that pass, the bundle keeps the smallest radius, because
                        // radius3 is replaced only by a strictly smaller value, or by the first
                        // passing arc while it is still 0.
                        if (radius3 != 0 && radius3 <= tempObject[tempVar].arcCircle_vals[count4, 3]) { continue; }

                        radius3 = tempObject[tempVar].arcCircle_vals[count4, 3];

                    }
                }

                // The group is chosen from the loaded slot's view, not from curFile_XML, so
                // fromObjectToValues above must run before this test.
                if (tempObject[tempVar].viewType == Variables.viewType.top || tempObject[tempVar].viewType == Variables.viewType.bottom)
                {
                    radii1 = radii1 + radius3;
                    total1 = total1 + 1;
                    if (radius3 > curFile_XML.biggestRadius_TOP) { curFile_XML.biggestRadius_TOP = radius3; }
                }
                else if (tempObject[tempVar].viewType == Variables.viewType.front || tempObject[tempVar].viewType == Variables.viewType.back)
                {
                    radii2 = radii2 + radius3;
                    total2 = total2 + 1;
                    if (radius3 > curFile_XML.biggestRadius_FRONT) { curFile_XML.biggestRadius_FRONT = radius3; }
                }
                else if (tempObject[tempVar].viewType == Variables.viewType.left || tempObject[tempVar].viewType == Variables.viewType.right)
                {
                    radii3 = radii3 + radius3;
                    total3 = total3 + 1;
                    if (radius3 > curFile_XML.biggestRadius_LEFT) { curFile_XML.biggestRadius_LEFT = radius3; }
                }
            }

            // A group with no objects keeps its sum at 0 and skips the division. Example: top
            // radii 4 and 6 sum to 10 over 2 objects, so averRadius_TOP becomes 5.
            if (total1 > 0) { radii1 = radii1 / total1; }
            if (total2 > 0) { radii2 = radii2 / total2; }
            if (total3 > 0) { radii3 = radii3 / total3; }
            curFile_XML.averRadius_TOP = radii1;
            curFile_XML.averRadius_FRONT = radii2;
            curFile_XML.averRadius_LEFT = radii3;
        }
        #endregion

        #region CORRECTIONS
        /// <summary>
        /// Moves into the top view every valid object of whichever view, front or left, owns the
        /// bigger largest object. subType 1 only moves. subType 2 moves only when the top view
        /// holds no valid circle or arcs bundle, and then also deletes the other non-top objects
        /// and the top polygons and straights bundles before switching the global view variables.
        /// Any other subType does nothing after the measuring step. Each object is loaded into slot
        /// tempVar.
        /// </summary>
        public static void moveEverythingToTop(int subType, int tempVar)
        {
            int count1 = 0;
            // The loop bound is fixed here, before any object is deleted or created, so the loops
            // below run over the objects that existed at entry.
            int totObject2Count = curFile_XML.object2Count;

            // count how many objects exist for the front and left views
            int[] countFLTOP = new int[3];
            // Counts the valid front and the valid left objects of the four shape types. Position
            // 0 of the array stands for top and is never filled.
            countFLTOP[1] = totValidObjects(new Variables.viewType[] { Variables.viewType.front }, new Variables.XMLObjectType2[] { Variables.XMLObjectType2.polygon, Variables.XMLObjectType2.straightsbundle, Variables.XMLObjectType2.arcsbundle, Variables.XMLObjectType2.circle }, tempVar);
            countFLTOP[2] = totValidObjects(new Variables.viewType[] { Variables.viewType.left }, new Variables.XMLObjectType2[] { Variables.XMLObjectType2.polygon, Variables.XMLObjectType2.straightsbundle, Variables.XMLObjectType2.arcsbundle, Variables.XMLObjectType2.circle }, tempVar);

            // keep the values of the areas asociated with both views
            double[] areaFLTOP = new double[3];
            Variables.viewType[] viewTypeArray = new Variables.viewType[]
            {
                Variables.viewType.top,
                Variables.viewType.front,
                Variables.viewType.left
            };
            // Positions 1 and 2 of viewTypeArray are front and left, matching the count array. A
            // view with no objects keeps area 0 and is not measured.
            for (int count3 = 1; count3 <= 2; count3++)
            {
                if (countFLTOP[count3] > 0) { areaFLTOP[count3] = biggestAreaPerViewType(new Variables.viewType[] { viewTypeArray[count3] }, new Variables.XMLObjectType2[] { Variables.XMLObjectType2.polygon, Variables.XMLObjectType2.straightsbundle, Variables.XMLObjectType2.arcsbundle, Variables.XMLObjectType2.circle }, tempVar); }
            }

            // we keep the area with the biggest value
            Variables.viewType viewType1 = Variables.viewType.front;
            // Front is the default, and left wins only with a strictly bigger area. Example: a
            // largest front area of 200 against a left area of 350 picks left; 200 against 200, or
            // no objects in either view, keeps front.
            if (areaFLTOP[2] > areaFLTOP[1]) { viewType1 = Variables.viewType.left; }

            // independent improvements            
            if (subType == 1)
            {
                // move all objects that are in the other view to the TOP view
                for (int count3 = 1; count3 <= totObject2Count; count3++)
                {
                    // check if the object is valid
                    int region = curFile_XML.object2Region[count3];
                    // Invalid objects are skipped before loading; the view test below reads the
                    // loaded slot.
                    if (region < 1 || curFile_XML.regionWrong[region]) { continue; }
                    fromObjectToValues(count3, false, tempVar);

                    if (tempObject[tempVar].viewType == viewType1)
                    {
                        // The source is deleted first. Its type and heights are then read by index
                        // and region and passed, with the top view and slot tempVar, to
                        // quickObjectCreation.
                        deleteXMLObject(region);

                        Variables.XMLObjectType2 objectType2 = curFile_XML.objectType2[count3];
                        string[] heights = heightsForARegion(region);

                        // For STEP input, the current advanced face is set to the source object's
                        // face before creation, so the new object is built with that face
                        // selected.
                        if (Start.curFile_Global.inputType == Variables.inputType.STEP) { STEP.Main.curFile_STEP.curAdvancedFace = STEP.Main.curFile_STEP.object2AdvancedFace[count3]; }
                        quickObjectCreation(objectType2, Variables.viewType.top, heights, tempVar);
                    }
                }
                // subType 1 ends here and never reaches the subType 2 analysis.
                return;
            }


            // independent improvements
            // also make some analysis in case it is only the top one left
            if (subType == 2)
            {
                // count the total objects in top view
                int topTotObjects = totValidObjects(new Variables.viewType[] { Variables.viewType.top }, new Variables.XMLObjectType2[] { Variables.XMLObjectType2.polygon, Variables.XMLObjectType2.straightsbundle, Variables.XMLObjectType2.arcsbundle, Variables.XMLObjectType2.circle }, tempVar);
                // The second count covers only polygons and straights bundles. When it equals the
                // full count, the top view has no valid circle or arcs bundle.
                int topTotObjects2 = totValidObjects(new Variables.viewType[] { Variables.viewType.top }, new Variables.XMLObjectType2[] { Variables.XMLObjectType2.polygon, Variables.XMLObjectType2.straightsbundle }, tempVar);

                if (topTotObjects == topTotObjects2)
                {
                    bool continueFullAnalysis = false;
                    double viewTypeDeltaX = 0;
                    double viewTypeDeltaY = 0;

                    // check the values for the FRONT VIEW
                    if (viewType1 == Variables.viewType.front)
                    {
                        // The chosen view's extents are read from that view's stored max and min
                        // values.
                        viewTypeDeltaX = Math.Abs(curFile_XML.maxX_FRONT - curFile_XML.minX_FRONT);
                        viewTypeDeltaY = Math.Abs(curFile_XML.maxY_FRONT - curFile_XML.minY_FRONT);
                        continueFullAnalysis = true;
                    }
                    // check the values for the LEFT VIEW
                    if (viewType1 == Variables.viewType.left)
                    {
                        viewTypeDeltaX = Math.Abs(curFile_XML.maxX_LEFT - curFile_XML.minX_LEFT);
                        viewTypeDeltaY = Math.Abs(curFile_XML.maxY_LEFT - curFile_XML.minY_LEFT);
                        continueFullAnalysis = true;
                    }

                    // go to the full analysis to move everything
                    if (continueFullAnalysis == true)
                    {
                        // Same move as in subType 1, but objects outside the chosen view are also
                        // handled in the else branch below.
                        for (int count3 = 1; count3 <= totObject2Count; count3++)
                        {
                            // check if the object is valid
                            int region = curFile_XML.object2Region[count3];
                            if (region < 1 || curFile_XML.regionWrong[region]) { continue; }
                            fromObjectToValues(count3, false, tempVar);

                            if (tempObject[tempVar].viewType == viewType1)
                            {
                                deleteXMLObject(region);

                                Variables.XMLObjectType2 objectType2 = curFile_XML.objectType2[count3];
                                string[] heights = heightsForARegion(region);

                                if (Start.curFile_Global.inputType == Variables.inputType.STEP) { STEP.Main.curFile_STEP.curAdvancedFace = STEP.Main.curFile_STEP.object2AdvancedFace[count3]; }
                                quickObjectCreation(objectType2, Variables.viewType.top, heights, tempVar);
                            }

                            else
                            {
                                // Outside the chosen view, top polygons and straights bundles are
                                // deleted and other top objects are kept. Every non-top object is
                                // deleted: circles of radius 20 or less directly, all others
                                // through delete1.
                                bool delete1 = false;

                                if (tempObject[tempVar].viewType == Variables.viewType.top)
                                {
                                    if (tempObject[tempVar].objectType2 == Variables.XMLObjectType2.straightsbundle || tempObject[tempVar].objectType2 == Variables.XMLObjectType2.polygon) { delete1 = true; }
                                }
                                else
                                {
                                    if (tempObject[tempVar].objectType2 == Variables.XMLObjectType2.circle && tempObject[tempVar].coords[3] <= 20) { deleteXMLObject(region); }
                                    else { delete1 = true; }
                                }

                                if (delete1 == true) { deleteXMLObject(region); }
                            }
                        }
                        // Runs once, after the loop, switching the global view bookkeeping from
                        // the chosen view to top.
                        updatingGlobalVariablesViewType(viewType1, Variables.viewType.top);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a two-element array. output[1] is the stored maximum height for curViewType's
        /// group: subType 1 reads maxStoredHeight_*, subType 2 reads maxStoredHeight2_*, back
        /// counts with front, right with left, any other view uses the top value, and any other
        /// subType gives 0. output[0] is the index, stored as a double, of a valid object in
        /// curViewType whose relative height is near that value at 0.99. Among several, biggestArea
        /// picks the largest bounding box, otherwise the smallest. With no match it is 0.
        /// </summary>
        public static double[] highestHeightInUse(Variables.viewType curViewType, int tempVar, int subType, bool biggestArea)
        {
            double[] output = new double[2];

            // value of the maxStoredHeight
            double height1 = 0;
            if (subType == 1)
            {
                height1 = curFile_XML.maxStoredHeight_TOP;
                if (curViewType == viewType.back || curViewType == viewType.front) { height1 = curFile_XML.maxStoredHeight_FRONT; }
                if (curViewType == viewType.left || curViewType == viewType.right) { height1 = curFile_XML.maxStoredHeight_LEFT; }
            }
            else if (subType == 2)
            {
                height1 = curFile_XML.maxStoredHeight2_TOP;
                if (curViewType == viewType.back || curViewType == viewType.front) { height1 = curFile_XML.maxStoredHeight2_FRONT; }
                if (curViewType == viewType.left || curViewType == viewType.right) { height1 = curFile_XML.maxStoredHeight2_LEFT; }
            }
            output[1] = height1;

            // value of the compairsonHeight that is picked   
            int totObjects = totValidObjects(new Variables.viewType[] { curViewType }, new Variables.XMLObjectType2[] { Variables.XMLObjectType2.circle, Variables.XMLObjectType2.arcsbundle, Variables.XMLObjectType2.polygon, Variables.XMLObjectType2.straightsbundle }, tempVar);
            int count2 = 0;
            // Both arrays are sized from the valid-object count plus one, because matches are
            // stored from index 1.
            double[] areaVals = new double[totObjects + 1];
            int[] arrayInts = new int[totObjects + 1];
            // Every valid object is loaded into slot tempVar and then filtered by view, so that
            // slot is overwritten.
            for (int count3 = 1; count3 <= curFile_XML.object2Count; count3++)
            {
                int region = curFile_XML.object2Region[count3];
                if (region < 1 || curFile_XML.regionWrong[region]) { continue; }
                fromObjectToValues(count3, false, tempVar);
                if (tempObject[tempVar].viewType != curViewType) { continue; }

                string[] heights = heightsForARegion(region);
                double height2 = convertToDouble(heights[0]);
                double height3 = convertToDouble(heights[1]);

                // Bounding-box area from maxMin, whose positions 1 to 4 are minX, maxX, minY and
                // maxY. Example: x from 0 to 10 and y from 2 to 6 give 10 * 4 = 40.
                double tempArea = Math.Abs(tempObject[tempVar].maxMin[2] - tempObject[tempVar].maxMin[1]) * Math.Abs(tempObject[tempVar].maxMin[4] - tempObject[tempVar].maxMin[3]);
                // Only the relative height, heights[1], is compared with the stored maximum.
                if (comparingSimilarVals(height3, height1, 0.99))
                {
                    count2 = count2 + 1;
                    arrayInts[count2] = count3;
                    areaVals[count2] = tempArea;
                }
            }

            int finalObjectCount = 0;
            // A single match needs no sort, and zero matches leave the index at 0.
            if (count2 == 1) { finalObjectCount = arrayInts[1]; }
            else if (count2 > 1)
            {
                // sort the object indexes, in the same way we are sorting the area vals
                if (biggestArea == true) { orderDescendently(areaVals, count2, false); }
                else { orderAscendently(areaVals, count2, false); }
                // The sort orders areaVals and leaves the original positions, in that order, in
                // Start.tempItem.sortIndexArray. Position 1 therefore names the position in
                // arrayInts of the largest or smallest area. Example: areas 30, 90 and 50 sorted
                // descending put position 2 first, so arrayInts[2] is returned.
                finalObjectCount = arrayInts[Start.tempItem.sortIndexArray[1]];
            }

            // Callers cast output[0] back to int.
            output[0] = finalObjectCount;

            return output;
        }

        /// <summary>
        /// Largest absolute relative height among the valid objects of curViewType, or 0 when the
        /// view has none. Each object is loaded into slot tempVar to read its view. Example:
        /// relative heights 5, -12 and 8 give 12.
        /// </summary>
        public static double highestHeightValidObjects(Variables.viewType curViewType, int tempVar)
        {
            double output = 0;

            for (int count3 = 1; count3 <= curFile_XML.object2Count; count3++)
            {
                int region = curFile_XML.object2Region[count3];
                if (region < 1 || curFile_XML.regionWrong[region]) { continue; }
                fromObjectToValues(count3, false, tempVar);
                if (tempObject[tempVar].viewType != curViewType) { continue; }

                string[] heights = heightsForARegion(region);
                if (Math.Abs(convertToDouble(heights[1])) > output) { output = Math.Abs(convertToDouble(heights[1])); }
            }
            return output;
        }

        /// <summary>
        /// Decides whether two loaded top-view objects are pieces of one object split in the
        /// drawing. When they are, the one with the smaller region number is deleted by default,
        /// the other gets the two objects' summed heights, and true is returned. Objects of
        /// different views, of any view other than top, or failing any test below return false with
        /// nothing changed.
        /// </summary>
        public static bool twoObjectsBeingActuallyOne(int tempVar1, int tempVar2)
        {
            bool output = false;

            if (tempObject[tempVar1].viewType != tempObject[tempVar2].viewType) { return output; }

            if (tempObject[tempVar1].viewType == Variables.viewType.top || tempObject[tempVar2].viewType == Variables.viewType.top)
            {
                // targetTempVar is one above the slot that smallBigTwoVals returns for the big
                // option, so highestHeightInUse below loads into a slot apart from both inputs.
                int targetTempVar = (int)smallBigTwoVals(tempVar1, tempVar2, Variables.smallOrbig.big) + 1;
                // Laid out like an object's maxMin: position 0 unused, then minX, maxX, minY and
                // maxY of the whole top view.
                double[] maxMinTOP = new double[] { 0, curFile_XML.minX_TOP, curFile_XML.maxX_TOP, curFile_XML.minY_TOP, curFile_XML.maxY_TOP };

                bool calcsHaveSenseBool = false;
                // The comparison goes on for two objects of the same type, or for two different
                // non-circle types; a circle paired with any other type stops here.
                if (tempObject[tempVar1].objectType2 == tempObject[tempVar2].objectType2) { calcsHaveSenseBool = true; }
                else if (tempObject[tempVar1].objectType2 != Variables.XMLObjectType2.circle && tempObject[tempVar2].objectType2 != Variables.XMLObjectType2.circle) { calcsHaveSenseBool = true; }
                // information compared between according objects
                if (calcsHaveSenseBool == true)
                {
                    calcsHaveSenseBool = false;
                    // circle to circle
                    if (tempObject[tempVar1].objectType2 == Variables.XMLObjectType2.circle)
                    {
                        // Two circles qualify when centre x, centre y and radius are all
                        // near-equal at 0.99.
                        if (comparingSimilarVals(tempObject[tempVar1].coords[1], tempObject[tempVar2].coords[1], 0.99) && comparingSimilarVals(tempObject[tempVar1].coords[2], tempObject[tempVar2].coords[2], 0.99) && comparingSimilarVals(tempObject[tempVar1].coords[3], tempObject[tempVar2].coords[3], 0.99)) { calcsHaveSenseBool = true; }
                    }
                    // everything else
                    else
                    {
                        // count lines or arcs
                        int[] arrayInts1 = validElementsInObject2(tempVar1, tempObject[tempVar1].objectType2);
                        // Position 1 of validElementsInObject2 is read as each object's valid
                        // straight count; tot1 and tot2 both end up as the larger of the two
                        // counts.
                        int[] arrayInts2 = validElementsInObject2(tempVar2, tempObject[tempVar2].objectType2);
                        double tot1 = arrayInts1[1];
                        double tot2 = arrayInts1[1];
                        if (arrayInts2[1] > tot1) { tot2 = arrayInts2[1]; tot1 = arrayInts2[1]; }
                        if (tot1 > 0)
                        {
                            calcsHaveSenseBool = true;
                            if (tempObject[tempVar1].objectType2 != tempObject[tempVar2].objectType2)
                            {
                                // When the types differ, an arcs bundle with six or more arcs
                                // rules the pair out even if straights are shared.
                                if (tempObject[tempVar1].objectType2 == Variables.XMLObjectType2.arcsbundle && tempObject[tempVar1].arcCircle_count >= 6) { calcsHaveSenseBool = false; }
                                else if (tempObject[tempVar2].objectType2 == Variables.XMLObjectType2.arcsbundle && tempObject[tempVar2].arcCircle_count >= 6) { calcsHaveSenseBool = false; }
                            }

                            if (calcsHaveSenseBool == true)
                            {
                                calcsHaveSenseBool = false;
                                
                                // count total number of straights that are common between the two bundles
                                int tot1Similars = commonStraightsSplines(tempVar1, tempVar2, 0.99, false);

                                // Needs at least two shared straights and a share of at least half
                                // the larger straight count. Example: 3 shared out of 5 gives 0.6
                                // and passes; 2 out of 5 gives 0.4 and fails; 1 out of 1 fails on
                                // the minimum of two.
                                if (Convert.ToDouble(tot1Similars) / Convert.ToDouble(tot2) >= 0.50 && tot1Similars >= 2) { calcsHaveSenseBool = true;  }
                            }
                        }
                    }

                    if (calcsHaveSenseBool == true)
                    {
                        calcsHaveSenseBool = false;
                        int tot1 = 0, count1 = 0;
                        // Counts how many of the first object's four bounds lie on the matching
                        // edge of the whole top view; three or more are needed to go on.
                        for (count1 = 1; count1 <= 4; count1++)
                        {
                              if (comparingSimilarVals(tempObject[tempVar1].maxMin[count1], maxMinTOP[count1], 0.99)) { tot1 = tot1 + 1; }
                              else if (comparingSimilarVals(tempObject[tempVar1].maxMin[count1], maxMinTOP[count1], 0.99)) { tot1 = tot1 + 1; }
                        }

                        if (tot1 >= 3)
                        {
                            // result1[1] is the stored maximum top height for subType 1, and only
                            // that value is used here.
                            double[] result1 = highestHeightInUse(Variables.viewType.top, targetTempVar, 1, true);
                            double heightFRONT = Math.Abs(curFile_XML.maxY_FRONT - curFile_XML.minY_FRONT);

                            // The front view's vertical extent must exceed the stored top maximum
                            // and be covered by the two objects' total heights together. Example:
                            // front extent 30, stored maximum 20 and totals 15 and 15 give 30 <=
                            // 30, so the pair is merged; totals 10 and 15 give 25, and nothing
                            // happens.
                            if (heightFRONT > result1[1])
                            {
                                int region1 = tempObject[tempVar1].region;
                                int region2 = tempObject[tempVar2].region;
                                string[] heights1 = heightsForARegion(region1);
                                // Each total is the object's absolute plus relative height.
                                double tolHeight1 = convertToDouble(heights1[0]) + convertToDouble(heights1[1]);
                                string[] heights2 = heightsForARegion(region2);
                                double tolHeight2 = convertToDouble(heights2[0]) + convertToDouble(heights2[1]);

                                if (heightFRONT <= tolHeight1 + tolHeight2)
                                {
                                    // The default deletion target is the smaller of the two region
                                    // numbers.
                                    int deleteRegion = region1;
                                    double area1 = Math.Abs(tempObject[tempVar1].maxMin[2] - tempObject[tempVar1].maxMin[1]) * Math.Abs(tempObject[tempVar1].maxMin[4] - tempObject[tempVar1].maxMin[3]);
                                    double area2 = Math.Abs(tempObject[tempVar2].maxMin[2] - tempObject[tempVar2].maxMin[1]) * Math.Abs(tempObject[tempVar2].maxMin[4] - tempObject[tempVar2].maxMin[3]);

                                    if (region1 > region2) { deleteRegion = region2; }

                                    // With box areas near-equal at 0.85 and different types, an
                                    // arcs bundle among the two is kept and the other object
                                    // deleted, overriding the region rule.
                                    if (comparingSimilarVals(area1, area2, 0.85) && tempObject[tempVar1].objectType2 != tempObject[tempVar2].objectType2)
                                    {
                                        if (tempObject[tempVar1].objectType2 == Variables.XMLObjectType2.arcsbundle) { deleteRegion = region2; }
                                        else if (tempObject[tempVar2].objectType2 == Variables.XMLObjectType2.arcsbundle) { deleteRegion = region1; }
                                    }

                                    deleteXMLObject(deleteRegion);

                                    int keepRegion = region2;
                                    // The survivor is whichever region was not deleted.
                                    if (keepRegion == deleteRegion) { keepRegion = region1; }

                                    // The survivor's absolute height becomes 0 and its relative
                                    // height the combined total, rounded to 6 decimals, set in the
                                    // first object's view.
                                    modifyXMLHeight(keepRegion, 0, Math.Round(tolHeight1 + tolHeight2, 6), true, tempObject[tempVar1].viewType);

                                    output = true;
                                }
                            }
                        }
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Shifts the object at curIndex by increaseX and increaseY and recreates it in its own
        /// view, with a freshly computed absolute height and its former total height as relative
        /// height. The original region is then deleted. Slots tempVar and tempVar + 1 are
        /// overwritten.
        /// </summary>
        public static void relocateObjectsInView(int curIndex, double increaseX, double increaseY, int tempVar, bool correctionApplicable, double[] curMaxMinViewType)
        {
            int curRegion = curFile_XML.object2Region[curIndex];
            string[] heights = heightsForARegion(curRegion);
            // Total height before the move, absolute plus relative; it becomes the new relative
            // height. Example: absolute 4 and relative 6 give 10.
            double baseHeight = convertToDouble(heights[0]) + convertToDouble(heights[1]);

            // locate everything in TOP view
            fromObjectToValues(curIndex, false, tempVar);
            // The next slot is restarted as scratch for maxMinAdaptedToNonTopObject.
            int tempVar2 = tempVar + 1;
            Current_OBJECT.restart(tempVar2);
            int count4 = 0;
            double[] maxMinOthers = maxMinAdaptedToNonTopObject(tempVar, tempVar2, 0);
            double increaseX1 = increaseX;
            double increaseY1 = increaseY;
            
            if (correctionApplicable == true)
            {
                increaseX1 = 1.01 * increaseX;
                if (Math.Abs(tempObject[tempVar].maxMin[1] - maxMinOthers[1]) > Math.Abs(tempObject[tempVar].maxMin[2] - maxMinOthers[2])) { increaseX1 = 0.99 * increaseX; }
                increaseY1 = 1.01 * increaseY;
                if (Math.Abs(tempObject[tempVar].maxMin[3] - maxMinOthers[3]) > Math.Abs(tempObject[tempVar].maxMin[4] - maxMinOthers[4])) { increaseY1 = 0.99 * increaseY; }
            }


            increaseX1 = increaseX;
            increaseY1 = increaseY;
            // A circle moves by shifting its centre; its radius is kept.
            if (tempObject[tempVar].objectType2 == Variables.XMLObjectType2.circle)
            {
                tempObject[tempVar].coords[1] = tempObject[tempVar].coords[1] + increaseX1;
                tempObject[tempVar].coords[2] = tempObject[tempVar].coords[2] + increaseY1;
            }
            else
            {
                // Plain straights and splines are used by default. An arcs bundle keeps its lines
                // in the arc-specific arrays, which are swapped in below.
                int straightsCount = tempObject[tempVar].straightsCount;
                string[,] straights = tempObject[tempVar].straights;
                int splinesCount = tempObject[tempVar].splinesCount;
                string[,] splines = tempObject[tempVar].splines;

                if (tempObject[tempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
                {
                    straightsCount = tempObject[tempVar].arcStraight_count;
                    straights = tempObject[tempVar].arcStraight_vals;
                    splinesCount = tempObject[tempVar].arcSpline_count;
                    splines = tempObject[tempVar].arcSpline_vals;
                }

                if (straightsCount > 0)
                {
                    // Each straight row holds two 'x,y' strings, and both are parsed, shifted and
                    // written back. Example: '3,4' moved by (2, -1) becomes '5,3'. Rows with a
                    // null end are left as they are. The do-while reads row 1 before testing,
                    // which is why the count check above guards it.
                    do
                    {
                        count4 = count4 + 1;
                        if (straights[count4, 1] != null && straights[count4, 2] != null)
                        {
                            for (int count5 = 1; count5 <= 2; count5++)
                            {
                                double[] valsFromLine = valsInStraightString(straights[count4, count5]);
                                straights[count4, count5] = convertDoubleToString(valsFromLine[1] + increaseX1) + "," + convertDoubleToString(valsFromLine[2] + increaseY1);
                            }
                        }
                    } while (count4 < straightsCount);

                    // The arrays were edited through the local reference; these assignments put
                    // the array and count back on the field that matches the object type.
                    if (tempObject[tempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
                    {
                        tempObject[tempVar].arcStraight_vals = straights;
                        tempObject[tempVar].arcStraight_count = straightsCount;
                    }
                    else
                    {
                        tempObject[tempVar].straights = straights;
                        tempObject[tempVar].straightsCount = straightsCount;
                    }
                }
                if (splinesCount > 0)
                {
                    count4 = 0;
                    do
                    {
                        count4 = count4 + 1;
                        // Spline rows hold four 'x,y' points, and each is shifted the same way; a
                        // row with any null point is left unchanged.
                        if (splines[count4, 1] != null && splines[count4, 2] != null && splines[count4, 3] != null && splines[count4, 4] != null)
                        {
                            for (int count5 = 1; count5 <= 4; count5++)
                            {
                                double[] valsFromLine = valsInStraightString(splines[count4, count5]);
                                splines[count4, count5] = convertDoubleToString(valsFromLine[1] + increaseX1) + "," + convertDoubleToString(valsFromLine[2] + increaseY1);
                            }
                        }
                    } while (count4 < splinesCount);

                    if (tempObject[tempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
                    {
                        tempObject[tempVar].arcSpline_vals = splines;
                        tempObject[tempVar].arcSpline_count = splinesCount;
                    }
                    else
                    {
                        tempObject[tempVar].splines = splines;
                        tempObject[tempVar].splinesCount = splinesCount;
                    }
                }

                if (tempObject[tempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
                {
                    // Only arc centres, columns 1 and 2, move; the radius and angle columns stay.
                    // The do-while handles row 1 before checking arcCircle_count, so the bundle is
                    // expected to hold at least one arc.
                    count4 = 0;
                    do
                    {
                        count4 = count4 + 1;
                        tempObject[tempVar].arcCircle_vals[count4, 1] = tempObject[tempVar].arcCircle_vals[count4, 1] + increaseX1;
                        tempObject[tempVar].arcCircle_vals[count4, 2] = tempObject[tempVar].arcCircle_vals[count4, 2] + increaseY1;
                    } while (count4 < tempObject[tempVar].arcCircle_count);
                }
            }


            // calculate heights
            double newHeight0 = calculateAbsHeight(tempObject[tempVar].viewType);
            // calculateAbsHeight recomputes the absolute height for the object's view, while the
            // relative height is the old total. Both go back as strings into the heights array
            // that was read at entry.
            double newHeight1 = baseHeight;
            heights[0] = convertDoubleToString(newHeight0);
            heights[1] = convertDoubleToString(newHeight1);


            // move the object to its new destination as NON-TOP SHAPE
            Start.curItem_Global.dontUpdate = true;
            // Creation runs with Start.curItem_Global.dontUpdate raised, and it is lowered right
            // after. For STEP input, the source object's advanced face, looked up through its
            // global index, is selected first.
            if (Start.curFile_Global.inputType == Variables.inputType.STEP) { STEP.Main.curFile_STEP.curAdvancedFace = STEP.Main.curFile_STEP.object2AdvancedFace[tempObject[tempVar].globalIndex]; }
            quickObjectCreation(tempObject[tempVar].objectType2, tempObject[tempVar].viewType, heights, tempVar);
            // The original region, saved at entry, is deleted only after the replacement has been
            // created from slot tempVar.
            Start.curItem_Global.dontUpdate = false;

            // delete the object in the TOP view
            deleteXMLObject(curRegion);
        }

        /// <summary>
        /// Prepares heights before the later height rules, after first calling
        /// Main.updateGlobalVariables. For a top or undefined target, the largest top object, when
        /// nothing contains it, is either raised to the stored top maximum or has a negative
        /// relative height made positive. For STEP input and the same targets, every valid object
        /// holding three or more others goes to allInternalCirclesSameHeight. Slots tempVar and
        /// tempVar + 1 are used.
        /// </summary>
        public static void heightsPreActions(int tempVar, Variables.viewType targetViewType)
        {
            Main.updateGlobalVariables(tempVar, 2);
            if (targetViewType == Variables.viewType.top || targetViewType == viewType.undefined)
            {
                biggestAreaPerViewType(new Variables.viewType[] { Variables.viewType.top }, new Variables.XMLObjectType2[] { Variables.XMLObjectType2.arcsbundle, Variables.XMLObjectType2.circle, Variables.XMLObjectType2.polygon, Variables.XMLObjectType2.straightsbundle }, tempVar + 1);
                // biggestAreaPerViewType leaves the index of the largest top object in
                // Start.curItem_Global.curTempIndex, which is read here; only that stored index is
                // used.
                int count2 = Start.curItem_Global.curTempIndex;
                // Only an object that has no containing object, value 0, is handled.
                if (Main.objectContainingIt00[count2] == 0)
                {
                    int region = curFile_XML.object2Region[count2];
                    string[] heights = heightsForARegion(region);
                    double height3 = convertToDouble(heights[1]);
                                        
                    bool continueCorrActions = false;
                    // Raising is considered only when the magnitude of its relative height is
                    // below the stored top maximum.
                    if (Math.Abs(height3) < curFile_XML.maxStoredHeight_TOP)
                    {
                        double[] result1 = highestHeightInUse(Variables.viewType.top, tempVar, 1, true);


                        // The object is raised when no top object sits at the stored maximum, or
                        // the one found there is a circle. The largest object must itself be
                        // neither an arcs bundle nor a circle, and the front or left vertical
                        // extent must exceed its height. Example: stored maximum 40, relative
                        // height 25 and front extent 40 make the relative height 40.
                        if (result1[0] == 0 || curFile_XML.objectType2[(int)result1[0]] == Variables.XMLObjectType2.circle)
                        {
                            if (curFile_XML.objectType2[count2] != Variables.XMLObjectType2.arcsbundle && curFile_XML.objectType2[count2] != Variables.XMLObjectType2.circle)
                            {
                                if (Math.Abs(curFile_XML.maxY_FRONT - curFile_XML.minY_FRONT) > Math.Abs(height3) || Math.Abs(curFile_XML.maxY_LEFT - curFile_XML.minY_LEFT) > Math.Abs(height3))
                                {
                                    modifyXMLHeight(region, 0, curFile_XML.maxStoredHeight_TOP, true, Variables.viewType.top);
                                    continueCorrActions = true;
                                }
                            }
                        }
                    }

                    // When no raise happened, a negative relative height is replaced by its
                    // magnitude: -12 becomes 12, and a positive height is left alone.
                    if (continueCorrActions == false)
                    {
                        if (height3 < 0) { modifyXMLHeight(region, 0, Math.Abs(height3), true, Variables.viewType.top); }
                    }
                }
            }

            // allInternalCirclesSameHeight
            // this program affects the STEP FILES only
            if (Start.curFile_Global.inputType == Variables.inputType.STEP)
            {
                if (targetViewType == Variables.viewType.top || targetViewType == viewType.undefined)
                {
                    // this subroutine allows to pick the proper height from
                    // the information provided that comes from the internal circles which
                    // for most cases include the critical height information
                    for (int count3 = 1; count3 <= curFile_XML.object2Count; count3++)
                    {
                        int region = curFile_XML.object2Region[count3];
                        if (region >= 1 && !curFile_XML.regionWrong[region])
                        {
                            // only if we have more than 2
                            if (Main.containedElements00[count3, 0] >= 3)
                            {
                                allInternalCirclesSameHeight(count3, tempVar);
                            }
                        }
                    }
                }
            }

            return;
        }
        
        /// <summary>
        /// Looks at what object count1 contains. It proceeds only if every valid contained
        /// non-circle has relative height 0, there are 3 to 14 circles with a mean radius above 1,
        /// and most circles share one height. The container then takes that shared height, and each
        /// counted circle gets a second height, taken either from a height shared by what lies
        /// inside the circles or from the container's old height. It returns false in every case;
        /// its results are written through modifyXMLHeight. Slot lastTempVar is overwritten.
        /// </summary>
        private static bool allInternalCirclesSameHeight(int count1, int lastTempVar)
        {
            // check total number of circles contained in the first object
            bool output = false;

            // check all of the surrounded objects are circles
            string[] heights = heightsForARegion(curFile_XML.object2Region[count1]);
            bool circlesOnly = true;
            int circlesRead = 0;
            // The three arrays hold, for each counted circle from index 1, its relative height
            // magnitude, its object index, and the height found inside it (0 when none).
            double[] circlesHeight = new double[Main.containedElements00[count1, 0] + 1];
            int[] circleObjectsIndices = new int[Main.containedElements00[count1, 0] + 1];
            double[] relativeHeightsOtherObjects = new double[Main.containedElements00[count1, 0] + 1];
            double totalRadiiSum = 0;
            for (int count4 = 1; count4 <= Main.containedElements00[count1, 0]; count4++)
            {
                int count2 = Main.containedElements00[count1, count4];
                int region = curFile_XML.object2Region[count2];
                if (region >= 1 && !curFile_XML.regionWrong[region])
                {
                    string[] heights1 = heightsForARegion(region);

                    if (curFile_XML.objectType2[count2] == Variables.XMLObjectType2.circle)
                    {
                        circlesRead = circlesRead + 1;
                        circlesHeight[circlesRead] = Math.Abs(convertToDouble(heights1[1]));
                        circleObjectsIndices[circlesRead] = count2;

                        // This calc gives us do make sure circles are not actually just bits of arcsbundle divisions, because otherwise
                        // the actual correct value is the one cast by the circle surrounding it
                        fromObjectToValues(count2, false, lastTempVar);
                        totalRadiiSum = totalRadiiSum + tempObject[lastTempVar].coords[3];
                        // A circle holding exactly one object takes that object's height as its
                        // inner height, but only when that object is a valid circle.
                        if (Main.containedElements00[count2, 0] == 1)
                        {
                            int count3 = Main.containedElements00[count2, 1];
                            int region1 = curFile_XML.object2Region[count3];
                            if (region1 > 0 && !curFile_XML.regionWrong[region1])
                            {
                                if (curFile_XML.objectType2[count3] == Variables.XMLObjectType2.circle)
                                {
                                    string[] heights2 = heightsForARegion(region1);
                                    relativeHeightsOtherObjects[circlesRead] = Math.Abs(convertToDouble(heights2[1]));
                                }
                            }
                        }
                        else if (Main.containedElements00[count2, 0] > 1)
                        {
                            // A circle holding several objects collects every valid one, circle or
                            // not. When they all share the first one's height at 0.99, that height
                            // is its inner height; otherwise circlesOnly becomes false and the
                            // whole analysis stops.
                            int totalInternalCirclesContained = 0;
                            double[] auxArray = new double[Main.containedElements00[count2, 0] + 1];
                            for (int count5 = 1; count5 <= Main.containedElements00[count2, 0]; count5++)
                            {
                                int count6 = Main.containedElements00[count2, count5];
                                int region2 = curFile_XML.object2Region[count6];
                                if (region2 >= 1 && !curFile_XML.regionWrong[region2])
                                {
                                    string[] heights2 = heightsForARegion(region2);
                                    totalInternalCirclesContained = totalInternalCirclesContained + 1;
                                    auxArray[totalInternalCirclesContained] = Math.Abs(convertToDouble(heights2[1]));
                                }
                            }
                            double height5 = auxArray[1];

                            // check if all of the surrounded circles have the same height
                            int count7 = 1;
                            do
                            {
                                count7 = count7 + 1;
                                if (comparingSimilarVals(height5, Math.Abs(auxArray[count7]), 0.99) == false)
                                {
                                    circlesOnly = false;
                                    break;
                                }
                            } while (count7 < totalInternalCirclesContained);

                            if (circlesOnly == true)
                            {
                                relativeHeightsOtherObjects[circlesRead] = height5;
                            }
                        }
                    }
                    else
                    {
                        // A valid non-circle with a non-zero relative height shows the container
                        // holds more than flat circles, so the analysis stops.
                        if (convertToDouble(heights1[1]) != 0) { circlesOnly = false; }
                    }

                    if (!circlesOnly) { break; }
                }
            }

            // Stops on fifteen or more circles, or on a mean radius of 1 or less. Example: radii
            // 0.5, 0.8 and 1.2 average 0.83, so the method returns.
            if (circlesRead >= 15 || totalRadiiSum / Convert.ToDouble(circlesRead) <= 1) { return false; }

            if (circlesOnly == true && circlesRead >= 3)
            {
                int count2 = 0;
                double M1 = 0;
                // Mode search: for each circle, count the later circles with a near-equal height.
                // The first circle with the highest count sets M1, and count2 + 1 turns later
                // matches into a group size. Example: heights 5, 5, 5 and 8 give 2 later matches
                // for the first 5, so M1 is 5 and the group size is 3.
                for (int count4 = 1; count4 <= circlesRead - 1; count4++)
                {
                    int tempCount = 0;
                    for (int count3 = count4 + 1; count3 <= circlesRead; count3++)
                    {
                        if (comparingSimilarVals(circlesHeight[count4], circlesHeight[count3], 0.99)) { tempCount = tempCount + 1; }
                    }
                    if (tempCount > count2) { count2 = tempCount; M1 = circlesHeight[count4]; }
                }

                if (count2 > 0) { count2 = count2 + 1; }
                double relHeight1 = M1;

                double relHeight2 = 0;
                // M1 must be positive, and the group size must pass comparingSimilarVals against
                // the circle count at 0.8, for example 3 circles out of 4.
                if (M1 > 0 && comparingSimilarVals(Convert.ToDouble(count2), Convert.ToDouble(circlesRead), 0.8))
                {
                    bool otherObjectModify = false;
                    // check if all of the circles have the same offset (for the higher value) and then
                    // that offset from the highests to the lowest and that way we get the height of the higher object
                    // comparing offsets
                    if (circlesRead >= 2)
                    {
                        // The same mode search runs over inner heights, skipping circles without
                        // one, but only when the first or second circle has an inner height. If
                        // that group passes, its height becomes relHeight2, and the objects inside
                        // those circles are set to zero later.
                        if (relativeHeightsOtherObjects[1] != 0 || relativeHeightsOtherObjects[2] != 0)
                        {
                            count2 = 0;
                            M1 = 0;
                            for (int count4 = 1; count4 <= circlesRead - 1; count4++)
                            {
                                if (relativeHeightsOtherObjects[count4] != 0)
                                {
                                    int tempCount = 0;
                                    for (int count3 = count4 + 1; count3 <= circlesRead; count3++)
                                    {
                                        if (comparingSimilarVals(relativeHeightsOtherObjects[count4], relativeHeightsOtherObjects[count3], 0.99)) { tempCount = tempCount + 1; }
                                    }
                                    if (tempCount > count2) { count2 = tempCount; M1 = relativeHeightsOtherObjects[count4]; }
                                }
                            }
                            if (count2 > 0) { count2 = count2 + 1; }

                            if (comparingSimilarVals(Convert.ToDouble(count2), Convert.ToDouble(circlesRead), 0.8))
                            {
                                relHeight2 = M1;
                                otherObjectModify = true;
                            }
                        }
                    }


                    // Without a shared inner height, relHeight2 comes from the container's old
                    // relative height h and the current M1, which is the inner-height mode if that
                    // search ran and the circle mode otherwise. It is h when M1 > h, |relHeight1 -
                    // h| when M1 < h, and 0 when they are equal. Example: circle mode 4 and h 10
                    // give 6.
                    if (relHeight2 == 0)
                    {
                        if (M1 > Math.Abs(convertToDouble(heights[1])))
                        {
                            relHeight2 = Math.Abs(convertToDouble(heights[1]));
                        } 
                        else if (M1 < Math.Abs(convertToDouble(heights[1])))
                        {
                            relHeight2 = Math.Abs(relHeight1 - Math.Abs(convertToDouble(heights[1])));
                        }
                        else { relHeight2 = 0; }
                    }

                    // The container's absolute height becomes 0 and its relative height the circle
                    // mode relHeight1.
                    modifyXMLHeight(curFile_XML.object2Region[count1], 0, relHeight1, true, Variables.viewType.undefined);

                    // put as a 0/0 all of the circles                    
                    for (int count4 = 1; count4 <= Main.containedElements00[count1, 0]; count4++)
                    {
                        int count3 = Main.containedElements00[count1, count4];
                        int region = curFile_XML.object2Region[count3];
                        // Only the circles counted in the first pass are changed; intInArray looks
                        // them up in circleObjectsIndices, positions 1 to circlesRead.
                        if (region >= 1 && (!curFile_XML.regionWrong[region] && intInArray(count3, circleObjectsIndices, 1, circlesRead)))
                        {
                            modifyXMLHeight(region, 0, relHeight2, true, Variables.viewType.undefined);

                            // clean up also the circles inside
                            if (Main.containedElements00[count3, 0] > 0)
                            {
                                // Circles inside those circles are set to 0/0 only when the shared
                                // inner height was used as relHeight2.
                                if (otherObjectModify)
                                {
                                    for (int count5 = 1; count5 <= Main.containedElements00[count3, 0]; count5++)
                                    {
                                        int count6 = Main.containedElements00[count3, count5];
                                        int region1 = curFile_XML.object2Region[count6];
                                        if (region1 >= 1 && (!curFile_XML.regionWrong[region1] && curFile_XML.objectType2[count6] == Variables.XMLObjectType2.circle))
                                        {
                                            modifyXMLHeight(region1, 0, 0, true, Variables.viewType.undefined);
                                        }
                                    }
                                }
                            }
                        }
                    }                    
                }
            }
            return output;
        }

        /// <summary>
        /// Handles two arcs bundles with near-equal relative heights where one contains the other.
        /// They qualify when each contains the other, or when one contains the other and they share
        /// at least two elements and at least 65% of the smaller valid-element total. A contained
        /// bundle holding nothing is then set to 0/0; otherwise the dominant circle heights inside
        /// each bundle decide the heights. Returns true only from the circle-based branches.
        /// </summary>
        private static bool twoEquivalentArcsBundles(int count1, int count2, int tempVar, int tempVar2, double relHeight1, double relHeight2)
        {
            bool output = false;

            bool actionable = false;
            if (Main.objectContainingIt00[count1] == count2 && Main.objectContainingIt00[count2] == count1) { actionable = true; }
            else if (Main.objectContainingIt00[count1] == count2 || Main.objectContainingIt00[count2] == count1)
            {
                // calculate how many objects are valid bundles
                int[] arrayInt1 = validElementsInObject2(tempVar, XMLObjectType2.arcsbundle);
                int[] arrayInt2 = validElementsInObject2(tempVar2, XMLObjectType2.arcsbundle);
                // tot1 is the smaller of the two bundles' valid totals, each the sum of positions
                // 1 to 3 of validElementsInObject2.
                int tot1 = arrayInt1[1] + arrayInt1[2] + arrayInt1[3];
                if (arrayInt2[1] + arrayInt2[2] + arrayInt2[3] < tot1) { tot1 = arrayInt2[1] + arrayInt2[2] + arrayInt2[3]; }

                // calculate how many common elements are similar
                int[] equalItems = commonItemsBundle(tempVar, tempVar2, false, false, false);
                int tot2 = equalItems[1] + equalItems[2] + equalItems[3];
                // Example: 4 shared elements against a smaller total of 6 give 0.67 and qualify,
                // while a single shared element fails on the minimum of two.
                if (Convert.ToDouble(tot2) / Convert.ToDouble(tot1) >= 0.65 && tot2 >= 2) { actionable = true; }
            }

            if (actionable == true)
            {
                int region1 = tempObject[tempVar].region;
                int region2 = tempObject[tempVar2].region;

                // An empty contained bundle is set to 0/0, and output stays false on this path.
                if (Main.containedElements00[count1, 0] == 0 && Main.objectContainingIt00[count1] == count2) 
                {
                    modifyXMLHeight(region1, 0, 0, true, viewType.undefined);
                }
                else if (Main.containedElements00[count2, 0] == 0 && Main.objectContainingIt00[count2] == count1) 
                {
                    modifyXMLHeight(region2, 0, 0, true, viewType.undefined);
                }
                else
                {
                    // Collects, from index 1, the relative height magnitudes of the valid circles
                    // each bundle contains.
                    int totSimilarCircles1 = 0;
                    double[] circleHeights1 = new double[Main.containedElements00[count1, 0] + 1];
                    int totSimilarCircles3 = 0;
                    double[] circleHeights2 = new double[Main.containedElements00[count2, 0] + 1];

                    if (Main.containedElements00[count1, 0] > 0)
                    {
                        for (int count3 = 1; count3 <= Main.containedElements00[count1, 0]; count3++)
                        {
                            int count4 = Main.containedElements00[count1, count3];
                            int region3 = curFile_XML.object2Region[count4];
                            if (region3 >= 1 && !curFile_XML.regionWrong[region3] && curFile_XML.objectType2[count4] == Variables.XMLObjectType2.circle)
                            {
                                string[] heights1 = heightsForARegion(region3);
                                totSimilarCircles1 = totSimilarCircles1 + 1;
                                circleHeights1[totSimilarCircles1] = Math.Abs(convertToDouble(heights1[1]));
                            }
                        }
                    }
                    if (Main.containedElements00[count2, 0] > 0)
                    {
                        for (int count3 = 1; count3 <= Main.containedElements00[count2, 0]; count3++)
                        {
                            int count4 = Main.containedElements00[count2, count3];
                            int region3 = curFile_XML.object2Region[count4];
                            if (region3 >= 1 && !curFile_XML.regionWrong[region3] && curFile_XML.objectType2[count4] == Variables.XMLObjectType2.circle)
                            {
                                string[] heights1 = heightsForARegion(region3);
                                totSimilarCircles3 = totSimilarCircles3 + 1;
                                circleHeights2[totSimilarCircles3] = Math.Abs(convertToDouble(heights1[1]));
                            }
                        }
                    }

                    double height1 = 0;
                    int count2x = 0;
                    // Mode of each bundle's circle heights. With one circle, its height is taken
                    // with count 1. Otherwise count2x is the number of later near-equal matches
                    // for the best circle, not the group size.
                    if (totSimilarCircles1 == 1) { count2x = 1; height1 = circleHeights1[1]; }
                    else
                    {
                        for (int count3 = 1; count3 <= totSimilarCircles1 - 1; count3++)
                        {
                            int tempCount = 0;
                            for (int count4 = count3 + 1; count4 <= totSimilarCircles1; count4++)
                            {
                                if (comparingSimilarVals(circleHeights1[count3], circleHeights1[count4], 0.99)) { tempCount = tempCount + 1; }
                            }
                            if (tempCount > count2x) { count2x = tempCount; height1 = circleHeights1[count3]; }
                        }
                    }

                    double height3 = 0;
                    int count3x = 0;
                    if (totSimilarCircles3 == 1) { count3x = 1; height3 = circleHeights2[1]; }
                    else
                    {
                        for (int count3 = 1; count3 <= totSimilarCircles3 - 1; count3++)
                        {
                            int tempCount = 0;
                            for (int count4 = count3 + 1; count4 <= totSimilarCircles3; count4++)
                            {
                                if (comparingSimilarVals(circleHeights2[count3], circleHeights2[count4], 0.99)) { tempCount = tempCount + 1; }
                            }
                            if (tempCount > count3x) { count3x = tempCount; height3 = circleHeights2[count3]; }
                        }
                    }

                    // A mode backed by fewer than 80% of the bundle's circles is dropped. Example:
                    // 2 later matches among 4 circles give 0.5, so height1 becomes 0. The height1
                    // > 0 test keeps a bundle without circles away from the division.
                    if (height1 > 0 && Convert.ToDouble(count2x) / Convert.ToDouble(totSimilarCircles1) < 0.8) { height1 = 0; }
                    if (height3 > 0 && Convert.ToDouble(count3x) / Convert.ToDouble(totSimilarCircles3) < 0.8) { height3 = 0; }

                    relHeight1 = Math.Abs(relHeight1);
                    relHeight2 = Math.Abs(relHeight2);
                    // relHeight1 is the shared height the caller passed in. When both modes equal
                    // it, the bundle with the larger box gets that height and the other gets 95%
                    // of it, rounded to 6 decimals, and true is returned. Example: 10 gives 10 and
                    // 9.5.
                    if (comparingSimilarVals(height1, relHeight1, 0.99) || comparingSimilarVals(height3, relHeight1, 0.99))
                    {
                        // correct one of the two values
                        if (comparingSimilarVals(height1, relHeight1, 0.99) && comparingSimilarVals(height3, relHeight1, 0.99))
                        {
                            double area1 = Math.Abs(tempObject[tempVar].maxMin[2] - tempObject[tempVar].maxMin[1]) * Math.Abs(tempObject[tempVar].maxMin[4] - tempObject[tempVar].maxMin[3]);
                            double area2 = Math.Abs(tempObject[tempVar2].maxMin[2] - tempObject[tempVar2].maxMin[1]) * Math.Abs(tempObject[tempVar2].maxMin[4] - tempObject[tempVar2].maxMin[3]);

                            if (area1 >= area2)
                            {
                                modifyXMLHeight(region1, 0, height1, true, viewType.undefined);
                                modifyXMLHeight(region2, 0, Math.Round(0.95 * height1, 6), true, viewType.undefined);
                            }
                            else
                            {
                                modifyXMLHeight(region2, 0, height1, true, viewType.undefined);
                                modifyXMLHeight(region1, 0, Math.Round(0.95 * height1, 6), true, viewType.undefined);
                            }
                            return true;
                        }

                        // When only one mode equals the shared height, that mode is cleared, so
                        // the other bundle's mode decides.
                        if (comparingSimilarVals(height3, relHeight1, 0.99)) { height3 = 0; }
                        else { height1 = 0; }
                    }                    

                    // With exactly one mode left, its bundle takes it as relative height with
                    // absolute 0, and its circles at that height are set to 0/0. With both modes
                    // or neither left, nothing changes and false is returned.
                    if (height1 > 0 && height3 == 0)
                    {
                        modifyXMLHeight(region1, 0, height1, true, viewType.undefined);

                        for (int count3 = 1; count3 <= Main.containedElements00[count1, 0]; count3++)
                        {
                            int count4 = Main.containedElements00[count1, count3];
                            int region3 = curFile_XML.object2Region[count4];
                            if (region3 >= 1 && !curFile_XML.regionWrong[region3] && curFile_XML.objectType2[count4] == Variables.XMLObjectType2.circle)
                            {
                                string[] heights1 = heightsForARegion(region3);
                                if (comparingSimilarVals(Math.Abs(convertToDouble(heights1[1])), height1, 0.99)) { modifyXMLHeight(region3, 0, 0, true, viewType.undefined); }
                            }
                        }
                        return true;
                    }
                    else if (height3 > 0 && height1 == 0)
                    {
                        modifyXMLHeight(region2, 0, height3, true, viewType.undefined);

                        for (int count3 = 1; count3 <= Main.containedElements00[count2, 0]; count3++)
                        {
                            int count4 = Main.containedElements00[count2, count3];
                            int region3 = curFile_XML.object2Region[count4];
                            if (region3 >= 1 && !curFile_XML.regionWrong[region3] && curFile_XML.objectType2[count4] == Variables.XMLObjectType2.circle)
                            {
                                string[] heights1 = heightsForARegion(region3);
                                if (comparingSimilarVals(Math.Abs(convertToDouble(heights1[1])), height3, 0.99)) { modifyXMLHeight(region3, 0, 0, true, viewType.undefined); }
                            }
                        }
                        return true;
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Adjusts the height of object count1 (region1, loaded in slot tempVar) against its
        /// containing object count2, which is loaded into tempVar2. The rules are tried in order,
        /// and most return as soon as they apply. height1 and height3 are the absolute heights and
        /// height2 and height4 the relative heights of the contained object and its container.
        /// Slots tempVar2 + 1 and above may be used as scratch.
        /// </summary>
        public static bool updateHeightFromObjectContainingIt(int count1, Variables.viewType viewType1, int tempVar, int tempVar2, int region1)
        {
            bool output = false;

            int count2 = Main.objectContainingIt00[count1];
            int region2 = curFile_XML.object2Region[count2];

            string[] heights = heightsForARegion(region1);
            double height1 = convertToDouble(heights[0]);
            double height2 = convertToDouble(heights[1]);

            string[] heights2 = heightsForARegion(region2);
            double height3 = convertToDouble(heights2[0]);
            double height4 = convertToDouble(heights2[1]);

            fromObjectToValues(count2, false, tempVar2);

            // && binds tighter than ||, so the block runs when the contained object is in the top
            // view with a negative relative height, or the container is. Only when the largest top
            // object is one of the two and has the negative height is that height flipped and read
            // again. Example: -7 becomes 7.
            if (height2 < 0 && tempObject[tempVar].viewType == Variables.viewType.top || height4 < 0 && tempObject[tempVar2].viewType == Variables.viewType.top)
            {
                biggestAreaPerViewType(new Variables.viewType[] { Variables.viewType.top }, 
                    new Variables.XMLObjectType2[] { Variables.XMLObjectType2.circle, Variables.XMLObjectType2.arcsbundle, Variables.XMLObjectType2.polygon, Variables.XMLObjectType2.straightsbundle }, tempVar2);
                if (Start.curItem_Global.curTempIndex == count1 && height2 < 0)
                {
                    modifyXMLHeight(region1, 0, Math.Abs(height2), true, viewType.top);
                    heights = heightsForARegion(region1);
                    height1 = convertToDouble(heights[0]);
                    height2 = convertToDouble(heights[1]);
                }
                else if (Start.curItem_Global.curTempIndex == count2 && height4 < 0)
                {
                    modifyXMLHeight(region2, 0, Math.Abs(height4), true, viewType.top);
                    heights2 = heightsForARegion(region2);
                    height3 = convertToDouble(heights2[0]);
                    height4 = convertToDouble(heights2[1]);
                }
            }

            // for arcsbundles with opposed orientation
            if (comparingSimilarVals(height2, height4, 0.99) && curFile_XML.objectType2[count1] == curFile_XML.objectType2[count2] && curFile_XML.objectType2[count1] == Variables.XMLObjectType2.arcsbundle)
            {
                // Two arcs bundles at near-equal relative heights go to twoEquivalentArcsBundles
                // first, and a true result from it ends the method.
                if (twoEquivalentArcsBundles(count1, count2, tempVar, tempVar2, height2, height4))
                {
                    return true;
                }
            }

            // get other info from the other object
            fromObjectToValues(count2, false, tempVar2);
            // Slot tempVar2 + 1 is restarted only when empty, for the helpers that take it as
            // scratch.
            if (tempObject[tempVar2 + 1] == null) { Current_OBJECT.restart(tempVar2 + 1); }

            // A contained object above its container, both positive, and holding nothing, is set
            // to 0/0 when the container's own container has relative height 0 or a magnitude near
            // the contained height at 0.99. Example: contained 12, container 5 and outer container
            // 12 give 0/0.
            if (height2 > 0 && height4 > 0 && height2 > height4 && Main.objectContainingIt00[count2] > 0 && Main.containedElements00[count1, 0] == 0)
            {
                int region2x = curFile_XML.object2Region[Main.objectContainingIt00[count2]];
                string[] heights2x = heightsForARegion(region2x);
                bool match = false;
                if (comparingSimilarVals(Math.Abs(convertToDouble(heights2x[1])), Math.Abs(height2), 0.99)) { match = true; }
                else if (convertToDouble(heights2x[1]) == 0) { match = true; }
                if (match == true)
                {
                    modifyXMLHeight(region1, 0, 0, true, viewType.undefined);
                    return true;
                }
            }

            // condition in cases we have a 0/0 that is within a circle, then the circle is updated and should have the same height relatively to CAD_FACE as the other
            // circle has, because the shape is closed
            if (comparingSimilarVals(height3 + height4, 0, 0.99))
            {
                // The container's heights sum to about zero. A container that is an arcs bundle
                // with no container of its own ends the method with true and no change. Otherwise
                // the container's relative height is replaced below, keeping its absolute height,
                // and true is returned.
                if (comparingSimilarVals(height3 + height4, 0, 0.99) && curFile_XML.objectType2[Main.objectContainingIt00[count1]] == Variables.XMLObjectType2.arcsbundle && Main.objectContainingIt00[Main.objectContainingIt00[count1]] == 0) { return true; }

                // find the highest available height for a TOP object, inside FRONT or LEFT view area, where possible
                double[] result1;
                // Choice of height5: with no object at the subType 1 maximum, that maximum is
                // used. With one there but none at the subType 2 maximum, the subType 2 maximum is
                // used. With both, the subType 1 maximum is used, raised by 5% when its object is
                // contained in count1. Example: 20 becomes 21.
                result1 = highestHeightInUse(viewType1, tempVar2, 1, true);
                double height5 = result1[1];
                if (result1[0] > 0)
                {
                    result1 = highestHeightInUse(viewType1, tempVar2, 2, true);
                    height5 = result1[1];
                    if (result1[0] > 0)
                    {
                        result1 = highestHeightInUse(viewType1, tempVar2, 1, true);
                        height5 = result1[1];

                        bool correction = false;
                        for (int count3 = 1; count3 <= Main.containedElements00[count1, 0]; count3++)
                        {
                            if (Main.containedElements00[count1, count3] == (int)result1[0]) { correction = true; break; }
                        }
                        if (correction == true) { height5 = 1.05 * height5; }
                    }
                }
                modifyXMLHeight(region2, height3, height5, true, viewType.undefined);

                heights2 = heightsForARegion(region2);
                height3 = convertToDouble(heights2[0]);
                height4 = convertToDouble(heights2[1]);
                return true;
            }


            // modifty objects having the same height and being next to each other because they are the same object divided in two
            if (comparingSimilarVals(height3 + height4, height1 + height2, 0.99))
            {
                // Both objects have near-equal totals. height5x is the stored maximum for the
                // contained object's view: maxStoredHeight_TOP by default, maxStoredHeight2_LEFT
                // for left or right, and maxStoredHeight2_FRONT for front or back.
                double height5x = curFile_XML.maxStoredHeight_TOP;
                if (tempObject[tempVar].viewType == viewType.left || tempObject[tempVar].viewType == viewType.right) { height5x = curFile_XML.maxStoredHeight2_LEFT; }
                else if (tempObject[tempVar].viewType == viewType.front || tempObject[tempVar].viewType == viewType.back) { height5x = curFile_XML.maxStoredHeight2_FRONT; }

                // A contained object at the stored height inside an arcs bundle is set to 0/0 when
                // it holds nothing, or when it is an arcs bundle whose first contained object sits
                // at 0 or at the stored height.
                if (comparingSimilarVals(height5x, height2, 0.99) && curFile_XML.objectType2[count2] == Variables.XMLObjectType2.arcsbundle)
                {
                    bool calcCriteria = false;
                    if (Main.containedElements00[count1, 0] == 0)
                    {
                        calcCriteria = true;
                    }
                    else if (curFile_XML.objectType2[count1] == Variables.XMLObjectType2.arcsbundle)
                    {
                        string[] heightsx = heightsForARegion(curFile_XML.object2Region[Main.containedElements00[count1, 1]]);

                        if (comparingSimilarVals(convertToDouble(heightsx[1]), 0, 0.99) || comparingSimilarVals(convertToDouble(heightsx[1]), height5x, 0.99))
                        {
                            calcCriteria = true;
                        }
                    }

                    if (calcCriteria == true)
                    {
                        modifyXMLHeight(region1, 0, 0, true, viewType.undefined);
                        return true;
                    }

                    // Otherwise it gets 95% of the stored height. Math.Round without a digit count
                    // rounds to a whole number: 0.95 * 37 = 35.15 gives 35. Contained objects
                    // sitting at the stored height are then set to 0/0.
                    modifyXMLHeight(region1, 0, Math.Round(0.95 * height5x), true, viewType.undefined);

                    // put as a 0/0 all of the circles
                    for (int count3 = 1; count3 <= Main.containedElements00[count1, 0]; count3++)
                    {
                        int count4 = Main.containedElements00[count1, count3];
                        int region3 = curFile_XML.object2Region[count4];
                        string[] heights1 = heightsForARegion(region3);

                        if (comparingSimilarVals(height5x, convertToDouble(heights1[1]), 0.99)) { modifyXMLHeight(region3, 0, 0, true, viewType.undefined); }
                    }
                    return true;
                }
                else if (comparingSimilarVals(height4, height5x, 0.9) && Main.objectContainingIt00[count2] == 0 && tempObject[tempVar].objectType2 == XMLObjectType2.circle && tempObject[tempVar2].objectType2 == XMLObjectType2.arcsbundle)
                {
                    // A circle inside an outermost arcs bundle that is near the stored height at
                    // 0.9 is set to 0/0.
                    modifyXMLHeight(region1, 0, 0, true, viewType.undefined);
                    return true;
                }
                else if (!comparingSimilarVals(height2, height4, 0.985) && comparingSimilarVals(height4, height5x, 0.985) && Main.objectContainingIt00[count2] == 0) { return true; }

                // just in case the two objects are actually the same object separated in two different 
                bool continueCalcs = true;
                // Reached only when none of the three rules above applied; the last of them
                // returns true with no change when the heights differ at 0.985 while the outermost
                // container sits at the stored height. When the container is outermost, or is
                // itself contained by count1, a merge by twoObjectsBeingActuallyOne is tried, and
                // a merge makes the method return false.
                if (Main.objectContainingIt00[count2] == 0 || Main.objectContainingIt00[count2] == count1)
                {
                    if (twoObjectsBeingActuallyOne(tempVar, tempVar2) == true) { continueCalcs = false; }
                }

                // in case the heights are similar and REALLY separated in different objects
                if (continueCalcs == true)
                {
                    // Otherwise an empty contained object becomes 0/0. One that holds objects
                    // keeps its absolute height and gets 95% of its total as relative height.
                    // Example: absolute 2 and relative 18 give relative 19.
                    if (Main.containedElements00[count1, 0] == 0)
                    {
                        modifyXMLHeight(region1, 0, 0, true, viewType.undefined);
                        output = true;
                    }
                    else
                    {
                        modifyXMLHeight(region1, height1, 0.95 * (height2 + height1), true, viewType.undefined);
                        output = true;
                    }
                }
                else { return false; }
            }
            // compare (main) with the rest
            else if (viewType1 == Variables.viewType.top && height2 + height1 >= 2 * (height3 + height4) && height2 + height1 > 0 && height3 + height4 > 0)
            {
                // Top view, with the contained total at least twice the container's and both
                // positive. Only a contained object holding nothing is handled. targetHeight is
                // the stored maximum for viewType1's group.
                if (Main.containedElements00[count1, 0] == 0)
                {
                    double targetHeight = curFile_XML.maxStoredHeight_TOP;
                    if (viewType1 == viewType.front || viewType1 == viewType.back) { targetHeight = curFile_XML.maxStoredHeight_FRONT; }
                    else if (viewType1 == viewType.left || viewType1 == viewType.right) { targetHeight = curFile_XML.maxStoredHeight_LEFT; }

                    bool continueCalcs = true;

                    // calculate the areas of the bundle and the element that is contained within to see if the one
                    // containing it is big enough
                    double area1 = Math.Abs(tempObject[tempVar].maxMin[2] - tempObject[tempVar].maxMin[1]) * Math.Abs(tempObject[tempVar].maxMin[4] - tempObject[tempVar].maxMin[3]);
                    double area2 = Math.Abs(tempObject[tempVar2].maxMin[2] - tempObject[tempVar2].maxMin[1]) * Math.Abs(tempObject[tempVar2].maxMin[4] - tempObject[tempVar2].maxMin[3]);
                    // Skipped when the container holds three or more objects and the contained box
                    // is at most a third of the container's. Example: areas 30 and 100 give 0.3,
                    // so nothing is done.
                    if (Main.containedElements00[Main.objectContainingIt00[count1], 0] >= 3 && area1 / area2 <= 0.33) { continueCalcs = false; }

                    // go or skip the calculation
                    if (continueCalcs == true)
                    {
                        // evaluate the neighborhood of the main object and see if it is covered in all sides or not, in that case controlling the average radius
                        // we do this process in case the surrounded object has a small height, to prevent its height estimation to be affected in a wrong way
                        if (comparingSimilarVals(height2 + height1, targetHeight, 0.5) && comparingSimilarVals(height3 + height4, targetHeight, 0.25) == false)
                        {
                            // The contained object is set to 0/0 when its total is near the stored
                            // height at 0.5 while the container's total is not near it at 0.25.
                            modifyXMLHeight(region1, 0, 0, true, viewType.undefined);
                            output = true;
                        }
                        else if (Main.objectContainingIt00[count2] > 0)
                        {
                            // Otherwise, when the container has a container whose relative height
                            // is near the stored height at 0.95, the contained object is set to
                            // 0/0 as well.
                            string[] heights99 = heightsForARegion(curFile_XML.object2Region[Main.objectContainingIt00[count2]]);

                            if (comparingSimilarVals(convertToDouble(heights99[1]), targetHeight, 0.95))
                            {
                                modifyXMLHeight(region1, 0, 0, true, viewType.undefined);
                                output = true;
                            }
                        }
                        else
                        {
                            // Otherwise, every other valid object in the same view with a box at
                            // least twice the contained one's is checked, and slot tempVar2 + 1 is
                            // overwritten for each. The tallest relative height among them must be
                            // near the stored height at 0.9 for the contained object to be set to
                            // 0/0.
                            int tempVar3 = tempVar2 + 1;
                            int count999 = 0;
                            double maxHeightRadius = 0;
                            do
                            {
                                count999 = count999 + 1;
                                int region999 = curFile_XML.object2Region[count999];

                                if (count999 != count1 && count999 != count2 && region999 >= 1 && !curFile_XML.regionWrong[region999])
                                {
                                    fromObjectToValues(count999, false, tempVar3);
                                    if(tempObject[tempVar3].viewType == tempObject[tempVar].viewType)
                                    {
                                        double areaRadius = Math.Abs(tempObject[tempVar3].maxMin[2] - tempObject[tempVar3].maxMin[1]) * Math.Abs(tempObject[tempVar3].maxMin[4] - tempObject[tempVar3].maxMin[3]);
                                        if (areaRadius >= 2 * area1)
                                        {
                                            string[] heightsRadius = heightsForARegion(region999);
                                            if(convertToDouble(heightsRadius[1]) > maxHeightRadius) { maxHeightRadius = convertToDouble(heightsRadius[1]); }
                                        }
                                    }
                                }
                            } while (count999 < curFile_XML.object2Count);

                            if (comparingSimilarVals(maxHeightRadius, targetHeight, 0.9))
                            {
                                modifyXMLHeight(region1, 0, 0, true, viewType.undefined);
                                output = true;
                            }
                        }
                    }
                }
            }
            else if (viewType1 == Variables.viewType.top && height2 >= 0 && height4 < 0)
            {
                // A non-negative contained height under a negative container: the contained object
                // becomes 0/0. If the container's container is a polygon near the stored top
                // height at 0.985, the container's absolute height is set to that polygon's
                // relative height, keeping its own relative height, and output becomes true.
                modifyXMLHeight(region1, 0, 0, true, viewType.undefined);

                if (Main.objectContainingIt00[Main.objectContainingIt00[count1]] > 0)
                {
                    int tempCount5 = Main.objectContainingIt00[Main.objectContainingIt00[count1]];
                    if (curFile_XML.objectType2[tempCount5] == XMLObjectType2.polygon)
                    {
                        int region5 = curFile_XML.object2Region[tempCount5];
                        string[] heights4 = heightsForARegion(region5);
                        if (comparingSimilarVals(convertToDouble(heights4[1]), curFile_XML.maxStoredHeight_TOP, 0.985))
                        {
                            modifyXMLHeight(region2, convertToDouble(heights4[1]), height4, true, viewType.undefined);
                            output = true;
                        }
                    }
                }
            }
            else if (viewType1 == Variables.viewType.top && height2 > 0 && height4 > 0 && Main.containedElements00[count1, 0] == 0)
            {
                // A circle holding nothing, directly inside an arcs bundle, with both heights
                // positive.
                if(curFile_XML.objectType2[Main.objectContainingIt00[count1]] == Variables.XMLObjectType2.arcsbundle && curFile_XML.objectType2[count1] == Variables.XMLObjectType2.circle)
                {
                    // main criteria, since so far the only object affected is the circle and the object
                    // containing it is a bundle, we first get the area percentage to see if it being big enough
                    // and then the radius relative to the rest of the arcs bundle
                    bool continueCalcs = true;

                    // calculate the areas of the bundle and the element that is contained within to see if the one
                    // containing it is big enough
                    double area1 = Math.Abs(tempObject[tempVar].maxMin[2] - tempObject[tempVar].maxMin[1]) * Math.Abs(tempObject[tempVar].maxMin[4] - tempObject[tempVar].maxMin[3]);
                    double area2 = Math.Abs(tempObject[tempVar2].maxMin[2] - tempObject[tempVar2].maxMin[1]) * Math.Abs(tempObject[tempVar2].maxMin[4] - tempObject[tempVar2].maxMin[3]);
                    // Box-area ratio filter: skip when the bundle holds three or more objects and
                    // the ratio is at most 0.33, or whenever the ratio is at most 0.1.
                    if (Main.containedElements00[Main.objectContainingIt00[count1], 0] >= 3 && area1 / area2 <= 0.33) { continueCalcs = false; }
                    else if (area1 / area2 <= 0.1) { continueCalcs = false; }
                    
                    // compare with the other circles contained in bundle to see if the height of the 
                    // circle analysed should be modified at all
                    if (continueCalcs == true)
                    {
                        // A circle that itemInbundle reports as already drawn by the bundle is not
                        // changed.
                        if (itemInbundle(tempVar, XMLObjectType2.circle, XMLObjectType1.circle, 1, tempVar2, 0.99, false) == true) { continueCalcs = false; }
                    }

                    // this allow us to check a direct situation where the circle being checked and modified
                    // do actually have an acceptable enough radius value, but the rest of the values don't
                    // noticeably outperform its values, so that it has no sense to correct the circle
                    // the result is correctly a small difference on area, since the size of the circle is negligible
                    if (continueCalcs == false && tempObject[tempVar].coords[3] <= 5 && area1 / area2 <= 0.05) { continueCalcs = true; }


                    // modifictaion
                    if (continueCalcs == true)
                    {
                        // The circle is lower than its bundle. If the bundle's area is near the
                        // view's largest at 0.8 and it holds more than five objects, nothing
                        // happens. Otherwise the circle is set to 0/0 when its height is at least
                        // 1, comparable to the bundle's at 0.5, and the bundle is at or above the
                        // stored top maximum. A bundle that has a container then takes the
                        // circle's height.
                        if (height2 < height4)
                        {
                            double tempArea = biggestAreaPerViewType(new viewType[] { tempObject[tempVar].viewType }, new Variables.XMLObjectType2[] { Variables.XMLObjectType2.circle, Variables.XMLObjectType2.arcsbundle, Variables.XMLObjectType2.polygon, Variables.XMLObjectType2.straightsbundle }, tempVar2);

                            continueCalcs = true;
                            if (comparingSimilarVals(tempArea, area2, 0.8))
                            {
                                if (Main.containedElements00[count2, 0] > 5) { continueCalcs = false; }
                            }

                            if (continueCalcs) {
                                if (height2 >= 1 && comparingSimilarVals(Math.Abs(height2), Math.Abs(height4), 0.5) && (comparingSimilarVals(height4, curFile_XML.maxStoredHeight_TOP, 0.99) || height4 > curFile_XML.maxStoredHeight_TOP))
                                {
                                    modifyXMLHeight(region1, 0, 0, true, viewType.undefined);
                                    if (Main.objectContainingIt00[count2] > 0) { modifyXMLHeight(region2, 0, height2, true, viewType.undefined); }
                                    output = true;
                                }
                            }                                
                        }
                        else if (height2 > height4 && (comparingSimilarVals(height2, curFile_XML.maxStoredHeight_TOP, 0.99) || height2 > curFile_XML.maxStoredHeight_TOP))
                        {
                            // The circle is higher than the bundle and at or above the stored top
                            // maximum, so the circle becomes 0/0.
                            modifyXMLHeight(region1, 0, 0, true, viewType.undefined);
                            output = true;
                        }
                    }
                }
            }
            else if (viewType1 == Variables.viewType.top && height4 > 0 && height1 == 0 && height2 < 0)
            {
                // Absolute height 0 and a negative relative height under a positive container: the
                // contained object is set to 0/0 when the two cancel or the drop is deeper than
                // the container. Otherwise it takes the container's relative height as its
                // absolute height and keeps its own relative height. Example: container 10 and
                // contained -4 give 10/-4; contained -12 gives 0/0.
                if(comparingSimilarVals(height4 + height2, 0, 0.99) || Math.Abs(height2) > height4)
                {
                    modifyXMLHeight(region1, 0, 0, true, viewType.undefined);
                    output = true;
                }
                else if (height4 > 0)
                {
                    modifyXMLHeight(region1, height4, height2, true, viewType.undefined);
                    output = true;
                }
            }

            // Final pass for same-type pairs in the top view. Relative heights are read again,
            // since the rules above may have changed them.
            if (viewType1 == Variables.viewType.top && curFile_XML.objectType2[count1] == curFile_XML.objectType2[count2])
            {
                heights = heightsForARegion(region1);
                height2 = convertToDouble(heights[1]);

                heights2 = heightsForARegion(region2);
                height4 = convertToDouble(heights2[1]);

                // The contained object is lower than its container, both heights are positive, and
                // it holds nothing.
                if (height2 > 0 && height4 > 0 && height4 > height2)
                {
                    // extra conditions but between same type of circular objects
                    if (Main.containedElements00[count1, 0] == 0)
                    {
                        bool calcCriteria = false;
                        // For circles, this reads the container's radius from slot tempVar2. When
                        // that radius is 10 or less, the pair counts as one object if the heights
                        // are near-equal at 0.9 or the centres coincide at 0.99.
                        if (curFile_XML.objectType2[count1] == XMLObjectType2.circle && tempObject[tempVar2].coords[3] <= 10)
                        {
                            // final check to see if both objects are the same
                            if (comparingSimilarVals(height2, height4, 0.9))
                            {
                                calcCriteria = true;
                            }
                            else if (comparingSimilarVals(tempObject[tempVar].coords[1], tempObject[tempVar2].coords[1], 0.99) && 
                                comparingSimilarVals(tempObject[tempVar].coords[2], tempObject[tempVar2].coords[2], 0.99) )
                            {
                                calcCriteria = true;
                            }
                        }
                        else if (curFile_XML.objectType2[count1] == XMLObjectType2.arcsbundle)
                        {
                            // For arcs bundles, position 3 of commonItemsBundle must be at least
                            // 2.
                            int[] commonItems = commonItemsBundle(tempVar, tempVar2, true, false, false);
                            if (commonItems[3] >= 2) { calcCriteria = true; }
                        }

                        if (calcCriteria) { modifyXMLHeight(region1, 0, 0, true, viewType.undefined); output = true; }
                    }
                }
                else if (comparingSimilarVals(height2, height4, 0.65))
                {
                    // Heights near-equal at 0.65: a polygon or straights bundle whose object2Area
                    // is near its container's at 0.1 is set to 0/0 when the container's area is
                    // near the view's largest at 0.9. This path leaves output unchanged.
                    if (tempObject[tempVar].objectType2 == XMLObjectType2.polygon || tempObject[tempVar].objectType2 == Variables.XMLObjectType2.straightsbundle)
                    {
                        double surfacePolyg = object2Area(tempVar);
                        double surfaceCircl = object2Area(tempVar2);
                        if (comparingSimilarVals(surfacePolyg, surfaceCircl, 0.1))
                        {
                            double tempArea = biggestAreaPerViewType(new viewType[] { tempObject[tempVar].viewType }, new Variables.XMLObjectType2[] { Variables.XMLObjectType2.circle, Variables.XMLObjectType2.arcsbundle, Variables.XMLObjectType2.polygon, Variables.XMLObjectType2.straightsbundle }, tempVar2);
                            
                            if (comparingSimilarVals(surfaceCircl, tempArea, 0.9)) 
                            {
                                modifyXMLHeight(region1, 0, 0, true, viewType.undefined); 
                            }
                        }
                    }
                }
            }

            return output;
        }
        #endregion
        
        #region DELETE NON TOP SHAPES
        /// <summary>
        /// Reports whether the two loaded objects cross. Straights are tested against straights.
        /// Each small arc of a bundle is replaced by two chords between points from threePointsArc,
        /// first to third and second to third. The first bundle's arcs are also tested whole
        /// against the second's arcs. With ignoreCollinear, pairs that twoLinesAreCollinear00
        /// reports as collinear (result 0 or more) are passed over. The first crossing found
        /// returns true.
        /// </summary>
        public static bool twoBundlesAreCutting(int tempVar1, int tempVar2, bool ignoreCollinear)
        {
            bool output = false;

            // Scratch slot one above the larger input slot, passed to every geometry helper.
            int tempVar3 = tempVar2 + 1;
            if (tempVar1 > tempVar2) { tempVar3 = tempVar1 + 1; }            

            // "straights"
            string[,] straights1 = tempObject[tempVar1].straights;
            int straightsCount1 = tempObject[tempVar1].straightsCount;
            string[,] splines1 = tempObject[tempVar1].splines;
            int splinesCount1 = tempObject[tempVar1].splinesCount;
            int circlesCount1 = 0;
            if (tempObject[tempVar1].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                straights1 = tempObject[tempVar1].arcStraight_vals;
                straightsCount1 = tempObject[tempVar1].arcStraight_count;
                splines1 = tempObject[tempVar1].arcSpline_vals;
                splinesCount1 = tempObject[tempVar1].arcSpline_count;
                circlesCount1 = tempObject[tempVar1].arcCircle_count;
            }

            string[,] straights2 = tempObject[tempVar2].straights;
            int straightsCount2 = tempObject[tempVar2].straightsCount;
            string[,] splines2 = tempObject[tempVar2].splines;
            int splinesCount2 = tempObject[tempVar2].splinesCount;
            int circlesCount2 = 0;
            if (tempObject[tempVar2].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                straights2 = tempObject[tempVar2].arcStraight_vals;
                straightsCount2 = tempObject[tempVar2].arcStraight_count;
                splines2 = tempObject[tempVar2].arcSpline_vals;
                splinesCount2 = tempObject[tempVar2].arcSpline_count;
                circlesCount2 = tempObject[tempVar2].arcCircle_count;
            }

            if (straightsCount1 > 0)
            {             
                for (int count3 = 1; count3 <= straightsCount1; count3++)
                {
                    // Line helpers take a 1-based array: an empty string at index 0, then the two
                    // 'x,y' ends.
                    string[] curStraight1 = new string[] { "", straights1[count3, 1], straights1[count3, 2] };
                    if (Common.Calcs.Straights.straightIsValid(curStraight1))
                    {
                        for (int count4 = 1; count4 <= straightsCount2; count4++)
                        {
                            string[] curStraight2 = new string[] { "", straights2[count4, 1], straights2[count4, 2] };
                            if (Common.Calcs.Straights.straightIsValid(curStraight2))
                            {                            
                                if (ignoreCollinear == false || Common.Calcs.Straights.twoLinesAreCollinear00(curStraight1, curStraight2, 0.9999, tempVar3) < 0)
                                {
                                    if (twoLinesAreCutting(curStraight1, curStraight2, tempVar3)) { return true; }
                                }
                            }
                        }

                        // check if also the circles or any other weird shape are cutting the straight object or not

                        if (circlesCount2 > 0)
                        {
                            // Only the second object's small arcs, with radius under 20 and fifth
                            // arc value at most 100 in magnitude, are turned into chords.
                            for (int count4 = 1; count4 <= circlesCount2; count4++)
                            {
                                // different calcs since there might be an error in the arcsbundle division
                                if (tempObject[tempVar2].arcCircle_vals[count4, 3] >= 20) { continue; }
                                if (Math.Abs(tempObject[tempVar2].arcCircle_vals[count4, 5]) > 100) { continue; }

                                // main calculations
                                double[,] arcValsFor3point = Common.Calcs.Arcs.threePointsArc(tempVar2, count4);

                                // modify the values to account for those on the (General) Class XMLObject                        
                                string[] curStraight2x = new string[] 
                                { 
                                    "", 
                                    convertDoubleToString(arcValsFor3point[1, 1]) + "," + convertDoubleToString(arcValsFor3point[1, 2]),
                                    convertDoubleToString(arcValsFor3point[3, 1]) + "," + convertDoubleToString(arcValsFor3point[3, 2])
                                };

                                // The two chords share the arc's third point as their end.
                                string[] curStraight2y = new string[]
                                {
                                    "",
                                    convertDoubleToString(arcValsFor3point[2, 1]) + "," + convertDoubleToString(arcValsFor3point[2, 2]),
                                    convertDoubleToString(arcValsFor3point[3, 1]) + "," + convertDoubleToString(arcValsFor3point[3, 2])
                                };

                                if (Common.Calcs.Straights.straightIsValid(curStraight2x))
                                {
                                    // With ignoreCollinear, a first chord found collinear moves
                                    // straight on to the next arc, so that arc's second chord is
                                    // not tested.
                                    if (ignoreCollinear == true && Common.Calcs.Straights.twoLinesAreCollinear00(curStraight1, curStraight2x, 0.9999, tempVar3) >= 0) { continue; }
                                    if (twoLinesAreCutting(curStraight1, curStraight2x, tempVar3)) { return true; }
                                }
                                if (Common.Calcs.Straights.straightIsValid(curStraight2y))
                                {
                                    if (ignoreCollinear == false || Common.Calcs.Straights.twoLinesAreCollinear00(curStraight1, curStraight2y, 0.9999, tempVar3) < 0)
                                    {
                                        if (twoLinesAreCutting(curStraight1, curStraight2y, tempVar3)) { return true; }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            

            if (circlesCount1 > 0)
            {
                for (int count5 = 1; count5 <= circlesCount1; count5++)
                {
                    // different calcs since there might be an error in the arcsbundle division
                    if (tempObject[tempVar1].arcCircle_vals[count5, 3] >= 20) { continue; }
                    if (Math.Abs(tempObject[tempVar1].arcCircle_vals[count5, 5]) > 100) { continue; }
                    // main calculations
                    double[,] arcValsFor3point = Common.Calcs.Arcs.threePointsArc(tempVar1, count5);

                    // modify the values to account for those on the (General) Class XMLObject                        
                    string[,] curStraight1 = new string[3, 3] 
                    { 
                        { "", "", "" }, 
                        { "", convertDoubleToString(arcValsFor3point[1, 1]) + "," + convertDoubleToString(arcValsFor3point[1, 2]), convertDoubleToString(arcValsFor3point[3, 1]) + "," + convertDoubleToString(arcValsFor3point[3, 2]) }, 
                        { "", convertDoubleToString(arcValsFor3point[2, 1]) + "," + convertDoubleToString(arcValsFor3point[2, 2]), convertDoubleToString(arcValsFor3point[3, 1]) + "," + convertDoubleToString(arcValsFor3point[3, 2]) } 
                    };

                    // Rows 1 and 2 of curStraight1 are the arc's two chords. Each valid chord is
                    // tried against the second object's straights, and then the arc itself against
                    // every arc of the second object.
                    for (int count9 = 1; count9 <= 2; count9++)
                    {
                        string[] curStraight1x = new string[] { "", curStraight1[count9, 1], curStraight1[count9, 2] };
                        if (Common.Calcs.Straights.straightIsValid(curStraight1x))
                        {
                            for (int count4 = 1; count4 <= straightsCount2; count4++)
                            {
                                string[] curStraight2 = new string[] { "", straights2[count4, 1], straights2[count4, 2] };
                                if (Common.Calcs.Straights.straightIsValid(curStraight2))
                                {
                                    if (ignoreCollinear == false || Common.Calcs.Straights.twoLinesAreCollinear00(curStraight1x, curStraight2, 0.9999, tempVar3) < 0)
                                    {
                                        if (twoLinesAreCutting(curStraight1x, curStraight2, tempVar3)) { return true; }
                                    }
                                }
                            }

                            // check if also the circles or any other weird shape are cutting the straight object or not
                            if (circlesCount2 > 0)
                            {
                                for (int count4 = 1; count4 <= circlesCount2; count4++)
                                {
                                    // main calculations
                                    double[] arc1 = new double[]
                                    {
                                        0,
                                        tempObject[tempVar1].arcCircle_vals[count5, 1],
                                        tempObject[tempVar1].arcCircle_vals[count5, 2],
                                        tempObject[tempVar1].arcCircle_vals[count5, 3],
                                        tempObject[tempVar1].arcCircle_vals[count5, 4],
                                        tempObject[tempVar1].arcCircle_vals[count5, 5]
                                    };

                                    double[] arc2 = new double[]
                                    {
                                        0,
                                        tempObject[tempVar2].arcCircle_vals[count4, 1],
                                        tempObject[tempVar2].arcCircle_vals[count4, 2],
                                        tempObject[tempVar2].arcCircle_vals[count4, 3],
                                        tempObject[tempVar2].arcCircle_vals[count4, 4],
                                        tempObject[tempVar2].arcCircle_vals[count4, 5]
                                    };

                                    // Arc pairs are passed whole in the 1-based layout centre x,
                                    // centre y, radius and the two angle columns; the second
                                    // object's arcs are not filtered by size here.
                                    if (Common.Calcs.Cuts.arcCutByArc(arc1, arc2, tempVar3) == true)
                                    {
                                        if (Common.Calcs.Cuts.arcCutByArc(arc1, arc2, tempVar3) == true) { return true; }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Reports whether a circle crosses a bundle's outline. It returns false early when any one
        /// of the four bounds of the two boxes coincide at 0.99, or when the bundle has an arc with
        /// the circle's centre and radius. Otherwise it returns true when any valid straight cuts
        /// the circle according to circleCutByLine, or any arc with non-zero radius and non-zero
        /// fifth value cuts it according to circleCutByArc.
        /// </summary>
        public static bool circleCutsBundle(int tempVarCircle, int tempVarBundle, bool ignoreSplines)
        {            
            for (int count3 = 1; count3 <= 4; count3++)
            {
                if (comparingSimilarVals(tempObject[tempVarCircle].maxMin[count3], tempObject[tempVarBundle].maxMin[count3], 0.99)) 
                {
                    return false;
                } 
            }

            // local and main variables
            int tempVar3 = tempVarBundle + 1;
            // Scratch slot one above the larger input slot. It is restarted here only when empty,
            // and in that case released at the end.
            if (tempVarCircle > tempVarBundle) { tempVar3 = tempVarCircle + 1; }

            bool restarted = false;
            if (tempObject[tempVar3] == null) { 
                Current_OBJECT.restart(tempVar3);
                restarted = true;
            }

            // circle
            double[] circleVals = tempObject[tempVarCircle].coords;

            string[,] straightValsOfBundle = tempObject[tempVarBundle].straights;
            int straightsCount = tempObject[tempVarBundle].straightsCount;
            string[,] splinesOfBundle = null;
            int splinesCount = 0;
            if (!ignoreSplines)
            {
                splinesOfBundle = tempObject[tempVarBundle].splines;
                splinesCount = tempObject[tempVarBundle].splinesCount;
            }


            double[,] circleValsOfBundle = null;
            int circlesCount = 0;
            if (tempObject[tempVarBundle].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                straightValsOfBundle = tempObject[tempVarBundle].arcStraight_vals;
                straightsCount = tempObject[tempVarBundle].arcStraight_count;
                if (!ignoreSplines)
                {
                    splinesOfBundle = tempObject[tempVarBundle].arcSpline_vals;
                    splinesCount = tempObject[tempVarBundle].arcSpline_count;
                }

                circleValsOfBundle = tempObject[tempVarBundle].arcCircle_vals;
                circlesCount = tempObject[tempVarBundle].arcCircle_count;

                for (int count3 = 1; count3 <= circlesCount; count3++)
                {
                    // A bundle arc equal to the circle means the circle belongs to the bundle
                    // rather than crossing it.
                    if (comparingSimilarVals(circleVals[1], circleValsOfBundle[count3, 1], 0.99) && comparingSimilarVals(circleVals[2], circleValsOfBundle[count3, 2], 0.99) && comparingSimilarVals(circleVals[3], circleValsOfBundle[count3, 3], 0.99))
                    {
                        return false;
                    }
                }
            }
            string[] curStraight = null;
            double[] curArc = null;

            if (straightsCount > 0)
            {
                for (int count3 = 1; count3 <= straightsCount; count3++)
                {
                    curStraight = new string[] { "", straightValsOfBundle[count3, 1], straightValsOfBundle[count3, 2] };
                    if (Common.Calcs.Straights.straightIsValid(curStraight)) { if (Common.Calcs.Cuts.circleCutByLine(curStraight, circleVals, tempVar3) == true) { return true; } }
                }
            }

            if (tempObject[tempVarBundle].objectType2 == XMLObjectType2.arcsbundle && circlesCount > 0)
            {
                for (int count3 = 1; count3 <= circlesCount; count3++)
                {
                    curArc = new double[]
                    {
                        0,
                        circleValsOfBundle[count3, 1],
                        circleValsOfBundle[count3, 2],
                        circleValsOfBundle[count3, 3],
                        circleValsOfBundle[count3, 4],
                        circleValsOfBundle[count3, 5]
                    };

                    // Arcs with zero radius or a zero fifth value are skipped.
                    if (curArc[3] == 0 || curArc[5] == 0) { continue; }

                    if (Common.Calcs.Cuts.circleCutByArc(curArc, circleVals, tempVar3, false) == true) { return true; }
                }
            }
            if (restarted) { Current_OBJECT.deleteArrays(tempVar3); }
            return false;
        }
                
        /// <summary>
        /// Resolves two crossing objects. It stops when either has no valid elements, or when the
        /// shared elements reach 35% of the smaller total. Objects of near-equal box area (0.75) go
        /// to Secondary.cuttingObjectsToParallelView. Otherwise one region is deleted: an open arcs
        /// bundle paired with a different type; or, for two arcs bundles with exactly one closed,
        /// the open one if it also crosses a third non-circle object; otherwise the smaller box.
        /// </summary>
        public static void actionsForCuttingBundles(int tempVar1, int tempVar2)
        {
            int tempVar3 = tempVar2 + 1;
            if (tempVar1 > tempVar2) { tempVar3 = tempVar1 + 1; }

            if (tempObject[tempVar3] == null) { Current_OBJECT.restart(tempVar3); }

            // filter out bundles with noe valid straights, splines or circle elements
            int[] arrayInts1 = validElementsInObject2(tempVar1, tempObject[tempVar1].objectType2);
            int[] arrayInts2 = validElementsInObject2(tempVar2, tempObject[tempVar2].objectType2);
            double tot2 = arrayInts1[1] + arrayInts1[2] + arrayInts1[3];
            if (arrayInts2[1] + arrayInts2[2] + arrayInts2[3] < tot2) { tot2 = arrayInts2[1] + arrayInts2[2] + arrayInts2[3]; }
            // tot2 is the smaller of the two valid-element totals, each the sum of positions 1 to
            // 3. Zero means there is nothing to compare.
            if (tot2 <= 0) { return; }

            // filter out with maximum number of similarities, and if they were kept or the cutting action should be rerouted somewhere else
            int[] equalItems = commonItemsBundle(tempVar1, tempVar2, false, false, false);
            // Example: 3 shared elements over a smaller total of 10 give 0.3 and the method goes
            // on; 4 give 0.4 and it returns.
            if (Convert.ToDouble(equalItems[1] + equalItems[2] + equalItems[3]) / Convert.ToDouble(tot2) >= 0.35) { return; }

            double deltaX1 = Math.Abs(tempObject[tempVar1].maxMin[2] - tempObject[tempVar1].maxMin[1]);
            double deltaY1 = Math.Abs(tempObject[tempVar1].maxMin[4] - tempObject[tempVar1].maxMin[3]);

            double deltaX2 = Math.Abs(tempObject[tempVar2].maxMin[2] - tempObject[tempVar2].maxMin[1]);
            double deltaY2 = Math.Abs(tempObject[tempVar2].maxMin[4] - tempObject[tempVar2].maxMin[3]);

            double area1 = deltaX1 * deltaY1;
            double area2 = deltaX2 * deltaY2;

            // the two objects are of the same size and the relevant objects are selected    
            if (comparingSimilarVals(area1, area2, 0.75))
            {
                Secondary.cuttingObjectsToParallelView(tempVar1, tempVar2);
                return;
            }

            // Closure is checked once for each object here and reused in the two-bundle case
            // below.
            bool contourIsClosedBundle1 = ClosedContour.contourIsClosed_arcsBundle(tempVar1, false, false);
            bool contourIsClosedBundle2 = ClosedContour.contourIsClosed_arcsBundle(tempVar2, false, false);            

            // region to delete in case of correction
            int tot1 = 0, region5 = tempObject[tempVar1].region;

            // set the default value to delete the smaller bundle in case no criteria is met
            if (area2 < area1) { region5 = tempObject[tempVar2].region; }

            // smaller bundle that sometimes is just a trash bundle, is non-closed and 
            // the most important arcs bundle is closed, deletes the smaller one
            if (tempObject[tempVar1].objectType2 != tempObject[tempVar2].objectType2)
            {
                // Different types: an arcs bundle, whichever slot it is in, is marked for deletion
                // when its contour is open.
                if (tempObject[tempVar1].objectType2 == XMLObjectType2.arcsbundle)
                {
                    if (ClosedContour.contourIsClosed_arcsBundle(tempVar1, false, false) == false)
                    {
                        tot1 = tempObject[tempVar1].region;
                    }
                }
                else if (tempObject[tempVar2].objectType2 == XMLObjectType2.arcsbundle)
                {
                    if (ClosedContour.contourIsClosed_arcsBundle(tempVar2, false, false) == false)
                    {
                        tot1 = tempObject[tempVar2].region;
                    }
                }
            }

            // in case we are facing two different arcs bundles
            else if (tempObject[tempVar1].objectType2 == XMLObjectType2.arcsbundle)
            {
                // in case one of them is correctly closed while the other one is not, we delete it
                if ((contourIsClosedBundle1 == true && contourIsClosedBundle2 == false) || (contourIsClosedBundle1 == false && contourIsClosedBundle2 == true))
                {
                    // tempVar5 is the open bundle of the two.
                    int tempVar5 = tempVar1;
                    if (contourIsClosedBundle2 == false) { tempVar5 = tempVar2; }
                    int curGlobalIndex = tempObject[tempVar5].globalIndex;
                    bool removeBool = false;

                    for (int count5 = 1; count5 <= curFile_XML.object2Count; count5++)
                    {
                        int region6 = curFile_XML.object2Region[count5];
                        // Every valid non-circle other than the two is loaded into the scratch
                        // slot and tested against the open bundle, ignoring collinear pairs; a
                        // single crossing is enough.
                        if (count5 != tempObject[tempVar1].globalIndex && count5 != tempObject[tempVar2].globalIndex && region6 >= 1 && !curFile_XML.regionWrong[region6] && curFile_XML.objectType2[count5] != Variables.XMLObjectType2.circle)
                        {
                            fromObjectToValues(count5, false, tempVar3);
                            if (twoBundlesAreCutting(tempVar5, tempVar3, true) == true)
                            {
                                removeBool = true;
                                break;
                            }
                        }
                    }
                    if (removeBool == true) { tot1 = tempObject[tempVar5].region; }
                }
            }

            // worst case scenario
            if (tot1 == 0) { tot1 = region5; }
            
            // tot1 holds a region number by now. Without a specific choice, it is the region of
            // the object with the smaller box. Example: areas 400 and 250 delete the second
            // object.
            deleteXMLObject(tot1);
        }

        /// <summary>
        /// If circles in the bundle's view cut the bundle or match its arcs, and their mean area is
        /// near the bundle's box area at 0.3, the bundle is deleted. Otherwise
        /// Secondary.objectToParallelView is tried on the circle with the scratch slot, and the
        /// circle is deleted when that call returns false.
        /// </summary>
        public static void actionsForCircleCuttingBundle(int tempVarCircle, int tempVarBundle)
        {                        
            int tempVar3 = tempVarCircle + 1;
            if (tempVarBundle > tempVarCircle) { tempVar3 = tempVarBundle + 1; }

            int circularRegion = tempObject[tempVarBundle].region;
            int curGlobalIndex = tempObject[tempVarCircle].globalIndex;

            // action 1
            // calculate the area percentage relative to the arcs bundle, and the number of circles is affects
            // delete the circle if this is affecting all the rest of the circles, since this might be an artifact
            double heightFRONT2 = Math.Abs(tempObject[tempVarBundle].maxMin[2] - tempObject[tempVarBundle].maxMin[1]) * Math.Abs(tempObject[tempVarBundle].maxMin[4] - tempObject[tempVarBundle].maxMin[3]);
            // heightFRONT2 above is the bundle's box area. bundleAffectingMoreCircles returns the
            // mean circle area at index 0 and the count at index 1; a zero count skips this
            // action.
            double[] areaPercentBundleMod = bundleAffectingMoreCircles(tempVarCircle, tempVarBundle);
            if (areaPercentBundleMod[1] > 0 && comparingSimilarVals(areaPercentBundleMod[0], heightFRONT2, 0.3)) { deleteXMLObject(tempObject[tempVarBundle].region); return; }

            // action 2, the most common action which allows us to limit the straights
            if (Secondary.objectToParallelView(tempVarCircle, tempVar3) == false) { deleteXMLObject(tempObject[tempVarCircle].region); }
        }

        /// <summary>
        /// Returns the mean area of nearby circles and their count. Valid circles in the bundle's
        /// view count, except the given circle and those equal to it on entries 1 to 3 (centre and
        /// radius). Each adds pi * r^2 once if it cuts the bundle and once more for every bundle
        /// arc it matches at 0.985. Example: a circle of radius 2 that cuts the bundle and matches
        /// one arc adds 8pi with count 2. The inner do-while reads arc 1 before checking the count.
        /// </summary>
        private static double[] bundleAffectingMoreCircles(int tempVarCircle, int tempVarBundle)
        {
            double[] output = new double[3];

            double[] circleVals = tempObject[tempVarCircle].coords;
            int region1 = tempObject[tempVarCircle].region;

            int tempVar3 = tempVarBundle + 1;
            // Scratch slot one above the larger input slot. Every circle is loaded there, and
            // circleCutsBundle then works in the slot above it.
            if (tempVarCircle > tempVarBundle) { tempVar3 = tempVarCircle + 1; }

            double radius1 = 0;
            double totalCount = 0;
            for (int count3 = 1; count3 <= curFile_XML.object2Count; count3++)
            {
                int region = curFile_XML.object2Region[count3];
                if (region < 1 || curFile_XML.regionWrong[region]) { continue; }
                if (region == region1 || curFile_XML.objectType2[count3] != Variables.XMLObjectType2.circle) { continue; }

                fromObjectToValues(count3, false, tempVar3);

                if (tempObject[tempVarBundle].viewType != tempObject[tempVar3].viewType) { continue; }

                double[] circleVals2 = tempObject[tempVar3].coords;
                if (comparing1DDoubleArrays(circleVals2, circleVals, 1, 3, 0.99)) { continue; }

                if (circleCutsBundle(tempVar3, tempVarBundle, false) == true) 
                {
                    radius1 = radius1 + Math.PI * Math.Pow(circleVals2[3], 2);
                    totalCount = totalCount + 1;                    
                } 

                // circles that match one of the arcs of the bundle
                int count4 = 0;
                do
                {
                    count4 = count4 + 1;
                    double[] curArc = new double[]
                    {
                        0,
                        tempObject[tempVarBundle].arcCircle_vals[count4, 1],
                        tempObject[tempVarBundle].arcCircle_vals[count4, 2],
                        tempObject[tempVarBundle].arcCircle_vals[count4, 3],
                        tempObject[tempVarBundle].arcCircle_vals[count4, 4],
                        tempObject[tempVarBundle].arcCircle_vals[count4, 5]
                    };

                    if (curArc[3] != 0 && curArc[5] != 0 && comparing1DDoubleArrays(curArc, circleVals2, 1, 3, 0.985))
                    {
                        radius1 = radius1 + Math.PI * Math.Pow(circleVals2[3], 2);
                        totalCount = totalCount + 1;
                    }
                } while (count4 < tempObject[tempVarBundle].arcCircle_count);
            }

            radius1 = radius1 / totalCount;
            output[0] = radius1;
            output[1] = totalCount;

            return output;
        }
        #endregion

        #region FRONT / LEFT Correction
        /// <summary>
        /// Runs only when the stored top height is at most 10 in magnitude. It deletes valid
        /// objects outside top and bottom whose box area is under 500 and whose doubled width
        /// reaches the stored top height, limited to non-circles and circles of radius 1 or less. A
        /// qualifying circle is kept when its view has two or fewer valid circles. Example: stored
        /// height 8 and a box 5 wide and 10 high give area 50 and 10 &gt;= 8, so it is deleted.
        /// </summary>
        public static void smallNonTopRemoval(int tempVar)
        {
            if (Math.Abs(curFile_XML.maxStoredHeight_TOP) <= 10)
            {
                for (int count3 = 1; count3 <= curFile_XML.object2Count; count3++)
                {
                    int region = curFile_XML.object2Region[count3];
                    if (region >= 1 && !curFile_XML.regionWrong[region])
                    {
                        fromObjectToValues(count3, false, tempVar);
                        if (tempObject[tempVar].viewType != Variables.viewType.top && tempObject[tempVar].viewType != Variables.viewType.bottom)
                        {
                            // nonMainCircles check
                            if ((curFile_XML.objectType2[count3] != Variables.XMLObjectType2.circle || !(tempObject[tempVar].coords[3] > 1)))
                            {
                                double area2 = Math.Abs(tempObject[tempVar].maxMin[2] - tempObject[tempVar].maxMin[1]) * Math.Abs(tempObject[tempVar].maxMin[4] - tempObject[tempVar].maxMin[3]);
                                if (area2 < 500 && 2 * Math.Abs(tempObject[tempVar].maxMin[2] - tempObject[tempVar].maxMin[1]) >= Math.Abs(curFile_XML.maxStoredHeight_TOP))
                                {
                                    bool calcType = true;

                                    if (tempObject[tempVar].objectType2 == Variables.XMLObjectType2.circle)
                                    {
                                        // The count uses slot tempVar + 1, so the object loaded in
                                        // tempVar stays.
                                        int circlesCount = totValidObjects(new Variables.viewType[] { tempObject[tempVar].viewType }, new Variables.XMLObjectType2[] { Variables.XMLObjectType2.circle }, tempVar + 1);
                                        if (circlesCount <= 2) { calcType = false; }
                                    }

                                    if (calcType == true) { deleteXMLObject(region); }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion


        // FROM JT FILES ONLY
        #region JT FILES EXCLUSIVE
        public static bool hasCommonSideWithExternalObject(int count0, int tempVar)
        {
            // Reports whether object count0 shares a near-identical straight (0.99) with some
            // other valid non-circle object that is not its container. It returns false when
            // count0 contains anything, its region is flagged, it is a circle, its relative height
            // is 0, or it has no valid straights. Slots tempVar and tempVar + 1 are overwritten.
            bool output = false;

            // validate current object
            if (Main.containedElements00[count0, 0] > 0) { return false; }
            int region = curFile_XML.object2Region[count0];
            if (curFile_XML.regionWrong[region] || curFile_XML.objectType2[count0] == Variables.XMLObjectType2.circle) { return false; }
            string[] heights = heightsForARegion(region);
            if (convertToDouble(heights[1]) == 0) { return false; }

            fromObjectToValues(count0, false, tempVar);
            int[] arrayInts = validElementsInObject2(tempVar, curFile_XML.objectType2[count0]);
            if (arrayInts[1] == 0) { return false; }

            int straightsCount = tempObject[tempVar].straightsCount;
            string[,] straights = tempObject[tempVar].straights;

            if (curFile_XML.objectType2[count0] == Variables.XMLObjectType2.arcsbundle)
            {
                straightsCount = tempObject[tempVar].arcStraight_count;
                straights = tempObject[tempVar].arcStraight_vals;
            }

            // calc loop
            int tempVar2 = tempVar + 1;
            for (int count3 = 1; count3 <= curFile_XML.object2Count; count3++)
            {
                if (count3 == count0 || Main.objectContainingIt00[count0] == count3) { continue; }
                // validate target object
                int region2 = curFile_XML.object2Region[count3];
                if (region2 < 1 || curFile_XML.regionWrong[region2] || curFile_XML.objectType2[count3] == Variables.XMLObjectType2.circle) { continue; }

                // proceed with calculations
                fromObjectToValues(count3, false, tempVar2);
                int[] arrayInts2 = validElementsInObject2(tempVar2, curFile_XML.objectType2[count3]);
                // Other objects without valid straights are skipped.
                if (arrayInts2[1] == 0) { continue; }

                int straightsCount2 = tempObject[tempVar2].straightsCount;
                string[,] straights2 = tempObject[tempVar2].straights;

                if (curFile_XML.objectType2[count3] == Variables.XMLObjectType2.arcsbundle)
                {
                    straightsCount2 = tempObject[tempVar2].arcStraight_count;
                    straights2 = tempObject[tempVar2].arcStraight_vals;
                }

                // Every straight of count0 is compared with every straight of the other object,
                // and the first similar pair returns true.
                for (int count4 = 1; count4 <= straightsCount; count4++)
                {
                    for (int count4x = 1; count4x <= straightsCount2; count4x++)
                    {
                        string[] curStraight1 = new string[] { "", straights[count4, 1], straights[count4, 2] };
                        string[] curStraight2 = new string[] { "", straights2[count4x, 1], straights2[count4x, 2] };

                        if (XML.ObjectsType1.Similarity.twoStraightsAreSimilar(curStraight1, curStraight2, 0.99))
                        {
                            return true;
                        }

                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Deletes each object listed in containedElements00 for count1 whose region is not flagged
        /// in regionWrong; nothing happens when the listed count is 0.
        /// </summary>
        public static void deleteContainedObjects(int count1)
        {
            if (Main.containedElements00[count1, 0] > 0)
            {
                // delete all of the objects contained within this circle
                for (int count4 = 1; count4 <= Main.containedElements00[count1, 0]; count4++)
                {
                    int targetIndex = Main.containedElements00[count1, count4];
                    int region = curFile_XML.object2Region[targetIndex];
                    if (!curFile_XML.regionWrong[region])
                    {
                        XML.XMLObjects.Functions.deleteXMLObject(region);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds objectContainingIt00 from containedElements00. For each valid object, every
        /// other valid object whose contained list names it is stacked, unless
        /// twoObjectsAreSimilarEnough reports the two as similar at 0.99. closestContainingObject
        /// then picks the container from the stack. Contained lists are scanned for at most 149
        /// entries, and an object with no holder keeps its previous value.
        /// </summary>
        public static void quickContainintItPopulate(int tempVar)
        {
            // restart calculation of containing it component block
            for (int count1 = 1; count1 <= curFile_XML.object2Count; count1++)
            {
                int region1 = curFile_XML.object2Region[count1];
                if (region1 < 1 || curFile_XML.regionWrong[region1]) { continue; }
                int lowestContainedElements = 0;
                int count3 = 0;
                int[] stackOfContainingObjects = new int[500];
                do
                {
                    count3 = count3 + 1;
                    int region2 = curFile_XML.object2Region[count3];
                    if (count3 != count1 && region2 != region1 && region2 >= 1 && !curFile_XML.regionWrong[region2] && twoObjectsAreSimilarEnough(count1, count3, 0.99, tempVar) == false)
                    {
                        if (Main.containedElements00[count3, 0] > 0)
                        {
                            for (int count4 = 1; count4 <= Main.containedElements00[count3, 0] && count4 < 150; count4++)
                            {
                                if (Main.containedElements00[count3, count4] == count1)
                                {
                                    lowestContainedElements = lowestContainedElements + 1;
                                    stackOfContainingObjects[lowestContainedElements] = count3;
                                    break;
                                }
                            }
                        }

                        // The stack has 500 places, and collection stops at 499 entries so that
                        // index 0 and all entries stay in range.
                        if (lowestContainedElements >= 499)
                        {
                            break;
                        }
                    }

                } while (count3 < curFile_XML.object2Count);

                if (lowestContainedElements > 0)
                {
                    // Index 0 carries the number of stacked entries, which start at index 1.
                    stackOfContainingObjects[0] = lowestContainedElements;
                    Main.objectContainingIt00[count1] = XML.ObjectImprovements.Functions.closestContainingObject(stackOfContainingObjects, count1, tempVar);
                }
            }
        }

        /// <summary>
        /// Finds the container of one object. For each other valid object, the surrounded list is
        /// recomputed with surroundedObjects instead of being read from containedElements00.
        /// Holders are stacked and closestContainingObject picks one; with no holder, the value is
        /// reset to 0.
        /// </summary>
        public static void containingItUpdate(int targetIndex, int tempVar)
        {
            int region1 = curFile_XML.object2Region[targetIndex];

            int lowestContainedElements = 0;
            int count3 = 0;
            int[] stackOfContainingObjects = new int[500];
            do
            {
                count3 = count3 + 1;
                int region2 = curFile_XML.object2Region[count3];
                if (count3 != targetIndex && region2 != region1 && region2 >= 1 && !curFile_XML.regionWrong[region2])
                {
                    // totSur[0] is the number of surrounded objects, listed from index 1.
                    int[] totSur = XML.ObjectImprovements.Functions.surroundedObjects(count3, tempVar);
                    bool family = false;
                    if (totSur[0] > 0)
                    {
                        for (int count4 = 1; count4 <= totSur[0]; count4++)
                        {
                            if (totSur[count4] == targetIndex) { family = true; break; }
                        }
                    }

                    if (family == true)
                    {
                        lowestContainedElements = lowestContainedElements + 1;
                        stackOfContainingObjects[lowestContainedElements] = count3;
                    }

                    if (lowestContainedElements >= 499)
                    {
                        break;
                    }
                }

            } while (count3 < curFile_XML.object2Count);

            if (lowestContainedElements > 0)
            {
                stackOfContainingObjects[0] = lowestContainedElements;
                Main.objectContainingIt00[targetIndex] = XML.ObjectImprovements.Functions.closestContainingObject(stackOfContainingObjects, targetIndex, tempVar);
            }
            else
            {
                Main.objectContainingIt00[targetIndex] = 0;
            }
        }

        /// <summary>
        /// Looks for an arc of the bundle that is concentric with the circle (0.985) and a little
        /// larger than it (radius above 1.1 times the circle's, similar at 0.25), with surrounding
        /// lines that are valid and not perpendicular. That arc's direction is flipped when the
        /// circle lies in the outer quarter of the bundle box and the arc's third point falls on
        /// the wrong side of the circle. At most one arc is flipped; the bundle is then deleted and
        /// recreated from the slot with its former heights.
        /// </summary>
        private static void changeArcOrientationForSmallCircle(int bundleTempVar, int circleTempVar)
        {
            //      Carry out the following:           
            //      5 - Calculate the three points of the arc
            //      8 - Pick the arc point relative to the circle position inside the bundle frame
            //      10 - Adopt orientation based on the result

            // variables. local
            double[] circleVals = tempObject[circleTempVar].coords;
            double[] maxMin1 = new double[3];
            double[] maxMin2 = new double[3];

            // These bounds are 75% and 25% of the bundle's width and height. They are measured
            // from the frame's minimum corner.
            maxMin1[1] = tempObject[bundleTempVar].maxMin[1] + 0.75 * Math.Abs(tempObject[bundleTempVar].maxMin[2] - tempObject[bundleTempVar].maxMin[1]);
            maxMin1[2] = tempObject[bundleTempVar].maxMin[3] + 0.75 * Math.Abs(tempObject[bundleTempVar].maxMin[4] - tempObject[bundleTempVar].maxMin[3]);
            maxMin2[1] = tempObject[bundleTempVar].maxMin[1] + 0.25 * Math.Abs(tempObject[bundleTempVar].maxMin[2] - tempObject[bundleTempVar].maxMin[1]);
            maxMin2[2] = tempObject[bundleTempVar].maxMin[3] + 0.25 * Math.Abs(tempObject[bundleTempVar].maxMin[4] - tempObject[bundleTempVar].maxMin[3]);

            bool flag1 = false;
            for (int count3 = 1; count3 <= tempObject[bundleTempVar].arcCircle_count; count3++)
            {
                // validate the arc circle having the same center as the circle, and not being way bigger or smaller
                if (comparingSimilarVals(circleVals[1], tempObject[bundleTempVar].arcCircle_vals[count3, 1], 0.985) && comparingSimilarVals(circleVals[2], tempObject[bundleTempVar].arcCircle_vals[count3, 2], 0.985) && tempObject[bundleTempVar].arcCircle_vals[count3, 3] > 1.1 * circleVals[3] && comparingSimilarVals(tempObject[bundleTempVar].arcCircle_vals[count3, 3], circleVals[3], 0.25))
                {
                    //  Step 5
                    string[,] surrLines = Common.Calcs.Arcs.surroundingLinesForArc(bundleTempVar, count3);
                    string[] curLine1 = new string[] { "", surrLines[1, 1], surrLines[1, 2] };
                    if (Common.Calcs.Straights.straightIsValid(curLine1))
                    {
                        string[] curLine2 = new string[] { "", surrLines[2, 1], surrLines[2, 2] };
                        if (Common.Calcs.Straights.straightIsValid(curLine2))
                        {
                            if (Common.Calcs.Straights.twoLinesArePerpendicular_simple(new string[] { "", surrLines[1, 1], surrLines[1, 2] }, new string[] { "", surrLines[2, 1], surrLines[2, 2] }) == false)
                            {
                                double[,] arcVals = Common.Calcs.Arcs.threePointsArc(bundleTempVar, count3);


                                // step 8                               
                                for (int count5 = 1; count5 <= 2; count5++)
                                {
                                    // An axis on which the circle centre lies between the 25% and
                                    // 75% bounds says nothing, so it is skipped.
                                    if (circleVals[count5] <= maxMin1[count5] && circleVals[count5] >= maxMin2[count5]) { continue; }
                                    // Past the 75% bound, the arc's third point must reach at
                                    // least the circle's near edge, centre minus radius; otherwise
                                    // the arc is flipped. Example: box x from 0 to 100 and a
                                    // circle at x 90 with radius 5 put the edge at 85, and a third
                                    // point at x 80 flips the arc.
                                    if (circleVals[count5] > maxMin1[count5])
                                    {
                                        if (arcVals[3, count5] >= circleVals[count5] - circleVals[3]) { continue; }
                                        flag1 = true;
                                        break;
                                    }
                                    else if (circleVals[count5] < maxMin2[count5])
                                    {
                                        // Below the 25% bound the test is mirrored: a third point
                                        // beyond centre plus radius causes the flip.
                                        if (arcVals[3, count5] <= circleVals[count5] + circleVals[3]) { continue; }
                                        flag1 = true;
                                        break;
                                    }
                                }
                                if (flag1 == true)
                                {
                                    tempObject[bundleTempVar].arcCircle_vals[count3, 5] = Common.Calcs.Arcs.inversing_clockwise(tempObject[bundleTempVar].arcCircle_vals[count3, 5]);
                                    break;
                                }
                            }
                        }
                    }
                }
            }



            if (flag1 == true)
            {
                // The heights are read before deletion, because the recreated bundle takes them
                // over.
                string[] heights68 = heightsForARegion(tempObject[bundleTempVar].region);
                deleteXMLObject(tempObject[bundleTempVar].region);
                if (Start.curFile_Global.inputType == Variables.inputType.STEP) { STEP.Main.curFile_STEP.curAdvancedFace = STEP.Main.curFile_STEP.object2AdvancedFace[tempObject[bundleTempVar].globalIndex]; }
                quickObjectCreation(Variables.XMLObjectType2.arcsbundle, tempObject[bundleTempVar].viewType, heights68, bundleTempVar);
            }
        }

        /// <summary>
        /// For each valid arcs bundle whose contour is open with exactly two unmatched points and
        /// which contains something, same-view circles not inside it are loaded into slot tempVar +
        /// 1. Both unmatched points are placed within the bundle box by locationArrayFromMaxMin,
        /// and a line string is started from the first point. checkIfUpdateGlobal runs once after
        /// all bundles.
        /// </summary>
        public static void extendArcsBundles(int tempVar)
        {
            // The loop bound is fixed at entry.
            int totObject2Count = curFile_XML.object2Count;
            int tempVar2 = tempVar + 1;

            for (int count3 = 1; count3 <= totObject2Count; count3++)
            {
                int region1 = curFile_XML.object2Region[count3];
                if (region1 >= 1 && (!curFile_XML.regionWrong[region1] && curFile_XML.objectType2[count3] == Variables.XMLObjectType2.arcsbundle))
                {
                    fromObjectToValues(count3, false, tempVar);
                    if (ClosedContour.contourIsClosed_arcsBundle(tempVar, false, false) == false && ClosedContour.unmatchedPointsCount == 2 && Main.containedElements00[count3, 0] > 0)
                    {
                        // The unmatched points are taken from ClosedContour right after the
                        // contour test on this bundle.
                        int unmatchedPointsCount = ClosedContour.unmatchedPointsCount;
                        double[,] unmatchedPoints = ClosedContour.unmatchedPoints;

                        for (int count4 = 1; count4 <= totObject2Count; count4++)
                        {
                            int region2 = curFile_XML.object2Region[count4];
                            if (count4 == count3 || region2 == region1 || region2 < 1 || curFile_XML.regionWrong[region2] || curFile_XML.objectType2[count4] != Variables.XMLObjectType2.circle) { continue; }

                            fromObjectToValues(count4, false, tempVar2);

                            if (tempObject[tempVar].viewType != tempObject[tempVar2].viewType) { continue; }
                            if (Main.objectContainingIt00[count4] == count3) { continue; }

                            int[,] tempVals = new int[3, 3];
                            int[] tempVals2;

                            tempVals2 = locationArrayFromMaxMin(new double[] { 0, unmatchedPoints[1, 1], unmatchedPoints[1, 2] }, tempObject[tempVar].maxMin);
                            tempVals[1, 1] = tempVals2[1];
                            tempVals[1, 2] = tempVals2[2];
                            tempVals2 = locationArrayFromMaxMin(new double[] { 0, unmatchedPoints[2, 1], unmatchedPoints[2, 2] }, tempObject[tempVar].maxMin);
                            tempVals[2, 1] = tempVals2[1];
                            tempVals[2, 2] = tempVals2[2];

                            string[] curStraight = new string[3];
                            curStraight[1] = convertDoubleToString(unmatchedPoints[1, 1]) + "," + convertDoubleToString(unmatchedPoints[1, 2]);
                        }
                    }
                }
            }

            Main.checkIfUpdateGlobal(tempVar);
        }

        /// <summary>
        /// Handles a top straights bundle or polygon that is the largest top object and has exactly
        /// four valid straights, no splines and four edges. It deletes the first two same-view
        /// circles whose centres sit on different points from edgesOfPolygon (0.99). Fewer than two
        /// such circles leave everything as it is. Slots tempVar and tempVar + 1 are overwritten.
        /// </summary>
        public static void straightsBundlesRoundingFromContourCircles(int tempVar)
        {
            int totObject2Count = curFile_XML.object2Count;
            int tempVar2 = tempVar + 1;

            for (int count3 = 1; count3 <= totObject2Count; count3++)
            {
                int region = curFile_XML.object2Region[count3];
                if (region < 1 || curFile_XML.regionWrong[region]) { continue; }
                if (curFile_XML.objectType2[count3] != Variables.XMLObjectType2.straightsbundle && curFile_XML.objectType2[count3] != Variables.XMLObjectType2.polygon) { continue; }

                fromObjectToValues(count3, false, tempVar);
                if (tempObject[tempVar].viewType != viewType.top) { continue; }

                // The largest top object is recomputed for every candidate, and
                // biggestAreaPerViewType stores its index in Start.curItem_Global.curTempIndex.
                biggestAreaPerViewType(new Variables.viewType[] { tempObject[tempVar].viewType }, new Variables.XMLObjectType2[] { Variables.XMLObjectType2.circle, Variables.XMLObjectType2.arcsbundle, Variables.XMLObjectType2.polygon, Variables.XMLObjectType2.straightsbundle }, tempVar2);
                int count4 = Start.curItem_Global.curTempIndex;
                if (count4 != count3) { continue; }

                int[] polygonMainArray = validElementsInObject2(tempVar, XMLObjectType2.straightsbundle);
                // Position 1 of validElementsInObject2 is read as the straight count and position
                // 2 as the spline count.
                if (polygonMainArray[1] != 4 || polygonMainArray[2] > 0) { continue; }

                // criterio para que tenga 4 lados
                double[,] spq1 = Common.Calcs.Polygons.edgesOfPolygon(tempVar);
                // spq1[0,0] holds the number of edge rows, and rows from 1 hold x and y.
                if (spq1[0, 0] != 4) { continue; }

                int[] stackOfObjects = new int[5];
                // valuesBool marks edge points already claimed, so two circles cannot take the
                // same one; stackOfObjects keeps the circles found, at most two.
                bool[] valuesBool = new bool[5];
                int count5 = 0;

                for (int count1 = 1; count1 <= totObject2Count; count1++)
                {
                    int region2 = curFile_XML.object2Region[count1];

                    if (count1 == count3 || region2 == region || region2 < 1 || curFile_XML.regionWrong[region2] || curFile_XML.objectType2[count1] != Variables.XMLObjectType2.circle) { continue; }

                    fromObjectToValues(count1, false, tempVar2);

                    if (tempObject[tempVar].viewType != tempObject[tempVar2].viewType) { continue; }

                    double[] circleVals2 = tempObject[tempVar2].coords;

                    for (int count1b = 1; count1b <= spq1[0, 0]; count1b++)
                    {
                        if (!valuesBool[count1b] && comparingSimilarVals(circleVals2[1], spq1[count1b, 1], 0.99) && comparingSimilarVals(circleVals2[2], spq1[count1b, 2], 0.99))
                        {
                            valuesBool[count1b] = true;
                            count5 = count5 + 1;
                            stackOfObjects[count5] = count1;
                            break;
                        }
                    }

                    if (count5 >= 2) { break; }
                }

                if (count5 < 2) { continue; }

                for (int count1 = 1; count1 <= count5; count1++)
                {
                    int region1b = curFile_XML.object2Region[stackOfObjects[count1]];
                    deleteXMLObject(region1b);
                }
            }
        }
        /// <summary>
        /// Tests whether the object's first two valid straights and all its valid splines run
        /// parallel at one shared distance. output[0] is 1 on success and 0 otherwise, and
        /// output[1] is the shared distance, or 0 when none was fixed. Both do-while loops read row
        /// 1 before checking the count, so the object needs at least one straight row and one
        /// spline row.
        /// </summary>
        public static double[] circleFromSplinesIntermCalcs(int curTempVar)
        {
            double[] output = new double[5];
            int[] validStraights = validElementsInObject2(curTempVar, Variables.XMLObjectType2.straightsbundle);

            // two straights
            int totStraights2 = 0;
            string[,] stra4 = new string[3, 3];
            int count2 = 0;
            do
            {
                count2 = count2 + 1;
                string[] curStraight = new string[] { "", tempObject[curTempVar].straights[count2, 1], tempObject[curTempVar].straights[count2, 2] };
                if (Common.Calcs.Straights.straightIsValid(curStraight))
                {
                    totStraights2 = totStraights2 + 1;
                    stra4[totStraights2, 1] = tempObject[curTempVar].straights[count2, 1];
                    stra4[totStraights2, 2] = tempObject[curTempVar].straights[count2, 2];
                    if (totStraights2 >= 2) { break; }
                }
            } while (count2 < tempObject[curTempVar].straightsCount);


            // percentage is the tolerance for the parallel test, 0.75 of it serves as that test's
            // second tolerance, and it is also used when matching distances to the first one.
            double percentage = 0.95;
            double parallelTolViewTypex = 0;
            bool similarInclination = true;

            int totalSplinesCount = 0;
            do
            {
                totalSplinesCount = totalSplinesCount + 1;
                string[] curSpline = new string[] { "", tempObject[curTempVar].splines[totalSplinesCount, 1], tempObject[curTempVar].splines[totalSplinesCount, 2], tempObject[curTempVar].splines[totalSplinesCount, 3], tempObject[curTempVar].splines[totalSplinesCount, 4] };
                if (Common.Calcs.Splines.splineIsValid(curSpline))
                {
                    for (int count7 = 1; count7 <= totStraights2; count7++)
                    {
                        string[] curStraightFromStra4 = new string[] { "", stra4[count7, 1], stra4[count7, 2] };

                        // main calc
                        double calcDistance = Common.Calcs.Straights.twoLinesAreParallel_simple(curStraightFromStra4, curSpline, percentage, 0.75 * percentage, false);
                        // When twoLinesAreParallel_simple gives 0, or only one valid straight
                        // exists, the spline must share the straight's inclination at 0.985, or
                        // the test fails.
                        if (calcDistance == 0 || validStraights[1] == 1)
                        {
                            if (Common.Calcs.Straights.twoLinesSimilarInclination(curStraightFromStra4, curSpline, 0.985) == true) { continue; }
                            similarInclination = false;
                            break;

                        }
                        else
                        {
                            // The first non-zero distance becomes the reference. A later one that
                            // differs from it at 0.95 fails unless the lines still share
                            // inclination. Example: a first distance of 10 sets the reference, and
                            // later distances are checked against 10.
                            if (parallelTolViewTypex == 0) { parallelTolViewTypex = calcDistance; }
                            else if (comparingSimilarVals(calcDistance, parallelTolViewTypex, percentage) == false)
                            {
                                if (Common.Calcs.Straights.twoLinesSimilarInclination(curStraightFromStra4, curSpline, 0.985) == false)
                                {
                                    parallelTolViewTypex = 0;
                                    similarInclination = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (similarInclination == false) { break; }

                }
            } while (totalSplinesCount < tempObject[curTempVar].splinesCount);
            // With two or more valid straights and no reference distance, the test fails.
            if (parallelTolViewTypex == 0 && validStraights[1] > 1) { similarInclination = false; }
            output[0] = 0;
            if (similarInclination == true) { output[0] = 1; }
            output[1] = parallelTolViewTypex;

            return output;
        }

        /// <summary>
        /// Replaces two objects with a new one: a circle of radius distance when isCircle,
        /// otherwise an arcs bundle joining the two objects' boxes through circles that touch their
        /// corners. The new object's view and absolute and relative heights are held in slot
        /// tempVar2 + 1 and in Start.curItem_Global. Returns true when
        /// curFile_XML.validXMLObjectCreated is set after creation. selectedMaxMinX and
        /// selectedMaxMinY are reset here for the corner search.
        /// </summary>
        public static bool circleFromSplinesFinalActions(int tempVar1, int tempVar2, bool isCircle, double distance)
        {
            // heights and similar calcs
            int region1 = tempObject[tempVar1].region;
            int region2 = tempObject[tempVar2].region;
            string[] heights1 = heightsForARegion(region1);
            string[] heights2 = heightsForARegion(region2);
            double height1 = Math.Abs(convertToDouble(heights1[1]));
            double height2 = Math.Abs(convertToDouble(heights2[1]));
            selectedMaxMinX = new int[3];
            selectedMaxMinY = new int[3];

            int tempVar3 = tempVar2 + 1;
            Current_OBJECT.restart(tempVar3);

            bool correctedObjectBool = false;

            int count3 = 0;
            // determine the viewType, based on the angle of the first valid straight
            if (tempObject[tempVar1].viewType == viewType.top || tempObject[tempVar1].viewType == viewType.bottom)
            {
                // A top or bottom source takes the view that viewTypeFromTOPAngle gives for the
                // angle of its first valid straight; any other source gives top.
                double[] line1ValArray = new double[3];
                double[] line2ValArray = new double[3];
                count3 = 0;
                string[] curLine1 = new string[3];

                do
                {
                    count3 = count3 + 1;
                    curLine1 = new string[] { "", tempObject[tempVar1].straights[count3, 1], tempObject[tempVar1].straights[count3, 2] };
                    if (Common.Calcs.Straights.straightIsValid(curLine1))
                    {
                        line1ValArray = valsInStraightString(curLine1[1]);
                        line2ValArray = valsInStraightString(curLine1[2]);
                        break;
                    }

                } while (count3 < tempObject[tempVar1].straightsCount);

                double angleFromTop = Common.Calcs.Arcs.angleFromTwoPoints(line1ValArray, line2ValArray, true, null);
                tempObject[tempVar3].viewType = viewTypeFromTOPAngle(angleFromTop);
            }
            else { tempObject[tempVar3].viewType = Variables.viewType.top; }

            // calculate total height
            // due to where we are getting the information from, we only have the total height. not making distinctions between the 2 heights.  at least not without valid reference
            Start.curItem_Global.viewType = tempObject[tempVar3].viewType;

            double absolute_height = 0;
            // The absolute height is computed only for views other than top; top keeps 0.
            if (tempObject[tempVar3].viewType != Variables.viewType.top)
            {
                absolute_height = calculateAbsHeight(tempObject[tempVar3].viewType);
            }
            // The relative height is the negated larger of the two relative height magnitudes.
            // Example: 6 and 9 give -9, while 0 and 0 stay 0.
            double relative_height = 0;
            relative_height = height1;
            if (height2 > height1) { relative_height = height2; }
            if (relative_height != 0) { relative_height = -1 * relative_height; }

            // Also stored in Start.curItem_Global, because circleFromSplines_circle and
            // circleFromSplines_shape read them from there.
            Start.curItem_Global.absHeight = absolute_height;
            Start.curItem_Global.relHeight = relative_height;

            tempObject[tempVar3].absHeight = absolute_height;
            tempObject[tempVar3].relHeight = relative_height;

            // calculate the heights
            if (isCircle == true)
            {
                circleFromSplines_circle(tempVar1, tempVar3, distance);
                if (curFile_XML.validXMLObjectCreated == true) { correctedObjectBool = true; }
            }
            else
            {
                double[] curMaxMin = tempObject[tempVar1].maxMin;
                double[] curMaxMin2 = tempObject[tempVar2].maxMin;

                int[] surroundingIndex = new int[3];
                double[] arcVals = new double[4];

                count3 = 0;
                bool flag2 = false;
                // saerch for the circle distance with the maximum value
                do
                {
                    // Valid circles are scanned with checkStraightTouchesCountour against the
                    // first object's box. It returns 1 or 2 for a circle through a corner,
                    // depending on whether the centre is nearer that corner or the opposite one,
                    // and 0 otherwise.
                    count3 = count3 + 1;
                    // total object count
                    region1 = curFile_XML.object2Region[count3];
                    if (region1 < 1 || curFile_XML.regionWrong[region1]) { continue; }
                    if (curFile_XML.objectType2[count3] != Variables.XMLObjectType2.circle) { continue; }

                    fromObjectToValues(count3, false, tempVar3);
                    int totIntersections = checkStraightTouchesCountour(curMaxMin, curFile_XML.objectType2[count3], tempVar3);

                    // Only an empty position is filled. The first touching circle takes its
                    // position. The other position accepts only a circle concentric with that
                    // first one: larger for position 2, smaller for position 1.
                    if (totIntersections > 0 && surroundingIndex[totIntersections] == 0)
                    {
                        flag2 = false;
                        if (arcVals[3] == 0) { arcVals = tempObject[tempVar3].coords; flag2 = true; }
                        else if (comparingSimilarVals(arcVals[1], tempObject[tempVar3].coords[1], 0.985) && comparingSimilarVals(arcVals[2], tempObject[tempVar3].coords[2], 0.985))
                        {
                            if (totIntersections == 2 && arcVals[3] < tempObject[tempVar3].coords[3]) { flag2 = true; }
                            else if (totIntersections == 1 && arcVals[3] > tempObject[tempVar3].coords[3]) { flag2 = true; }
                        }

                        if (flag2 == true) { surroundingIndex[totIntersections] = count3; }
                    }
                } while (count3 < curFile_XML.object2Count);

                // Shape mode needs a position-2 circle, which is loaded into tempVar2. A
                // position-1 circle, when found, is loaded into tempVar1 in place of the first
                // source object.
                bool calcShapeMode = false;
                fromObjectToValues(surroundingIndex[2], false, tempVar2);
                if (surroundingIndex[1] == 0 || surroundingIndex[2] == 0)
                {
                    if (surroundingIndex[1] == 0 && surroundingIndex[2] != 0)
                    {
                        calcShapeMode = true;
                    }
                }
                else
                {
                    fromObjectToValues(surroundingIndex[1], false, tempVar1);
                    calcShapeMode = true;
                }
                if (calcShapeMode == true)
                {
                    circleFromSplines_shape(Variables.XMLObjectType2.circle, curMaxMin, curMaxMin2, distance, surroundingIndex[1], tempVar1, surroundingIndex[2], tempVar2, tempVar3);
                    if (curFile_XML.validXMLObjectCreated == true)
                    {
                        correctedObjectBool = true;
                    }
                }
            }
            return correctedObjectBool;
        }

        /// <summary>
        /// Builds a circle of radius distance in slot tempVar3. In front or back view, the centre y
        /// is half the front height extent and x is the source's minX plus distance. In left or
        /// right view, y is half the left extent and x is the source's minY plus distance. In other
        /// views the centre is not set here. Once stored with the heights from
        /// Start.curItem_Global, the circle is created from the slot. Example: front extent 40,
        /// minX 5 and distance 3 give centre (8, 20).
        /// </summary>
        private static void circleFromSplines_circle(int tempVar1, int tempVar3, double distance)
        {
            tempObject[tempVar3].objectType2 = Variables.XMLObjectType2.circle;
            tempObject[tempVar3].coords[3] = distance;
            if (tempObject[tempVar3].viewType == Variables.viewType.front || tempObject[tempVar3].viewType == Variables.viewType.back)
            {
                double deltaY5 = Math.Abs(curFile_XML.maxY_FRONT - curFile_XML.minY_FRONT);
                tempObject[tempVar3].coords[2] = Math.Round(deltaY5 / 2, 6);
                tempObject[tempVar3].coords[1] = Math.Round(tempObject[tempVar1].maxMin[1] + distance, 6);
            }
            else if (tempObject[tempVar3].viewType == Variables.viewType.left || tempObject[tempVar3].viewType == Variables.viewType.right)
            {
                double deltaY6 = Math.Abs(curFile_XML.maxY_LEFT - curFile_XML.minY_LEFT);
                tempObject[tempVar3].coords[2] = Math.Round(deltaY6 / 2, 6);
                tempObject[tempVar3].coords[1] = Math.Round(tempObject[tempVar1].maxMin[3] + distance, 6);
            }

            double[] tempVar = tempObject[tempVar3].coords;
            // Storing uses slot tempVar3 + 1 as scratch.
            bool successValue = XML.ObjectsType1.Storing.storingValues_CIRCLE(tempVar, new double[] { Start.curItem_Global.absHeight, Start.curItem_Global.relHeight }, false, tempVar3 + 1, 0);

            if (successValue == true)
            {
                createNewXMLObject(Variables.XMLObjectType2.circle, true, false, tempVar3);
            }
        }

        /// <summary>
        /// Only circles are handled; any other type returns 0. The corners of curMaxMin are tried
        /// in the order (minX, minY), (maxX, maxY), (minX, maxY), (maxX, minY) until one lies on
        /// the circle, with its distance to the centre near the radius at 0.985. The result is then
        /// 1 when the centre is nearer that corner than the opposite one, with a 1% margin, and 2
        /// otherwise. The corner's indices are stored at that position in selectedMaxMinX/Y, which
        /// must already be allocated.
        /// </summary>
        public static int checkStraightTouchesCountour(double[] curMaxMin, Variables.XMLObjectType2 targetObject2, int targetTempVar)
        {
            int output = 0;
            if (targetObject2 == Variables.XMLObjectType2.circle)
            {
                double[] circleVals = tempObject[targetTempVar].coords;
                int tempX = 0, tempY = 0;
                double[] tempVals = tempObject[targetTempVar].coords;
                double deltaX = Math.Abs(curMaxMin[1] - tempVals[1]);
                double deltaY = Math.Abs(curMaxMin[3] - tempVals[2]);
                double deltaZ = Math.Pow(Math.Pow(deltaX, 2) + Math.Pow(deltaY, 2), 0.5);
                if (comparingSimilarVals(deltaZ, tempVals[3], 0.985)) { tempX = 1; tempY = 3; }
                // tempX == tempY, both still 0, means no corner has matched yet. A match sets an x
                // index of 1 or 2 and a y index of 3 or 4, and these always differ.
                if (tempX == tempY)
                {
                    deltaX = Math.Abs(curMaxMin[2] - tempVals[1]);
                    deltaY = Math.Abs(curMaxMin[4] - tempVals[2]);
                    deltaZ = Math.Pow(Math.Pow(deltaX, 2) + Math.Pow(deltaY, 2), 0.5);
                    if (comparingSimilarVals(deltaZ, tempVals[3], 0.985)) { tempX = 2; tempY = 4; }
                    if (tempX == tempY)
                    {
                        deltaX = Math.Abs(curMaxMin[1] - tempVals[1]);
                        deltaY = Math.Abs(curMaxMin[4] - tempVals[2]);
                        deltaZ = Math.Pow(Math.Pow(deltaX, 2) + Math.Pow(deltaY, 2), 0.5);
                        if (comparingSimilarVals(deltaZ, tempVals[3], 0.985)) { tempX = 1; tempY = 4; }
                        if (tempX == tempY)
                        {
                            deltaX = Math.Abs(curMaxMin[2] - tempVals[1]);
                            deltaY = Math.Abs(curMaxMin[3] - tempVals[2]);
                            deltaZ = Math.Pow(Math.Pow(deltaX, 2) + Math.Pow(deltaY, 2), 0.5);
                            if (comparingSimilarVals(deltaZ, tempVals[3], 0.985)) { tempX = 2; tempY = 3; }
                        }
                    }
                }

                if (tempX != tempY)
                {
                    // xEND1 and xEND2 pick the opposite corner. Example: centre (0,0), radius 5
                    // and a box from (3,4) to (13,14): corner (3,4) lies at 5 and the opposite
                    // corner at about 19.1, so the result is 1.
                    int xEND1 = 1; if (tempX == 1) { xEND1 = 2; }
                    int xEND2 = 3; if (tempY == 3) { xEND2 = 4; }
                    double[] value1 = new double[] { 0, curMaxMin[tempX], curMaxMin[tempY] };
                    double[] value2 = new double[] { 0, curMaxMin[xEND1], curMaxMin[xEND2] };
                    double deltaX2 = Math.Abs(circleVals[1] - value1[1]);
                    double deltaY2 = Math.Abs(circleVals[2] - value1[2]);
                    double hypo1 = Math.Pow(Math.Pow(deltaX2, 2) + Math.Pow(deltaY2, 2), 0.5);
                    double deltaX3 = Math.Abs(circleVals[1] - value2[1]);
                    double deltaY3 = Math.Abs(circleVals[2] - value2[2]);
                    double hypo2 = Math.Pow(Math.Pow(deltaX3, 2) + Math.Pow(deltaY3, 2), 0.5);
                    if (hypo1 < 1.01 * hypo2) { output = 1; } else { output = 2; }
                    selectedMaxMinX[output] = tempX;
                    selectedMaxMinY[output] = tempY;
                }
            }
            return output;
        }

        /// <summary>
        /// Builds an arcs bundle in slot tempVar from the boxes maxMin1 and maxMin2 and the corners
        /// in selectedMaxMinX/Y. Each box gets one straight from its position-1 corner to its
        /// position-2 corner. An arc on the circle in surrValsTempVar2 spans the two position-2
        /// corners, with angles from calculateArcAngles. A second arc on that circle spans the
        /// position-1 corners when a position-1 corner was recorded. The bundle is created with the
        /// view and heights from Start.curItem_Global. Only the circle search type does anything.
        /// </summary>
        private static void circleFromSplines_shape(Variables.XMLObjectType2 searchedObject2, double[] maxMin1, double[] maxMin2, double distance, int surrIndex1, int surrValsTempVar1, int surrIndex2, int surrValsTempVar2, int tempVar)
        {

            if (searchedObject2 == Variables.XMLObjectType2.circle)
            {
                Current_OBJECT.restart(tempVar);
                if (selectedMaxMinX[1] == 0 || selectedMaxMinY[1] == 0) { maxMin1[selectedMaxMinX[1]] = 0; maxMin1[selectedMaxMinY[1]] = 0; maxMin2[selectedMaxMinX[1]] = 0; maxMin2[selectedMaxMinY[1]] = 0; }

                tempObject[tempVar].objectType2 = Variables.XMLObjectType2.arcsbundle;
                tempObject[tempVar].absHeight = Start.curItem_Global.absHeight;
                tempObject[tempVar].relHeight = Start.curItem_Global.relHeight;
                tempObject[tempVar].viewType = Start.curItem_Global.viewType;
                // Two straights, one for each box.
                tempObject[tempVar].arcStraight_count = 2;

                tempObject[tempVar].arcStraight_vals[1, 1] = convertDoubleToString(maxMin1[selectedMaxMinX[1]]) + "," + convertDoubleToString(maxMin1[selectedMaxMinY[1]]);
                tempObject[tempVar].arcStraight_vals[1, 2] = convertDoubleToString(maxMin1[selectedMaxMinX[2]]) + "," + convertDoubleToString(maxMin1[selectedMaxMinY[2]]);
                tempObject[tempVar].arcStraight_vals[2, 1] = convertDoubleToString(maxMin2[selectedMaxMinX[1]]) + "," + convertDoubleToString(maxMin2[selectedMaxMinY[1]]);
                tempObject[tempVar].arcStraight_vals[2, 2] = convertDoubleToString(maxMin2[selectedMaxMinX[2]]) + "," + convertDoubleToString(maxMin2[selectedMaxMinY[2]]);
                tempObject[tempVar].arcCircle_count = 1;
                double[] circleVals1 = new double[4];
                for (int count3 = 1; count3 <= 3; count3++)
                {
                    tempObject[tempVar].arcCircle_vals[1, count3] = tempObject[surrValsTempVar2].coords[count3];
                    circleVals1[count3] = tempObject[surrValsTempVar2].coords[count3];
                }

                // missing front and left angles
                double[] point1 = new double[3];
                point1[1] = maxMin1[selectedMaxMinX[2]];
                point1[2] = maxMin1[selectedMaxMinY[2]];
                double[] point2 = new double[3];
                point2[1] = maxMin2[selectedMaxMinX[2]];
                point2[2] = maxMin2[selectedMaxMinY[2]];
                double[] arcCalcAngles = Common.Calcs.Arcs.calculateArcAngles(point1, point2, circleVals1, 0, 0, 0, false);
                tempObject[tempVar].arcCircle_vals[1, 4] = arcCalcAngles[1];
                tempObject[tempVar].arcCircle_vals[1, 5] = arcCalcAngles[2];

                if (selectedMaxMinX[1] != 0 && selectedMaxMinY[1] != 0)
                {
                    tempObject[tempVar].arcCircle_count = 2;
                    double[] circleVals2 = new double[4];
                    for (int count3 = 1; count3 <= 3; count3++)
                    {
                        tempObject[tempVar].arcCircle_vals[2, count3] = tempObject[surrValsTempVar2].coords[count3];
                        circleVals2[count3] = tempObject[surrValsTempVar2].coords[count3];
                    }
                    // missing front and left angles
                    double[] point3 = new double[3];
                    point3[1] = maxMin1[selectedMaxMinX[1]];
                    point3[2] = maxMin1[selectedMaxMinY[1]];
                    double[] point4 = new double[3];
                    point4[1] = maxMin2[selectedMaxMinX[1]];
                    point4[2] = maxMin2[selectedMaxMinY[1]];
                    arcCalcAngles = Common.Calcs.Arcs.calculateArcAngles(point3, point4, circleVals2, 0, 0, 0, false);
                    tempObject[tempVar].arcCircle_vals[2, 4] = arcCalcAngles[1];
                    tempObject[tempVar].arcCircle_vals[2, 5] = arcCalcAngles[2];
                }

                if (Start.curFile_Global.inputType == Variables.inputType.STEP) { STEP.Main.curFile_STEP.curAdvancedFace = STEP.Main.curFile_STEP.object2AdvancedFace[tempObject[tempVar].globalIndex]; }
                quickObjectCreation(Variables.XMLObjectType2.arcsbundle, Start.curItem_Global.viewType, new string[] { convertDoubleToString(Start.curItem_Global.absHeight), convertDoubleToString(Start.curItem_Global.relHeight) }, tempVar);
            }
        }
        #endregion


        // FROM ALL FILES
        #region TP TO BTM
        public static void calculateMaxMinAvailableNonTOP(int tempVar)
        {
            // Resets the front and left frames. When the largest top object covers at least 90% of
            // a top extent larger than 5000 square units, the top extents shrink to that object's
            // box. Example: a top view of 100 by 60 is 6000, and a largest object of 5500 gives
            // 0.92, so the extents become its box. The front and left frames are then rebuilt from
            // the top extents.
            Main.maxMin_FRONT = new double[5];
            Main.maxMin_LEFT = new double[5];

            double entireArea = Math.Abs(curFile_XML.maxX_TOP - curFile_XML.minX_TOP) * Math.Abs(curFile_XML.maxY_TOP - curFile_XML.minY_TOP);
            // main conditions
            double maxArcsBundle = biggestAreaPerViewType(new Variables.viewType[] { Variables.viewType.top }, new Variables.XMLObjectType2[] { Variables.XMLObjectType2.arcsbundle, Variables.XMLObjectType2.circle, Variables.XMLObjectType2.polygon, Variables.XMLObjectType2.straightsbundle }, tempVar);
            if (entireArea > 0 && maxArcsBundle > 0 && (maxArcsBundle / entireArea >= 0.9 && entireArea > 5000))
            {
                // biggestAreaPerViewType left the largest object's index in curTempIndex; that
                // object is loaded into slot tempVar to read its box.
                fromObjectToValues(Start.curItem_Global.curTempIndex, false, tempVar);
                curFile_XML.minX_TOP = tempObject[tempVar].maxMin[1];
                curFile_XML.maxX_TOP = tempObject[tempVar].maxMin[2];
                curFile_XML.minY_TOP = tempObject[tempVar].maxMin[3];
                curFile_XML.maxY_TOP = tempObject[tempVar].maxMin[4];
            }

            Functions.updateMaxMinFrontLeft(false, tempVar);
        }

        /// <summary>
        /// Sets the front frame to the top view's x range and a y range from 0 to the stored top
        /// height. Sets the left frame to the top view's y range and the same y range. Both arrays
        /// must already exist, as calculateMaxMinAvailableNonTOP creates them; updateGlobal calls
        /// Main.updateGlobalVariables first.
        /// </summary>
        public static void updateMaxMinFrontLeft(bool updateGlobal, int tempVar)
        {
            if (updateGlobal) { Main.updateGlobalVariables(tempVar, 2); }

            Main.maxMin_FRONT[1] = curFile_XML.minX_TOP;
            Main.maxMin_FRONT[2] = curFile_XML.maxX_TOP;
            Main.maxMin_FRONT[3] = 0;
            Main.maxMin_FRONT[4] = curFile_XML.maxStoredHeight_TOP;

            Main.maxMin_LEFT[1] = curFile_XML.minY_TOP;
            Main.maxMin_LEFT[2] = curFile_XML.maxY_TOP;
            Main.maxMin_LEFT[3] = 0;
            Main.maxMin_LEFT[4] = curFile_XML.maxStoredHeight_TOP;
        }

        // TP to BTM (ObjectOutsideFrame)
        public static bool objectOutsideViewTypeFrame(int curTempVar, Variables.viewType targetViewType, double[] curMaxMin, bool changeIncreaseVals, bool globalFrame, int targetTOPIndex)
        {
            // Reports whether box curMaxMin sticks out of a frame and works out the shift back.
            // The frame is the front one, the left one for left or right targets, or, with
            // globalFrame false, the top-object frame from maxMinAdaptedToNonTopObject, for which
            // slot curTempVar + 1 is restarted. On each axis, the shift is positive when only the
            // low side sticks out and negative when only the high side does; sticking out on both
            // sides gives none. With changeIncreaseVals, the shifts go to Main's increase values
            // for the target view group.
            bool output = false;
            double[] curMaxMinViewType = Main.maxMin_FRONT;
            if (targetViewType == Variables.viewType.left || targetViewType == Variables.viewType.right) { curMaxMinViewType = Main.maxMin_LEFT; }

            int tempVar2 = 0;


            if (globalFrame == false)
            {
                tempVar2 = curTempVar + 1;
                Current_OBJECT.restart(tempVar2);
                curMaxMinViewType = maxMinAdaptedToNonTopObject(curTempVar, tempVar2, targetTOPIndex);
            }

            // extra correction
            double increaseX1 = 0, increaseY1 = 0;

            // compare the two frames
            if (curMaxMin[1] < curMaxMinViewType[1] && curMaxMin[2] <= curMaxMinViewType[2])
            {
                // Example: a frame x from 0 to 50 and a box from -5 to 20 give +5. When the frame
                // minimum is negative, its magnitude is added: a frame from -10 to 50 and a box
                // from -15 to 20 give 5 + 10 = 15.
                double deltaX9 = Math.Abs(curMaxMin[1] - curMaxMinViewType[1]);
                if (curMaxMinViewType[1] < 0) { deltaX9 = deltaX9 + Math.Abs(curMaxMinViewType[1]); }
                increaseX1 = Math.Round(deltaX9, 6);
                output = true;
            }
            else if (curMaxMin[2] > curMaxMinViewType[2] && curMaxMin[1] >= curMaxMinViewType[1])
            {
                // Example: a frame x up to 50 and a box from 10 to 58 give -8.
                double deltaX10 = Math.Abs(curMaxMin[2] - curMaxMinViewType[2]);
                increaseX1 = -1 * Math.Round(deltaX10, 6);
                output = true;
            }
            if (curMaxMin[3] < curMaxMinViewType[3] && curMaxMin[4] <= curMaxMinViewType[4])
            {
                double deltaY9 = Math.Abs(curMaxMin[3] - curMaxMinViewType[3]);
                if (curMaxMinViewType[3] < 0) { deltaY9 = deltaY9 + Math.Abs(curMaxMinViewType[3]); }
                increaseY1 = Math.Round(deltaY9, 6);
                output = true;
            }
            else if (curMaxMin[4] > curMaxMinViewType[4] && curMaxMin[3] >= curMaxMinViewType[3])
            {
                double deltaY10 = Math.Abs(curMaxMin[4] - curMaxMinViewType[4]);
                increaseY1 = -1 * Math.Round(deltaY10, 6);
                output = true;
            }


            // update values
            if (output == true)
            {
                // Front and back update the FRONT pair, left and right update the LEFT pair, and
                // other views store nothing.
                if (changeIncreaseVals == true)
                {
                    if (targetViewType == Variables.viewType.front || targetViewType == Variables.viewType.back)
                    {
                        Main.increaseX_FRONT = increaseX1;
                        Main.increaseY_FRONT = increaseY1;
                    }
                    else if (targetViewType == Variables.viewType.left || targetViewType == Variables.viewType.right)
                    {
                        Main.increaseX_LEFT = increaseX1;
                        Main.increaseY_LEFT = increaseY1;
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Returns the largest radius among the valid circles of curViewType when they all share
        /// the first one's centre at 0.985; returns 0 when any centre differs or there is no
        /// circle. Each circle is loaded into slot tempVar.
        /// </summary>
        public static double allCirclesAreConcentric(Variables.viewType curViewType, bool returnBiggest, int tempVar)
        {
            double output = 0;            
            // -1111 in coordsBase marks that no first circle has been taken yet.
            double[] coordsBase = new double[] { 0, -1111, -1111, -1111 };
            for (int count3 = 1; count3 <= curFile_XML.object2Count; count3++)
            {
                int region = curFile_XML.object2Region[count3];
                if (region < 1 || curFile_XML.regionWrong[region]) { continue; }
                if (curFile_XML.objectType2[count3] != Variables.XMLObjectType2.circle) { continue; }

                fromObjectToValues(count3, false, tempVar);
                if (tempObject[tempVar].viewType != curViewType) { continue; }

                if (coordsBase[1] == -1111) { coordsBase = tempObject[tempVar].coords; }
                else if (comparingSimilarVals(coordsBase[1], tempObject[tempVar].coords[1], 0.985) == false || comparingSimilarVals(coordsBase[2], tempObject[tempVar].coords[2], 0.985) == false) 
                { 
                    output = 0; 
                    break; 
                }
                if (returnBiggest == true && tempObject[tempVar].coords[3] > output) { output = tempObject[tempVar].coords[3]; }
                if (returnBiggest == false && tempObject[tempVar].coords[3] < output) { output = tempObject[tempVar].coords[3]; }
            }
            return output;
        }

        /// <summary>
        /// Rebuilds the object against the rectangle frameMaxMin. Each straight collinear with a
        /// frame side at 0.999 is blanked and passed to addingFurtherLines, which may add pieces
        /// that reach out to the frame. A remaining gap of exactly two open points is closed with
        /// one straight. Unless more than two open points remain or the result is a regular square
        /// of four straights, the object is recreated with heights 0/0. Otherwise it is deleted
        /// when it is that square or its relative height is 0.
        /// </summary>
        public static void nonTopShapeInversion(double[] frameMaxMin, int curTempVar)
        {
            int[] validELements = validElementsInObject2(curTempVar, tempObject[curTempVar].objectType2);

            string[,] frameLines = Common.Calcs.Polygons.polygonFromMaxMinVals(frameMaxMin);
            int frameLinesCount = 4;
            string[,] straightLines1 = tempObject[curTempVar].straights;
            int straightLinesCount1 = tempObject[curTempVar].straightsCount;
            if (tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                straightLines1 = tempObject[curTempVar].arcStraight_vals;
                straightLinesCount1 = tempObject[curTempVar].arcStraight_count;
            }

            // Row 0, column 0 of each line array carries its line count as text;
            // newStraightIsRight and returningExtremeVal read the counts from there.
            frameLines[0, 0] = System.Convert.ToString(frameLinesCount);
            straightLines1[0, 0] = System.Convert.ToString(straightLinesCount1);

            // prepare frame of the object, which is a rectangle that is drawn around the object in its current position
            for (int count3 = 1; count3 <= frameLinesCount; count3++)
            {
                string[] curFrameLine = new string[] { "", frameLines[count3, 1], frameLines[count3, 2] };
                if (Common.Calcs.Straights.straightIsValid(curFrameLine))
                {
                    for (int count4 = 1; count4 <= straightLinesCount1; count4++)
                    {
                        string[] curStraight = new string[] { "", straightLines1[count4, 1], straightLines1[count4, 2] };
                        if (Common.Calcs.Straights.straightIsValid(curStraight))
                        {
                            if (Common.Calcs.Straights.twoLinesAreCollinear00(curFrameLine, curStraight, 0.999, curTempVar + 1) >= 0)
                            {
                                // The straight is copied before its row is blanked, because
                                // addingFurtherLines needs its ends.
                                string[] targetStraight = new string[] { "", straightLines1[count4, 1], straightLines1[count4, 2] };

                                // restart values
                                if (tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
                                {
                                    tempObject[curTempVar].arcStraight_vals[count4, 1] = "";
                                    tempObject[curTempVar].arcStraight_vals[count4, 2] = "";
                                }
                                else
                                {
                                    tempObject[curTempVar].straights[count4, 1] = "";
                                    tempObject[curTempVar].straights[count4, 2] = "";
                                }

                                // call function
                                addingFurtherLines(curTempVar, frameMaxMin, targetStraight, frameLines, straightLines1);
                            }
                        }
                    }
                }
            }

            // attempt to complete the shape scale to 0/0
            bool actionable = true;

            // The contour test leaves its unmatched points in ClosedContour, and they are read
            // right after.
            if (tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle) { ClosedContour.contourIsClosed_arcsBundle(curTempVar, false, false); }
            else { ClosedContour.contourIsClosed_straightsBundle(curTempVar, false); }

            if (ClosedContour.unmatchedPointsCount > 2) { actionable = false; }
            else if (ClosedContour.unmatchedPointsCount == 2)
            {
                // The two open points are joined by one straight added at the next free row.
                string[] curStraight2 = new string[] { "", convertDoubleToString(ClosedContour.unmatchedPoints[1, 1]) + "," + convertDoubleToString(ClosedContour.unmatchedPoints[1, 2]), convertDoubleToString(ClosedContour.unmatchedPoints[2, 1]) + "," + convertDoubleToString(ClosedContour.unmatchedPoints[2, 2]) };
                if (tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
                {
                    tempObject[curTempVar].arcStraight_count = tempObject[curTempVar].arcStraight_count + 1;
                    tempObject[curTempVar].arcStraight_vals[tempObject[curTempVar].arcStraight_count, 1] = curStraight2[1];
                    tempObject[curTempVar].arcStraight_vals[tempObject[curTempVar].arcStraight_count, 2] = curStraight2[2];
                }
                else
                {
                    tempObject[curTempVar].straightsCount = tempObject[curTempVar].straightsCount + 1;
                    tempObject[curTempVar].straights[tempObject[curTempVar].straightsCount, 1] = curStraight2[1];
                    tempObject[curTempVar].straights[tempObject[curTempVar].straightsCount, 2] = curStraight2[2];
                }
            }


            bool onlyDeleteBool = false;

            validELements = validElementsInObject2(curTempVar, tempObject[curTempVar].objectType2);
            // Four valid straights with no other elements, forming a regular square, are not
            // recreated but only deleted.
            if (validELements[2] + validELements[3] == 0 && validELements[1] == 4 && Common.Calcs.Polygons.isPolygonRegularSquare(curTempVar) == true) { actionable = false; onlyDeleteBool = true;  }

            if (actionable == true)
            {
                // Recreation deletes the old region and builds the object from the slot with
                // absolute and relative heights both 0.
                string[] heights = new string[] { "0", "0" };
                deleteXMLObject(tempObject[curTempVar].region);
                quickObjectCreation(tempObject[curTempVar].objectType2, tempObject[curTempVar].viewType, heights, curTempVar);
                return;
            }

            string[] heights45 = heightsForARegion(tempObject[curTempVar].region);
            if (onlyDeleteBool == true || convertToDouble(heights45[1]) == 0) { deleteXMLObject(tempObject[curTempVar].region); }
        }

        /// <summary>
        /// Adds the pieces that extend a straight lying on a frame side out to that side's corners.
        /// isHorizontal is 1 when both ends share x on the minX or maxX side, 2 when both share y
        /// on the minY or maxY side, and 0 otherwise. mainIndex is the frame side an end already
        /// reaches (3 or 4 for y, 1 or 2 for x), or 0 when neither end does. straights1 is the
        /// frame and straights2 the object's lines, as nonTopShapeInversion passes them.
        /// </summary>
        private static void addingFurtherLines(int curTempVar, double[] frameMaxMin, string[] curStraight, string[,] straights1, string[,] straights2)
        {
            if (!Common.Calcs.Straights.straightIsValid(curStraight)) { return; }

            double[] curStraight1ValArray = valsInStraightString(curStraight[1]);
            double[] curStraight2ValArray = valsInStraightString(curStraight[2]);

            // determine if the straight is horizontal, vertical or weird
            int isHorizontal = 0;
            double isHorizontalVal = 0;
            int mainIndex = 0;
            double mainVal = 0;

            // we are picking the main index values
            if (comparingSimilarVals(curStraight1ValArray[1], curStraight2ValArray[1], 0.99))
            {
                if (comparingSimilarVals(curStraight1ValArray[1], frameMaxMin[1], 0.99) || comparingSimilarVals(curStraight1ValArray[1], frameMaxMin[2], 0.99))
                {
                    isHorizontal = 1;
                    isHorizontalVal = curStraight1ValArray[1];

                    // Example: with frame y from 0 to 50, a straight on x = 0 from y 0 to 50 spans
                    // the whole side, so nothing is added.
                    if (comparingSimilarVals(curStraight1ValArray[2], frameMaxMin[3], 0.99) && comparingSimilarVals(curStraight2ValArray[2], frameMaxMin[4], 0.99)) { return; }
                    else if (comparingSimilarVals(curStraight1ValArray[2], frameMaxMin[3], 0.99) || comparingSimilarVals(curStraight2ValArray[2], frameMaxMin[3], 0.99))
                    {
                        mainIndex = 3;
                        mainVal = curStraight1ValArray[2];
                    }
                    else if (comparingSimilarVals(curStraight1ValArray[2], frameMaxMin[4], 0.99) || comparingSimilarVals(curStraight2ValArray[2], frameMaxMin[4], 0.99))
                    {
                        mainIndex = 4;
                        mainVal = curStraight1ValArray[2];
                    }
                }
            }

            if (isHorizontal == 0 && comparingSimilarVals(curStraight1ValArray[2], curStraight2ValArray[2], 0.99))
            {
                if (comparingSimilarVals(curStraight1ValArray[2], frameMaxMin[3], 0.99) || comparingSimilarVals(curStraight1ValArray[2], frameMaxMin[4], 0.99))
                {
                    isHorizontal = 2;
                    isHorizontalVal = curStraight1ValArray[2];

                    if (comparingSimilarVals(curStraight1ValArray[1], frameMaxMin[1], 0.99) && comparingSimilarVals(curStraight2ValArray[1], frameMaxMin[2], 0.99)) { return; }
                    else if (comparingSimilarVals(curStraight1ValArray[1], frameMaxMin[1], 0.99) || comparingSimilarVals(curStraight2ValArray[1], frameMaxMin[1], 0.99))
                    {
                        mainIndex = 1;
                        mainVal = curStraight1ValArray[1];
                    }
                    else if (comparingSimilarVals(curStraight1ValArray[1], frameMaxMin[2], 0.99) || comparingSimilarVals(curStraight2ValArray[1], frameMaxMin[2], 0.99))
                    {
                        mainIndex = 2;
                        mainVal = curStraight1ValArray[1];
                    }
                }
            }

            // calculate 2 new lines extending to the bundary
            if (mainIndex == 0)
            {                
                // Neither end is on a corner. Two pieces run from the lower end down to the frame
                // minimum and from the upper end up to the frame maximum, and they are added only
                // when newStraightIsRight accepts both. Example: frame y from 0 to 50 and a
                // straight on x = 0 from 10 to 30 give (0,10)-(0,0) and (0,30)-(0,50).
                if (isHorizontal == 0) { return; }

                double[] finalVals1 = valsInStraightString(curStraight[1]);
                double[] finalVals2 = valsInStraightString(curStraight[2]);
                string[] straight2 = new string[3];
                string[] straight3 = new string[3];

                if (isHorizontal == 1)
                {
                    double deltaVal1 = finalVals1[2];
                    double deltaVal2 = finalVals2[2];
                    if (finalVals2[2] < deltaVal1) { deltaVal1 = finalVals2[2]; deltaVal2 = finalVals1[2]; }

                    straight2[1] = convertDoubleToString(isHorizontalVal) + "," + convertDoubleToString(deltaVal1);
                    straight2[2] = convertDoubleToString(isHorizontalVal) + "," + convertDoubleToString(frameMaxMin[3]);
                    straight3[1] = convertDoubleToString(isHorizontalVal) + "," + convertDoubleToString(deltaVal2);
                    straight3[2] = convertDoubleToString(isHorizontalVal) + "," + convertDoubleToString(frameMaxMin[4]);
                }
                else if (isHorizontal == 2)
                {
                    double deltaVal3 = finalVals1[1];
                    double deltaVal4 = finalVals2[1];
                    if (finalVals2[1] < deltaVal3) { deltaVal3 = finalVals2[1]; deltaVal4 = finalVals1[1]; }

                    straight2[1] = convertDoubleToString(deltaVal3) + "," + convertDoubleToString(isHorizontalVal);
                    straight2[2] = convertDoubleToString(frameMaxMin[1]) + "," + convertDoubleToString(isHorizontalVal);
                    straight3[1] = convertDoubleToString(deltaVal4) + "," + convertDoubleToString(isHorizontalVal);
                    straight3[2] = convertDoubleToString(frameMaxMin[2]) + "," + convertDoubleToString(isHorizontalVal);
                }

                bool mainIf1 = newStraightIsRight(straight2, straights1, straights2, curTempVar + 1);
                bool mainIf2 = newStraightIsRight(straight3, straights1, straights2, curTempVar + 1);
                if (mainIf1 == true && mainIf2 == true)
                {
                    if (tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
                    {
                        tempObject[curTempVar].arcStraight_count = tempObject[curTempVar].arcStraight_count + 1;
                        tempObject[curTempVar].arcStraight_vals[tempObject[curTempVar].arcStraight_count, 1] = straight2[1];
                        tempObject[curTempVar].arcStraight_vals[tempObject[curTempVar].arcStraight_count, 2] = straight2[2];

                        tempObject[curTempVar].arcStraight_count = tempObject[curTempVar].arcStraight_count + 1;
                        tempObject[curTempVar].arcStraight_vals[tempObject[curTempVar].arcStraight_count, 1] = straight3[1];
                        tempObject[curTempVar].arcStraight_vals[tempObject[curTempVar].arcStraight_count, 2] = straight3[2];
                    }
                    else
                    {
                        tempObject[curTempVar].straightsCount = tempObject[curTempVar].straightsCount + 1;
                        tempObject[curTempVar].straights[tempObject[curTempVar].straightsCount, 1] = straight2[1];
                        tempObject[curTempVar].straights[tempObject[curTempVar].straightsCount, 2] = straight2[2];

                        tempObject[curTempVar].straightsCount = tempObject[curTempVar].straightsCount + 1;
                        tempObject[curTempVar].straights[tempObject[curTempVar].straightsCount, 1] = straight3[1];
                        tempObject[curTempVar].straights[tempObject[curTempVar].straightsCount, 2] = straight3[2];
                    }
                }
                return;
            }
            else
            {
                // One end is on a corner. One piece runs from the other end to
                // returningExtremeVal's result: the nearest endpoint of another line along the
                // same side, or else the far frame edge.
                double output69; 
                output69 = returningExtremeVal(curTempVar, frameMaxMin, curStraight, isHorizontal, isHorizontalVal, mainIndex, straights1, straights2); 
                double[] newPoint1 = new double[3];
                double[] newPoint2 = new double[4];

                if (isHorizontal == 1)
                {
                    newPoint1[1] = isHorizontalVal;
                    newPoint1[2] = curStraight1ValArray[2];
                    // newPoint1 starts at the first end and moves to the second when the first
                    // equals mainVal.
                    if (comparingSimilarVals(newPoint1[2], mainVal, 0.99)) { newPoint1[2] = curStraight2ValArray[2]; }

                    newPoint2[1] = isHorizontalVal;
                    newPoint2[2] = output69;
                }
                else if (isHorizontal == 2)
                {
                    newPoint1[1] = curStraight1ValArray[1];
                    newPoint1[2] = isHorizontalVal;
                    if (comparingSimilarVals(newPoint1[1], mainVal, 0.99)) { newPoint1[1] = curStraight2ValArray[1]; }
                    
                    newPoint2[1] = output69;
                    newPoint2[2] = isHorizontalVal;
                }

                string[] straight1 = new string[] { "", convertDoubleToString(newPoint1[1]) + "," + convertDoubleToString(newPoint1[2]), convertDoubleToString(newPoint2[1]) + "," + convertDoubleToString(newPoint2[2])};
                // Accepted pieces are appended at the next free row of the array that matches the
                // object type.
                if (newStraightIsRight(straight1, straights1, straights2, curTempVar + 1))
                {
                    if (tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
                    {
                        tempObject[curTempVar].arcStraight_count = tempObject[curTempVar].arcStraight_count + 1;
                        tempObject[curTempVar].arcStraight_vals[tempObject[curTempVar].arcStraight_count, 1] = straight1[1];
                        tempObject[curTempVar].arcStraight_vals[tempObject[curTempVar].arcStraight_count, 2] = straight1[2];
                    }
                    else
                    {
                        tempObject[curTempVar].straightsCount = tempObject[curTempVar].straightsCount + 1;
                        tempObject[curTempVar].straights[tempObject[curTempVar].straightsCount, 1] = straight1[1];
                        tempObject[curTempVar].straights[tempObject[curTempVar].straightsCount, 2] = straight1[2];
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Finds where a piece along a frame side should stop. Along the line sameXYVal (x when
        /// sameXYInt is 1, y when it is 2), it looks at valid rows of straights2 that are not
        /// similar to curStraight0 and not collinear with any of the first four rows of straights1.
        /// Among their endpoints on that line lying strictly between the straight's far end and
        /// frame side mainIndex2, the one nearest the far end is returned. With none, the frame
        /// side value is returned.
        /// </summary>
        public static double returningExtremeVal(int curTempVar, double[] frameMaxMin, string[] curStraight0, int sameXYInt, double sameXYVal, int sideIndex, string[,] straights1, string[,] straights2)
        {
            double output = 0;

            double[] valsFromCurStraight1 = valsInStraightString(curStraight0[1]);
            double[] valsFromCurStraight2 = valsInStraightString(curStraight0[2]);
            double specialValue8 = 0;
            // specialValue8 is the straight's end away from the corner side: for sideIndex 3 the
            // larger y, for 4 the smaller y, and likewise for 1 and 2 in x.
            if (sameXYInt == 1)
            {
                specialValue8 = valsFromCurStraight1[2];
                if (sideIndex == 3 && valsFromCurStraight2[2] > valsFromCurStraight1[2]) { specialValue8 = valsFromCurStraight2[2]; }
                else if (sideIndex == 4 && valsFromCurStraight2[2] < valsFromCurStraight1[2]) { specialValue8 = valsFromCurStraight2[2]; }
            }
            else if (sameXYInt == 2)
            {
                specialValue8 = valsFromCurStraight1[1];
                if (sideIndex == 1 && valsFromCurStraight2[1] > valsFromCurStraight1[1]) { specialValue8 = valsFromCurStraight2[1]; }
                else if (sideIndex == 2 && valsFromCurStraight2[1] < valsFromCurStraight1[1]) { specialValue8 = valsFromCurStraight2[1]; }
            }

            // mainIndex2 is the side opposite sideIndex. Example: sideIndex 3 (minY) gives 4
            // (maxY).
            int mainIndex2 = 0;
            if (sameXYInt == 1)
            {
                mainIndex2 = 3;
                if (sideIndex == 3) { mainIndex2 = 4; }
            }
            else if (sameXYInt == 2)
            {
                mainIndex2 = 1;
                if (sideIndex == 1) { mainIndex2 = 2; }
            }

            double[] targetCoords = new double[3];
            targetCoords[1] = sameXYVal;
            targetCoords[2] = frameMaxMin[mainIndex2];
            if (sameXYInt == 2) { targetCoords = new double[3]; targetCoords[1] = frameMaxMin[mainIndex2]; targetCoords[2] = sameXYVal; }

            // The row count comes from straights2[0,0]. The do-while reads row 1 first, so at
            // least one row is expected.
            int lowestValSoFar = Convert.ToInt32(straights2[0, 0]);
            // -1111 marks that no endpoint has been found yet.
            double centralValue = -1111;
            int extraCount = 0;
            do
            {
                extraCount = extraCount + 1;
                string[] curStraight = new string[] { "", straights2[extraCount, 1], straights2[extraCount, 2] };
                if ((Common.Calcs.Straights.straightIsValid(curStraight) && XML.ObjectsType1.Similarity.twoStraightsAreSimilar(curStraight, curStraight0, 0.99) == false))
                {
                    // the near values
                    bool straightIsClosed2 = true;
                    for (int count4 = 1; count4 <= 4; count4++)
                    {
                        string[] curStraight1 = new string[] { "", straights1[count4, 1], straights1[count4, 2] };
                        if (Common.Calcs.Straights.twoLinesAreCollinear00(curStraight, curStraight1, 0.999, curTempVar + 1) >= 0)
                        {
                            straightIsClosed2 = false;
                            break;
                        }
                    }
                    if (straightIsClosed2)
                    {
                        for (int count4 = 1; count4 <= 2; count4++)
                        {
                            int count6 = count4;

                            double[] finalVal1 = valsInStraightString(curStraight[count6]);
                            if (sameXYInt == 1 && (comparingSimilarVals(finalVal1[1], targetCoords[1], 0.99)))
                            {
                                // Toward minY, the candidates are those below the far end and
                                // above the frame minimum, and the largest one, which is nearest
                                // the far end, is kept.
                                if (mainIndex2 == 3 && finalVal1[2] < specialValue8 && finalVal1[2] > frameMaxMin[3])
                                {
                                    if (centralValue == -1111) { centralValue = finalVal1[2]; }
                                    else if (finalVal1[2] > centralValue) { centralValue = finalVal1[2]; }
                                }
                                else if (mainIndex2 == 4 && finalVal1[2] > specialValue8 && finalVal1[2] < frameMaxMin[4])
                                {
                                    // Example: frame y from 0 to 50, a straight on x = 0 from 0 to
                                    // 20 with sideIndex 3, and other endpoints on x = 0 at y 35
                                    // and 42: 35 is kept. With none, 50 is returned.
                                    if (centralValue == -1111) { centralValue = finalVal1[2]; }
                                    else if (finalVal1[2] < centralValue) { centralValue = finalVal1[2]; }
                                }
                            }
                            else if (sameXYInt == 2 && (comparingSimilarVals(finalVal1[2], targetCoords[2], 0.99)))
                            {
                                if (mainIndex2 == 1 && finalVal1[1] < specialValue8 && finalVal1[1] > frameMaxMin[1])
                                {
                                    if (centralValue == -1111) { centralValue = finalVal1[1]; }
                                    else if (finalVal1[1] > centralValue) { centralValue = finalVal1[1]; }
                                }
                                else if (mainIndex2 == 2 && finalVal1[1] > specialValue8 && finalVal1[1] < frameMaxMin[2])
                                {
                                    if (centralValue == -1111) { centralValue = finalVal1[1]; }
                                    else if (finalVal1[1] < centralValue) { centralValue = finalVal1[1]; }
                                }
                            }
                        }
                    }
                }
            } while (extraCount < lowestValSoFar);

            if (centralValue != -1111)
            {
                output = centralValue;
            }
            else { output = frameMaxMin[mainIndex2]; }
            return output;
        }

        /// <summary>
        /// Accepts a candidate line only when it is valid, not near-identical at 0.99 to any row of
        /// straights1, and neither crossed by nor collinear with any valid row of straights2.
        /// Counts come from each array's [0,0] entry. The first loop is a do-while, so straights1
        /// needs at least one row.
        /// </summary>
        private static bool newStraightIsRight(string[] newLine, string[,] straights1, string[,] straights2, int lastTempVar)
        {
            bool output = true;
            if (!Common.Calcs.Straights.straightIsValid(newLine)) { return false; }

            int totLines1 = Convert.ToInt32(straights1[0, 0]);
            int totLines2 = Convert.ToInt32(straights2[0, 0]);

            // straights of object are cutting the new generated line being checked
            int count4 = 0;
            do
            {
                count4 = count4 + 1;
                string[] curStraight1 = new string[] { "", straights1[count4, 1], straights1[count4, 2] };
                if (Common.Calcs.Straights.straightIsValid(curStraight1) && XML.ObjectsType1.Similarity.twoStraightsAreSimilar(newLine, curStraight1, 0.99)) { return false; }
            } while (count4 < totLines1);


            // straights from external objects are showing the new generated line will affect them
            for (count4 = 1; count4 <= totLines2; count4++)
            {
                string[] curStraight2 = new string[] { "", straights2[count4, 1], straights2[count4, 2] };
                if (Common.Calcs.Straights.straightIsValid(curStraight2))
                {
                    // lineCutByLine and twoLinesAreCollinear00 are read as reporting a hit when
                    // their result is 0 or more.
                    if (Common.Calcs.Cuts.lineCutByLine(newLine, curStraight2, lastTempVar) >= 0) { return false; }
                    if (Common.Calcs.Straights.twoLinesAreCollinear00(newLine, curStraight2, 0.999, lastTempVar) >= 0) { return false; }
                }
            }
            return output;
        }

        public static void nonTopShapeInversion2(double[] frameMaxMin, int curTempVar)
        {
            // just in case we dealing with an almost squared rectangle or round object
            string[,] straights1 = tempObject[curTempVar].straights;
            int straightsCount1 = tempObject[curTempVar].straightsCount;

            if (tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                straights1 = tempObject[curTempVar].arcStraight_vals;
                straightsCount1 = tempObject[curTempVar].arcStraight_count;
            }

            // TOP + X + Y
            double[] totalLengthArray = new double[5];

            // find out 2 more lines
            for (int count4 = 1; count4 <= straightsCount1; count4++)
            {
                string[] curStraight = new string[] { "", straights1[count4, 1], straights1[count4, 2] };
                if (Common.Calcs.Straights.straightIsValid(curStraight))
                {
                    double totalLength = Common.Calcs.Straights.totalLengthStraight(curStraight);
                    double[] auxVals1 = valsInStraightString(curStraight[1]);
                    double[] auxVals2 = valsInStraightString(curStraight[2]);

                    // Constant x means a line on the left or right side; constant y, tested below,
                    // means a line on the bottom or top side.
                    if (comparingSimilarVals(auxVals1[1], auxVals2[1], 0.99))
                    {
                        if (comparingSimilarVals(auxVals1[1], tempObject[curTempVar].maxMin[1], 0.99)) { totalLengthArray[1] = totalLengthArray[1] + totalLength; }
                        else if (comparingSimilarVals(auxVals1[1], tempObject[curTempVar].maxMin[2], 0.99)) { totalLengthArray[2] = totalLengthArray[2] + totalLength; }
                    }
                    else if (comparingSimilarVals(auxVals1[2], auxVals2[2], 0.99))
                    {
                        if (comparingSimilarVals(auxVals1[2], tempObject[curTempVar].maxMin[3], 0.99)) { totalLengthArray[3] = totalLengthArray[3] + totalLength; }
                        else if (comparingSimilarVals(auxVals1[2], tempObject[curTempVar].maxMin[4], 0.99)) { totalLengthArray[4] = totalLengthArray[4] + totalLength; }
                    }

                }
            }

            double sampleValsX = totalLengthArray[2]; if (totalLengthArray[1] > sampleValsX) { sampleValsX = totalLengthArray[1]; }
            double sampleValsY = totalLengthArray[3]; if (totalLengthArray[4] > sampleValsY) { sampleValsY = totalLengthArray[4]; }
            double sampleVals1 = Math.Abs(tempObject[curTempVar].maxMin[2] - tempObject[curTempVar].maxMin[1]);
            double sampleVals2 = Math.Abs(tempObject[curTempVar].maxMin[4] - tempObject[curTempVar].maxMin[3]);

            if (comparingSimilarVals(sampleValsY, sampleVals1, 0.95) && comparingSimilarVals(sampleValsX, sampleVals2, 0.95))
            {
                // take the max val, take the frame val, finish the selected polygon lines, 
                frameMaxMin = tempObject[curTempVar].maxMin;
                nonTopShapeInversion(frameMaxMin, curTempVar);
            }
        }

        /// <summary>
        /// Finds a top-object frame around curTempVar's box. Each valid top object whose relative
        /// height is not near 0 (0.985) is projected to a frame: its x range (its y range for left
        /// or right sources), then 0 to its relative height. The first frame that
        /// checkItemSurrounded_Item accepts is returned. A positive targetTOPIndex limits the
        /// search to that object. Returns {0, -1111, -1111, -1111, -1111} when none fits. Slot
        /// lastTempVar is overwritten.
        /// </summary>
        public static double[] maxMinAdaptedToNonTopObject(int curTempVar, int lastTempVar, int targetTOPIndex)
        {
            Variables.viewType origin1 = tempObject[curTempVar].viewType;
            double[] output = new double[] { 0, -1111, -1111, -1111, -1111 };

            // variables
            for (int count3 = 1; count3 <= curFile_XML.object2Count; count3++)
            {
                int region = curFile_XML.object2Region[count3];
                if (region < 1 || curFile_XML.regionWrong[region]) { continue; }
                fromObjectToValues(count3, false, lastTempVar);
                if (tempObject[lastTempVar].viewType != Variables.viewType.top) { continue; }
                if (targetTOPIndex > 0 && count3 != targetTOPIndex) { continue; }

                string[] heights = heightsForARegion(region);
                double height = convertToDouble(heights[1]);
                if (comparingSimilarVals(height, 0, 0.985)) { continue; }

                double[] maxMinLeft = new double[]
                {
                    0,
                    tempObject[lastTempVar].maxMin[1],
                    tempObject[lastTempVar].maxMin[2],
                    0,
                    height
                };
                if (origin1 == Variables.viewType.left || origin1 == Variables.viewType.right)
                {
                    maxMinLeft[1] = tempObject[lastTempVar].maxMin[3];
                    maxMinLeft[2] = tempObject[lastTempVar].maxMin[4];
                }

                if (XML.ObjectImprovements.Functions.checkItemSurrounded_Item(tempObject[curTempVar].maxMin, maxMinLeft, true, null, null, lastTempVar))
                {
                    output = maxMinLeft;
                    break;
                }
            }

            return output;
        }

        /// <summary>
        /// Builds the same projected frames as maxMinAdaptedToNonTopObject, but returns the one
        /// with the largest commonAreaTwoMaxMinRatio against curTempVar's box, or the -1111 entries
        /// when no ratio is above 0.
        /// </summary>
        public static double[] maxMinCloserToNonTopObject(int curTempVar, int lastTempVar)
        {
            Variables.viewType origin1 = tempObject[curTempVar].viewType;
            double[] output = new double[]{ 0, -1111, -1111, -1111, -1111 };

            double curMaxRatio = 0;
            for (int count3 = 1; count3 <= curFile_XML.object2Count; count3++)
            {
                int region = curFile_XML.object2Region[count3];
                if (region < 1 || curFile_XML.regionWrong[region]) { continue; }

                fromObjectToValues(count3, false, lastTempVar);
                if (tempObject[lastTempVar].viewType != Variables.viewType.top) { continue; }

                string[] heights = heightsForARegion(region);
                double height = convertToDouble(heights[1]);
                if (comparingSimilarVals(height, 0, 0.985)) { continue; }

                double[] maxMinLeft = new double[]
                {
                    0,
                    tempObject[lastTempVar].maxMin[1],
                    tempObject[lastTempVar].maxMin[2],
                    0,
                    height
                };
                if (origin1 == Variables.viewType.left || origin1 == Variables.viewType.right)
                {
                    maxMinLeft[1] = tempObject[lastTempVar].maxMin[3];
                    maxMinLeft[2] = tempObject[lastTempVar].maxMin[4];
                }

                double ratio2 = commonAreaTwoMaxMinRatio(tempObject[curTempVar].maxMin, maxMinLeft, lastTempVar);
                if (ratio2 > curMaxRatio)
                {
                    curMaxRatio = ratio2;
                    output = maxMinLeft;
                }
            }

            return output;
        }

        /// <summary>
        /// Deletes bundles whose straights or splines trace a circle. With curObject1 straight,
        /// straights bundles and polygons are checked; with spline, only straights bundles. An
        /// element counts when each of its points (2 for a straight, 4 for a spline) lies at the
        /// radius from the centre at 0.985. When one same-view circle or bundle arc collects 50
        /// elements, or 75% of the valid count, the object is deleted and its search ends. Example:
        /// 4 valid straights with 3 on one circle give 0.75.
        /// </summary>
        public static void removingStraightsSplinesOverCircles(int tempVar, Variables.XMLObjectType1 curObject1)
        {
            int totObject2Count = curFile_XML.object2Count;
            int tempVar2 = tempVar + 1;

            for (int count3 = 1; count3 <= totObject2Count; count3++)
            {
                int region = curFile_XML.object2Region[count3];
                if (region < 1 || curFile_XML.regionWrong[region]) { continue; }

                if (curObject1 == Variables.XMLObjectType1.spline && curFile_XML.objectType2[count3] != Variables.XMLObjectType2.straightsbundle) { continue; }
                if (curObject1 == Variables.XMLObjectType1.straight && curFile_XML.objectType2[count3] != Variables.XMLObjectType2.straightsbundle && curFile_XML.objectType2[count3] != Variables.XMLObjectType2.polygon) { continue; }

                fromObjectToValues(count3, false, tempVar);

                // Position 1 of validElementsInObject2 is the valid straight count and position 2
                // the valid spline count; they are the denominators of the ratio.
                int[] straightsCount = validElementsInObject2(tempVar, curFile_XML.objectType2[count3]);
                int lineFound = 0;
                bool deleteBool = false;

                for (int count4 = 1; count4 <= totObject2Count; count4++)
                {
                    int region2 = curFile_XML.object2Region[count4];
                    if (region2 < 1 || curFile_XML.regionWrong[region2]) { continue; }
                    if (curFile_XML.objectType2[count4] != Variables.XMLObjectType2.circle && curFile_XML.objectType2[count4] != Variables.XMLObjectType2.arcsbundle) { continue; }

                    fromObjectToValues(count4, false, tempVar2);

                    if (tempObject[tempVar].viewType != tempObject[tempVar2].viewType) { continue; }

                    int objectType1x = 2; // variable straights
                    double totalObjects = tempObject[tempVar].straightsCount;
                    string[,] objectVar = tempObject[tempVar].straights;

                    int maxStraights = straightsCount[1];

                    if (curObject1 == Variables.XMLObjectType1.spline) { totalObjects = tempObject[tempVar].splinesCount; objectVar = tempObject[tempVar].splines; maxStraights = straightsCount[2]; objectType1x = 4; }

                    int count5 = 0;
                    // For a circle target, the do-while runs once. For an arcs bundle, it steps
                    // through every arc, using each arc's centre and radius, and it reads arc 1
                    // before checking the count.
                    do
                    {
                        count5 = count5 + 1;
                        lineFound = 0;
                        double[] circleVals = tempObject[tempVar2].coords;

                        // condition in case of arcs
                        if (curFile_XML.objectType2[count4] == Variables.XMLObjectType2.arcsbundle) { circleVals = new double[] { 0, tempObject[tempVar2].arcCircle_vals[count5, 1], tempObject[tempVar2].arcCircle_vals[count5, 2], tempObject[tempVar2].arcCircle_vals[count5, 3] }; }

                        for (int count6 = 1; count6 <= totalObjects; count6++)
                        {
                            string[] line1 = new string[] { "", objectVar[count6, 1], objectVar[count6, 2] };

                            // for a straight variable
                            if (curObject1 == Variables.XMLObjectType1.straight)
                            {
                                if (!Common.Calcs.Straights.straightIsValid(line1)) { continue; }
                            }
                            // for a spline variable
                            else if (curObject1 == Variables.XMLObjectType1.spline)
                            {
                                line1 = new string[] { "", objectVar[count6, 1], objectVar[count6, 2], objectVar[count6, 3], objectVar[count6, 4] }; if (!Common.Calcs.Splines.splineIsValid(line1)) { continue; }
                            }

                            bool similarCircle = true;
                            for (int count3x = 1; count3x <= objectType1x; count3x++)
                            {
                                double[] curLineArray1 = valsInStraightString(line1[count3x]);
                                double distance = Math.Abs(Math.Pow(Math.Pow(Math.Abs(curLineArray1[1] - circleVals[1]), 2) + Math.Pow(Math.Abs(curLineArray1[2] - circleVals[2]), 2), 0.5));
                                if (comparingSimilarVals(distance, circleVals[3], 0.985) == false) { similarCircle = false; break; }
                            }

                            if (similarCircle == true) { lineFound = lineFound + 1; }

                            if (lineFound >= 50 || Convert.ToDouble(lineFound) / Convert.ToDouble(maxStraights) >= 0.75) { break; }

                        }
                        if (lineFound >= 50 || Convert.ToDouble(lineFound) / Convert.ToDouble(maxStraights) >= 0.75)
                        {
                            deleteBool = true;
                            deleteXMLObject(region);
                            break;
                        }
                    } while (curFile_XML.objectType2[count4] != Variables.XMLObjectType2.circle && count5 < tempObject[tempVar2].arcCircle_count);

                    if (deleteBool) { break; }
                }
            }

            // Globals are checked for an update once, after all objects.
            Main.checkIfUpdateGlobal(tempVar);
        }

        /// <summary>
        /// Only a polygon or straights bundle to keep, paired with a circle to delete, is passed to
        /// newObjects.newObjectFromPolygonCircle; any other pairing does nothing.
        /// </summary>
        public static void newObjectFromOthersIntersection(int tempVarToDelete, int tempVarToKeep)
        {
            if (tempObject[tempVarToKeep].objectType2 == Variables.XMLObjectType2.polygon || tempObject[tempVarToKeep].objectType2 == Variables.XMLObjectType2.straightsbundle)
            {
                if (tempObject[tempVarToDelete].objectType2 == Variables.XMLObjectType2.circle) { newObjects.newObjectFromPolygonCircle(tempVarToKeep, tempVarToDelete, true); }
            }
        }

        /// <summary>
        /// Returns the unmatched ClosedContour point nearest to point1 that is not yet used, not
        /// indexToIgnore, and not at point1 itself (0.9999). When secCoeff is non-zero, the pick is
        /// refused if another free point lies within secCoeff times that distance. On success, the
        /// point comes back as {0, x, y}, is marked in alreadyDone, and its index goes to
        /// Start.curItem_Global.curTempIndex. Otherwise the result is {0, 0, 0} and the index is 0.
        /// firstTime must be true on the first call for a new point set, since that sizes
        /// alreadyDone.
        /// </summary>
        public static double[] closestFreeEnd(double[] point1, double secCoeff, int indexToIgnore, bool firstTime)
        {
            Start.curItem_Global.curTempIndex = 0;
            double[] output = new double[3];
            if (firstTime == true) { alreadyDone = new bool[ClosedContour.unmatchedPointsCount + 1]; }

            int tempVar = 0;
            // -1111 marks that no distance has been found yet.
            double curDist = -1111;
            int tempVar2 = 0;

            // The do-while reads point 1 first, so at least one unmatched point is expected.
            do
            {
                tempVar = tempVar + 1;
                if (alreadyDone[tempVar] == false && tempVar != indexToIgnore)
                {
                    bool flag1 = false;
                    double[] point2 = new double[] { 0, ClosedContour.unmatchedPoints[tempVar, 1], ClosedContour.unmatchedPoints[tempVar, 2] };
                    if (!comparingSimilarVals(point2[1], point1[1], 0.9999) || !comparingSimilarVals(point2[2], point1[2], 0.9999))
                    {
                        double distance = Common.Calcs.Straights.distanceBetweenTwoPoints(point1, point2);
                        if (curDist == -1111) { flag1 = true; }
                        else if (distance < curDist) { flag1 = true; }

                        if (flag1 == true) { curDist = distance; tempVar2 = tempVar; }
                    }
                }
            } while (tempVar < ClosedContour.unmatchedPointsCount);

            if (curDist != -1111)
            {
                // check if the found point is valid (2nd and 3rd points are not overlapping with the first thoe)
                bool validCandidate = true;
                // Example: a nearest free point at 10, the next at 14 and secCoeff 1.5 give a
                // limit of 15; 14 falls inside it, so the pick is refused.
                if (secCoeff != 0)
                {

                    // main
                    double distance2 = secCoeff * curDist;

                    tempVar = 0;
                    do
                    {
                        tempVar = tempVar + 1;
                        if (alreadyDone[tempVar] == false && tempVar != tempVar2 && tempVar != indexToIgnore)
                        {
                            double[] point2 = new double[] { 0, ClosedContour.unmatchedPoints[tempVar, 1], ClosedContour.unmatchedPoints[tempVar, 2] };
                            if (!comparingSimilarVals(point2[1], point1[1], 0.9999) || !comparingSimilarVals(point2[2], point1[2], 0.9999))
                            {
                                double curDist2 = Common.Calcs.Straights.distanceBetweenTwoPoints(point1, point2);

                                if (curDist2 <= distance2) { validCandidate = false; break; }
                            }
                        }
                    } while (tempVar < ClosedContour.unmatchedPointsCount);
                }

                if (validCandidate == true)
                {
                    output = new double[]
                    {
                        0,
                        ClosedContour.unmatchedPoints[tempVar2, 1],
                        ClosedContour.unmatchedPoints[tempVar2, 2]
                    };
                    alreadyDone[tempVar2] = true;
                    Start.curItem_Global.curTempIndex = tempVar2;
                }
            }
            return output;
        }
        #endregion
    }
}
