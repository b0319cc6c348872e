/*
 * Reads STEP entities of type circle, line, B-spline curve, bounded curve or ellipse and writes
 * their values into XML.XMLObjects.Main.tempObject[curTempVar]. extractFromEntity is the entry
 * point: it restarts a missing temporary object and passes the entity line to one private
 * extractor. The extractors follow numeric references through Functions.readLine and
 * Reading.Parsing.analyseLine until they reach point lines. They project each point with
 * Functions.adaptValsToViewType for the current view type, scale it by unitsConversionFactor and
 * round it to six decimals. Shared state lives in Common.Start.curItem_Global (view type, object
 * type flags, relative height) and in curSplineEnd, which carries a bounded curve's slot between
 * calls.
 */
using System;

namespace STEP
{
    internal class ExtractFinalVals
    {
        /// <summary>
        /// Slot within the current spline row for extractFrom_bounded_curve, kept between calls so
        /// several bounded curves can fill one row. The value -1 makes that method open a new row;
        /// other values continue the current row, and the slot resets to 0 each time a row reaches
        /// four points.
        /// </summary>
        public static int curSplineEnd;

        /// <summary>
        /// subType selects the B-spline path (1 reads control points directly, any other value
        /// follows pcurve references) and is also passed to extractFrom_bounded_curve.
        /// from_edge_loop matters only for lines, and entity kinds not tested below are ignored. An
        /// exception escaping an extractor is reported with the file name and is not rethrown.
        /// </summary>
        public static void extractFromEntity(string startingString, 
            STEP.Running.Current_FILE.object1Entities targetEntity, int curTempVar, int subType = 1, bool from_edge_loop = false)
        {
            try
            {
                // Runs on every call, including nested calls made from
                // extractFrom_b_spline_curve_with_knots2.
                Common.Start.curItem_Global.XMLObjectType2 = Common.Variables.XMLObjectType2.undefined;

                // The extractors index tempObject[curTempVar] directly, so a null slot must be
                // restarted first.
                if (XML.XMLObjects.Main.tempObject[curTempVar] == null)
                    XML.Running.Current_OBJECT.restart(curTempVar);

                if (targetEntity == STEP.Running.Current_FILE.object1Entities.circle)
                {
                    extractFrom_circle(startingString, curTempVar);
                }
                else if (targetEntity == STEP.Running.Current_FILE.object1Entities.line)
                {
                    extractFrom_line(startingString, curTempVar, from_edge_loop);
                }
                else if (targetEntity == STEP.Running.Current_FILE.object1Entities.b_spline_curve_with_knots)
                {
                    if (subType == 1)
                        extractFrom_b_spline_curve_with_knots(startingString, curTempVar);
                    else
                        extractFrom_b_spline_curve_with_knots2(startingString, curTempVar);
                }
                else if (targetEntity == STEP.Running.Current_FILE.object1Entities.bounded_curve)
                {
                    extractFrom_bounded_curve(startingString, subType, curTempVar);
                }
                else if (targetEntity == STEP.Running.Current_FILE.object1Entities.ellipse)
                {
                    extractFrom_ellipse(startingString, curTempVar);
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was an error while extracting values from an entity in file " + Common.Start.curFile_Global.fileName
                    , "", 3000, true, true);
            }
        }

