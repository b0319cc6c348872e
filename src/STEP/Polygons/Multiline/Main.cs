/*
 * Recognises groups of line segments collected in the shared STEP file state as closed polygons or
 * straight-line bundles, and turns them into XML objects. multiLineAnalysis picks a path from
 * subType and multiLinesNoLines. Four-line groups go through multiLinePreCheck, which tries the
 * four shape subtypes and may compact the buffer, and then through populateTempArrays and the
 * regular-square test. Six-line groups take the non-square path, which needs two consecutive
 * groups. All methods share the multiLines buffer indexed [group, line, endpoint] from 1,
 * multiLinesCount as the current group, multiLineCurSubType, and the scratch object
 * tempObject[tempVar].
 */
using Common;

namespace STEP.Polygons.Multiline
{
    class Main
    {
        // Lines can be closed (4 lines with correct directions) OR lines can come back on themselves (e.g. (35, 25) (75, 25) AND following lines go BACK (75, 25) (35, 25)))
        public static void multiLineAnalysis(int tempVar, int subType)
        {
            // Any exception from the analysis is caught below and reported through errorManagement
            // with the file name, so it does not reach the caller.
            try
            {
                // For subType 1 the line count decides: exactly four lines take the square path,
                // more than four take the six-line path, and fewer than four do nothing on this
                // call.
                if (subType == 1)
                {
                    // normal polygon lines
                    if (STEP.Main.curFile_STEP.multiLinesNoLines == 4)
                    {
                        // we see if this forms a consistent, closed square polygon
                        multiLineBasicAnalysis(tempVar);
                    }
                    else if (STEP.Main.curFile_STEP.multiLinesNoLines > 4)
                    {
                        multiLineNonSquareAnalysis(tempVar);
                    }
                }
                else if (subType == 2)
                {
                    // we see if this forms a contonuous line that ends up in a closed square polygon (sometimes the last lines might end up in slightly different point)
                    //  a good way to detect that is if the end point of the last line lies between the two end points of the first line
                    multiLineAllInOne(tempVar);
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem in multiLineAnalysis in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }

        // On this method we already run all checks for line comparison
        // It's faster and more compact
        static void multiLineAllInOne(int tempVar)
        {
            // if the values are not properly populated, we return
            bool fail = Check.allInOnePreCheck();
            // A false result from allInOnePreCheck rejects the group: the subtype, the group count
            // and the line buffer are all cleared so that the next lines start a fresh collection.
            if (fail == false)
            {
                STEP.Main.curFile_STEP.multiLineCurSubType = 0;
                STEP.Main.curFile_STEP.multiLinesCount = 0;
                STEP.Main.curFile_STEP.multiLines = null;
                return;
            }

            // we populate the tempArrays
            Populate.populateTempArrays_allInOne(tempVar);

            // The current item's types are set before heights_viewType is called, and the heights
            // and view type used below are read from that same item afterwards.
            Common.Start.curItem_Global.XMLObjectType1 = Common.Variables.XMLObjectType1.undefined;
            Common.Start.curItem_Global.XMLObjectType2 = Common.Variables.XMLObjectType2.polygon;

            XML.Heights.heights_viewType();

            // straights is read from the scratch object once it has been populated, and is paired
            // with the item's absolute and relative heights passed as a two-element array.
            string[,] straights = XML.XMLObjects.Main.tempObject[tempVar].straights;
            double[] absRelHeight = new double[] { Common.Start.curItem_Global.absHeight, Common.Start.curItem_Global.relHeight };

            // tempVar + 1 is passed as the last argument, and the XML object is created from
            // tempObject[tempVar] only when storingValues_POLYGON reports success.
            bool done = STEP.Polygons.Functions.storingValues_POLYGON(straights, absRelHeight, Common.Start.curItem_Global.viewType, true, false, tempVar + 1);

            if (done)
            {
                XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
            }
        }

        /// <summary>
        /// Gives a rejected four-line group one more chance: if group 1's four lines form a regular
        /// square, they are emitted as a straights bundle and the new object index is recorded in
        /// heightsMultiLine. It reads multiLines[1, ...], so it must run while the buffer and count
        /// are still intact.
        /// </summary>
        static void multiLineAllInOne2(int tempVar)
        {
            // Nothing is done once nine heights entries exist, or when the item is seen from the
            // top or the bottom.
            if (STEP.Main.curFile_STEP.heightsMultiLineCount >= 9 || Common.Start.curItem_Global.viewType == Common.Variables.viewType.top || Common.Start.curItem_Global.viewType == Common.Variables.viewType.bottom)
            {
                return;
            }

            // Only a single collected group of exactly four lines qualifies.
            if (STEP.Main.curFile_STEP.multiLinesNoLines == 4 && STEP.Main.curFile_STEP.multiLinesCount == 1)
            {
                XML.Running.Current_OBJECT.restart(tempVar);
                int i = 0;
                do
                {
                    i++;
                    XML.XMLObjects.Main.tempObject[tempVar].straights[i, 1] = STEP.Main.curFile_STEP.multiLines[1, i, 1];
                    XML.XMLObjects.Main.tempObject[tempVar].straights[i, 2] = STEP.Main.curFile_STEP.multiLines[1, i, 2];
                }
                while (i < 4);
                XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;
                if (Common.Calcs.Polygons.isPolygonRegularSquare(tempVar))
                {
                    XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.straightsbundle, false, false, tempVar);
                    // The counter is incremented before the store, so entries start at index 1; a
                    // count of 8 passes the guard above, stores at index 9, and later calls then
                    // return early.
                    STEP.Main.curFile_STEP.heightsMultiLineCount = STEP.Main.curFile_STEP.heightsMultiLineCount + 1;
                    STEP.Main.curFile_STEP.heightsMultiLine[STEP.Main.curFile_STEP.heightsMultiLineCount] = XML.XMLObjects.Main.curFile_XML.object2Count;
                }
            }
        }

        
        /// <summary>
        /// Four-line path: validates the current group through multiLinePreCheck, fills the scratch
        /// object for the detected subtype, requires a regular square and stores the result as a
        /// polygon.
        /// </summary>
        static void multiLineBasicAnalysis(int tempVar)
        {
            // if the values are not properly populated, we return
            bool fail = multiLinePreCheck();
            // On rejection, multiLineAllInOne2 runs before the subtype, count and buffer are
            // cleared. In the other order multiLinesCount would already be 0, and its count == 1
            // condition could never hold.
            if (fail == false)
            {
                // multiLineAllInOne is a double / fallback validation for multiLineBasicAnalysis - runs similar but simplified checks
                multiLineAllInOne2(tempVar);

                STEP.Main.curFile_STEP.multiLineCurSubType = 0;
                STEP.Main.curFile_STEP.multiLinesCount = 0;
                STEP.Main.curFile_STEP.multiLines = null;
                return;
            }

            // populate the tempArrays
            if (populateTempArrays(STEP.Main.curFile_STEP.multiLineCurSubType, tempVar) == false)
            {
                // A group that fails to populate or is not a regular square is left in the buffer
                // unchanged; nothing is reset on this path.
                return;
            }

            Common.Start.curItem_Global.XMLObjectType1 = Common.Variables.XMLObjectType1.undefined;
            Common.Start.curItem_Global.XMLObjectType2 = Common.Variables.XMLObjectType2.polygon;

            XML.Heights.heights_viewType();

            string[,] straights = XML.XMLObjects.Main.tempObject[tempVar].straights;
            double[] absRelHeight = new double[] { Common.Start.curItem_Global.absHeight, Common.Start.curItem_Global.relHeight };

            // Same storing sequence as in multiLineAllInOne, here driven by the scratch object
            // filled for the detected subtype.
            bool done = STEP.Polygons.Functions.storingValues_POLYGON(straights, absRelHeight, Common.Start.curItem_Global.viewType, true, false, tempVar + 1);

            if (done)
            {
                XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.polygon, false, false, tempVar);
            }
        }

