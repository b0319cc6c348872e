/*
 * Geometry helpers for 2D straight segments stored as string arrays. Slot 0 is unused, and slots 1
 * and 2 hold "x,y" endpoint strings. Functions.valsInStraightString parses each string into an
 * array with x at index 1 and y at index 2. Most methods parse both segments, derive deltas,
 * lengths and Atan-based inclinations, and compare them with Functions.comparingSimilarVals at a
 * ratio. twoLinesAreCollinear00 writes two loose segments into consecutive slots of the shared
 * XML.XMLObjects.Main.tempObject table and passes those slot numbers to twoLinesAreCollinear. That
 * method reads them back, validates them, then uses pointBelongsToStraight and
 * pointBelongsAndIsInsideStraight to decide overlap.
 */
using System;
using System.Linq;

namespace Common.Calcs
{
    /// <summary>
    /// Static helpers that keep no fields of their own. The only shared state they touch is the
    /// tempObject table, through twoLinesAreCollinear00 and twoLinesAreCollinear.
    /// </summary>
    class Straights
    {
        /// <summary>
        /// Rejects a segment when its two endpoint strings are equal, when either is null or has no
        /// comma, or when both parsed coordinates match exactly. Index 0 is never read, so callers
        /// may leave it empty or null.
        /// </summary>
        public static bool straightIsValid(string[] inputStraight)
        {
            bool curValue = true;

            // A plain string comparison, done before parsing, catches identical text cheaply. It
            // also catches both slots being null, since null == null is true.
            if (inputStraight[1] == inputStraight[2])
            {
                return false;
            }

            int i = 0;
            // The loop visits only indices 1 and 2. The null test has to come before Contains, or
            // a null endpoint would throw instead of returning false.
            do
            {
                i++;
                if (inputStraight[i] == null)
                {
                    return false;
                }
                if (!inputStraight[i].Contains(","))
                {
                    return false;
                }
            } while (i < 2);

            // Parsing runs only after each endpoint has passed the comma check.
            double[] end1 = Functions.valsInStraightString(inputStraight[1]);
            double[] end2 = Functions.valsInStraightString(inputStraight[2]);

            // Exact equality on the parsed x and y rejects a zero-length segment whose two strings
            // differ as text but give the same point.
            if (end1[1] == end2[1] && end1[2] == end2[2])
            {
                return false;
            }

            return curValue;
        }

        /// <summary>
        /// Wraps two loose segments so twoLinesAreCollinear can work on them. It uses tempObject
        /// slots lastTempVar+1 and lastTempVar+2, so the caller must not rely on whatever those
        /// slots held. For example, lastTempVar 5 uses slots 6 and 7, and restart is called on both
        /// before they are written. The result of twoLinesAreCollinear is returned unchanged.
        /// </summary>
        public static int twoLinesAreCollinear00(string[] line1, string[] line2, double comparisonRatio, int lastTempVar)
        {
            int curValue = -1;

            int tempVar1 = lastTempVar + 1;
            int tempVar2 = tempVar1 + 1;

            XML.Running.Current_OBJECT.restart(tempVar1);
            XML.Running.Current_OBJECT.restart(tempVar2);

            int i = 0;
            do
            {
                i++;
                // Each segment goes into row 1 of the slot's straights table, because
                // twoLinesAreCollinear is then called with straightsCount 1 for both.
                XML.XMLObjects.Main.tempObject[tempVar1].straights[1, i] = line1[i];
                XML.XMLObjects.Main.tempObject[tempVar2].straights[1, i] = line2[i];

            } while (i < 2);

            // Setting straightsbundle makes twoLinesAreCollinear read from straights rather than
            // arcStraight_vals.
            XML.XMLObjects.Main.tempObject[tempVar1].objectType2 = Variables.XMLObjectType2.straightsbundle;
            XML.XMLObjects.Main.tempObject[tempVar2].objectType2 = Variables.XMLObjectType2.straightsbundle;

            // The comparisonRatio passed here is overwritten inside twoLinesAreCollinear before it
            // matters for the main checks.
            curValue = twoLinesAreCollinear(tempVar1, 1, tempVar2, 1, comparisonRatio);

            return curValue;
        }

        /// <summary>
        /// Returns -1 when either segment is invalid or the two do not overlap on a common line. It
        /// returns 0 when they are similar, share endpoints with equal length, or overlap with
        /// similar lengths. Otherwise it returns the globalIndex of the longer segment.
        /// </summary>
        public static int twoLinesAreCollinear(int tempVar1, int straightsCount1, int tempVar2, int straightsCount2, double comparisonRatio)
        {
            int curValue = -1;

            // The global indices are read up front because they are the return values when one
            // overlapping segment is longer than the other.
            int gi1 = XML.XMLObjects.Main.tempObject[tempVar1].globalIndex;
            int gi2 = XML.XMLObjects.Main.tempObject[tempVar2].globalIndex;

            // Builds a 1-based segment from row straightsCount1 of the straights table, with slot
            // 0 set to an empty string to keep the layout straightIsValid and the parsers expect.
            string[] straight1 = new string[3]; straight1[0] = ""; straight1[1] = XML.XMLObjects.Main.tempObject[tempVar1].straights[straightsCount1, 1]; straight1[2] = XML.XMLObjects.Main.tempObject[tempVar1].straights[straightsCount1, 2];
            // For arcsbundle objects the same row is taken from arcStraight_vals instead of
            // straights.
            if (XML.XMLObjects.Main.tempObject[tempVar1].objectType2 == Variables.XMLObjectType2.arcsbundle) { straight1 = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar1].arcStraight_vals[straightsCount1, 1], XML.XMLObjects.Main.tempObject[tempVar1].arcStraight_vals[straightsCount1, 2] }; }

            string[] straight2 = new string[3]; straight2[0] = ""; straight2[1] = XML.XMLObjects.Main.tempObject[tempVar2].straights[straightsCount2, 1]; straight2[2] = XML.XMLObjects.Main.tempObject[tempVar2].straights[straightsCount2, 2];
            if (XML.XMLObjects.Main.tempObject[tempVar2].objectType2 == Variables.XMLObjectType2.arcsbundle) { straight2 = new string[] { "", XML.XMLObjects.Main.tempObject[tempVar2].arcStraight_vals[straightsCount2, 1], XML.XMLObjects.Main.tempObject[tempVar2].arcStraight_vals[straightsCount2, 2] }; }