        /// <summary>
        /// Follows two references from the circle line to its point line. It stores the two
        /// projected coordinates and the radius as a new row of the circles table, with the row's
        /// relative height and view type kept in parallel arrays.
        /// </summary>
        private static void extractFrom_circle(string startingString, int curTempVar)
        {
            int j;
            Common.Start.curItem_Global.XMLObjectType1 = Common.Variables.XMLObjectType1.circle;

            try 
            {
                // The first number from argument 1 is the line read next; the first number from
                // argument 2 is the radius.
                double[] result = Reading.Parsing.analyseLine(startingString, 1, true);
                double[] result2 = Reading.Parsing.analyseLine(startingString, 2, true);
                double radius = result2[1];
                string nextString = Functions.readLine(Convert.ToInt32(result[1]), true);
                double[] result3 = Reading.Parsing.analyseLine(nextString, 1, true);
                // coords keeps the 1-based layout used for the parsed arrays here: index 0 stays
                // unused, and values are copied from result4[1] up.
                double[] coords = new double[13];
                string nextString2 = Functions.readLine(Convert.ToInt32(result3[1]), true);
                double[] result4 = Reading.Parsing.analyseLine(nextString2, 1, true);
                j = 0;
                do
                {
                    j++;
                    coords[j] = result4[j];
                } while (j < result4.GetLength(0) - 1);
                // The view type must be settled before adaptValsToViewType reads
                // curItem_Global.viewType.
                Heights.heights_viewType_main();
                double[] checkDesiredCoords = Functions.adaptValsToViewType(coords, Common.Start.curItem_Global.viewType, Common.Variables.XMLObjectType1.circle);
                // Values are scaled to the file's units and rounded to six decimals; with a factor
                // of 10, for example, 1.23456789 becomes 12.345679.
                XML.XMLObjects.Main.tempObject[curTempVar].coords[1] = Math.Round(checkDesiredCoords[1] * Main.curFile_STEP.unitsConversionFactor, 6);
                XML.XMLObjects.Main.tempObject[curTempVar].coords[2] = Math.Round(checkDesiredCoords[2] * Main.curFile_STEP.unitsConversionFactor, 6);
                XML.XMLObjects.Main.tempObject[curTempVar].coords[3] = Math.Round(radius * Main.curFile_STEP.unitsConversionFactor, 6);
                // The count is incremented before use, so the new row index also files relHeight
                // and viewType. Rows start at 1 when the count starts at 0.
                XML.XMLObjects.Main.tempObject[curTempVar].circlesCount = XML.XMLObjects.Main.tempObject[curTempVar].circlesCount + 1;
                XML.XMLObjects.Main.tempObject[curTempVar].circlesRelHeight[XML.XMLObjects.Main.tempObject[curTempVar].circlesCount] = 
                    Common.Start.curItem_Global.relHeight;
                XML.XMLObjects.Main.tempObject[curTempVar].circlesViewType[XML.XMLObjects.Main.tempObject[curTempVar].circlesCount] = Common.Start.curItem_Global.viewType;
                j = 0;
                do {
                    j++;
                    XML.XMLObjects.Main.tempObject[curTempVar].circles[XML.XMLObjects.Main.tempObject[curTempVar].circlesCount, j] =
                        XML.XMLObjects.Main.tempObject[curTempVar].coords[j];
                } while (j < 3);
            }
            catch
            {
                Common.Functions.errorManagement("There was an error while extracting values from a circle in file " + Common.Start.curFile_Global.fileName
                    , "", 3000, true, true);
            }

            // Runs after the catch too, so the object type is cleared even when extraction fails.
            Common.Start.curItem_Global.XMLObjectType1 = Common.Variables.XMLObjectType1.undefined;
        }

