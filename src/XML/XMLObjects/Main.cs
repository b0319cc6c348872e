/*
 * Builds an XML-like node tree in parallel arrays on curFile_XML (nodes, children, globalName,
 * attributes) from shapes held in the static tempObject slots: one View node per view direction,
 * plus a Region, Machine and Contour group for each shape. createNewXMLObject is the entry point.
 * It copies heights and view type into a slot and calls newMachine for the group. It then hands
 * the slot to newCircle, to newPolygonLike, or to newArcPreCheck followed by newArc and newArc2,
 * and deletes the region it made if that fails. An arcs bundle is finished by later calls in the
 * order quickObjectCreation uses: newStraightArc, newSplineArc, then furtherNewArcActions, which
 * find the bundle through arcsBundleTempVarUsed, arcCurRegionID and arcCurContourID. Many steps
 * use slot n + 1 as scratch while slot n holds the shape, every new node takes the next
 * globalCount as its index and name suffix, and start resets the file state and allocates the
 * slots the other methods index.
 */
namespace XML.XMLObjects
{
    using XML.ObjectImprovements;

    /// <summary>
    /// All state is static and shared across these methods: curFile_XML, the tempObject slots and
    /// Common.Start.curItem_Global are read and written by many of them, so the order of calls
    /// changes the results.
    /// </summary>
    internal class Main
    {
        /// <summary>
        /// Build state for the current output file: the nodes, children, globalName and attributes
        /// arrays that form the tree, the counters (nodesCount, globalCount, regionCount,
        /// totItemsContour) and the arcs-bundle bookkeeping that the methods below pass to each
        /// other.
        /// </summary>
        public static XML.Running.Current_FILE_XML curFile_XML;

        public static GartaTia.Revolve.Running.Current_REVOLVE_XML curRevolve_XML;

        /// <summary>
        /// Temporal array used to store the values of the current object when making the checks using multiple objects at the same time.
        /// </summary>
        public static Running.Current_OBJECT[] tempObject;

        /// <summary>
        /// Recreated empty, together with tempSmall, on each call to start.
        /// </summary>
        public static Running.Current_SURROUNDING tempBig;
        public static Running.Current_SURROUNDED tempSmall;
        
        /// <summary>
        /// The values 1 to 3 match the attribute slots the methods below fill on a region: slot 1
        /// holds BaseHeight, slot 2 RelHeight and slot 3 WallAngle.
        /// </summary>
        public enum OutputXMLGenericAttributes
        {
            viewType = 0,
            baseHeight = 1,
            relHeight = 2,
            wallAngle = 3
        }

        /// <summary>
        /// Updates the memory of all important variables to start the process from 0 (when the process is time -consuming or when there are more than attempt to achieve something).
        /// </summary>
        public static void start()
        {
            // The file-level state is reset first, and then the slot array and the two helper
            // objects are replaced, so values from an earlier attempt are not carried into the
            // next one.
            Running.Current_FILE_XML.restartEverything();
            // Ten slots, indexed 0 to 9. Callers pass a slot n, and many steps use n + 1 as
            // scratch (newCircle, newPolygonLike, newArcPreCheck, straightsEditingArcsBundles,
            // furtherNewArcActions). A slot that holds a shape must therefore be at most 8, or the
            // scratch index falls outside the array.
            tempObject = new Running.Current_OBJECT[10];
            tempBig = new Running.Current_SURROUNDING();
            tempSmall = new Running.Current_SURROUNDED();
        }