            // An invalid segment yields -1, the same value as "not collinear", so callers cannot
            // tell the two cases apart.
            if (!straightIsValid(straight1) || !straightIsValid(straight2))
            {
                return -1;
            }

            // Segments judged similar at a fixed 0.99 ratio count as the same line and return 0
            // before any geometry is computed.
            if (XML.ObjectsType1.Similarity.twoStraightsAreSimilar(straight1, straight2, 0.99))
            {
                return 0;
            }

            double[] end11 = Functions.valsInStraightString(straight1[1]);
            double[] end12 = Functions.valsInStraightString(straight1[2]);
            double[] end21 = Functions.valsInStraightString(straight2[1]);
            double[] end22 = Functions.valsInStraightString(straight2[2]);

            // The deltas are absolute values, so the inclinations below ignore direction. For
            // example, (0,0)-(1,1) and (0,1)-(1,0) both give Atan(1), about 0.785.
            double deltaX1 = Math.Abs(end11[1] - end12[1]);
            double deltaY1 = Math.Abs(end11[2] - end12[2]);
            double deltaX2 = Math.Abs(end21[1] - end22[1]);
            double deltaY2 = Math.Abs(end21[2] - end22[2]);
            double len1 = Math.Pow(Math.Pow(deltaX1, 2.0) + Math.Pow(deltaY1, 2.0), 0.5);
            double len2 = Math.Pow(Math.Pow(deltaX2, 2.0) + Math.Pow(deltaY2, 2.0), 0.5);

            // From here on, every comparison uses 0.9999 whatever ratio the caller passed.
            comparisonRatio = 0.9999;

            // With equal lengths, matching endpoints in the same order or in reversed order both
            // return 0.
            if (Functions.comparingSimilarVals(len1, len2, comparisonRatio))
            {
                if (Functions.comparingSimilarVals(end11[1], end21[1], comparisonRatio) && Functions.comparingSimilarVals(end11[2], end21[2], comparisonRatio) && Functions.comparingSimilarVals(end12[1], end22[1], comparisonRatio) && Functions.comparingSimilarVals(end12[2], end22[2], comparisonRatio))
                {
                    return 0;
                }
                else if (Functions.comparingSimilarVals(end11[1], end22[1], comparisonRatio) && Functions.comparingSimilarVals(end11[2], end22[2], comparisonRatio) && Functions.comparingSimilarVals(end12[1], end21[1], comparisonRatio) && Functions.comparingSimilarVals(end12[2], end21[2], comparisonRatio))
                {
                    return 0;
                }
            }

            // A zero deltaX keeps the default π/2, so a vertical segment never reaches a division
            // by zero.
            double alpha1 = Math.PI / 2;

            if (deltaX1 > 0)
            {
                alpha1 = Math.Atan(deltaY1 / deltaX1);
            }

            double alpha2 = Math.PI / 2;

            if (deltaX2 > 0)
            {
                alpha2 = Math.Atan(deltaY2 / deltaX2);
            }

            // With matching inclinations, at least one endpoint of either segment must lie on the
            // other segment before the overlap test runs.
            if (Functions.comparingSimilarVals(alpha1, alpha2, comparisonRatio))
            {
                bool a1 = false;

                if (pointBelongsToStraight(straight1, end21, comparisonRatio) || pointBelongsToStraight(straight1, end22, comparisonRatio))
                {
                    a1 = true;
                }
                if (!a1)
                {
                    if (pointBelongsToStraight(straight2, end11, comparisonRatio) || pointBelongsToStraight(straight2, end12, comparisonRatio))
                    {
                        a1 = true;
                    }
                }
                if (a1)
                {
                    // If the segments overlap, a similar length gives 0, and otherwise the longer
                    // one wins. For example, len1 10 and len2 4 return gi1.
                    if (pointBelongsAndIsInsideStraight(straight1, straight2, comparisonRatio))
                    {
                        curValue = 0;
                        if (!Functions.comparingSimilarVals(len1, len2, comparisonRatio))
                        {
                            if (len1 > len2)
                            {
                                curValue = gi1;
                            }
                            else if (len1 < len2)
                            {
                                curValue = gi2;
                            }
                        }
                    }
                }
            }

