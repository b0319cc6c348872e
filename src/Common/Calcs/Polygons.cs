/*
 * Checks and builds axis-aligned polygon contours stored as numbered straights of a temporary XML
 * object, where each straight holds two "x,y" point strings. extractingAllXsYsFromPolygon fills
 * shared static arrays with the X and Y values of the endpoints, and XsYxCountInPolygon reduces
 * them to distinct values. isValidPolygonShape and isPolygonRegularSquare read those distinct
 * counts before testing closure, crossings and diagonal sides, so extraction must run before
 * counting. Arrays here are 1-based with index 0 unused. edgesOfPolygon collects the points where
 * straights meet, and polygonFromMaxMinVals builds a closed rectangle of four straights from
 * bounds.
 */
using System;
using System.Linq;

namespace Common.Calcs
{
    class Polygons
    {


        /* ---- Все переменные для класа----*/
        private static double[] allXs;
        private static double[] allYs;
        private static int allXsCount = 0;
        private static int allYsCount = 0;
        /// <summary>
        /// These are the counts of distinct X and Y values found by XsYxCountInPolygon. They keep
        /// their values between calls, and callers read them right after counting.
        /// </summary>
        private static int diffXsCount = 0;
        private static int diffYsCount = 0;
        private static double[] diffXs;
        private static double[] diffYs;
        /* ---- END variables ----*/


        /// <summary>
        /// RULES FOR CORRECT AND POSSIBLE POLYGON SHAPE:
        /// when corners are not only 2, (there are more X-s or Y-s than 2 -> incorrect Polygon);
        /// when corners are not under straight angle = 90 degrees (there are more differential vals X-s or Y-s than 2 -> incorrect Polygon);
        /// </summary>
        public static bool isValidPolygonShape(int curTempVar, bool recalculateAll)
        {
            bool retVal = true;
            try
            {
                // With false, the caller must already have filled allXs and allYs, as
                // isPolygonRegularSquare does.
                if (recalculateAll)
                {
                    extractingAllXsYsFromPolygon(curTempVar);
                }
                XsYxCountInPolygon();
                // Fewer than two distinct X or Y values means all points lie on one vertical or
                // horizontal line; for example, straights 0,0–0,5 and 0,5–0,9 give one distinct X.
                if (diffXsCount <= 1 || diffYsCount <= 1)
                {
                    /* values are the same - line only, that's why we return false */
                    if (recalculateAll)
                    {
                        /* if not custom use - null other variables: otherwise it will stay forever in the memory and other funcions will use it! */
                        allXs = null;
                        allYs = null;
                    }
                    return false;
                }
                if (recalculateAll)
                {
                    /* if not custom use - null other variables: otherwise it will stay forever in the memory and other funcions will use it! */
                    allXs = null;
                    allYs = null;
                }
                // Only a contour that passes the closure test gets the crossing check below;
                // otherwise the closure result is returned as is.
                retVal = XML.ObjectImprovements.ClosedContour.contourIsClosed_straightsBundle(curTempVar, true);
                if (retVal)
                {
                    // Straights sit at rows 1..straightsCount, so i+1 and j+1 walk each pair of
                    // rows with the second row after the first. A row is skipped when either point
                    // is missing or lacks a comma.
                    for (int i = 0; i < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount - 1; i++)
                    {
                        if (XML.XMLObjects.Main.tempObject[curTempVar].straights[i + 1, 1] != null && XML.XMLObjects.Main.tempObject[curTempVar].straights[i + 1, 2] != null && 
                            XML.XMLObjects.Main.tempObject[curTempVar].straights[i + 1, 1].Contains(",") && XML.XMLObjects.Main.tempObject[curTempVar].straights[i + 1, 2].Contains(",") &&
                            i + 1 < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount - 1)
                        {
                            for (int j = i + 1; j < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount; j++)
                            {
                                if (XML.XMLObjects.Main.tempObject[curTempVar].straights[j + 1, 1] != null && XML.XMLObjects.Main.tempObject[curTempVar].straights[j + 1, 2] != null && 
                                    XML.XMLObjects.Main.tempObject[curTempVar].straights[j + 1, 1].Contains(",") && XML.XMLObjects.Main.tempObject[curTempVar].straights[j + 1, 2].Contains(","))
                                {
                                    if (Functions.twoLinesAreCutting(new string[] { "",  XML.XMLObjects.Main.tempObject[curTempVar].straights[i + 1, 1], XML.XMLObjects.Main.tempObject[curTempVar].straights[i + 1, 2] },
                                        new string[] { "",  XML.XMLObjects.Main.tempObject[curTempVar].straights[j + 1, 1], XML.XMLObjects.Main.tempObject[curTempVar].straights[j + 1, 2] }, curTempVar + 1))
                                    {
                                        Functions.twoLinesAreCutting(new string[] {"", XML.XMLObjects.Main.tempObject[curTempVar].straights[i + 1, 1], XML.XMLObjects.Main.tempObject[curTempVar].straights[i + 1, 2] },
                                                                                        new string[] {"", XML.XMLObjects.Main.tempObject[curTempVar].straights[j + 1, 1], XML.XMLObjects.Main.tempObject[curTempVar].straights[j + 1, 2] }, curTempVar + 1);
                                        // The first crossing pair found makes the shape invalid
                                        // and ends both loops.
                                        retVal = false; break;
                                    }
                                }
                            }
                            if (!retVal) break;
                        }
                    }
                }
            }
            catch
            {
                // On an exception the message is shown, and the value held in retVal at that
                // moment is returned.
                Functions.errorManagement("There was a problem in isValidPolygonShape in file " + Start.curFile_Global.fileName, "", 3000, true, true);
            }
            return retVal;
        }