        /// <summary>
        /// Basic structure to create new object 2.
        /// </summary>
        public static void createNewXMLObject(Common.Variables.XMLObjectType2 type2, bool recalculateHeightsViewType, bool doItNoMatterWhat, int curTempVar)
        {
            // type2 picks the builder. recalculateHeightsViewType recomputes heights and view from
            // curItem_Global first. doItNoMatterWhat skips the rejection checks that test it.
            // curTempVar is the slot holding the shape, and curTempVar + 1 is used as scratch. The
            // outcome is reported through curFile_XML.validXMLObjectCreated and lastValidRegion,
            // not through a return value. intTemp is replaced by newMachine's result further down.
            int[] intTemp = new int[4];
            // Cleared first so that every failing path, including an early rejection of an arcs
            // bundle, leaves the flag false; quickObjectCreation reads it after this method
            // returns.
            curFile_XML.validXMLObjectCreated = false;
            double baseHeightTemp = 0;
            double relHeightTemp = 0;
            // lastRegion stays zero until newMachine supplies the new region;
            // createNewObjectDiffViewType returns this value to its caller.
            Common.Start.curItem_Global.lastRegion = 0;
            // When asked, Heights.heights_viewType recomputes heights and view type, with the
            // target types already stored on curItem_Global. For circles and arcs bundles,
            // dontCorrectHeights is true only for the length of that call and is reset to false
            // afterwards, so it does not affect later objects.
            if (recalculateHeightsViewType == true)
            {
                Common.Start.curItem_Global.XMLObjectType1 = Common.Variables.XMLObjectType1.undefined;
                Common.Start.curItem_Global.XMLObjectType2 = type2;

                if (type2 == Common.Variables.XMLObjectType2.circle || type2 == Common.Variables.XMLObjectType2.arcsbundle)
                {
                    Common.Start.curItem_Global.dontCorrectHeights = true;
                }
                XML.Heights.heights_viewType();

                // After recomputing, both heights are made non-negative; for example, an absHeight
                // of -12.5 becomes 12.5. Without recomputing, the heights already on
                // curItem_Global are used as they are.
                Common.Start.curItem_Global.absHeight = System.Math.Abs(Common.Start.curItem_Global.absHeight);
                Common.Start.curItem_Global.relHeight = System.Math.Abs(Common.Start.curItem_Global.relHeight);
                Common.Start.curItem_Global.dontCorrectHeights = false;
            }
            // The slot always takes newObjectFromSplines, the heights and the view type from
            // curItem_Global, whether or not they were just recomputed. A caller that passes false
            // must therefore set curItem_Global first, as quickObjectCreation and
            // createNewObjectDiffViewType do. Any values the slot held for these fields are
            // overwritten.
            tempObject[curTempVar].newObjectFromSplines = Common.Start.curItem_Global.newObjectFromSplines;
            baseHeightTemp = Common.Start.curItem_Global.absHeight;
            relHeightTemp = Common.Start.curItem_Global.relHeight;
            tempObject[curTempVar].absHeight = baseHeightTemp;
            tempObject[curTempVar].relHeight = relHeightTemp;
            tempObject[curTempVar].viewType = Common.Start.curItem_Global.viewType;
            // newMachine returns the new region's global index in [1], its contour's in [2] and
            // the view's in [3]; [0] is not filled. If newMachine hit an error, the array can
            // still be all zeros, and region 0 is then used from here on.
            intTemp = newMachine();
            int machineIDRegion = intTemp[1];
            int machineIDContour = intTemp[2];
            Common.Start.curItem_Global.lastRegion = machineIDRegion;
            // The region is marked valid before its shape is built; if the shape fails, the region
            // is passed to deleteXMLObject at the end of this method.
            curFile_XML.regionIsValidObject[machineIDRegion] = true;
            bool finalCheck = false;

            // A circle needs only the slot's coords; newCircle gets the slot and its neighbour as
            // scratch.
            if (type2 == Common.Variables.XMLObjectType2.circle)
            {
                tempObject[curTempVar].objectType2 = type2;
                finalCheck = newCircle(machineIDRegion, doItNoMatterWhat, curTempVar, curTempVar + 1);
            }

            else if (type2 == Common.Variables.XMLObjectType2.straightsbundle)
            {
                // Straights bundles keep two points per straight and four per spline, and
                // newPolygonLike copies exactly that many P attributes per element. The slot is
                // then recorded in straightsBundleTempVarUsed whether or not the build succeeded.
                tempObject[curTempVar].objectType2 = type2;
                tempObject[curTempVar].objectType2 = type2;
                tempObject[curTempVar].straightPoints = 2;
                tempObject[curTempVar].splinePoints = 4;

                finalCheck = newPolygonLike(machineIDRegion, machineIDContour, curTempVar);
                curFile_XML.straightsBundleTempVarUsed = curTempVar;
            }
            else if (type2 == Common.Variables.XMLObjectType2.polygon)
            {
                // A polygon sets only straightPoints; splinePoints keeps whatever the slot already
                // held, and newPolygonLike uses it if the slot has splines.
                tempObject[curTempVar].objectType2 = type2;
                tempObject[curTempVar].objectType2 = type2;
                tempObject[curTempVar].straightPoints = 2;

                finalCheck = newPolygonLike(machineIDRegion, machineIDContour, curTempVar);
            }
            else if (type2 == Common.Variables.XMLObjectType2.arcsbundle)
            {
                // arcOk carries the decision: 0 means reject, 1 means start a new bundle, and 2
                // means add to the previous bundle (see newArc).
                int arcOk = 1;
                bool supportContourBundle = false;
                // A top-view bundle that is the file's first and already forms a closed contour is
                // exempt from the STEP filter that follows.
                if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.top && curFile_XML.arcsBundleCount == 0 &&
                    XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle(curTempVar, false, false) == true)
                {
                    supportContourBundle = true;
                }

                // Filter for STEP input flagged as an imperfect bundle, skipped when forced or
                // exempt. The count sums arcs, straights and splines. A count of 4 or fewer is
                // rejected outright. A count of 5 or 6, or a larger one with fewer than two arcs,
                // is rejected unless the contour is closed. For example, 2 arcs and 3 straights
                // give 5 and need a closed contour, while 3 arcs and 5 straights give 8 and pass.
                if (!doItNoMatterWhat && Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP && supportContourBundle == false && STEP.Main.curFile_STEP.isImperfectBundle == true)
                {
                    int count = tempObject[curTempVar].arcCircle_count + tempObject[curTempVar].arcStraight_count + tempObject[curTempVar].arcSpline_count;
                    if (count <= 4)
                    {
                        arcOk = 0;
                    }
                    else if (count <= 6 || tempObject[curTempVar].arcCircle_count < 2)
                    {
                        if (XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle(curTempVar, false, false) == false)
                        {
                            arcOk = 0;
                        }
                    }
                }
                // validElementsInObject2 counts valid elements; as used throughout this file,
                // index 1 holds straights, index 2 splines and index 3 arcs. A bundle with at most
                // six splines, exactly one arc and no straights is marked for rejection here,
                // whether forced or not.
                int[] validElements = Functions.validElementsInObject2(curTempVar, Common.Variables.XMLObjectType2.arcsbundle);
                if (validElements[2] <= 6 && validElements[3] == 1 && validElements[1] == 0)
                {
                    arcOk = 0;
                }
                // A rejection stops the build only when not forced, and rightArc false tells the
                // arc flow that no bundle was made. When forced, arcOk keeps whatever the checks
                // left, so a bundle set to 0 by the count test still ends with finalCheck false.
                if (arcOk == 0 && doItNoMatterWhat == false)
                {
                    Common.Start.tempArcs_STEP.rightArc = false;
                }
                else
                {
                    tempObject[curTempVar].objectType2 = type2;
                    // arcsBundleTempVarUsed stays 0 unless newArc is actually called.
                    // furtherNewArcActions only acts when this value is above 0, so it does
                    // nothing after a rejected bundle.
                    Main.curFile_XML.arcsBundleTempVarUsed = 0;
                    Main.curFile_XML.arcsBundleAllDone = false;

                    // The pre-check runs only when not forced. Its result of 0, 1 or 2 replaces
                    // the earlier value, and anything above 2 is treated as 1. When forced, arcOk
                    // is still 1 unless the count test set it to 0.
                    if (doItNoMatterWhat == false)
                    {
                        arcOk = newArcPreCheck(curTempVar);
                        if (arcOk > 2)
                        {
                            arcOk = 1;
                        }
                    }
                    if (arcOk >= 1)
                    {
                        Main.curFile_XML.arcsBundleTempVarUsed = curTempVar;
                        // The slot is published for the follow-up calls, and newArc checks against
                        // earlier bundles only when not forced.
                        finalCheck = newArc(intTemp, arcOk, curTempVar, curTempVar + 1, !doItNoMatterWhat);
                    }
                    else
                    {
                        finalCheck = false;
                    }

                    // Any failure after the pre-check also clears rightArc, even if newArc had set
                    // it.
                    if (finalCheck == false)
                    {
                        Common.Start.tempArcs_STEP.rightArc = false;
                    }
                }
            }
            // On success, curItem_Global.relHeight is stored at object2Count, the largest heights
            // for the view pair are updated, and lastValidRegion points at the new region.
            if (finalCheck == true)
            {
                curFile_XML.object2OrigHeight[curFile_XML.object2Count] = Common.Start.curItem_Global.relHeight;
                updateMaxHeights();
                curFile_XML.lastValidRegion = machineIDRegion;
                curFile_XML.validXMLObjectCreated = true;
            }
            else
            {
                // On failure, the region from newMachine is handed to deleteXMLObject and
                // lastValidRegion becomes 0.
                curFile_XML.lastValidRegion = 0;
                Functions.deleteXMLObject(machineIDRegion);
            }
        }
        /// <summary>
        /// Tracks, for each pair of opposite views (top/bottom, front/back, left/right), the
        /// largest and second-largest absHeight + relHeight in absolute value. Nothing changes when
        /// curItem_Global.dontUpdate is set or when the view type is none of the six.
        /// </summary>
        private static void updateMaxHeights()
        {
            if (Common.Start.curItem_Global.dontUpdate == true)
            {
                return;
            }
            double tempVal = Common.Start.curItem_Global.absHeight + Common.Start.curItem_Global.relHeight;
            if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.top || Common.Start.curItem_Global.viewType == Common.Variables.viewType.bottom)
            {
                // A new largest value pushes the old one into second place; otherwise the value
                // can only replace the second one, and never when it equals the largest. With
                // stored values 10 and 4: 15 gives 15 and 10, 7 gives 10 and 7, and another 10
                // leaves 10 and 4. Values are stored as absolute numbers, so -15 counts as 15.
                if (System.Math.Abs(tempVal) > System.Math.Abs(curFile_XML.maxStoredHeight_TOP))
                {
                    curFile_XML.maxStoredHeight2_TOP = curFile_XML.maxStoredHeight_TOP;
                    curFile_XML.maxStoredHeight_TOP = Common.Start.curItem_Global.absHeight + Common.Start.curItem_Global.relHeight;
                    curFile_XML.maxStoredHeight_TOP = System.Math.Abs(curFile_XML.maxStoredHeight_TOP);
                }
                else if (System.Math.Abs(curFile_XML.maxStoredHeight2_TOP) < System.Math.Abs(tempVal))
                {
                    if (System.Math.Abs(tempVal) != System.Math.Abs(curFile_XML.maxStoredHeight_TOP))
                    {
                        curFile_XML.maxStoredHeight2_TOP = Common.Start.curItem_Global.absHeight + Common.Start.curItem_Global.relHeight;
                        curFile_XML.maxStoredHeight2_TOP = System.Math.Abs(curFile_XML.maxStoredHeight2_TOP);
                    }
                }
            }
            else if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.front || Common.Start.curItem_Global.viewType == Common.Variables.viewType.back)
            {
                // Same rule as the top/bottom branch, applied to the front/back pair.
                if (System.Math.Abs(tempVal) > System.Math.Abs(curFile_XML.maxStoredHeight_FRONT))
                {
                    curFile_XML.maxStoredHeight2_FRONT = curFile_XML.maxStoredHeight_FRONT;
                    curFile_XML.maxStoredHeight_FRONT = Common.Start.curItem_Global.absHeight + Common.Start.curItem_Global.relHeight;
                    curFile_XML.maxStoredHeight_FRONT = System.Math.Abs(curFile_XML.maxStoredHeight_FRONT);
                }
                else if (System.Math.Abs(curFile_XML.maxStoredHeight2_FRONT) < System.Math.Abs(tempVal))
                {
                    if (System.Math.Abs(tempVal) != System.Math.Abs(curFile_XML.maxStoredHeight_FRONT))
                    {
                        curFile_XML.maxStoredHeight2_FRONT = Common.Start.curItem_Global.absHeight + Common.Start.curItem_Global.relHeight;
                        curFile_XML.maxStoredHeight2_FRONT = System.Math.Abs(curFile_XML.maxStoredHeight2_FRONT);
                    }
                }
            }
            else if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.left || Common.Start.curItem_Global.viewType == Common.Variables.viewType.right)
            {
                // Same rule again, for the left/right pair.
                if (System.Math.Abs(tempVal) > System.Math.Abs(curFile_XML.maxStoredHeight_LEFT))
                {
                    curFile_XML.maxStoredHeight2_LEFT = curFile_XML.maxStoredHeight_LEFT;
                    curFile_XML.maxStoredHeight_LEFT = Common.Start.curItem_Global.absHeight + Common.Start.curItem_Global.relHeight;
                    curFile_XML.maxStoredHeight_LEFT = System.Math.Abs(curFile_XML.maxStoredHeight_LEFT);
                }
                else if (System.Math.Abs(curFile_XML.maxStoredHeight2_LEFT) < System.Math.Abs(tempVal))
                {
                    if (System.Math.Abs(tempVal) != System.Math.Abs(curFile_XML.maxStoredHeight_LEFT))
                    {
                        curFile_XML.maxStoredHeight2_LEFT = Common.Start.curItem_Global.absHeight + Common.Start.curItem_Global.relHeight;
                        curFile_XML.maxStoredHeight2_LEFT = System.Math.Abs(curFile_XML.maxStoredHeight2_LEFT);
                    }
                }
            }
        }
        /// <summary>
        /// For the current view type, adds a View node the first time that view is seen, then a
        /// Region and a Machine under that view and a Contour under the Region. Each new node takes
        /// the next globalCount as its index and name suffix, so a call uses three global indexes,
        /// or four when the view is new.
        /// </summary>
        public static int[] newMachine()
        {
            int[] countReturned = new int[4];
            int viewIndex = 0;
            try
            {
                // While view node 1 has no children, nodesCount and globalCount restart from 0, so
                // the first object of a run gets View1 and the indexes that follow it.
                if (curFile_XML.regionCount[1] < 1)
                {
                    curFile_XML.nodesCount = 0;
                    curFile_XML.globalCount = 0;
                }

                if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.top)
                {
                    // First object in the top view: the view becomes node nodesCount named View
                    // plus that number, takes the next global index and gets the attribute Type =
                    // Top. viewIndexArray maps that global index back to the node number. Later
                    // top objects skip this block and reload viewIndex from viewIndexArray. On an
                    // empty file, nodesCount and globalCount both become 1 and the name is View1.
                    if (curFile_XML.topViewDone == false)
                    {
                        curFile_XML.topViewDone = true;
                        curFile_XML.nodesCount = curFile_XML.nodesCount + 1;
                        curFile_XML.globalCount = curFile_XML.globalCount + 1;
                        curFile_XML.topViewGlobalCount = curFile_XML.globalCount;
                        curFile_XML.nodes[curFile_XML.nodesCount, 0] = "View";
                        curFile_XML.nodes[curFile_XML.nodesCount, 1] = "View" + curFile_XML.nodesCount;
                        curFile_XML.globalName[curFile_XML.topViewGlobalCount] = "View" + curFile_XML.nodesCount;
                        curFile_XML.attributes[curFile_XML.topViewGlobalCount, 1, 0] = "Type";
                        curFile_XML.attributes[curFile_XML.topViewGlobalCount, 1, 1] = "Top";
                        curFile_XML.viewIndex = curFile_XML.nodesCount;
                        curFile_XML.viewIndexArray[curFile_XML.topViewGlobalCount] = curFile_XML.viewIndex;
                    }
                    // Two indexes are kept apart. The local viewIndex is the view's global index
                    // and is the first index into children. curFile_XML.viewIndex is the view's
                    // node number and indexes regionCount.
                    viewIndex = curFile_XML.topViewGlobalCount;
                    curFile_XML.viewIndex = curFile_XML.viewIndexArray[curFile_XML.topViewGlobalCount];
                }
                else if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.bottom)
                {
                    // The bottom, front, back, left and right branches repeat the top steps, each
                    // with its own done flag, global index field and Type text.
                    if (curFile_XML.bottomViewDone == false)
                    {
                        curFile_XML.bottomViewDone = true;
                        curFile_XML.nodesCount = curFile_XML.nodesCount + 1;
                        curFile_XML.globalCount = curFile_XML.globalCount + 1;
                        curFile_XML.bottomViewGlobalCount = curFile_XML.globalCount;
                        curFile_XML.nodes[curFile_XML.nodesCount, 0] = "View";
                        curFile_XML.nodes[curFile_XML.nodesCount, 1] = "View" + curFile_XML.nodesCount;
                        curFile_XML.globalName[curFile_XML.bottomViewGlobalCount] = "View" + curFile_XML.nodesCount;
                        curFile_XML.attributes[curFile_XML.bottomViewGlobalCount, 1, 0] = "Type";
                        curFile_XML.attributes[curFile_XML.bottomViewGlobalCount, 1, 1] = "Bottom";
                        curFile_XML.viewIndex = curFile_XML.nodesCount;
                        curFile_XML.viewIndexArray[curFile_XML.bottomViewGlobalCount] = curFile_XML.viewIndex;
                    }
                    viewIndex = curFile_XML.bottomViewGlobalCount;
                    curFile_XML.viewIndex = curFile_XML.viewIndexArray[curFile_XML.bottomViewGlobalCount];
                }
                else if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.front)
                {
                    if (curFile_XML.frontViewDone == false)
                    {
                        curFile_XML.frontViewDone = true;
                        curFile_XML.nodesCount = curFile_XML.nodesCount + 1;
                        curFile_XML.frontViewDone = true;
                        curFile_XML.globalCount = curFile_XML.globalCount + 1;
                        curFile_XML.frontViewGlobalCount = curFile_XML.globalCount;
                        curFile_XML.nodes[curFile_XML.nodesCount, 0] = "View";
                        curFile_XML.nodes[curFile_XML.nodesCount, 1] = "View" + curFile_XML.nodesCount;
                        curFile_XML.globalName[curFile_XML.frontViewGlobalCount] = "View" + curFile_XML.nodesCount;
                        curFile_XML.attributes[curFile_XML.frontViewGlobalCount, 1, 0] = "Type";
                        curFile_XML.attributes[curFile_XML.frontViewGlobalCount, 1, 1] = "Front";
                        curFile_XML.viewIndex = curFile_XML.nodesCount;
                        curFile_XML.viewIndexArray[curFile_XML.frontViewGlobalCount] = curFile_XML.viewIndex;
                    }
                    viewIndex = curFile_XML.frontViewGlobalCount;
                    curFile_XML.viewIndex = curFile_XML.viewIndexArray[curFile_XML.frontViewGlobalCount];
                }
                else if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.back)
                {
                    if (curFile_XML.backViewDone == false)
                    {
                        curFile_XML.backViewDone = true;
                        curFile_XML.nodesCount = curFile_XML.nodesCount + 1;
                        curFile_XML.globalCount = curFile_XML.globalCount + 1;
                        curFile_XML.backViewGlobalCount = curFile_XML.globalCount;
                        curFile_XML.nodes[curFile_XML.nodesCount, 0] = "View";
                        curFile_XML.nodes[curFile_XML.nodesCount, 1] = "View" + curFile_XML.nodesCount;
                        curFile_XML.globalName[curFile_XML.backViewGlobalCount] = "View" + curFile_XML.nodesCount;
                        curFile_XML.attributes[curFile_XML.backViewGlobalCount, 1, 0] = "Type";
                        curFile_XML.attributes[curFile_XML.backViewGlobalCount, 1, 1] = "Back";
                        curFile_XML.viewIndex = curFile_XML.nodesCount;
                        curFile_XML.viewIndexArray[curFile_XML.backViewGlobalCount] = curFile_XML.viewIndex;
                    }
                    viewIndex = curFile_XML.backViewGlobalCount;
                    curFile_XML.viewIndex = curFile_XML.viewIndexArray[curFile_XML.backViewGlobalCount];
                }
                else if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.left)
                {
                    if (curFile_XML.leftViewDone == false)
                    {
                        curFile_XML.leftViewDone = true;
                        curFile_XML.nodesCount = curFile_XML.nodesCount + 1;
                        curFile_XML.leftViewDone = true;
                        curFile_XML.globalCount = curFile_XML.globalCount + 1;
                        curFile_XML.leftViewGlobalCount = curFile_XML.globalCount;
                        curFile_XML.nodes[curFile_XML.nodesCount, 0] = "View";
                        curFile_XML.nodes[curFile_XML.nodesCount, 1] = "View" + curFile_XML.nodesCount;
                        curFile_XML.globalName[curFile_XML.leftViewGlobalCount] = "View" + curFile_XML.nodesCount;
                        curFile_XML.attributes[curFile_XML.leftViewGlobalCount, 1, 0] = "Type";
                        curFile_XML.attributes[curFile_XML.leftViewGlobalCount, 1, 1] = "Left";
                        curFile_XML.viewIndex = curFile_XML.nodesCount;
                        curFile_XML.viewIndexArray[curFile_XML.leftViewGlobalCount] = curFile_XML.viewIndex;
                    }
                    viewIndex = curFile_XML.leftViewGlobalCount;
                    curFile_XML.viewIndex = curFile_XML.viewIndexArray[curFile_XML.leftViewGlobalCount];
                }
                else if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.right)
                {
                    if (curFile_XML.rightViewDone == false)
                    {
                        curFile_XML.rightViewDone = true;
                        curFile_XML.nodesCount = curFile_XML.nodesCount + 1;
                        curFile_XML.globalCount = curFile_XML.globalCount + 1;
                        curFile_XML.rightViewGlobalCount = curFile_XML.globalCount;
                        curFile_XML.nodes[curFile_XML.nodesCount, 0] = "View";
                        curFile_XML.nodes[curFile_XML.nodesCount, 1] = "View" + curFile_XML.nodesCount;
                        curFile_XML.globalName[curFile_XML.rightViewGlobalCount] = "View" + curFile_XML.nodesCount;
                        curFile_XML.attributes[curFile_XML.rightViewGlobalCount, 1, 0] = "Type";
                        curFile_XML.attributes[curFile_XML.rightViewGlobalCount, 1, 1] = "Right";
                        curFile_XML.viewIndex = curFile_XML.nodesCount;
                        curFile_XML.viewIndexArray[curFile_XML.rightViewGlobalCount] = curFile_XML.viewIndex;
                    }
                    viewIndex = curFile_XML.rightViewGlobalCount;
                    curFile_XML.viewIndex = curFile_XML.viewIndexArray[curFile_XML.rightViewGlobalCount];
                }
                // Region and Machine are both children of the view, so regionCount rises by two
                // per call. Continuing the empty-file example: Region2 is child 1 of view 1,
                // Machine3 is child 2, and Contour4 is child 1 of Region2. The method then returns
                // 2, 4 and 1 in [1], [2] and [3].
                curFile_XML.regionCount[curFile_XML.viewIndex] = curFile_XML.regionCount[curFile_XML.viewIndex] + 1;
                curFile_XML.globalCount = curFile_XML.globalCount + 1;
                int countRegion = curFile_XML.globalCount;

                curFile_XML.children[viewIndex, curFile_XML.regionCount[curFile_XML.viewIndex], 0] = "Region";
                curFile_XML.children[viewIndex, curFile_XML.regionCount[curFile_XML.viewIndex], 1] = "Region" + curFile_XML.globalCount;
                curFile_XML.globalName[curFile_XML.globalCount] = "Region" + curFile_XML.globalCount;
                curFile_XML.regionCount[curFile_XML.viewIndex] = curFile_XML.regionCount[curFile_XML.viewIndex] + 1;
                curFile_XML.globalCount = curFile_XML.globalCount + 1;
                curFile_XML.children[viewIndex, curFile_XML.regionCount[curFile_XML.viewIndex], 0] = "Machine";
                curFile_XML.children[viewIndex, curFile_XML.regionCount[curFile_XML.viewIndex], 1] = "Machine" + curFile_XML.globalCount;
                curFile_XML.globalName[curFile_XML.globalCount] = "Machine" + curFile_XML.globalCount;
                // Every machine gets the same fixed Id and Name attribute values.
                curFile_XML.attributes[curFile_XML.globalCount, 1, 0] = "Id";
                curFile_XML.attributes[curFile_XML.globalCount, 1, 1] = "41";
                curFile_XML.attributes[curFile_XML.globalCount, 2, 0] = "Name";
                curFile_XML.attributes[curFile_XML.globalCount, 2, 1] = "Auto";

                curFile_XML.globalCount = curFile_XML.globalCount + 1;
                // The Contour is always child 1 of its region. Shape elements are later added
                // under it through totItemsContour.
                curFile_XML.children[countRegion, 1, 0] = "Contour";
                curFile_XML.children[countRegion, 1, 1] = "Contour" + curFile_XML.globalCount;
                curFile_XML.globalName[curFile_XML.globalCount] = "Contour" + curFile_XML.globalCount;

                // Indexes are filled only here, at the end of the try, so an error before this
                // point leaves the caller with zeros.
                countReturned[1] = countRegion;
                countReturned[2] = curFile_XML.globalCount;
                countReturned[3] = viewIndex;

                // Records which pair of views now has objects. The outer test only avoids setting
                // a flag that is already true, so the net effect is that the flag for the current
                // pair becomes true.
                if (((Common.Start.curItem_Global.viewType == Common.Variables.viewType.top || Common.Start.curItem_Global.viewType == Common.Variables.viewType.bottom) && curFile_XML.hasTOP == false) || ((Common.Start.curItem_Global.viewType == Common.Variables.viewType.left || Common.Start.curItem_Global.viewType == Common.Variables.viewType.right) && curFile_XML.hasLEFT == false) || ((Common.Start.curItem_Global.viewType == Common.Variables.viewType.front || Common.Start.curItem_Global.viewType == Common.Variables.viewType.back) && curFile_XML.hasFRONT == false))
                {
                    if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.top || Common.Start.curItem_Global.viewType == Common.Variables.viewType.bottom)
                    {
                        curFile_XML.hasTOP = true;
                    }

                    if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.left || Common.Start.curItem_Global.viewType == Common.Variables.viewType.right)
                    {
                        curFile_XML.hasLEFT = true;
                    }

                    if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.front || Common.Start.curItem_Global.viewType == Common.Variables.viewType.back)
                    {
                        curFile_XML.hasFRONT = true;
                    }
                }
            }
            catch
            {
                // Errors are reported through errorManagement with a 3000 ms duration and are not
                // rethrown; the counters keep whatever was updated before the error.
                string titleToShow = "There was an error while creating a NEW MACHINE in the file " + Common.Start.curFile_Global.fileName;
                string strExtra = "";
                int durationIn_ms = 3000;

                Common.Functions.errorManagement(titleToShow, strExtra, durationIn_ms, true, true);
            }

            return countReturned;
        }

        /// <summary>
        /// regionLocalCount is the region's global index from newMachine, curVar is the slot, and
        /// tempVar is the scratch slot handed to updateGlobalMaxMinXY. Returns true only when the
        /// circle node was written.
        /// </summary>
        public static bool newCircle(int regionLocalCount, bool doItNoMatterWhat, int curVar, int tempVar)
        {
            bool completed = false;
            try
            {
                // coords holds the two Center values at [1] and [2] and the radius at [3]. A
                // missing array or a zero radius returns false here, before anything is recorded.
                // A negative radius passes this test but fails the radius-above-0 test, so the
                // result is false as well.
                if (tempObject[curVar].coords == null || tempObject[curVar].coords[3] == 0)
                {
                    return false;
                }
                bool circlePreOk = true;
                if (circlePreOk == true || doItNoMatterWhat == true)
                {
                    if (tempObject[curVar].coords[3] > 0)
                    {
                        // The file keeps a running count of valid circles and the sum of their
                        // radii in validCirclesAverRadius. circleRegion and regionIsObject2 are
                        // written at the current circleCount, which this method does not advance.
                        curFile_XML.validCirclesCount = curFile_XML.validCirclesCount + 1;
                        curFile_XML.validCirclesAverRadius = curFile_XML.validCirclesAverRadius + tempObject[curVar].coords[3];
                        curFile_XML.circleRegion[curFile_XML.circleCount] = regionLocalCount;
                        tempObject[curVar].isObject1 = false;
                        tempObject[curVar].region = regionLocalCount;
                        tempObject[curVar].objectType2 = Common.Variables.XMLObjectType2.circle;
                        curFile_XML.regionIsObject2[curFile_XML.circleCount] = Common.Variables.XMLObjectType2.circle;

                        // The extents are computed from coords before the slot is stored with
                        // fromValuesToObject, and are then merged into the file's global extents.
                        tempObject[curVar].maxMin = Common.Functions.maxMinArray_CIRCLE(tempObject[curVar].coords);
                        Functions.fromValuesToObject(curVar, 0);
                        Common.Functions.updateGlobalMaxMinXY(curFile_XML.circleGlobalIndex2[curFile_XML.circleCount], tempVar);

                        // The Circle child is attached to the node at the current globalCount,
                        // which is the Contour if nothing has advanced the counter since
                        // newMachine. In the empty-file example, contour 4 gets the child Circle4.
                        // globalCount then moves to 5, and the Center and Radius attributes are
                        // stored under index 5 with the name Circle4.
                        int countStraightsBundle = Main.curFile_XML.globalCount;
                        curFile_XML.children[Main.curFile_XML.globalCount, 1, 0] = "Circle";
                        curFile_XML.children[Main.curFile_XML.globalCount, 1, 1] = "Circle" + countStraightsBundle;

                        curFile_XML.globalCount = curFile_XML.globalCount + 1;
                        curFile_XML.globalName[Main.curFile_XML.globalCount] = "Circle" + countStraightsBundle;
                        // Center is written as the two coordinates joined by a comma, each
                        // formatted by convertDoubleToString.
                        curFile_XML.attributes[Main.curFile_XML.globalCount, 1, 0] = "Center";
                        curFile_XML.attributes[Main.curFile_XML.globalCount, 1, 1] = Common.Functions.convertDoubleToString(Main.tempObject[curVar].coords[1]) + "," + Common.Functions.convertDoubleToString(Main.tempObject[curVar].coords[2]);
                        curFile_XML.attributes[Main.curFile_XML.globalCount, 2, 0] = "Radius";
                        curFile_XML.attributes[Main.curFile_XML.globalCount, 2, 1] = Common.Functions.convertDoubleToString(Main.tempObject[curVar].coords[3]);

                        // The region's first three attribute slots always hold BaseHeight,
                        // RelHeight and WallAngle, with the last fixed at 90; newPolygonLike,
                        // newArc2, newStraightArc and newSplineArc write the same three.
                        curFile_XML.attributes[regionLocalCount, 1, 0] = "BaseHeight";
                        curFile_XML.attributes[regionLocalCount, 1, 1] = Common.Functions.convertDoubleToString(Main.tempObject[curVar].absHeight);
                        curFile_XML.attributes[regionLocalCount, 2, 0] = "RelHeight";
                        curFile_XML.attributes[regionLocalCount, 2, 1] = Common.Functions.convertDoubleToString(Main.tempObject[curVar].relHeight);
                        curFile_XML.attributes[regionLocalCount, 3, 0] = "WallAngle";
                        curFile_XML.attributes[regionLocalCount, 3, 1] = "90";
                        completed = true;
                    }
                }
            }
            catch
            {
                // Errors are shown and swallowed; completed stays false unless every write had
                // finished.
                string titleToShow = "There was an error while creating a NEW CIRCLE in the file " + Common.Start.curFile_Global.fileName;
                string strExtra = "";
                int durationIn_ms = 3000;

                Common.Functions.errorManagement(titleToShow, strExtra, durationIn_ms, true, true);
            }
            return completed;
        }

        /// <summary>
        /// Creation of a polygon.
        /// </summary>
        public static bool newPolygonLike(int regionLocalCount, int contourLocalCount, int curTempVar)
        {
            // The shape test depends on which elements are valid. With none, the result is false
            // at once. Straights only use isValidPolygonShape. Straights with splines use
            // isValidStraightsBundleShape. Splines alone pass without a shape test. The counts
            // follow the straightsbundle rules even when the type is polygon.
            bool polyOk = true;
            int[] valItems = Functions.validElementsInObject2(curTempVar, Common.Variables.XMLObjectType2.straightsbundle);
            if (valItems[1] + valItems[2] == 0)
            {
                polyOk = false;
            }
            else if (valItems[2] == 0)
            {
                polyOk = Common.Calcs.Polygons.isValidPolygonShape(curTempVar, true);
            }
            else if (valItems[1] > 0)
            {
                polyOk = Common.Calcs.StraightsBundles.isValidStraightsBundleShape(curTempVar);
            }

            if (polyOk == false)
            {
                return false;
            }

            // An open contour with straights has its repeated straights removed first. After
            // recounting, a result without splines needs at least three straights: a triangle
            // passes, while two straights return false.
            if (XML.ObjectImprovements.ClosedContour.contourIsClosed_straightsBundle(curTempVar, false) == false && valItems[1] > 0)
            {
                Functions.removingRepeatedStraights(curTempVar);
            }

            valItems = Functions.validElementsInObject2(curTempVar, Common.Variables.XMLObjectType2.straightsbundle);
            if (valItems[1] <= 2 && valItems[2] == 0)
            {
                return false;
            }
            // polyType is used only in the error title.
            string polyType = "POLYGON";
            if (tempObject[curTempVar].objectType2 == Common.Variables.XMLObjectType2.straightsbundle)
            {
                polyType = "STRAIGHTS BUNDLE";
            }
            curFile_XML.arcsBundleAllDone = true;
            bool completed = false;
            try
            {
                // Nothing is written unless the slot holds at least one straight or spline;
                // otherwise completed stays false.
                if (tempObject[curTempVar].straightsCount > 0 || tempObject[curTempVar].splinesCount > 0)
                {
                    // The four extent slots are set to -1111 and then passed to maxMinFromString
                    // for every point written in the loops that follow.
                    tempObject[curTempVar].maxMin[1] = -1111;
                    tempObject[curTempVar].maxMin[2] = -1111;
                    tempObject[curTempVar].maxMin[3] = -1111;
                    tempObject[curTempVar].maxMin[4] = -1111;
                    int tempVar2 = curTempVar + 1;
                    int countStraights = 0;
                    int countSplines = 0;
                    int last1 = tempObject[curTempVar].straightsCount, last2 = tempObject[curTempVar].splinesCount;
                    // Looks for an existing object of the same kind (threshold 0.9, parameter 3)
                    // and loads any match into the scratch slot. If the match has a total height
                    // near 0 and the new shape has a non-zero one, the match's region takes the
                    // new heights. Any match returns false, so createNewXMLObject deletes the new,
                    // still empty region and the new shape is not added.
                    int similarIndex = XML.ObjectImprovements.Functions.isObject2Repeated(curTempVar, tempObject[curTempVar].objectType2, 0.9, 3, tempVar2);
                    if (similarIndex > 0)
                    {
                        Functions.fromObjectToValues(similarIndex, false, tempVar2);
                        double val1 = System.Math.Abs(tempObject[tempVar2].absHeight + tempObject[tempVar2].relHeight);
                        double val2 = System.Math.Abs(tempObject[curTempVar].absHeight + tempObject[curTempVar].relHeight);
                        if (Common.Functions.comparingSimilarVals(val1, 0, 0.99)
                            && val2 > 0)
                        {
                            Common.Functions.modifyXMLHeight(
                                tempObject[tempVar2].region, tempObject[curTempVar].absHeight, tempObject[curTempVar].relHeight, true, Common.Variables.viewType.undefined);
                        }
                        return false;
                    }
                    // Two passes over the slot: pass 1 copies straights and pass 2 copies splines.
                    // last1 is the element count and last2 the number of points per element, taken
                    // from straightPoints and splinePoints.
                    int which = 0;
                    do
                    {
                        which = which + 1;
                        // punctuation is reused for every element in a pass; only positions 1 to
                        // last2 are read, and each element overwrites them.
                        string[] punctuation = new string[10];
                        last1 = tempObject[curTempVar].straightsCount;
                        last2 = tempObject[curTempVar].straightPoints;
                        string thisType = "Straight";
                        if (which == 2)
                        {
                            last1 = tempObject[curTempVar].splinesCount;
                            last2 = tempObject[curTempVar].splinePoints;
                            thisType = "Spline";
                        }
                        if (last1 >= 1)
                        {
                            int i = 0;
                            // Elements are numbered from 1. A continue inside a do-while jumps to
                            // the loop condition, so a skipped element still counts towards last1
                            // and the loop ends after entry last1.
                            do
                            {
                                int e = 0;
                                i = i + 1;
                                if (thisType == "Straight")
                                {
                                    // A straight needs both points present. countStraights counts
                                    // such entries even if straightIsValid rejects them later, and
                                    // the three-straight rule uses this count.
                                    if (tempObject[curTempVar].straights[i, 1] != null
                                        && tempObject[curTempVar].straights[i, 2] != null)
                                    {
                                        countStraights++;
                                        do
                                        {
                                            e = e + 1;
                                            punctuation[e] = tempObject[curTempVar].straights[i, e];
                                        } while (e < last2);
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                else if (thisType == "Spline")
                                {
                                    // A spline needs all four points present.
                                    if (tempObject[curTempVar].splines[i, 1] != null
                                        && tempObject[curTempVar].splines[i, 2] != null
                                        && tempObject[curTempVar].splines[i, 3] != null
                                        && tempObject[curTempVar].splines[i, 4] != null)
                                    {
                                        countSplines++;
                                        do
                                        {
                                            e = e + 1;
                                            punctuation[e] = tempObject[curTempVar].splines[i, e];
                                        } while (e < last2);
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                // && binds tighter than ||, so each kind is checked only by its
                                // own validator.
                                if (thisType == "Straight" && Common.Calcs.Straights.straightIsValid(punctuation)
                                    || thisType == "Spline" && Common.Calcs.Splines.splineIsValid(punctuation))
                                {
                                    // Each valid element becomes the next child of the contour,
                                    // named by its type plus the new globalCount, with attributes
                                    // P1 to Pn holding its point strings. For example, with an
                                    // empty contour 4 and globalCount 4, the first straight
                                    // becomes child 1 named Straight5, with P1 and P2 at index 5.
                                    // The region's height attributes are rewritten with the same
                                    // values for each element.
                                    completed = true;
                                    curFile_XML.straightsBundleLastRegion = regionLocalCount;
                                    curFile_XML.totItemsContour[contourLocalCount] = curFile_XML.totItemsContour[contourLocalCount] + 1;
                                    curFile_XML.children[contourLocalCount, curFile_XML.totItemsContour[contourLocalCount], 0] = thisType;
                                    curFile_XML.globalCount = curFile_XML.globalCount + 1;
                                    curFile_XML.children[contourLocalCount, curFile_XML.totItemsContour[contourLocalCount], 1] = thisType + curFile_XML.globalCount;
                                    curFile_XML.globalName[curFile_XML.globalCount] = thisType + curFile_XML.globalCount;
                                    e = 0;
                                    do
                                    {
                                        e++;
                                        curFile_XML.attributes[curFile_XML.globalCount, e, 0] = "P" + e;
                                        curFile_XML.attributes[curFile_XML.globalCount, e, 1] = punctuation[e];
                                        Common.Functions.maxMinFromString(punctuation[e], tempObject[curTempVar].maxMin);
                                    } while (e < last2);
                                    curFile_XML.attributes[regionLocalCount, 1, 0] = "BaseHeight";
                                    curFile_XML.attributes[regionLocalCount, 1, 1] = Common.Functions.convertDoubleToString(Main.tempObject[curTempVar].absHeight);
                                    curFile_XML.attributes[regionLocalCount, 2, 0] = "RelHeight";
                                    curFile_XML.attributes[regionLocalCount, 2, 1] = Common.Functions.convertDoubleToString(Main.tempObject[curTempVar].relHeight);
                                    curFile_XML.attributes[regionLocalCount, 3, 0] = "WallAngle";
                                    curFile_XML.attributes[regionLocalCount, 3, 1] = "90";
                                }
                            } while (i < last1);
                        }
                    } while (which < 2);
                    // A result with no splines needs at least three straight entries. Otherwise
                    // the region is deleted here, the slot is restarted, and createNewXMLObject
                    // receives false.
                    if (countSplines == 0)
                    {
                        if (countStraights < 3)
                        {
                            completed = false;
                            Functions.deleteXMLObject(regionLocalCount);
                            XML.Running.Current_OBJECT.restart(curTempVar);
                        }
                    }
                    // On success, the first spline sets validSplinesAlreadyThere. The slot is
                    // stored with fromValuesToObject before its globalIndex is used to merge the
                    // extents, with the scratch slot passed along.
                    if (completed == true)
                    {
                        if (countSplines > 0 && curFile_XML.validSplinesAlreadyThere == false)
                        {
                            curFile_XML.validSplinesAlreadyThere = true;
                        }
                        tempObject[curTempVar].isObject1 = false;
                        tempObject[curTempVar].region = regionLocalCount;
                        tempObject[curTempVar].objectType2 = tempObject[curTempVar].objectType2;
                        Functions.fromValuesToObject(curTempVar, 0);
                        Common.Functions.updateGlobalMaxMinXY(tempObject[curTempVar].globalIndex, curTempVar + 1);
                    }
                }
            }
            catch
            {
                // The title says POLYGON or STRAIGHTS BUNDLE according to the slot's type. Errors
                // are not rethrown, and completed keeps the value it had when the error occurred,
                // which can be true if an element was already written.
                string titleToShow = "There was an error while creating a NEW " + polyType + " in the file " + Common.Start.curFile_Global.fileName;
                string strExtra = "";
                int durationIn_ms = 3000;

                Common.Functions.errorManagement(titleToShow, strExtra, durationIn_ms, true, true);
            }
            return completed;
        }

        /// <summary>
        /// Checks whether a group of arcs could be linked for the definition of an arcs bundle.
        /// </summary>
        private static int newArcPreCheck(int curTempVar)
        {
            // Returns 0 when the arcs should not form a bundle, 1 to start a new bundle, and 2 to
            // add them to the previous bundle. A match with an existing object, or an error
            // outside the per-arc try, gives 0.
            int returned = 0;
            try
            {
                int countCircle = 0;
                int count = 0;
                int ArcCircleCount = 0;
                // storingValues_ARC is given curTempVar + 1 as its scratch slot.
                int tempVar2 = curTempVar;
                // Arcs are numbered from 1, and the do-while examines entry 1 even when
                // arcCircle_count is 0.
                do
                {
                    count = count + 1;
                    // An error on one entry is ignored and the loop moves on to the next entry.
                    try
                    {
                        // Only arcs with a radius above 0 are considered. An arc with an IncAngle
                        // ([5]) of 0 fails; otherwise storingValues_ARC decides. The second arc
                        // that passes returns 1 at once.
                        if (tempObject[curTempVar].arcCircle_vals[count, 3] > 0)
                        {
                            ArcCircleCount = ArcCircleCount + 1;
                            double[] val1 = { 0, tempObject[curTempVar].arcCircle_vals[count, 1],
                                                 tempObject[curTempVar].arcCircle_vals[count, 2],
                                                 tempObject[curTempVar].arcCircle_vals[count, 3],
                                                 tempObject[curTempVar].arcCircle_vals[count, 4],
                                                 tempObject[curTempVar].arcCircle_vals[count, 5] };
                            bool measureOk = true;
                            if (val1[5] == 0)
                            {
                                measureOk = false;
                            }
                            else
                            {
                                measureOk = XML.ObjectsType1.Storing.storingValues_ARC(val1, tempObject[curTempVar].viewType, false, tempVar2 + 1);
                            }
                            if (measureOk == true)
                            {
                                countCircle = countCircle + 1;

                                if (countCircle >= 2)
                                {
                                    returned = 1;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                } while (count < tempObject[curTempVar].arcCircle_count);
                // Exactly one arc passed. If it is the only arc with a radius, the result is 1. If
                // there are two or more such arcs, the result is 2, but only when a previous
                // bundle exists (arcsBundleLastMachineVals[1] is not 0). Example: with three arcs,
                // one passing and a previous region 12, the result is 2; the same case without a
                // previous bundle gives 0.
                if (countCircle == 1)
                {
                    if (ArcCircleCount == 1)
                    {
                        returned = 1;
                    }
                    else if (curFile_XML.arcsBundleLastMachineVals[1] != 0)
                    {
                        if (ArcCircleCount >= 2)
                        {
                            returned = 2;
                        }
                    }
                }
                else if (countCircle == 0)
                {
                    if (tempObject[curTempVar].arcSpline_count == 0)
                    {
                        if (tempObject[curTempVar].arcStraight_count >= 5)
                        {
                            if (tempObject[curTempVar].arcCircle_count <= 3)
                            {
                                returned = 1;
                            }
                        }
                    }
                }
                // This duplicate test is looser than the one in newPolygonLike (0.75 and 4 instead
                // of 0.9 and 3). As there, a match with a near-zero height can take the new
                // heights. Any match returns 0, overriding the result computed so far.
                int curTempVar2 = curTempVar + 1;
                curFile_XML.arcsBundlePrevSimilar = 0;
                int similarIndex = XML.ObjectImprovements.Functions.isObject2Repeated(curTempVar, tempObject[curTempVar].objectType2, 0.75, 4, curTempVar2);
                if (similarIndex > 0)
                {
                    Functions.fromObjectToValues(similarIndex, false, curTempVar2);
                    double val1 = System.Math.Abs(tempObject[curTempVar2].absHeight + tempObject[curTempVar2].relHeight);
                    double val2 = System.Math.Abs(tempObject[curTempVar].absHeight + tempObject[curTempVar].relHeight);
                    if (Common.Functions.comparingSimilarVals(val1, 0, 0.99)
                        && val2 > 0)
                    {
                        Common.Functions.modifyXMLHeight(
                            tempObject[curTempVar2].region, tempObject[curTempVar].absHeight, tempObject[curTempVar].relHeight, true, Common.Variables.viewType.undefined);
                    }
                    return 0;
                }
            }
            catch
            {
                // Any error outside the per-arc try gives 0.
                returned = 0;
            }
            return returned;
        }

        /// <summary>
        /// rightType 1 builds a new bundle in the region from newMachine, and rightType 2 reuses
        /// the previous bundle's region and contour. checkPrevious false forces the new-bundle path
        /// and skips the checks in newArc2. intTemp is newMachine's result.
        /// </summary>
        private static bool newArc(int[] intTemp, int rightType, int curTempVar, int tempVar, bool checkPrevious)
        {
            // State from any earlier bundle is cleared: the last-values text, and rightArc, which
            // is set again only for a new bundle.
            curFile_XML.arcsBundleTempVarUsed = curTempVar;
            curFile_XML.arcsBundleLastVals = "";
            Common.Start.tempArcs_STEP.rightArc = false;
            bool completed = false;
            int[] validElements = Functions.validElementsInObject2(curTempVar, Common.Variables.XMLObjectType2.arcsbundle);
            try
            {
                int machineIDRegion = intTemp[1];
                int machineIDContour = intTemp[2];
                int machineRegionParent = intTemp[3];
                if (rightType == 2 && checkPrevious != false)
                {
                    // Attaching is refused when the splines reach 1.5 times the straights plus
                    // arcs. With 2 straights and 1 arc the limit is 4.5, so 5 splines return false
                    // and 4 go on.
                    if (validElements[2] >= (1.5 * (validElements[1] + validElements[3])))
                    {
                        return false;
                    }
                    // The previous bundle's region, contour, parent and object index replace the
                    // ones just made, so the region newMachine created for this call gets no arcs.
                    // rightArc2 marks the attach.
                    machineIDRegion = curFile_XML.arcsBundleLastMachineVals[1];
                    machineIDContour = curFile_XML.arcsBundleLastMachineVals[2];
                    machineRegionParent = curFile_XML.arcsBundleLastMachineVals[3];
                    curFile_XML.arcsBundleLastIndex = curFile_XML.arcsBundleLastMachineVals[4];
                    Common.Start.tempArcs_STEP.rightArc2 = true;
                }
                else
                {
                    // New bundle: the count rises, its region is recorded at the new count, and
                    // the slot is stored with fromValuesToObject. object2Count after that store
                    // becomes the index a later attach reuses.
                    curFile_XML.arcsBundleLastIndex = 0;
                    //Storing arcs bundle.
                    curFile_XML.arcsBundleAllDone = false;
                    curFile_XML.arcsBundleCount = curFile_XML.arcsBundleCount + 1;
                    curFile_XML.arcsBundleRegion[curFile_XML.arcsBundleCount] = machineIDRegion;
                    tempObject[curTempVar].isObject1 = false;
                    tempObject[curTempVar].region = machineIDRegion;
                    tempObject[curTempVar].objectType2 = Common.Variables.XMLObjectType2.arcsbundle;
                    Functions.fromValuesToObject(curTempVar, 0);

                    curFile_XML.arcsBundleLastMachineVals[4] = curFile_XML.object2Count;
                    Common.Start.tempArcs_STEP.rightArc = true;
                }
                // arcCurRegionID and arcCurContourID tell newStraightArc and newSplineArc where to
                // add. arcsBundleLastMachineVals[1..3] keep the same values for a later rightType
                // 2 call.
                curFile_XML.arcCurRegionID = machineIDRegion;
                curFile_XML.arcCurContourID = machineIDContour;
                curFile_XML.arcsBundleLastMachineVals[1] = machineIDRegion;
                curFile_XML.arcsBundleLastMachineVals[2] = machineIDContour;
                curFile_XML.arcsBundleLastMachineVals[3] = machineRegionParent;
                completed = newArc2(machineIDRegion, machineIDContour, checkPrevious, curTempVar);
                // In the front view, a bundle with exactly four valid straights leaves
                // curItem_Global marked as an arcs bundle with an undefined type 1.
                if (Common.Start.curItem_Global.viewType == Common.Variables.viewType.front)
                {
                    if (validElements[1] == 4)
                    {
                        Common.Start.curItem_Global.XMLObjectType1 = Common.Variables.XMLObjectType1.undefined;
                        Common.Start.curItem_Global.XMLObjectType2 = Common.Variables.XMLObjectType2.arcsbundle;
                    }
                }
                // Post checks run only for a completed, non-forced bundle, using the counts taken
                // before newArc2 removed any arcs.
                if (completed == true)
                {
                    if (checkPrevious == true)
                    {
                        Functions.arcsBundlesPostChecks(validElements, curTempVar, machineIDRegion);
                    }
                }
            }
            catch
            {
                string titleToShow = "There was an error while creating a NEW ARC in the file " + Common.Start.curFile_Global.fileName;
                string strExtra = "";
                int durationIn_ms = 3000;

                Common.Functions.errorManagement(titleToShow, strExtra, durationIn_ms, true, true);
            }
            return completed;
        }
        public static bool newArc2(int regionLocalCount, int contourLocalCount, bool checkPrevious, int curTempVar)
        {
            // Adds each acceptable arc of the slot to the contour and returns true if at least one
            // was added. Arcs judged useless are removed first, and maxArcsInBundle keeps the
            // largest arc count seen so far.
            bool completed = false;
            string thisType = "Arc";
            int count = 0;
            Functions.removingUselessArcs(curTempVar);
            var values = Functions.validElementsInObject2(curTempVar, Common.Variables.XMLObjectType2.arcsbundle);
            if (values[3] > curFile_XML.maxArcsInBundle)
            {
                curFile_XML.maxArcsInBundle = values[3];
            }
            // The view type is converted once and stored with every recorded arc.
            double viewTypeAsDouble = Common.Functions.fromViewTypeToDouble(tempObject[curTempVar].viewType);
            count = 0;
            do
            {
                count = count + 1;
                // An error on one arc is reported, and the loop continues with the next arc.
                try
                {
                    // Only arcs with a radius above 0 count. When checkPrevious is set,
                    // storingValues_ARC (with scratch curTempVar + 1) must accept the arc. In
                    // every case IncAngle must be non-zero, and neither StartAngle nor IncAngle
                    // may be NaN.
                    if (tempObject[curTempVar].arcCircle_vals[count, 3] > 0)
                    {
                        bool measureOk = true;
                        if (checkPrevious == true)
                        {
                            var val1 = new double[] { 0, tempObject[curTempVar].arcCircle_vals[count, 1],
                                                        tempObject[curTempVar].arcCircle_vals[count, 2],
                                                        tempObject[curTempVar].arcCircle_vals[count, 3],
                                                        tempObject[curTempVar].arcCircle_vals[count, 4],
                                                        tempObject[curTempVar].arcCircle_vals[count, 5] };
                            measureOk = XML.ObjectsType1.Storing.storingValues_ARC(val1, tempObject[curTempVar].viewType, true, curTempVar + 1);
                        }
                        if (measureOk && tempObject[curTempVar].arcCircle_vals[count, 5] != 0
                            && System.Double.IsNaN(tempObject[curTempVar].arcCircle_vals[count, 4]) == false
                             && System.Double.IsNaN(tempObject[curTempVar].arcCircle_vals[count, 5]) == false)
                        {
                            // circlesInArcsBundle records up to 1999 arcs. Columns 1 to 3 hold the
                            // Center values and radius, column 0 the object2Count, column 4 the
                            // arc's index in the slot, and column 5 the view type. Beyond that
                            // limit, arcs are still written to the tree but not recorded.
                            if (curFile_XML.circlesInArcsBundleCount < 1999)
                            {
                                curFile_XML.circlesInArcsBundleCount = curFile_XML.circlesInArcsBundleCount + 1;
                                int e = 0;
                                do
                                {
                                    e = e + 1;
                                    curFile_XML.circlesInArcsBundle[curFile_XML.circlesInArcsBundleCount, e] = tempObject[curTempVar].arcCircle_vals[count, e];
                                } while (e < 3);
                                curFile_XML.circlesInArcsBundle[curFile_XML.circlesInArcsBundleCount, 0] = curFile_XML.object2Count;
                                curFile_XML.circlesInArcsBundle[curFile_XML.circlesInArcsBundleCount, 4] = count;
                                curFile_XML.circlesInArcsBundle[curFile_XML.circlesInArcsBundleCount, 5] = viewTypeAsDouble;
                            }
                            completed = true;
                            // Each arc becomes the next contour child, named Arc plus the new
                            // globalCount, with Center, Radius, StartAngle and IncAngle
                            // attributes.
                            curFile_XML.totItemsContour[contourLocalCount] = curFile_XML.totItemsContour[contourLocalCount] + 1;
                            curFile_XML.children[contourLocalCount, curFile_XML.totItemsContour[contourLocalCount], 0] = thisType;
                            curFile_XML.globalCount = curFile_XML.globalCount + 1;
                            curFile_XML.children[contourLocalCount, curFile_XML.totItemsContour[contourLocalCount], 1] = thisType + curFile_XML.globalCount;
                            curFile_XML.globalName[curFile_XML.globalCount] = thisType + curFile_XML.globalCount;
                            curFile_XML.attributes[curFile_XML.globalCount, 1, 0] = "Center";
                            curFile_XML.attributes[curFile_XML.globalCount, 1, 1] = Common.Functions.convertDoubleToString(tempObject[curTempVar].arcCircle_vals[count, 1])
                                + "," + Common.Functions.convertDoubleToString(tempObject[curTempVar].arcCircle_vals[count, 2]);
                            curFile_XML.attributes[curFile_XML.globalCount, 2, 0] = "Radius";
                            curFile_XML.attributes[curFile_XML.globalCount, 2, 1] = Common.Functions.convertDoubleToString(tempObject[curTempVar].arcCircle_vals[count, 3]);
                            curFile_XML.attributes[curFile_XML.globalCount, 3, 0] = "StartAngle";
                            curFile_XML.attributes[curFile_XML.globalCount, 3, 1] = Common.Functions.convertDoubleToString(tempObject[curTempVar].arcCircle_vals[count, 4]);
                            curFile_XML.attributes[curFile_XML.globalCount, 4, 0] = "IncAngle";
                            curFile_XML.attributes[curFile_XML.globalCount, 4, 1] = Common.Functions.convertDoubleToString(tempObject[curTempVar].arcCircle_vals[count, 5]);
                            curFile_XML.attributes[regionLocalCount, 1, 0] = "BaseHeight";
                            curFile_XML.attributes[regionLocalCount, 1, 1] = Common.Functions.convertDoubleToString(tempObject[curTempVar].absHeight);
                            curFile_XML.attributes[regionLocalCount, 2, 0] = "RelHeight";
                            curFile_XML.attributes[regionLocalCount, 2, 1] = Common.Functions.convertDoubleToString(tempObject[curTempVar].relHeight);
                            curFile_XML.attributes[regionLocalCount, 3, 0] = "WallAngle";
                            curFile_XML.attributes[regionLocalCount, 3, 1] = "90";
                        }
                        else
                        {
                            // A rejected arc has its radius set to 0, so later loops that only
                            // take radii above 0, such as the one in furtherNewArcActions, skip
                            // it.
                            tempObject[curTempVar].arcCircle_vals[count, 3] = 0;
                        }
                    }
                }
                catch
                {
                    string titleToShow = "There was an error while creating a NEW ARC in the file " + Common.Start.curFile_Global.fileName;
                    string strExtra = "";
                    int durationIn_ms = 3000;

                    Common.Functions.errorManagement(titleToShow, strExtra, durationIn_ms, true, true);
                }
            } while (count < tempObject[curTempVar].arcCircle_count);
            return completed;
        }

        public static void newStraightArc(bool checkPrevious, int tempVar2, bool doItNoMatterWhat)
        {
            // Adds the straights of the bundle slot named by arcsBundleTempVarUsed to the contour
            // in arcCurContourID, and sets allStraightsWrong when none is added. tempVar2 is the
            // scratch slot for the checks and is not used when doItNoMatterWhat is true.
            Common.Start.tempArcs_STEP.allStraightsWrong = false;
            int regionLocalCount = Main.curFile_XML.arcCurRegionID;
            int contourLocalCount = Main.curFile_XML.arcCurContourID;
            bool checked2 = false;
            string thisType = "Straight";

            // When not forced, the bundle may be reworked first. That can delete the region and
            // rebuild the bundle in a new one, so the region and contour IDs are read again
            // afterwards.
            if (doItNoMatterWhat == false)
            {
                straightsEditingArcsBundles(regionLocalCount);
                regionLocalCount = Main.curFile_XML.arcCurRegionID;
                contourLocalCount = Main.curFile_XML.arcCurContourID;
            }
            // Straights are numbered from 1. An invalid one is skipped, and a valid one whose
            // first point is null ends the loop.
            if (tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_count > 0)
            {
                tempObject[Main.curFile_XML.arcsBundleTempVarUsed].straightPoints = 2;
                int index = 0;
                do
                {
                    index = index + 1;
                    string[] curStraight = { "", tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 1], tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 2] };
                    if (Common.Calcs.Straights.straightIsValid(curStraight))
                    {
                        try
                        {
                            if (tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 1] != null)
                            {
                                var val1 = new string[] { "", tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 1],
                                                              tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 2] };
                                double[] maxMin = { -1111, -1111, 0 };
                                bool measuresOk = true;
                                if (doItNoMatterWhat == false)
                                {
                                    // When not forced, storingValues_STRAIGHT must accept the
                                    // straight. It is then compared with every earlier arcs
                                    // bundle, each loaded in turn into tempVar2. It is rejected if
                                    // similar (0.95) to any straight of that bundle, or to the
                                    // first two points of one of its splines when that bundle's
                                    // straightPoints is 2. The loops stop at the first similarity.
                                    measuresOk = XML.ObjectsType1.Storing.storingValues_STRAIGHT(val1, tempObject[Main.curFile_XML.arcsBundleTempVarUsed].viewType, maxMin, tempVar2, false);
                                    if (measuresOk == true && Main.curFile_XML.arcsBundleCount > 0)
                                    {
                                        int e = 0;
                                        do
                                        {
                                            e = e + 1;
                                            Functions.fromObjectToValues(Main.curFile_XML.arcsBundleGlobalIndex[e], false, tempVar2);
                                            if (tempObject[tempVar2].arcStraight_count > 0)
                                            {
                                                int d = 0;
                                                do
                                                {
                                                    d = d + 1;
                                                    measuresOk = (!XML.ObjectsType1.Similarity.twoStraightsAreSimilar(
                                                        new string[] { "", tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 1], tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 2] },
                                                        new string[] { "", tempObject[tempVar2].arcStraight_vals[d, 1], tempObject[tempVar2].arcStraight_vals[d, 2] }, 0.9500));
                                                }
                                                while (measuresOk && (d < tempObject[tempVar2].arcStraight_count));
                                            }
                                            if (tempObject[tempVar2].arcSpline_count > 0 && measuresOk == true)
                                            {
                                                int d = 0;
                                                do
                                                {
                                                    d = d + 1;
                                                    if (tempObject[tempVar2].straightPoints == 2)
                                                    {
                                                        measuresOk = (!XML.ObjectsType1.Similarity.twoStraightsAreSimilar(
                                                            new string[] { "", tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 1], tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 2] },
                                                            new string[] { "", tempObject[tempVar2].arcSpline_vals[d, 1], tempObject[tempVar2].arcSpline_vals[d, 2] }, 0.9500));
                                                        if (measuresOk == false)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                                while (d < tempObject[tempVar2].arcSpline_count);
                                            }
                                        }
                                        while (measuresOk && e < Main.curFile_XML.arcsBundleCount);
                                    }
                                }
                                // An accepted straight becomes the next contour child, named
                                // Straight plus the new globalCount, with P1 and P2. A rejected
                                // straight has both points cleared to null in the slot.
                                if (measuresOk == true)
                                {
                                    if (Common.Calcs.Straights.straightIsValid(val1))
                                    {
                                        checked2 = true;
                                        curFile_XML.totItemsContour[contourLocalCount] = curFile_XML.totItemsContour[contourLocalCount] + 1;
                                        curFile_XML.children[contourLocalCount, curFile_XML.totItemsContour[contourLocalCount], 0] = thisType;
                                        curFile_XML.globalCount = curFile_XML.globalCount + 1;
                                        curFile_XML.children[contourLocalCount, curFile_XML.totItemsContour[contourLocalCount], 1] = thisType + curFile_XML.globalCount;
                                        curFile_XML.globalName[curFile_XML.globalCount] = thisType + curFile_XML.globalCount;
                                        curFile_XML.attributes[curFile_XML.globalCount, 1, 0] = "P1";
                                        curFile_XML.attributes[curFile_XML.globalCount, 1, 1] = tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 1];
                                        curFile_XML.attributes[curFile_XML.globalCount, 2, 0] = "P2";
                                        curFile_XML.attributes[curFile_XML.globalCount, 2, 1] = tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 2];
                                        curFile_XML.attributes[regionLocalCount, 1, 0] = "BaseHeight";
                                        curFile_XML.attributes[regionLocalCount, 1, 1] = Common.Functions.convertDoubleToString(Main.tempObject[Main.curFile_XML.arcsBundleTempVarUsed].absHeight);
                                        curFile_XML.attributes[regionLocalCount, 2, 0] = "RelHeight";
                                        curFile_XML.attributes[regionLocalCount, 2, 1] = Common.Functions.convertDoubleToString(Main.tempObject[Main.curFile_XML.arcsBundleTempVarUsed].relHeight);
                                        curFile_XML.attributes[regionLocalCount, 3, 0] = "WallAngle";
                                        curFile_XML.attributes[regionLocalCount, 3, 1] = "90";
                                    }
                                    else
                                    {
                                        tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 1] = null;
                                        tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 2] = null;
                                    }
                                }
                                else
                                {
                                    tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 1] = null;
                                    tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[index, 2] = null;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        catch
                        {
                            // An error on one straight is reported, and the loop continues with
                            // the next one.
                            string titleToShow = "There was an error while creating a NEW STRAIGHT in the file " + Common.Start.curFile_Global.fileName;
                            string strExtra = "";
                            int durationIn_ms = 3000;

                            Common.Functions.errorManagement(titleToShow, strExtra, durationIn_ms, true, true);
                        }
                    }
                } while (index < tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_count);
            }
            // allStraightsWrong is also set when the slot has no straights at all.
            if (checked2 == false)
            {
                Common.Start.tempArcs_STEP.allStraightsWrong = true;
            }
        }

        /// <summary>
        /// Update straights with information, provided by arcs, in case there are possible changes in the tolerances.
        /// </summary>
        /// <param name="regionLocalCount"></param>
        private static void straightsEditingArcsBundles(int regionLocalCount)
        {
            // Works on the bundle slot from arcsBundleTempVarUsed, with the next slot as scratch.
            int tempVar2 = curFile_XML.arcsBundleTempVarUsed + 1;
            int[] validElements = Functions.validElementsInObject2(curFile_XML.arcsBundleTempVarUsed, Common.Variables.XMLObjectType2.arcsbundle);
            // Only small bundles are reworked. The method returns at once with five or more
            // straights, seven or more elements in all, or three or more arcs. Example: 2
            // straights, 1 spline and 1 arc (4 in all) go on.
            if (validElements[1] >= 5 || validElements[1] + validElements[2] + validElements[3] >= 7 || validElements[3] >= 3)
            {
                return;
            }

            // When at least one bundle exists, repeatedStraights is run on the slot. The rework
            // that follows happens only if this lowered the count of valid straights.
            if (curFile_XML.arcsBundleCount > 0)
            {
                Functions.repeatedStraights(curFile_XML.arcsBundleTempVarUsed, Common.Variables.XMLObjectType2.arcsbundle, curFile_XML.arcsBundleTempVarUsed + 1);
            }

            int[] validElements2 = Functions.validElementsInObject2(curFile_XML.arcsBundleTempVarUsed, Common.Variables.XMLObjectType2.arcsbundle);
            if (validElements2[1] < validElements[1])
            {
                int lastValues = 0;
                // With exactly one arc left, the first arc with a non-zero radius and IncAngle is
                // copied into vals[1..5].
                if (validElements2[3] == 1)
                {
                    double[] vals = new double[10];
                    int i = 0;
                    do
                    {
                        i++;
                        if (tempObject[curFile_XML.arcsBundleTempVarUsed].arcCircle_vals[i, 3] != 0 && tempObject[curFile_XML.arcsBundleTempVarUsed].arcCircle_vals[i, 5] != 0)
                        {
                            int e = 0;
                            do
                            {
                                e++;
                                vals[e] = tempObject[curFile_XML.arcsBundleTempVarUsed].arcCircle_vals[i, e];
                            } while (e < 5);
                            break;
                        }
                    } while (i < tempObject[curFile_XML.arcsBundleTempVarUsed].arcCircle_count);
                    // With a current temp index above 0, that object is loaded into scratch and
                    // given the copied arc as its only arc. Row 3, columns 1 and 2, of
                    // threePointsArc's table are compared with the scratch object's maxMin.
                    // lastValues becomes 1 below [1], 2 above [2], 3 below [3] and 4 above [4]. It
                    // stays 0 when all four tests fail or there is no temp index.
                    if (Common.Start.curItem_Global.curTempIndex > 0)
                    {
                        int forCircle = Common.Start.curItem_Global.curTempIndex;
                        Functions.fromObjectToValues(forCircle, false, tempVar2);
                        tempObject[tempVar2].arcCircle_count = 1;
                        i = 0;
                        do
                        {
                            i++;
                            tempObject[tempVar2].arcCircle_vals[1, i] = vals[i];
                        } while (i < 5);
                        var whichOne = Common.Calcs.Arcs.threePointsArc(tempVar2, 1);
                        if (whichOne[3, 1] < tempObject[tempVar2].maxMin[1])
                        {
                            lastValues = 1;
                        }
                        else if (whichOne[3, 1] > tempObject[tempVar2].maxMin[2])
                        {
                            lastValues = 2;
                        }
                        else if (whichOne[3, 2] < tempObject[tempVar2].maxMin[3])
                        {
                            lastValues = 3;
                        }
                        else if (whichOne[3, 2] > tempObject[tempVar2].maxMin[4])
                        {
                            lastValues = 4;
                        }
                    }
                    // Inside the bounds: with no straights and 1 to 14 splines, each spline that
                    // straightIsValid also accepts is cleared. If no straights or splines remain,
                    // the region is deleted and the slot is rebuilt as a circle from the arc's
                    // Center values and radius, without recomputing heights and without forcing,
                    // and the method returns.
                    if (lastValues == 0)
                    {
                        if (validElements2[1] == 0 && (validElements2[2] > 0 && validElements2[2] < 15))
                        {
                            i = 0;
                            do
                            {
                                i++;
                                var curSplineAsStraight = new string[] { "", tempObject[curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[i, 1], tempObject[curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[i, 2],
                                                                             tempObject[curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[i, 3], tempObject[curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[i, 4]  };
                                if (Common.Calcs.Straights.straightIsValid(curSplineAsStraight))
                                {
                                    tempObject[curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[i, 1] = null;
                                    tempObject[curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[i, 2] = null;
                                    tempObject[curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[i, 3] = null;
                                    tempObject[curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[i, 4] = null;
                                }
                            } while (i < tempObject[curFile_XML.arcsBundleTempVarUsed].arcSpline_count);
                        }
                        validElements2 = Functions.validElementsInObject2(curFile_XML.arcsBundleTempVarUsed, Common.Variables.XMLObjectType2.arcsbundle);
                        if (validElements2[1] + validElements2[2] == 0)
                        {
                            Functions.deleteXMLObject(regionLocalCount);
                            tempObject[curFile_XML.arcsBundleTempVarUsed].coords[1] = vals[1];
                            tempObject[curFile_XML.arcsBundleTempVarUsed].coords[2] = vals[2];
                            tempObject[curFile_XML.arcsBundleTempVarUsed].coords[3] = vals[3];
                            createNewXMLObject(Common.Variables.XMLObjectType2.circle, false, false, curFile_XML.arcsBundleTempVarUsed);
                            return;
                        }
                    }
                }
                // Outside a bound: the temp object is reloaded into scratch. For each of the other
                // three sides, elementInBundleInMaxMinPos lists elements by kind ([k,1]: 1
                // straight, 2 spline, 3 arc) and index ([k,2]), with the count at [0,0]. Each
                // listed element is appended to the bundle slot with 2, 4 or 5 values.
                if (Common.Start.curItem_Global.curTempIndex > 0 && lastValues > 0)
                {
                    int editingWhichOne = Common.Start.curItem_Global.curTempIndex;
                    Functions.fromObjectToValues(editingWhichOne, false, tempVar2);
                    Functions.validElementsInObject2(tempVar2, Common.Variables.XMLObjectType2.arcsbundle);

                    int i = 0;
                    bool flag2 = false;
                    do
                    {
                        i++;
                        if (i != lastValues)
                        {
                            int[,] besidesItem = Functions.elementInBundleInMaxMinPos(tempVar2, i, tempObject[tempVar2].maxMin, false);
                            int itemIndex = 0;
                            do
                            {
                                itemIndex++;
                                if (besidesItem[itemIndex, 1] == 1)
                                {
                                    tempObject[curFile_XML.arcsBundleTempVarUsed].arcStraight_count = tempObject[curFile_XML.arcsBundleTempVarUsed].arcStraight_count + 1;
                                    int e = 0;
                                    do
                                    {
                                        e++;
                                        tempObject[curFile_XML.arcsBundleTempVarUsed].arcStraight_vals[tempObject[curFile_XML.arcsBundleTempVarUsed].arcStraight_count, e] = tempObject[tempVar2].arcStraight_vals[besidesItem[itemIndex, 2], e];
                                    } while (e < 2);
                                }
                                else if (besidesItem[itemIndex, 1] == 2)
                                {
                                    tempObject[curFile_XML.arcsBundleTempVarUsed].arcSpline_count = tempObject[curFile_XML.arcsBundleTempVarUsed].arcSpline_count + 1;
                                    int e = 0;
                                    do
                                    {
                                        e++;
                                        tempObject[curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[tempObject[curFile_XML.arcsBundleTempVarUsed].arcSpline_count, e] = tempObject[tempVar2].arcSpline_vals[besidesItem[itemIndex, 2], e];
                                    } while (e < 4);
                                }
                                else if (besidesItem[itemIndex, 1] == 3)
                                {
                                    flag2 = true;
                                    tempObject[curFile_XML.arcsBundleTempVarUsed].arcCircle_count = tempObject[curFile_XML.arcsBundleTempVarUsed].arcCircle_count + 1;
                                    int e = 0;
                                    do
                                    {
                                        e++;
                                        tempObject[curFile_XML.arcsBundleTempVarUsed].arcCircle_vals[tempObject[curFile_XML.arcsBundleTempVarUsed].arcCircle_count, e] = tempObject[tempVar2].arcCircle_vals[besidesItem[itemIndex, 2], e];
                                    } while (e < 5);
                                }
                            } while (itemIndex < besidesItem[0, 0]);
                        }
                    } while (i < 4);
                    // The bundle's extents are merged with those of the temp object.
                    tempObject[curFile_XML.arcsBundleTempVarUsed].maxMin = Common.Functions.updatingMaxMin(tempObject[tempVar2].maxMin, tempObject[curFile_XML.arcsBundleTempVarUsed].maxMin);
                    // If an arc was added, the region is deleted and the bundle is rebuilt,
                    // forced, in a new region. Added straights and splines alone need no rebuild,
                    // because newStraightArc and newSplineArc go on to add them from the slot.
                    if (flag2)
                    {
                        Functions.deleteXMLObject(regionLocalCount);
                        createNewXMLObject(Common.Variables.XMLObjectType2.arcsbundle, false, true, curFile_XML.arcsBundleTempVarUsed);
                    }
                }
            }
        }

        public static void newSplineArc(bool checkPrevious, int tempVar2, bool doItNoMatterWhat)
        {
            // Adds the splines of the bundle slot to the contour in arcCurContourID and sets
            // allSplinesWrong when none is added; unlike newStraightArc, it does no rework first.
            // When not forced, storingValues_SPLINE must accept each spline, which is then
            // compared (0.95) only with the splines of earlier bundles whose splinePoints is 4.
            Common.Start.tempArcs_STEP.allSplinesWrong = false;
            int regionLocalCount = Main.curFile_XML.arcCurRegionID;
            int contourLocalCount = Main.curFile_XML.arcCurContourID;
            bool checked2 = false;
            string thisType = "Spline";

            if (tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_count > 0)
            {
                tempObject[Main.curFile_XML.arcsBundleTempVarUsed].splinePoints = 4;
                int index = 0;
                do
                {
                    index = index + 1;
                    string[] curSpline = { "", tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 1],
                                               tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 2],
                                               tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 3],
                                               tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 4] };
                    if (Common.Calcs.Splines.splineIsValid(curSpline))
                    {
                        try
                        {
                            // A valid spline whose first point is null has all four points
                            // cleared. A spline rejected by the checks is only left out of the
                            // contour, and its values stay in the slot.
                            if (tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 1] != null)
                            {
                                var val1 = new string[] { "", tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 1],
                                                              tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 2],
                                                              tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 3],
                                                              tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 4] };
                                // maxMin is a fresh local per spline, handed to
                                // storingValues_SPLINE.
                                double[] maxMin = { -1111, -1111, 0 };
                                bool measuresOk = true;
                                if (doItNoMatterWhat == false)
                                {
                                    measuresOk = XML.ObjectsType1.Storing.storingValues_SPLINE(val1, tempObject[Main.curFile_XML.arcsBundleTempVarUsed].viewType, maxMin, tempVar2);
                                    if (measuresOk == true && Main.curFile_XML.arcsBundleCount > 0)
                                    {
                                        int e = 0;
                                        do
                                        {
                                            e = e + 1;
                                            Functions.fromObjectToValues(Main.curFile_XML.arcsBundleGlobalIndex[e], false, tempVar2);
                                            if (tempObject[tempVar2].arcSpline_count > 0)
                                            {
                                                int d = 0;
                                                do
                                                {
                                                    d = d + 1;
                                                    if (tempObject[tempVar2].splinePoints == 4)
                                                    {
                                                        measuresOk = (!XML.ObjectsType1.Similarity.twoSplinesAreSimilar(
                                                            new string[] { "", tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 1], tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 2], tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 3], tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 4] },
                                                            new string[] { "", tempObject[tempVar2].arcSpline_vals[d, 1], tempObject[tempVar2].arcSpline_vals[d, 2], tempObject[tempVar2].arcSpline_vals[d, 3], tempObject[tempVar2].arcSpline_vals[d, 4] }, 0.9500));
                                                        if (measuresOk == false)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                                while (d < tempObject[tempVar2].arcSpline_count);
                                            }
                                        }
                                        while (measuresOk && e < Main.curFile_XML.arcsBundleCount);
                                    }
                                }
                                // An accepted spline becomes the next contour child, named Spline
                                // plus the new globalCount, with P1 to P4.
                                if (measuresOk == true)
                                {
                                    checked2 = true;
                                    curFile_XML.totItemsContour[contourLocalCount] = curFile_XML.totItemsContour[contourLocalCount] + 1;
                                    curFile_XML.children[contourLocalCount, curFile_XML.totItemsContour[contourLocalCount], 0] = thisType;
                                    curFile_XML.globalCount = curFile_XML.globalCount + 1;
                                    curFile_XML.children[contourLocalCount, curFile_XML.totItemsContour[contourLocalCount], 1] = thisType + curFile_XML.globalCount;
                                    curFile_XML.globalName[curFile_XML.globalCount] = thisType + curFile_XML.globalCount;
                                    curFile_XML.attributes[curFile_XML.globalCount, 1, 0] = "P1";
                                    curFile_XML.attributes[curFile_XML.globalCount, 1, 1] = tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 1];
                                    curFile_XML.attributes[curFile_XML.globalCount, 2, 0] = "P2";
                                    curFile_XML.attributes[curFile_XML.globalCount, 2, 1] = tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 2];
                                    curFile_XML.attributes[curFile_XML.globalCount, 3, 0] = "P3";
                                    curFile_XML.attributes[curFile_XML.globalCount, 3, 1] = tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 3];
                                    curFile_XML.attributes[curFile_XML.globalCount, 4, 0] = "P4";
                                    curFile_XML.attributes[curFile_XML.globalCount, 4, 1] = tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 4];
                                    curFile_XML.attributes[regionLocalCount, 1, 0] = "BaseHeight";
                                    curFile_XML.attributes[regionLocalCount, 1, 1] = Common.Functions.convertDoubleToString(Main.tempObject[Main.curFile_XML.arcsBundleTempVarUsed].absHeight);
                                    curFile_XML.attributes[regionLocalCount, 2, 0] = "RelHeight";
                                    curFile_XML.attributes[regionLocalCount, 2, 1] = Common.Functions.convertDoubleToString(Main.tempObject[Main.curFile_XML.arcsBundleTempVarUsed].relHeight);
                                    curFile_XML.attributes[regionLocalCount, 3, 0] = "WallAngle";
                                    curFile_XML.attributes[regionLocalCount, 3, 1] = "90";
                                }
                            }
                            else
                            {
                                tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 1] = null;
                                tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 2] = null;
                                tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 3] = null;
                                tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_vals[index, 4] = null;
                            }
                        }
                        catch
                        {
                            // An error on one spline is reported, and the loop continues with the
                            // next one.
                            string titleToShow = "There was an error while creating a NEW SPLINE in the file " + Common.Start.curFile_Global.fileName;
                            string strExtra = "";
                            int durationIn_ms = 3000;

                            Common.Functions.errorManagement(titleToShow, strExtra, durationIn_ms, true, true);
                        }
                    }
                } while (index < tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_count);
            }
            // allSplinesWrong is also set when the slot has no splines at all.
            if (checked2 == false)
            {
                Common.Start.tempArcs_STEP.allSplinesWrong = true;
            }
        }
        public static void furtherNewArcActions(double[] maxMin, double[] maxMin2)
        {
            // Finishes an arcs bundle after its arcs, straights and splines are in the tree. Does
            // nothing while arcsBundleTempVarUsed is 0, as after a rejected bundle.
            if (curFile_XML.arcsBundleTempVarUsed > 0)
            {
                // Bundles dominated by splines are deleted: at least 10 splines, at most 2 arcs,
                // and splines at least 2.5 times the arcs plus straights. With 2 arcs and 2
                // straights, 12 splines meet both 10 and the limit of 10, so the bundle is
                // deleted; with 3 straights the limit is 12.5 and it stays. These are raw counts,
                // which include entries cleared earlier.
                if (tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_count >= 10
                    && tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcCircle_count <= 2
                    && (tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_count >= 2.5 * (tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcCircle_count + tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_count)))
                {
                    Functions.deleteXMLObject(Main.tempObject[Main.curFile_XML.arcsBundleTempVarUsed].region);
                }
                else
                {
                    // The slot is stored at arcsBundleLastIndex, which is 0 for a new bundle and
                    // the previous object's index after an attach.
                    curFile_XML.arcsBundleAllDone = true;

                    Functions.fromValuesToObject(Main.curFile_XML.arcsBundleTempVarUsed, Main.curFile_XML.arcsBundleLastIndex);
                    int globalIndex = Main.tempObject[Main.curFile_XML.arcsBundleTempVarUsed].globalIndex;
                    string maxMinText = "";
                    // Extents are saved as text, with values [1] to [4] joined by *. maxMin is
                    // stored under the object's globalIndex and maxMin2 under object2Count, and a
                    // null array skips its entry.
                    if (maxMin != null)
                    {
                        maxMinText = Common.Functions.convertDoubleToString(maxMin[1]) + "*";
                        maxMinText = maxMinText + Common.Functions.convertDoubleToString(maxMin[2]) + "*";
                        maxMinText = maxMinText + Common.Functions.convertDoubleToString(maxMin[3]) + "*";
                        maxMinText = maxMinText + Common.Functions.convertDoubleToString(maxMin[4]);
                        curFile_XML.object2MaxMin[globalIndex] = maxMinText;
                    }
                    if (maxMin2 != null)
                    {
                        maxMinText = Common.Functions.convertDoubleToString(maxMin2[1]) + "*";
                        maxMinText = maxMinText + Common.Functions.convertDoubleToString(maxMin2[2]) + "*";
                        maxMinText = maxMinText + Common.Functions.convertDoubleToString(maxMin2[3]) + "*";
                        maxMinText = maxMinText + Common.Functions.convertDoubleToString(maxMin2[4]);
                        curFile_XML.object2MaxMin2[curFile_XML.object2Count] = maxMinText;
                    }

                    Common.Functions.updateGlobalMaxMinXY(tempObject[Main.curFile_XML.arcsBundleTempVarUsed].globalIndex, Main.curFile_XML.arcsBundleTempVarUsed + 1);

                    //Getting all valid circles in a temp surrounding object.
                    int count3 = 0;
                    // Each arc with a radius above 0 is passed to storingValues_CIRCLE as a full
                    // circle with the bundle's heights, using the next slot as scratch. The
                    // do-while examines entry 1 even when there are no arcs.
                    do
                    {
                        count3 = count3 + 1;
                        if (tempObject[curFile_XML.arcsBundleTempVarUsed].arcCircle_vals[count3, 3] > 0)
                        {
                            double[] origVal = { tempObject[Main.curFile_XML.arcsBundleTempVarUsed].absHeight,
                                                 tempObject[Main.curFile_XML.arcsBundleTempVarUsed].relHeight };
                            double[] vals = { 0,
                                              tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcCircle_vals[count3, 1], 
                                              tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcCircle_vals[count3, 2], 
                                              tempObject[Main.curFile_XML.arcsBundleTempVarUsed].arcCircle_vals[count3, 3] };
                            
                            XML.ObjectsType1.Storing.storingValues_CIRCLE(vals, origVal, true, curFile_XML.arcsBundleTempVarUsed + 1, 0);
                        }
                    } while (count3 < tempObject[curFile_XML.arcsBundleTempVarUsed].arcCircle_count);

                    // When the file has circles, the object at object2Count is loaded back into
                    // the bundle slot, replacing its values.
                    if (curFile_XML.circleCount > 0)
                    {
                        Functions.fromObjectToValues(curFile_XML.object2Count, false, curFile_XML.arcsBundleTempVarUsed);
                    }
                    int tempVar2 = curFile_XML.arcsBundleTempVarUsed;
                    int which = 0;
                    // The first arc whose StartAngle equals 310.575738 exactly is passed to
                    // arcsInBundles, and the method returns there; otherwise nothing more happens.
                    do
                    {
                        which = which + 1;
                        double[] valsTemp ={ 0, tempObject[tempVar2].arcCircle_vals[which, 1],
                                                tempObject[tempVar2].arcCircle_vals[which, 2],
                                                tempObject[tempVar2].arcCircle_vals[which, 3],
                                                tempObject[tempVar2].arcCircle_vals[which, 4],
                                                tempObject[tempVar2].arcCircle_vals[which, 5] };
                        if (valsTemp[4] == 310.575738)
                        {
                            Common.Calcs.IncAngles.arcsInBundles(tempVar2, which, 0, 0, true, tempVar2 + 1);
                            return;
                        }
                    } while (which < tempObject[tempVar2].arcCircle_count);
                }
            }
        }


        public static int[] createNewObjectDiffViewType(int curIndex, Common.Variables.viewType targetViewType, string[] targetHeights, bool addNewElements, int tempVar)
        {
            // Loads object curIndex into slot tempVar and switches curItem_Global to
            // targetViewType, with relHeight from targetHeights[1] rounded to six decimals
            // (2.1234567 becomes 2.123457). The slot's absHeight then comes from curItem_Global,
            // which this method does not set.
            int[] intTemp = new int[4];
            Functions.fromObjectToValues(curIndex, false, tempVar);
            Common.Start.curItem_Global.viewType = targetViewType;
            Common.Start.curItem_Global.relHeight = System.Math.Round(Common.Functions.convertToDouble(targetHeights[1]), 6);
            // Only circles are rebuilt: a new object is forced in the target view, and its new
            // region gets the slot's heights through modifyXMLHeight. For other types, intTemp[1]
            // returns whatever lastRegion the last createNewXMLObject left.
            if (tempObject[tempVar].objectType2 == Common.Variables.XMLObjectType2.circle)
            {
                createNewXMLObject(tempObject[tempVar].objectType2, false, true, tempVar);
                Common.Functions.modifyXMLHeight(tempObject[tempVar].region, tempObject[tempVar].absHeight, tempObject[tempVar].relHeight, true, Common.Variables.viewType.undefined);
            }
            intTemp[1] = Common.Start.curItem_Global.lastRegion;
            return intTemp;
        }

        public static void quickObjectCreation(Common.Variables.XMLObjectType2 type2, Common.Variables.viewType viewType, string[] heights1, int curTempVar)
        {
            // Builds a forced object from slot curTempVar in the given view, with heights1[0] as
            // absHeight and heights1[1] as relHeight. For an arcs bundle it runs the whole arc
            // flow: extents first, then straights and splines forced into the contour, then
            // furtherNewArcActions with the slot's maxMin in both places.
            Common.Start.curItem_Global.viewType = viewType;
            Common.Start.curItem_Global.absHeight = Common.Functions.convertToDouble(heights1[0]);
            Common.Start.curItem_Global.relHeight = Common.Functions.convertToDouble(heights1[1]);

            // Read before the object is built, so it keeps the slot's earlier global index for the
            // remapping that follows.
            int globalIndex = tempObject[curTempVar].globalIndex;
            if (type2 == Common.Variables.XMLObjectType2.arcsbundle)
            {
                Common.Functions.updateMaxMinObject2(curTempVar, type2);
            }
            createNewXMLObject(type2, false, true, curTempVar);
            if (curFile_XML.validXMLObjectCreated == true)
            {
                if (type2 == Common.Variables.XMLObjectType2.arcsbundle)
                {
                    if (tempObject[curTempVar].arcStraight_count > 0)
                    {
                        // The slot is passed as its own scratch; with doItNoMatterWhat true, the
                        // scratch is not used.
                        newStraightArc(false, curTempVar, true);
                    }
                    if (tempObject[curTempVar].arcSpline_count > 0)
                    {
                        newSplineArc(false, curTempVar, true);
                    }
                    Main.furtherNewArcActions(tempObject[curTempVar].maxMin, tempObject[curTempVar].maxMin);
                }
                else if (type2 == Common.Variables.XMLObjectType2.straightsbundle || type2 == Common.Variables.XMLObjectType2.polygon)
                {
                    // For STEP input, the first heightsMultiLine entry (counting from 1) that held
                    // the old global index is replaced with object2Count.
                    if (Common.Start.curFile_Global.inputType == Common.Variables.inputType.STEP)
                    {
                        if (STEP.Main.curFile_STEP.heightsMultiLineCount > 0)
                        {
                            if (globalIndex > 0)
                            {
                                int u = 0;
                                do
                                {
                                    u++;
                                    int globalIndex2 = STEP.Main.curFile_STEP.heightsMultiLine[u];
                                    if (globalIndex2 == globalIndex)
                                    {
                                        STEP.Main.curFile_STEP.heightsMultiLine[u] = curFile_XML.object2Count;
                                        break;
                                    }
                                } while (u < STEP.Main.curFile_STEP.heightsMultiLineCount);
                            }
                        }
                    }
                }
            }
        }
    }
}
