/*
 * Turns the point references of a STEP B_SPLINE_SURFACE into 2D splines or straight lines on the
 * temporary XML object at tempVar, and finalizes them only if they pass shape checks.
 * analyse_Bounded_Surface resets that object and copies the view type and heights from the shared
 * current item into it. Each non-null reference then goes through extractValues_Bounded_Surface,
 * which reads the referenced CARTESIAN_POINT and projects it onto the view plane. Points are
 * grouped four to a spline or two to a straight and stored, then tested for closed contours,
 * crossing lines and over-shared points. mainSource marks this analysis while it runs and is set
 * back to undefined at the end.
 */
using System;
using System.Windows.Forms;
using Common;

namespace STEP
{
    class Bounded_Surfaces
    {
        //"B_SPLINE_SURFACE_WITH_KNOTS('BSPLINE_SURFACE_WITH_KNOTS_ID2',3,4,("
        //"(#724,#723,#722,#721),"
        //"(#720,#719,#718,#717),"
        //"(#716,#715,#714,#713),"

        public static void analyse_Bounded_Surface(string[,] refsArray, int refsNo, string subEntity, int tempVar)
        {
            // a typical bundle would be with 16 points
            // Number 16 CAM object).

            Common.Start.curItem_Global.ignoreItem = false;

            // mainSource is reset to undefined as the method's last step, so an exception thrown
            // before then leaves it set to analyse_Bounded_Surface.
            STEP.Main.curFile_STEP.mainSource = STEP.Running.Current_FILE.generationSource.analyse_Bounded_Surface;
            // Clears slot tempVar before anything is written into it; every count and array
            // checked below is read from this slot.
            XML.Running.Current_OBJECT.restart(tempVar);

            // need for bundles:
            Heights.heights_viewType_main();
             // The view type and heights are read from curItem_Global after heights_viewType_main
             // has been called, so the copies reflect that call.
             Common.Variables.viewType tempViewType = Common.Start.curItem_Global.viewType;

            XML.XMLObjects.Main.tempObject[tempVar].viewType = tempViewType;
             XML.XMLObjects.Main.tempObject[tempVar].absHeight = Common.Start.curItem_Global.absHeight;
            // relHeight is stored here as an absolute value, while the storing calls below receive
            // curItem_Global.relHeight as it is.
            XML.XMLObjects.Main.tempObject[tempVar].relHeight = Math.Abs(Common.Start.curItem_Global.relHeight);
            XML.XMLObjects.Main.tempObject[tempVar].splinePoints = 4;

            // ignore other surfaces such as plane, sligthly more complicated.

            STEP.Bundles.Main.refsReference_bundles bundleInput = new STEP.Bundles.Main.refsReference_bundles(refsArray, refsNo);

            // Only B-spline surfaces are converted; for any other subEntity nothing is stored
            // beyond the setup above.
            if (subEntity.ToLower() == "b_spline_surface")
            {
                Common.Variables.XMLObjectType1 curObject1Type = Variables.XMLObjectType1.undefined;
                int refsPart = 2;
                // refsNo picks the shape. A multiple of 4 gives four-point splines, so 16
                // references make up to four splines. An even count that is not a multiple of 4,
                // such as 6, gives up to three two-point straights, but only when
                // validSplinesAlreadyThere is set. An odd count leaves the type undefined and
                // nothing is stored.
                if (refsNo % 4 == 0)
                {
                    // For spline bundles only allow 2 by 2 bundles so total must be a multiple of 4
                    refsPart = 4;
                    curObject1Type = Variables.XMLObjectType1.spline;
                }
                else if (refsNo % 2 == 0 && XML.XMLObjects.Main.curFile_XML.validSplinesAlreadyThere)
                {
                    curObject1Type = Variables.XMLObjectType1.straight;
                }

                if (curObject1Type != Variables.XMLObjectType1.undefined)
                {
                    // Rows 1 to refsPart hold the pending points, with column 1 as the first
                    // projected coordinate and column 2 as the second; indexes start at 1 like the
                    // other arrays here.
                    double[,] locBundle = new double[5, 3];
                    int locBundleCount = 0;

                    // foreach over a two-dimensional array visits every element row by row, so
                    // points are grouped in that order; null cells are skipped and do not count
                    // toward a group.
                    foreach (string curRef in refsArray)
                    {
                        if (curRef != null)
                        {
                            double[] curBundleBit = extractValues_Bounded_Surface(curRef, curObject1Type, subEntity, tempViewType);
                            // A reference that is not a CARTESIAN_POINT still comes back as (0, 0)
                            // and is counted as a point of the group.
                            locBundleCount++;
                            locBundle[locBundleCount, 1] = curBundleBit[1];
                            locBundle[locBundleCount, 2] = curBundleBit[2];

                            // restart locBundle
                            if (locBundleCount >= refsPart)
                            {
                                // A full group becomes "x,y" strings in pts[1..refsPart]: each
                                // coordinate is multiplied by unitsConversionFactor and rounded to
                                // 6 decimals, so 0.0123456789 with a factor of 1000 becomes
                                // 12.345679.
                                string[] pts = new string[5];
                                int bit = 0;
                                do
                                {
                                    bit++;
                                    // 16.08.2020 for degenerating arcs in bend
                                    pts[bit] = Common.Functions.convertDoubleToString(Math.Round(locBundle[bit, 1] * Main.curFile_STEP.unitsConversionFactor, 6));
                                    pts[bit] += "," + Common.Functions.convertDoubleToString(Math.Round(locBundle[bit, 2] * Main.curFile_STEP.unitsConversionFactor, 6));
                                } while (bit < refsPart);
                                // Resetting the counter lets the next references start a new
                                // group; a trailing partial group is never stored.
                                locBundleCount = 0;

                                bool resBundle = false;
                                if (curObject1Type == Variables.XMLObjectType1.spline)
                                {
                                    // Both storing calls receive tempVar + 1 and a height triple
                                    // whose first element is 0; the points are copied into slot
                                    // tempVar only when the call reports success.
                                    resBundle = XML.ObjectsType1.Storing.storingValues_SPLINE(pts, tempViewType, new double[] { 0, Common.Start.curItem_Global.absHeight, Common.Start.curItem_Global.relHeight }, tempVar + 1);
                                }
                                else
                                {
                                    resBundle = XML.ObjectsType1.Storing.storingValues_STRAIGHT(pts, tempViewType, new double[] { 0, Common.Start.curItem_Global.absHeight, Common.Start.curItem_Global.relHeight }, tempVar + 1, false);
                                }

                                if (resBundle)
                                {
                                    if (curObject1Type == Variables.XMLObjectType1.spline)
                                    {
                                        // The count is raised before the copy, so rows start at 1
                                        // and row splinesCount holds the newest spline.
                                        XML.XMLObjects.Main.tempObject[tempVar].splinesCount++;
                                        bit = 0;
                                        do
                                        {
                                            bit++;
                                            XML.XMLObjects.Main.tempObject[tempVar].splines[XML.XMLObjects.Main.tempObject[tempVar].splinesCount, bit] = pts[bit];
                                        } while (bit < refsPart);
                                    }
                                    else
                                    {
                                        XML.XMLObjects.Main.tempObject[tempVar].straightsCount++;
                                        bit = 0;
                                        do
                                        {
                                            bit++;
                                            XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, bit] = pts[bit];
                                        } while (bit < refsPart);
                                    }
                                }
                            }
                        }
                    }

                    // The checks run only when at least one spline or straight was stored;
                    // otherwise the bundle is not finalized.
                    if (XML.XMLObjects.Main.tempObject[tempVar].splinesCount > 0 || XML.XMLObjects.Main.tempObject[tempVar].straightsCount > 0)
                    {
                        bool goodToGo = true;
                        // Fewer than 10 straights are checked for a closed contour. Otherwise,
                        // including when there are no straights, every ordered pair of stored
                        // straights goes to twoLinesAreCutting, and any hit rejects the bundle.
                        if (XML.XMLObjects.Main.tempObject[tempVar].straightsCount > 0 && XML.XMLObjects.Main.tempObject[tempVar].straightsCount < 10)
                        {
                            goodToGo = STEP.Straights.checkCloseContour_STRAIGHTS(tempVar);
                        }
                        else
                        {

                            // check lines are not crossing or touching itself
                            int lineBit1 = 0;
                            do
                            {
                                lineBit1++;

                                if (XML.XMLObjects.Main.tempObject[tempVar].straights[lineBit1, 1] != null && XML.XMLObjects.Main.tempObject[tempVar].straights[lineBit1, 2] != null)
                                {
                                    int lineBit2 = 0;
                                    do
                                    {
                                        lineBit2++;
                                        if (lineBit2 != lineBit1 && XML.XMLObjects.Main.tempObject[tempVar].straights[lineBit2, 1] != null && XML.XMLObjects.Main.tempObject[tempVar].straights[lineBit2, 2] != null)
                                        {
                                            string[] line1 = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].straights[lineBit1, 1], XML.XMLObjects.Main.tempObject[tempVar].straights[lineBit1, 2] };
                                            string[] line2 = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar].straights[lineBit2, 1], XML.XMLObjects.Main.tempObject[tempVar].straights[lineBit2, 2] };

                                            if (Common.Functions.twoLinesAreCutting(line1, line2, tempVar + 1))
                                            {
                                                goodToGo = false;
                                                break;
                                            }
                                        }
                                    } while (lineBit2 < XML.XMLObjects.Main.tempObject[tempVar].straightsCount);

                                    // Carries the inner break outward so the scan stops at the
                                    // first crossing found.
                                    if (!goodToGo)
                                    {
                                        break;
                                    }
                                }

                            } while (lineBit1 < XML.XMLObjects.Main.tempObject[tempVar].straightsCount);
                        }

