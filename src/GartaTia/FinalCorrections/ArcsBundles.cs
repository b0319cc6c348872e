/*
 * Runs the final corrections on arcs-bundle objects of the current XML file in two phases chosen
 * by Start. Phase 1 refreshes arc data. Phase 2 runs passes that delete or merge small
 * concentric-arc bundles, rebuild bundles whose splines lie along an arc, delete circles held
 * between two bundles in height, and delete one of two overlapping bundles. Each pass walks object
 * indices from 1 to object2Count and skips objects whose region is below 1 or flagged in
 * regionWrong. The object under study sits in scratch slot tempObject[tempVar], and neighbouring
 * slots hold objects it is compared with; changes go through deleteXMLObject and
 * quickObjectCreation, followed by Main.checkIfUpdateGlobal.
 */
using System;

namespace GartaTia.FinalCorrections
{
    /// <summary>
    /// Has only static members, and all of them act on the shared current file in
    /// XML.XMLObjects.Main.curFile_XML.
    /// </summary>
    class ArcsBundles
    {
        /// <summary>
        /// Number of groups of similar arcs stored so far. It is also the 1-based row of the newest
        /// group in the arrays below, so row 0 of each stays unused.
        /// </summary>
        private static int commonArcsCount;
        private static Common.Variables.viewType[] commonArcsViewType;
        /// <summary>
        /// For each group, columns 1 to 5 of the seed arc's arcCircle_vals row. Column 0 is left at
        /// zero.
        /// </summary>
        private static double[,] commonArcs;
        /// <summary>
        /// For each group, the sum of the absolute column-5 values of every arc in the group.
        /// </summary>
        private static double[] commonArcsAddedIncs;
        /// <summary>
        /// For each group, rows 0 to the group size of (object index, arc index inside that object)
        /// pairs. Row 0 is copied from an all-zero row of the gathering table.
        /// </summary>
        private static int[,,] commonArcsIndices;
        /// <summary>
        /// For each group, how many arcs it holds. This is always at least 2, because single arcs
        /// are never stored.
        /// </summary>
        private static int[] commonArcsIndicesCount;        

        /// <summary>
        /// Phase selector: 1 refreshes arc data, 2 runs the corrections, and any other value does
        /// nothing. Start is called with slot 1, so the phase-2 passes use scratch slots 1 to 3.
        /// The phase-2 order matters because each pass sees the regions deleted or recreated by the
        /// one before it.
        /// </summary>
        public static void Start (int type0)
        {
            if(type0 == 1) //start of the function
            {
                // The same slot number is handed to the arc pass and then to Main's global update.
                updateInfo_arcsBundles( 1 );
            }
            else if(type0 == 2) //general corrections
            {                
                // The small-bundle pass compares a bundle with another circle or bundle, so it
                // needs two such objects in total. For example, one circle and one bundle give 2,
                // and the pass runs.
                if(XML.XMLObjects.Main.curFile_XML.circleCount + XML.XMLObjects.Main.curFile_XML.arcsBundleCount >= 2)
                { 
                    removingSmallSurrArcsBundles( 1 );
                }
                // Runs whenever phase 2 runs, because it looks inside one bundle at a time.
                removingWrongSplinesArcsBundles( 1 );
                // Both remaining passes compare one bundle with a second bundle, so they need more
                // than one.
                if(XML.XMLObjects.Main.curFile_XML.arcsBundleCount > 1)
                {
                    // This pass looks for circles, so it is skipped when the file has none.
                    if(XML.XMLObjects.Main.curFile_XML.circleCount > 0)
                    {
                        removeCirclesBetweenArcs( 1 );
                    }
                    roundingsChamfersArcsBundles( 1 );
                }
            }
        }        

        /// <summary>
        /// Runs the arc pass with the given slot, then lets Main refresh its global data for that
        /// slot.
        /// </summary>
        private static void updateInfo_arcsBundles (int tempVar)
        {
            Arcs.start( tempVar );            
            Main.checkIfUpdateGlobal( tempVar );
        }

