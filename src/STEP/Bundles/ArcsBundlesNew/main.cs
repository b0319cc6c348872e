/*
 * Builds arcs bundles from edge loops. Each edge loop string is parsed into one temporary object
 * slot as circles, straights and splines in a 1-based sorted list. For every circle in that list,
 * a neighbour is searched on each side and its cut point with the circle is computed, then the
 * arc's start angle and sweep are derived and recorded in the shared ArcsBundle_variables state.
 * After the pass, a second slot (curTempVar + 1) receives either a bundle of deduplicated arcs
 * with the straights and splines, or, when no arc was recorded, plain circle objects. Aux holds
 * the numbered "provoked inversion" flags that link the cut-point searches to the angle step, and
 * XML.XMLObjects.Main.curFile_XML holds per-file counters that persist between calls.
 */
using System;

namespace STEP.Bundles.ArcsBundlesNew
{
    /// <summary>
    /// Static entry points and helpers for the arcs-bundle pass. All methods share state through
    /// ArcsBundle_variables, Aux and the XML tempObject slots rather than through return values
    /// alone.
    /// </summary>
    class Main
    {
        /// <summary>
        /// Parses every edge-loop string into slot curTempVar and then runs a single arcFromBundles
        /// pass over everything extracted. A null array returns before anything is touched. Entries
        /// that are null, or whose lower-cased text lacks "edge_loop", are skipped. Any exception
        /// in extraction or bundle building is caught and reported through errorManagement with the
        /// current file name, and nothing is rethrown.
        /// </summary>
        public static void arcsBundlesFromArrays(string[] edge_loops, int curTempVar)
        {
            if (edge_loops == null)
            {
                return;
            }
            // Extraction writes into this slot, so an empty slot is restarted first.
            if (XML.XMLObjects.Main.tempObject[curTempVar] == null)
            {
                XML.Running.Current_OBJECT.restart(curTempVar);
            }
            try
            {
                foreach (string edge_loop in edge_loops)
                {
                    // ToLower makes the match case-insensitive, so "EDGE_LOOP" and "Edge_Loop"
                    // both pass.
                    if ((edge_loop != null) && edge_loop.ToLower().Contains("edge_loop"))
                    {
                        Edges.extractInfo_edge_loop(edge_loop, false, curTempVar, false, false);
                    }
                }

                // Runs once after all loops are extracted, so circles from one loop can pair with
                // straights from another.
                arcFromBundles(curTempVar);
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem while building an arcsBundle from arrays in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }

        /// <summary>
        /// Walks the sorted element list of slot curTempVar. At each circle it finds a first and a
        /// last neighbouring element, computes their cut points, and turns them into an arc through
        /// calculateArc. It then builds the result in slot curTempVar + 1. Requires the slot to be
        /// filled already, as arcsBundlesFromArrays does. The shared ArcsBundle_variables state is
        /// reset at the start and destroyed at the end, so results do not carry over between calls.
        /// </summary>
        public static void arcFromBundles(int curTempVar)
        {
            // The next slot is where the bundle or the loose circles are written; curTempVar stays
            // the read-only source.
            int lastTempVar = curTempVar + 1;

            // Marks everything created during this pass as coming from arcFromBundles. It is set
            // back to undefined near the end, unless createArcsBundle reports true, in which case
            // the method returns before that point.
            STEP.Main.curFile_STEP.mainSource = STEP.Running.Current_FILE.generationSource.arcFromBundles;
            XML.XMLObjects.Main.curFile_XML.startObject1Index = 0;
            XML.XMLObjects.Main.curFile_XML.arcCurRegionID = 0;

            Aux.tempLoad(curTempVar, lastTempVar);
            // Length of the 1-based sorted list that every loop below walks. Example: 2 circles, 3
            // straights and 0 splines give 5, so positions 1 to 5 are visited.
            int totObjects1 = XML.XMLObjects.Main.tempObject[curTempVar].circlesCount + XML.XMLObjects.Main.tempObject[curTempVar].straightsCount + XML.XMLObjects.Main.tempObject[curTempVar].splinesCount;
            // The shared arcs state is reset with the element total before any element is
            // inspected.
            ArcsBundle_variables.reset_global(totObjects1);
            // Degenerate elements are marked undefined before totItems is counted and before any
            // search, so later steps skip them.
            elementsToIgnore(curTempVar, totObjects1);
            // totItems decides whether already-used neighbours may be reused; see returnTotItems
            // for how it is counted.
            ArcsBundle_variables.totItems = returnTotItems(curTempVar, totObjects1);
            // The height is captured before the loop, because the per-circle steps run through
            // shared global state.
            double copyRelHeight = Common.Start.curItem_Global.relHeight;
            int count1 = 0;
            // Indexed by the circle's own index during the loop. addArcs later replaces it with an
            // array indexed by kept-arc order.
            XML.XMLObjects.Main.curFile_XML.arcsIsAllHorizontal = new int[1000];

            do
            {
                // count1 is the 1-based sorted position of the element under inspection.
                count1++;
                // Per-element fields are cleared here, while totArcs, alreadyUsed and first_time
                // keep their values across positions.
                ArcsBundle_variables.reset_local();

                // While no arc has been recorded yet (first_time), meeting any non-circle sets
                // first_straight. That flips the search directions chosen by nextElement for every
                // later circle, and nothing in this method clears it again.
                if (ArcsBundle_variables.first_time && XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count1] != Common.Variables.XMLObjectType1.circle)
                {
                    ArcsBundle_variables.first_straight = true;
                }

                // Only circle positions produce arcs. Straights and splines serve only as
                // neighbours found by the searches.
                if (XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count1] == Common.Variables.XMLObjectType1.circle)
                {
                    // All provoked-inversion flags are cleared before this circle's first search,
                    // because both searches may set them.
                    STEP.Bundles.ArcsBundlesNew.Aux.resetCurProvokedInversion();
                    // First search: picks the starting candidate position and sets coordNo,
                    // substract and finalVal, which returnCoords relies on.
                    int count2 = nextElement(curTempVar, count1, ArcsBundle_variables.first_straight, ArcsBundle_variables.first_time, totObjects1, true);
                    // Circle data and angles of the last two recorded arcs, passed to the
                    // cut-point calculation.
                    double[,] prevVals = updatePrevVals(curTempVar);
                    // May return null when no neighbour yields a cut point, in which case this
                    // circle produces no arc.
                    string[] firstCoords = returnCoords(curTempVar, totObjects1, count1, count2, prevVals, true, null);

                    //If it ain't null
                    if (firstCoords != null)
                    {
                        // Index 1 and index 2 hold the cut point's two coordinates as strings;
                        // both are needed to form an arc end.
                        if ((firstCoords[1] != null) && (firstCoords[2] != null))
                        {
                            // A snapshot is kept, because calculateArc may swap the shared first
                            // and last indices.
                            int firstCoordsIndex = ArcsBundle_variables.firstCoordsIndex;
                            // Records the whole neighbour (both ends, or the full circle) for the
                            // first side.
                            updateVariables(curTempVar, ArcsBundle_variables.firstCoordsIndex, true, firstCoords);
                            // Flag 1 as left by the first search is kept for calculateArc. It is
                            // then cleared, so the second search starts from false.
                            bool prev_provoked_inversion = STEP.Bundles.ArcsBundlesNew.Aux.getCurProvokedInversion(1);
                            STEP.Bundles.ArcsBundlesNew.Aux.setCurProvokedInversion(1, false);
                            // Second search: the flags are evaluated with first_coords false, so
                            // the opposite direction is chosen.
                            count2 = nextElement(curTempVar, count1, ArcsBundle_variables.first_straight, ArcsBundle_variables.first_time, totObjects1, false);
                            // firstCoords is passed so the second search can reject a cut point
                            // that coincides with the first one.
                            string[] lastCoords_onlyStrings = returnCoords(curTempVar, totObjects1, count1, count2, prevVals, false, firstCoords);

                            //If it ain't null
                            if (lastCoords_onlyStrings != null)
                            {
                                if ((lastCoords_onlyStrings[1] != null) && (lastCoords_onlyStrings[2] != null))
                                {
                                    int lastCoordsIndex = ArcsBundle_variables.lastCoordsIndex;
                                    // Records the whole neighbour for the last side before the
                                    // angles are computed.
                                    updateVariables(curTempVar, ArcsBundle_variables.lastCoordsIndex, false, lastCoords_onlyStrings);
                                    // Angles are computed only when both ends exist. A successful
                                    // call increments totArcs and clears first_time.
                                    calculateArc(curTempVar, prev_provoked_inversion, firstCoords, lastCoords_onlyStrings, count1, totObjects1, firstCoordsIndex, lastCoordsIndex, lastTempVar);
                                }
                            }
                        }
                    }
                }
            } while (count1 < totObjects1);

            //Finally, create the bundle
            int curTempVar2 = lastTempVar;
            // The target slot is reset before any bundle or circle data is written into it.
            XML.Running.Current_OBJECT.restart(curTempVar2);

            // At least one arc leads to a bundle. With no arcs, the circles are stored on their
            // own instead.
            if (ArcsBundle_variables.totArcs > 0)
            {
                XML.XMLObjects.Main.tempObject[curTempVar2].absHeight = Common.Start.curItem_Global.absHeight;
                XML.XMLObjects.Main.tempObject[curTempVar2].relHeight = Common.Start.curItem_Global.relHeight;
                XML.XMLObjects.Main.tempObject[curTempVar2].viewType = Common.Start.curItem_Global.viewType;
                // Bounds accumulator starting from the sentinel values, filled by addArcs,
                // addStraigths and addSplines.
                ArcsBundle_variables.minMaxArray = resetMaxMin();

                // count11 is the number of arcs left after duplicates are removed.
                int count11 = addArcs(curTempVar2, curTempVar, copyRelHeight);

                // If every arc was a duplicate, no bundle is attempted and the method goes
                // straight to cleanup.
                if (count11 > 0)
                {
                    // A second bounds accumulator that receives only straight and spline points.
                    ArcsBundle_variables.minMaxArrayNotCircles = resetMaxMin();
                    int count22 = addStraigths(curTempVar2, curTempVar);
                    int count33 = addSplines(curTempVar2, curTempVar);
                    // true means the bundle object was deleted again, and the method returns
                    // without the cleanup below.
                    bool toreturn = createArcsBundle(curTempVar2, count11, count22, count33);

                    if (toreturn == true)
                    {
                        return;
                    }
                }
            }
            else
            {
                // Fallback when no arc was found: circles of the source slot become separate
                // circle objects.
                addCircles(curTempVar2, curTempVar);
            }