                        if (goodToGo)
                        {
                            // Between 1 and 9 splines must pass checkSplinesAreRight and then
                            // checkCloseContour_SPLINES, and the second check is skipped when the
                            // first fails. Ten or more splines skip both checks.
                            if (XML.XMLObjects.Main.tempObject[tempVar].splinesCount > 0 && XML.XMLObjects.Main.tempObject[tempVar].splinesCount < 10)
                            {
                                goodToGo = STEP.Splines.checkSplinesAreRight(XML.XMLObjects.Main.tempObject[tempVar].splines, XML.XMLObjects.Main.tempObject[tempVar].splinesCount);

                                if (goodToGo)
                                {
                                    goodToGo = STEP.Splines.checkCloseContour_SPLINES(tempVar);
                                }
                            }

                            // Below 50 splines, points are compared as exact strings. A spline
                            // counts as repeated once two of its four points appear in other
                            // splines, and the bundle is rejected when more than one spline is
                            // repeated. Two patches sharing a two-point edge are both repeated, so
                            // repeatedCount reaches 2 and goodToGo becomes false.
                            if (goodToGo && XML.XMLObjects.Main.tempObject[tempVar].splinesCount < 50)
                            {
                                // Integrity checks:
                                // Check similar points and make sure every point is repeated only once
                                int repeatedCount = 0;
                                int splineNo = 0;
                                do
                                {
                                    int similarPointsCount = 0;
                                    splineNo++;

                                    int com = 0;
                                    do
                                    {
                                        com++;

                                        bool foundSimilarPoint = false;
                                        int com_2 = 0;
                                        // The search over other splines stops at the first match,
                                        // so each point of splineNo adds at most one to
                                        // similarPointsCount.
                                        do
                                        {
                                            com_2++;
                                            if (com_2 != splineNo)
                                            {
                                                int pt = 0;
                                                do
                                                {
                                                    pt++;
                                                    if (XML.XMLObjects.Main.tempObject[tempVar].splines[splineNo, com] == XML.XMLObjects.Main.tempObject[tempVar].splines[com_2, pt])
                                                    {
                                                        foundSimilarPoint = true;
                                                        break;
                                                    }
                                                } while (pt < 4);
                                            }
                                        } while (!foundSimilarPoint && com_2 < XML.XMLObjects.Main.tempObject[tempVar].splinesCount);

                                        if (foundSimilarPoint)
                                        {
                                            similarPointsCount++;
                                        }
                                        if (similarPointsCount > 1)
                                        {
                                            repeatedCount++;
                                            // Once a spline is counted as repeated, its remaining
                                            // points are not checked.
                                            break;
                                        }
                                    } while (com < 4);

                                    if (repeatedCount > 1)
                                    {
                                        goodToGo = false;
                                        break;
                                    }
                                } while (splineNo < XML.XMLObjects.Main.tempObject[tempVar].splinesCount);
                            }
                        }