        /// <summary>
        /// Returns true when the current group is complete and matches one of the four subtypes.
        /// The current subtype is tried first. Next come the other subtypes, each with an in-depth
        /// check of earlier groups. Last, each subtype is tried on this group alone; a match there
        /// moves the group to slot 1 so that collection restarts from it. Exceptions are reported
        /// through errorManagement.
        /// </summary>
        static bool multiLinePreCheck()
        {
            bool done = false;

            try
            {
                // error checking -- if any element is not populated, we return
                int i = 0;
                int j;
                do
                {
                    i++;
                    j = 0;
                    do
                    {
                        j++;
                        if (STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, i, j] == null)
                        {
                            return false;
                        }
                    }
                    while (j < 2);
                }
                while (i < (STEP.Main.curFile_STEP.multiLines.GetLength(1) - 1));

                // pre-check for the current subType
                int tempSubType = STEP.Main.curFile_STEP.multiLineCurSubType;
                // A subtype already recorded for earlier groups is retried first, so consecutive
                // groups keep the same interpretation when it still fits.
                if (tempSubType != 0)
                {
                    done = multiLinePreCheck_subType(tempSubType, true);
                }

                // Subtypes are numbered 1 to 4. This pass skips the one just tried and stops at
                // the first subtype that passes, including its check of earlier groups.
                int maxMultiLinesSubType = 4;
                if (done == false)
                {
                    i = 0;
                    do
                    {
                        i++;
                        if (i != tempSubType)
                        {
                            done = multiLinePreCheck_subType(i, true);
                            if (done)
                            {
                                break;
                            }
                        }
                    }
                    while (i < maxMultiLinesSubType);
                }

                // Shallow pass: each subtype is checked against this group only. A match here
                // means this group fits while the earlier groups did not, so the earlier groups
                // are dropped.
                if (done == false)
                {
                    i = 0;
                    do
                    {
                        i++;
                        done = multiLinePreCheck_subType(i, false);
                    }
                    while (done == false && i < maxMultiLinesSubType);

                    if (done)
                    {
                        // Must run before the count is set to 1, because repopulateMultiLineArray
                        // copies from the group at the current multiLinesCount.
                        repopulateMultiLineArray();
                        STEP.Main.curFile_STEP.multiLinesCount = 1;
                    }
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem in multiLinePreCheck in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }

            return done;
        }

