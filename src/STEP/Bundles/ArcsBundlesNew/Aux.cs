/*
 * Moves arc-bundle geometry between the shared STEP parsing state in Common.Start.tempArcs_STEP
 * and the per-slot objects in XML.XMLObjects.Main.tempObject, and reads and writes flags of that
 * shared state for the arc-bundle steps. tempLoad copies circles, straights, splines and their
 * global ordering into a slot. returnTotGlobalValues and calculateCutPointsApprox read that
 * ordering back, so tempLoad must have run for the slot first. fixingStraightsInArcs redraws
 * straights around a zero-length straight, and unanalysedEntities retries ellipse entities as
 * circles until analyseUnanalysedEntities reports a closed contour. Tables throughout are 1-based,
 * with row 0 unused.
 */
using System;
using System.Linq;

using Common;
using XML;
using STEP;

namespace STEP.Bundles.ArcsBundlesNew
{
    /// <summary>
    /// Every member is static and works only on static shared state; the class keeps no data of its
    /// own.
    /// </summary>
    class Aux
    {

        /// <summary>
        /// Fills slot curtempVar from the parsed STEP state and passes tempVar to
        /// manageObjectsBundle for each object kind. Both slots are restarted first when they are
        /// null or have no coords, so the writes below have an object to land on. Afterwards
        /// sortedListObject1Indices and sortedListObject1Types hold, for each global position from
        /// 1 to totGlobal, the row in the circle, straight or spline table and which of those
        /// tables it is.
        /// </summary>
        public static void tempLoad(int curtempVar, int tempVar)
        {

            // A slot counts as unloaded when it is null and also when its coords were never set;
            // both cases are restarted.
            if ((XML.XMLObjects.Main.tempObject[curtempVar] == null) || (XML.XMLObjects.Main.tempObject[curtempVar].coords == null))
            {
                XML.Running.Current_OBJECT.restart(curtempVar);
            }

            if ((XML.XMLObjects.Main.tempObject[tempVar] == null) || (XML.XMLObjects.Main.tempObject[tempVar].coords == null))
            {
                XML.Running.Current_OBJECT.restart(tempVar);
            }

                // The count comes from the shared totCircles and bounds the copy loop below.
                XML.XMLObjects.Main.tempObject[curtempVar].circlesCount = Common.Start.tempArcs_STEP.totCircles;
                // Circle rows arrive as strings. Columns 1 to 3 are parsed to doubles below and
                // column 7 is kept as text in arcCircle_orig; the other columns are not copied.
                string[,] circlesBundle = Bundles.Main.manageObjectsBundle(Common.Variables.XMLObjectType1.circle, Common.Start.tempArcs_STEP.circlesArray, tempVar);
                int i = 0;
                // Rows are copied from 1 upward, matching the 1-based table, until i reaches
                // circlesCount; e.g. with circlesCount 3, rows 1, 2 and 3 are filled.
                do
                {
                    i++;
                    XML.XMLObjects.Main.tempObject[curtempVar].circles[i, 1] = Common.Functions.convertToDouble(circlesBundle[i, 1]);
                    XML.XMLObjects.Main.tempObject[curtempVar].circles[i, 2] = Common.Functions.convertToDouble(circlesBundle[i, 2]);
                    XML.XMLObjects.Main.tempObject[curtempVar].circles[i, 3] = Common.Functions.convertToDouble(circlesBundle[i, 3]);
                    XML.XMLObjects.Main.tempObject[curtempVar].arcCircle_orig[i] = circlesBundle[i, 7];
                } while (i < XML.XMLObjects.Main.tempObject[curtempVar].circlesCount);

                // Unlike circles, straights and splines are stored as the returned string tables,
                // with no parsing.
                XML.XMLObjects.Main.tempObject[curtempVar].straights = Bundles.Main.manageObjectsBundle(Common.Variables.XMLObjectType1.straight, Common.Start.tempArcs_STEP.linesArray, tempVar);
                XML.XMLObjects.Main.tempObject[curtempVar].straightsCount = Common.Start.tempArcs_STEP.totLines;

                XML.XMLObjects.Main.tempObject[curtempVar].splines = Bundles.Main.manageObjectsBundle(Common.Variables.XMLObjectType1.spline, Common.Start.tempArcs_STEP.b_splines_Array, tempVar);
                XML.XMLObjects.Main.tempObject[curtempVar].splinesCount = Common.Start.tempArcs_STEP.tot_b_splines;

                // Builds the global ordering: column 0 of totGlobalIndex is a kind code and column
                // 1 is the row within that kind's table.
                int count_final = 0;
                do
                {   
                        count_final++;
                        // The per-kind row is stored as is, so global entry 5 with
                        // totGlobalIndex[5,1] = 2 points at row 2 of whichever table its kind
                        // selects.
                        XML.XMLObjects.Main.tempObject[curtempVar].sortedListObject1Indices[count_final] = Common.Start.tempArcs_STEP.totGlobalIndex[count_final, 1];

                        // Codes 1 and 4 both map to circle, so returnTotGlobalValues later reports
                        // either of them as code "1".
                        if ((Common.Start.tempArcs_STEP.totGlobalIndex[count_final, 0] == 1) || (Common.Start.tempArcs_STEP.totGlobalIndex[count_final, 0] == 4))
                        {
                            XML.XMLObjects.Main.tempObject[curtempVar].sortedListObject1Types[count_final] = Common.Variables.XMLObjectType1.circle;
                        }
                        else
                        {
                            if(Common.Start.tempArcs_STEP.totGlobalIndex[count_final, 0] == 2)
                            {
                                XML.XMLObjects.Main.tempObject[curtempVar].sortedListObject1Types[count_final] = Common.Variables.XMLObjectType1.straight;
                            }
                            else
                            {
                                // A code outside 1 to 4 writes no type, leaving whatever
                                // sortedListObject1Types already held at that position.
                                if(Common.Start.tempArcs_STEP.totGlobalIndex[count_final, 0] == 3)
                                {
                                    XML.XMLObjects.Main.tempObject[curtempVar].sortedListObject1Types[count_final] = Common.Variables.XMLObjectType1.spline;
                                }
                            }
                        }

                } while (count_final < Common.Start.tempArcs_STEP.totGlobal);
        }