            return curValue;
        }

        /// <summary>
        /// Returns true when both segments have similar absolute inclinations and the line joining
        /// a chosen pair of their endpoints has that inclination too. That makes them parallel and
        /// lying along one line, not merely side by side.
        /// </summary>
        public static bool twoLinesInSameDirection(string[] line1, string[] line2, double comparisonRatio)
        {
            bool curValue = false;

            // The 3x3 arrays use rows 1-2 for the endpoints and columns 1-2 for x and y, matching
            // the 1-based style used elsewhere.
            double[,] end1 = new double[3, 3];

            double[] vals = Functions.valsInStraightString(line1[1]);
            end1[1, 1] = vals[1];
            end1[1, 2] = vals[2];

            vals = Functions.valsInStraightString(line1[2]);
            end1[2, 1] = vals[1];
            end1[2, 2] = vals[2];

            double[,] end2 = new double[3, 3];

            vals = Functions.valsInStraightString(line2[1]);
            end2[1, 1] = vals[1];
            end2[1, 2] = vals[2];

            vals = Functions.valsInStraightString(line2[2]);
            end2[2, 1] = vals[1];
            end2[2, 2] = vals[2];

            double deltaX1 = Math.Abs(end1[1, 1] - end1[2, 1]);
            double deltaY1 = Math.Abs(end1[1, 2] - end1[2, 2]);
            double deltaX2 = Math.Abs(end2[1, 1] - end2[2, 1]);
            double deltaY2 = Math.Abs(end2[1, 2] - end2[2, 2]);

            double alpha1 = Math.PI / 2;

            if (deltaX1 > 0)
            {
                alpha1 = Math.Atan(deltaY1 / deltaX1);
            }

            double alpha2 = Math.PI / 2;

            if (deltaX2 > 0)
            {
                alpha2 = Math.Atan(deltaY2 / deltaX2);
            }

            if (Functions.comparingSimilarVals(alpha1, alpha2, comparisonRatio))
            {
                // Despite the name dMin, each following test keeps the larger distance, so the
                // pair chosen is the two endpoints farthest apart. With line1 (0,0)-(1,0) and
                // line2 (3,0)-(5,0), the distances are 3, then 5, then 2 and 4, so the chosen pair
                // is (0,0) and (5,0).
                double dMin = Math.Pow(Math.Pow(end1[1, 1] - end2[1, 1], 2.0) + Math.Pow(end1[1, 2] - end2[1, 2], 2.0), 0.5);
                int p1 = 1;
                int p2 = 1;

                if (Math.Pow(Math.Pow(end1[1, 1] - end2[2, 1], 2.0) + Math.Pow(end1[1, 2] - end2[2, 2], 2.0), 0.5) > dMin)
                {
                    p1 = 1;
                    p2 = 2;
                    dMin = Math.Pow(Math.Pow(end1[1, 1] - end2[2, 1], 2.0) + Math.Pow(end1[1, 2] - end2[2, 2], 2.0), 0.5);
                }

                if (Math.Pow(Math.Pow(end1[2, 1] - end2[1, 1], 2.0) + Math.Pow(end1[2, 2] - end2[1, 2], 2.0), 0.5) > dMin)
                {
                    p1 = 2;
                    p2 = 1;
                    dMin = Math.Pow(Math.Pow(end1[2, 1] - end2[1, 1], 2.0) + Math.Pow(end1[2, 2] - end2[1, 2], 2.0), 0.5);
                }

                if (Math.Pow(Math.Pow(end1[2, 1] - end2[2, 1], 2.0) + Math.Pow(end1[2, 2] - end2[2, 2], 2.0), 0.5) > dMin)
                {
                    p1 = 2;
                    p2 = 2;
                    dMin = Math.Pow(Math.Pow(end1[2, 1] - end2[2, 1], 2.0) + Math.Pow(end1[2, 2] - end2[2, 2], 2.0), 0.5);
                }

                // end11 holds the chosen pair. Its inclination is compared with line1's, so in the
                // example above both give 0 and the result is true.
                double[,] end11 = new double[3, 3];

                end11[1, 1] = end1[p1, 1];
                end11[1, 2] = end1[p1, 2];
                end11[2, 1] = end2[p2, 1];
                end11[2, 2] = end2[p2, 2];

                double deltaX11 = Math.Abs(end11[1, 1] - end11[2, 1]);
                double deltaY11 = Math.Abs(end11[1, 2] - end11[2, 2]);

                double alpha11 = Math.PI / 2;

                // deltaX11 is an absolute value, so != 0 here works the same as > 0 in the earlier
                // checks.
                if (deltaX11 != 0)
                {
                    alpha11 = Math.Atan(deltaY11 / deltaX11);
                }

                if (Functions.comparingSimilarVals(alpha11, alpha1, comparisonRatio))
                {
                    curValue = true;
                }
            }

            return curValue;
        }

        /// <summary>
        /// Compares full-circle direction angles. Each angle starts as the absolute Atan of dx/dy,
        /// which is the angle from the vertical axis and π/2 when dy is 0. It is then unfolded by
        /// the quadrant Arcs.determine_quadrant reports for the reordered endpoints.
        /// </summary>
        public static bool twoLinesSimilarInclination(string[] line1, string[] line2, double comparisonRatio)
        {
            bool curValue = false;

            double[] end11 = Functions.valsInStraightString(line1[1]);
            double[] end12 = Functions.valsInStraightString(line1[2]);
            double[] end21 = Functions.valsInStraightString(line2[1]);
            double[] end22 = Functions.valsInStraightString(line2[2]);

            double deltaX1 = end12[1] - end11[1];
            double deltaY1 = end12[2] - end11[2];
            double alpha1 = Math.PI / 2;

            if (deltaY1 != 0)
            {
                // The angle is taken before the endpoints are reordered, but the absolute value
                // makes it the same for either order.
                alpha1 = Math.Abs(Math.Atan(deltaX1 / deltaY1));
            }

            double[] tempVal = new double[3];
            // The swap puts the smaller x in end11, so the quadrant call always gets the
            // right-hand point first.
            if (end11[1] > end12[1])
            {
                tempVal = end12;
                end12 = end11;
                end11 = tempVal;
            }

            int curQuadrant = Arcs.determine_quadrant(end12[1], end12[2], end11[1], end11[2]);

            // Quadrant 2 gives π-α, 3 gives π+α and 4 gives 2π-α, and any other result leaves α as
            // it is. For example, α 0.3 in quadrant 2 becomes about 2.84.
            if (curQuadrant == 2)
            {
                alpha1 = Math.PI - alpha1;
            }
            else if (curQuadrant == 3)
            {
                alpha1 = Math.PI + alpha1;
            }
            else if (curQuadrant == 4)
            {
                alpha1 = 2 * Math.PI - alpha1;
            }

            double deltaX2 = end22[1] - end21[1];
            double deltaY2 = end22[2] - end21[2];
            double alpha2 = Math.PI / 2;

            if (deltaY2 != 0)
            {
                alpha2 = Math.Abs(Math.Atan(deltaX2 / deltaY2));
            }

            if (end21[1] > end22[1])
            {
                tempVal = end22;
                end22 = end21;
                end21 = tempVal;
            }

            curQuadrant = Arcs.determine_quadrant(end22[1], end22[2], end21[1], end21[2]);

            if (curQuadrant == 2)
            {
                alpha2 = Math.PI - alpha2;
            }
            else if (curQuadrant == 3)
            {
                alpha2 = Math.PI + alpha2;
            }
            else if (curQuadrant == 4)
            {
                alpha2 = 2 * Math.PI - alpha2;
            }

            // Only the two unfolded angles are compared. The segments' positions play no part.
            if (Functions.comparingSimilarVals(alpha1, alpha2, comparisonRatio))
            {
                curValue = true;
            }

            return curValue;
        }

        /// <summary>
        /// Returns the average endpoint gap, rounded to 6 decimals, when the two gaps are similar
        /// at comparisonRatio1. It returns 0 when they fail even the 0.4-scaled test. In the band
        /// between, it returns -1111 as a marker when the angles are judged compatible, and 0
        /// otherwise.
        /// </summary>
        public static double twoLinesAreParallel_simple(string[] line1, string[] line2, double comparisonRatio1, double comparisonRatio2, bool ignoreInFrontCases)
        {
            double[] end11 = Functions.valsInStraightString(line1[1]);
            double[] end12 = Functions.valsInStraightString(line1[2]);
            double[] end21 = Functions.valsInStraightString(line2[1]);
            double[] end22 = Functions.valsInStraightString(line2[2]);

            // dist11 and dist12 pair first with first and second with second, while dist21 and
            // dist22 below pair the endpoints crosswise.
            double deltaX1 = Math.Abs(end11[1] - end21[1]);
            double deltaY1 = Math.Abs(end11[2] - end21[2]);
            double dist11 = Math.Pow(Math.Pow(deltaX1, 2.0) + Math.Pow(deltaY1, 2.0), 0.5);

            double deltaX2 = Math.Abs(end12[1] - end22[1]);
            double deltaY2 = Math.Abs(end12[2] - end22[2]);
            double dist12 = Math.Pow(Math.Pow(deltaX2, 2.0) + Math.Pow(deltaY2, 2.0), 0.5);

            deltaX1 = Math.Abs(end11[1] - end22[1]);
            deltaY1 = Math.Abs(end11[2] - end22[2]);
            double dist21 = Math.Pow(Math.Pow(deltaX1, 2.0) + Math.Pow(deltaY1, 2.0), 0.5);

            deltaX2 = Math.Abs(end12[1] - end21[1]);
            deltaY2 = Math.Abs(end12[2] - end21[2]);
            double dist22 = Math.Pow(Math.Pow(deltaX2, 2.0) + Math.Pow(deltaY2, 2.0), 0.5);

            double timeSaving = dist11;
            double timeSaving2 = dist12;

            // The crosswise pairing is used only when both of its distances are shorter. Take
            // line1 (0,0)-(10,0) and line2 (10,2)-(0,2): the direct pairing gives about 10.198
            // twice and the crosswise pairing gives 2 and 2. So 2 and 2 are compared, and their
            // average 2 is what the first branch would return.
            if (dist21 < dist11 && dist22 < dist12)
            {
                timeSaving = dist21;
                timeSaving2 = dist22;
            }

            if (Functions.comparingSimilarVals(timeSaving, timeSaving2, comparisonRatio1))
            {
                return Math.Round((timeSaving + timeSaving2) / 2, 6);
            }
            else if (!Functions.comparingSimilarVals(timeSaving, timeSaving2, 0.4 * comparisonRatio1))
            {
                return 0;
            }
            else
            {
                double[] tempValues;

                // The reorder builds new arrays so end11 and end21 hold the smaller x. The line
                // strings passed in are not changed, and angleFormedByLine still reads them.
                if (end11[1] > end12[1])
                {
                    tempValues = new double[] { 0, end11[1], end11[2] };
                    end11 = new double[] { 0, end12[1], end12[2] };
                    end12 = new double[] { 0, tempValues[1], tempValues[2] };
                }

                if (end21[1] > end22[1])
                {
                    tempValues = new double[] { 0, end21[1], end21[2] };
                    end21 = new double[] { 0, end22[1], end22[2] };
                    end22 = new double[] { 0, tempValues[1], tempValues[2] };
                }

                // Both angles pass through Arcs.normalisingAngle, and the 15 and 45 thresholds
                // below compare against those normalised values.
                double degreeAngle1 = Arcs.normalisingAngle(Arcs.angleFormedByLine(line1, true));

                double degreeAngle2 = Arcs.normalisingAngle(Arcs.angleFormedByLine(line2, true));

                bool anglesAreCompatible = false;

                // The angle check is tiered. comparisonRatio2 is tried first. If that fails, 0.4
                // times the ratio is used when either angle is at most 15, or 0.7 times when
                // either is at most 45. Above 45 there is no second try.
                if (Functions.comparingSimilarVals(degreeAngle1, degreeAngle2, comparisonRatio2))
                {
                    anglesAreCompatible = true;
                }
                else if (degreeAngle1 <= 15 || degreeAngle2 <= 15)
                {
                    if (Functions.comparingSimilarVals(degreeAngle1, degreeAngle2, 0.4 * comparisonRatio2))
                    {
                        anglesAreCompatible = true;
                    }
                }
                else if (degreeAngle1 <= 45 || degreeAngle2 <= 45)
                {
                    if (Functions.comparingSimilarVals(degreeAngle1, degreeAngle2, 0.7 * comparisonRatio2))
                    {
                        anglesAreCompatible = true;
                    }
                }

                if (anglesAreCompatible)
                {
                    //the angles have become the same for both lines; we need to check the order in which they are sorted:

                    double[] top1 = Functions.maxMinFromString(line1[1], new double[] { 0.0, -1111, -1111, -1111, -1111 });
                    top1 = Functions.maxMinFromString(line1[2], top1);

                    double[] top2 = Functions.maxMinFromString(line2[1], new double[] { 0.0, -1111, -1111, -1111, -1111 });
                    top2 = Functions.maxMinFromString(line2[2], top2);

                    if (end11[2] <= end12[2] && end21[2] <= end22[2])
                    {
                        anglesAreCompatible = true;
                    }
                    else if (end11[2] > end12[2] && end21[2] > end22[2])
                    {
                        anglesAreCompatible = true;
                    }

                    // When ignoreInFrontCases is set, d1 is the smaller gap between top1[3] and
                    // top2[4] or top2[3], and d2 is the same for slots 1 and 2. If d1 and d2 are
                    // not similar at 0.05, the pair is dropped and the method falls through to 0.
                    if (ignoreInFrontCases)
                    {
                        if (anglesAreCompatible)
                        {
                            double d1 = Math.Abs(top1[3] - top2[4]);
                            if (Math.Abs(top1[3] - top2[3]) < d1)
                            {
                                d1 = Math.Abs(top1[3] - top2[3]);
                            }

                            double d2 = Math.Abs(top1[1] - top2[2]);
                            if (Math.Abs(top1[1] - top2[1]) < d2)
                            {
                                d2 = Math.Abs(top1[1] - top2[1]);
                            }

                            if (!Functions.comparingSimilarVals(d2, d1, 0.05))
                            {
                                anglesAreCompatible = false;
                            }
                        }
                    }

                    if (anglesAreCompatible)
                    {
                        // -1111 is a marker value, set apart from the 0 failure result and from
                        // the averaged distance of the first branch.
                        return -1111;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Tests whether curPoint lies on the line through targetLine. A match with either endpoint
        /// counts at once. Axis-aligned segments must also match the fixed coordinate. The rest is
        /// decided by comparing cross products, with an exact range check only in the axis-aligned
        /// branch.
        /// </summary>
        public static bool pointBelongsToStraight(string[] targetLine, double[] curPoint, double comparisonRatio)
        {
            bool curValue = false;

            double[] end1 = Functions.valsInStraightString(targetLine[1]);
            double[] end2 = Functions.valsInStraightString(targetLine[2]);

            //This is to deal with horizontal and vertical straights, too:
            if (Functions.comparingSimilarVals(end1[1], curPoint[1], comparisonRatio) && Functions.comparingSimilarVals(end1[2], curPoint[2], comparisonRatio))
            {
                return true;
            }
            if (Functions.comparingSimilarVals(end2[1], curPoint[1], comparisonRatio) && Functions.comparingSimilarVals(end2[2], curPoint[2], comparisonRatio))
            {
                return true;
            }

            int i = 0;
            do
            {
                i++;

                // If an axis has nearly equal endpoint values at 0.99, the segment is horizontal
                // or vertical, and a point off that shared value is rejected before the
                // cross-product test.
                if (Functions.comparingSimilarVals(end1[i], end2[i], 0.99))
                {
                    if (!Functions.comparingSimilarVals(curPoint[i], end1[i], 0.99))
                    {
                        return false;
                    }
                }
            } while (i < 2);

            // res1 is dx·(py-y1) and res2 is dy·(px-x1). They are equal when the point is
            // collinear with end1 and end2. For example, line (0,0)-(2,2) with point (1,1) gives 2
            // and 2. So does point (3,3), because this test does not check the segment's range.
            double res1 = (end2[1] - end1[1]) * (curPoint[2] - end1[2]);
            double res2 = (end2[2] - end1[2]) * (curPoint[1] - end1[1]);

            if (Functions.comparingSimilarVals(res1, res2, comparisonRatio))
            {
                // res1 is exactly 0 when dx is 0 or the point has end1's y. The loop then checks,
                // axis by axis, that a point on a constant-x or constant-y segment falls within
                // the other coordinate's range.
                if (res1 == 0)
                {
                    i = 0;
                    do
                    {
                        //vertical line
                        i++;

                        int otherD = 2;
                        if (i == 2)
                        {
                            otherD = 1;
                        }

                        // For vertical (2,0)-(2,5), point (2,3) has 3 between 0 and 5 and returns
                        // true. Point (2,7) fails the range, and the horizontal pass is skipped
                        // because its dy is 5, so the method falls to false.
                        if (end2[i] - end1[i] == 0)
                        {
                            if (curPoint[i] - end1[i] == 0)
                            {
                                if (curPoint[otherD] <= end1[otherD] && curPoint[otherD] >= end2[otherD])
                                {
                                    return true;
                                }
                                else if (curPoint[otherD] >= end1[otherD] && curPoint[otherD] <= end2[otherD])
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                //point is not on the line

                                return false;
                            }
                        }
                    } while (i < 2);

                    return false;
                }
                else
                {
                    return true;
                }
            }

            return curValue;
        }

        /// <summary>
        /// Overlap test: true when an endpoint of either segment lies on the other segment's line
        /// and within that segment's x range, in either endpoint order. Each block only ever sets
        /// the result to true, so any one match is enough.
        /// </summary>
        public static bool pointBelongsAndIsInsideStraight(string[] line1, string[] line2, double comparisonRatio)
        {
            bool curValue = false;

            double[] end11 = Functions.valsInStraightString(line1[1]);
            double[] end12 = Functions.valsInStraightString(line1[2]);
            double[] end21 = Functions.valsInStraightString(line2[1]);
            double[] end22 = Functions.valsInStraightString(line2[2]);

            // The x-range checks alone cannot bound a vertical segment, because every x is equal.
            // In that case the y-range check in pointBelongsToStraight's axis branch is what
            // limits containment.
            if (pointBelongsToStraight(line1, end21, comparisonRatio))
            {
                if (end21[1] >= end11[1] && end21[1] <= end12[1])
                {
                    curValue = true;
                }
                else if (end21[1] >= end12[1] && end21[1] <= end11[1])
                {
                    curValue = true;
                }
            }

            if (!curValue)
            {
                if (pointBelongsToStraight(line1, end22, comparisonRatio))
                {
                    if (end22[1] >= end11[1] && end22[1] <= end12[1])
                    {
                        curValue = true;
                    }
                    else if (end22[1] >= end12[1] && end22[1] <= end11[1])
                    {
                        curValue = true;
                    }
                }
            }

            if (pointBelongsToStraight(line2, end11, comparisonRatio))
            {
                if (end11[1] >= end21[1] && end11[1] <= end22[1])
                {
                    curValue = true;
                }
                else if (end11[1] >= end22[1] && end11[1] <= end21[1])
                {
                    curValue = true;
                }
            }

            if (!curValue)
            {
                if (pointBelongsToStraight(line2, end12, comparisonRatio))
                {
                    if (end12[1] >= end21[1] && end12[1] <= end22[1])
                    {
                        curValue = true;
                    }
                    else if (end12[1] >= end22[1] && end12[1] <= end21[1])
                    {
                        curValue = true;
                    }
                }
            }

            return curValue;
        }

        /// <summary>
        /// Joins the two points into a segment and asks Cuts.lineCutByLine whether it crosses
        /// dividingLine. Any result of 0 or more counts as a crossing and returns false, and a
        /// negative result leaves true. lastTempVar is passed on, so the same temp-slot reservation
        /// applies as in the collinear check.
        /// </summary>
        public static bool twoPointsSameSideLine(double[] point1, double[] point2, string[] dividingLine, int lastTempVar)
        {
            bool curValue = true;


            string[] tempLine = new string[3];
            // The endpoints are written in the comma-joined form that valsInStraightString reads
            // back.
            tempLine[1] = Functions.convertDoubleToString(point1[1]) + "," + Functions.convertDoubleToString(point1[2]);
            tempLine[2] = Functions.convertDoubleToString(point2[1]) + "," + Functions.convertDoubleToString(point2[2]);

            if (Cuts.lineCutByLine(tempLine, dividingLine, lastTempVar) >= 0)
            {
                curValue = false;
            }

            return curValue;
        }

        /// <summary>
        /// Uses the segment's midpoint as a reference. The two points count as on the same side
        /// when both fall in the same quadrant around it. Otherwise a fallback checks whether both
        /// lie beyond the segment's bounding box, widened by 5%, on the same side.
        /// </summary>
        public static bool twoPointsSameSideLine_OLD(double[] point1, double[] point2, string[] line1)
        {
            bool curValue = false;
            double[] end11 = Functions.valsInStraightString(line1[1]);
            double[] end12 = Functions.valsInStraightString(line1[2]);

            double deltaX1 = Math.Abs(end11[1] - end12[1]);
            double deltaY1 = Math.Abs(end11[2] - end12[2]);

            double minX = end11[1];
            if (end12[1] < minX)
            {
                minX = end12[1];
            }

            double minY = end11[2];
            if (end12[2] < minY)
            {
                minY = end12[2];
            }

            double[] refPoint = new double[3];

            // A minimum plus half the absolute delta is the midpoint of the segment on each axis.
            refPoint[1] = minX + deltaX1 / 2;
            refPoint[2] = minY + deltaY1 / 2;

            if (refPoint[1] <= point1[1] && refPoint[1] <= point2[1])
            {
                if (refPoint[2] <= point1[2] && refPoint[2] <= point2[2])
                {
                    curValue = true;
                }
                else if (refPoint[2] > point1[2] && refPoint[2] > point2[2])
                {
                    curValue = true;
                }
            }
            else if (refPoint[1] > point1[1] && refPoint[1] > point2[1])
            {
                if (refPoint[2] <= point1[2] && refPoint[2] <= point2[2])
                {
                    curValue = true;
                }
                else if (refPoint[2] > point1[2] && refPoint[2] > point2[2])
                {
                    curValue = true;
                }
            }

            if (!curValue)
            {
                //this is for vertical and horizontal lines:

                double adjust1 = Functions.smallBigTwoVals(end11[2], end12[2], Variables.smallOrbig.big);
                double adjust2 = Functions.smallBigTwoVals(end11[2], end12[2], Variables.smallOrbig.small);
                double adjust3 = Functions.smallBigTwoVals(end11[1], end12[1], Variables.smallOrbig.big);
                double adjust4 = Functions.smallBigTwoVals(end11[1], end12[1], Variables.smallOrbig.small);

                // Scaling by 1.05 or 0.95 according to sign always pushes the upper bounds up and
                // the lower bounds down. For example, a y max of 10 becomes 10.5 and a y min of -4
                // becomes -4.2, while a bound of 0 stays 0.
                if (adjust1 > 0)
                {
                    adjust1 = adjust1 * (1 + 0.05);
                }
                else
                {
                    adjust1 = adjust1 * (1 - 0.05);
                }

                if (adjust3 > 0)
                {
                    adjust3 = adjust3 * (1 + 0.05);
                }
                else
                {
                    adjust3 = adjust3 * (1 - 0.05);
                }

                if (adjust2 > 0)
                {
                    adjust2 = adjust2 * (1 - 0.05);
                }
                else
                {
                    adjust2 = adjust2 * (1 + 0.05);
                }

                if (adjust4 > 0)
                {
                    adjust4 = adjust4 * (1 - 0.05);
                }
                else
                {
                    adjust4 = adjust4 * (1 + 0.05);
                }

                // Both points must be above the widened y max, below the widened y min, right of
                // the widened x max, or left of the widened x min. Only the first of these tests
                // that holds sets the result.
                if (point1[2] >= adjust1 && point2[2] >= adjust1)
                {
                    curValue = true;
                }
                else if (point1[2] <= adjust2 && point2[2] <= adjust2)
                {
                    curValue = true;
                }
                else if (point1[1] >= adjust3 && point2[1] >= adjust3)
                {
                    curValue = true;
                }
                else if (point1[1] <= adjust4 && point2[1] <= adjust4)
                {
                    curValue = true;
                }
            }

            return curValue;
        }

        /// <summary>
        /// Intersects the two infinite lines through the segments using slope-intercept form, so
        /// the point may lie outside both segments. For example, (0,0)-(2,2) has slope 1 and
        /// intercept 0, and (0,2)-(2,0) has slope -1 and intercept 2. That gives x = -(0-2)/(1+1) =
        /// 1 and y = 1.
        /// </summary>
        public static double[] cutPointTwoLinesProjection(string[] line1, string[] line2)
        {
            double[] curValue = new double[3];

            double[] end11 = Functions.valsInStraightString(line1[1]);
            double[] end12 = Functions.valsInStraightString(line1[2]);
            double[] end21 = Functions.valsInStraightString(line2[1]);
            double[] end22 = Functions.valsInStraightString(line2[2]);

            // Double division by a zero dx does not throw, so a vertical input gives infinite or
            // NaN coefficients and a non-finite result.
            double coef11 = (end12[2] - end11[2]) / (end12[1] - end11[1]);
            double coef21 = (end22[2] - end21[2]) / (end22[1] - end21[1]);
            double coef10 = end11[2] - coef11 * end11[1];
            double coef20 = end21[2] - coef21 * end21[1];

            double xPoint = -1 * (coef10 - coef20) / (coef11 - coef21);
            double yPoint = coef10 + coef11 * xPoint;

            curValue[1] = xPoint;
            curValue[2] = yPoint;

            return curValue;
        }

        /// <summary>
        /// Computes each segment's angle with Arcs.angleFromTwoPoints and treats the segments as
        /// perpendicular when one angle plus 90 is similar to the other at 0.985. When both angles
        /// are 0, it falls back to one segment being vertical and the other horizontal by their
        /// coordinates.
        /// </summary>
        public static bool twoLinesArePerpendicular_simple(string[] line1, string[] line2)
        {
            bool curValue = false;

            double[] end11 = Functions.valsInStraightString(line1[1]);
            double[] end12 = Functions.valsInStraightString(line1[2]);
            double[] end21 = Functions.valsInStraightString(line2[1]);
            double[] end22 = Functions.valsInStraightString(line2[2]);

            double angle1 = Arcs.angleFromTwoPoints(end11, end12, true, null);
            double angle2 = Arcs.angleFromTwoPoints(end21, end22, true, null);

            // The +90 test runs only when at least one angle is non-zero. Two zero angles go to
            // the coordinate fallback below.
            if (angle1 != 0 || angle2 != 0)
            {
                if (Functions.comparingSimilarVals(angle1 + 90, angle2, 0.985) || Functions.comparingSimilarVals(angle1, angle2 + 90, 0.985))
                {
                    curValue = true;

                    return curValue;
                }
            }

            //for horizontal or vertical lines:

            if (angle1 == 0 && angle2 == 0)
            {
                // Line1 must have nearly equal x and line2 nearly equal y, or the other way
                // around, each judged at 0.99.
                if (Functions.comparingSimilarVals(end11[1], end12[1], 0.99) && Functions.comparingSimilarVals(end21[2], end22[2], 0.99))
                {
                    curValue = true;
                }
                else if (Functions.comparingSimilarVals(end11[2], end12[2], 0.99) && Functions.comparingSimilarVals(end21[1], end22[1], 0.99))
                {
                    curValue = true;
                }
            }


            return curValue;
        }

        /// <summary>
        /// Euclidean length of the segment. For example, (0,0)-(3,4) gives 5.
        /// </summary>
        public static double totalLengthStraight(string[] curStraight)
        {
            double len = 0;

            double[] end1 = Functions.valsInStraightString(curStraight[1]);
            double[] end2 = Functions.valsInStraightString(curStraight[2]);

            double deltaX = Math.Abs(end1[1] - end2[1]);
            double deltaY = Math.Abs(end1[2] - end2[2]);

            len = Math.Pow(Math.Pow(deltaX, 2.0) + Math.Pow(deltaY, 2.0), 0.5);

            return len;
        }

        /// <summary>
        /// Euclidean distance between two points in the same index-1 x, index-2 y layout.
        /// </summary>
        public static double distanceBetweenTwoPoints(double[] point1, double[] point2)
        {
            double len = 0;

            double deltaX = Math.Abs(point1[1] - point2[1]);
            double deltaY = Math.Abs(point1[2] - point2[2]);

            len = Math.Pow(Math.Pow(deltaX, 2.0) + Math.Pow(deltaY, 2.0), 0.5);

            return len;
        }

        /// <summary>
        /// Builds a segment in the string-array layout the other methods parse. Slot 0 stays null.
        /// </summary>
        public static string[] lineBetweenTwoPoints(double[] point1, double[] point2)
        {
            string[] curValue = new string[3];

            curValue[1] = Functions.convertDoubleToString(point1[1]) + "," + Functions.convertDoubleToString(point1[2]);
            curValue[2] = Functions.convertDoubleToString(point2[1]) + "," + Functions.convertDoubleToString(point2[2]);

            return curValue;
        }

        /// <summary>
        /// Returns endpoint 2 when point1 matches endpoint 1 at 0.99, and endpoint 1 otherwise. A
        /// point that matches neither end therefore also gets endpoint 1.
        /// </summary>
        public static double[] otherEndForLine(double[] point1, string[] curStraight)
        {
            double[] curValue = Functions.valsInStraightString(curStraight[1]);

            if (Functions.comparingSimilarVals(point1[1], curValue[1], 0.99) && Functions.comparingSimilarVals(point1[2], curValue[2], 0.99))
            {
                curValue = Functions.valsInStraightString(curStraight[2]);
            }

            return curValue;
        }

        /// <summary>
        /// Returns [kind, slope, intercept]. A near-horizontal segment gives [1, 0, y] and a
        /// near-vertical one gives [2, 0, x]. Any other segment gives [0, m, b] for y = m·x + b.
        /// For example, (1,3),(2,5) gives divider 5 - 2·3/1 = -1 over 1 - 2 = -1, so b is 1 and m
        /// is (3-1)/1 = 2.
        /// </summary>
        public static double[] calculateLineCoeffs(string[] curStraight)
        {
            double[] curValue = new double[3];

            double[] end1 = Functions.valsInStraightString(curStraight[1]);
            double[] end2 = Functions.valsInStraightString(curStraight[2]);

            if (Functions.comparingSimilarVals(end1[2], end2[2], 0.999))
            {
                curValue[0] = 1;
                curValue[1] = 0;
                curValue[2] = end1[2];

                return curValue;
            }
            else if (Functions.comparingSimilarVals(end1[1], end2[1], 0.999))
            {
                curValue[0] = 2;
                curValue[1] = 0;
                curValue[2] = end1[1];

                return curValue;
            }

            curValue[2] = 0;

            // The intercept comes from substituting both points into y = m·x + b and eliminating
            // m. The denominator 1 - x2/x1 is 0 only when both x values are equal, which the
            // vertical case has already handled.
            if ((1 - end2[1] / end1[1]) != 0)
            {
                double divider = 0;
                if (end1[1] != 0)
                {
                    divider = end2[2] - end2[1] * end1[2] / end1[1];
                }

                curValue[2] = divider / (1 - end2[1] / end1[1]);
                // When x1 is 0, the point is on the y axis, so its y is the intercept. The slope
                // is then taken from end2. For example, (0,1),(2,5) gives b 1 and m (5-1)/2 = 2.
                if (end1[1] == 0)
                {
                    curValue[2] = end1[2];
                }
            }

            curValue[1] = 0;
            if (end1[1] != 0)
            {
                curValue[1] = (end1[2] - curValue[2]) / end1[1];
            }
            else
            {
                curValue[1] = (end2[2] - curValue[2]) / end2[1];
            }

            return curValue;
        }

        /// <summary>
        /// Splits one segment at cut points. cutPoints[0,0] holds the count and rows 1 onward hold
        /// x and y. Row 0 col 0 of the result holds the chunk count as a string. If any cut point
        /// lies off the segment at 0.999, only the original segment comes back. Only a count of 2
        /// is split, into three chunks.
        /// </summary>
        public static string[,] chunksFromStraight(string[] curStraight, double[,] cutPoints)
        {
            //for single straights (not sets of straights)!

            string[,] curValue = new string[(int)cutPoints[0, 0] + 2, 3];

            curValue[0, 0] = "1";
            curValue[1, 1] = curStraight[1];
            curValue[1, 2] = curStraight[2];

            bool abortLoop = true;
            int i = 0;
            double[] cutPoint;

            do
            {
                i++;
                cutPoint = new double[3] { 0, cutPoints[i, 1], cutPoints[i, 2] };

                // abortLoop stays true only when every cut point passed the membership test.
                if (!pointBelongsToStraight(curStraight, cutPoint, 0.999))
                {
                    abortLoop = false;
                    break;
                }
            } while (i < (int)cutPoints[0, 0]);

            if (!abortLoop)
            {
                return curValue;
            }

            //else all cut points must be on the provided straight:

            if (cutPoints[0, 0] == 2)
            {
                curValue[0, 0] = "3";

                double[] end1 = Functions.valsInStraightString(curStraight[1]);
                double[] end2 = Functions.valsInStraightString(curStraight[2]);
                double[] end3 = new double[3] { 0, end1[1], end1[2] };
                double[] end4 = new double[3] { 0, end2[1], end2[2] };
                double[] middlePoint1 = new double[3] { 0, cutPoints[1, 1], cutPoints[1, 2] };
                double[] middlePoint2 = new double[3] { 0, cutPoints[2, 1], cutPoints[2, 2] };

                double d1 = distanceBetweenTwoPoints(end1, middlePoint1);
                double d2 = distanceBetweenTwoPoints(end2, middlePoint1);

                // The chunks start from the endpoint nearer cut point 1, and cut point 2 is
                // assumed to come after it. For example, (0,0)-(10,0) cut at (3,0) and (7,0) gives
                // (0,0)-(3,0), (3,0)-(7,0) and (7,0)-(10,0).
                if (d2 < d1)
                {
                    end3 = new double[3] { 0, end2[1], end2[2] };
                    end4 = new double[3] { 0, end1[1], end1[2] };
                }

                curValue[1, 1] = Functions.convertDoubleToString(end3[1]) + "," + Functions.convertDoubleToString(end3[2]);
                curValue[1, 2] = Functions.convertDoubleToString(middlePoint1[1]) + "," + Functions.convertDoubleToString(middlePoint1[2]);
                curValue[2, 1] = Functions.convertDoubleToString(middlePoint1[1]) + "," + Functions.convertDoubleToString(middlePoint1[2]);
                curValue[2, 2] = Functions.convertDoubleToString(middlePoint2[1]) + "," + Functions.convertDoubleToString(middlePoint2[2]);
                curValue[3, 1] = Functions.convertDoubleToString(middlePoint2[1]) + "," + Functions.convertDoubleToString(middlePoint2[2]);
                curValue[3, 2] = Functions.convertDoubleToString(end4[1]) + "," + Functions.convertDoubleToString(end4[2]);
            }


            return curValue;
        }

        /// <summary>
        /// Returns the four cross-segment endpoint distances in slots 1 to 4: 11-21, 11-22, 12-21
        /// and 12-22. Slot 0 stays 0.
        /// </summary>
        public static double[] distancesBetweenTwoLines(string[] line1, string[] line2)
        {
            double[] curValue = new double[5];

            double[] end11 = Functions.valsInStraightString(line1[1]);
            double[] end12 = Functions.valsInStraightString(line1[2]);
            double[] end21 = Functions.valsInStraightString(line2[1]);
            double[] end22 = Functions.valsInStraightString(line2[2]);

            int i = 1;
            curValue[i] = distanceBetweenTwoPoints(end11, end21);
            i++;

            curValue[i] = distanceBetweenTwoPoints(end11, end22);
            i++;

            curValue[i] = distanceBetweenTwoPoints(end12, end21);
            i++;

            curValue[i] = distanceBetweenTwoPoints(end12, end22);

            return curValue;
        }

        /// <summary>
        /// Returns -1 unless doItAnyway is set or |angleDiff| lies within 65 to 115, so 90 passes
        /// and 50 does not. The cut points must also lie on opposite sides of the other points on
        /// both axes. The result is then 0 when the two distances are similar at 0.985, 1 when the
        /// cut points are closer together, and 2 when they are farther apart.
        /// </summary>
        public static int twoLinesConverge(double[] cutPoint1, double[] cutPoint2, double[] otherPoint1, double[] otherPoint2, double angleDiff, bool doItAnyway)
        {
            int curValue = -1;

            if (!doItAnyway)
            {
                if (Math.Abs(angleDiff) < 65 || Math.Abs(angleDiff) > 115)
                {
                    return curValue;
                }
            }

            bool xInRange = false;
            bool yInRange = false;

            // On each axis, one cut point must be at or below its paired other point while the
            // other cut point is at or above its own, or the reverse.
            if (cutPoint1[1] <= otherPoint1[1] && cutPoint2[1] >= otherPoint2[1])
            {
                xInRange = true;
            }
            else if (cutPoint1[1] >= otherPoint1[1] && cutPoint2[1] <= otherPoint2[1])
            {
                xInRange = true;
            }

            if (cutPoint1[2] <= otherPoint1[2] && cutPoint2[2] >= otherPoint2[2])
            {
                yInRange = true;
            }
            else if (cutPoint1[2] >= otherPoint1[2] && cutPoint2[2] <= otherPoint2[2])
            {
                yInRange = true;
            }

            if (xInRange && yInRange)
            {
                double d1 = distanceBetweenTwoPoints(cutPoint1, cutPoint2);
                double d2 = distanceBetweenTwoPoints(otherPoint1, otherPoint2);

                if (Functions.comparingSimilarVals(d1, d2, 0.985))
                {
                    curValue = 0;
                }
                else if (d1 < d2)
                {
                    curValue = 1;
                }
                else if (d1 > d2)
                {
                    curValue = 2;
                }
            }

            return curValue;
        }
    }
}