        /// <summary>
        /// Edge-loop mode reads both endpoints from startingString and stores them as "x,y" strings
        /// in a new straights row. The other mode reads a single point into coords and
        /// straights_tempCoords for the new row and writes no straights string. Both modes store
        /// the unprojected point in straightsOrigInfo.
        /// </summary>
        private static void extractFrom_line(string startingString, int curTempVar, bool from_edge_loop)
        {
            int j;
            Common.Start.curItem_Global.XMLObjectType1 = Common.Variables.XMLObjectType1.straight;

            try 
            {
                double[] coords = null;
                Heights.heights_viewType_main();
                if (from_edge_loop == true)
                {
                    XML.XMLObjects.Main.tempObject[curTempVar].straightsCount = XML.XMLObjects.Main.tempObject[curTempVar].straightsCount + 1;
                    int k = 0;
                    int m = 1;
                    // m runs 2 then 3 while k runs 1 then 2. The point reached through argument 2
                    // becomes column 1, the start, and the point reached through argument 3
                    // becomes column 2, the end.
                    do
                    {
                        m++;
                        k++;
                        double[] result = Reading.Parsing.analyseLine(startingString, m, true);
                        string nextString = Functions.readLine(Convert.ToInt32(result[1]), true);
                        nextString = Reading.Parsing.skipLine(nextString);
                        coords = Reading.Parsing.analyseLine(nextString, 1, true);
                        double[] checkDesiredCoords = Functions.adaptValsToViewType(coords, Common.Start.curItem_Global.viewType, Common.Variables.XMLObjectType1.straight);
                        j = 0;
                        do
                        {
                            j++;
                            // Only the two projected values are scaled and rounded, because only
                            // they go into the "x,y" string.
                            checkDesiredCoords[j] = Math.Round(checkDesiredCoords[j] * Main.curFile_STEP.unitsConversionFactor, 6);
                        } while (j < 2);
                        XML.XMLObjects.Main.tempObject[curTempVar].straights[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, k] =
                            Common.Functions.convertDoubleToString(checkDesiredCoords[1]) + "," + Common.Functions.convertDoubleToString(checkDesiredCoords[2]);
                    } while (k < 2);
                    // Equal strings mean both ends project to one point in the current view. A
                    // vector is then fetched by following argument 2 of lastCoordsLine through
                    // three line reads, and its view type is tried instead.
                    if (XML.XMLObjects.Main.tempObject[curTempVar].straights[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, 1] ==
                        XML.XMLObjects.Main.tempObject[curTempVar].straights[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, 2])
                    {
                        double[] result2 = Reading.Parsing.analyseLine(Common.Start.curItem_Global.lastCoordsLine, 2, true);
                        string nextString = Functions.readLine(Convert.ToInt32(result2[1]), true);
                        nextString = Reading.Parsing.skipLine(nextString);
                        result2 = Reading.Parsing.analyseLine(nextString, 1, true);
                        nextString = Functions.readLine(Convert.ToInt32(result2[1]), true);
                        result2 = Reading.Parsing.analyseLine(nextString, 1, true);
                        // The alternative view is used only when it is defined and differs from
                        // the current one; otherwise the identical endpoints stay as written.
                        if (XML.Heights.viewTypeFromVectorSimple(result2, false) != Common.Variables.viewType.undefined && 
                            XML.Heights.viewTypeFromVectorSimple(result2, false) != Common.Start.curItem_Global.viewType)
                        {
                            k = 0;
                            m = 1;
                            do
                            {
                                m++;
                                k++;
                                double[] result3 = Reading.Parsing.analyseLine(startingString, m, true);
                                nextString = Functions.readLine(Convert.ToInt32(result3[1]), true);
                                double[] result4 = Reading.Parsing.analyseLine(nextString, 1, true);
                                // This retry reads the point line directly after the referenced
                                // line, without skipLine, and projects with the vector's view
                                // type.
                                double[] checkDesiredCoords = Functions.adaptValsToViewType(result4, XML.Heights.viewTypeFromVectorSimple(result2, false), Common.Variables.XMLObjectType1.straight);
                                j = 0;
                                do
                                {
                                    j++;
                                    checkDesiredCoords[j] = Math.Round(checkDesiredCoords[j] * Main.curFile_STEP.unitsConversionFactor, 6);
                                } while (j < 2);
                                XML.XMLObjects.Main.tempObject[curTempVar].straights[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, k] =
                                    Common.Functions.convertDoubleToString(checkDesiredCoords[1]) + "," + Common.Functions.convertDoubleToString(checkDesiredCoords[2]);
                            } while (k < 2);
                            if (XML.XMLObjects.Main.tempObject[curTempVar].straights[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, 1] !=
                                XML.XMLObjects.Main.tempObject[curTempVar].straights[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, 2])
                            {
                                // A retry that separates the ends changes curItem_Global.viewType
                                // itself, so later extractions that read it project with the new
                                // view.
                                Common.Start.curItem_Global.viewType = XML.Heights.viewTypeFromVectorSimple(result2, false);
                            }
                            else
                            {
                                // If the alternative view also collapses the straight, both ends
                                // are set to "0,0".
                                XML.XMLObjects.Main.tempObject[curTempVar].straights[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, 1] = "0,0";
                                XML.XMLObjects.Main.tempObject[curTempVar].straights[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, 2] = "0,0";
                            }
                        }
                    }
                }
                else
                {
                    // Without an edge loop, argument 1 reaches the point line in a single read.
                    double[] result = Reading.Parsing.analyseLine(startingString, 1, true);
                    string nextString = Functions.readLine(Convert.ToInt32(result[1]), true);
                    coords = Reading.Parsing.analyseLine(nextString, 1, true);
                    double[] checkDesiredCoords = Functions.adaptValsToViewType(coords, Common.Start.curItem_Global.viewType, Common.Variables.XMLObjectType1.straight);
                    XML.XMLObjects.Main.tempObject[curTempVar].straightsCount = XML.XMLObjects.Main.tempObject[curTempVar].straightsCount + 1;
                    j = 0;
                    do
                    {
                        j++;
                        // The loop bound comes from the parsed coords, not from the projected
                        // array, and each value goes to coords and straights_tempCoords at the
                        // same index.
                        XML.XMLObjects.Main.tempObject[curTempVar].coords[j] = Math.Round(checkDesiredCoords[j] * Main.curFile_STEP.unitsConversionFactor, 6);

                        XML.XMLObjects.Main.tempObject[curTempVar].straights_tempCoords[j] = XML.XMLObjects.Main.tempObject[curTempVar].coords[j];
                    } while (j < (coords.GetLength(0) - 1));
                }
                // straightsOrigInfo holds values from coords rather than the projected array, in
                // the row of the current straightsCount. In edge-loop mode, coords is the second
                // point of the first pass, because the retry never updates it.
                if (coords != null)
                {
                    Main.curTemp_STEP.straightsOrigInfo[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, 1] = Math.Round(coords[1] * Main.curFile_STEP.unitsConversionFactor, 6);
                    Main.curTemp_STEP.straightsOrigInfo[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, 2] = Math.Round(coords[2] * Main.curFile_STEP.unitsConversionFactor, 6);
                    // A third value is stored only when coords has index 3, that is, a length of 4
                    // or more.
                    if (coords.GetLength(0) > 3)
                    {
                        Main.curTemp_STEP.straightsOrigInfo[XML.XMLObjects.Main.tempObject[curTempVar].straightsCount, 3] = Math.Round(coords[3] * Main.curFile_STEP.unitsConversionFactor, 6);
                    }
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was an error while extracting values from a line in file " + Common.Start.curFile_Global.fileName
                    , "", 3000, true, true);
            }

            Common.Start.curItem_Global.XMLObjectType1 = Common.Variables.XMLObjectType1.undefined;
        }