        /// <summary>
        /// Gathers the slot's whole ordered geometry as a code-tagged string table, plus the circle
        /// at global position count1. It hands both, with the other arguments as given, to
        /// STEP.Arcs.Calculations.calculateCutPointsApprox and returns that result. The element at
        /// count1 is read from the circles table, so position count1 is expected to be a circle.
        /// </summary>
        public static string[] calculateCutPointsApprox(int cur_tempVar, int count1, int count2, int coordsNo, bool first_choice, int cutPointPos, double[,] prevVals)
        {
            string[,] totGlobalValues = returnTotGlobalValues(cur_tempVar);
            int indexVal = XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Indices[count1];
            // Slot 0 is a zero filler, so the three circle values sit at indices 1 to 3, as in the
            // circles table columns.
            double[] circle1Coords = { 0, XML.XMLObjects.Main.tempObject[cur_tempVar].circles[indexVal, 1], XML.XMLObjects.Main.tempObject[cur_tempVar].circles[indexVal, 2], XML.XMLObjects.Main.tempObject[cur_tempVar].circles[indexVal, 3] };
            return STEP.Arcs.Calculations.calculateCutPointsApprox(totGlobalValues, circle1Coords, count1, count2, coordsNo, first_choice, cutPointPos, prevVals);
        }