            // After the first bundle pass of a file, addArcs stops starting new-circle-case
            // tracking.
            if (XML.XMLObjects.Main.curFile_XML.arcsBundleFirstTime == true)
            {
                XML.XMLObjects.Main.curFile_XML.arcsBundleFirstTime = false;
            }

            // The generation source is cleared, the shared arcs state destroyed and the source
            // slot restarted, so the next call starts fresh.
            STEP.Main.curFile_STEP.mainSource = STEP.Running.Current_FILE.generationSource.undefined;
            ArcsBundle_variables.destroy();
            XML.Running.Current_OBJECT.restart(curTempVar);
        }

        /// <summary>
        /// Marks degenerate elements as undefined in the sorted type list. These are circles with
        /// radius exactly 0, straights with a missing end or identical end strings, and splines
        /// with any of four points missing or with the first point equal to another. Ends are
        /// compared as strings, so "1,2" equals "1,2" while "1.0,2" and "1,2" count as different.
        /// </summary>
        public static void elementsToIgnore(int curTempVar, int totObjects)
        {
            int count = 0;

            do
            {
                count++;
                // Maps the sorted position to the element's row in its own per-type array.
                int curIndex = (int)XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Indices[count];

                if (XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count] == Common.Variables.XMLObjectType1.circle)
                {
                    // Column 3 of a circle row is compared as the radius here; only an exact 0.0
                    // is dropped.
                    if ((XML.XMLObjects.Main.tempObject[curTempVar].circles[curIndex, 3] == 0.0))
                    {
                        XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count] = Common.Variables.XMLObjectType1.undefined;
                    }
                }
                else if (XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count] == Common.Variables.XMLObjectType1.straight)
                {
                    // Columns 1 and 2 of a straight row are its two end strings.
                    if ((XML.XMLObjects.Main.tempObject[curTempVar].straights[curIndex, 1] == null) || (XML.XMLObjects.Main.tempObject[curTempVar].straights[curIndex, 2] == null))
                    {
                        XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count] = Common.Variables.XMLObjectType1.undefined;
                    }
                    else if
                    (
                        XML.XMLObjects.Main.tempObject[curTempVar].straights[curIndex, 1] ==
                        XML.XMLObjects.Main.tempObject[curTempVar].straights[curIndex, 2]
                    )
                    {
                        XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count] = Common.Variables.XMLObjectType1.undefined;
                    }
                }
                else if (XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count] == Common.Variables.XMLObjectType1.spline)
                {
                    // Columns 1 to 4 of a spline row are its four point strings.
                    if
                    (
                        (XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex, 1] == null) ||
                        (XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex, 2] == null) ||
                        (XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex, 3] == null) ||
                        (XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex, 4] == null)
                    )
                    {
                        XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count] = Common.Variables.XMLObjectType1.undefined;
                    }
                    else if
                        (
                            (XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex, 1] ==
                                XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex, 2]) ||
                            (XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex, 1] ==
                                XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex, 3]) ||
                            (XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex, 1] ==
                                XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex, 4])
                        )
                    {
                        XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count] = Common.Variables.XMLObjectType1.undefined;
                    }
                }

            } while (count < totObjects);
        }

        /// <summary>
        /// Returns totObjects1 plus one for every pair of positions i &lt; j where j is defined and
        /// the two elements are not identical (same type and exactly equal values). Example: three
        /// distinct defined elements add the pairs (1,2), (1,3) and (2,3), giving 3 + 3 = 6. With
        /// two positions where the second is undefined or a copy of the first, the result stays 2.
        /// That is the totItems == 2 case treated specially in returnCoords_checkValid and
        /// updateVariables.
        /// </summary>
        public static int returnTotItems(int curTempVar, int totObjects1)
        {
            int toreturn = totObjects1;
            int count1 = 0;

            do
            {
                count1++;
                // Computed for every position, including undefined ones. For those, no defined j
                // matches the type, so each defined j adds one.
                int curIndex1 = (int)XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Indices[count1];
                int count2 = count1;

                do
                {
                    count2++;

                    // Undefined elements in the j role are never counted.
                    if (XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count2] != Common.Variables.XMLObjectType1.undefined)
                    {
                        bool equal = false;

                        if (XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count2] == XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count1])
                        {
                            int curIndex2 = (int)XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Indices[count2];

                            if (XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count1] == Common.Variables.XMLObjectType1.circle)
                            {
                                // Circles match only when x, y and radius are exactly equal as
                                // doubles.
                                if
                                (
                                    (XML.XMLObjects.Main.tempObject[curTempVar].circles[curIndex1, 1] ==
                                     XML.XMLObjects.Main.tempObject[curTempVar].circles[curIndex2, 1]) &&
                                    (XML.XMLObjects.Main.tempObject[curTempVar].circles[curIndex1, 2] ==
                                     XML.XMLObjects.Main.tempObject[curTempVar].circles[curIndex2, 2]) &&
                                    (XML.XMLObjects.Main.tempObject[curTempVar].circles[curIndex1, 3] ==
                                     XML.XMLObjects.Main.tempObject[curTempVar].circles[curIndex2, 3])
                                )
                                {
                                    equal = true;
                                }
                            }
                            else if (XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count1] == Common.Variables.XMLObjectType1.straight)
                            {
                                // Straights match only when both end strings are equal in the same
                                // order, so a reversed straight counts as different.
                                if
                                (
                                    (XML.XMLObjects.Main.tempObject[curTempVar].straights[curIndex1, 1] ==
                                     XML.XMLObjects.Main.tempObject[curTempVar].straights[curIndex2, 1]) &&
                                    (XML.XMLObjects.Main.tempObject[curTempVar].straights[curIndex1, 2] ==
                                     XML.XMLObjects.Main.tempObject[curTempVar].straights[curIndex2, 2])
                                )
                                {
                                    equal = true;
                                }
                            }
                            else if (XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[count1] == Common.Variables.XMLObjectType1.spline)
                            {
                                if
                                (
                                    (XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex1, 1] ==
                                     XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex2, 1]) &&
                                    (XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex1, 2] ==
                                     XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex2, 2]) &&
                                    (XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex1, 3] ==
                                     XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex2, 3]) &&
                                    (XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex1, 4] ==
                                     XML.XMLObjects.Main.tempObject[curTempVar].splines[curIndex2, 4])
                                )
                                {
                                    equal = true;
                                }
                            }
                        }

                        if (equal == false)
                        {
                            toreturn++;
                        }
                    }
                } while (count2 < (totObjects1));
            } while (count1 < (totObjects1 - 1));

            // Stored by the caller as ArcsBundle_variables.totItems.
            return toreturn;
        }
        /// <summary>
        /// Returns a 3x6 table whose rows 1 and 2 describe the two most recent arcs. Columns 1 to 3
        /// hold circle x, y and radius, and columns 4 and 5 hold the stored start angle and sweep.
        /// Row 0 and column 0 stay zero. With fewer than two arcs, or when a referenced position is
        /// not a circle, those rows stay all zero.
        /// </summary>
        private static double[,] updatePrevVals(int cur_tempVar)
        {
            double[,] toreturn = new double[3, 6];
            
            if (ArcsBundle_variables.totArcs > 1)
            {
                // Starts one before the second-to-last arc. Example: totArcs 3 makes temp40 take 2
                // and then 3, filling rows 1 and 2.
                int temp40 = ArcsBundle_variables.totArcs - 2;
                int count2 = 0;

                do
                {
                    temp40++;
                    count2++;
                    // The stored associated_totGlobalIndex value is used here as a position into
                    // the sorted lists.
                    int temp333 = (int)XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Indices[ArcsBundle_variables.associated_totGlobalIndex[temp40]];

                    if (XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[ArcsBundle_variables.associated_totGlobalIndex[temp40]] == Common.Variables.XMLObjectType1.circle)
                    {
                        toreturn[count2, 1] = XML.XMLObjects.Main.tempObject[cur_tempVar].circles[temp333, 1];
                        toreturn[count2, 2] = XML.XMLObjects.Main.tempObject[cur_tempVar].circles[temp333, 2];
                        toreturn[count2, 3] = XML.XMLObjects.Main.tempObject[cur_tempVar].circles[temp333, 3];
                        toreturn[count2, 4] = ArcsBundle_variables.anglesCircles[temp40, 1];
                        toreturn[count2, 5] = ArcsBundle_variables.anglesCircles[temp40, 2];
                    }
                } while (temp40 < ArcsBundle_variables.totArcs);
            }
            return toreturn;
        }

        /// <summary>
        /// Chooses the first candidate position for a search and sets coordNo, substract and
        /// finalVal for returnCoords. The four combinations of first_straight and first_coords
        /// split into two directions. In the forward direction, coordNo is 1 and the candidate is
        /// the next position, wrapping from the last to 1. In the backward direction, coordNo is 2
        /// and the candidate is normally the previous position. For example, with totObjects1 5 and
        /// cur_index 5, forward gives 1.
        /// </summary>
        private static int nextElement(int cur_tempVar, int cur_index, bool first_straight, bool first_time, int totObjects1, bool first_coords)
        {
            int count2 = 0;

            if ((first_straight == true && first_coords != false) || (!first_straight && first_coords == false))
            {
                ArcsBundle_variables.coordNo = 1;
                ArcsBundle_variables.substract = false;
                ArcsBundle_variables.finalVal = totObjects1;

                // Forward wrap: after the last position comes position 1.
                if (cur_index == totObjects1)
                {
                    count2 = 1;
                }
                else
                {
                    count2 = cur_index + 1;
                }
            }
            else if ((!first_straight && first_coords != false) || (first_straight && first_coords == false))
            {
                ArcsBundle_variables.coordNo = 2;

                ArcsBundle_variables.substract = true;
                ArcsBundle_variables.finalVal = 1;

                // Until the first arc exists, the backward start depends on the phase and on the
                // element just before the circle.
                if (first_time == true)
                {
                    if (first_coords == true)
                    {
                        // Example: the first circle's first search starts from the last position,
                        // such as 5 of 5.
                        count2 = totObjects1;
                    }
                    else if (XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[cur_index - 1] == Common.Variables.XMLObjectType1.straight)
                    {
                        // A straight just before the circle is taken as the last neighbour
                        // directly.
                        count2 = cur_index - 1;
                    }
                    else
                    {
                        // Otherwise the search restarts at position 1.
                        count2 = 1;
                    }
                }
                else
                {
                    // This can give 0 when cur_index is 1.
                    count2 = cur_index - 1;
                }
            }

            return count2;
        }
        /// <summary>
        /// Checks one candidate position count2 for the circle at count1. On success it computes
        /// the cut point through Aux.calculateCutPointsApprox, marks the candidate used and records
        /// its position, and returns the coordinate strings. Otherwise it returns null. first
        /// selects the first or last side. The integer mode tells which stage calls it: 1 for the
        /// direct candidate, 0 for the adjacent fallback, 2 for the scan. checkError lets a failed
        /// circle candidate update the inversion flags.
        /// </summary>
        private static string[] returnCoords_checkValid(int cur_tempVar, int count1, int count2, double[,] prevVals, bool first, string[] firstCoords, bool first_choice, bool checkError, int CurProvokedInversion)
        {
            bool valid = false;
            bool rcoordsValid = false;
            string[] rcoords = null;

            //To check valid (or not)
            if (XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[count2] == Common.Variables.XMLObjectType1.circle)
            {
                // Rows of the current circle and of the candidate, so their centres can be
                // compared.
                int curIndex1 = (int)XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Indices[count1];
                int curIndex2 = (int)XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Indices[count2];

                // A circle candidate qualifies only if its centre differs in x or y. Concentric
                // circles never pair with each other.
                if
                (
                    (XML.XMLObjects.Main.tempObject[cur_tempVar].circles[curIndex1, 1] !=
                        XML.XMLObjects.Main.tempObject[cur_tempVar].circles[curIndex2, 1]) ||
                        (XML.XMLObjects.Main.tempObject[cur_tempVar].circles[curIndex1, 2] !=
                         XML.XMLObjects.Main.tempObject[cur_tempVar].circles[curIndex2, 2])
                )
                {
                    valid = true;
                }
            }
            else if ((XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[count2] != Common.Variables.XMLObjectType1.undefined) || (count2 == 0))
            {
                valid = true;
            }

            // In the adjacent fallback (mode 0), a neighbour already used as an arc end is
            // rejected.
            if ((CurProvokedInversion == 0) && (first == false) && (ArcsBundle_variables.alreadyUsed[count2] == true))
            {
                valid = false;
            }

            bool cutPointsCalculated = false;

            //If is valid + the rest of conditions, then...
            if (valid == true)
            {
                // First side: only unused candidates. Last side: unused candidates when totItems >
                // 2, or any candidate when totItems == 2, so a single element can serve both ends.
                // The candidate must never be the circle itself.
                if
                (
                    (
                        (first == true && ArcsBundle_variables.alreadyUsed[count2] == false) ||
                        (first == false &&
                            ((ArcsBundle_variables.alreadyUsed[count2] == false && ArcsBundle_variables.totItems > 2) ||
                            ArcsBundle_variables.totItems == 2))
                    ) &&
                    (count2 != count1)
                )
                {
                    cutPointsCalculated = true;

                    if (first == true)
                    {
                        // Phase 1 computes the first cut point.
                        rcoords = Aux.calculateCutPointsApprox(cur_tempVar, count1, count2, ArcsBundle_variables.coordNo, first_choice, 1, prevVals);
                    }
                    else
                    {
                        if (ArcsBundle_variables.totItems == 2)
                        {
                            // coordNo becomes 1 here whatever firstEnd_OneItem holds.
                            ArcsBundle_variables.coordNo = 1;

                            if (ArcsBundle_variables.firstEnd_OneItem == 1)
                            {
                                ArcsBundle_variables.coordNo = 1;
                            }
                        }

                        // Phase 2 computes the last cut point, using the coordNo set by
                        // nextElement unless overridden above.
                        rcoords = Aux.calculateCutPointsApprox(cur_tempVar, count1, count2, ArcsBundle_variables.coordNo, first_choice, 2, prevVals);
                        // In a forward scan, a last cut point within 0.985 similarity of the first
                        // in both coordinates is discarded by nulling index 1. That stops one
                        // point from serving as both ends.
                        if
                        (
                            (ArcsBundle_variables.substract == false) &&
                            (CurProvokedInversion == 2) &&
                            (Common.Functions.comparingSimilarVals(Common.Functions.convertToDouble(firstCoords[1]), Common.Functions.convertToDouble(rcoords[1]), 0.985)) &&
                            (Common.Functions.comparingSimilarVals(Common.Functions.convertToDouble(firstCoords[2]), Common.Functions.convertToDouble(rcoords[2]), 0.985))
                        )
                        {
                            rcoords[1] = null;
                        }
                    }

                    if (rcoords[1] != null)
                    {
                        if (first == true)
                        {
                            // pos[1] and pos[2] feed Common.Calcs.Arcs.calculateArcAngles in
                            // calculateArc.
                            ArcsBundle_variables.pos[1] = count2;
                        }
                        else
                        {
                            ArcsBundle_variables.pos[2] = count2;
                        }

                        rcoordsValid = true;
                        // Once used, a position is skipped by later first-side searches and, when
                        // totItems > 2, by later last-side searches too.
                        ArcsBundle_variables.alreadyUsed[count2] = true;

                        if (first == true)
                        {
                            ArcsBundle_variables.firstCoordsIndex = count2;
                        }
                        else
                        {
                            ArcsBundle_variables.lastCoordsIndex = count2;
                        }
                    }
                }
            }

            // A circle candidate that never reached the cut-point step, on the last side, adjusts
            // the shared inversion flags. Mode 1 moves the state from flag 1 to flag 3, and mode 2
            // sets flag 2 and clears flag 3.
            if ((cutPointsCalculated == false) && (XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[count2] == Common.Variables.XMLObjectType1.circle) && (checkError == true))
            {
                if (first == false)
                {
                    if (CurProvokedInversion == 1)
                    {
                        Aux.setCurProvokedInversion(1, false);
                        Aux.setCurProvokedInversion(3, true);
                    }

                    if (CurProvokedInversion == 2)
                    {
                        Aux.setCurProvokedInversion(2, true);
                        Aux.setCurProvokedInversion(3, false);
                    }
                }
            }

            if (rcoordsValid == true)
            {
                return rcoords;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Finds a cut point for one side in up to three stages. First it tries the candidate
        /// chosen by nextElement. On the last side it then tries the position adjacent to the
        /// circle on the opposite side. Otherwise it steps through the list in the direction from
        /// substract until a candidate succeeds or totObjects1 steps are used. Any exception is
        /// reported and yields null.
        /// </summary>
        private static string[] returnCoords(int cur_tempVar, int totObjects1, int count1, int count2, double[,] prevVals, bool first, string [] firstCoords)
        {
            try
            {
                string [] toreturn = null;

                if (XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[count2] != Common.Variables.XMLObjectType1.undefined)
                {
                    // Stage one: the direct candidate, with error flags enabled.
                    toreturn = returnCoords_checkValid(cur_tempVar, count1, count2, prevVals, first, firstCoords, true, true, 1);
                }

                if (toreturn == null)
                {
                    bool rcoordsValid = true;

                    if (first == false)
                    {
                        // Stage two tries the other side of the circle. Example: circle 4 with a
                        // rejected candidate at 3 tries 5; with a rejected candidate at 5 it tries
                        // 3.
                        if (count2 < count1)
                        {
                            toreturn = returnCoords_checkValid(cur_tempVar, count1, count1 + 1, prevVals, first, firstCoords, true, false, 0);
                        }
                        else
                        {
                            toreturn = returnCoords_checkValid(cur_tempVar, count1, count1 - 1, prevVals, first, firstCoords, true, false, 0);
                        }

                        if (toreturn != null)
                        {
                            // A successful stage two skips the scan; its result is returned as is.
                            rcoordsValid = false;
                        }
                    }

                    if (rcoordsValid == true)
                    {
                        int temp;
                        int temp2 = 0;

                        // Backward scans step by -1 and jump to the last position when starting at
                        // or below 1. Forward scans step by +1 and restart near the front when
                        // starting at or past the end.
                        if (ArcsBundle_variables.substract == true)
                        {
                            temp = -1;

                            if (count2 <= 1)
                            {
                                count2 = totObjects1;
                            }
                        }
                        else
                        {
                            temp = 1;

                            if (count2 >= totObjects1)
                            {
                                count2 = 1;
                            }
                        }

                        // Forward example, with totObjects1 5 and start 3: positions 4, 5, 1, 2
                        // and 3 are tried. Position 5 resets count2 to 0, and the fifth step ends
                        // the loop.
                        do
                        {
                            count2 = count2 + temp;
                            temp2++;

                            if (XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[count2] != Common.Variables.XMLObjectType1.undefined)
                            {
                                // Scan stage: mode 2, error flags enabled, and cut points
                                // calculated with first_choice false.
                                toreturn = returnCoords_checkValid(cur_tempVar, count1, count2, prevVals, first, firstCoords, false, true, 2);

                                if (toreturn != null)
                                {
                                    if (first == true)
                                    {
                                        ArcsBundle_variables.firstCoordsIndex = count2;
                                    }
                                    else
                                    {
                                        ArcsBundle_variables.lastCoordsIndex = count2;
                                    }

                                    break;
                                }
                            }
                            // Hard cap: never more steps than there are elements, so a full
                            // failure returns null.
                            if (temp2 >= totObjects1)
                            {
                                break;
                            }
                            else if ((count2 <= ArcsBundle_variables.finalVal && ArcsBundle_variables.substract == true && first != false) ||
                                (count2 >= ArcsBundle_variables.finalVal && ArcsBundle_variables.substract == true && first == false))
                            {
                                count2 = totObjects1;
                            }
                            else if (count2 >= ArcsBundle_variables.finalVal && ArcsBundle_variables.substract == false)
                            {
                                // Forward wrap: the next step lands on position 1.
                                count2 = 0;
                            }

                            if (count2 > ArcsBundle_variables.finalVal)
                            {
                                if (ArcsBundle_variables.substract == true)
                                {
                                    continue;
                                }
                            }

                            if (count2 >= ArcsBundle_variables.finalVal || ArcsBundle_variables.substract == true)
                            {
                                break;
                            }
                        } while (temp2 < totObjects1);
                    }
                }

                return toreturn;
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem while calculating cut points in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
                return null;
            }
        }

        /// <summary>
        /// Stores the whole neighbour for one side in firstCoords_WHOLE or lastCoords_WHOLE, and
        /// the neighbour end away from the cut point in firstNotCutting or lastNotCutting. A
        /// straight or spline contributes its two ends, taking points 1 and 4 for a spline. A
        /// circle contributes the cut point in row 1, and in row 2 the marker -1111 followed by its
        /// x, y, radius, 0 and 360.
        /// </summary>
        private static void updateVariables(int cur_TempVar, int count2, bool firstCoords, string [] coords)
        {
            // Row in the neighbour's own per-type array.
            int temporal = (int)XML.XMLObjects.Main.tempObject[cur_TempVar].sortedListObject1Indices[count2];

            //If it's not a circle
            if (XML.XMLObjects.Main.tempObject[cur_TempVar].sortedListObject1Types[count2] != Common.Variables.XMLObjectType1.circle)
            {
                // When totItems is 2, the coordNo used for the first end is remembered for the
                // second search.
                if (ArcsBundle_variables.totItems == 2)
                {
                    ArcsBundle_variables.firstEnd_OneItem = ArcsBundle_variables.coordNo;
                }

                string[] coords1 = new string[3];
                string[] coords2 = new string[3];

                if (XML.XMLObjects.Main.tempObject[cur_TempVar].sortedListObject1Types[count2] == Common.Variables.XMLObjectType1.straight)
                {
                    // End strings are split on commas into x at index 0 and y at index 1.
                    coords1 = XML.XMLObjects.Main.tempObject[cur_TempVar].straights[temporal, 1].Split(',');
                    coords2 = XML.XMLObjects.Main.tempObject[cur_TempVar].straights[temporal, 2].Split(',');
                }
                if (XML.XMLObjects.Main.tempObject[cur_TempVar].sortedListObject1Types[count2] == Common.Variables.XMLObjectType1.spline)
                {
                    coords1 = XML.XMLObjects.Main.tempObject[cur_TempVar].splines[temporal, 1].Split(',');
                    coords2 = XML.XMLObjects.Main.tempObject[cur_TempVar].splines[temporal, 4].Split(',');
                }

                if (firstCoords == true)
                {
                    ArcsBundle_variables.firstCoords_WHOLE[1, 1] = Common.Functions.convertToDouble(coords1[0]);
                    ArcsBundle_variables.firstCoords_WHOLE[1, 2] = Common.Functions.convertToDouble(coords1[1]);
                    ArcsBundle_variables.firstCoords_WHOLE[2, 1] = Common.Functions.convertToDouble(coords2[0]);
                    ArcsBundle_variables.firstCoords_WHOLE[2, 2] = Common.Functions.convertToDouble(coords2[1]);

                    // The row-1 end is the non-cutting one if it differs from the cut point;
                    // otherwise it is the row-2 end. Example: a straight from "0,0" to "10,0" cut
                    // at (0,0) gives (10,0).
                    if (ArcsBundle_variables.firstCoords_WHOLE[1, 1] != Common.Functions.convertToDouble(coords[1]) ||
                        ArcsBundle_variables.firstCoords_WHOLE[1, 2] != Common.Functions.convertToDouble(coords[2]))
                    {
                        ArcsBundle_variables.firstNotCutting[1] = ArcsBundle_variables.firstCoords_WHOLE[1, 1];
                        ArcsBundle_variables.firstNotCutting[2] = ArcsBundle_variables.firstCoords_WHOLE[1, 2];
                    }
                    else
                    {
                        ArcsBundle_variables.firstNotCutting[1] = ArcsBundle_variables.firstCoords_WHOLE[2, 1];
                        ArcsBundle_variables.firstNotCutting[2] = ArcsBundle_variables.firstCoords_WHOLE[2, 2];
                    }
                }
                else
                {
                    ArcsBundle_variables.lastCoords_WHOLE[1, 1] = Common.Functions.convertToDouble(coords1[0]);
                    ArcsBundle_variables.lastCoords_WHOLE[1, 2] = Common.Functions.convertToDouble(coords1[1]);
                    ArcsBundle_variables.lastCoords_WHOLE[2, 1] = Common.Functions.convertToDouble(coords2[0]);
                    ArcsBundle_variables.lastCoords_WHOLE[2, 2] = Common.Functions.convertToDouble(coords2[1]);

                    if (ArcsBundle_variables.lastCoords_WHOLE[1, 1] != Common.Functions.convertToDouble(coords[1]) ||
                        ArcsBundle_variables.lastCoords_WHOLE[1, 2] != Common.Functions.convertToDouble(coords[2]))
                    {
                        ArcsBundle_variables.lastNotCutting[1] = ArcsBundle_variables.lastCoords_WHOLE[1, 1];
                        ArcsBundle_variables.lastNotCutting[2] = ArcsBundle_variables.lastCoords_WHOLE[1, 2];
                    }
                    else
                    {
                        ArcsBundle_variables.lastNotCutting[1] = ArcsBundle_variables.lastCoords_WHOLE[2, 1];
                        ArcsBundle_variables.lastNotCutting[2] = ArcsBundle_variables.lastCoords_WHOLE[2, 2];
                    }
                }
            }
            else
            {
                if (firstCoords == true)
                {
                    ArcsBundle_variables.firstCoords_WHOLE[1, 1] = Common.Functions.convertToDouble(coords[1]);
                    ArcsBundle_variables.firstCoords_WHOLE[1, 2] = Common.Functions.convertToDouble(coords[2]);
                    // -1111 in column 0 is the marker calculateArc reads to treat this side as a
                    // circle.
                    ArcsBundle_variables.firstCoords_WHOLE[2, 0] = -1111;
                    ArcsBundle_variables.firstCoords_WHOLE[2, 1] = XML.XMLObjects.Main.tempObject[cur_TempVar].circles[temporal, 1];
                    ArcsBundle_variables.firstCoords_WHOLE[2, 2] = XML.XMLObjects.Main.tempObject[cur_TempVar].circles[temporal, 2];
                    ArcsBundle_variables.firstCoords_WHOLE[2, 3] = XML.XMLObjects.Main.tempObject[cur_TempVar].circles[temporal, 3];
                    ArcsBundle_variables.firstCoords_WHOLE[2, 4] = 0.0;
                    ArcsBundle_variables.firstCoords_WHOLE[2, 5] = 360.0;
                    // For a circle neighbour, the non-cutting point is the cut point itself.
                    ArcsBundle_variables.firstNotCutting[1] = ArcsBundle_variables.firstCoords_WHOLE[1, 1];
                    ArcsBundle_variables.firstNotCutting[2] = ArcsBundle_variables.firstCoords_WHOLE[1, 2];
                }
                else
                {
                    ArcsBundle_variables.lastCoords_WHOLE[1, 1] = Common.Functions.convertToDouble(coords[1]);
                    ArcsBundle_variables.lastCoords_WHOLE[1, 2] = Common.Functions.convertToDouble(coords[2]);
                    ArcsBundle_variables.lastCoords_WHOLE[2, 0] = -1111;
                    ArcsBundle_variables.lastCoords_WHOLE[2, 1] = XML.XMLObjects.Main.tempObject[cur_TempVar].circles[temporal, 1];
                    ArcsBundle_variables.lastCoords_WHOLE[2, 2] = XML.XMLObjects.Main.tempObject[cur_TempVar].circles[temporal, 2];
                    ArcsBundle_variables.lastCoords_WHOLE[2, 3] = XML.XMLObjects.Main.tempObject[cur_TempVar].circles[temporal, 3];
                    ArcsBundle_variables.lastCoords_WHOLE[2, 4] = 0.0;
                    ArcsBundle_variables.lastCoords_WHOLE[2, 5] = 360.0;
                    ArcsBundle_variables.lastNotCutting[1] = ArcsBundle_variables.lastCoords_WHOLE[1, 1];
                    ArcsBundle_variables.lastNotCutting[2] = ArcsBundle_variables.lastCoords_WHOLE[1, 2];
                }
            }
        }

        /// <summary>
        /// Returns the angle array from calculateArcAnglesTwoLines unchanged. Callers read the
        /// start angle at index 1 and the sweep at index 2.
        /// </summary>
        private static double[] calculateArcSurroundedBy2Lines(int cur_tempVar, int globalIndex_circle, int globalIndex_first_line,
            int globalIndex_last_line, string[] firstCoords, string[] lastCoords)
        {
            double[] toreturn = Calcs_arcs_STEP.calculateArcAnglesTwoLines(cur_tempVar, globalIndex_circle,
                globalIndex_first_line, globalIndex_last_line,
                firstCoords, lastCoords);

            return toreturn;
        }



        /// <summary>
        /// Turns the two cut points of the circle at count1 into an arc. It computes the start
        /// angle and sweep, corrects them, and records the arc, its cut points and its neighbours
        /// in ArcsBundle_variables. When both neighbours are straights or splines, the two-lines
        /// method with parallel or perpendicular correction is used; otherwise calculateArcAngles
        /// is used. Aux may swap the two line ends during the calculation, and the indices, WHOLE
        /// arrays and coordinate strings are swapped to match. Errors are reported and the arc is
        /// skipped.
        /// </summary>
        private static void calculateArc(int cur_tempVar, bool prev_provoked_inversion, string[] firstCoords, string[] lastCoords, int count1, int totObjects1, int firstCoordsIndex, int lastCoordsIndex, int lastTempVar)
        {
            try
            {
                // Flags from both searches are reconciled before any angle is computed.
                updateCurProvokedInversion(prev_provoked_inversion);

                //First line creation
                double[] curLine1Coords = new double[4];
                // Index 0 stays 0 for a straight or spline side and becomes -1111 for a circle
                // side.
                curLine1Coords[1] = (Common.Functions.convertToDouble(firstCoords[1]));
                curLine1Coords[2] = (Common.Functions.convertToDouble(firstCoords[2]));
                if (ArcsBundle_variables.firstCoords_WHOLE[2, 0] == -1111)
                {
                    //Means that it's a circle
                    curLine1Coords[0] = -1111;
                }

                //Second line creation
                double[] curLine2Coords = new double[4];
                curLine2Coords[1] = Common.Functions.convertToDouble(lastCoords[1]);
                curLine2Coords[2] = Common.Functions.convertToDouble(lastCoords[2]);
                if (ArcsBundle_variables.lastCoords_WHOLE[2, 0] == -1111)
                {
                    //Means that it's a circle
                    curLine2Coords[0] = -1111;
                }

                // copyCurLine1 is a separate array holding the original first end. copyCurLine2
                // refers to the same array as curLine2Coords, so it shows any change made to that
                // array object.
                double[] copyCurLine1 = new double[3];
                copyCurLine1[1] = curLine1Coords[1];
                copyCurLine1[2] = curLine1Coords[2];
                double[] copyCurLine2 = curLine2Coords;
                copyCurLine2[1] = curLine2Coords[1];
                copyCurLine2[2] = curLine2Coords[2];

                ArcsBundle_variables.curLine1Coords = curLine1Coords;
                ArcsBundle_variables.curLine2Coords = curLine2Coords;
                // Aux receives both ends; the angle code may change which end is which, and they
                // are read back afterwards.
                Aux.setcurLineCoords(ArcsBundle_variables.curLine1Coords, ArcsBundle_variables.curLine2Coords);

                int temporal3 = (int)XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Indices[count1];

                double[] circle = new double[4];
                circle[1] = XML.XMLObjects.Main.tempObject[cur_tempVar].circles[temporal3, 1];
                circle[2] = XML.XMLObjects.Main.tempObject[cur_tempVar].circles[temporal3, 2];
                circle[3] = XML.XMLObjects.Main.tempObject[cur_tempVar].circles[temporal3, 3];

                double[] anglesMain = new double[5];

                bool temp46 = false;

                // The two-lines method applies only when both neighbour positions are defined
                // non-circles.
                if (XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[firstCoordsIndex] != Common.Variables.XMLObjectType1.circle &&
                    XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[lastCoordsIndex] != Common.Variables.XMLObjectType1.circle &&
                    XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[firstCoordsIndex] != Common.Variables.XMLObjectType1.undefined &&
                    XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[lastCoordsIndex] != Common.Variables.XMLObjectType1.undefined)
                {
                    anglesMain = calculateArcSurroundedBy2Lines(cur_tempVar, count1, firstCoordsIndex, lastCoordsIndex,
                        firstCoords, lastCoords);

                    string[] firstStraight = straightFromIndex(cur_tempVar, firstCoordsIndex);
                    string[] lastStraight = straightFromIndex(cur_tempVar, lastCoordsIndex);
                    // Layout expected by the correction helpers: index 0 unused, then circle x, y,
                    // radius, start angle and sweep.
                    double[] tempArray_quadrants = new double[]
                    {
                        0,
                        circle[1], circle[2], circle[3],
                        anglesMain[1], anglesMain[2]
                    };

                    //Parallel case
                    if (Common.Calcs.Straights.twoLinesAreParallel_simple(firstStraight, lastStraight, 0.95, 0.90, true) != 0)
                    {
                        double[] parallelCorrection =
                            Common.Calcs.IncAngles.surrParallelCorrection(tempArray_quadrants, firstStraight, lastStraight, 1,
                                lastTempVar);
                        // Index 0 non-zero means the correction applies, and index 1 then replaces
                        // the sweep.
                        if (parallelCorrection[0] != 0)
                        {
                            anglesMain[2] = parallelCorrection[1];
                        }
                    }
                    //Perpendicular case
                    else
                    {
                        double[] perpendicularCorrection =
                            Common.Calcs.IncAngles.surrPerpendicularCorrection(tempArray_quadrants, firstStraight, lastStraight,
                                lastTempVar);
                        if (perpendicularCorrection[0] != 0)
                        {
                            anglesMain[2] = perpendicularCorrection[1];
                        }
                    }

                    // Marks that the two-lines angles are already set, so the general method is
                    // skipped.
                    temp46 = true;
                }

                if (!temp46)
                {
                    // General case, used when a circle neighbour is involved.
                    anglesMain = Common.Calcs.Arcs.calculateArcAngles(curLine1Coords, curLine2Coords, circle,
                        ArcsBundle_variables.pos[1], ArcsBundle_variables.pos[2], totObjects1, ArcsBundle_variables.first_time);
                }

                // Flags are cleared after use, so the next circle starts from a clean state.
                Aux.resetCurProvokedInversion();
                ArcsBundle_variables.curLine1Coords = Aux.getcurLine1Coords();
                ArcsBundle_variables.curLine2Coords = Aux.getcurLine2Coords();

                // Array != compares references in C#. When the first end is a different array
                // object from the one in tempArcs_STEP, the shared first and last indices are
                // swapped.
                if (curLine1Coords != Common.Start.tempArcs_STEP.curLine1Coords)
                {
                    int copyfirstCoordsIndex = ArcsBundle_variables.firstCoordsIndex;
                    ArcsBundle_variables.firstCoordsIndex = ArcsBundle_variables.lastCoordsIndex;
                    ArcsBundle_variables.lastCoordsIndex = copyfirstCoordsIndex;
                }

                curLine1Coords = ArcsBundle_variables.curLine1Coords;
                curLine2Coords = ArcsBundle_variables.curLine2Coords;
                // If the ends read back differ from the originals, the WHOLE arrays and the
                // coordinate strings are swapped too, keeping each end paired with its neighbour
                // data.
                if (copyCurLine1[1] != ArcsBundle_variables.curLine1Coords[1] || copyCurLine1[2] != ArcsBundle_variables.curLine1Coords[2]
                    || copyCurLine2[1] != ArcsBundle_variables.curLine2Coords[1] || copyCurLine2[2] != ArcsBundle_variables.curLine2Coords[2])
                {
                    double[,] temp = ArcsBundle_variables.firstCoords_WHOLE;
                    ArcsBundle_variables.firstCoords_WHOLE = ArcsBundle_variables.lastCoords_WHOLE;
                    ArcsBundle_variables.lastCoords_WHOLE = temp;
                    string[] temp2 = firstCoords;
                    firstCoords = lastCoords;
                    lastCoords = temp2;
                }

                // Row 1 must hold the end at the cut point. If row 2 matches the cut point
                // instead, the two rows are exchanged.
                if (ArcsBundle_variables.firstCoords_WHOLE[2, 1] == curLine1Coords[1] &&
                    ArcsBundle_variables.firstCoords_WHOLE[2, 2] == curLine1Coords[2])
                {
                    double[] temp45 = new double[3];
                    temp45[1] = ArcsBundle_variables.firstCoords_WHOLE[1, 1];
                    temp45[2] = ArcsBundle_variables.firstCoords_WHOLE[1, 2];
                    ArcsBundle_variables.firstCoords_WHOLE[1, 1] = ArcsBundle_variables.firstCoords_WHOLE[2, 1];
                    ArcsBundle_variables.firstCoords_WHOLE[1, 2] = ArcsBundle_variables.firstCoords_WHOLE[2, 2];
                    ArcsBundle_variables.firstCoords_WHOLE[2, 1] = temp45[1];
                    ArcsBundle_variables.firstCoords_WHOLE[2, 2] = temp45[2];
                }
                if (ArcsBundle_variables.lastCoords_WHOLE[2, 1] == curLine2Coords[1] &&
                    ArcsBundle_variables.lastCoords_WHOLE[2, 2] == curLine2Coords[2])
                {
                    double[] temp44 = new double[3];
                    temp44[1] = ArcsBundle_variables.lastCoords_WHOLE[1, 1];
                    temp44[2] = ArcsBundle_variables.lastCoords_WHOLE[1, 2];
                    ArcsBundle_variables.lastCoords_WHOLE[1, 1] = ArcsBundle_variables.lastCoords_WHOLE[2, 1];
                    ArcsBundle_variables.lastCoords_WHOLE[1, 2] = ArcsBundle_variables.lastCoords_WHOLE[2, 2];
                    ArcsBundle_variables.lastCoords_WHOLE[2, 1] = temp44[1];
                    ArcsBundle_variables.lastCoords_WHOLE[2, 2] = temp44[2];
                }

                // Arcs with at least one circle neighbour get the extra correction, using both
                // WHOLE arrays and the view type.
                if (XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[firstCoordsIndex] == Common.Variables.XMLObjectType1.circle ||
                    XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[lastCoordsIndex] == Common.Variables.XMLObjectType1.circle)
                {
                    anglesMain = STEP.Corrections.Main.arcAngles_CORRECTIONS2(anglesMain, ArcsBundle_variables.firstCoords_WHOLE,
                        ArcsBundle_variables.lastCoords_WHOLE, circle, false, Common.Start.curItem_Global.viewType);
                }

                if (Aux.getStepBackCase())
                {
                    // Step-back case: a sweep under 10 degrees in size moves the start back by
                    // that size. Example: start 30 and sweep -4 give start 26.
                    if (Math.Abs(anglesMain[2]) < 10)
                    {
                        anglesMain[1] = anglesMain[1] - Math.Abs(anglesMain[2]);
                    }
                    Aux.setStepBackCase(false);
                }

                //Delete arcs with cero length
                if (Math.Round(anglesMain[2], 3) != 0)
                {
                    // Angles and cut points are stored under the row from
                    // tempArcs_STEP.totGlobalIndex. Cut points are stored as the neighbour
                    // position string plus an "x,y" string.
                    ArcsBundle_variables.anglesCircles[Common.Start.tempArcs_STEP.totGlobalIndex[count1, 1], 1] = anglesMain[1];
                    ArcsBundle_variables.anglesCircles[Common.Start.tempArcs_STEP.totGlobalIndex[count1, 1], 2] = anglesMain[2];
                    ArcsBundle_variables.cutPoints[Common.Start.tempArcs_STEP.totGlobalIndex[count1, 1], 1, 0] =
                        ArcsBundle_variables.firstCoordsIndex.ToString();
                    ArcsBundle_variables.cutPoints[Common.Start.tempArcs_STEP.totGlobalIndex[count1, 1], 1, 1] = firstCoords[1] + "," + firstCoords[2];
                    ArcsBundle_variables.cutPoints[Common.Start.tempArcs_STEP.totGlobalIndex[count1, 1], 2, 0] =
                        ArcsBundle_variables.lastCoordsIndex.ToString();
                    ArcsBundle_variables.cutPoints[Common.Start.tempArcs_STEP.totGlobalIndex[count1, 1], 2, 1] = lastCoords[1] + "," + lastCoords[2];

                    // Index 3 of the angle result is stored only when positive.
                    if (anglesMain[3] > 0)
                    {
                        XML.XMLObjects.Main.curFile_XML.arcsIsAllHorizontal[XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Indices[count1]] = (int)anglesMain[3];
                    }

                    // totArcs is 1-based: it is incremented before the arc's neighbours and circle
                    // row are stored under it. surroundingArcIndices keeps the positions from
                    // before any swap.
                    ArcsBundle_variables.totArcs++;
                    ArcsBundle_variables.surroundingArcIndices[ArcsBundle_variables.totArcs, 1] = firstCoordsIndex;
                    ArcsBundle_variables.surroundingArcIndices[ArcsBundle_variables.totArcs, 2] = lastCoordsIndex;
                    ArcsBundle_variables.associated_totGlobalIndex[ArcsBundle_variables.totArcs] = (int)XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Indices[count1];

                    // Clearing first_time changes how nextElement starts later searches and stops
                    // first_straight from being set.
                    if (ArcsBundle_variables.first_time == true)
                    {
                        ArcsBundle_variables.first_time = false;
                    }
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem while calculating potential arcs in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }

        /// <summary>
        /// Returns the two ends of a straight or spline as strings at indices 1 and 2, with index 0
        /// unused. The straights row is read first; for a spline those values are overwritten with
        /// the spline's points 1 and 4.
        /// </summary>
        private static string [] straightFromIndex(int curTempVar, int curIndex)
        {
            string[] toreturn = new string[3];
            toreturn[1] =
                XML.XMLObjects.Main.tempObject[curTempVar].straights[XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Indices[curIndex], 1];
            toreturn[2] =
                XML.XMLObjects.Main.tempObject[curTempVar].straights[XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Indices[curIndex], 2];

            if (XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Types[curIndex] == Common.Variables.XMLObjectType1.spline)
            {
                toreturn[1] =
                    XML.XMLObjects.Main.tempObject[curTempVar].splines[
                        XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Indices[curIndex], 1];
                toreturn[2] =
                    XML.XMLObjects.Main.tempObject[curTempVar].splines[
                        XML.XMLObjects.Main.tempObject[curTempVar].sortedListObject1Indices[curIndex], 4];
            }

            return toreturn;
        }

        /// <summary>
        /// Combines flag 1 from the first search (prev_provoked_inversion) with the flags left by
        /// the second search into the state the angle code reads. Traces: previous false with flag
        /// 1 set gives flag 3 only. Previous false with flag 2 set gives flag 1 only. Previous true
        /// with flag 2 unset gives flag 3 only. Flag 4 is set, alone, only when the previous flag
        /// was true, flag 2 is still set and no arc has been recorded yet.
        /// </summary>
        private static void updateCurProvokedInversion(bool prev_provoked_inversion)
        {
            //if second method has been used, then...
            Aux.setCurProvokedInversion(3, false);
            // With flag 3 just cleared, only flag 2 can clear flag 1 here.
            if (Aux.getCurProvokedInversion(2) || Aux.getCurProvokedInversion(3))
            {
                Aux.setCurProvokedInversion(1, false);
            }

            //if previous provoked inversion is false, and now it has been true, then...
            if (!prev_provoked_inversion && Aux.getCurProvokedInversion(1))
            {
                Aux.setCurProvokedInversion(1, false);
                Aux.setCurProvokedInversion(2, false);
                Aux.setCurProvokedInversion(3, true);
            }

            if (!prev_provoked_inversion && Aux.getCurProvokedInversion(2))
            {
                Aux.setCurProvokedInversion(2, false);
                Aux.setCurProvokedInversion(1, true);
            }

            if (prev_provoked_inversion && !Aux.getCurProvokedInversion(2) && !Aux.getCurProvokedInversion(3))
            {
                Aux.setCurProvokedInversion(1, false);
                Aux.setCurProvokedInversion(2, false);
                Aux.setCurProvokedInversion(3, true);
            }

            //If second method has been used and it's the first time, then...
            if (Aux.getCurProvokedInversion(2) && ArcsBundle_variables.first_time)
            {
                Aux.setCurProvokedInversion(1, false);
                Aux.setCurProvokedInversion(2, false);
                Aux.setCurProvokedInversion(3, false);
                Aux.setCurProvokedInversion(4, true);
            }
            else
            {
                Aux.setCurProvokedInversion(4, false);
            }
        }
        /// <summary>
        /// Copies the recorded arcs into the bundle slot. Circles are rounded to six decimals, and
        /// an arc is skipped when an earlier arc on the same circle has equal angles or is rejected
        /// by Aux.checkPotentialArcIsValid. It also updates the per-file new-circle-case tracking,
        /// extends minMaxArray with both cut points of each kept arc, and rebuilds
        /// arcsIsAllHorizontal in kept order. Returns the number of kept arcs. It is called only
        /// when totArcs is positive, so the first pass always has an arc.
        /// </summary>
        private static int addArcs(int cur_tempVar, int tempVar, double relHeight)
        {
            int count3 = 0;

            // Indexed by kept-arc count from 1; it replaces arcsIsAllHorizontal at the end.
            int[] toreturn = new int[ArcsBundle_variables.totArcs + 1];
            int count4 = 0;

            do
            {
                count4++;
                // Circle row in the source slot for the arc numbered count4.
                int temporal7 = ArcsBundle_variables.associated_totGlobalIndex[count4];

                double tempCircle1 = Math.Round(XML.XMLObjects.Main.tempObject[tempVar].circles[temporal7, 1], 6);
                double tempCircle2 = Math.Round(XML.XMLObjects.Main.tempObject[tempVar].circles[temporal7, 2], 6);
                double tempCircle3 = Math.Round(XML.XMLObjects.Main.tempObject[tempVar].circles[temporal7, 3], 6);

                // On a file's first bundle, the first arc's circle becomes the reference. The
                // values persist in curFile_XML across calls.
                if (XML.XMLObjects.Main.curFile_XML.arcsBundleFirstTime && XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals[0] == 0)
                {
                    XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCase = true;
                    XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals[0] = 1;
                    XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals[1] = tempCircle1;
                    XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals[2] = tempCircle2;
                    XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals[3] = tempCircle3;
                }
                // The case stays on while every arc shares the reference centre and uses at most
                // two radii. Example: the first radius is stored with state 1, a second different
                // radius is stored with state 2, and a third radius ends the case. Any change of
                // centre also ends it.
                if (XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCase)
                {
                    if (tempCircle1 != XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals[1] ||
                        tempCircle2 != XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals[2])
                    {
                        XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCase = false;
                    }
                    else if (tempCircle3 != XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals[3])
                    {
                        if (XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals[0] == 1)
                        {
                            XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals[4] = tempCircle3;
                            XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals[0] = 2;
                        }
                        else
                        {
                            if (tempCircle3 != XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCaseVals[4])
                            {
                                XML.XMLObjects.Main.curFile_XML.arcsBundleNewCircleCase = false;
                            }
                        }
                    }
                }

                int counter = 0;
                bool add = true;

                // Each arc is compared only with earlier-numbered arcs.
                if (count4 > 1)
                {
                    do
                    {
                        counter++;

                        if (counter != count4)
                        {
                            int temporal9 = ArcsBundle_variables.associated_totGlobalIndex[counter];

                            // Only arcs on the same rounded circle are compared.
                            if (tempCircle1 == Math.Round(XML.XMLObjects.Main.tempObject[tempVar].circles[temporal9, 1], 6) &&
                                tempCircle2 == Math.Round(XML.XMLObjects.Main.tempObject[tempVar].circles[temporal9, 2], 6) &&
                                tempCircle3 == Math.Round(XML.XMLObjects.Main.tempObject[tempVar].circles[temporal9, 3], 6))
                            {
                                if
                                    (ArcsBundle_variables.anglesCircles[temporal9, 1] == ArcsBundle_variables.anglesCircles[temporal7, 1] &&
                                    ArcsBundle_variables.anglesCircles[temporal9, 2] == ArcsBundle_variables.anglesCircles[temporal7, 2]
                                )
                                {
                                    add = false;
                                    break;
                                }
                                else
                                {
                                    // End angle as start plus sweep, reduced by 360 once when
                                    // above 360. Example: start 300 and sweep 90 give 30.
                                    double copyAnglesCircle1 = ArcsBundle_variables.anglesCircles[temporal7, 1] + ArcsBundle_variables.anglesCircles[temporal7, 2];

                                    if (copyAnglesCircle1 > 360)
                                    {
                                        copyAnglesCircle1 = copyAnglesCircle1 - 360;
                                    }

                                    double copyAnglesCircle2 = ArcsBundle_variables.anglesCircles[temporal9, 1] + ArcsBundle_variables.anglesCircles[temporal9, 2];

                                    if (copyAnglesCircle2 > 360)
                                    {
                                        copyAnglesCircle2 = copyAnglesCircle2 - 360;
                                    }

                                    // The first rejection stops the comparison and the arc is
                                    // skipped.
                                    add = Aux.checkPotentialArcIsValid(temporal7, temporal9, copyAnglesCircle1, copyAnglesCircle2);

                                    if (add == false)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    } while (counter < (count4 - 1));
                }

                if (add == true)
                {
                    count3++;

                    XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_count = XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_count + 1;
                    // Circle x, y and radius go into columns 1 to 3, and the rounded start and
                    // sweep into columns 4 and 5.
                    XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_count, 1] = tempCircle1;
                    XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_count, 2] = tempCircle2;
                    XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_count, 3] = tempCircle3;

                    ArcsBundle_variables.minMaxArray = Aux.maxMinUpdateFromEndPoint(ArcsBundle_variables.cutPoints[temporal7, 1, 1], ArcsBundle_variables.minMaxArray);
                    ArcsBundle_variables.minMaxArray = Aux.maxMinUpdateFromEndPoint(ArcsBundle_variables.cutPoints[temporal7, 2, 1], ArcsBundle_variables.minMaxArray);

                    XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_count, 4] = Math.Round(ArcsBundle_variables.anglesCircles[temporal7, 1], 6);
                    XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_vals[XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_count, 5] = Math.Round(ArcsBundle_variables.anglesCircles[temporal7, 2], 6);
                    toreturn[count3] = XML.XMLObjects.Main.curFile_XML.arcsIsAllHorizontal[temporal7];
                    // arcCircle_orig is copied under the arc number count4, not under the kept
                    // count.
                    XML.XMLObjects.Main.tempObject[cur_tempVar].arcCircle_orig[count4] = XML.XMLObjects.Main.tempObject[tempVar].arcCircle_orig[count4];
                }
            } while (count4 < ArcsBundle_variables.totArcs);

            XML.XMLObjects.Main.curFile_XML.arcsIsAllHorizontal = toreturn;

            return count3;
        }

        /// <summary>
        /// Fresh bounds array: index 0 is 0 and the four other slots are -1111 until
        /// maxMinUpdateFromEndPoint fills them.
        /// </summary>
        private static double[] resetMaxMin()
        {
            double[] toreturn = new double[] { 0, -1111, -1111, -1111, -1111 };
            return toreturn;
        }

        /// <summary>
        /// Copies every straight of the source slot, degenerate ones included, into the bundle slot
        /// at the same row. Each end is fed to both bounds arrays. Returns straightsCount, or 0
        /// when there are none.
        /// </summary>
        private static int addStraigths(int cur_tempVar, int old_tempVar)
        {
            int count5 = 0;

            if (XML.XMLObjects.Main.tempObject[old_tempVar].straightsCount > (0))
            {
                do
                {
                    count5 = count5 + 1;

                    // With two or more straights, the whole straights array is passed through
                    // fixingStraightsInArcs before each row is copied.
                    if (XML.XMLObjects.Main.tempObject[old_tempVar].straightsCount >= 2)
                    {
                        XML.XMLObjects.Main.tempObject[old_tempVar].straights = Aux.fixingStraightsInArcs(XML.XMLObjects.Main.tempObject[old_tempVar].straights);
                    }

                    XML.XMLObjects.Main.tempObject[cur_tempVar].arcStraight_count = XML.XMLObjects.Main.tempObject[cur_tempVar].arcStraight_count + 1;
                    XML.XMLObjects.Main.tempObject[cur_tempVar].arcStraight_vals[count5, 1] = XML.XMLObjects.Main.tempObject[old_tempVar].straights[count5, 1];
                    XML.XMLObjects.Main.tempObject[cur_tempVar].arcStraight_vals[count5, 2] = XML.XMLObjects.Main.tempObject[old_tempVar].straights[count5, 2];

                    ArcsBundle_variables.minMaxArray =
                        Aux.maxMinUpdateFromEndPoint(XML.XMLObjects.Main.tempObject[cur_tempVar].arcStraight_vals[count5, 1],
                            ArcsBundle_variables.minMaxArray);
                    ArcsBundle_variables.minMaxArray =
                        Aux.maxMinUpdateFromEndPoint(XML.XMLObjects.Main.tempObject[cur_tempVar].arcStraight_vals[count5, 2],
                            ArcsBundle_variables.minMaxArray);

                    ArcsBundle_variables.minMaxArrayNotCircles =
                        Aux.maxMinUpdateFromEndPoint(XML.XMLObjects.Main.tempObject[cur_tempVar].arcStraight_vals[count5, 1],
                            ArcsBundle_variables.minMaxArrayNotCircles);
                    ArcsBundle_variables.minMaxArrayNotCircles =
                        Aux.maxMinUpdateFromEndPoint(XML.XMLObjects.Main.tempObject[cur_tempVar].arcStraight_vals[count5, 2],
                            ArcsBundle_variables.minMaxArrayNotCircles);


                } while (count5 < XML.XMLObjects.Main.tempObject[old_tempVar].straightsCount);
            }

            return count5;
        }

        /// <summary>
        /// Copies each spline row whose four points are all present into the bundle slot at the
        /// same row, and feeds all four points to both bounds arrays. Returns the number of rows
        /// copied, not the row total.
        /// </summary>
        private static int addSplines(int cur_tempVar, int old_tempVar)
        {
            int count5 = 0;
            int count6 = 0;

            if (XML.XMLObjects.Main.tempObject[old_tempVar].splinesCount > 0)
            {
                do
                {
                    count5 = count5 + 1;

                // Rows with a missing point are skipped, but their row numbers are still passed
                // over, so copied rows keep their original index.
                if (XML.XMLObjects.Main.tempObject[old_tempVar].splines[count5, 1] != null
                     && XML.XMLObjects.Main.tempObject[old_tempVar].splines[count5, 2] != null
                     && XML.XMLObjects.Main.tempObject[old_tempVar].splines[count5, 3] != null
                     && XML.XMLObjects.Main.tempObject[old_tempVar].splines[count5, 4] != null)
                    {
                        count6++;

                        XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_count = XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_count + 1;
                        XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_vals[count5, 1] = XML.XMLObjects.Main.tempObject[old_tempVar].splines[count5, 1];
                        XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_vals[count5, 2] = XML.XMLObjects.Main.tempObject[old_tempVar].splines[count5, 2];
                        XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_vals[count5, 3] = XML.XMLObjects.Main.tempObject[old_tempVar].splines[count5, 3];
                        XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_vals[count5, 4] = XML.XMLObjects.Main.tempObject[old_tempVar].splines[count5, 4];

                        ArcsBundle_variables.minMaxArray =
                            Aux.maxMinUpdateFromEndPoint(XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_vals[count5, 1],
                                ArcsBundle_variables.minMaxArray);
                        ArcsBundle_variables.minMaxArray =
                            Aux.maxMinUpdateFromEndPoint(XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_vals[count5, 2],
                                ArcsBundle_variables.minMaxArray);
                        ArcsBundle_variables.minMaxArray =
                            Aux.maxMinUpdateFromEndPoint(XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_vals[count5, 3],
                                ArcsBundle_variables.minMaxArray);
                        ArcsBundle_variables.minMaxArray =
                            Aux.maxMinUpdateFromEndPoint(XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_vals[count5, 4],
                                ArcsBundle_variables.minMaxArray);

                        ArcsBundle_variables.minMaxArrayNotCircles =
                            Aux.maxMinUpdateFromEndPoint(XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_vals[count5, 1],
                                ArcsBundle_variables.minMaxArrayNotCircles);
                        ArcsBundle_variables.minMaxArrayNotCircles =
                            Aux.maxMinUpdateFromEndPoint(XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_vals[count5, 2],
                                ArcsBundle_variables.minMaxArrayNotCircles);
                        ArcsBundle_variables.minMaxArrayNotCircles =
                            Aux.maxMinUpdateFromEndPoint(XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_vals[count5, 3],
                                ArcsBundle_variables.minMaxArrayNotCircles);
                        ArcsBundle_variables.minMaxArrayNotCircles =
                            Aux.maxMinUpdateFromEndPoint(XML.XMLObjects.Main.tempObject[cur_tempVar].arcSpline_vals[count5, 4],
                                ArcsBundle_variables.minMaxArrayNotCircles);
                    }
                    } while (count5 < XML.XMLObjects.Main.tempObject[old_tempVar].splines.GetLength(0) - 1);
                }

            return count6;
        }

        /// <summary>
        /// Creates the bundle object and decides whether to keep it. At least two arcs, or one arc
        /// plus at least one straight or spline, are required. The bundle is kept only if rightArc
        /// or rightArc2 reports true, and then its lines and splines are saved too. Returns true
        /// only when the freshly created region is deleted again, which tells arcFromBundles to
        /// return at once. Errors are reported and give false.
        /// </summary>
        private static bool createArcsBundle(int curTempVar, int count11, int count22, int count33)
        {
            try
            {
                bool createBundle = false;

                // Example: one arc with no straights or splines creates no bundle and falls
                // through.
                if ((count11 > 1) || (count11 == 1 && (count22 >= 1 || count33 >= 1)))
                {
                    // The flag is cleared before creation, so only this creation can set it again.
                    STEP.Bundles.ArcsBundlesNew.Aux.setrightArc(1, false);
                    XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.arcsbundle, true, false, curTempVar);


                    if (STEP.Bundles.ArcsBundlesNew.Aux.getrightArc() || STEP.Bundles.ArcsBundlesNew.Aux.getrightArc2())
                    {
                        createBundle = true;
                    }

                    //Save lines and splines too
                    if (createBundle == true)
                    {
                        //--------Lines----------------------
                        //IF the last bundle is fine, save as a line
                        if (XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count > 0)
                        {
                            Common.Start.tempArcs_STEP.allStraightsWrong = false;
                            // Straights are saved into the slot after the one
                            // arcsBundleTempVarUsed names. If all of them are judged wrong, they
                            // no longer count.
                            XML.XMLObjects.Main.newStraightArc(true, XML.XMLObjects.Main.curFile_XML.arcsBundleTempVarUsed + 1, false);

                            if (STEP.Bundles.ArcsBundlesNew.Aux.getallStraightsWrong())
                            {
                                count22 = 0;
                            }
                        }
                        //--------Splines----------------------
                        //IF the last bundle is fine, save as a spline
                        if (Common.Start.tempArcs_STEP.b_splines_Array[1] != null)
                        {
                            if (Common.Start.tempArcs_STEP.rightArc || Common.Start.tempArcs_STEP.rightArc2)
                            {
                                Common.Start.tempArcs_STEP.allSplinesWrong = false;
                                XML.XMLObjects.Main.newSplineArc(true, XML.XMLObjects.Main.curFile_XML.arcsBundleTempVarUsed + 1, false);

                                if (Common.Start.tempArcs_STEP.allSplinesWrong)
                                {
                                    count33 = 0;
                                }
                            }
                        }

                        // A bundle that is down to a single arc after the checks is dropped.
                        if (count11 == 1 && count22 == 0 && count33 == 0)
                        {
                            createBundle = false;
                        }
                    }

                    if (createBundle == false)
                    {
                        // Dropping deletes the region just created, and the true result skips the
                        // caller's cleanup.
                        if (XML.XMLObjects.Main.curFile_XML.arcCurRegionID > 0)
                        {
                            XML.XMLObjects.Functions.deleteXMLObject(XML.XMLObjects.Main.curFile_XML.arcCurRegionID);
                            return true;
                        }
                    }
                }

                // When validElements reports true, the last bundle region is deleted and the
                // bundle counter is reduced by one.
                if (STEP.Bundles.ArcsBundlesNew.Aux.validElements())
                {
                    createBundle = false;

                    STEP.Bundles.ArcsBundlesNew.Aux.setrightArc(1, false);
                    XML.XMLObjects.Functions.deleteXMLObject(XML.XMLObjects.Main.curFile_XML.arcsBundleRegion[XML.XMLObjects.Main.curFile_XML.arcsBundleCount]);
                    XML.XMLObjects.Main.curFile_XML.arcsBundleCount = XML.XMLObjects.Main.curFile_XML.arcsBundleCount - 1;
                }

                if (XML.XMLObjects.Main.curFile_XML.arcsBundleTempVarUsed > 0)
                {
                    int totElementsArcsBundle = XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.arcsBundleTempVarUsed].arcCircle_count +
                                                XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.arcsBundleTempVarUsed].arcStraight_count +
                                                XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.arcsBundleTempVarUsed].arcSpline_count;

                    if ((createBundle == true) && (totElementsArcsBundle <= 4))
                    {
                        bool contourRightClosed =
                            XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle(
                                XML.XMLObjects.Main.curFile_XML.arcsBundleTempVarUsed, false, false);

                        if ((contourRightClosed == false) && (totElementsArcsBundle <= 4))
                        {
                            int count1111 = XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.arcsBundleTempVarUsed].arcCircle_count;
                        }
                    }
                }

                if (createBundle == true)
                {
                    // Per-file maximums of circles, straights and splines found in any kept
                    // bundle.
                    if (count11 > XML.XMLObjects.Main.curFile_XML.maxCirclesArcsBundles)
                    {
                        XML.XMLObjects.Main.curFile_XML.maxCirclesArcsBundles = count11;
                    }

                    if (count22 > XML.XMLObjects.Main.curFile_XML.maxStraightsArcsBundles)
                    {
                        XML.XMLObjects.Main.curFile_XML.maxStraightsArcsBundles = count22;
                    }

                    if (count33 > XML.XMLObjects.Main.curFile_XML.maxSplinesArcsBundles)
                    {
                        XML.XMLObjects.Main.curFile_XML.maxSplinesArcsBundles = count33;
                    }

                    // Bounds are widened with each arc's own extent before further processing uses
                    // them.
                    STEP.Bundles.ArcsBundlesNew.Main.improveMaxMinWithArcs(ArcsBundle_variables.minMaxArrayNotCircles, ArcsBundle_variables.minMaxArray);
                    XML.XMLObjects.Main.furtherNewArcActions(ArcsBundle_variables.minMaxArrayNotCircles, ArcsBundle_variables.minMaxArray);
                }
                return false;
            }
            catch
            {
                Common.Functions.errorManagement("There was a problem while creating an arcsBundle in file " + Common.Start.curFile_Global.fileName, "", 3000, true, true);
                return false;
            }
        }

        /// <summary>
        /// For each arc circle in the bundle slot named by arcsBundleTempVarUsed, the arc's extent
        /// from maxMinFromArcInBundle is merged into both bounds arrays. Circles with radius 0 are
        /// skipped.
        /// </summary>
        private static void improveMaxMinWithArcs(double[] minMaxArrayNotCircles, double[] minMaxArray)
        {
            int count0898 = 0;

            do
            {
                count0898++;

                if (XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.arcsBundleTempVarUsed].arcCircle_vals[count0898, 3] != 0)
                {
                    double[] temporalMaxMin = Common.Functions.maxMinFromArcInBundle(
                        XML.XMLObjects.Main.curFile_XML.arcsBundleTempVarUsed, count0898);

                    minMaxArrayNotCircles = Common.Functions.updatingMaxMin(temporalMaxMin, minMaxArrayNotCircles);
                    minMaxArray = Common.Functions.updatingMaxMin(temporalMaxMin, minMaxArray);
                }
            } while (count0898 < XML.XMLObjects.Main.tempObject[XML.XMLObjects.Main.curFile_XML.arcsBundleTempVarUsed].arcCircle_count);
        }

        /// <summary>
        /// Stores the source slot's circles as separate circle objects when no arcs were formed.
        /// This happens only if the original element counts allow it. With contained bounded items
        /// present, any original line or spline blocks it. Otherwise, two or more original circles
        /// outside the top view block it. Each stored circle gets a sameLastNumber for its run of
        /// similar circles, and may be marked deletable.
        /// </summary>
        private static void addCircles(int curTempVar, int oldTempVar)
        {
            bool restOfCircles = true;

            if (Aux.getcontainedBoundedCount() > 0)
            {
                if (STEP.Bundles.Main.totLines_orig + STEP.Bundles.Main.totSplines_orig != 0)
                {
                    restOfCircles = false;
                }
            }
            else if
            (
                ((STEP.Bundles.Main.totLines_orig + STEP.Bundles.Main.totSplines_orig > 0) && (STEP.Bundles.Main.totCircles_orig > 1)) ||
                (STEP.Bundles.Main.totCircles_orig >= 2)
            )
            {
                if (Common.Start.curItem_Global.viewType != Common.Variables.viewType.top)
                {
                    restOfCircles = false;
                }
            }

            if (restOfCircles == true)
            {
                int count25;

                //Faster stations (case one)
                count25 = 0;
                bool runningOptimization = true;
                // Check for exactly three circles plus at least one line or spline. The loop runs
                // once and compares only circle 3 with circle 1, using 0.99 similarity on x, y and
                // radius. If they match, circles stored below are not marked deletable.
                if ((XML.XMLObjects.Main.tempObject[oldTempVar].circlesCount == 3) &&
                    ((XML.XMLObjects.Main.tempObject[oldTempVar].straightsCount +
                     XML.XMLObjects.Main.tempObject[oldTempVar].splinesCount) > 0))
                {
                    bool firstCircleSameInAllCoords = true;

                    double[] circleTest_fasterStations_firstCircle = new double[]
                    {
                        0,
                        XML.XMLObjects.Main.tempObject[oldTempVar].circles[1, 1],
                        XML.XMLObjects.Main.tempObject[oldTempVar].circles[1, 2],
                        XML.XMLObjects.Main.tempObject[oldTempVar].circles[1, 3]
                    };

                    count25 = 2;
                    do
                    {
                        count25++;

                        if (
                            (!Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[oldTempVar].circles[count25, 1], circleTest_fasterStations_firstCircle[1], 0.99))
                            ||
                            (!Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[oldTempVar].circles[count25, 2], circleTest_fasterStations_firstCircle[2], 0.99))
                            ||
                            (!Common.Functions.comparingSimilarVals(XML.XMLObjects.Main.tempObject[oldTempVar].circles[count25, 3], circleTest_fasterStations_firstCircle[3], 0.99))
                          )
                        {
                            firstCircleSameInAllCoords = false;
                            break;
                        }
                    } while (count25 < 3);

                    if (firstCircleSameInAllCoords == true)
                    {
                        runningOptimization = false;
                    }
                }

                double[] lastCircle = new double[4];
                int sameLastNumber = 0;
                count25 = 0;

                do
                {
                    count25++;

                    // The scan ends at the first null entry of circlesArray, even if circlesCount
                    // is larger.
                    if (Common.Start.tempArcs_STEP.circlesArray[count25] == null)
                    {
                        break;
                    }

                    // Circles whose radius rounds to 0 or less at six decimals are skipped and do
                    // not update lastCircle.
                    if ((Math.Round(XML.XMLObjects.Main.tempObject[oldTempVar].circles[count25, 3], 6) > 0))
                    {
                        double[] thisCircle = new double[]
                        {
                            0,
                            Math.Round(XML.XMLObjects.Main.tempObject[oldTempVar].circles[count25, 1], 6),
                            Math.Round(XML.XMLObjects.Main.tempObject[oldTempVar].circles[count25, 2], 6),
                            Math.Round(XML.XMLObjects.Main.tempObject[oldTempVar].circles[count25, 3], 6)
                        };
                        // Objects created from here on carry the circlesFromBundles source;
                        // arcFromBundles resets it to undefined afterwards.
                        STEP.Main.curFile_STEP.mainSource = STEP.Running.Current_FILE.generationSource.circlesFromBundles;
                        Common.Start.curItem_Global.lastCoordsLine = XML.XMLObjects.Main.tempObject[oldTempVar].arcCircle_orig[count25];

                        // sameLastNumber starts at 1 and rises by one for each circle similar
                        // (0.99) to the previous stored one; a dissimilar circle leaves it
                        // unchanged. Example: A, A', B give 1, 2, 2.
                        if (lastCircle[3] == 0)
                        {
                            sameLastNumber = 1;
                        }
                        else if (Common.Functions.comparing1DDoubleArrays(lastCircle, thisCircle, 1, 3, 0.99))
                        {
                            sameLastNumber++;
                        }

                        // The circle is handed to the storing routine for the slot after
                        // curTempVar, with an empty second coordinate pair (-1111, -1111).
                        bool storedCircle = XML.ObjectsType1.Storing.storingValues_CIRCLE(thisCircle, new double[]
                        {
                            -1111, -1111
                        }, true, curTempVar + 1, sameLastNumber);

                        // A single small circle (radius up to 1.0) outside the top view ends the
                        // method after the storing call, before any circle object is created.
                        if ((count25 == 1) && (XML.XMLObjects.Main.tempObject[oldTempVar].circlesCount == 1) && (XML.XMLObjects.Main.tempObject[oldTempVar].circles[count25, 3] <= 1.0) && (Common.Start.curItem_Global.viewType != Common.Variables.viewType.top))
                        {
                            //We don't want it... so...
                            return;
                        }

                        if (storedCircle == true)
                        {
                            // The slot is restarted and filled with this circle's centre, radius,
                            // heights and view before the object is created.
                            XML.Running.Current_OBJECT.restart(curTempVar);
                            XML.XMLObjects.Main.tempObject[curTempVar].coords[1] = thisCircle[1];
                            XML.XMLObjects.Main.tempObject[curTempVar].coords[2] = thisCircle[2];
                            XML.XMLObjects.Main.tempObject[curTempVar].coords[3] = thisCircle[3];
                            XML.XMLObjects.Main.tempObject[curTempVar].absHeight = Common.Start.curItem_Global.absHeight;
                            XML.XMLObjects.Main.tempObject[curTempVar].relHeight = Common.Start.curItem_Global.relHeight;
                            XML.XMLObjects.Main.tempObject[curTempVar].viewType = Common.Start.curItem_Global.viewType;

                            XML.XMLObjects.Main.createNewXMLObject(Common.Variables.XMLObjectType2.circle, false, false, curTempVar);

                            if (runningOptimization == true)
                            {
                                // Marks the object just created, at index object2Count, as
                                // deletable.
                                STEP.Main.curFile_STEP.deletableCircle[XML.XMLObjects.Main.curFile_XML.object2Count] = true;
                            }

                            //For new NOTES 2.8 (making only in diagonal those circles generating cut points that are not in diagonal origins)
                            XML.XMLObjects.Main.curFile_XML.object2GenerationSource_STEP[XML.XMLObjects.Main.curFile_XML.object2Count] =
                                STEP.Running.Current_FILE.generationSource.arcFromBundles;
                            XML.XMLObjects.Main.curFile_XML.object2arcFromBundlesCount_STEP =
                                XML.XMLObjects.Main.curFile_XML.object2arcFromBundlesCount_STEP + 1;
                        }
                        double[] copylastCircle = new double[4];
                        copylastCircle[1] = thisCircle[1];
                        copylastCircle[2] = thisCircle[2];
                        copylastCircle[3] = thisCircle[3];

                        // A fresh copy becomes the previous circle for the next similarity check.
                        lastCircle = copylastCircle;
                    }
                } while (count25 < XML.XMLObjects.Main.tempObject[oldTempVar].circlesCount);
            }
        }
    }
}