        /// <summary>
        /// Counts the leading positive references in argument 1 as control points. Exactly four
        /// points give one spline row of "x,y" strings. More than four are split into four-point
        /// rows when doSplineNoMatterWhat is set, or when the count is a multiple of 4 or at least
        /// 50 and mainSource is not arcFromBundles. Other counts write nothing.
        /// </summary>
        private static void extractFrom_b_spline_curve_with_knots(string startingString, int curTempVar)
        {
            
            int j;
            Common.Start.curItem_Global.XMLObjectType1 = Common.Variables.XMLObjectType1.spline;

            try 
            {
                // dontCorrectHeights stays true until after the catch, so it applies to every call
                // made inside this method.
                Common.Start.curItem_Global.dontCorrectHeights = true;
                XML.Heights.heights_viewType();
                double[] vertexLines = Reading.Parsing.analyseLine(startingString, 1, true);
                j = 0;
                int vertexCount = 0;
                // Counting starts at index 1 and stops at the first value of 0 or less, so
                // references after that value are never used. An array of length 1 gives a count
                // of 0.
                if (vertexLines.GetLength(0) > 1)
                {
                    do
                    {
                        j++;
                        if (vertexLines[j] > 0)
                        {
                            vertexCount++;
                        }
                        else
                            break;
                    } while (j < (vertexLines.GetLength(0) - 1));
                }
                if (vertexCount == 4)
                {
                    XML.XMLObjects.Main.tempObject[curTempVar].splinesCount = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount + 1;
                    j = 0;
                    do {
                        j++;
                        string vertexCoordString1 = Functions.readLine(Convert.ToInt32(vertexLines[j]), true);
                        double[] vertexCoords1 = Reading.Parsing.analyseLine(vertexCoordString1, 1, true);
                        // A usable point line parses to length 4. Any other length takes back this
                        // row's count, clamped at 0, and drops the remaining points.
                        if (vertexCoords1.GetLength(0) == 4)
                        {
                            int k = 0;
                            do
                            {
                                k++;
                                vertexCoords1[k] = Math.Round(vertexCoords1[k] * Main.curFile_STEP.unitsConversionFactor, 6);
                            } while (k < (vertexCoords1.GetLength(0) - 1));
                            double[] checkDesiredCoords = Functions.adaptValsToViewType(vertexCoords1, Common.Start.curItem_Global.viewType, Common.Variables.XMLObjectType1.spline);
                            XML.XMLObjects.Main.tempObject[curTempVar].splines[XML.XMLObjects.Main.tempObject[curTempVar].splinesCount, j] =
                                Common.Functions.convertDoubleToString(checkDesiredCoords[1]) + "," + Common.Functions.convertDoubleToString(checkDesiredCoords[2]);
                        }
                        else
                        {
                            XML.XMLObjects.Main.tempObject[curTempVar].splinesCount = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount - 1;
                            if (XML.XMLObjects.Main.tempObject[curTempVar].splinesCount < 0)
                                XML.XMLObjects.Main.tempObject[curTempVar].splinesCount = 0;
                            break;
                        }
                    } while (j < 4);
                }
                else if (Main.curTemp_STEP.doSplineNoMatterWhat == true ||
                    (vertexCount > 4 && (vertexCount % 4 == 0 || vertexCount >= 50) && Main.curFile_STEP.mainSource != STEP.Running.Current_FILE.generationSource.arcFromBundles))
                {
                    // m is the index of the last control point consumed, and a new row starts only
                    // while m is below vertexCount - 3. With 8 points, for example, the rows take
                    // points 1 to 4 and then 5 to 8, and m = 8 ends the loop.
                    int m = 0;
                    do {
                        if (m >= vertexCount - 3)
                        {
                            break;
                        }
                        XML.XMLObjects.Main.tempObject[curTempVar].splinesCount = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount + 1;
                        j = 0;
                        do {
                            j++;
                            m++;
                            // When the count is not a multiple of 4, each row after the first
                            // starts with the previous row's fourth point and then takes three new
                            // points. With 50 points, row 1 uses points 1 to 4, row 2 uses 4, 5, 6
                            // and 7, and row 3 starts at 7.
                            if (j == 1 && m > 1 && vertexCount % 4 != 0 && XML.XMLObjects.Main.tempObject[curTempVar].splinesCount > 1)
                            {
                                XML.XMLObjects.Main.tempObject[curTempVar].splines[XML.XMLObjects.Main.tempObject[curTempVar].splinesCount, j] =
                                    XML.XMLObjects.Main.tempObject[curTempVar].splines[XML.XMLObjects.Main.tempObject[curTempVar].splinesCount - 1, 4];
                                j++;
                            }
                            string vertexCoordString2 = Functions.readLine(Convert.ToInt32(vertexLines[m]), true);
                            double[] vertexCoords2 = Reading.Parsing.analyseLine(vertexCoordString2, 1, true);
                            // This branch accepts point lines of length 3 or 4, unlike the
                            // exactly-4 check for a single row.
                            if (vertexCoords2.GetLength(0) >= 3 && vertexCoords2.GetLength(0) <= 4)
                            {
                                int k = 0;
                                do
                                {
                                    k++;
                                    vertexCoords2[k] = Math.Round(vertexCoords2[k] * Main.curFile_STEP.unitsConversionFactor, 6);
                                } while (k < (vertexCoords2.GetLength(0) - 1));
                                double[] checkDesiredCoords = Functions.adaptValsToViewType(vertexCoords2, Common.Start.curItem_Global.viewType, Common.Variables.XMLObjectType1.spline);
                                XML.XMLObjects.Main.tempObject[curTempVar].splines[XML.XMLObjects.Main.tempObject[curTempVar].splinesCount, j] =
                                    Common.Functions.convertDoubleToString(checkDesiredCoords[1]) + "," + Common.Functions.convertDoubleToString(checkDesiredCoords[2]);
                            }
                            else
                            {
                                // A bad point takes back this row's count and leaves only the
                                // inner loop, so the outer loop continues from the current m.
                                XML.XMLObjects.Main.tempObject[curTempVar].splinesCount = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount - 1;
                                break;
                            }
                        } while (j < 4);
                    } while (m < vertexCount);
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was an error while extracting values from a spline in file " + XML.XMLObjects.Main.tempObject[curTempVar].splinesCount + " " + Common.Start.curFile_Global.fileName
                    , "", 3000, true, true);
            }
            Common.Start.curItem_Global.XMLObjectType1 = Common.Variables.XMLObjectType1.undefined;
            // Both flags are reset after the catch, whether extraction succeeded or not.
            Common.Start.curItem_Global.dontCorrectHeights = false;
        }