        /// <summary>
        /// Groups the rows of circlesInArcsBundle into sets of similar arcs drawn in the same view,
        /// and appends each set of two or more to the static common-arc arrays. Rows start at 1.
        /// Column 0 is the object index, column 4 the arc index inside that object, and column 5
        /// the view type stored as a double. Returns false when there are fewer than two rows or
        /// when anything throws. Otherwise it returns true, even if no group was found. Slot
        /// tempVar holds the object whose arcs are read.
        /// </summary>
        private static bool populateCommonArcsVariables(int tempVar)
        {
            bool success = true;

            try
            {
                // Makes sure the slot after tempVar exists before the scan starts.
                int tempVar1 = tempVar + 1;
                if(XML.XMLObjects.Main.tempObject[tempVar1] == null)
                {
                    XML.Running.Current_OBJECT.restart( tempVar1 );
                }

                int maxLines = XML.XMLObjects.Main.curFile_XML.circlesInArcsBundleCount;
                // With fewer than two rows there is nothing to pair. For example, a count of 1
                // returns false before any table is built.
                if(XML.XMLObjects.Main.curFile_XML.circlesInArcsBundleCount < 2)
                {
                    return false;
                }

                // Fixed-size link table indexed by object number. An entry of 0 ends a chain in
                // the walk below.
                int[] arcsContained = new int[3000];
                // Marks rows already taken into a group, so they neither seed nor join another
                // group. Index 0 is unused.
                bool[] concentricArcsRead = new bool[maxLines + 1];
                int i = 0;
                // Seeds run from row 1 to maxLines-1, because the last row has no later row to
                // pair with.
                do
                {
                    i++;
                    // Columns 0 to 4 of the seed row, passed unchanged to the circle similarity
                    // test.
                    double[] circleVals = new double[] { XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[i, 0],
                                                         XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[i, 1],
                                                         XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[i, 2],
                                                         XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[i, 3],
                                                         XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[i, 4]
                                                        };                    
                    // The seed's view type. Only rows with the same view can join its group.
                    Common.Variables.viewType viewType = Common.Functions.fromDoubleToViewType( XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[i, 5] );
                    // Group size, counting the seed itself.
                    int commonArcsCounter = 1;
                    // Rows from 1 up hold the (object, arc index) pairs of the group. It is sized
                    // so that every row could join.
                    int[,] tempConformingArcs = new int[maxLines + 1, 2];
                    tempConformingArcs[1, 0] = (int)circleVals[0];
                    tempConformingArcs[1, 1] = (int)circleVals[4];

                    // Loads the seed's object into slot tempVar, so its arcCircle_vals row can be
                    // read below.
                    XML.XMLObjects.Functions.fromObjectToValues( (int)circleVals[0], false, tempVar );
                    int arc_comp = (int)circleVals[4];
                    // A seed already placed in an earlier group starts no new group.
                    if(concentricArcsRead[i] == false)
                    {
                        // A zero in column 3 or column 5 marks an empty arc slot, so such seeds
                        // are skipped.
                        if(XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arc_comp, 3] != 0
                           && XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arc_comp, 5] != 0)
                        {

                            // Index 0 is padding, so the arc values keep their column numbers 1 to
                            // 5 when copied into commonArcs.
                            double[] arcForCompare = new double[] { 0,
                                                                    XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arc_comp, 1],
                                                                    XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arc_comp, 2],
                                                                    XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arc_comp, 3],
                                                                    XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arc_comp, 4],
                                                                    XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arc_comp, 5]
                                                                  };
                            // The group's increment sum starts with the seed's own absolute
                            // column-5 value.
                            double totalIncrements = Math.Abs( arcForCompare[5] );
                            int l = i;
                            // Candidates are the rows after the seed, up to maxLines.
                            do
                            {
                                l++;
                                double[] arcToStudy = new double[] { XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[l, 0],
                                                                     XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[l, 1],
                                                                     XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[l, 2],
                                                                     XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[l, 3],
                                                                     XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[l, 4],
                                                                     XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[l, 5]
                                                                   };                                
                                int objectRead = (int)XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[l, 0];
                                int region0 = XML.XMLObjects.Main.curFile_XML.object2Region[objectRead];
                                // A row whose object has no valid region, or is not an arcs
                                // bundle, is checked through arcsContained before it is compared.
                                if(region0 < 1 || XML.XMLObjects.Main.curFile_XML.regionWrong[region0] || XML.XMLObjects.Main.curFile_XML.objectType2[objectRead] != Common.Variables.XMLObjectType2.arcsbundle)
                                {
                                    if(arcsContained[objectRead] > 0)
                                    {
                                        bool isContainedArcsThere = true;
                                        bool foundOne = false;
                                        // Follows the arcsContained links from the row's object
                                        // until one lands in a valid region. Reaching a link of 0
                                        // first skips the whole row. The loop is left only through
                                        // its two breaks.
                                        do
                                        {
                                            objectRead = arcsContained[objectRead];
                                            region0 = XML.XMLObjects.Main.curFile_XML.object2Region[objectRead];
                                            if(region0 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[region0])
                                            {                
                                                break;
                                            }

                                            if(arcsContained[objectRead] == 0) //last one.. not a region
                                            {
                                                isContainedArcsThere = false;
                                                break;
                                            }
                                        }
                                        while(foundOne == false);

                                        if(!isContainedArcsThere)
                                        {
                                            continue;
                                        }
                                    }
                                }
                                
                                Common.Variables.viewType tempViewType = Common.Functions.fromDoubleToViewType( XML.XMLObjects.Main.curFile_XML.circlesInArcsBundle[l, 5] );
                                // Only arcs drawn in the seed's view may join its group.
                                if(viewType == tempViewType)
                                {
                                    XML.XMLObjects.Functions.fromObjectToValues( l, false, tempVar );
                                    int arc_sim = (int)arcToStudy[4];
                                    // Besides rows already grouped, empty arc slots with a zero in
                                    // column 3 or column 5 are ignored.
                                    if(concentricArcsRead[l] == false
                                       && XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arc_sim, 3] != 0
                                       && XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arc_sim, 5] != 0)
                                    {
                                        // 0.985 is the similarity threshold handed to
                                        // twoCirclesAreSimilar. A match records the row's pair,
                                        // adds its absolute column-5 value to the sum, and marks
                                        // the row as used.
                                        if(XML.ObjectsType1.Similarity.twoCirclesAreSimilar( circleVals, arcToStudy, 0.985 ) == true)
                                        {
                                            commonArcsCounter++;
                                            tempConformingArcs[commonArcsCounter, 0] = (int)arcToStudy[0];
                                            tempConformingArcs[commonArcsCounter, 1] = (int)arcToStudy[4];
                                            totalIncrements = totalIncrements + Math.Abs( XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[arc_sim, 5] );
                                            concentricArcsRead[l] = true;
                                        }
                                        // Once the group holds maxLines arcs, no row is left to
                                        // add, so the scan stops.
                                        if(commonArcsCounter >= maxLines)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            while (l < maxLines);

                            // A group needs the seed plus at least one match to be stored.
                            if(commonArcsCounter > 1)
                            {                            
                                commonArcsCount++;
                                // The arrays are allocated when the first group is stored, sized
                                // by this call's maxLines. Later groups write into those same
                                // arrays.
                                if(commonArcsCount == 1)
                                {
                                    commonArcs = new double[maxLines + 1, 6];
                                    commonArcsAddedIncs = new double[maxLines + 1];
                                    commonArcsIndicesCount = new int[maxLines + 1];
                                    commonArcsIndices = new int[maxLines + 1, maxLines + 1, 3]; //commonArcsIndices (2D) -> 1D id related to a common arc, 2D to positions of the common arc relative to the views where it is contained
                                }

                                // Copies columns 1 to 5 of the seed arc into the group's row.
                                // Column 0 stays 0.
                                l = 0;
                                do
                                {
                                    l++;
                                    commonArcs[commonArcsCount, l] = arcForCompare[l];
                                }
                                while(l < 5);
                                commonArcsAddedIncs[commonArcsCount] = totalIncrements;
                                commonArcsIndicesCount[commonArcsCount] = commonArcsCounter;

                                // Copies the pairs for rows 0 to commonArcsCounter. For example, a
                                // group of 3 copies rows 0 to 3, where row 0 is the zero row.
                                l = -1;
                                do
                                {
                                    l++;
                                    int k = -1;
                                    do
                                    {
                                        k++;
                                        commonArcsIndices[commonArcsCount, l, k] = tempConformingArcs[l, k];
                                    }
                                    while(k < 1);
                                }
                                while(l < commonArcsCounter);
                                commonArcsIndicesCount[commonArcsCount] = commonArcsCounter;
                            }                            
                        }
                    }
                }
                while(i < maxLines - 1);
            }
            catch
            {
                return false;
            }            

            return success;
        }
        
        /// <summary>
        /// For each valid arcs bundle with fewer than 10 lines and fewer than 20 valid items in
        /// all, runs the closed-contour check. When the check finds the contour open, the count of
        /// unmatched end points it recorded is read back. For example, 3 arcs, 2 splines and 8
        /// lines total 13 and qualify; a bundle with 10 lines does not.
        /// </summary>
        private static void closeOpenArcsBundles(int tempVar)
        {
            // The do-while starts at object index 1 and runs its body at least once, so the loop
            // expects object2Count to be 1 or more.
            int objectLimit = XML.XMLObjects.Main.curFile_XML.object2Count;
            int i = 0;
            do
            {
                i++;
                int reg = XML.XMLObjects.Main.curFile_XML.object2Region[i];                

                if(reg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[reg] && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.arcsbundle)
                {
                    XML.XMLObjects.Functions.fromObjectToValues( i, false, tempVar );
                    int[] allValidItems = XML.XMLObjects.Functions.validElementsInObject2( tempVar, Common.Variables.XMLObjectType2.arcsbundle );
                    // Index 3 is the line count, and indices 1 to 3 together give the total valid
                    // items.
                    if(allValidItems[3] < 10 && allValidItems[1] + allValidItems[2] + allValidItems[3] < 20)
                    {
                        if(XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle(tempVar, false, false) == false)
                        {
                            int unmatchedPointsGot = XML.ObjectImprovements.ClosedContour.unmatchedPointsCount;
                        }
                    }
                }
            }
            while(i < objectLimit);
        }

        /// <summary>
        /// Gives a height to arcs bundles whose region has a zero upper height and a nonzero first
        /// entry in Main.containedElements00. Each non-empty arc yields a candidate height through
        /// heightFromRevolveCircles, using slot tempVar+1. One candidate is used directly, and
        /// several are put to a vote. A nonzero result is written to the region with
        /// modifyXMLHeight in the bundle's view type.
        /// </summary>
        public static void zeroHeightArcsBundles(int tempVar)
        {
            int objectLimit = XML.XMLObjects.Main.curFile_XML.object2Count;
            int i = 0;
            do
            {
                i++;
                int reg = XML.XMLObjects.Main.curFile_XML.object2Region[i];                

                if(reg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[reg] && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.arcsbundle && Main.containedElements00[i, 0] != 0)
                {
                    
                    // heights[1] is the region's upper height. Only regions where it converts to 0
                    // are changed.
                    string[] heights = Common.Functions.heightsForARegion( reg );
                    double heightHigh = Common.Functions.convertToDouble( heights[1] );
                    if(heightHigh == 0.0)
                    {
                        XML.XMLObjects.Functions.fromObjectToValues( i, false, tempVar );
                        int circleCount = 0;
                        // A 1-based list of candidate heights with one slot per arc, so it can
                        // hold one value from every arc.
                        double[] computedHeights = new double[XML.XMLObjects.Main.tempObject[tempVar].arcCircle_count + 1];
                        int k = 0;
                        do
                        {
                            k++;
                            double[] circleVals = new double[] { 0, XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[k, 1], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[k, 2], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[k, 3], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[k, 4], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[k, 5] };

                            // Skips empty arc slots, where column 3 or column 5 is zero.
                            if(circleVals[3] != 0 && circleVals[5] != 0)
                            {
                                // Zero means no height came from this arc, so it is not counted.
                                // Other results are stored as absolute values.
                                double possibleHeight = Common.Functions.heightFromRevolveCircles( circleVals, true, false, true, tempVar + 1 );
                                if(possibleHeight != 0.0)
                                {
                                    circleCount++;
                                    computedHeights[circleCount] = Math.Abs( possibleHeight );
                                }
                            }
                        }
                        while(k < XML.XMLObjects.Main.tempObject[tempVar].arcCircle_count);

                        // Reset so that a failed vote leaves 0, and nothing is written.
                        heightHigh = 0.0;
                        if(circleCount == 1)
                        {
                            heightHigh = computedHeights[1];
                        }
                        else if(circleCount > 1)
                        {
                            // Vote: for each candidate k, count the later candidates similar to it
                            // at 0.99. The best k gives commonHeight, and countSimilar is its
                            // match count plus 1 for k itself. For example, heights 10, 10.05 and
                            // 20 give k=1 one match, so countSimilar is 2 and commonHeight is 10;
                            // k=2 finds none.
                            int countSimilar = 0;
                            double commonHeight = 0.0;
                            k = 0;
                            do
                            {
                                k++;
                                int countSimilarTemp = 0;
                                int k2 = k;
                                do
                                {
                                    k2++;
                                    if(Common.Functions.comparingSimilarVals( computedHeights[k], computedHeights[k2], 0.99 ))
                                    {
                                        countSimilarTemp++;
                                    }
                                }
                                while(k2 < circleCount);
                                if(countSimilarTemp > countSimilar)
                                {
                                    commonHeight = computedHeights[k];
                                    countSimilar = countSimilarTemp + 1;
                                }
                            }
                            while(k < circleCount - 1);

                            // The winning cluster must be similar in size to the number of
                            // candidates at 0.75. In the 10, 10.05, 20 example, 3 is compared with
                            // 2.
                            if(Common.Functions.comparingSimilarVals( Convert.ToDouble( circleCount ), Convert.ToDouble( countSimilar ), 0.75 ))
                            {
                                heightHigh = commonHeight;
                            }
                        }

                        if(heightHigh != 0.0)
                        {
                            // Writes the chosen height to the region, using the view type of the
                            // bundle held in the slot.
                            Common.Functions.modifyXMLHeight( reg, 0, heightHigh, true, XML.XMLObjects.Main.tempObject[tempVar].viewType );
                        }
                    }
                }
            }
            while(i < objectLimit);
        }
        
        //removeObject (wrongly detected slots)
        private static void removingSmallSurrArcsBundles(int tempVar)
        {
            // Targets small bundles made of exactly two arcs and two lines, with no splines, whose
            // two arcs are concentric. Such a bundle's region is deleted when another circle or
            // bundle repeats one of its arcs. Alternatively, when a spline-free bundle's open ends
            // match both end points of one arc, that arc is added to the other bundle, both
            // regions are deleted, and the other bundle is recreated. Slot tempVar holds the small
            // bundle, tempVar+1 the other object, and tempVar+2 the computed end points.
            int objectLimit = XML.XMLObjects.Main.curFile_XML.object2Count;
            // Slot for the object being compared against. It is also passed when finding the
            // biggest area in the view.
            int tempVar2 = tempVar + 1;

            int i = 0;
            do
            {
                i++;
                int reg = XML.XMLObjects.Main.curFile_XML.object2Region[i];

                if(reg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[reg] && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.arcsbundle)
                {                 
                    XML.XMLObjects.Functions.fromObjectToValues( i, false, tempVar );
                    int[] allValidItems = XML.XMLObjects.Functions.validElementsInObject2( tempVar, Common.Variables.XMLObjectType2.arcsbundle );
                    // Index 1 counts arcs, 2 splines and 3 lines, as the "only arcs" and "not only
                    // lines" checks below rely on. This condition selects the two-arcs, two-lines,
                    // no-splines shape.
                    if(allValidItems[1] == 2 && allValidItems[2] == 0 && allValidItems[3] == 2)
                    {
                        // Bounding-box area: the product of the spans maxMin[2]-maxMin[1] and
                        // maxMin[4]-maxMin[3].
                        double areaRel1 = ( Math.Abs( XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] ) * Math.Abs( XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] ) );
                        double[] areaRel = { 0 };
                        Common.Variables.viewType[] viewTypesToCompareAgainst00 = { XML.XMLObjects.Main.tempObject[ tempVar ].viewType};
                        Common.Variables.XMLObjectType2[] objTypes00 = { Common.Variables.XMLObjectType2.arcsbundle, Common.Variables.XMLObjectType2.circle, Common.Variables.XMLObjectType2.polygon, Common.Variables.XMLObjectType2.straightsbundle };
                        // Largest area among arcs bundles, circles, polygons and straight bundles
                        // drawn in this bundle's view. For example, with a largest area of 400,
                        // bundles under 100 count as small.
                        areaRel[0] = Common.Functions.biggestAreaPerViewType( viewTypesToCompareAgainst00, objTypes00, tempVar2 );
                        if(areaRel1 < 0.25 * areaRel[0])
                        {
                            int circleCount = 0;
                            // Rows 1 and 2 take columns 1 to 5 of the first two non-empty arcs.
                            // Row 0 and column 0 stay zero.
                            double[,] circlesImp = new double[3, 6];

                            int k = 0;
                            do
                            {
                                k++;
                                if(XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[k, 3] != 0 && XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[k, 5] != 0)
                                {
                                    circleCount++;
                                    for(int m = 0; m < 5; )
                                    {
                                        m++;
                                        circlesImp[circleCount, m] = XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[k, m];
                                    }
                                    // Stops after two arcs, so the three-row table is not overrun.
                                    if(circleCount >= 2)
                                    {
                                        break;
                                    }
                                }
                            }
                            while(k < XML.XMLObjects.Main.tempObject[tempVar].arcCircle_count);

                            bool concentricArcsOnly = false;
                            // Concentric test: the centres (columns 1 and 2) must match at 0.99,
                            // the absolute column-5 values at 0.985, and the radii in column 3
                            // only at the looser 0.35.
                            if(Common.Functions.comparingSimilarVals( circlesImp[1, 1], circlesImp[2, 1], 0.99 ) &&
                               Common.Functions.comparingSimilarVals( circlesImp[1, 2], circlesImp[2, 2], 0.99 ) &&
                               Common.Functions.comparingSimilarVals( Math.Abs( circlesImp[1, 5] ), Math.Abs( circlesImp[2, 5] ), 0.985 ) &&
                               Common.Functions.comparingSimilarVals( circlesImp[1, 3], circlesImp[2, 3], 0.35 )
                               )
                            {
                                concentricArcsOnly = true;
                            }          

                            if(concentricArcsOnly == true)
                            {
                                // Scans every other object in a different valid region. A match
                                // deletes the small bundle's region and ends the scan.
                                k = 0;
                                do
                                {
                                    k++;
                                    int reg2 = XML.XMLObjects.Main.curFile_XML.object2Region[k];

                                    if(k != i && reg2 != reg && reg2 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[reg2])
                                    {
                                        if(XML.XMLObjects.Main.curFile_XML.objectType2[k] == Common.Variables.XMLObjectType2.circle || XML.XMLObjects.Main.curFile_XML.objectType2[k] == Common.Variables.XMLObjectType2.arcsbundle)
                                        {
                                            // The other object is loaded into slot tempVar2,
                                            // leaving the small bundle in tempVar untouched.
                                            XML.XMLObjects.Functions.fromObjectToValues( k, false, tempVar2 );
                                            if(XML.XMLObjects.Main.curFile_XML.objectType2[k] == Common.Variables.XMLObjectType2.circle)
                                            {                                               
                                                //evaluating the circles surrounding
                                                double[] circleImp = XML.XMLObjects.Main.tempObject[tempVar2].coords;
                                                // Index 0 is padding, so centre and radius sit in
                                                // columns 1 to 3, matching the layout of the
                                                // circle's coords.
                                                double[] firstCircle = { 0, circlesImp[1, 1], circlesImp[1, 2], circlesImp[1, 3] };
                                                // A circle matching either arc's circle at 0.99
                                                // means the small bundle repeats it, so the small
                                                // bundle's region is removed.
                                                if(XML.ObjectsType1.Similarity.twoCirclesAreSimilar(circleImp, firstCircle, 0.99) == true)
                                                {
                                                    XML.XMLObjects.Functions.deleteXMLObject(reg);
                                                    break;
                                                }
                                                else
                                                {
                                                    double[] secondCircle = { 0, circlesImp[2, 1], circlesImp[2, 2], circlesImp[2, 3] };
                                                    if(XML.ObjectsType1.Similarity.twoCirclesAreSimilar(circleImp, secondCircle, 0.99) == true)
                                                    {
                                                        XML.XMLObjects.Functions.deleteXMLObject(reg);
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Counts for the other bundle, used below to require
                                                // that it has no splines.
                                                int[] allValidItems2 = XML.XMLObjects.Functions.validElementsInObject2( tempVar2, Common.Variables.XMLObjectType2.arcsbundle );
                                                bool smallDeleted = false;
                                                int l = 0;
                                                // Compares each non-empty arc of the other bundle
                                                // with both small arcs at 0.75 using
                                                // comparingTwoArcs_SIMPLE. One match deletes the
                                                // small bundle.
                                                do
                                                {
                                                    l++;
                                                    if(XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[l, 3] != 0 && XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[l, 5] != 0)
                                                    {
                                                        double[] arcToStudy = new double[]  {
                                                            0,
                                                            XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[l, 1],
                                                            XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[l, 2],
                                                            XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[l, 3],
                                                            XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[l, 4],
                                                            XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[l, 5]
                                                        };

                                                        //evaluating their arcs
                                                        double[] firstArc = { 0, circlesImp[1, 1], circlesImp[1, 2], circlesImp[1, 3], circlesImp[1, 4], circlesImp[1, 5] };
                                                        if(Common.Calcs.Arcs.comparingTwoArcs_SIMPLE( arcToStudy, firstArc, 0.75, false ))
                                                        {
                                                            Common.Calcs.Arcs.comparingTwoArcs_SIMPLE( arcToStudy, firstArc, 0.75, false );
                                                            XML.XMLObjects.Functions.deleteXMLObject(reg);
                                                            smallDeleted = true;
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            double[] secondArc = { 0, circlesImp[2, 1], circlesImp[2, 2], circlesImp[2, 3], circlesImp[2, 4], circlesImp[2, 5] };
                                                            if(Common.Calcs.Arcs.comparingTwoArcs_SIMPLE( arcToStudy, secondArc, 0.75, false ))
                                                            {
                                                                XML.XMLObjects.Functions.deleteXMLObject(reg);
                                                                smallDeleted = true;
                                                                break;
                                                            }
                                                        }

                                                    }
                                                }
                                                while(l < XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_count);
                                                // Leaves the object scan once the small bundle is
                                                // gone.
                                                if(smallDeleted)
                                                {
                                                    break;
                                                }

                                                //Comparing to points
                                                if(allValidItems2[2] == 0) //only arcs
                                                {
                                                    // When the other bundle's contour is open, its
                                                    // unmatched end points are candidates for one small
                                                    // arc to close it.
                                                    if(XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle( tempVar2, true, false ) == false)
                                                    {
                                                        if(XML.ObjectImprovements.ClosedContour.unmatchedPointsCount > 0)
                                                        {
                                                            // threePointsArc00 below works through slot
                                                            // tempVar2+1, so that slot is created when missing.
                                                            if(XML.XMLObjects.Main.tempObject[tempVar2 + 1] == null)
                                                            {
                                                                XML.Running.Current_OBJECT.restart( tempVar2 + 1 );
                                                            }

                                                            double[] arcToCreate = { 0, circlesImp[1, 1], circlesImp[1, 2], circlesImp[1, 3], circlesImp[1, 4], circlesImp[1, 5] };
                                                            // Rows 1 and 2 of the result are read below as the
                                                            // arc's end points, with column 1 as x and column 2
                                                            // as y.
                                                            double[,] firstArc = Common.Calcs.Arcs.threePointsArc00(
                                                                                 arcToCreate, 
                                                                                 tempVar2 + 1
                                                                                 );

                                                            double[] arcToCreate2 = { 0, circlesImp[2, 1], circlesImp[2, 2], circlesImp[2, 3], circlesImp[2, 4], circlesImp[2, 5] };
                                                            double[,] secondArc = Common.Calcs.Arcs.threePointsArc00(
                                                                                  arcToCreate2, 
                                                                                  tempVar2 + 1
                                                                                  );

                                                            //comparing if the open points are within the arcs
                                                            int secondRun = 0;
                                                            // The point table left by the last contour check,
                                                            // filled from row 1 to unmatchedPointsCount.
                                                            double[,] unmatchedPoints = XML.ObjectImprovements.ClosedContour.unmatchedPoints;
                                                            // foundOne[1] and foundOne[2] record whether each
                                                            // end of the arc equals some open point at 0.99 on
                                                            // both x and y. The two ends may be matched by
                                                            // different points.
                                                            bool[] foundOne = new bool[3];

                                                            for(l = 0; l < XML.ObjectImprovements.ClosedContour.unmatchedPointsCount; )
                                                            {
                                                                l++;

                                                                //firstArc
                                                                for(int m = 0; m < 2; )
                                                                {
                                                                    m++;
                                                                    if(Common.Functions.comparingSimilarVals( unmatchedPoints[l, 1], firstArc[m, 1], 0.99 ))
                                                                    {
                                                                        if(Common.Functions.comparingSimilarVals( unmatchedPoints[l, 2], firstArc[m, 2], 0.99 ))
                                                                        {
                                                                            foundOne[m] = true;
                                                                        }
                                                                    }
                                                                }
                                                                // Both ends were found, so row 1 of circlesImp is
                                                                // the arc to add.
                                                                if((foundOne[1] && foundOne[2]))
                                                                {
                                                                    secondRun = 1;
                                                                    break;
                                                                }
                                                            }

                                                            // Otherwise the flags restart, and the second arc is
                                                            // tried the same way.
                                                            if((!foundOne[1] || !foundOne[2]))
                                                            {
                                                                foundOne = new bool[3];
                                                                for(l = 0; l < XML.ObjectImprovements.ClosedContour.unmatchedPointsCount; )
                                                                {
                                                                    l++;
                                                                    for(int m = 0; m < 2; )
                                                                    {
                                                                        m++;
                                                                        if(Common.Functions.comparingSimilarVals( unmatchedPoints[l, 1], secondArc[m, 1], 0.99 ))
                                                                        {
                                                                            if(Common.Functions.comparingSimilarVals( unmatchedPoints[l, 2], secondArc[m, 2], 0.99 ))
                                                                            {
                                                                                foundOne[m] = true;
                                                                            }
                                                                        }
                                                                    }
                                                                    if((foundOne[1] && foundOne[2]))
                                                                    {
                                                                        secondRun = 2;
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            // For example, open points matching both ends of
                                                            // only the second arc give secondRun 2, so row 2 is
                                                            // appended.
                                                            if(foundOne[1] && foundOne[2])
                                                            {
                                                                // The arc is appended to the other bundle's arc list
                                                                // in its slot, growing arcCircle_count by one.
                                                                XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_count = XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_count + 1;
                                                                for(l = 0; l < 5; )
                                                                {
                                                                    l++;
                                                                    XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_vals[XML.XMLObjects.Main.tempObject[tempVar2].arcCircle_count, l] = circlesImp[secondRun, l];
                                                                }

                                                                //removing the closed contour
                                                                string[] heightsRegionObj = Common.Functions.heightsForARegion( reg2 );
                                                                // The other region's heights were read before its
                                                                // deletion, and they are reused for the bundle
                                                                // recreated from slot tempVar2.
                                                                XML.XMLObjects.Functions.deleteXMLObject(reg);
                                                                XML.XMLObjects.Functions.deleteXMLObject(reg2);
                                                                XML.XMLObjects.Main.quickObjectCreation( Common.Variables.XMLObjectType2.arcsbundle, XML.XMLObjects.Main.tempObject[tempVar2].viewType, heightsRegionObj, tempVar2 );
                                                                // Makes the k loop condition fail, ending the object
                                                                // scan for this small bundle.
                                                                k = objectLimit;
                                                            }

                                                            // Clears the shared point table once it has been
                                                            // used.
                                                            XML.ObjectImprovements.ClosedContour.unmatchedPoints = null;
                                                        }
                                                    }
                                                }
                                            }                                            
                                        }
                                    }
                                }
                                while(k < objectLimit);
                            }
                        }
                    }
                }
            }
            while (i < objectLimit);
            // Lets Main refresh its global data after the deletions and creations of this pass.
            Main.checkIfUpdateGlobal( tempVar );
        }

        //removeObject (wrongly detected surroundings splines)
        private static void removingWrongSplinesArcsBundles(int tempVar)
        {
            // For bundles with splines whose spread is small, meaning the average of entries 1 and
            // 2 from XYVariabilitySplines is below 0.05, clears each spline whose two end points
            // both sit on one of the bundle's arcs. The bundle's region is then replaced by a
            // bundle built from the edited slot, keeping the old heights. objectLimit is read
            // once, so the loop bound does not follow changes to object2Count made during the
            // pass.
            int objectLimit = XML.XMLObjects.Main.curFile_XML.object2Count;
            int i = 0;
            do
            {
                i++;
                int reg = XML.XMLObjects.Main.curFile_XML.object2Region[i];

                if(reg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[reg] && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.arcsbundle)
                {
                    XML.XMLObjects.Functions.fromObjectToValues( i, false, tempVar );
                    int[] allValidItems = XML.XMLObjects.Functions.validElementsInObject2( tempVar, Common.Variables.XMLObjectType2.arcsbundle );

                    // Only bundles with at least one spline (index 2) are examined.
                    if(allValidItems[2] != 0)
                    {
                        double[] heightCountLtHt = Common.Calcs.Splines.XYVariabilitySplines(tempVar);
                        double averageHt = ( heightCountLtHt[1] + heightCountLtHt[2] ) / 2.0;
                        if(averageHt < 0.05)
                        {
                            bool removed = false;
                            int k = 0;
                            do
                            {
                                k++;            
                                // Index 0 is padding. Entries 1 to 4 are the spline's strings,
                                // checked together by splineIsValid.
                                string[] splineVals = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].arcSpline_vals[k, 1], XML.XMLObjects.Main.tempObject[tempVar].arcSpline_vals[k, 2], XML.XMLObjects.Main.tempObject[tempVar].arcSpline_vals[k, 3], XML.XMLObjects.Main.tempObject[tempVar].arcSpline_vals[k, 4] };
                                if(Common.Calcs.Splines.splineIsValid( splineVals ))
                                {
                                    // Rows 1 and 2 hold the x and y of the spline's first two
                                    // points, parsed from entries 1 and 2. Row 0 and column 0 are
                                    // unused.
                                    double[,] pointsOfTheSpline = new double[,] { { 0, 0, 0 }, { 0, 0, 0 }, { 0, 0, 0 } };
                                    double[] pointsImp = Common.Functions.valsInStraightString( splineVals[1] );
                                    pointsOfTheSpline[1, 1] = pointsImp[1];
                                    pointsOfTheSpline[1, 2] = pointsImp[2];
                                    pointsImp = Common.Functions.valsInStraightString( splineVals[2] );
                                    pointsOfTheSpline[2, 1] = pointsImp[1];
                                    pointsOfTheSpline[2, 2] = pointsImp[2];
                                    
                                    int l = 0;
                                    do
                                    {
                                        l++;
                                        double[] circleVals = new double[] { 0, XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[l, 1], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[l, 2], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[l, 3], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[l, 4], XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[l, 5] };
                                        if(circleVals[3] != 0 && circleVals[5] != 0)
                                        {
                                            // Distances from the arc centre (columns 1 and 2) to
                                            // each spline point, compared below with the radius in
                                            // column 3.
                                            double distance00 = Math.Abs( circleVals[1] - pointsOfTheSpline[1, 1] );
                                            double distance01 = Math.Abs( circleVals[2] - pointsOfTheSpline[1, 2] );
                                            double totalDistance0 = Math.Pow( ( Math.Pow( distance00, 2 ) + Math.Pow( distance01, 2 ) ), 0.5 );
                                            double distance10 = Math.Abs( circleVals[1] - pointsOfTheSpline[2, 1] );
                                            double distance11 = Math.Abs( circleVals[2] - pointsOfTheSpline[2, 2] );
                                            double totalDistance1 = Math.Pow( ( Math.Pow( distance10, 2 ) + Math.Pow( distance11, 2 ) ), 0.5 );
                                            // One distance must match the radius at 0.925 and the
                                            // other at the tighter 0.985, in either order. For
                                            // example, centre (0,0), radius 10 and points (10,0)
                                            // and (0,10) give distances 10 and 10, and pass.
                                            if((Common.Functions.comparingSimilarVals( totalDistance0, circleVals[3], 0.925 ) && Common.Functions.comparingSimilarVals( totalDistance1, circleVals[3], 0.985 )) //center to point 1 and circle length
                                                || (Common.Functions.comparingSimilarVals( totalDistance1, circleVals[3], 0.925 ) && Common.Functions.comparingSimilarVals( totalDistance0, circleVals[3], 0.985 )))
                                            {
                                                // Rows 1 and 2 of the result are used as the arc's
                                                // two end points.
                                                double[,] circleData = Common.Calcs.Arcs.threePointsArc(tempVar, l);
                                                bool[] foundTwo = { false, false, false };
                                                int p = 0;
                                                // A spline point counts as on the arc if its x lies
                                                // between the end points' x values, or failing that,
                                                // its y lies between their y values. For example,
                                                // end points (10,0) and (0,10) accept (10,0), since
                                                // 10 lies within 0 to 10.
                                                do
                                                {
                                                    p++;
                                                    double[] multiplePoints = new double[] { 0, pointsOfTheSpline[p, 1], pointsOfTheSpline[p, 2] };
                                                    if(multiplePoints[1] >= circleData[1, 1] && multiplePoints[1] <= circleData[2, 1] || multiplePoints[1] <= circleData[1, 1] && multiplePoints[1] >= circleData[2, 1])
                                                    {
                                                        foundTwo[p] = true;
                                                    }
                                                    else if(multiplePoints[2] >= circleData[1, 2] && multiplePoints[2] <= circleData[2, 2] || multiplePoints[2] <= circleData[1, 2] && multiplePoints[2] >= circleData[2, 2])
                                                    {
                                                        foundTwo[p] = true;
                                                    }
                                                }
                                                while(p < 2);
                                                if(foundTwo[1] && foundTwo[2])
                                                {
                                                    // Nulls entries 1 to 4 of this spline in the slot.
                                                    // The break leaves the arc loop, but later splines
                                                    // are still checked.
                                                    for(int m = 0; m < 4; )
                                                    {
                                                        m++;
                                                        XML.XMLObjects.Main.tempObject[tempVar].arcSpline_vals[k, m] = null;
                                                    }
                                                    removed = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    while(l < XML.XMLObjects.Main.tempObject[tempVar].arcCircle_count);
                                }
                            }
                            while(k < XML.XMLObjects.Main.tempObject[tempVar].arcSpline_count);

                            // The edited slot becomes the new bundle, created with the old
                            // region's heights after that region is deleted.
                            if(removed)
                            {
                                string[] heightsRegionObj = Common.Functions.heightsForARegion( reg );
                                XML.XMLObjects.Functions.deleteXMLObject(reg);
                                XML.XMLObjects.Main.quickObjectCreation( Common.Variables.XMLObjectType2.arcsbundle, XML.XMLObjects.Main.tempObject[tempVar].viewType, heightsRegionObj, tempVar );
                            }
                        }
                    }
                }
            }
            while(i < objectLimit);
            Main.checkIfUpdateGlobal( tempVar );
        }

        //surroundingsImprovements
        private static void removeCirclesBetweenArcs(int tempVar)
        {
            // Deletes a circle when it lies in one arcs bundle and in another, and both bundles
            // give heights on the same side of the circle's own coords[3]. The circle is kept if
            // objectToParallelView returns true for it and the second bundle. Slot tempVar holds
            // the first bundle, tempVar+1 the circle and tempVar+2 the second bundle. The two
            // extra slots are created when missing.
            int tempVar2 = tempVar + 1;
            if(XML.XMLObjects.Main.tempObject[tempVar2] == null) {
                XML.Running.Current_OBJECT.restart( tempVar2 );
            }
            int tempVar3 = tempVar2 + 1;
            if (XML.XMLObjects.Main.tempObject[tempVar3] == null) {
                XML.Running.Current_OBJECT.restart( tempVar3 );
            }
            int objectLimit = XML.XMLObjects.Main.curFile_XML.object2Count;

            int i = 0;
            do
            {
                i++;
                int reg = XML.XMLObjects.Main.curFile_XML.object2Region[i];

                if(reg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[reg] && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.arcsbundle)
                {
                    XML.XMLObjects.Functions.fromObjectToValues( i, false, tempVar );
                    int[] allValidItems = XML.XMLObjects.Functions.validElementsInObject2( tempVar, Common.Variables.XMLObjectType2.arcsbundle );
                    // Bundles made only of lines are skipped; arcs (index 1) or splines (index 2)
                    // are needed.
                    if(allValidItems[1] + allValidItems[2] != 0)
                    {
                        int circleCount = 0;
                        // circleCount is the object index of the candidate circle, running from 1
                        // to objectLimit.
                        do
                        {
                            circleCount++;
                            int reg2 = XML.XMLObjects.Main.curFile_XML.object2Region[circleCount];
                            if(reg2 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[reg2] && XML.XMLObjects.Main.curFile_XML.objectType2[circleCount] == Common.Variables.XMLObjectType2.circle)
                            {
                                XML.XMLObjects.Functions.fromObjectToValues( circleCount, false, tempVar2 );
                                bool hasHeight = false;
                                double highest = 0.0, lowest = 0.0;
                                // itemInbundle tests whether the circle lies in the first bundle
                                // at 0.99. The value it leaves in curItem_Global.curTempVal is
                                // then compared with the circle's coords[3].
                                if(Common.Functions.itemInbundle( tempVar2, Common.Variables.XMLObjectType2.circle, Common.Variables.XMLObjectType1.circle, 1, tempVar, 0.99, true ))
                                {
                                    // A value that differs from coords[3] at 0.99 is kept as
                                    // highest when above it and as lowest when below it. For
                                    // example, coords[3] of 5 and a value of 8 give highest 8.
                                    if(!Common.Functions.comparingSimilarVals( Common.Start.curItem_Global.curTempVal, XML.XMLObjects.Main.tempObject[tempVar2].coords[3], 0.99 ))
                                    {
                                        hasHeight = true;
                                        if(Common.Start.curItem_Global.curTempVal > XML.XMLObjects.Main.tempObject[tempVar2].coords[3])
                                        {
                                            highest = Common.Start.curItem_Global.curTempVal;
                                        }
                                        else if(Common.Start.curItem_Global.curTempVal < XML.XMLObjects.Main.tempObject[tempVar2].coords[3])
                                        {
                                            lowest = Common.Start.curItem_Global.curTempVal;
                                        }
                                    }
                                }

                                if(hasHeight)
                                {
                                    hasHeight = false;            
                                    int k = 0;
                                    do
                                    {
                                        k++;
                                        int reg3 = XML.XMLObjects.Main.curFile_XML.object2Region[k];
                                        // Searches the other valid bundles, in other regions, for
                                        // the second one.
                                        if(k != i && reg3 != reg && reg3 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[reg3] && XML.XMLObjects.Main.curFile_XML.objectType2[k] == Common.Variables.XMLObjectType2.arcsbundle)
                                        {
                                            XML.XMLObjects.Functions.fromObjectToValues( k, false, tempVar3 );
                                            int[] allValidItems2 = XML.XMLObjects.Functions.validElementsInObject2( tempVar3, Common.Variables.XMLObjectType2.arcsbundle );
                                            if(allValidItems2[1] + allValidItems2[2] != 0) //not only lines
                                            {
                                                if(Common.Functions.itemInbundle( tempVar2, Common.Variables.XMLObjectType2.circle, Common.Variables.XMLObjectType1.circle, 1, tempVar3, 0.99, true ))
                                                {
                                                    if(!Common.Functions.comparingSimilarVals( Common.Start.curItem_Global.curTempVal, XML.XMLObjects.Main.tempObject[tempVar2].coords[3], 0.99 ))
                                                    {
                                                        // The second bundle must give a value on the same
                                                        // side. With highest 8 and coords[3] 5, a value of 7
                                                        // passes and 3 does not. The > 0 tests mean a stored
                                                        // value of 0 or below never counts.
                                                        if(lowest > 0.0 && Common.Start.curItem_Global.curTempVal < XML.XMLObjects.Main.tempObject[tempVar2].coords[3])
                                                        {
                                                            hasHeight = true;
                                                        }
                                                        else if(highest > 0.0 && Common.Start.curItem_Global.curTempVal > XML.XMLObjects.Main.tempObject[tempVar2].coords[3])
                                                        {
                                                            hasHeight = true;
                                                        }
                                                    }
                                                }

                                                if(hasHeight)
                                                {
                                                    // When objectToParallelView returns true, the circle
                                                    // is kept and the search for this circle ends.
                                                    if(GartaTia.FinalCorrections.Secondary.objectToParallelView(tempVar2, tempVar3))
                                                    {
                                                        break;
                                                    }

                                                    // Deletes the circle's region, and the break ends
                                                    // the second-bundle search for this circle.
                                                    XML.XMLObjects.Functions.deleteXMLObject(reg2);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    while(k < objectLimit);
                                }
                            }
                        }
                        while(circleCount < objectLimit);
                    }
                }
            }
            while(i < objectLimit);
            Main.checkIfUpdateGlobal( tempVar );
        }

        //roundingsChamfers
        private static void roundingsChamfersArcsBundles(int tempVar)
        {
            // Compares every pair of valid arcs bundles in different regions. When they share
            // enough arcs or lines according to commonItemsBundle, one of them is deleted. In one
            // further case, a lines-only bundle lying inside a bundle with arcs is deleted. Slot
            // tempVar holds bundle i and slot tempVar+1 holds bundle j. Every break leaves the j
            // scan, so after a deletion or a refusal, bundle i is not compared with later bundles.
            int objectLimit = XML.XMLObjects.Main.curFile_XML.object2Count;
            int tempVar2 = tempVar + 1;
            int i = 0;
            do
            {
                i++;
                int reg = XML.XMLObjects.Main.curFile_XML.object2Region[i];

                if(reg >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[reg] && XML.XMLObjects.Main.curFile_XML.objectType2[i] == Common.Variables.XMLObjectType2.arcsbundle)
                {
                    XML.XMLObjects.Functions.fromObjectToValues( i, false, tempVar );
                    // Bounding-box area of bundle i: the product of its two maxMin spans.
                    double areaProportion1 = ( Math.Abs( XML.XMLObjects.Main.tempObject[tempVar].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[1] ) * Math.Abs( XML.XMLObjects.Main.tempObject[tempVar].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar].maxMin[3] ) );
                    XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle( tempVar, false, false );
                    // Whether bundle i's contour is closed, used below to pick which bundle to
                    // delete.
                    bool contourIsClosed1 = XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle( tempVar, false, false );
                    int[] allValidItems1 = XML.XMLObjects.Functions.validElementsInObject2( tempVar, XML.XMLObjects.Main.tempObject[tempVar].objectType2 );
                    // Total of arcs, splines and lines in bundle i.
                    int allValidItemsCount1 = allValidItems1[1] + allValidItems1[2] + allValidItems1[3];                    

                    int j = 0;
                    do
                    {
                        j++;
                        int reg2 = XML.XMLObjects.Main.curFile_XML.object2Region[j];
                        if(j != i && reg2 != reg && reg2 >= 1 && !XML.XMLObjects.Main.curFile_XML.regionWrong[reg2] && XML.XMLObjects.Main.curFile_XML.objectType2[j] == Common.Variables.XMLObjectType2.arcsbundle)
                        {
                            XML.XMLObjects.Functions.fromObjectToValues( j, false, tempVar2 );
                            bool contourIsClosed2 = XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle( tempVar2, false, false );
                            int[] allValidItems2 = XML.XMLObjects.Functions.validElementsInObject2( tempVar2, XML.XMLObjects.Main.tempObject[tempVar2].objectType2 );
                            int allValidItemsCount2 = allValidItems2[1] + allValidItems2[2] + allValidItems2[3];
                            // Minima over the two bundles of total items, of lines (index 3) and
                            // of arcs (index 1). These are the denominators of the shared-item
                            // ratios below.
                            int minItemsCount = allValidItemsCount1;
                            if(allValidItemsCount2 < minItemsCount)
                            {
                                minItemsCount = allValidItemsCount2;
                            }
                            int minLinesCount = allValidItems1[3];
                            if(allValidItems2[3] < minLinesCount)
                            {
                                minLinesCount = allValidItems2[3];
                            }
                            int minArcsCount = allValidItems1[1];
                            if(allValidItems2[1] < minArcsCount)
                            {
                                minArcsCount = allValidItems2[1];
                            }

                            double areaProportion2 = Math.Abs( XML.XMLObjects.Main.tempObject[tempVar2].maxMin[2] - XML.XMLObjects.Main.tempObject[tempVar2].maxMin[1] ) * Math.Abs( XML.XMLObjects.Main.tempObject[tempVar2].maxMin[4] - XML.XMLObjects.Main.tempObject[tempVar2].maxMin[3] );
                            // Holds the larger of the two areas, and actualRegion holds the region
                            // it belongs to. On a tie, both stay with bundle i.
                            double areaProportionMin = areaProportion1;
                            int actualRegion = reg;
                            if(areaProportion2 > areaProportionMin)
                            {
                                areaProportionMin = areaProportion2;
                                actualRegion = reg2;
                            }                            
                            // Items shared by the two bundles: index 1 for arcs, 2 for splines and
                            // 3 for lines.
                            int[] commonItems = Common.Functions.commonItemsBundle( tempVar, tempVar2, true, false, false );
                            bool deleteEntry = false;
                            // Enough shared lines qualifies the pair. For example, 3 shared lines
                            // out of a minimum of 4 gives 0.75.
                            if(minLinesCount >= 2 && Convert.ToDouble( commonItems[3] ) / Convert.ToDouble( minLinesCount ) >= 0.75)
                            {
                                deleteEntry = true;
                            }
                            else if(minArcsCount >= 2 && Convert.ToDouble( commonItems[1] ) / Convert.ToDouble( minArcsCount ) >= 0.75)
                            {
                                if(commonItems[3] >= 3)
                                {
                                    deleteEntry = true;
                                }
                                else if(Convert.ToDouble( commonItems[3] ) / Convert.ToDouble( minLinesCount ) >= 0.25)
                                {
                                    deleteEntry = true;
                                }
                            }
                            else if (minArcsCount >= 10 && minLinesCount >= 5) {
                                if (commonItems[1] + commonItems[3] >= 10) {
                                    if (Convert.ToDouble( commonItems[3] ) / Convert.ToDouble( minLinesCount ) >= 0.25) {
                                        if (Convert.ToDouble( commonItems[1] ) / Convert.ToDouble( minArcsCount ) >= 0.25) {
                                            deleteEntry = true;
                                        }
                                    }
                                }
                            }
                            else if(minItemsCount >= 3)
                            {
                                if(Common.Functions.comparingSimilarVals( minItemsCount, commonItems[1] + commonItems[2] + commonItems[3], 0.99 ))
                                {
                                    deleteEntry = true;
                                }
                            }
                            else
                            {
                                // Otherwise, looks for a lines-only bundle with at least 10 lines
                                // paired with a bundle that has arcs and at least 10 lines.
                                // innerArcsBundle holds the slot number of the lines-only bundle,
                                // with 0 meaning none.
                                int innerArcsBundle = 0;
                                if(allValidItems1[1] == 0 && allValidItems1[2] == 0 && allValidItems1[3] >= 10 && allValidItems2[1] > 0 && allValidItems2[3] >= 10)
                                {
                                    innerArcsBundle = tempVar;
                                }
                                if((innerArcsBundle == 0 && allValidItems2[1] == 0 && allValidItems2[2] == 0 && allValidItems2[3] >= 10 && allValidItems1[1] > 0 && allValidItems1[3] >= 10))
                                {
                                    innerArcsBundle = tempVar2;
                                }
                                if(innerArcsBundle > 0)
                                {
                                    // Recounts the shared items with the last two flags set to
                                    // true before the 0.9 line test.
                                    commonItems = Common.Functions.commonItemsBundle(
                                        tempVar,
                                        tempVar2,
                                        true,
                                        true,
                                        true
                                    );                                                                                               
                                    if(minLinesCount >= 2 && Convert.ToDouble( commonItems[3] ) / Convert.ToDouble( minLinesCount ) >= 0.9)
                                    {
                                        // When 90% of the minimum lines are shared, the lines-only
                                        // bundle's region is deleted directly, without the height
                                        // and contour checks below.
                                        int deletedReg = XML.XMLObjects.Main.tempObject[innerArcsBundle].region;
                                        XML.XMLObjects.Functions.deleteXMLObject(deletedReg);
                                        break;
                                    }
                                }
                            }

                            if(deleteEntry)
                            {
                                // Upper heights of both regions. A bundle contained in an object
                                // other than its partner (objectContainingIt00) has its height
                                // treated as 0 when it matches the container's height at 0.985.
                                string[] heightsRegionObj1 = Common.Functions.heightsForARegion( reg );
                                double heightHigh1 = Common.Functions.convertToDouble( heightsRegionObj1[1] );
                                if(Main.objectContainingIt00[i] > 0 && Main.objectContainingIt00[i] != j)
                                {
                                    string[] heightsRegionObjCont = Common.Functions.heightsForARegion( XML.XMLObjects.Main.curFile_XML.object2Region[Main.objectContainingIt00[i]] );
                                    if(Common.Functions.comparingSimilarVals( Math.Abs( Common.Functions.convertToDouble( heightsRegionObjCont[1] ) ), Math.Abs( heightHigh1 ), 0.985 ))
                                    {
                                        heightHigh1 = 0.0;
                                    }
                                }

                                string[] heightsRegionObj2 = Common.Functions.heightsForARegion( reg2 );
                                double heightHigh2 = Common.Functions.convertToDouble( heightsRegionObj2[1] );
                                if(Main.objectContainingIt00[j] > 0 && Main.objectContainingIt00[j] != i)
                                {
                                    string[] heightsRegionObjCont = Common.Functions.heightsForARegion( XML.XMLObjects.Main.curFile_XML.object2Region[Main.objectContainingIt00[j]] );
                                    if(Common.Functions.comparingSimilarVals( Math.Abs( Common.Functions.convertToDouble( heightsRegionObjCont[1] ) ), Math.Abs( heightHigh2 ), 0.985 ))
                                    {
                                        heightHigh2 = 0.0;
                                    }
                                }

                                // Areas must be similar at 0.4. Otherwise nothing is deleted and
                                // the j scan ends.
                                if(!Common.Functions.comparingSimilarVals( areaProportion1, areaProportion2, 0.4 ))
                                {
                                    break;
                                }

                                // Decides again: deletion goes ahead when either contour is open,
                                // when either bundle has zero height and no contained elements, or
                                // when the areas match at 0.99. In the last case, the bundle with
                                // the smaller absolute height goes (reg on a tie), and
                                // areaProportionMin is set to 0.
                                deleteEntry = false;
                                int deleteEntryReg = actualRegion;
                                if((!contourIsClosed1 || !contourIsClosed2))
                                {
                                    deleteEntry = true;
                                }
                                else if(heightHigh1 == 0 && Main.containedElements00[i, 0] == 0 || heightHigh2 == 0 && Main.containedElements00[j, 0] == 0)
                                {
                                    deleteEntry = true;
                                }
                                else if(Common.Functions.comparingSimilarVals( areaProportion1, areaProportion2, 0.99 ))
                                {
                                    deleteEntry = true;
                                    areaProportionMin = 0.0;
                                    deleteEntryReg = reg;
                                    if(Math.Abs( heightHigh2 ) < Math.Abs( heightHigh1 ))
                                    {
                                        deleteEntryReg = reg2;
                                    }
                                }

                                // The target is then overridden. An open bundle goes before a
                                // closed one. When both are open with different item counts, the
                                // one with fewer items goes. Otherwise, when one bundle has the
                                // larger area, the other goes if its height is 0. These last two
                                // tests only match an area of 0 once areaProportionMin has been
                                // zeroed.
                                if(!contourIsClosed1 && contourIsClosed2 != false)
                                {
                                    deleteEntryReg = reg;
                                }
                                else if(contourIsClosed1 && !contourIsClosed2)
                                {
                                    deleteEntryReg = reg2;
                                }
                                else if(!contourIsClosed1 && !contourIsClosed2 && allValidItemsCount1 != allValidItemsCount2)
                                {
                                    deleteEntryReg = reg;
                                    if(allValidItemsCount2 < allValidItemsCount1)
                                    {
                                        deleteEntryReg = reg2;
                                    }
                                }
                                else if(areaProportionMin == areaProportion1 && heightHigh2 == 0.0)
                                {
                                    deleteEntryReg = reg2;
                                }
                                else if(areaProportionMin == areaProportion2 && heightHigh1 == 0.0)
                                {
                                    deleteEntryReg = reg;
                                }
                                
                                // If none of the three conditions held, nothing is deleted and the
                                // j scan ends.
                                if(!deleteEntry)
                                {
                                    break;
                                }

                                // Deletes the chosen region. The break then moves on to the next
                                // bundle i.
                                XML.XMLObjects.Functions.deleteXMLObject(deleteEntryReg);
                                break;
                            }
                        }
                    }
                    while (j < objectLimit);
                }                
            }
            while(i < objectLimit);
            // Lets Main refresh its global data after this pass's deletions.
            Main.checkIfUpdateGlobal( tempVar );
        }
    }
}