        /// <summary>
        /// we check only allXs, allYs, so if they are > 2 than polygon not valid
        /// </summary>
        private static void extractingAllXsYsFromPolygon(int curTempVar)
        {
            // elementCounts[1] is taken as the number of straights. Each straight adds at most two
            // X and two Y values, so 2*count+1 slots cover all of them with index 0 unused.
            int[] elementCounts = XML.XMLObjects.Functions.validElementsInObject2(curTempVar, Variables.XMLObjectType2.straightsbundle);
            try
            {
                allXsCount = 0;
                allYsCount = 0;
                allXs = new double[2 * elementCounts[1] + 1];
                allYs = new double[2 * elementCounts[1] + 1];
                int i = 0;
                // The loop body runs at least once and visits rows 1..straightsCount; invalid
                // straights add nothing.
                do
                {
                    i += 1;
                    string[] retVal = new string[3] { "", XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 1], XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 2] };
                    if (Straights.straightIsValid(retVal))
                    {
                        double[] pointVals = Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 1]);
                        double[] pointVals2 = Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 2]);
                        // The start point always adds its X and Y, and the end point adds only a
                        // value that differs from the start's. For example, straight 0,0 to 10,0
                        // adds X 0 and 10 but only Y 0, so a horizontal side contributes one Y.
                        allXsCount += 1;
                        allXs[allXsCount] = (double)pointVals[1];
                        allYsCount += 1;
                        allYs[allYsCount] = (double)pointVals[2];
                        if (!Functions.comparingSimilarVals((double)pointVals[1], (double)pointVals2[1], 0.99))
                        {
                            allXsCount += 1;
                            allXs[allXsCount] = (double)pointVals2[1];
                        }
                        if (!Functions.comparingSimilarVals((double)pointVals[2], (double)pointVals2[2], 0.99))
                        {
                            allYsCount += 1;
                            allYs[allYsCount] = (double)pointVals2[2];
                        }
                    }
                } while (i < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);
            }
            catch
            {
                Functions.errorManagement("There was a problem in extractingAllXsYsFromPolygon in file " + Start.curFile_Global.fileName, "", 3000, true, true);
            }
        }

        private static void XsYxCountInPolygon()
        {
            // Without values it returns at once, and the diff fields keep what the previous call
            // left.
            if (allXsCount == 0 || allYsCount == 0)
            {
                return;
            }
            /* да проверим дали имаме само x,y различни точки = само две! */
            diffXsCount = 1;
            diffXs = new double[allXsCount + 1];
            diffXs[diffXsCount] = allXs[1];
            diffYsCount = 1;
            diffYs = new double[allYsCount + 1];
            diffYs[diffYsCount] = allYs[1];
            int i = 1;
            if (allXsCount > 1)
            {
                do
                {
                    i += 1;
                    bool hasValue = true;
                    if (diffXsCount > 0)
                    {
                        int j = 0;
                        do
                        {
                            j += 1;
                            if (Functions.comparingSimilarVals(allXs[i], diffXs[j], 0.99))
                            {
                                hasValue = false;
                                break;
                            }
                        } while (j < diffXsCount);
                    }
                    if (hasValue)
                    {
                        diffXsCount += 1;
                        diffXs[diffXsCount] = allXs[i];
                    }
                } while (i < allXsCount);
            }
            /* да проверим дали имаме само x,y различни точки = само две! */
            if (allYsCount > 1)
            {
                // i is reset so the Y pass starts again from the second value.
                i = 1;
                do
                {
                    i += 1;
                    bool hasValue = true;
                    if (diffYsCount > 0)
                    {
                        int j = 0;
                        do
                        {
                            j += 1;
                            if (Functions.comparingSimilarVals(allYs[i], diffYs[j], 0.99))
                            {
                                hasValue = false;
                                break;
                            }
                        } while (j < diffYsCount);
                    }
                    if (hasValue)
                    {
                        diffYsCount += 1;
                        diffYs[diffYsCount] = allYs[i];
                    }
                } while (i < allYsCount);
            }
        }

        /// <summary>
        /// RULES FOR CORRECT POLYGON SHAPE: 
        ///          when corners are not straight = 90 degrees;
        ///          when X-s and Y-s are not only 2 differents; 
        ///          when valStraightsCount (cleared from duplications) oversteps 4 straighs
        /// </summary>
        public static bool isPolygonRegularSquare(int curTempVar)
        {
            bool retVal = true;
            try
            {
                // isValidPolygonShape is called with false, so it reuses these extracted arrays
                // instead of extracting again and leaves them in place. Its result becomes the
                // value returned if no later check fails.
                extractingAllXsYsFromPolygon(curTempVar);
                retVal = isValidPolygonShape(curTempVar, false);
                // Counting again refreshes diffXs and diffYs for the checks below.
                XsYxCountInPolygon();
                // A rectangle needs exactly two distinct X and two distinct Y values.
                if (diffXsCount > 2 || diffYsCount > 2)
                {
                    return false;
                }
                int i = 0;
                do
                {
                    i += 1;
                    if (XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 1] != null && XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 2] != null)
                    {
                        double[] pointVals = Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 1]);
                        double[] pointVals2 = Functions.valsInStraightString(XML.XMLObjects.Main.tempObject[curTempVar].straights[i, 2]);
                        // A straight whose X and Y both change between its points is diagonal, so
                        // the shape has a side that is neither horizontal nor vertical. The
                        // similarity check here uses 0.985 instead of 0.99.
                        if (!Functions.comparingSimilarVals((double)pointVals[1], (double)pointVals2[1], 0.985) && !Functions.comparingSimilarVals((double)pointVals[2], (double)pointVals2[2], 0.985))
                        {
                            return false;
                        }
                    }
                } while (i < XML.XMLObjects.Main.tempObject[curTempVar].straightsCount);
                // dX and dY are half the width and height; for example, distinct Xs 0,10 and Ys
                // 0,5 give dX 5 and dY 2.5. Only a zero value matters here, and it rejects a flat
                // shape.
                double dX = (diffXs[1] - diffXs[2]) / 2D;
                double dY = (diffYs[1] - diffYs[2]) / 2D;
                dX = Math.Abs(dX);
                dY = Math.Abs(dY);
                if (dX == 0 || dY == 0) 
                    return false;
            }
            catch
            {
                Functions.errorManagement("There was a problem in isPolygonRegularSquare in file " + Start.curFile_Global.fileName, "", 3000, true, true);
                // Unlike isValidPolygonShape, an exception here yields false.
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// края на многоъгълника или "полигона"
        /// индекс 1 - където започват правите и кругчетата +
        /// допирните им точки - в индекс 2 и 3 - с 1 и 2 са координатите на всеки обект,
        /// а с 3 = накрая са допирни точкии между обекти
        /// в индекс 1 = 0 са броя на "краища" или допирни точки
        /// </summary>
        public static double[,] edgesOfPolygon(int curTempVar)
        {
            // For an arcs bundle, the straights stored in arcStraight_vals are used instead, with
            // the same row and column layout.
            string[,] straightsBundle = XML.XMLObjects.Main.tempObject[curTempVar].straights;
            int straightsBundleCount = XML.XMLObjects.Main.tempObject[curTempVar].straightsCount;
            if (XML.XMLObjects.Main.tempObject[curTempVar].objectType2 == Variables.XMLObjectType2.arcsbundle)
            {
                straightsBundle = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals;
                straightsBundleCount = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count;
            }
            // Rows from 1 hold the X in column 1 and the Y in column 2 of each meeting point, and
            // edges[0,0] holds their count. With fewer than two straights, the array comes back
            // with count 0.
            double[,] edges = new double[straightsBundleCount + 1, 3];
            int edgesCount = 0;
            if (straightsBundleCount < 2) return edges;
            // usedPoint marks an endpoint of a later straight once it has been matched, so that
            // point is neither matched again nor taken as a new starting point.
            bool[,] usedPoint = new bool[straightsBundleCount + 1, 3];
            // Each endpoint of each straight is compared with the unused endpoints of every later
            // straight, and both coordinates must pass the 0.99 similarity check. For example,
            // square sides A 0,0–10,0, B 10,0–10,10, C 10,10–0,10 and D 0,10–0,0 give points 0,0
            // (A with D), 10,0 (A with B), 10,10 (B with C) and 0,10 (C with D), so edges[0,0] is
            // 4.
            for (int in1 = 0; in1 < straightsBundleCount - 1; in1++)
            {
                string[] straightValsTemp1 = new string[] { "", straightsBundle[in1 + 1, 1], straightsBundle[in1 + 1, 2] };
                if (Straights.straightIsValid(straightValsTemp1))
                {
                    for (int v1 = 0; v1 < 2; v1++)
                    {
                        if (!usedPoint[in1 + 1, v1 + 1])
                        {
                            double[] pointVals = Functions.valsInStraightString(straightValsTemp1[v1 + 1]);
                            for (int in2 = in1 + 1; in2 < straightsBundleCount; in2++)
                            {
                                string[] straightValsTemp2 = new string[] { "", straightsBundle[in2 + 1, 1], straightsBundle[in2 + 1, 2] };
                                if (Straights.straightIsValid(straightValsTemp2))
                                {
                                    for (int v2 = 0; v2 < 2; v2++)
                                    {
                                        if (!usedPoint[in2 + 1, v2 + 1])
                                        {
                                            double[] pointVals2 = Functions.valsInStraightString(straightValsTemp2[v2 + 1]);
                                            if (Functions.comparingSimilarVals((double)pointVals[1], (double)pointVals2[1], 0.99) &&
                                                Functions.comparingSimilarVals((double)pointVals[2], (double)pointVals2[2], 0.99))
                                            {
                                                edgesCount += 1;
                                                // The stored point is taken from the earlier
                                                // straight of the matched pair.
                                                edges[edgesCount, 1] = (double)pointVals[1];
                                                edges[edgesCount, 2] = (double)pointVals[2];
                                                usedPoint[in2 + 1, v2 + 1] = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            edges[0, 0] = edgesCount;
            return edges;
        }

        /// <summary>
        /// за богачовите най - големи и най - малки числа - не е необходимо да има непременно 4 точки!
        /// maxMinVals - [0] - non-zeroPoint assurance
        /// maxMinVals - [1] - X
        /// maxMinVals - [2] - X+x
        /// maxMinVals - [3] - Y
        /// maxMinVals - [4] - Y+y
        /// </summary>
        public static string[,] polygonFromMaxMinVals(double[] maxMinVals)
        {
            // Rows 1..4 are the four sides, and columns 1 and 2 hold their start and end points as
            // "x,y" strings; row 0 and column 0 stay null. maxMinVals[0] is not read.
            string[,] polygon = new string[5, 3];
            int in1 = 1; //first straight
            /* graniq XY - maxMinVals - [1] - X,maxMinVals - [3] - Y */
            polygon[in1, 1] = Functions.convertDoubleToString(maxMinVals[1]) + "," + (Functions.convertDoubleToString(maxMinVals[3]));
            // The first corner is kept so the last side can end on the exact same string, closing
            // the contour.
            string polygonPointXY1 = polygon[in1, 1];
            /* граница X(X+x) - maxMinVals - [1] - X,maxMinVals - [4] - Y+y */
            polygon[in1, 2] = Functions.convertDoubleToString(maxMinVals[1]) + "," + (Functions.convertDoubleToString(maxMinVals[4]));
            string polygonPointXY2 = polygon[in1, 2];
            in1 += 1;
            /* гранична точка XY+Yy - maxMinVals - [2] - X+x , maxMinVals - [4] - Y+y*/
            polygon[in1, 1] = polygonPointXY2;
            polygon[in1, 2] = Functions.convertDoubleToString(maxMinVals[2]) + "," + (Functions.convertDoubleToString(maxMinVals[4]));
            polygonPointXY2 = polygon[in1, 2];
            in1 += 1;
            /* гранична точка X+xY - maxMinVals - [2] - X+x , maxMinVals - [3] - (Y) на върха */
            polygon[in1, 1] = polygonPointXY2;
            polygon[in1, 2] = Functions.convertDoubleToString(maxMinVals[2]) + "," + (Functions.convertDoubleToString(maxMinVals[3]));
            polygonPointXY2 = polygon[in1, 2];
            in1 += 1;
            /* четвъртата последна гранична точка X+xY първа точка*/
            polygon[in1, 1] = polygonPointXY2;
            // The fourth side closes the contour back at the first corner.
            polygon[in1, 2] = polygonPointXY1;
            return polygon;
        }
    }
}