                        // Only a bundle that passed every check that applied is finalized; this
                        // method does not remove stored splines or straights that failed.
                        if (goodToGo)
                        {
                            // Accepted one
                            STEP.Bundles.Main.lastActionsBeforeStoringStraightsBundle(tempVar, false);
                        }
                    }
                }
            }
            // Runs whether or not anything was stored, as long as no exception occurred above.
            STEP.Main.curFile_STEP.mainSource = STEP.Running.Current_FILE.generationSource.undefined;
        }

        /// <summary>
        /// Reads entity line curRef and, if it is a CARTESIAN_POINT, returns two of its three
        /// coordinates in elements 1 and 2 (element 0 stays 0). Top and bottom views keep the first
        /// and second coordinates, left and right keep the second and third, and front and back
        /// keep the first and third. Any other line, object type or view gives (0, 0).
        /// </summary>
        private static double[] extractValues_Bounded_Surface(string curRef, Common.Variables.XMLObjectType1 object1Type, string subEntity, Common.Variables.viewType viewType)
        {
            double[] curBundleBit = new double[3];

            if (subEntity.ToLower() == "b_spline_surface")
            {
                if (object1Type == Variables.XMLObjectType1.spline || object1Type == Variables.XMLObjectType1.straight)
                {
                    // Convert.ToInt32 throws a FormatException unless curRef is a plain integer
                    // string; the line then goes through checkIfSkipLine before its type is
                    // tested.
                    string tempLine = STEP.Functions.readLine(System.Convert.ToInt32(curRef), true);
                    tempLine = Reading.ParsingCommon.checkIfSkipLine(tempLine);
                    if (tempLine.ToLower().Contains("cartesian_point"))
                    {
                        tempLine = Reading.ParsingCommon.makeLineShorter(tempLine, false, false);
                        // The coordinates come back indexed from 1, so tempVals[1..3] are the
                        // point's three values.
                        double[] tempVals = Reading.ParsingCommon.extractCoordsSimple(tempLine, 3);

                        if (viewType == Variables.viewType.bottom || viewType == Variables.viewType.top)
                        {
                            curBundleBit[1] = tempVals[1];
                            curBundleBit[2] = tempVals[2];
                        }
                        else if (viewType == Variables.viewType.left || viewType == Variables.viewType.right)
                        {
                            curBundleBit[1] = tempVals[2];
                            curBundleBit[2] = tempVals[3];
                        }
                        else if (viewType == Variables.viewType.front || viewType == Variables.viewType.back)
                        {
                            curBundleBit[1] = tempVals[1];
                            curBundleBit[2] = tempVals[3];
                        }
                    }
                }
            }
            return curBundleBit;
        }
    }
}