        /// <summary>
        /// Six-line path. The first group is only validated with nonSquareCheck and then kept. The
        /// second group's sixth line must share an endpoint with the first group's sixth line, and
        /// the two lines are then turned into three straights that close a triangle stored as a
        /// straights bundle. A failed check resets multiLinesCount to 0, and line counts other than
        /// six are ignored.
        /// </summary>
        static void multiLineNonSquareAnalysis(int tempVar)
        {
            bool run = true;
            if (STEP.Main.curFile_STEP.multiLinesNoLines == 6)
            {
                double[] point1 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 6, 1]);
                double[] point2 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 6, 2]);

                // With one group, a passing check keeps the group and waits for the next one,
                // while a failing check drops the count to 0.
                if (STEP.Main.curFile_STEP.multiLinesCount == 1)
                {
                    run = nonSquareCheck(point1, point2, STEP.Main.curFile_STEP.multiLinesCount);
                    if (run == false)
                    {
                        STEP.Main.curFile_STEP.multiLinesCount = 0;
                        return;
                    }
                }
                else if (STEP.Main.curFile_STEP.multiLinesCount == 2)
                {
                    // we compare the last 2 points
                    double[] compPoint1 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount - 1, 6, 1]);
                    double[] compPoint2 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount - 1, 6, 2]);
                    // newPoint becomes the end of the previous sixth line that was not matched,
                    // which is the third corner. Example: the current line runs (20,20) to (60,20)
                    // and the previous one (60,20) to (60,50); point1 matches neither previous
                    // end, point2 matches compPoint1, so newPoint is (60,50).
                    double[] newPoint = null;
                    run = false;

                    // i1 vs c1 AND i2 vs c2
                    if (Common.Functions.comparingSimilarVals(point1[1], compPoint1[1], 0.99) && Common.Functions.comparingSimilarVals(point1[2], compPoint1[2], 0.99))
                    {
                        run = true;
                        newPoint = compPoint2;
                    }
                    // i1 vs c2 AND i2 vs c1
                    else if (Common.Functions.comparingSimilarVals(point1[1], compPoint2[1], 0.99) && Common.Functions.comparingSimilarVals(point1[2], compPoint2[2], 0.99))
                    {
                        run = true;
                        newPoint = compPoint1;
                    }
                    // j1 vs c1 AND j2 vs c2
                    else if (Common.Functions.comparingSimilarVals(point2[1], compPoint1[1], 0.99) && Common.Functions.comparingSimilarVals(point2[2], compPoint1[2], 0.99))
                    {
                        run = true;
                        newPoint = compPoint2;
                    }
                    // j1 vs c2 AND j2 vs c1
                    else if (Common.Functions.comparingSimilarVals(point2[1], compPoint2[1], 0.99) && Common.Functions.comparingSimilarVals(point2[2], compPoint2[2], 0.99))
                    {
                        run = true;
                        newPoint = compPoint1;
                    }

                    // Without a shared endpoint the two groups are not joined, and the count drops
                    // to 0.
                    if (run == false)
                    {
                        STEP.Main.curFile_STEP.multiLinesCount = 0;
                        return;
                    }

                    // The current group must also pass the six-line layout check before anything
                    // is built.
                    run = nonSquareCheck(point1, point2, STEP.Main.curFile_STEP.multiLinesCount);
                    if (run)
                    {
                        // reset the object
                        XML.Running.Current_OBJECT.restart(tempVar);

                        // The scratch object is rebuilt as a straights bundle that carries the
                        // current item's heights and view type.
                        XML.XMLObjects.Main.tempObject[tempVar].objectType2 = Common.Variables.XMLObjectType2.straightsbundle;
                        XML.XMLObjects.Main.tempObject[tempVar].absHeight = Common.Start.curItem_Global.absHeight;
                        XML.XMLObjects.Main.tempObject[tempVar].relHeight = Common.Start.curItem_Global.relHeight;
                        XML.XMLObjects.Main.tempObject[tempVar].viewType = Common.Start.curItem_Global.viewType;

                        // Three straights are appended: point1 to point2, point2 to newPoint, and
                        // newPoint back to point1. tempVal keeps point1's string and tempVal2
                        // keeps the last end written, so each straight starts where the previous
                        // one ended. In the example this gives (20,20)-(60,20), (60,20)-(60,50)
                        // and (60,50)-(20,20).
                        XML.XMLObjects.Main.tempObject[tempVar].straightsCount = XML.XMLObjects.Main.tempObject[tempVar].straightsCount + 1;
                        XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 1] = Common.Functions.convertDoubleToString(point1[1]) + "," + Common.Functions.convertDoubleToString(point1[2]);
                        string tempVal = XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 1];
                        XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 2] = Common.Functions.convertDoubleToString(point2[1]) + "," + Common.Functions.convertDoubleToString(point2[2]);
                        string tempVal2 = XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 2];

                        XML.XMLObjects.Main.tempObject[tempVar].straightsCount = XML.XMLObjects.Main.tempObject[tempVar].straightsCount + 1;
                        XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 1] = tempVal2;
                        XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 2] = Common.Functions.convertDoubleToString(newPoint[1]) + "," + Common.Functions.convertDoubleToString(newPoint[2]);
                        tempVal2 = XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 2];

                        XML.XMLObjects.Main.tempObject[tempVar].straightsCount = XML.XMLObjects.Main.tempObject[tempVar].straightsCount + 1;
                        XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 1] = tempVal2;
                        XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 2] = tempVal;

                        // normally this should return always true, since we are not changing to relative coordinates
                        // the previous checks should have eliminated all false cases
                        run = Common.Calcs.StraightsBundles.isValidStraightsBundleShape(tempVar);
                        // Only a shape accepted by isValidStraightsBundleShape becomes an XML
                        // object; the count is not reset on either outcome.
                        if (run)
                        {
                            XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.straightsbundle, false, false, tempVar);
                        }
                    }
                }
            }
        }

        static bool nonSquareCheck(double[] point1, double[] point2, int curCount)
        {
            bool run = true;
            if (STEP.Main.curFile_STEP.multiLinesNoLines == 6)
            {
                int i = 0;
                do
                {
                    i++;

                    double[] point5 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[curCount, i, 1]);
                    double[] point6 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[curCount, i, 2]);

                    // 1st & 2nd line
                    if (i < 3)
                    {
                        // i1 vs o1, i2 vs o1
                        if (Common.Functions.comparingSimilarVals(point5[1], point1[1], 0.99) && Common.Functions.comparingSimilarVals(point6[1], point1[1], 0.99))
                        {
                            // j1 vs o2, j2 vs o2
                            if (Common.Functions.comparingSimilarVals(point5[2], point1[2], 0.99) && Common.Functions.comparingSimilarVals(point6[2], point1[2], 0.99))
                            {
                            }
                            else
                            {
                                run = false;
                                break;
                            }
                        }
                        else
                        {
                            run = false;
                            break;
                        }
                    }
                    // 3rd line
                    else if (i == 3)
                    {
                        // i1 vs o1, j1 vs o2
                        if (Common.Functions.comparingSimilarVals(point5[1], point1[1], 0.99) && Common.Functions.comparingSimilarVals(point5[2], point1[2], 0.99))
                        {
                            // i2 vs c1, j2 vs c2
                            if (Common.Functions.comparingSimilarVals(point6[1], point2[1], 0.99) && Common.Functions.comparingSimilarVals(point6[2], point2[2], 0.99))
                            {
                            }
                            else
                            {
                                run = false;
                                break;
                            }
                        }
                        else
                        {
                            run = false;
                            break;
                        }
                    }
                    // 4th line
                    else
                    {
                        // i1 vs c2, j1 vs c2
                        if (Common.Functions.comparingSimilarVals(point5[1], point2[1], 0.99) && Common.Functions.comparingSimilarVals(point6[1], point2[1], 0.99))
                        {
                            // i2 vs c2, j2 vs c2
                            if (Common.Functions.comparingSimilarVals(point5[2], point2[2], 0.99) && Common.Functions.comparingSimilarVals(point6[2], point2[2], 0.99))
                            {
                            }
                            else
                            {
                                run = false;
                                break;
                            }
                        }
                        else
                        {
                            run = false;
                            break;
                        }
                    }
                }
                while (i < STEP.Main.curFile_STEP.multiLinesNoLines - 1);
            }

            return run;
        }

        
        /// <summary>
        /// Runs the Check test for the given subtype on the current group. On success it sets
        /// multiLinesNoLines to 4. If inDepthCheck is set and the subtype differs from the current
        /// one, earlier groups must also pass through checkAllLinesOK. A final pass records the
        /// subtype as current. A subType outside 1 to 4 changes nothing and returns true, because
        /// done starts as true.
        /// </summary>
        static bool multiLinePreCheck_subType(int subType, bool inDepthCheck)
        {
            bool done = true;

            try
            {
                // The four branches differ only in which Check method they call and which subtype
                // number they record.
                if (subType == 1)
                {
                    // normal polygon
                    done = Check.multiLinePreCheck_subType1();
                    if (done)
                    {
                        STEP.Main.curFile_STEP.multiLinesNoLines = 4;
                        // Earlier groups are not rechecked when this subtype is already current.
                        // The calls from checkAllLinesOK pass false, which stops the recursion.
                        if (STEP.Main.curFile_STEP.multiLineCurSubType != 1)
                        {
                            if (inDepthCheck)
                            {
                                done = checkAllLinesOK(1);
                            }
                        }
                    }
                    if (done)
                    {
                        STEP.Main.curFile_STEP.multiLineCurSubType = 1;
                    }
                }
                else if (subType == 2)
                {
                    // lines double back on themselves (edge case for subType == 1)
                    done = Check.multiLinePreCheck_subType2();
                    if (done)
                    {
                        STEP.Main.curFile_STEP.multiLinesNoLines = 4;
                        if (STEP.Main.curFile_STEP.multiLineCurSubType != 2)
                        {
                            if (inDepthCheck)
                            {
                                done = checkAllLinesOK(2);
                            }
                        }
                    }
                    if (done)
                    {
                        STEP.Main.curFile_STEP.multiLineCurSubType = 2;
                    }
                }
                else if (subType == 3)
                {
                    // same rotation center points
                    done = Check.multiLinePreCheck_subType3();
                    if (done)
                    {
                        STEP.Main.curFile_STEP.multiLinesNoLines = 4;
                        if (STEP.Main.curFile_STEP.multiLineCurSubType != 3)
                        {
                            if (inDepthCheck)
                            {
                                done = checkAllLinesOK(3);
                            }
                        }
                    }
                    if (done)
                    {
                        STEP.Main.curFile_STEP.multiLineCurSubType = 3;
                    }
                }
                else if (subType == 4)
                {
                    // reverse rotation center points
                    done = Check.multiLinePreCheck_subType4();
                    if (done)
                    {
                        STEP.Main.curFile_STEP.multiLinesNoLines = 4;
                        if (STEP.Main.curFile_STEP.multiLineCurSubType != 4)
                        {
                            if (inDepthCheck)
                            {
                                done = checkAllLinesOK(4);
                            }
                        }
                    }
                    if (done)
                    {
                        STEP.Main.curFile_STEP.multiLineCurSubType = 4;
                    }
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem in multiLinePreCheck_subType in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }

            return done;
        }

        /// <summary>
        /// Rechecks earlier groups under targetSubType. It points multiLinesCount at each group
        /// from 1 to max - 1 in turn, calls the shallow subtype check, and stops at the first
        /// failure. Example: with three groups, groups 1 and 2 are checked, while group 3 was
        /// already checked by the caller. Afterwards the count is restored and targetSubType is
        /// recorded as current, whatever the result.
        /// </summary>
        static bool checkAllLinesOK(int targetSubType)
        {
            bool done = true;
            int i = 0;
            int max = STEP.Main.curFile_STEP.multiLinesCount;
            // With a single group there are no earlier groups to check, so the result is true.
            if (max > 1)
            {
                do
                {
                    i++;
                    STEP.Main.curFile_STEP.multiLinesCount = i;
                    if (multiLinePreCheck_subType(targetSubType, false) == false)
                    {
                        done = false;
                        break;
                    }
                }
                while (i < max - 1);
            }
            // The count must be restored because the callers go on to read the group at
            // multiLinesCount.
            STEP.Main.curFile_STEP.multiLinesCount = max;
            STEP.Main.curFile_STEP.multiLineCurSubType = targetSubType;

            return done;
        }

        // to be used after multiLinePreCheck has run
        static void repopulateMultiLineArray()
        {
            // Keeps the old buffer, then replaces it with a new array that has group slots 0 to 4,
            // line slots up to multiLinesNoLines, and endpoint slots 1 and 2.
            string[,,] tempMultiLines = STEP.Main.curFile_STEP.multiLines;

            STEP.Main.curFile_STEP.multiLines = new string[5, STEP.Main.curFile_STEP.multiLinesNoLines + 1 , 3];
            // assign first multi-lines array
            int i = 0;
            do
            {
                i++;
                STEP.Main.curFile_STEP.multiLines[1, i, 1] = tempMultiLines[STEP.Main.curFile_STEP.multiLinesCount, i, 1];
                STEP.Main.curFile_STEP.multiLines[1, i, 2] = tempMultiLines[STEP.Main.curFile_STEP.multiLinesCount, i, 2];
            }
            while (i < 4);
        }

        // we populate the values in XML.XMLObjects.tempObject to test if this is indeed polygon
        static bool populateTempArrays(int subType, int tempVar)
        {
            bool done = false;
            try
            {
                // The scratch object is restarted before the subtype-specific routine fills it.
                XML.Running.Current_OBJECT.restart(tempVar);

                // Subtypes 1 and 2 are filled the same way, while 3 and 4 each have their own
                // routine; any other subtype leaves done false.
                if (subType == 1 || subType == 2)
                {
                    done = Populate.populateTempArrays_subType1(tempVar);
                }
                else if (subType == 3)
                {
                    done = Populate.populateTempArrays_subType3(tempVar);
                }
                else if (subType == 4)
                {
                    done = Populate.populateTempArrays_subType4(tempVar);
                }

                // Check all points are equal
                if (done)
                {
                    // The filled points are accepted only if they form a regular square.
                    done = multiLineCheck_Shape(tempVar);
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem in populateTempArrays in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }

            return done;
        }

        /// <summary>
        /// Wraps the regular-square test on the scratch object with error reporting.
        /// </summary>
        static bool multiLineCheck_Shape(int tempVar)
        {
            bool done = true;

            try
            {
                done = Common.Calcs.Polygons.isPolygonRegularSquare(tempVar);
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem in multiLineCheck_Shape in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }

            return done;
        }
    }
}
