/*
 * Post-processes one analysed STEP edge loop, held in the shared XML.XMLObjects.Main.tempObject
 * slot curTempVar, by turning its counts of circles, straights and splines into new XML circles,
 * polygons or bundles, or by using it to remove circles already stored. afterActions_edge_loop is
 * the entry point. At stage 2 it matches the loop against stored circles and arc bundles and
 * returns. At stages 0 and 1 it first calls check_edge_loop_valid, then picks a handler by shape
 * counts: finalActions_edge_loop for circles, Polygons for four or more straights, or Bundles.
 * finalActions_edge_loop walks the loop's circles and asks areConditionsValid before each one is
 * created. The methods reuse the slots from curTempVar+1 upward as scratch space and change global
 * state in Common.Start and Main. pCurveConversion separately rewrites a loop of equal-radius
 * straights as one circle centred on the origin.
 */
using System;

namespace STEP
{
    /// <summary>
    /// Static helpers with no fields; all state they read or change lives in XML.XMLObjects.Main,
    /// Common.Start and this namespace's Main (curFile_STEP, curTemp_STEP).
    /// </summary>
    class Type2_ADDITIONAL
    {
        /// <summary>
        /// Entry point for an edge loop already extracted into tempObject[curTempVar]. curStage 0
        /// is a pre-analysis pass that stores nothing. Stage 1 filters the loop with
        /// check_edge_loop_valid before acting. Stage 2 only decides whether the loop's circles are
        /// new and, if so, may build an arc bundle and delete stored circles it duplicates.
        /// </summary>
        public static void afterActions_edge_loop(int curStage, int curTempVar)
        {

            //****** Check edge loop validity and send other edge_loop information to be processed if necesssary

            bool preAnalysis = false;
            // Only stage 0 sets preAnalysis. It is passed to finalActions_edge_loop and into
            // Main.curFile_STEP.preAnalysing, so nothing is stored in that pass.
            if (curStage == 0)
            {
                preAnalysis = true;
            }

            // Slot curTempVar+1 (tempVar22) holds objects loaded for comparison and is the target
            // of bundle building; curTempVar+2 (tempVarDef1) holds the stored circles being
            // compared and is the polygon scratch slot.
            int tempVar22 = curTempVar + 1;
            XML.Running.Current_OBJECT.restart(tempVar22);
            int tempVarDef1 = curTempVar + 2;
            XML.Running.Current_OBJECT.restart(tempVarDef1);
            // Slot curTempVar+3 is restarted too, because finalActions_edge_loop stores each
            // circle through tempVarDef2+1, which is the same slot.
            XML.Running.Current_OBJECT.restart(tempVarDef1 + 1);


            //****** Prepare info for matching existing object if it's necessary

            if (curStage == 2)
            {
                // Addition decides whether the loop's circles count as new geometry worth turning
                // into an arc bundle; the checks below clear or force it.
                bool Addition = true;
                int count22 = 0;
                int Total_Count22 = 0;
                if(XML.XMLObjects.Main.tempObject[curTempVar].circlesCount > 0)
                {
                    // This do-while runs once for each circle, indexed from 1, like every array
                    // walk in this file.
                    do
                    {
                        Total_Count22++;
                        // The test reads only the global view and nothing about the circle being
                        // counted, so count22 ends at 0 for a top view and at circlesCount for any
                        // other view.
                        if(Common.Start.curItem_Global.viewType != Common.Variables.viewType.top)
                        {
                            count22++;
                        }
                    } while (Total_Count22 < XML.XMLObjects.Main.tempObject[curTempVar].circlesCount);

                    // With any non-top view the ratio is circlesCount/circlesCount = 1, so
                    // Addition is cleared. Example: three circles in a front view give 3/3 = 1 ≥
                    // 0.5. A top view gives 0 and keeps Addition.
                    if((double)(count22 / XML.XMLObjects.Main.tempObject[curTempVar].circlesCount) >= 0.5)
                    {
                        Addition = false;
                    }

                }
                // With no arc bundle yet, a loop of at least four straights and two circles is
                // always treated as new and skips the matching search below.
                if(XML.XMLObjects.Main.curFile_XML.arcsBundleCount == 0 && XML.XMLObjects.Main.tempObject[curTempVar].straightsCount >= 4 && XML.XMLObjects.Main.tempObject[curTempVar].circlesCount >= 2)
                {
                    Addition = true;
                }
                else
                {
                    if(Addition)
                    {
                        // Search for each loop circle among the stored objects. The first one that
                        // matches a stored circle marks the whole loop as already present.
                        Total_Count22 = 0;
                        bool correspondsToExisting = false;
                        do
                        {
                            Total_Count22++;
                            int count2 = 0;
                            do
                            {
                                count2++;
                                // object2Region maps a stored object to its region. Region 0 or
                                // below means no region, and regions flagged in regionWrong are
                                // ignored, so only objects in valid regions can match.
                                int regionIndex = XML.XMLObjects.Main.curFile_XML.object2Region[count2];
                                if(regionIndex >= 1)
                                {
                                    if(!XML.XMLObjects.Main.curFile_XML.regionWrong[regionIndex])
                                    {
                                        if(XML.XMLObjects.Main.curFile_XML.objectType2[count2] == Common.Variables.XMLObjectType2.circle)
                                        {
                                            // Loads stored object count2 into slot tempVar22 so
                                            // its centre x, y and radius can be read from
                                            // coords[1..3].
                                            XML.XMLObjects.Functions.fromObjectToValues(count2, false, tempVar22);
                                            // A match needs centre x, centre y and radius equal
                                            // after rounding to three decimals. Example: radius
                                            // 12.3456 and 12.3459 both round to 12.346 and match,
                                            // while 12.3456 and 12.3466 do not.
                                            if(Math.Round(XML.XMLObjects.Main.tempObject[tempVar22].coords[1], 3) == Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[Total_Count22,1], 3) 
                                                && Math.Round(XML.XMLObjects.Main.tempObject[tempVar22].coords[2], 3) == Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[Total_Count22,2], 3)
                                                && Math.Round(XML.XMLObjects.Main.tempObject[tempVar22].coords[3], 3) == Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[Total_Count22,3], 3))
                                            {
                                                correspondsToExisting = true;
                                                break;
                                            }
                                            // getOut is the global abort flag. Here it only ends
                                            // the inner scan; the check after the inner loop then
                                            // returns from the whole method.
                                            if(Common.Start.curFile_Global.getOut)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            } while (count2 < XML.XMLObjects.Main.curFile_XML.object2Count);
                            if(correspondsToExisting)
                            {
                                break;
                            }
                            if(Common.Start.curFile_Global.getOut)
                            {
                                return;
                            }

                        } while (Total_Count22 < XML.XMLObjects.Main.tempObject[curTempVar].circlesCount);
                        // One matching circle is enough to drop Addition for the whole loop.
                        if(correspondsToExisting)
                        {
                            Addition = false;
                        }
                    }
                    // Six or more circles force Addition back on, even when the non-top view or a
                    // stored duplicate cleared it.
                    if(XML.XMLObjects.Main.tempObject[curTempVar].circlesCount >= 6)
                    {
                        Addition = true;
                    }
                }

                //******** Check circle created from edge_loop

                if(XML.XMLObjects.Main.curFile_XML.arcsBundleCount == 0)
                {
                    if(Addition)
                    {
                        // Files with more than 100 global objects skip bundle creation at this
                        // stage.
                        if(XML.XMLObjects.Main.curFile_XML.globalCount <= 100)
                        {
                            // Tries to build an arc bundle from the current item's start line into
                            // slot tempVar22. The arcsBundleCount check below shows whether a
                            // bundle was produced.
                            Bundles.Main.manageBundle(Common.Start.tempItem.startLine, tempVar22, null);
                            if(XML.XMLObjects.Main.curFile_XML.arcsBundleCount > 0)
                            {
                                int count2 = 0;
                                do
                                {
                                    count2++;
                                    // Each arc bundle is reloaded into tempVar22 through
                                    // arcsBundleGlobalIndex. Bundles whose processOK is false are
                                    // skipped.
                                    XML.XMLObjects.Functions.fromObjectToValues(XML.XMLObjects.Main.curFile_XML.arcsBundleGlobalIndex[count2], false, tempVar22);
                                    if(XML.XMLObjects.Main.tempObject[tempVar22].processOK)
                                    {
                                        Total_Count22 = 0;
                                        do
                                        {
                                            Total_Count22++;
                                            // Copies one arc circle (centre x, centre y, radius at
                                            // indices 1..3; index 0 unused) so it stays fixed
                                            // while tempVarDef1 is reloaded for each stored
                                            // circle.
                                            double[] tempValues = new double[4];
                                            tempValues[1] = XML.XMLObjects.Main.tempObject[tempVar22].arcCircle_vals[Total_Count22, 1];
                                            tempValues[2] = XML.XMLObjects.Main.tempObject[tempVar22].arcCircle_vals[Total_Count22, 2];
                                            tempValues[3] = XML.XMLObjects.Main.tempObject[tempVar22].arcCircle_vals[Total_Count22, 3];
                                            Common.Variables.viewType viewType22 = XML.XMLObjects.Main.tempObject[tempVar22].viewType;
                                            int count3 = 0;
                                            do
                                            {
                                                count3++;
                                                // circleGlobalIndex2 and circleRegion are parallel
                                                // arrays indexed by count3, giving each stored
                                                // circle's global index and region.
                                                XML.XMLObjects.Functions.fromObjectToValues(XML.XMLObjects.Main.curFile_XML.circleGlobalIndex2[count3], false, tempVarDef1);
                                                if(XML.XMLObjects.Main.tempObject[tempVarDef1].processOK)
                                                {
                                                    int regionIndex22 = XML.XMLObjects.Main.curFile_XML.circleRegion[count3];
                                                    if(regionIndex22 > 0)
                                                    {
                                                        if(!XML.XMLObjects.Main.curFile_XML.regionWrong[regionIndex22])
                                                        {
                                                            Common.Variables.viewType viewType23 = XML.XMLObjects.Main.tempObject[tempVarDef1].viewType;
                                                            // A stored circle is compared only when it lies in a
                                                            // valid region and has the same view as the arc
                                                            // bundle.
                                                            if(viewType22 == viewType23)
                                                            {
                                                                // Here Math.Round has no digits argument, so values
                                                                // are compared as whole numbers using .NET's default
                                                                // round-half-to-even. Example: 10.4 and 9.6 both
                                                                // become 10 and match; 2.5 becomes 2 and 3.5 becomes
                                                                // 4.
                                                                if (Math.Round(tempValues[1]) == Math.Round(XML.XMLObjects.Main.tempObject[tempVarDef1].coords[1])
                                                                    && Math.Round(tempValues[2]) == Math.Round(XML.XMLObjects.Main.tempObject[tempVarDef1].coords[2]) 
                                                                    && Math.Round(tempValues[3]) == Math.Round(XML.XMLObjects.Main.tempObject[tempVarDef1].coords[3]))
                                                                {
                                                                    // The stored circle already covered by the arc
                                                                    // bundle is removed. deleteXMLObject receives the
                                                                    // circle's region index.
                                                                    XML.XMLObjects.Functions.deleteXMLObject(regionIndex22);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                if(Common.Start.curFile_Global.getOut)
                                                {
                                                    return;
                                                }
                                            } while (count3 < XML.XMLObjects.Main.curFile_XML.circleCount);

                                            if(Common.Start.curFile_Global.getOut)
                                            {
                                                return;
                                            }

                                        } while (Total_Count22 < XML.XMLObjects.Main.tempObject[tempVar22].arcCircle_count);
                                    }
                                    if(Common.Start.curFile_Global.getOut)
                                    {
                                        return;
                                    }
                                } while (count2 < XML.XMLObjects.Main.curFile_XML.arcsBundleCount);
                            }
                        }
                    }
                }
                // Stage 2 ends here and never reaches the validity check or the shape dispatch
                // below.
                return;
                
            }

            //***** Initial validity check
            bool isValid = check_edge_loop_valid(curStage, curTempVar);
            // An invalid loop (which only stage 1 can produce) ends processing with nothing
            // stored.
            if(!isValid)
            {
                return;
            }

            //***** Analysis of edge_loop results

            if (XML.XMLObjects.Main.tempObject[curTempVar].circlesCount >= 2)
            {
                // A loop with at least two circles and two straights gets both the line pass, when
                // not pre-analysing, and the circle pass. It then returns so the circle pass below
                // does not run twice.
                if (XML.XMLObjects.Main.tempObject[curTempVar].straightsCount >= 2)
                {
                    if (!preAnalysis)
                    {
                        finalActions_edge_loop(Main.STEPObjectType1.line, preAnalysis, curTempVar);
                    }
                    finalActions_edge_loop(Main.STEPObjectType1.circle, preAnalysis, curTempVar);
                    return;
                }
                finalActions_edge_loop(Main.STEPObjectType1.circle, preAnalysis, curTempVar);
            }
            else
            {
                // With no circles the loop is handled as a polygon (four or more straights) or as
                // a bundle (four or more splines and straights together). Fewer segments are
                // ignored.
                if (XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 1)
                {
                    finalActions_edge_loop(Main.STEPObjectType1.circle, preAnalysis, curTempVar);
                }
                else
                {
                    if (XML.XMLObjects.Main.tempObject[curTempVar].straightsCount >= 4)
                    {

                        //**** Polygon analysis

                        Common.Start.curItem_Global.XMLObjectType2 = Common.Variables.XMLObjectType2.polygon;
                        // The polygon type is set on the global item before the height and view
                        // routine runs; it is reset to undefined once managePolygon returns.
                        Heights.heights_viewType_main();

                        bool processOK = true;
                        // Copies the pass mode into the shared STEP file state so that the polygon
                        // code called below can see it.
                        if (preAnalysis)
                        {
                            Main.curFile_STEP.preAnalysing = true;
                        }
                        else
                        {
                            Main.curFile_STEP.preAnalysing = false;
                        }

                        // Arrays are 1-based, so row 0 is unused and there is one row per
                        // straight. Only columns 1 and 2 (the 2D vertex) are filled here. forWrong
                        // is passed on empty.
                        double[,] vertices = new double[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount + 1, 6];
                        string[,] forWrong = new string[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount + 1, 6];

                        int count22 = 0;
                        do
                        {
                            count22++;
                            double[] tempValues = new double[4];
                            // straightsOrigInfo must hold at least straightsCount rows of x, y, z
                            // at indices 1..3. Each row is projected onto the item's view plane by
                            // adaptValsToViewType.
                            tempValues[1] = Main.curTemp_STEP.straightsOrigInfo[count22, 1];
                            tempValues[2] = Main.curTemp_STEP.straightsOrigInfo[count22, 2];
                            tempValues[3] = Main.curTemp_STEP.straightsOrigInfo[count22, 3];

                            double[] tempValues2 = Functions.adaptValsToViewType(tempValues, Common.Start.curItem_Global.viewType, Common.Variables.XMLObjectType1.straight);
                            vertices[count22, 1] = tempValues2[1];
                            vertices[count22, 2] = tempValues2[2];

                        } while (count22 < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);


                        // Top and bottom views are kept as they are. For other views
                        // recheckStraightCoords may find that the straights actually lie in a
                        // different plane.
                        if (!(Common.Start.curItem_Global.viewType == Common.Variables.viewType.top || Common.Start.curItem_Global.viewType == Common.Variables.viewType.bottom))
                        {
                            // The combined height is captured before any change, because relHeight
                            // may be overwritten with it below.
                            double defHeight = Common.Start.curItem_Global.absHeight + Common.Start.curItem_Global.relHeight;
                            Common.Variables.viewType viewType2 = Heights.recheckStraightCoords(XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);
                            // When the recheck returns a different, defined view, the polygon is
                            // rebuilt as a top view.
                            if (viewType2 != Common.Start.curItem_Global.viewType && viewType2 != Common.Variables.viewType.undefined)
                            {
                                if (viewType2 != Common.Variables.viewType.top)
                                {
                                    // Unless the recheck itself said top, the absolute height is
                                    // folded into relHeight. Example: absHeight 10 and relHeight 2
                                    // make relHeight 12.
                                    Common.Start.curItem_Global.relHeight = defHeight;
                                }
                                Common.Start.curItem_Global.viewType = Common.Variables.viewType.top;

                                // The vertices are projected again from the same original
                                // straights, now in top view, overwriting the first projection.
                                count22 = 0;
                                do
                                {
                                    count22++;
                                    double[] tempValues = new double[4];
                                    tempValues[1] = Main.curTemp_STEP.straightsOrigInfo[count22, 1];
                                    tempValues[2] = Main.curTemp_STEP.straightsOrigInfo[count22, 2];
                                    tempValues[3] = Main.curTemp_STEP.straightsOrigInfo[count22, 3];

                                    double[] tempValues2 = Functions.adaptValsToViewType(tempValues, Common.Start.curItem_Global.viewType, Common.Variables.XMLObjectType1.straight);
                                    vertices[count22, 1] = tempValues2[1];
                                    vertices[count22, 2] = tempValues2[2];

                                } while (count22 < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);

                            }
                        }
                        // Hands over the projected vertices and straight count. tempVarDef1
                        // (curTempVar+2) is the scratch slot for the polygon code.
                        Polygons.Main.managePolygon(vertices, forWrong, XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, false, processOK, tempVarDef1);

                        Common.Start.curItem_Global.XMLObjectType2 = Common.Variables.XMLObjectType2.undefined;

                    }
                    else
                    {
                        // Splines and straights together must number at least four before a bundle
                        // is tried.
                        if (XML.XMLObjects.Main.tempObject[curTempVar].splinesCount + XML.XMLObjects.Main.tempObject[curTempVar].straightsCount >= 4)
                        {

                            //**** Bundle analysis

                            Edges.extractInfo_edge_loop(Common.Start.curItem_Global.last_edge_loop, true, curTempVar);
                            // The loop is re-extracted from the item's last edge_loop first, so
                            // manageBundle works on fresh segment data. The bundle is built into
                            // slot tempVar22.
                            Bundles.Main.manageBundle(Main.curFile_STEP.advanced_brep_shape_line, tempVar22, null);

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Turns the loop's circles into stored XML circles (subType circle) or finishes a spline
        /// bundle (subType spline). With preAnalysis the circle walk runs its checks but stores
        /// nothing. Any exception is reported through errorManagement instead of propagating.
        /// </summary>
        private static void finalActions_edge_loop(Main.STEPObjectType1 subType, bool preAnalysis, int curTempVar)
        {
            int count1 = 0;
            // The scratch slots are curTempVar+1 and +2 for the two-circle cut test and +3
            // (tempVarDef2+1) for storing, and areConditionsValid uses +4 as well.
            int tempVarDef = curTempVar + 1;
            int tempVarDef2 = tempVarDef + 1;

            // values2 keeps the previous circle walked (index 0 unused). A zero radius in
            // values2[3] means no previous circle yet.
            double[] values2 = new double[4];
            // same2Count counts how many consecutive circles match the previous one and is passed
            // to storingValues_CIRCLE.
            int same2Count = 0;


            try
            {
                if (subType == Main.STEPObjectType1.circle)
                {
                    if (XML.XMLObjects.Main.tempObject[curTempVar].circlesCount > 0)
                    {
                        // Set when a small circle is kept and the much larger circle right after
                        // it has to be skipped on the next pass.
                        bool ignoreNext = false;

                        count1 = 0;
                        // Both stay -1 in this method, so the deletions after the loop happen only
                        // if they are given positive values.
                        int circle2InXML = -1;
                        int circle3InXML = -1;
                        while (true)
                        {
                            count1++;

                            // Shape checks that can end the whole walk run only once, before the
                            // first circle is handled.
                            if (count1 == 1)
                            {
                                // Two circles of similar radius (0.99) whose centres differ in x
                                // or y (0.985) are copied into slots +1 and +2. If twoElementsCut
                                // reports success, the walk ends and no circle is stored.
                                if (XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 2)
                                {
                                    if (Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3], XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3], 0.99))
                                    {
                                        if(!Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1], XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 1], 0.985)
                                                || !Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2], XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 2], 0.985))
                                        {
                                            XML.Running.Current_OBJECT.restart(tempVarDef);
                                            XML.Running.Current_OBJECT.restart(tempVarDef2);
                                            int count2 = 0;
                                            do
                                            {
                                                count2++;
                                                // Copies centre x, centre y and radius (indices
                                                // 1..3) of each circle into the two slots' coords.
                                                XML.XMLObjects.Main.tempObject[tempVarDef].coords[count2] = XML.XMLObjects.Main.tempObject[curTempVar].circles[1, count2];
                                                XML.XMLObjects.Main.tempObject[tempVarDef2].coords[count2] = XML.XMLObjects.Main.tempObject[curTempVar].circles[2, count2];
                                            } while (count2 < 3);
                                            bool success2 = XML.ObjectsType1.Interactions.twoElementsCut(tempVarDef, Common.Variables.XMLObjectType1.circle, tempVarDef2, Common.Variables.XMLObjectType1.circle);

                                            if(success2)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Three circles in a non-top view that are all similar in
                                    // radius and centre end the walk, so none of them is stored.
                                    if (Common.Start.curItem_Global.viewType != Common.Variables.viewType.top && XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 3)
                                    {
                                        if (Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3], XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3], 0.99)
                                            && Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3], XML.XMLObjects.Main.tempObject[curTempVar].circles[3, 3], 0.99)
                                            && Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1], XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 1], 0.99)
                                            && Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1], XML.XMLObjects.Main.tempObject[curTempVar].circles[3, 1], 0.99)
                                            && Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2], XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 2], 0.99)
                                            && Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2], XML.XMLObjects.Main.tempObject[curTempVar].circles[3, 2], 0.99))
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            // Skips the circle flagged on the previous pass and clears the flag.
                            // values2 is left unchanged, so the duplicate count still compares
                            // with the circle kept before it.
                            if (ignoreNext)
                            {
                                ignoreNext = false;
                            }
                            else
                            {
                                // Two exactly identical circles with radius 75 or more end the
                                // walk before anything is stored.
                                if (XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 2 && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] >= 75 && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1] == XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 1] && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2] == XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 2] && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] == XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3])
                                {
                                    break;
                                }
                                // Of two neighbouring circles whose radius ratio is 0.07 or less,
                                // with the smaller radius at least 5, only the smaller one is
                                // kept. Example: radius 5 then 100 gives 0.05, so 5 is handled and
                                // 100 is skipped. With 100 then 5, continue skips 100 instead.
                                if (count1 + 1 <= XML.XMLObjects.Main.tempObject[curTempVar].circlesCount && XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 3] < XML.XMLObjects.Main.tempObject[curTempVar].circles[count1 + 1, 3] && XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 3] >= 5 && XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 3] / XML.XMLObjects.Main.tempObject[curTempVar].circles[count1 + 1, 3] <= 0.07)
                                {
                                    ignoreNext = true;
                                }
                                else if (count1 + 1 <= XML.XMLObjects.Main.tempObject[curTempVar].circlesCount && XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 3] > XML.XMLObjects.Main.tempObject[curTempVar].circles[count1 + 1, 3] && XML.XMLObjects.Main.tempObject[curTempVar].circles[count1 + 1, 3] >= 5 && XML.XMLObjects.Main.tempObject[curTempVar].circles[count1 + 1, 3] / XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 3] <= 0.07)
                                {
                                    // continue skips the end-of-loop count check. It can only run
                                    // when a next circle exists, so the walk still ends.
                                    continue;
                                }


                                // Index 0 is unused; values[1..3] hold the current circle's centre
                                // x, centre y and radius.
                                double[] values = new double[4];
                                values[1] = XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 1];
                                values[2] = XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 2];
                                values[3] = XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 3];

                                // Both entries are -1111 and are passed to storingValues_CIRCLE as
                                // its second argument.
                                double[] values1 = new double[2];
                                values1[0] = -1111;
                                values1[1] = -1111;

                                bool addIt2 = true;
                                if (!preAnalysis)
                                {
                                    // The first circle, or any circle after a previous radius of
                                    // 0, restarts the count at 1. A circle similar to the previous
                                    // one at 0.99 (indices 1..3) raises it. A different circle
                                    // leaves it unchanged.
                                    if (values2[3] == 0)
                                    {
                                        same2Count = 1;
                                    }
                                    else if (Common.Functions.comparing1DDoubleArrays(values2, values, 1, 3, 0.99))
                                    {
                                        same2Count++;
                                    }
                                    // storingValues_CIRCLE runs only outside pre-analysis and
                                    // gives the first yes or no on adding this circle, using slot
                                    // curTempVar+3.
                                    addIt2 = XML.ObjectsType1.Storing.storingValues_CIRCLE(values, values1, true, tempVarDef2 + 1, same2Count);
                                }
                                if (addIt2 && !preAnalysis)
                                {

                                    //*** Final check and addition

                                    addIt2 = false;
                                    // Loops with four or more circles never create circles here,
                                    // even when storingValues_CIRCLE accepted them.
                                    if (XML.XMLObjects.Main.tempObject[curTempVar].circlesCount < 4)
                                    {
                                        addIt2 = true;
                                    }
                                    if (addIt2)
                                    {

                                        // The last filter, areConditionsValid, gets the index of
                                        // the current circle and restarts slot curTempVar+3 itself
                                        // before this method fills it.
                                        addIt2 = areConditionsValid(count1, curTempVar, tempVarDef2 + 1);
                                        if (addIt2)
                                        {
                                            // The slot is restarted again so createNewXMLObject
                                            // reads only this circle's coords.
                                            XML.Running.Current_OBJECT.restart(tempVarDef2 + 1);
                                            XML.XMLObjects.Main.tempObject[tempVarDef2 + 1].coords[1] = values[1];
                                            XML.XMLObjects.Main.tempObject[tempVarDef2 + 1].coords[2] = values[2];
                                            XML.XMLObjects.Main.tempObject[tempVarDef2 + 1].coords[3] = values[3];
                                            XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.circle, true, false, tempVarDef2 + 1);
                                        }
                                    }
                                }
                                // An abort is checked after every circle so a long loop can stop
                                // part way through.
                                if (Common.Start.curFile_Global.getOut)
                                {
                                    return;
                                }


                                // A new array is used, so changes to values in the next pass
                                // cannot change the remembered previous circle.
                                values2 = new double[4];
                                values2[1] = values[1];
                                values2[2] = values[2];
                                values2[3] = values[3];

                            }
                            // Normal end of the walk, after the last circle has been handled.
                            if (count1 >= XML.XMLObjects.Main.tempObject[curTempVar].circlesCount)
                            {
                                break;
                            }
                        }
                        // After the walk, two circles with equal radius but different centres are
                        // tested for overlap.
                        if (XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 2)
                        {
                            if (XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] == XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3] && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1] != XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 1] && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2] != XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 2])
                            {
                                double d1 = Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1] - XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 1]);
                                double d2 = Math.Abs(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2] - XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 2]);

                                // Centre distance d = √(dx² + dy²). Example: centres (0,0) and
                                // (3,4) give d = 5. With radius 3, 5 ≤ 6 = 2r, so the circles
                                // overlap.
                                double d =Math.Pow((Math.Pow(d1, 2) + Math.Pow(d2, 2)),0.5);
                                if (d <= 2 * XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3])
                                {
                                    if (circle2InXML > 0)
                                    {
                                        XML.XMLObjects.Functions.deleteXMLObject(circle2InXML);
                                    }
                                    if (circle3InXML > 0)
                                    {
                                        XML.XMLObjects.Functions.deleteXMLObject(circle3InXML);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if(subType == Main.STEPObjectType1.spline)
                    {
                        if(XML.XMLObjects.Main.tempObject[curTempVar].splinesCount > 0)
                        {

                            // Splines need no checks here; the loop is passed straight on to the
                            // bundle storing step, with false as the second argument.
                            Bundles.Main.lastActionsBeforeStoringStraightsBundle(curTempVar, false);

                        }
                    }
                }
            }
            catch
            {
                // The message names the current file.
                Common.Functions.errorManagement("There was a problem while analysing finalActions_edge_loop for the file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }

        }

        /// <summary>
        /// Returns whether circle count1 of the loop at curTempVar may be created. It runs a chain
        /// of vetoes, each only while the result is still true, and ends with furtherCirclesCheck.
        /// tempVar is the scratch slot for arc bundles, and tempVar+1 is a second scratch slot.
        /// </summary>
        private static bool areConditionsValid(int count1, int curTempVar, int tempVar)
        {
            // Starts from an empty scratch slot, because arc bundles are loaded into it only in
            // some branches.
            XML.Running.Current_OBJECT.restart(tempVar);

            bool tempBool2 = true;

            //** temporary measure for wrong analyses

            if (!Common.Start.tempItem.thisOneIsValid)
            {
                // Top view with three circles, the first of radius below 5, whose centres are not
                // all the same and whose radii are not all the same.
                if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.top)
                {
                    if (XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 3)
                    {
                        if (XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] < 5)
                        {
                            if(Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1], 3) != Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 1], 3) || Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1], 3) != Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[3, 1], 3) || Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2], 3) != Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 2], 3) || Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2], 3) != Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[3, 2], 3))
                            {
                                if(Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3], 3) != Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3], 3) || Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3], 3) != Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[3, 3], 3))
                                {
                                    // The two circles that share the first circle's radius are
                                    // rejected and the odd one is kept. Example: radii 2, 2, 7
                                    // reject count1 1 and 2 and keep 3. Radii 2, 7, 2 reject 1 and
                                    // 3.
                                    if((Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3], 3) == Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3], 3) && Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3], 3) != Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[3, 3], 3) && (count1 == 1 || count1 == 2))
                                        || (Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3], 3) == Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[3, 3], 3) && Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3], 3) != Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3], 3) && (count1 == 1 || count1 == 3)))
                                    {
                                        tempBool2 = false;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For side views, a lone circle is refused as soon as any polygon or arc
                    // bundle exists.
                    if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.front || Common.Start.curItem_Global.viewType == Common.Variables.viewType.back || Common.Start.curItem_Global.viewType == Common.Variables.viewType.right || Common.Start.curItem_Global.viewType == Common.Variables.viewType.left)
                    {

                        //** circle can not have radious = 0 in this case, or be used erroneaously as contouring circle
                        if ((XML.XMLObjects.Main.curFile_XML.polygonCount > 0 || XML.XMLObjects.Main.curFile_XML.arcsBundleCount > 0) && XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 1)
                        {
                            tempBool2 = false;
                        }
                        else if(XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 3] < 1 && XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 2)
                        {
                            // A near-zero radius circle (below 1) in a pair is refused when at
                            // least three arc bundles exist and the two centres are similar in x
                            // or in y.
                            if(XML.XMLObjects.Main.curFile_XML.arcsBundleCount >= 3)
                            {
                                if(Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1], XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 1], 0.99)
                                        || Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2], XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 2], 0.99))
                                {
                                    tempBool2 = false;
                                }
                            }
                        }
                    }
                }
                if(tempBool2)
                {
                    // A small circle (radius 3 or less) in a pair is refused when an arc bundle
                    // holds the other circle and that bundle's region surrounds the small one.
                    if (XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 2 && XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 3] <= 3 && XML.XMLObjects.Main.curFile_XML.arcsBundleCount > 0)
                    {
                        // otherCount is the index of the other circle in the pair: 2 when count1
                        // is 1, otherwise 1.
                        int otherCount = 1;
                        if (count1 == 1)
                        {
                            otherCount = 2;
                        }

                        double[] tempValues = new double[4];
                        tempValues[1] = XML.XMLObjects.Main.tempObject[curTempVar].circles[otherCount, 1];
                        tempValues[2] = XML.XMLObjects.Main.tempObject[curTempVar].circles[otherCount, 2];
                        tempValues[3] = XML.XMLObjects.Main.tempObject[curTempVar].circles[otherCount, 3];

                        int otherCount2 = 0;
                        int count12 = 0;
                        do
                        {
                            count12++;
                            // Each arc bundle is loaded into tempVar, and its arcCircle_vals are
                            // searched for a circle similar to the other one (0.99) in x, y and
                            // radius.
                            XML.XMLObjects.Functions.fromObjectToValues(XML.XMLObjects.Main.curFile_XML.arcsBundleGlobalIndex[count12], false, tempVar);
                            if (XML.XMLObjects.Main.tempObject[tempVar].processOK)
                            {
                                int count22 = 0;
                                do
                                {
                                    count22++;
                                    if ((Common.Functions.comparingSimilarVals(tempValues[1], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[count22, 1], 0.99)) && (Common.Functions.comparingSimilarVals(tempValues[2], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[count22, 2], 0.99)) && (Common.Functions.comparingSimilarVals(tempValues[3], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[count22, 3], 0.99)))
                                    {
                                        // The region of the first matching bundle is recorded. A
                                        // region of 0 counts as not found, so the search goes on
                                        // to the next bundle.
                                        otherCount2 = XML.XMLObjects.Main.curFile_XML.arcsBundleRegion[count12];
                                        break;
                                    }
                                } while (count22 < XML.XMLObjects.Main.tempObject[tempVar].arcCircle_count);

                                if (otherCount2 > 0)
                                {
                                    break;
                                }
                            }
                        } while (count12 < XML.XMLObjects.Main.curFile_XML.arcsBundleCount);

                        if (otherCount2 > 0)
                        {
                            // Bounding box of the current circle in values[1..4] as min x, max x,
                            // min y, max y. Example: centre (10, 20) with radius 2 gives 8, 12,
                            // 18, 22.
                            double[] values = new double[5];
                            values[1] = XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 1] - XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 3];
                            values[2] = XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 1] + XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 3];
                            values[3] = XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 2] - XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 3];
                            values[4] = XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 2] + XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, 3];

                            // getMaxMinArray takes the objects of the bundle's region and slot
                            // tempVar+1, and returns the values checkItemSurrounded_Item compares
                            // the box against.
                            double[] values3 = Common.Functions.getMaxMinArray(XML.XMLObjects.Main.curFile_XML.object2FromRegion[otherCount2], tempVar + 1);
                            bool surround = XML.ObjectImprovements.Functions.checkItemSurrounded_Item(values, values3, true, null, null, tempVar + 1);

                            if (surround)
                            {
                                tempBool2 = false;
                            }
                        }
                    }
                }
                if(tempBool2)
                {
                    // Two exactly identical circles with a first radius below 5 are refused in a
                    // side view when the file has that side: hasLEFT for left or right, hasFRONT
                    // for front or back.
                    if (XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 2 && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] < 5)
                    {
                        // && binds tighter than ||, so this reads (left or right, and hasLEFT) or
                        // (front or back, and hasFRONT).
                        if((Common.Start.curItem_Global.viewType == Common.Variables.viewType.left || Common.Start.curItem_Global.viewType == Common.Variables.viewType.right)  && XML.XMLObjects.Main.curFile_XML.hasLEFT
                            || (Common.Start.curItem_Global.viewType == Common.Variables.viewType.front || Common.Start.curItem_Global.viewType == Common.Variables.viewType.back) && XML.XMLObjects.Main.curFile_XML.hasFRONT)
                        {
                            if(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1] == XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 1] && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2] == XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 2] && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] == XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3])
                            {
                                tempBool2 = false;
                            }
                        }
                    }
                }
            }
            // From here on the vetoes apply whatever thisOneIsValid is.
            if (tempBool2)
            {
                if(XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 2)
                {
                    if(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] < 1)
                    {
                        // A pair whose first radius is below 1 is refused when the second radius
                        // is about double (0.95) or about equal (0.985), and the centres are
                        // roughly equal at the looser 0.7 setting.
                        if (Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3], 2 * XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3], 0.95) || Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3], XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3], 0.985))
                        {
                            if(Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 1], XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1], 0.7) && Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 2], XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2], 0.7))
                            {
                                tempBool2 = false;
                            }
                        }
                    }
                }
            }
            if (tempBool2)
            {
                // In files with at least two straight bundles, at least two arc bundles and six or
                // more in total, small circles (radius below 2) are refused: a lone one, or a pair
                // of similar radius.
                if(XML.XMLObjects.Main.curFile_XML.straightsBundleCount >= 2 && XML.XMLObjects.Main.curFile_XML.arcsBundleCount >= 2 && (XML.XMLObjects.Main.curFile_XML.straightsBundleCount + XML.XMLObjects.Main.curFile_XML.arcsBundleCount) >= 6)
                {
                    if(XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 1 && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] < 2)
                    {
                        tempBool2 = false;
                    }
                    else if (XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 2 && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] < 2 && Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3], XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3], 0.99))
                    {
                        tempBool2 = false;
                    }

                }
            }

            if(tempBool2)
            {
                if(XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 2)
                {
                    // A pair with one tiny circle (1.5 or less) and one of radius 5 or more is
                    // refused. Example: radii 1 and 8 are refused; 2 and 8 pass.
                    if((XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] <= 1.5 && XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3] >= 5) || XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3] <= 1.5 && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] >= 5)
                    {
                        tempBool2 = false;
                    }
                }
            }

            if (tempBool2)
            {
                if(Common.Start.curItem_Global.viewType != Common.Variables.viewType.top)
                {
                    // In non-top views, two exactly identical circles of radius 3 or less are
                    // refused.
                    if (XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 2 && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] == XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 3] && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1] == XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 1] && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2] == XML.XMLObjects.Main.tempObject[curTempVar].circles[2, 2] && XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] <= 3)
                    {
                        tempBool2 = false;
                    }
                }
            }

            if(tempBool2)
            {
                // The last check passes the loop's first circle (indices 1..3), the current view
                // and the scratch slot tempVar+1 to furtherCirclesCheck, and its result is
                // returned.
                double[] tempValues = new double[4];
                tempValues[1] = XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1];
                tempValues[2] = XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2];
                tempValues[3] = XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3];
                tempBool2 = Common.Functions.furtherCirclesCheck(tempValues, Common.Start.curItem_Global.viewType, tempVar + 1);
            }

            //**** Final declaration
            return tempBool2;
        }

        /// <summary>
        /// Only stage 1 can mark a loop invalid; other stages return true. Any exception leaves the
        /// result as it was, which is true unless the last check had already set it to false.
        /// </summary>
        private static bool check_edge_loop_valid(int curStage, int curTempVar)
        {
            bool returnValue = true;

            try
            {
                if(curStage == 1)
                {
                    bool success22;
                    int count22;

                    //***** Only two coincident circles - no useful info

                    if(XML.XMLObjects.Main.tempObject[curTempVar].splinesCount + XML.XMLObjects.Main.tempObject[curTempVar].straightsCount == 0 && XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 2)
                    {
                        // A loop made only of two circles, in top view or with a first radius of
                        // 10 or more, is accepted at once when the circles are exactly equal in
                        // all three values. This skips the check below.
                        if(Common.Start.curItem_Global.viewType == Common.Variables.viewType.top || XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] >= 10)
                        {
                            success22 = true;
                            count22 = 0;
                            do
                            {
                                count22++;
                                // Compares centre x, centre y and radius (indices 1..3) exactly.
                                // The first difference stops the comparison.
                                if (XML.XMLObjects.Main.tempObject[curTempVar].circles[1, count22] != XML.XMLObjects.Main.tempObject[curTempVar].circles[2, count22])
                                {
                                    success22 = false;
                                    break;
                                }
                            } while (count22 < 3);
                            if (success22)
                            {
                                return true;
                            }
                        }
                    }

                    //*** More than 3 splines - more probably not useful information

                    if(XML.XMLObjects.Main.tempObject[curTempVar].splinesCount <= 3)
                    {
                        // The check below applies only to loops with at most three splines, at
                        // least one circle and at most one straight.
                        if(XML.XMLObjects.Main.tempObject[curTempVar].circlesCount > 0)
                        {
                            if(XML.XMLObjects.Main.tempObject[curTempVar].straightsCount <= 1)
                            {
                                int count2 = 0;
                                // ignoreIt starts true, so a single circle in such a loop is
                                // rejected. With two or more circles, the loop is rejected only if
                                // every pair is similar.
                                bool ignoreIt = true;
                                if(XML.XMLObjects.Main.tempObject[curTempVar].circlesCount > 1)
                                {
                                    int count = 0;
                                    do
                                    {
                                        count++;
                                        int count1 = 0;
                                        do
                                        {
                                            count1++;
                                            // Every ordered pair of different circles is compared
                                            // on x, y and radius at 0.99. Any difference clears
                                            // ignoreIt. The break leaves only the innermost loop,
                                            // but the result is the same.
                                            if(count != count1)
                                            {
                                                count2 = 0;
                                                do
                                                {
                                                    count2++;
                                                    if(!Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[curTempVar].circles[count, count2], XML.XMLObjects.Main.tempObject[curTempVar].circles[count1, count2], 0.99))
                                                    {
                                                        ignoreIt = false;
                                                        break;
                                                    }
                                                } while (count2 < 3);
                                            }
                                        } while (count1 < XML.XMLObjects.Main.tempObject[curTempVar].circlesCount);
                                    } while (count < XML.XMLObjects.Main.tempObject[curTempVar].circlesCount);
                                }
                                if(ignoreIt)
                                {
                                    returnValue = false;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            // false only when the circles of a loop with few segments give nothing distinct; true
            // in every other case.
            return returnValue;
        }

        /// <summary>
        /// Tests whether a loop of at least four straights and no circles has every valid endpoint
        /// at the same distance from the origin. If so, it rewrites the loop as one circle of that
        /// radius centred at (0, 0), returning true. The splines and straights that match that
        /// circle or touch an axis are cleared.
        /// </summary>
        public static bool pCurveConversion(int curTempVar)
        {
            bool returnValue = false; 
            // Only loops of four or more straights with no circle qualify; any other loop returns
            // false unchanged.
            if (XML.XMLObjects.Main.tempObject[curTempVar].straightsCount >= 4 && XML.XMLObjects.Main.tempObject[curTempVar].circlesCount == 0)
            {
                int count = 0;
                double absValue2 = 0;
                // sameLength stays true while every valid straight has both ends at one common
                // distance from the origin.
                bool sameLength = true;
                do
                {
                    count++;
                    string[] tempString = new string[3];
                    tempString[0] = "";
                    tempString[1] = XML.XMLObjects.Main.tempObject[curTempVar].straights[count, 1];
                    tempString[2] = XML.XMLObjects.Main.tempObject[curTempVar].straights[count, 2];

                    if (Common.Calcs.Straights.straightIsValid(tempString))
                    {
                        // Each straight string is parsed into values[1] = x and values[2] = y, and
                        // its distance from the origin is √(x² + y²). Example: endpoints (3, 4)
                        // and (4, 3) both give 5.
                        double[] values = Common.Functions.valsInStraightString(tempString[1]);
                        double calcValue = Math.Pow((Math.Pow(values[1], 2) + Math.Pow(values[2], 2)), 0.5);

                        values = Common.Functions.valsInStraightString(tempString[2]);
                        double calcValue2 = Math.Pow((Math.Pow(values[1], 2) + Math.Pow(values[2], 2)), 0.5);

                        // The two ends of one straight must be similar (0.99), and then similar to
                        // the first distance recorded.
                        if (!Common.Functions.comparingSimilarVals(calcValue, calcValue2, 0.99))
                        {
                            sameLength = false;
                            break;
                        }
                        else
                        {
                            // absValue2 = 0 means nothing recorded yet, so the first nonzero
                            // distance becomes the reference. If no straight passes
                            // straightIsValid, absValue2 stays 0, sameLength stays true, and the
                            // result is a circle of radius 0.
                            if (absValue2 == 0)
                            {
                                absValue2 = calcValue;
                            }
                            else
                            {
                                if (!Common.Functions.comparingSimilarVals(calcValue, absValue2, 0.99))
                                {
                                    sameLength = false;
                                    break;
                                }
                            }
                        }
                    }
                } while (count < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);

                // Once the straights fit one circle, the spline and straight data are rewritten to
                // match it.
                if (sameLength)
                {
                    returnValue = true;

                    count = 0;
                    do
                    {
                        count++;
                        bool ignoreIt = false;

                        int count1 = 0;
                        do
                        {
                            count1++;
                            // Each spline has four point strings (indices 1..4). If any of them
                            // lies at about the radius (0.985), the whole spline is cleared.
                            double[] values = Common.Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].splines[count, count1]);
                            double calcValue = Math.Pow((Math.Pow(values[1], 2) + Math.Pow(values[2], 2)), 0.5);
                            if (Common.Functions.comparingSimilarVals(absValue2, calcValue, 0.985))
                            {
                                ignoreIt = true;
                            }
                        } while (count1 < 4);
                        // Clearing the strings to null removes the spline's data; its slot in the
                        // array stays in place.
                        if(ignoreIt)
                        {
                            count1 = 0;
                            do
                            {
                                count1++;
                                XML.XMLObjects.Main.tempObject[curTempVar].splines[count, count1] = null;
                            } while (count1 < 4);
                        }

                    } while (count < XML.XMLObjects.Main.tempObject[curTempVar].splinesCount);

                    // splinesCount is set to 0, so code that goes by the count ignores all splines
                    // afterwards, whether or not they were cleared.
                    XML.XMLObjects.Main.tempObject[curTempVar].splinesCount = 0;
                    count = 0;
                    do
                    {
                        count++;
                        string[] tempString = new string[3];
                        tempString[0] = "";
                        tempString[1] = XML.XMLObjects.Main.tempObject[curTempVar].straights[count, 1];
                        tempString[2] = XML.XMLObjects.Main.tempObject[curTempVar].straights[count, 2];

                        if (Common.Calcs.Straights.straightIsValid(tempString))
                        {
                            double[] values = Common.Functions.valsInStraightString(tempString[1]);
                            double[] values2 = Common.Functions.valsInStraightString(tempString[2]);
                            // A straight with an endpoint on an axis (x or y exactly 0) has both
                            // strings cleared. Example: an endpoint of (0, 5) clears that
                            // straight.
                            if(values[1] == 0 || values[2] == 0 || values2[1] == 0 || values2[2] == 0)
                            {
                                int count1 = 0;
                                do
                                {
                                    count1++;
                                    XML.XMLObjects.Main.tempObject[curTempVar].straights[count, count1] = null;
                                } while (count1 < 2);
                            }
                        }


                    } while (count < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);

                    // The loop now holds one circle at the origin. Example: the common distance
                    // 5.0000004 is stored as radius 5 after rounding to six decimals.
                    XML.XMLObjects.Main.tempObject[curTempVar].circlesCount = 1;
                    XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 1] = 0;
                    XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 2] = 0;
                    XML.XMLObjects.Main.tempObject[curTempVar].circles[1, 3] = Math.Round( absValue2, 6);
                }

            } 
            return returnValue;
        }
    }
}