        /// <summary>
        /// Turns the slot's ordering back into one string table, one row per element, each row
        /// starting with a kind code: "1" followed by three circle values, "2" by two straight
        /// values, "3" by four spline values. Example: 2 circles, 1 straight and 0 splines give
        /// rows 1 to 3 of a 4-row table.
        /// </summary>
        private static string[,] returnTotGlobalValues(int cur_tempVar)
        {
            int totGlobalCount = XML.XMLObjects.Main.tempObject[cur_tempVar].circlesCount + XML.XMLObjects.Main.tempObject[cur_tempVar].straightsCount + XML.XMLObjects.Main.tempObject[cur_tempVar].splinesCount;

            // One extra row keeps the table 1-based. Five columns fit the code plus the widest
            // entry, a spline's four values.
            string[,] totGlobalValues = new string[totGlobalCount + 1, 5];

            int count_global = 0;
            do
            {
                count_global++;
                int indexVal = XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Indices[count_global];

                if (XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[count_global] == Common.Variables.XMLObjectType1.circle)
                {
                    // Circle values are held as doubles in the slot, so they are turned back into
                    // strings here; straights and splines are already strings.
                    totGlobalValues[count_global, 0] = "" + 1;
                    totGlobalValues[count_global, 1] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.tempObject[cur_tempVar].circles[indexVal, 1]);
                    totGlobalValues[count_global, 2] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.tempObject[cur_tempVar].circles[indexVal, 2]);
                    totGlobalValues[count_global, 3] = Common.Functions.convertDoubleToString(XML.XMLObjects.Main.tempObject[cur_tempVar].circles[indexVal, 3]);
                }
                else
                {
                    // Columns an element does not use stay null, e.g. columns 3 and 4 for a
                    // straight.
                    if (XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[count_global] == Common.Variables.XMLObjectType1.straight)
                    {
                        totGlobalValues[count_global, 0] = "" + 2;
                        totGlobalValues[count_global, 1] = XML.XMLObjects.Main.tempObject[cur_tempVar].straights[indexVal, 1];
                        totGlobalValues[count_global, 2] = XML.XMLObjects.Main.tempObject[cur_tempVar].straights[indexVal, 2];
                    }
                    else if (XML.XMLObjects.Main.tempObject[cur_tempVar].sortedListObject1Types[count_global] == Common.Variables.XMLObjectType1.spline)
                    {
                        totGlobalValues[count_global, 0] = "" + 3;
                        totGlobalValues[count_global, 1] = XML.XMLObjects.Main.tempObject[cur_tempVar].splines[indexVal, 1];
                        totGlobalValues[count_global, 2] = XML.XMLObjects.Main.tempObject[cur_tempVar].splines[indexVal, 2];
                        totGlobalValues[count_global, 3] = XML.XMLObjects.Main.tempObject[cur_tempVar].splines[indexVal, 3];
                        totGlobalValues[count_global, 4] = XML.XMLObjects.Main.tempObject[cur_tempVar].splines[indexVal, 4];
                    }
                }


            } while (count_global < totGlobalCount);
            return totGlobalValues;
        }

        /// <summary>
        /// Clears all four inversion flags of the shared state in one call.
        /// </summary>
        public static void resetCurProvokedInversion()
        {
            Common.Start.tempArcs_STEP.curProvokedInversion = false;
            Common.Start.tempArcs_STEP.curProvokedInversion2 = false;
            Common.Start.tempArcs_STEP.curProvokedInversion3 = false;
            Common.Start.tempArcs_STEP.curProvokedInversion4 = false;
        }
        /// <summary>
        /// Index 1 to 4 picks the flag to set; any other index changes nothing.
        /// </summary>
        public static void setCurProvokedInversion(int index, bool new_value)
        {
            if (index == 1)
            {
                Common.Start.tempArcs_STEP.curProvokedInversion = new_value;
            }
            else if (index == 2)
            {
                Common.Start.tempArcs_STEP.curProvokedInversion2 = new_value;
            }
            else if (index == 3)
            {
                Common.Start.tempArcs_STEP.curProvokedInversion3 = new_value;
            }
            else if (index == 4)
            {
                Common.Start.tempArcs_STEP.curProvokedInversion4 = new_value;
            }
        }

        /// <summary>
        /// Index 1 to 3 picks its own flag, and every other index, including 0 or 5, falls through
        /// to the fourth flag.
        /// </summary>
        public static bool getCurProvokedInversion(int index)
        {
            if (index == 1)
            {
                return Common.Start.tempArcs_STEP.curProvokedInversion;
            }
            else if (index == 2)
            {
                return Common.Start.tempArcs_STEP.curProvokedInversion2;
            }
            else if(index == 3)
            {
                return Common.Start.tempArcs_STEP.curProvokedInversion3;
            }
            else 
            {
                return Common.Start.tempArcs_STEP.curProvokedInversion4;
            }

        }

        /// <summary>
        /// Arrays are reference types, so the shared state keeps the caller's own arrays. Later
        /// changes the caller makes to them are seen through getcurLine1Coords and
        /// getcurLine2Coords.
        /// </summary>
        public static void setcurLineCoords(double[] curline1Coords, double[] curline2Coords)
        {
            Common.Start.tempArcs_STEP.curLine1Coords = curline1Coords;
            Common.Start.tempArcs_STEP.curLine2Coords = curline2Coords;
        }
        public static double[] getcurLine1Coords()
        {
            return Common.Start.tempArcs_STEP.curLine1Coords;
        }
        public static double[] getcurLine2Coords()
        {
            return Common.Start.tempArcs_STEP.curLine2Coords;
        }
        public static bool getStepBackCase()
        {
            return Common.Start.tempArcs_STEP.stepBackCase;
        }
        public static void setStepBackCase(bool status)
        {
            Common.Start.tempArcs_STEP.stepBackCase = status;
        }

        public static bool getrightArc()
        {
            return Common.Start.tempArcs_STEP.rightArc;
        }

        public static bool getrightArc2()
        {
            return Common.Start.tempArcs_STEP.rightArc2;
        }

        /// <summary>
        /// Index 1 sets rightArc and index 2 sets rightArc2; any other index is ignored.
        /// </summary>
        public static void setrightArc(int index, bool value)
        {
            if(index == 1)
            {
                Common.Start.tempArcs_STEP.rightArc = value;
            }
            else if(index == 2)
            {
                Common.Start.tempArcs_STEP.rightArc2 = value;
            }
        }

        public static bool getallStraightsWrong()
        {
            return Common.Start.tempArcs_STEP.allStraightsWrong;
        }

        public static bool getallSplinesWrong()
        {
            return Common.Start.tempArcs_STEP.allSplinesWrong;
        }
        
        /// <summary>
        /// True only for exactly two valid circles, no valid straights or splines, and an added
        /// angle strictly between 0 and 360. An added angle of 0 or 360 therefore fails.
        /// </summary>
        public static bool validElements()
        {
            return ((Common.Start.tempArcs_STEP.validCirclesCount == 2) && (Common.Start.tempArcs_STEP.validStraightsCount == 0) && (Common.Start.tempArcs_STEP.validSplinesCount == 0) && Common.Start.tempArcs_STEP.validIncAnglesAdd > 0 && Common.Start.tempArcs_STEP.validIncAnglesAdd < 360);
        }

        public static int getcontainedBoundedCount()
        {
            return Common.Start.tempArcs_STEP.containedBoundedCount;
        }

        /// <summary>
        /// Returns false when the two circles' rows in ArcsBundle_variables.anglesCircles (columns
        /// 1 and 2) and the final angles meet one of four 5 % closeness tests. It also returns
        /// false when determineAnglesAlreadyThere reports the angles as already present; otherwise
        /// it returns true. The tests run in order and the first match decides.
        /// </summary>
        public static bool checkPotentialArcIsValid(int count1_proper, int temp_count_proper, double finalAngle1, double finalAngletemp)
        {
            bool raceCheckOk = true;
            // Example: anglesCircles[count1,1] = 30 and anglesCircles[temp,1] = 60 with
            // finalAngletemp = 98 give the band 93.1 to 102.9, so finalAngle1 = 100 fails the
            // check.
            if( (ArcsBundle_variables.anglesCircles[count1_proper, 1] < ArcsBundle_variables.anglesCircles[temp_count_proper, 1]) && (finalAngle1 >= (0.95 * finalAngletemp)) && (finalAngle1 <= (1.05 * finalAngletemp)))//0.95-1.05
            {
                raceCheckOk = false;
            }
            else
            {
                // Mirror test, with the roles of the two rows and of the two final angles swapped.
                if ((ArcsBundle_variables.anglesCircles[temp_count_proper, 1] < ArcsBundle_variables.anglesCircles[count1_proper, 1]) && (finalAngletemp >= (0.95 * finalAngle1)) && (finalAngletemp <= (1.05 * finalAngle1)))//0.95-1.05
                {
                    raceCheckOk = false;
                }
                else
                {
                    // Compares a negative finalAngle1 with the temp row's column-1 angle measured
                    // from 360. Example: anglesCircles[temp,1] = 60 gives 300, so finalAngle1 =
                    // -290 (inside 285 to 315) fails the check when |anglesCircles[count1,1]| is
                    // above 60.
                    if ((Math.Abs(ArcsBundle_variables.anglesCircles[temp_count_proper, 1]) < Math.Abs(ArcsBundle_variables.anglesCircles[count1_proper, 1])) && (finalAngle1 < 0) && (Math.Abs(finalAngle1) >= (0.95 * Math.Abs(ArcsBundle_variables.anglesCircles[temp_count_proper, 1] - 360))) && (Math.Abs(finalAngle1) <= (1.05 * Math.Abs(ArcsBundle_variables.anglesCircles[temp_count_proper, 1] - 360))))//0.95-1.05
                    {
                        raceCheckOk = false;
                    }
                    else
                    {
                        // Counterpart for a negative finalAngletemp. It is gated on column 2 of
                        // both rows, while its band uses column 1 of count1_proper's row.
                        if ((Math.Abs(ArcsBundle_variables.anglesCircles[count1_proper, 2]) < Math.Abs(ArcsBundle_variables.anglesCircles[temp_count_proper, 2])) && (finalAngletemp < 0) && (Math.Abs(finalAngletemp) >= (0.95 * Math.Abs(ArcsBundle_variables.anglesCircles[count1_proper, 1] - 360))) && (Math.Abs(finalAngletemp) <= (1.05 * Math.Abs(ArcsBundle_variables.anglesCircles[count1_proper, 1] - 360))))//0.95-1.05
                        {
                            raceCheckOk = false;
                        }

                        else
                        {
                            //AUXILIARY ARC ALREADY THERE!
                            if (XML.ObjectsType1.Similarity.determineAnglesAlreadyThere(ArcsBundle_variables.anglesCircles[temp_count_proper,1], ArcsBundle_variables.anglesCircles[temp_count_proper,2], ArcsBundle_variables.anglesCircles[count1_proper,1] , ArcsBundle_variables.anglesCircles[count1_proper,2] ))
                            {
                                // Reached only when none of the four band tests matched.
                                raceCheckOk = false;
                            }
                        }
                    }
                }
            }

            return raceCheckOk;
        }

        /// <summary>
        /// Parses one endpoint string into coordinates and builds a bounds array whose slots 1 and
        /// 2 both hold x and whose slots 3 and 4 both hold y. updatingMaxMin then merges it with
        /// maxMinToUpdate. Example: an endpoint with x 2 and y 5 gives {0, 2, 2, 5, 5} before
        /// merging.
        /// </summary>
        public static double[] maxMinUpdateFromEndPoint(string endPoint, double[] maxMinToUpdate)
        {
            double[] maxMinVals = new double[5];
            double[] pointCoords = Common.Functions.valsInStraightString(endPoint);
            maxMinVals[1] = pointCoords[1];
            maxMinVals[2] = pointCoords[1];
            maxMinVals[3] = pointCoords[2];
            maxMinVals[4] = pointCoords[2];

            double[] newMaxMinVals = Common.Functions.updatingMaxMin(maxMinVals, maxMinToUpdate);

            return newMaxMinVals;
        }

        /// <summary>
        /// Looks for a zero-length straight whose point lies on the group's x bounds and is touched
        /// by exactly two other straights. Those two are redrawn to meet at an axis-aligned corner
        /// instead of at that point, or merged into one straight when their far ends have alike x
        /// values. Valid rows are packed from row 1 into a table of the same size. Another
        /// zero-length straight, or a third straight touching the point, returns the input table
        /// instead.
        /// </summary>
        public static string[,] fixingStraightsInArcs(string[,] inputStraights)
        {
            string[,] finalStraights = new string[inputStraights.GetLength(0), inputStraights.GetLength(1)];

            // Bounds of all the straights; slots 1 and 2 are compared with a point's x below.
            double[] maxMinVals = Common.Functions.maxMinGroupStraights(inputStraights);
            int ind = 0;

            int count = 0;
            int not_aligned_count = 0;
            bool firstNone = false;
            bool error = false;
            // Slots 1 and 2 hold the source rows of the two straights that touch pointAligned;
            // slot 0 is unused.
            int[] indAligned = new int[3];
            string pointAligned = "";
            // Maps each packed row of finalStraights to its source row in inputStraights, so the
            // second pass can still find the aligned straights after packing has shifted them.
            int[] indWholeStraight = new int[inputStraights.GetLength(0) + 1];
            do
            {
                count++;
                // Rows missing an endpoint, or with no comma in either endpoint, are dropped, and
                // later rows shift up; e.g. if row 2 is dropped, source row 3 lands in packed row
                // 2.
                if ((inputStraights[count, 1] != null) && (inputStraights[count, 2] != null) && ((inputStraights[count, 1]).Contains(',')) && ((inputStraights[count, 2]).Contains(',')))
                {
                    ind++;
                    indWholeStraight[ind] = count;
                    // Columns 1 to 7 are copied; column 0 is not.
                    for (int c = 1; c <= 7; c++)
                    {
                        finalStraights[ind, c] = inputStraights[count, c];

                    }
                    // Identical endpoint strings mark a zero-length straight. Once error is set,
                    // no further one is analysed.
                    if ((inputStraights[count, 1] == inputStraights[count, 2]) && !error)
                    {
                        if (firstNone)
                        {
                            firstNone = false;
                            error = true;
                            break;
                        }
                        else
                        {
                            double[] pointCoords1 = Common.Functions.valsInStraightString(inputStraights[count, 1]);
                            // Only a point whose x exactly equals slot 1 or 2 of the bounds is
                            // used. Otherwise the zero-length straight stays as copied and nothing
                            // else happens.
                            if ((pointCoords1[1] == maxMinVals[1]) || (pointCoords1[1] == maxMinVals[2]))
                            {
                                pointAligned = inputStraights[count, 1];
                                // Scans every other valid source row, 1 to length-1, for straights
                                // that end at pointAligned.
                                for (int c1 = 1; c1 <= inputStraights.GetLength(0) - 1; c1++)
                                {
                                    if ((c1 != count) && (inputStraights[c1, 1] != null) && (inputStraights[c1, 2] != null) && ((inputStraights[c1, 1]).Contains(',')) && ((inputStraights[c1, 2]).Contains(',')))
                                    {
                                        // A second zero-length straight sets error, so the method
                                        // returns the input table.
                                        if (inputStraights[c1, 1] == inputStraights[c1, 2])
                                        {
                                            error = true;
                                            break;
                                        }
                                        else
                                        {
                                            if ((inputStraights[c1, 1] == pointAligned) || (inputStraights[c1, 2] == pointAligned))
                                            {
                                                // Counts the straights that touch the point. A third
                                                // one sets error, so indAligned keeps at most two
                                                // source rows.
                                                not_aligned_count++;
                                                if (not_aligned_count > 2)
                                                {
                                                    error = true;
                                                    break;
                                                }
                                                indAligned[not_aligned_count] = c1;

                                            }

                                        }
                                    }

                                }

                            }

                        }


                    }
                }
            } while (count < inputStraights.GetLength(0) - 1);

            // On error the input table itself is returned, not the packed copy.
            if (error)
            {
                finalStraights = inputStraights;
            }
            else
            {
                // With fewer than two touching straights, the packed copy is returned as built.
                if (not_aligned_count == 2)
                {
                    // pnt1 and pnt2 become the far ends of the two touching straights, i.e. the
                    // ends that are not pointAligned.
                    string pnt1 = inputStraights[indAligned[1], 1];
                    if (pnt1 == pointAligned)
                    {
                        pnt1 = inputStraights[indAligned[1], 2];
                    }
                    string pnt2 = inputStraights[indAligned[2], 1];
                    if (pnt2 == pointAligned)
                    {
                        pnt2 = inputStraights[indAligned[2], 2];
                    }

                    double[] pointCoords1 = Common.Functions.valsInStraightString(pnt1);
                    double pnt1X = pointCoords1[1];
                    double pnt1Y = pointCoords1[2];
                    double[] pointCoords2 = Common.Functions.valsInStraightString(pnt2);
                    double pnt2X = pointCoords2[1];
                    double pnt2Y = pointCoords2[2];
                    double[] pointCoords3 = Common.Functions.valsInStraightString(pointAligned);
                    double pnt3X = pointCoords3[1];

                    // Equal far ends leave the packed copy as built.
                    if (pnt1 != pnt2)
                    {
                        // Goes on only when pointAligned's x lies strictly left of both far ends
                        // or strictly right of both.
                        if (((pnt3X < pnt1X) && (pnt3X < pnt2X)) || ((pnt3X > pnt1X) && (pnt3X > pnt2X)))
                        {
                            string minStr1 = pnt1;
                            double minX1 = pnt1X;
                            double minY1 = pnt1Y;
                            string minStr2 = pnt2;
                            double minX2 = pnt2X;
                            double minY2 = pnt2Y;
                            // Orders the far ends by x so that minStr1 has the smaller x; e.g.
                            // pnt1 (4,3) and pnt2 (2,0) give minStr1 (2,0) and minStr2 (4,3).
                            if (pnt2X < pnt1X)
                            {
                                minStr1 = pnt2;
                                minX1 = pnt2X;
                                minY1 = pnt2Y;
                                minStr2 = pnt1;
                                minX2 = pnt1X;
                                minY2 = pnt1Y;
                            }
                            // This pass walks the packed rows of finalStraights and finds the
                            // aligned straights by their source rows, through indWholeStraight.
                            count = 0;
                            do
                            {
                                count++;
                                if ((finalStraights[count, 1] != null) && (finalStraights[count, 2] != null))
                                {
                                    if (indWholeStraight[count] == indAligned[1])
                                    {
                                        // When comparingSimilarVals judges the two far-end x
                                        // values alike at 0.985, the first straight becomes pnt1
                                        // to pnt2 and the second is cleared below, merging them
                                        // into one straight.
                                        if (Common.Functions.comparingSimilarVals(pnt1X, pnt2X, 0.985))
                                        {
                                            finalStraights[count, 1] = pnt1;
                                            finalStraights[count, 2] = pnt2;
                                        }
                                        else
                                        {
                                            // Otherwise the corner takes x from minStr1 and y from
                                            // minStr2. Example: pointAligned x 0 with far ends
                                            // (2,0) and (4,3) gives pnt3X < pnt1X, so this row
                                            // becomes (2,0) to the corner with x 2 and y 3.
                                            if (pnt3X < pnt1X)
                                            {
                                                finalStraights[count, 1] = minStr1;
                                                finalStraights[count, 2] = Common.Functions.convertDoubleToString(minX1) + "," + Common.Functions.convertDoubleToString(minY2);
                                            }
                                            else
                                            {
                                                // With pointAligned on the right, the corner is
                                                // (minX2, minY1) and this row starts at the far end
                                                // with the larger x.
                                                if (pnt3X > pnt1X)
                                                {
                                                    finalStraights[count, 1] = minStr2;
                                                    finalStraights[count, 2] = Common.Functions.convertDoubleToString(minX2) + "," + Common.Functions.convertDoubleToString(minY1);
                                                }
                                            }
                                        }


                                    }
                                    else
                                    {
                                        if (indWholeStraight[count] == indAligned[2])
                                        {
                                            if (Common.Functions.comparingSimilarVals(pnt1X, pnt2X, 0.985))
                                            {
                                                // Both endpoints are cleared, because the first
                                                // straight now spans both far ends.
                                                finalStraights[count, 1] = null;
                                                finalStraights[count, 2] = null;
                                            }
                                            else
                                            {
                                                if (pnt3X < pnt1X)
                                                {

                                                    // Second leg of the corner, from the corner to
                                                    // minStr2; in the example, from (2,3) to (4,3).
                                                    finalStraights[count, 1] = Common.Functions.convertDoubleToString(minX1) + "," + Common.Functions.convertDoubleToString(minY2);
                                                    finalStraights[count, 2] = minStr2;
                                                }
                                                else
                                                {
                                                    if (pnt3X > pnt1X)
                                                    {
                                                        // Mirror leg for pointAligned on the right, from the
                                                        // corner (minX2, minY1) to minStr1.
                                                        finalStraights[count, 1] = Common.Functions.convertDoubleToString(minX2) + "," + Common.Functions.convertDoubleToString(minY1);
                                                        finalStraights[count, 2] = minStr1;
                                                    }
                                                }
                                            }


                                        }
                                    }

                                }

                            } while (count < inputStraights.GetLength(0) - 1);
                        }
                    }

                }
            }

            return finalStraights;
        }

        /// <summary>
        /// Runs when entities were left unanalysed and the arcs bundle for tempVar is not yet a
        /// valid closed object. Each ellipse entity is read into slot tempVar + 1 and turned into
        /// circles, first with coords[3] and then with coords[4] as the radius, rerunning
        /// arcFromBundles after each. It stops at the first circle after which
        /// analyseUnanalysedEntities reports a valid, closed object. Circles accumulate in the
        /// shared arrays; the first is not removed before the second is tried.
        /// </summary>
        public static void unanalysedEntities(int notAnalysedCount, string[,] notAnalysed, int tempVar, string startLine)
        {
            // A zero or negative notAnalysedCount leaves all state untouched.
            if (notAnalysedCount > 0)
            {
                XML.XMLObjects.Functions.fromObjectToValues(XML.XMLObjects.Main.curFile_XML.object2Count, false, tempVar); //XML VALUES IN TOTAL SEARCH OBJECT (object1)
                if (analyseUnanalysedEntities(tempVar, Common.Variables.XMLObjectType2.arcsbundle, "ellipse"))
                {
                    Edges.extractInfo_edge_loop(startLine, true, tempVar, true, false);
                    // The ellipse is read into the slot after tempVar, so tempVar's own slot is
                    // not restarted by this loop.
                    int temp_count = tempVar + 1;
                    if (XML.XMLObjects.Main.tempObject[temp_count] == null)
                    {
                        XML.Running.Current_OBJECT.restart(temp_count);
                    }
                    for (int count = 1; count <= notAnalysedCount; count++)
                    {
                        // A row needs both columns at least 5 characters long and column 1 naming
                        // an ellipse in any letter case; e.g. "ELLIPSE(" passes.
                        if ((notAnalysed[count, 0] != null) && (notAnalysed[count, 1] != null) && (notAnalysed[count, 0].Length >= 5) && (notAnalysed[count, 1].Length >= 5) && (notAnalysed[count, 1].ToLower().Contains("ellipse")))
                        {
                            XML.Running.Current_OBJECT.restart(temp_count);
                            ExtractFinalVals.extractFromEntity(notAnalysed[count, 1], STEP.Running.Current_FILE.object1Entities.ellipse, temp_count, 1, false);
                                                
                            bool stopAllCheck = false;
                            // An ellipse is tried only when coords[3] and coords[4] are both
                            // positive; otherwise it is skipped.
                            if ((XML.XMLObjects.Main.tempObject[temp_count].coords[3] > 0) && (XML.XMLObjects.Main.tempObject[temp_count].coords[4] > 0))
                            {
                                // Rows 1 and 2 are the two candidate circles. Both copy coords[1]
                                // and coords[2], and column 3 takes coords[3] for the first and
                                // coords[4] for the second; row 0 and column 0 stay unused.
                                double[,] tempCoords = new double[3, 4];
                                for (int i = 1; i <= 2; i++)
                                {
                                    for (int j = 1; j <= 2; j++)
                                    {
                                        tempCoords[i, j] = XML.XMLObjects.Main.tempObject[temp_count].coords[j];
                                    }

                                }
                                tempCoords[1, 3] = XML.XMLObjects.Main.tempObject[temp_count].coords[3];
                                tempCoords[2, 3] = XML.XMLObjects.Main.tempObject[temp_count].coords[4];

                                for (int j = 1; j <= 2; j++)
                                {
                                    // The ellipse line is parsed again on each pass so that the
                                    // new circle entity can reuse the ellipse's entity reference
                                    // number.
                                    double[] globVals = STEP.Reading.Parsing.analyseLine(notAnalysed[count, 1], 1, true);
                                    Common.Start.tempArcs_STEP.totCircles++;
                                    // This builds the circle as entity text, for example "CIRCLE(
                                    // '', #12, 3.5)".
                                    Common.Start.tempArcs_STEP.circlesArray[Common.Start.tempArcs_STEP.totCircles] = "CIRCLE( '', #" + (int)globVals[1] + ", " + Common.Functions.convertDoubleToString(tempCoords[j, 3]) + ")"; //globVal[1] has the entity index
                                    // Registers the circle in the global ordering with code 1 and
                                    // its new circlesArray row, the same form tempLoad reads.
                                    Common.Start.tempArcs_STEP.totGlobal++;
                                    Common.Start.tempArcs_STEP.totGlobalIndex[Common.Start.tempArcs_STEP.totGlobal, 0] = 1;
                                    Common.Start.tempArcs_STEP.totGlobalIndex[Common.Start.tempArcs_STEP.totGlobal, 1] = Common.Start.tempArcs_STEP.totCircles;


                                    //ARCS BUNDLE CALCULATIONS
                                    Main.arcFromBundles(temp_count);

                                    //After Ellipse Check is there a Circle XML Object?!
                                    if (XML.XMLObjects.Main.curFile_XML.validXMLObjectCreated)
                                    {
                                        XML.XMLObjects.Functions.fromObjectToValues(XML.XMLObjects.Main.curFile_XML.object2Count, false, tempVar); //XML VALUES IN TOTAL SEARCH OBJECT (object1)
                                        // A false result means a valid object exists and its
                                        // contour is closed. The second circle is then not tried
                                        // and, through stopAllCheck, no later ellipse is tried
                                        // either.
                                        if (analyseUnanalysedEntities(temp_count, Common.Variables.XMLObjectType2.arcsbundle, "ellipse") == false)
                                        {
                                            stopAllCheck = true;
                                            break;

                                        }
                                    }
                                }
                            }
                            if (stopAllCheck)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true while work remains. That holds only for arcsbundle with an entity name
        /// containing "ellipse" in any case, and then only when no valid XML object was created or
        /// curTempVar's arcs-bundle contour is not closed. Every other combination returns false.
        /// </summary>
        public static bool analyseUnanalysedEntities(int curTempVar, Common.Variables.XMLObjectType2 object2ToAnalyse, string curUnanalysedEntity)
        {
            bool unanalizedEntityFound = false;

            if (object2ToAnalyse == Common.Variables.XMLObjectType2.arcsbundle)
            {
                if (curUnanalysedEntity.ToLower().Contains("ellipse"))
                {
                    if (XML.XMLObjects.Main.curFile_XML.validXMLObjectCreated == false)
                    {
                        unanalizedEntityFound = true;
                    }
                    else
                    {
                        // contourIsClosed_arcsBundle is consulted only once a valid object exists.
                        if (XML.ObjectImprovements.ClosedContour.contourIsClosed_arcsBundle(curTempVar, false, false) == false)
                        {
                            unanalizedEntityFound = true;
                        }
                    }
                }
            }

            return unanalizedEntityFound;
        }
    }
}