        /// <summary>
        /// For each positive reference in argument 2, follows three lines in turn: pcurve, then
        /// definitional_representation, then b_spline_curve_with_knots. The last line goes to
        /// extractFromEntity with subType 1, so it takes the direct control-point path and does not
        /// return here. Matching is by substring on the lower-cased line. Any exception ends the
        /// scan without a report, and rows already written stay.
        /// </summary>
        private static void extractFrom_b_spline_curve_with_knots2(string startingString, int curTempVar)
        {
            try
            {
                double[] result = Reading.Parsing.analyseLine(startingString, 2, true);
                // foreach visits every element, including index 0; the positive test is the only
                // filter.
                foreach (double result2 in result)
                {
                    double next = (double)result2;
                    if (next > 0)
                    {
                        string nextString = Functions.readLine(Convert.ToInt32(next), true);
                        if (nextString.ToLower().Contains("pcurve"))
                        {
                            double[] result3 = Reading.Parsing.analyseLine(nextString, 2, true);
                            nextString = Functions.readLine(Convert.ToInt32(result3[1]), true);
                            if (nextString.ToLower().Contains("definitional_representation"))
                            {
                                double[] result4 = Reading.Parsing.analyseLine(nextString, 1, true);
                                nextString = Functions.readLine(Convert.ToInt32(result4[1]), true);
                                if (nextString.ToLower().Contains("b_spline_curve_with_knots"))
                                {
                                    // from_edge_loop is passed as true, but only the line
                                    // extractor reads it.
                                    extractFromEntity(nextString, STEP.Running.Current_FILE.object1Entities.b_spline_curve_with_knots, curTempVar, 1, true);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {}
        }

        /// <summary>
        /// Fills spline rows four points at a time across calls, with curSplineEnd as the slot in
        /// the current row, and only subType 1 does anything. Starting from -1 with six references,
        /// a row is opened and filled by points 1 to 4. A further row then opens at once, points 5
        /// and 6 take its slots 1 and 2, and curSplineEnd stays at 2.
        /// </summary>
        private static void extractFrom_bounded_curve(string startingString, int subType, int curTempVar)
        {
            int j;
            Common.Start.curItem_Global.XMLObjectType1 = Common.Variables.XMLObjectType1.spline;
            try
            {
                XML.Heights.heights_viewType();
                if (subType == 1)
                {
                    if (curSplineEnd == -1)
                    {
                        XML.XMLObjects.Main.tempObject[curTempVar].splinesCount = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount + 1;
                        curSplineEnd = 0;
                    }

                    double[] vertexLines = Reading.Parsing.analyseLine(startingString, 1, true);
                    j = 0;
                    do
                    {
                        j++;
                        // The slot advances for every entry, even one that is not positive or
                        // whose point line is not length 4, so such entries leave their slot
                        // unwritten.
                        curSplineEnd++;
                        if (vertexLines[j] > 0)
                        {
                            string vertexCoordString = Functions.readLine(Convert.ToInt32(vertexLines[j]), true);
                            double[] vertexCoords = Reading.Parsing.analyseLine(vertexCoordString, 1, true);
                            if (vertexCoords.GetLength(0) == 4)
                            {
                                int k = 0;
                                do
                                {
                                    k++;
                                    vertexCoords[k] = Math.Round(vertexCoords[k] * Main.curFile_STEP.unitsConversionFactor, 6);
                                } while (k < (vertexCoords.GetLength(0) - 1));
                                double[] checkDesiredCoords = Functions.adaptValsToViewType(vertexCoords, Common.Start.curItem_Global.viewType, Common.Variables.XMLObjectType1.spline);
                                XML.XMLObjects.Main.tempObject[curTempVar].splines[XML.XMLObjects.Main.tempObject[curTempVar].splinesCount, curSplineEnd] =
                                    Common.Functions.convertDoubleToString(checkDesiredCoords[1]) + "," + Common.Functions.convertDoubleToString(checkDesiredCoords[2]);
                            }
                        }
                        // A full row opens the next row at once, so rows never share points here.
                        // A curve that ends on a full row leaves splinesCount counting a new,
                        // still empty row.
                        if (curSplineEnd >= 4)
                        {
                            XML.XMLObjects.Main.tempObject[curTempVar].splinesCount = XML.XMLObjects.Main.tempObject[curTempVar].splinesCount + 1;
                            curSplineEnd = 0;
                        }
                    } while (j < (vertexLines.GetLength(0) - 1));
                }
            }
            catch
            {
                Common.Functions.errorManagement("There was an error while extracting values from a bounded_curve in file " + XML.XMLObjects.Main.tempObject[curTempVar].splinesCount + " " + Common.Start.curFile_Global.fileName
                    , "", 3000, true, true);
            }
        }

        /// <summary>
        /// Follows the same path as extractFrom_circle, but argument 2 supplies two radii. The row
        /// in the shared circles table gets the major radius in column 3 and the minor radius in
        /// column 4, and circlesCount is shared as well.
        /// </summary>
        private static void extractFrom_ellipse(string startingString, int curTempVar)
        {
            int j;
            Common.Start.curItem_Global.XMLObjectType1 = Common.Variables.XMLObjectType1.ellipse;

            try
            {
                double[] result  = Reading.Parsing.analyseLine(startingString, 1, true);
                double[] result2 = Reading.Parsing.analyseLine(startingString, 2, true);
                double majorRadius = result2[1];
                double minorRadius = result2[2];
                string nextString = Functions.readLine(Convert.ToInt32(result[1]), true);
                double[] result3 = Reading.Parsing.analyseLine(nextString, 1, true);
                double[] coords = new double[13];
                string nextString2 = Functions.readLine(Convert.ToInt32(result3[1]), true);
                double[] result4 = Reading.Parsing.analyseLine(nextString2, 1, true);
                j = 0;
                do
                {
                    j++;
                    coords[j] = result4[j];
                } while (j < result4.GetLength(0) - 1);
                Heights.heights_viewType_main();
                // Projection uses the circle object type, so the point is adapted exactly as it is
                // for circles.
                double[] checkDesiredCoords = Functions.adaptValsToViewType(coords, Common.Start.curItem_Global.viewType, 
                    Common.Variables.XMLObjectType1.circle);
                XML.XMLObjects.Main.tempObject[curTempVar].coords[1] = Math.Round(checkDesiredCoords[1] * Main.curFile_STEP.unitsConversionFactor, 6);
                XML.XMLObjects.Main.tempObject[curTempVar].coords[2] = Math.Round(checkDesiredCoords[2] * Main.curFile_STEP.unitsConversionFactor, 6);
                XML.XMLObjects.Main.tempObject[curTempVar].coords[3] = Math.Round(majorRadius * Main.curFile_STEP.unitsConversionFactor, 6);
                XML.XMLObjects.Main.tempObject[curTempVar].coords[4] = Math.Round(minorRadius * Main.curFile_STEP.unitsConversionFactor, 6);
                XML.XMLObjects.Main.tempObject[curTempVar].circlesCount = XML.XMLObjects.Main.tempObject[curTempVar].circlesCount + 1;
                XML.XMLObjects.Main.tempObject[curTempVar].circlesRelHeight[XML.XMLObjects.Main.tempObject[curTempVar].circlesCount] =
                    Common.Start.curItem_Global.relHeight;
                XML.XMLObjects.Main.tempObject[curTempVar].circlesViewType[XML.XMLObjects.Main.tempObject[curTempVar].circlesCount] = Common.Start.curItem_Global.viewType;
                j = 0;
                do
                {
                    j++;
                    XML.XMLObjects.Main.tempObject[curTempVar].circles[XML.XMLObjects.Main.tempObject[curTempVar].circlesCount, j] =
                     XML.XMLObjects.Main.tempObject[curTempVar].coords[j];
                } while (j < 4);
            }
            catch
            {
                Common.Functions.errorManagement("There was an error while extracting values from a circle in file " + Common.Start.curFile_Global.fileName
                    , "", 3000, true, true);
            }

            Common.Start.curItem_Global.XMLObjectType1 = Common.Variables.XMLObjectType1.undefined;
        }

        
    }
}
