/*
 * Plane geometry for circles, arcs and straights held as 1-based arrays: index 1 and 2 are X and Y
 * of a centre or point, 3 the radius, 4 a start angle and 5 a signed sweep, both in degrees;
 * points travel as "X,Y" strings. It finds touching or cut points of two circles or of a circle
 * and a straight, derives an arc's start and signed increment from two end points, turns arcs into
 * end, middle and bounding points, and compares angles and arcs. Three loaders ending in 00
 * restart a tempObject slot and overwrite its row 1. Start.tempArcs_STEP and
 * Start.curItem_Global.curTempInts carry state between calls.
 */
using System;

using XML.Running;
using XML.XMLObjects;

namespace Common.Calcs
{
	/// <summary>
	/// Static methods only, with no fields of its own; state that outlives a call is written to
	/// Start or XML.XMLObjects.Main.
	/// </summary>
	class Arcs
	{
        /// <summary>
        /// Returns a three-slot angle array that stays all zeros unless the current global file has
        /// STEP input type; for STEP the whole array is replaced by the one from
        /// Calcs_arcs_STEP.calculateArcAnglesTwoLines00, which receives the circle, both points and
        /// both lines as given.
        /// </summary>
        public static double[] calculateArcsAngles00(double[] circle, double[] point1, double[] point2, string[] line1, string[] line2)
        {
            // Zeroed default; for any non-STEP input this is exactly what the caller gets back.
            double[] arcAngles = new double[3];

                if (Start.curFile_Global.inputType == Variables.inputType.STEP)
                {
                    arcAngles = STEP.Bundles.ArcsBundlesNew.Calcs_arcs_STEP.calculateArcAnglesTwoLines00(circle, point1, point2, line1, line2);
                }
  
            return arcAngles;
        }
        /// <summary>
        /// Finds where the circle in circleCoords meets the circle stored as text in row count2 of
        /// totGlobalValues, whose columns 1 to 3 are X, Y and radius. Rows 1 and 2 of the result
        /// hold up to two points, with column 1 X and column 2 Y as strings; a touching pair fills
        /// row 1 only. Plausibility filters can reject the result, and then, as after any
        /// exception, every cell stays null. With firstChoice set, preVals rows 1 and 2 (columns 4
        /// and 5) can decide which point is put first.
        /// </summary>
        public static string[,] calculateCutPointsApprox_CIRCLE_CIRCLE(string[,] totGlobalValues, double[] circleCoords, int count1, int count2, int coordsType, bool firstChoice, int cutPointPos, double[,] preVals)
        {
            // Replaced by cutPointsDummy only once every filter passes, so both rejection and
            // failure return this empty grid.
            string[,] cutPoints = new string[3, 3];
            try
            {
                double[] circle2Coords = new double[4];
                // Index 0 is left empty to keep the 1-based layout of circleCoords; rounding to 6
                // decimals matches the rounding of the distance and radius sum below.
                circle2Coords[1] = Math.Round(Functions.convertToDouble(totGlobalValues[count2, 1]), 6);
                circle2Coords[2] = Math.Round(Functions.convertToDouble(totGlobalValues[count2, 2]), 6);
                circle2Coords[3] = Math.Round(Functions.convertToDouble(totGlobalValues[count2, 3]), 6);

                // Radius sum and centre distance are both rounded so the tangency and two-point
                // tests compare like with like; e.g. centres (0,0) and (6,0) with radii 5 and 5
                // give dist 6 and SumRadius 10.
                double SumRadius = Math.Round(circleCoords[3] + circle2Coords[3], 6);
                double dist = Math.Round(Math.Sqrt(Math.Pow(circle2Coords[1] - circleCoords[1], 2) + Math.Pow(circle2Coords[2] - circleCoords[2], 2)), 6);
                string[,] cutPointsDummy = new string[3, 3];

                // Ratio handed to comparingSimilarVals for the tangency tests and for matching
                // candidate X values; it changes only briefly for the firstChoice retest and is
                // restored afterwards.
                double cutPointDistanceRatio = 0.99999;
                double biggRadius = circleCoords[3];
                double discardRadius = circle2Coords[3];

                if (biggRadius < discardRadius)
                {
                    biggRadius = circle2Coords[3];
                    discardRadius = circleCoords[3];
                }

                // Three touching cases are tried: circles outside each other (dist near
                // SumRadius), the first inside the second (dist plus the first radius near the
                // second radius) and the second inside the first (first radius minus dist near the
                // second radius). E.g. (0,0, r 2) and (5,0, r 3) give dist 5 against SumRadius 5.
                bool tangency = false;
                // TANGENCY
                if ((Functions.comparingSimilarVals(dist, SumRadius, cutPointDistanceRatio) == true) || (Functions.comparingSimilarVals(dist + circleCoords[3], circle2Coords[3], cutPointDistanceRatio) == true) || (Functions.comparingSimilarVals(circleCoords[3] - dist, circle2Coords[3], cutPointDistanceRatio) == true))
                {
                    tangency = true;
                }
                else if (firstChoice == true)
                {
                    // When the 0.99999 tests do not report tangency and firstChoice is set, the
                    // same three tests run again at 0.999999.
                    cutPointDistanceRatio = 0.999999;

                    // TANGENCY
                    if ((Functions.comparingSimilarVals(dist, SumRadius, cutPointDistanceRatio) == true) || (Functions.comparingSimilarVals(dist + circleCoords[3], circle2Coords[3], cutPointDistanceRatio) == true) || (Functions.comparingSimilarVals(circleCoords[3] - dist, circle2Coords[3], cutPointDistanceRatio) == true))
                    {
                        tangency = true;
                    }
                    // Restored so the candidate matching in the two-point branch always uses
                    // 0.99999, whichever path was taken above.
                    cutPointDistanceRatio = 0.99999;
                }

                if (tangency == true)
                {
                    // The single touching point is placed on the circle with the larger radius,
                    // one radius away from its centre in the direction of the other centre, which
                    // serves both outside and inside contact.
                    double[] curCircleCoords = circleCoords;
                    double[] otherCircleCoords = circle2Coords;
                    if (circleCoords[3] < circle2Coords[3])
                    {
                        curCircleCoords = circle2Coords;
                        otherCircleCoords = circleCoords;
                    }

                    // Centres with similar X: the point keeps that X and sits straight below or
                    // above the larger centre, on the side facing the other centre.
                    if (Functions.comparingSimilarVals(curCircleCoords[1], otherCircleCoords[1], cutPointDistanceRatio) == true)
                    {
                        cutPointsDummy[1, 1] = curCircleCoords[1].ToString();

                        if (curCircleCoords[2] > otherCircleCoords[2])
                        {
                            cutPointsDummy[1, 2] = (curCircleCoords[2] - curCircleCoords[3]).ToString();
                        }
                        else
                        {
                            cutPointsDummy[1, 2] = (curCircleCoords[2] + curCircleCoords[3]).ToString();
                        }
                    }
                    else if (Functions.comparingSimilarVals(curCircleCoords[2], otherCircleCoords[2], cutPointDistanceRatio) == true)
                    {
                        // Centres with similar Y: the point keeps that Y and sits left or right of
                        // the larger centre, on the side facing the other centre.
                        cutPointsDummy[1, 2] = curCircleCoords[2].ToString();

                        if (curCircleCoords[1] > otherCircleCoords[1])
                        {
                            cutPointsDummy[1, 1] = (curCircleCoords[1] - curCircleCoords[3]).ToString();
                        }
                        else
                        {
                            cutPointsDummy[1, 1] = (curCircleCoords[1] + curCircleCoords[3]).ToString();
                        }
                    }
                    else
                    {
                        // The acute angle of the centre line becomes a full direction from the
                        // larger centre to the other: other right and below gives 360 - alpha,
                        // left and below 180 + alpha, left and not below 180 - alpha, right and
                        // not below alpha unchanged. E.g. larger (0,0, r 5) and other (6,-8, r 5):
                        // atan(8/6) is 53.13, so 306.87, and the point is (3,-4).
                        double alpha = Math.Atan(Math.Abs((otherCircleCoords[2] - curCircleCoords[2]) / (otherCircleCoords[1] - curCircleCoords[1]))) * 180 / Math.PI; //Angle in degrees
                        if (curCircleCoords[1] < otherCircleCoords[1])
                        {
                            if (curCircleCoords[2] > otherCircleCoords[2])
                            {
                                alpha = 360 - alpha;
                            }
                        }
                        else
                        {
                            if (curCircleCoords[2] > otherCircleCoords[2])
                            {
                                alpha += 180;
                            }
                            else
                            {
                                alpha = 180 - alpha;
                            }
                        }

                        // Cos and Sin take radians, so the degree value built above is converted
                        // back before the point is placed.
                        alpha = alpha * Math.PI / 180;
                        cutPointsDummy[1, 1] = (curCircleCoords[1] + Math.Cos(alpha) * curCircleCoords[3]).ToString();
                        cutPointsDummy[1, 2] = (curCircleCoords[2] + Math.Sin(alpha) * curCircleCoords[3]).ToString();
                    }
                }
                else
                {
                    // Two distinct cut points need a non-zero centre distance, less than the
                    // radius sum, with neither circle wholly inside the other; concentric or
                    // separate circles skip both branches and leave cutPointsDummy empty.
                    if ((dist != 0) && (dist < SumRadius) && (dist + circleCoords[3]) > circle2Coords[3] && (Math.Abs(dist - circleCoords[3])) < circle2Coords[3]) //THERE ARE TWO CUTTING POINTS
                    {
                        //E, F, G
                        double num1 = 2 * (circleCoords[1] - circle2Coords[1]);
                        // Subtracting the two circle equations gives the common chord num1·X +
                        // num2·Y = num3 with num1 = 2(x1 - x2) and num2 = 2(y1 - y2); for (0,0, r
                        // 5) and (6,0, r 5) that is -12·X + 0·Y = -36, so X = 3.
                        double num2 = 2 * (circleCoords[2] - circle2Coords[2]);
                        double num3 = Math.Pow(circle2Coords[3], 2) - Math.Pow(circleCoords[3], 2) + Math.Pow(circleCoords[1], 2) - Math.Pow(circle2Coords[1], 2) + Math.Pow(circleCoords[2], 2) - Math.Pow(circle2Coords[2], 2);
                        // Solving the chord for X gives X = E - F·Y; when num1 is 0 (centres on
                        // one X) these divisions give non-finite values, and every coordinate this
                        // branch writes is overwritten by the num1 == 0 block further down.
                        double E = (num3 / num1);
                        double F = (num2 / num1);
                        // G gathers the constant terms of the first circle, so substituting X = E
                        // - F·Y into it leaves A·Y² + B·Y + C = 0.
                        double G = Math.Pow(circleCoords[3], 2) - Math.Pow(circleCoords[1], 2) - Math.Pow(circleCoords[2], 2);

                        double E2 = Math.Pow(E, 2);
                        double EF2 = 2 * E * F;
                        double F2 = Math.Pow(F, 2);
                        double EX1 = 2 * E * circleCoords[1];
                        double FX1 = 2 * F * circleCoords[1];
                        double Y1_X2 = circleCoords[2] * 2;

                        // For the example above E = 3, F = 0 and G = 25, so A = 1, B = 0 and C = 9
                        // - 25 = -16.
                        double A = F2 + 1;
                        double B = FX1 - EF2 - Y1_X2;
                        double C = E2 - EX1 - G;

                        //Y cut points
                        double cutPointY1 = (-B + Math.Sqrt(Math.Pow(B, 2) - (4 * A * C))) / (2 * A);
                        // The quadratic formula on A, B and C gives the two cut Y values; in the
                        // example the discriminant is 64, so the roots are 4 and -4.
                        double cutPointY2 = (-B - Math.Sqrt(Math.Pow(B, 2) - (4 * A * C))) / (2 * A);

                        // Each cut Y gives two X candidates on the first circle, its centre X plus
                        // or minus the half width at that Y; for Y = 4 in the example they are 3
                        // and -3.
                        double dummyX11 = Math.Round(Math.Sqrt(Math.Pow(circleCoords[3], 2) - Math.Pow(cutPointY1 - circleCoords[2], 2)) + circleCoords[1], 6);
                        double dummyX21 = Math.Round(-Math.Sqrt(Math.Pow(circleCoords[3], 2) - Math.Pow(cutPointY1 - circleCoords[2], 2)) + circleCoords[1], 6);
                        double dummyX12 = Math.Round(Math.Sqrt(Math.Pow(circleCoords[3], 2) - Math.Pow(cutPointY2 - circleCoords[2], 2)) + circleCoords[1], 6);
                        double dummyX22 = Math.Round(-Math.Sqrt(Math.Pow(circleCoords[3], 2) - Math.Pow(cutPointY2 - circleCoords[2], 2)) + circleCoords[1], 6);

                        // The Y values are stored now; the X of each row is chosen below from its
                        // two candidates.
                        cutPointsDummy[1, 2] = Math.Round(cutPointY1, 6).ToString();
                        cutPointsDummy[2, 2] = Math.Round(cutPointY2, 6).ToString();

                        // The plus candidate is kept when either root of the second circle at the
                        // same Y lands on it at the 0.99999 ratio, otherwise the minus candidate
                        // is taken; in the example the second circle gives 9 and 3, so X = 3 and
                        // row 1 is (3, 4).
                        if (Functions.comparingSimilarVals(Math.Sqrt(Math.Pow(circle2Coords[3], 2) - Math.Pow(cutPointY1 - circle2Coords[2], 2)) + circle2Coords[1], dummyX11, cutPointDistanceRatio) ||
                            Functions.comparingSimilarVals(-Math.Sqrt(Math.Pow(circle2Coords[3], 2) - Math.Pow(cutPointY1 - circle2Coords[2], 2)) + circle2Coords[1], dummyX11, cutPointDistanceRatio))
                        {
                            cutPointsDummy[1, 1] = dummyX11.ToString();
                        }
                        else
                        {
                            cutPointsDummy[1, 1] = dummyX21.ToString();
                        }

                        // Same choice for the second Y, giving (3, -4) in the example.
                        if (Functions.comparingSimilarVals(Math.Sqrt(Math.Pow(circle2Coords[3], 2) - Math.Pow(cutPointY2 - circle2Coords[2], 2)) + circle2Coords[1], dummyX12, cutPointDistanceRatio) ||
                            Functions.comparingSimilarVals(-Math.Sqrt(Math.Pow(circle2Coords[3], 2) - Math.Pow(cutPointY2 - circle2Coords[2], 2)) + circle2Coords[1], dummyX12, cutPointDistanceRatio))
                        {
                            cutPointsDummy[2, 1] = dummyX12.ToString();
                        }
                        else
                        {
                            cutPointsDummy[2, 1] = dummyX22.ToString();
                        }

                        // With both centres on one X, the points share the Y of the common chord
                        // and sit either side of that X.
                        if (num1 == 0)
                        {
                            // Worked case: (0,0, r 5) and (0,6, r 5) have num2 = -12 and num3 =
                            // -36, so chordY = 3 and halfChord = sqrt(25 - 9) = 4, giving (4,3) in
                            // row 1 and (-4,3) in row 2.
                            double chordY = Math.Round(num3 / num2, 6);
                            double halfChord = Math.Sqrt(Math.Pow(circleCoords[3], 2) - Math.Pow(num3 / num2 - circleCoords[2], 2));
                            cutPointsDummy[1, 1] = Math.Round(circleCoords[1] + halfChord, 6).ToString();
                            cutPointsDummy[2, 1] = Math.Round(circleCoords[1] - halfChord, 6).ToString();
                            cutPointsDummy[1, 2] = chordY.ToString();
                            cutPointsDummy[2, 2] = chordY.ToString();
                        }
                    }
                }

                // The filters from here on can still discard a computed result by clearing
                // isCorrect.
                bool isCorrect = true;

                // After the filter below these hold the larger and the smaller magnitude of the
                // last pair compared; dummy1 is later reused as the scale for the gap between the
                // two points.
                double dummy1 = 0;
                double dummy2 = 0;

                // Applies only when two points exist. If the smaller X magnitude is at most 0.85
                // of the larger while itself at least 0.75, the pair is rejected, and the same
                // test then runs on Y. E.g. X values 4 and 2 give a ratio of 0.5 with 2 >= 0.75,
                // so rejected; 3 and -3 give 1 and pass.
                if (cutPointsDummy[2, 1] != null && cutPointsDummy[2, 2] != null)
                {
                    dummy1 = Math.Abs(Functions.convertToDouble(cutPointsDummy[1, 1]));
                    dummy2 = Math.Abs(Functions.convertToDouble(cutPointsDummy[2, 1]));

                    if (dummy2 > dummy1)
                    {
                        dummy1 = Math.Abs(Functions.convertToDouble(cutPointsDummy[2, 1]));
                        dummy2 = Math.Abs(Functions.convertToDouble(cutPointsDummy[1, 1]));
                    }

                    if (Math.Abs(dummy2 / dummy1) <= 0.85 && Math.Abs(dummy2) >= 0.75)
                    {
                        isCorrect = false;
                    }
                    // The Y test runs only after the X pair passed, so whenever later code reads
                    // dummy1 it holds the larger Y magnitude.
                    if (isCorrect == true)
                    {
                        dummy1 = Math.Abs(Functions.convertToDouble(cutPointsDummy[1, 2]));
                        dummy2 = Math.Abs(Functions.convertToDouble(cutPointsDummy[2, 2]));

                        if (dummy2 > dummy1)
                        {
                            dummy1 = Math.Abs(Functions.convertToDouble(cutPointsDummy[2, 2]));
                            dummy2 = Math.Abs(Functions.convertToDouble(cutPointsDummy[1, 2]));
                        }

                        if (Math.Abs(dummy2 / dummy1) <= 0.85 && Math.Abs(dummy2) >= 0.75)
                        {
                            isCorrect = false;
                        }
                    }
                }

                // Without firstChoice, two circles whose centres share a similar X or a similar Y
                // at 0.99 and whose radii are also similar at 0.99 are rejected outright.
                if ((isCorrect == true) && (firstChoice == false))
                {
                    if ((Functions.comparingSimilarVals(circleCoords[1], circle2Coords[1], 0.99) == true) || (Functions.comparingSimilarVals(circleCoords[2], circle2Coords[2], 0.99) == true))
                    {
                        if ((Functions.comparingSimilarVals(circleCoords[3], circle2Coords[3], 0.99) == true))
                        {
                            isCorrect = false;
                        }
                    }
                }

                if (isCorrect == true)
                {
                    if (cutPointsDummy[2, 1] != null && cutPointsDummy[2, 2] != null)
                    {
                        if (firstChoice == false)
                        {
                            // Counts how many of the four point coordinates are similar at 0.99 to
                            // the second circle's matching centre coordinate or to its radius;
                            // three or more such matches reject the pair.
                            int nSimilarValues = 0;
                            if ((Functions.comparingSimilarVals(circle2Coords[1], Functions.convertToDouble(cutPointsDummy[1, 1]), 0.99) == true) || (Functions.comparingSimilarVals(circle2Coords[3], Functions.convertToDouble(cutPointsDummy[1, 1]), 0.99) == true))
                            {
                                nSimilarValues++;
                            }
                            if ((Functions.comparingSimilarVals(circle2Coords[1], Functions.convertToDouble(cutPointsDummy[2, 1]), 0.99) == true) || (Functions.comparingSimilarVals(circle2Coords[3], Functions.convertToDouble(cutPointsDummy[2, 1]), 0.99) == true))
                            {
                                nSimilarValues++;
                            }
                            if ((Functions.comparingSimilarVals(circle2Coords[2], Functions.convertToDouble(cutPointsDummy[1, 2]), 0.99) == true) || (Functions.comparingSimilarVals(circle2Coords[3], Functions.convertToDouble(cutPointsDummy[1, 2]), 0.99) == true))
                            {
                                nSimilarValues++;
                            }
                            if ((Functions.comparingSimilarVals(circle2Coords[2], Functions.convertToDouble(cutPointsDummy[2, 2]), 0.99) == true) || (Functions.comparingSimilarVals(circle2Coords[3], Functions.convertToDouble(cutPointsDummy[2, 2]), 0.99) == true))
                            {
                                nSimilarValues++;
                            }
                            if (nSimilarValues >= 3)
                            {
                                isCorrect = false;
                            }
                        }
                        else
                        {
                            // With firstChoice the pair is kept but may be reordered: dif1 and
                            // dif2 are the X and Y gaps between the two points, and each point's
                            // region is taken around the origin using determine_quadrant.
                            double dif1 = Math.Abs(Functions.convertToDouble(cutPointsDummy[1, 1]) - Functions.convertToDouble(cutPointsDummy[2, 1]));
                            double dif2 = Math.Abs(Functions.convertToDouble(cutPointsDummy[1, 2]) - Functions.convertToDouble(cutPointsDummy[2, 2]));
                            int quadrantCut1 = determine_quadrant(Functions.convertToDouble(cutPointsDummy[1, 1]), Functions.convertToDouble(cutPointsDummy[1, 2]), 0, 0);
                            int quadrantCut2 = determine_quadrant(Functions.convertToDouble(cutPointsDummy[2, 1]), Functions.convertToDouble(cutPointsDummy[2, 2]), 0, 0);

                            // absDif is the straight distance between the two points; reordering
                            // is only considered when it is at least dummy1, the larger Y
                            // magnitude. E.g. points (3,4) and (3,-4) give absDif 8 against dummy1
                            // 4.
                            double absDif = Math.Pow((Math.Pow(dif1, 2) + Math.Pow(dif2, 2)), 0.5);
                            if (Math.Abs(absDif / dummy1) >= 1)
                            {
                                // When both preVals rows carry a non-zero value in column 5, their
                                // end angles (column 4 plus column 5) steer the choice; otherwise
                                // distances from the two centres decide.
                                if (preVals[1, 5] != 0 && preVals[2, 5] != 0)
                                {
                                    double dummyVal1 = preVals[1, 4] + preVals[1, 5];
                                    // The end angle is wrapped once into (0, 360]; e.g. 350 + 30 =
                                    // 380 becomes 20 and -10 + 5 = -5 becomes 355.
                                    if (dummyVal1 <= 0)
                                    {
                                        dummyVal1 = dummyVal1 + 360;
                                    }
                                    else if (dummyVal1 > 360)
                                    {
                                        dummyVal1 = dummyVal1 - 360;
                                    }

                                    double dummyVal2 = preVals[2, 4] + preVals[2, 5];
                                    if (dummyVal2 <= 0)
                                    {
                                        dummyVal2 = dummyVal2 + 360;
                                    }
                                    else if (dummyVal2 > 360)
                                    {
                                        dummyVal2 = dummyVal2 - 360;
                                    }

                                    // Considered only for a mostly vertical gap, with the Y gap
                                    // over 1.5 times the X gap, whose two points lie on opposite
                                    // sides of Y = 0.
                                    if ((dif2 > (1.5 * dif1)) && ((Functions.convertToDouble(cutPointsDummy[2, 2]) > 0 && Functions.convertToDouble(cutPointsDummy[1, 2]) < 0) || (Functions.convertToDouble(cutPointsDummy[1, 2]) > 0 && Functions.convertToDouble(cutPointsDummy[2, 2]) < 0)))
                                    {
                                        bool isAppropriate2 = false;

                                        // The two end angles must lie within a factor of five of
                                        // each other.
                                        if (!((dummyVal1 / dummyVal2) > 5 || (dummyVal2 / dummyVal1) > 5))
                                        {
                                            // Both stored column-5 values must be negative and row
                                            // 2's column 4 must equal row 1's wrapped end angle
                                            // exactly.
                                            if (preVals[2, 5] < 0 && preVals[1, 5] < 0 && preVals[2, 4] == dummyVal1)
                                            {
                                                isAppropriate2 = true;
                                            }

                                            // If row 2's end angle lies in 0..90 or 270..360 and
                                            // the second point is right of the origin (region 2 or
                                            // 3) while the first is left of it (region 1 or 4),
                                            // the second point is copied into row 1; row 2 keeps
                                            // its value, so both rows then hold the same point.
                                            if (isAppropriate2 == true && (dummyVal2 <= 90 || (dummyVal2 >= 270 && dummyVal2 <= 360)) && (quadrantCut2 == 2 || quadrantCut2 == 3))
                                            {
                                                if (quadrantCut1 == 1 || quadrantCut1 == 4)
                                                {
                                                    cutPointsDummy[1, 1] = cutPointsDummy[2, 1];
                                                    cutPointsDummy[1, 2] = cutPointsDummy[2, 2];
                                                }
                                            }
                                        }
                                    
                                    }
                                    
                                }
                                else
                                {
                                    // dist1 and dist2 measure the two points from the first
                                    // centre, dist3 and dist4 from the second centre.
                                    double c1distX1 = Math.Abs(circleCoords[1] - Functions.convertToDouble(cutPointsDummy[1, 1]));
                                    double c1distY1 = Math.Abs(circleCoords[2] - Functions.convertToDouble(cutPointsDummy[1, 2]));
                                    double dist1 = Math.Pow((Math.Pow(c1distX1, 2) + Math.Pow(c1distY1, 2)), 0.5);

                                    double c1distX2 = Math.Abs(circleCoords[1] - Functions.convertToDouble(cutPointsDummy[2, 1]));
                                    double c1distY2 = Math.Abs(circleCoords[2] - Functions.convertToDouble(cutPointsDummy[2, 2]));
                                    double dist2 = Math.Pow((Math.Pow(c1distX2, 2) + Math.Pow(c1distY2, 2)), 0.5);

                                    double c2distX1 = Math.Abs(circle2Coords[1] - Functions.convertToDouble(cutPointsDummy[1, 1]));
                                    double c2distY1 = Math.Abs(circle2Coords[2] - Functions.convertToDouble(cutPointsDummy[1, 2]));
                                    double dist3 = Math.Pow((Math.Pow(c2distX1, 2) + Math.Pow(c2distY1, 2)), 0.5);

                                    double c2distX2 = Math.Abs(circle2Coords[1] - Functions.convertToDouble(cutPointsDummy[2, 1]));
                                    double c2distY2 = Math.Abs(circle2Coords[2] - Functions.convertToDouble(cutPointsDummy[2, 2]));
                                    double dist4 = Math.Pow((Math.Pow(c2distX2, 2) + Math.Pow(c2distY2, 2)), 0.5);

                                    bool isAppropriate = false;

                                    // The second point moves to row 1 when the first point lies
                                    // clearly farther (not similar at 0.8) from the second centre,
                                    // or else clearly farther from the first centre.
                                    if (dist3 > dist4 && !Functions.comparingSimilarVals(dist3, dist4, 0.8))
                                    {
                                        isAppropriate = true;
                                    }
                                    else if (dist1 > dist2 && !Functions.comparingSimilarVals(dist1, dist2, 0.8))
                                    {
                                        isAppropriate = true;
                                    }
                                    else if (dist1 > dist2 && dist3 > dist4)
                                    {
                                        // Tie-break when the first point is farther from both
                                        // centres but not clearly so: each centre lying at least 5
                                        // from the origin along X or Y votes +1 if it is below the
                                        // origin (region 3 or 4) and -1 otherwise; nearer centres
                                        // do not vote.
                                        int quadrantCenter1 = determine_quadrant(circleCoords[1], circleCoords[2], 0, 0);
                                        int quadrantCenter2 = determine_quadrant(circle2Coords[1], circle2Coords[2], 0, 0);
                                        int countingPoints = 0;

                                        if ((Math.Abs(circleCoords[1]) >= 5 || Math.Abs(circleCoords[2]) >= 5))
                                        {
                                            if (quadrantCenter1 == 3 || quadrantCenter1 == 4)
                                            {
                                                countingPoints++;
                                            }
                                            else
                                            {
                                                countingPoints--;
                                            }
                                        }

                                        if ((Math.Abs(circle2Coords[1]) >= 5 || Math.Abs(circle2Coords[2]) >= 5))
                                        {
                                            if (quadrantCenter2 == 3 || quadrantCenter2 == 4)
                                            {
                                                countingPoints++;
                                            }
                                            else
                                            {
                                                countingPoints--;
                                            }
                                        }

                                        // A second point below the origin with a positive vote, or
                                        // above it with a negative vote, is moved to row 1; e.g.
                                        // two far centres both below the origin give +2, so a
                                        // second point in region 3 is taken.
                                        if ((quadrantCut2 == 3 || quadrantCut2 == 4) && countingPoints > 0)
                                        {
                                            isAppropriate = true;
                                        }
                                        else if ((quadrantCut2 == 1 || quadrantCut2 == 2) && countingPoints < 0)
                                        {
                                            isAppropriate = true;
                                        }
                                    }
                                    if (isAppropriate)
                                    {
                                        // Only row 1 is overwritten; row 2 still holds the same
                                        // point afterwards.
                                        cutPointsDummy[1, 1] = cutPointsDummy[2, 1];
                                        cutPointsDummy[1, 2] = cutPointsDummy[2, 2];
                                    }
                                }
                            }
                        }
                    }
                }

                // The grid is published only here, so any rejection above returns the all-null
                // result.
                if (isCorrect == true)
                {
                    cutPoints = cutPointsDummy;
                }
            }
            catch
            {
                // Any exception is reported together with the current file name, and cutPoints,
                // which is still all null whenever something throws, is returned.
                Functions.errorManagement("There was an error while determining the cutpoint between two cicles " + "in file " + Start.curFile_Global.fileName, "", 3000, true, true);
            }
            return cutPoints;
        }
        /// <summary>
        /// Reports whether either end of the straight in inputStraight (index 1 and 2, each "X,Y")
        /// lies on the circle within a relative tolerance of 0.0001. The first pass tests end 1
        /// and, only if that fails, the second pass tests end 2; the matched point decides the
        /// return value and is then discarded.
        /// </summary>
        public static bool quickCutCalcs_CIRCLE_STRAIGHT(double[] circleCoords, string[] inputStraight)
        {
            bool isValid = false;

            string[] curLine = new string[3];
            int counting = 0;
            // counting tracks the passes; curPos flips from 1 to 2 on the second pass so the other
            // end is tested.
            int curPos = 1;
            bool found1 = false;
            do
            {
                counting++;
                if (counting > 1)
                {
                    if (curPos == 1)
                    {
                        curPos = 2;
                    }
                    else
                    {
                        curPos = 1;
                    }
                }

                double[] curLineVals = new double[3];
                string curString = inputStraight[curPos];
                // Splitting on the comma gives X in chunks[0] and Y in chunks[1]; text without a
                // comma makes chunks[1] throw, and this method has no catch of its own.
                string[] chunks = curString.Split(',');
                curLineVals[1] = Math.Round((Functions.convertToDouble(chunks[0].Trim())), 6);
                curLineVals[2] = Math.Round((Functions.convertToDouble(chunks[1].Trim())), 6);

                bool found = false;

                // Only an exact match of X lands here. The end should be the circle's bottom
                // (centre Y minus radius) when the centre is higher, or its top otherwise; e.g.
                // circle (0,10, r 4) with end (0,6) gives resGreat 6 against resCut 6, quotient 0,
                // found.
                if (circleCoords[1] == curLineVals[1])
                {
                    double resCut = 0;
                    double resGreat = 0;
                    double quotient = 0;

                    if (circleCoords[2] > curLineVals[2])
                    {
                        resGreat = Math.Round((circleCoords[2] - circleCoords[3]), 6);
                        resCut = curLineVals[2];
                        quotient = Math.Abs(resGreat - resCut);
                        // Relative gap: the difference is divided by resGreat when that is larger
                        // and non-zero, else by the end's own value when non-zero, then made
                        // positive; when both are zero the raw difference, also zero, stays.
                        if (resGreat > resCut && resGreat != 0)
                        {
                            quotient = quotient / resGreat;
                        }
                        else if (resCut != 0)
                        {
                            quotient = quotient / resCut;
                        }
                        quotient = Math.Abs(quotient);
                        if (quotient <= 0.0001)
                        {
                            found = true;
                        }
                    }
                    else if (circleCoords[2] < curLineVals[2])
                    {
                        resGreat = Math.Round((circleCoords[2] + circleCoords[3]), 6);
                        resCut = curLineVals[2];
                        quotient = Math.Abs(resGreat - resCut);
                        if (resGreat > resCut && resGreat != 0)
                        {
                            quotient = quotient / resGreat;
                        }
                        else if (resCut != 0)
                        {
                            quotient = quotient / resCut;
                        }
                        quotient = Math.Abs(quotient);
                        if (quotient <= 0.0001)
                        {
                            found = true;
                        }
                    }
                    if (found == true)
                    {
                        // found1 ends the do-while, so end 2 is not tested once end 1 matched.
                        found1 = true;
                        curLine[1] = Functions.convertDoubleToString(curLineVals[1]);
                        curLine[2] = Functions.convertDoubleToString(curLineVals[2]);
                    }
                }
                else if (circleCoords[2] == curLineVals[2])
                {
                    // Only an exact match of Y lands here: the same test on X, against the
                    // circle's left extreme when the centre lies right of the end and its right
                    // extreme otherwise.
                    double resCut = 0;
                    double resGreat = 0;
                    double quotient = 0;

                    if (circleCoords[1] > curLineVals[1])
                    {
                        resGreat = Math.Round((circleCoords[1] - circleCoords[3]), 6);
                        resCut = curLineVals[1];
                        quotient = Math.Abs(resGreat - resCut);
                        if (resGreat > resCut && resGreat != 0)
                        {
                            quotient = quotient / resGreat;
                        }
                        else if (resCut != 0)
                        {
                            quotient = quotient / resCut;
                        }
                        quotient = Math.Abs(quotient);
                        if (quotient <= 0.0001)
                        {
                            found = true;
                        }
                    }
                    else if (circleCoords[1] < curLineVals[1])
                    {
                        resGreat = Math.Round((circleCoords[1] + circleCoords[3]), 6);
                        resCut = curLineVals[1];
                        quotient = Math.Abs(resGreat - resCut);
                        if (resGreat > resCut && resGreat != 0)
                        {
                            quotient = quotient / resGreat;
                        }
                        else if (resCut != 0)
                        {
                            quotient = quotient / resCut;
                        }
                        quotient = Math.Abs(quotient);
                        if (quotient <= 0.0001)
                        {
                            found = true;
                        }
                    }
                    if (found == true)
                    {
                        curLine[1] = Functions.convertDoubleToString(curLineVals[1]);
                        curLine[2] = Functions.convertDoubleToString(curLineVals[2]);
                        found1 = true;
                    }
                }
                else
                {
                    // General case: alpha is the acute angle of the line from the centre to the
                    // end, so the centre plus or minus radius times cos or sin gives the circle's
                    // two candidate X and two candidate Y values for that direction.
                    double num1 = Math.Abs(circleCoords[2] - curLineVals[2]);
                    double num2 = Math.Abs(circleCoords[1] - curLineVals[1]);
                    double alpha = 0;
                    alpha = Math.Abs(Math.Atan(num1 / num2));
                    //Approx equation
                    double xPoint11 = Math.Round(circleCoords[1] + circleCoords[3] * Math.Cos(alpha), 6);
                    double xPoint21 = Math.Round(circleCoords[1] - circleCoords[3] * Math.Cos(alpha), 6);

                    double yPoint11 = Math.Round(circleCoords[2] + circleCoords[3] * Math.Sin(alpha), 6);
                    double yPoint21 = Math.Round(circleCoords[2] - circleCoords[3] * Math.Sin(alpha), 6);

                    //First combination
                    double dif11 = Math.Abs(xPoint11 - curLineVals[1]);
                    // Each candidate is compared with the end's coordinate as a relative gap,
                    // dividing by the larger non-zero value; e.g. candidate 3.0003 against 3 gives
                    // 0.0003 / 3.0003, about 0.0000999, which passes 0.0001.
                    if (xPoint11 > curLineVals[1] && xPoint11 != 0)
                    {
                        dif11 = dif11 / xPoint11;
                    }
                    else if (curLineVals[1] != 0)
                    {
                        dif11 = dif11 / curLineVals[1];
                    }
                    dif11 = Math.Abs(dif11);

                    double dif21 = Math.Abs(xPoint21 - curLineVals[1]);
                    if (xPoint21 > curLineVals[1] && xPoint21 != 0)
                    {
                        dif21 = dif21 / xPoint21;
                    }
                    else if (curLineVals[1] != 0)
                    {
                        dif21 = dif21 / curLineVals[1];
                    }
                    dif21 = Math.Abs(dif21);

                    double dif12 = Math.Abs(yPoint11 - curLineVals[2]);
                    if (yPoint11 > curLineVals[2] && yPoint11 != 0)
                    {
                        dif12 = dif12 / yPoint11;
                    }
                    else if (curLineVals[2] != 0)
                    {
                        dif12 = dif12 / curLineVals[2];
                    }
                    dif12 = Math.Abs(dif12);

                    double dif22 = Math.Abs(yPoint21 - curLineVals[2]);
                    if (yPoint21 > curLineVals[2] && yPoint21 != 0)
                    {
                        dif22 = dif22 / yPoint21;
                    }
                    else if (curLineVals[2] != 0)
                    {
                        dif22 = dif22 / curLineVals[2];
                    }
                    dif22 = Math.Abs(dif22);

                    //second combination
                    found = false;
                    // Accepted only when a plus candidate (X or Y) and a minus candidate (X or Y)
                    // both fall within 0.0001 of the end's coordinates.
                    if ((dif11 <= 0.0001 || dif12 <= 0.0001))
                    {
                        if ((dif21 <= 0.0001 || dif22 <= 0.0001))
                        {
                            curLine[1] = Functions.convertDoubleToString(curLineVals[1]);
                            curLine[2] = Functions.convertDoubleToString(curLineVals[2]);
                            found = true;
                        }
                    }
                    if (found == true)
                    {
                        found1 = true;
                        // break leaves the do-while at once, so the second end is not tried.
                        break;
                    }
                }
            }
            while (counting < 2 && found1 == false);

            // Validity is read from curLine being filled; which end matched is not returned.
            if (curLine[1] != null && curLine[2] != null)
            {
                isValid = true;
            }

            return isValid;
        }
        /// <summary>
        /// Reports whether two circles touch, using exact shared centre X or Y where possible and
        /// otherwise candidate points along the centre line with relative tolerances; the touching
        /// point is built in curPoint but only its presence decides the result.
        /// </summary>
        public static bool quickCutCalcs_CIRCLE_CIRCLE(double[] circleCoords, double[] circleCoords2)
        {
            bool isValid = false;

            //"Solution 1"
            string[] curPoint = new string[3];
            // Same centre X: the facing extremes are the bottom of the higher circle and the top
            // of the lower one; e.g. (0,10, r 4) and (0,0, r 6) both give 6, quotient 0, so the
            // point is (0,6).
            if (circleCoords[1] == circleCoords2[1])
            {
                if (circleCoords[2] > circleCoords2[2])
                {
                    double res1 = Math.Round((circleCoords[2] - circleCoords[3]), 6);
                    double res2 = Math.Round((circleCoords2[2] + circleCoords2[3]), 6);
                    double quotient = Math.Abs(res1 - res2);
                    if (res1 > res2 && res1 != 0)
                    {
                        quotient = quotient / res1;
                    }
                    else if (res2 != 0)
                    {
                        quotient = quotient / res2;
                    }
                    // Within 0.0001 the first circle's extreme is used; up to 0.005 the touch is
                    // still accepted and smaller + |higher - smaller| works out to the higher
                    // extreme. E.g. 6.02 against 6 gives 0.02 / 6.02, about 0.0033, accepted at Y
                    // 6.02.
                    if (quotient <= 0.0001)
                    {
                        curPoint[1] = Functions.convertDoubleToString(Math.Round(circleCoords[1], 6));
                        curPoint[2] = Functions.convertDoubleToString(Math.Round(res1, 6));
                    }
                    else if (quotient <= 0.005)
                    {
                        double higher = res1;
                        double smaller = res2;
                        if (res2 > res1)
                        {
                            higher = res2;
                            smaller = res1;
                        }
                        curPoint[1] = Functions.convertDoubleToString(Math.Round(circleCoords[1], 6));
                        curPoint[2] = Functions.convertDoubleToString(Math.Round(smaller + Math.Abs(higher - smaller), 6));
                    }
                }
                else if (circleCoords[2] < circleCoords2[2])
                {
                    double res1 = Math.Round((circleCoords[2] + circleCoords[3]), 6);
                    double res2 = Math.Round((circleCoords2[2] - circleCoords2[3]), 6);
                    double quotient = Math.Abs(res1 - res2);
                    if (res1 > res2 && res1 != 0)
                    {
                        quotient = quotient / res1;
                    }
                    else if (res2 != 0)
                    {
                        quotient = quotient / res2;
                    }
                    if (quotient <= 0.0001)
                    {
                        curPoint[1] = Functions.convertDoubleToString(Math.Round(circleCoords[1], 6));
                        curPoint[2] = Functions.convertDoubleToString(Math.Round(res1, 6));
                    }
                    else if (quotient <= 0.005)
                    {
                        double higher = res1;
                        double smaller = res2;
                        if (res2 > res1)
                        {
                            higher = res2;
                            smaller = res1;
                        }
                        curPoint[1] = Functions.convertDoubleToString(Math.Round(circleCoords[1], 6));
                        curPoint[2] = Functions.convertDoubleToString(Math.Round(smaller + Math.Abs(higher - smaller), 6));
                    }
                }
            }
            else if (circleCoords[2] == circleCoords2[2])
            {
                // Same centre Y: the identical test on X, with the right extreme of the left
                // circle against the left extreme of the right one.
                if (circleCoords[1] > circleCoords2[1])
                {
                    double res1 = Math.Round((circleCoords[1] - circleCoords[3]), 6);
                    double res2 = Math.Round((circleCoords2[1] + circleCoords2[3]), 6);
                    double quotient = Math.Abs(res1 - res2);
                    if (res1 > res2 && res1 != 0)
                    {
                        quotient = quotient / res1;
                    }
                    else if (res2 != 0)
                    {
                        quotient = quotient / res2;
                    }
                    if (quotient <= 0.0001)
                    {
                        curPoint[2] = Functions.convertDoubleToString(Math.Round(circleCoords[2], 6));
                        curPoint[1] = Functions.convertDoubleToString(Math.Round(res1, 6));
                    }
                    else if (quotient <= 0.005)
                    {
                        double higher = res1;
                        double smaller = res2;
                        if (res2 > res1)
                        {
                            higher = res2;
                            smaller = res1;
                        }
                        curPoint[2] = Functions.convertDoubleToString(Math.Round(circleCoords[2], 6));
                        curPoint[1] = Functions.convertDoubleToString(Math.Round(smaller + Math.Abs(higher - smaller), 6));
                    }
                }
                else if (circleCoords[1] < circleCoords2[1])
                {
                    double res1 = Math.Round((circleCoords[1] + circleCoords[3]), 6);
                    double res2 = Math.Round((circleCoords2[1] - circleCoords2[3]), 6);
                    double quotient = Math.Abs(res1 - res2);
                    if (res1 > res2 && res1 != 0)
                    {
                        quotient = quotient / res1;
                    }
                    else if (res2 != 0)
                    {
                        quotient = quotient / res2;
                    }
                    if (quotient <= 0.0001)
                    {
                        curPoint[2] = Functions.convertDoubleToString(Math.Round(circleCoords[2], 6));
                        curPoint[1] = Functions.convertDoubleToString(Math.Round(res1, 6));
                    }
                    else if (quotient <= 0.005)
                    {
                        double higher = res1;
                        double smaller = res2;
                        if (res2 > res1)
                        {
                            higher = res2;
                            smaller = res1;
                        }
                        curPoint[2] = Functions.convertDoubleToString(Math.Round(circleCoords[2], 6));
                        curPoint[1] = Functions.convertDoubleToString(Math.Round(smaller + Math.Abs(higher - smaller), 6));
                    }
                }
            }
            else
            {
                double cutPX = 0;
                double cutPY = 0;

                double closestX1 = 0;
                double closestX2 = 0;
                double closestY1 = 0;
                double closestY2 = 0;

                // General case: both circles use the acute centre-line angle alpha, so each gives
                // two X candidates (centre ± r·cos) and two Y candidates (centre ± r·sin), and
                // touching circles share one candidate of each kind. E.g. (0,0, r 5) and (6,8, r
                // 5): alpha 53.13°, X candidates 3, -3 and 9, 3.
                double num1 = Math.Abs(circleCoords[2] - circleCoords2[2]);
                double num2 = Math.Abs(circleCoords[1] - circleCoords2[1]);
                double alpha = 0;
                alpha = Math.Abs(Math.Atan(num1 / num2));
                // fineTuningCutPoint takes the angle in degrees, hence this copy.
                double alphaDeg = alpha * 180 / Math.PI;
                //Approx equation
                double xPoint11 = Math.Round(circleCoords[1] + circleCoords[3] * Math.Cos(alpha), 6);
                double xPoint21 = Math.Round(circleCoords[1] - circleCoords[3] * Math.Cos(alpha), 6);
                double xPoint12 = Math.Round(circleCoords2[1] + circleCoords2[3] * Math.Cos(alpha), 6);
                double xPoint22 = Math.Round(circleCoords2[1] - circleCoords2[3] * Math.Cos(alpha), 6);

                double yPoint11 = Math.Round(circleCoords[2] + circleCoords[3] * Math.Sin(alpha), 6);
                double yPoint21 = Math.Round(circleCoords[2] - circleCoords[3] * Math.Sin(alpha), 6);
                double yPoint12 = Math.Round(circleCoords2[2] + circleCoords2[3] * Math.Sin(alpha), 6);
                double yPoint22 = Math.Round(circleCoords2[2] - circleCoords2[3] * Math.Sin(alpha), 6);

                // statusX and statusY record how each coordinate was settled: 2 for a match within
                // 0.0001, 1 for a nearest pair within 0.0075 that tuning did not tighten, 0 for
                // none; foundX and foundY are true exactly when the status reaches 2.
                int statusX = 0;
                int statusY = 0;
                bool foundX = false;
                bool foundY = false;

                //First combination
                double dif11 = Math.Abs(xPoint11 - xPoint12);
                // Four X pairings follow, each a relative gap: dif11 plus against plus, dif21
                // first plus against second minus, dif12 first minus against second plus, dif22
                // minus against minus; in the example dif21 compares 3 with 3 and is 0.
                if (xPoint11 > xPoint12 && xPoint11 != 0)
                {
                    dif11 = dif11 / xPoint11;
                }
                else if (xPoint12 != 0)
                {
                    dif11 = dif11 / xPoint12;
                }
                dif11 = Math.Abs(dif11);

                double dif21 = Math.Abs(xPoint11 - xPoint22);
                if (xPoint11 > xPoint22 && xPoint11 != 0)
                {
                    dif21 = dif21 / xPoint11;
                }
                else if (xPoint22 != 0)
                {
                    dif21 = dif21 / xPoint22;
                }
                dif21 = Math.Abs(dif21);

                double dif12 = Math.Abs(xPoint21 - xPoint12);
                if (xPoint21 > xPoint12 && xPoint21 != 0)
                {
                    dif12 = dif12 / xPoint21;
                }
                else if (xPoint12 != 0)
                {
                    dif12 = dif12 / xPoint12;
                }
                dif12 = Math.Abs(dif12);

                double dif22 = Math.Abs(xPoint21 - xPoint22);
                if (xPoint21 > xPoint22 && xPoint21 != 0)
                {
                    dif22 = dif22 / xPoint21;
                }
                else if (xPoint22 != 0)
                {
                    dif22 = dif22 / xPoint22;
                }
                dif22 = Math.Abs(dif22);

                //Second combination
                double dif11_2 = Math.Abs(yPoint11 - yPoint12);
                // The same four pairings for the Y candidates; in the example these are 4, -4 and
                // 12, 4, so dif21_2 is 0.
                if (yPoint11 > yPoint12 && yPoint11 != 0)
                {
                    dif11_2 = dif11_2 / yPoint11;
                }
                else if (yPoint12 != 0)
                {
                    dif11_2 = dif11_2 / yPoint12;
                }
                dif11_2 = Math.Abs(dif11_2);

                double dif21_2 = Math.Abs(yPoint11 - yPoint22);
                if (yPoint11 > yPoint22 && yPoint11 != 0)
                {
                    dif21_2 = dif21_2 / yPoint11;
                }
                else if (yPoint22 != 0)
                {
                    dif21_2 = dif21_2 / yPoint22;
                }
                dif21_2 = Math.Abs(dif21_2);

                double dif12_2 = Math.Abs(yPoint21 - yPoint12);
                if (yPoint21 > yPoint12 && yPoint21 != 0)
                {
                    dif12_2 = dif12_2 / yPoint21;
                }
                else if (yPoint12 != 0)
                {
                    dif12_2 = dif12_2 / yPoint12;
                }
                dif12_2 = Math.Abs(dif12_2);

                double dif22_2 = Math.Abs(yPoint21 - yPoint22);
                if (yPoint21 > yPoint22 && yPoint21 != 0)
                {
                    dif22_2 = dif22_2 / yPoint21;
                }
                else if (yPoint22 != 0)
                {
                    dif22_2 = dif22_2 / yPoint22;
                }
                dif22_2 = Math.Abs(dif22_2);

                //X coordinate of the cut point
                if ((dif11 <= 0.0001 || dif21 <= 0.0001))
                {
                    // X is settled when the first circle's plus candidate matches either of the
                    // second's, unless the minus candidate also matches and is strictly closer
                    // than both; in the example cutPX = 3.
                    statusX = 2;
                    foundX = true;
                    cutPX = xPoint11;

                    if ((dif12 <= 0.0001 || dif22 <= 0.0001) && ((dif12 < dif11 && dif12 < dif21) || (dif22 < dif11 && dif22 < dif21)))
                    {
                        cutPX = xPoint21;
                    }
                }
                else if ((dif12 <= 0.0001 || dif22 <= 0.0001))
                {
                    statusX = 2;
                    foundX = true;
                    cutPX = xPoint21;
                }
                else
                {
                    // No direct match: the closest of the four pairings is kept, with labels such
                    // as "X12" giving the axis, the circle (1 or 2) and the sign (1 plus, 2
                    // minus), which fineTuningCutPoint reads.
                    string dif1 = "X11";
                    string dif2 = "X21";
                    double smallestDif = dif11;
                    closestX1 = xPoint11;
                    closestX2 = xPoint12;

                    if (dif21 < smallestDif)
                    {
                        dif1 = "X11";
                        dif2 = "X22";
                        smallestDif = dif21;
                        closestX1 = xPoint11;
                        closestX2 = xPoint22;
                    }
                    if (dif12 < smallestDif)
                    {
                        dif1 = "X12";
                        dif2 = "X21";
                        smallestDif = dif12;
                        closestX1 = xPoint21;
                        closestX2 = xPoint12;
                    }
                    if (dif22 < smallestDif)
                    {
                        dif1 = "X12";
                        dif2 = "X22";
                        smallestDif = dif22;
                        closestX1 = xPoint21;
                        closestX2 = xPoint22;
                    }

                    bool acceptable = false;
                    // A nearest pair more than 0.0075 apart leaves statusX at 0, and the circles
                    // then count as not touching unless both coordinates are settled some other
                    // way.
                    if (smallestDif <= 0.0075)
                    {
                        acceptable = true;
                    }

                    if (acceptable == true)
                    {
                        // Tuning first moves the first circle's candidate round its circle towards
                        // the second's; if the gap is still above 0.0001, the second circle's
                        // candidate is moved towards the tuned first one, and a gap within 0.0001
                        // after either step settles X.
                        statusX = 1;

                        closestX1 = fineTuningCutPoint(circleCoords, alphaDeg, 0.01, dif1, closestX1, closestX2, 0.0001);
                        dif11 = Math.Abs(closestX1 - closestX2);
                        if (closestX1 > closestX2 && closestX1 != 0)
                        {
                            dif11 = dif11 / closestX1;
                        }
                        else if (closestX2 != 0)
                        {
                            dif11 = dif11 / closestX2;
                        }
                        dif11 = Math.Abs(dif11);

                        if (dif11 <= 0.0001)
                        {
                            statusX = 2;
                            foundX = true;
                            cutPX = closestX1;
                        }
                        else
                        {
                            closestX2 = fineTuningCutPoint(circleCoords2, alphaDeg, 0.01, dif2, closestX2, closestX1, 0.0001);
                            dif11 = Math.Abs(closestX1 - closestX2);
                            if (closestX1 > closestX2 && closestX1 != 0)
                            {
                                dif11 = dif11 / closestX1;
                            }
                            else if (closestX2 != 0)
                            {
                                dif11 = dif11 / closestX2;
                            }
                            dif11 = Math.Abs(dif11);

                            if (dif11 <= 0.0001)
                            {
                                statusX = 2;
                                foundX = true;
                                cutPX = closestX2;
                            }
                        }
                    }
                }

                //Y coordinate of the cut point
                if ((dif11_2 <= 0.0001 || dif21_2 <= 0.0001))
                {
                    // Y is settled exactly as X above, using the Y candidates and their own
                    // labels; in the example cutPY = 4, so the touching point is (3,4).
                    statusY = 2;
                    foundY = true;
                    cutPY = yPoint11;

                    if ((dif12_2 <= 0.0001 || dif22_2 <= 0.0001) && ((dif12_2 < dif11_2 && dif12_2 < dif21_2) || (dif22_2 < dif11_2 && dif22_2 < dif21_2)))
                    {
                        cutPY = yPoint21;
                    }
                }
                else if ((dif12_2 <= 0.0001 || dif22_2 <= 0.0001))
                {
                    statusY = 2;
                    foundY = true;
                    cutPY = yPoint21;
                }
                else
                {
                    string dif1 = "Y11";
                    string dif2 = "Y21";
                    double smallestDif = dif11_2;
                    closestY1 = yPoint11;
                    closestY2 = yPoint12;

                    if (dif21_2 < smallestDif)
                    {
                        dif1 = "Y11";
                        dif2 = "Y22";
                        smallestDif = dif21_2;
                        closestY1 = yPoint11;
                        closestY2 = yPoint22;
                    }
                    if (dif12_2 < smallestDif)
                    {
                        dif1 = "Y12";
                        dif2 = "Y21";
                        smallestDif = dif12_2;
                        closestY1 = yPoint21;
                        closestY2 = yPoint12;
                    }
                    if (dif22_2 < smallestDif)
                    {
                        dif1 = "Y12";
                        dif2 = "Y22";
                        smallestDif = dif22_2;
                        closestY1 = yPoint21;
                        closestY2 = yPoint22;
                    }

                    bool acceptable = false;
                    if (smallestDif <= 0.0075)
                    {
                        acceptable = true;
                    }

                    if (acceptable == true)
                    {
                        statusY = 1;

                        closestY1 = fineTuningCutPoint(circleCoords, alphaDeg, 0.01, dif1, closestY1, closestY2, 0.0001);
                        dif11_2 = Math.Abs(closestY1 - closestY2);
                        if (closestY1 > closestY2 && closestY1 != 0)
                        {
                            dif11_2 = dif11_2 / closestY1;
                        }
                        else if (closestY2 != 0)
                        {
                            dif11_2 = dif11_2 / closestY2;
                        }
                        dif11_2 = Math.Abs(dif11_2);

                        if (dif11_2 <= 0.0001)
                        {
                            statusY = 2;
                            foundY = true;
                            cutPY = closestY1;
                        }
                        else
                        {
                            closestY2 = fineTuningCutPoint(circleCoords2, alphaDeg, 0.01, dif2, closestY2, closestY1, 0.0001);
                            dif11_2 = Math.Abs(closestY1 - closestY2);
                            if (closestY1 > closestY2 && closestY1 != 0)
                            {
                                dif11_2 = dif11_2 / closestY1;
                            }
                            else if (closestY2 != 0)
                            {
                                dif11_2 = dif11_2 / closestY2;
                            }
                            dif11_2 = Math.Abs(dif11_2);

                            if (dif11_2 <= 0.0001)
                            {
                                statusY = 2;
                                foundY = true;
                                cutPY = closestY2;
                            }
                        }
                    }
                }

                // Both coordinates matched: the point is rounded to 6 decimals and stored.
                if (foundX == true && foundY == true)
                {
                    cutPX = Math.Round(cutPX, 6);
                    cutPY = Math.Round(cutPY, 6);
                    curPoint[1] = Functions.convertDoubleToString(cutPX);
                    curPoint[2] = Functions.convertDoubleToString(cutPY);
                }
                else if (statusX > 0 && statusY > 0)
                {
                    // Otherwise, when both coordinates at least came near, a near coordinate takes
                    // the midpoint of its closest pair and a matched one its value; e.g. closest X
                    // values 3.01 and 2.99 give X 3.
                    if (statusX == 1)
                    {
                        double smaller = closestX1;
                        double higher = closestX2;
                        if (closestX1 > closestX2)
                        {
                            smaller = closestX2;
                            higher = closestX1;
                        }
                        curPoint[1] = Functions.convertDoubleToString(Math.Round(smaller + Math.Abs(higher - smaller) / 2, 6));
                    }
                    else if (statusX == 2)
                    {
                        curPoint[1] = Functions.convertDoubleToString(Math.Round(cutPX, 6));
                    }
                    if (statusY == 1)
                    {
                        double smaller = closestY1;
                        double higher = closestY2;
                        if (closestY1 > closestY2)
                        {
                            smaller = closestY2;
                            higher = closestY1;
                        }
                        curPoint[2] = Functions.convertDoubleToString(Math.Round(smaller + Math.Abs(higher - smaller) / 2, 6));
                    }
                    else if (statusY == 2)
                    {
                        curPoint[2] = Functions.convertDoubleToString(Math.Round(cutPY, 6));
                    }
                }
            }

            // Only a filled curPoint makes the result true.
            if (curPoint[1] != null && curPoint[2] != null)
            {
                isValid = true;
            }

            return isValid;
        }
        /// <summary>
        /// Moves one coordinate of a point on the circle by stepping its angle 0.01° at a time
        /// until it is within targetDistance (relative) of targetValue. curCase picks axis and
        /// sign: X11 and X21 use +cos on X, X12 and X22 -cos, Y11 and Y21 +sin on Y, Y12 and Y22
        /// -sin; any other label leaves base 0 and uses sin. It returns targetValue itself once
        /// close enough, or the value at the step where the gap began to grow.
        /// </summary>
        public static double fineTuningCutPoint(double[] circleCoords, double inAlpha, double variationAlpha, string curCase, double inValue, double targetValue, double targetDistance)
        {            
            double selectedPoint = 0;     
            double coordBase = 0;
            // beta is the radius, not an angle.
            double beta = circleCoords[3];
            int sign = 1;
            bool useCosX = false;
           
            if (curCase == "X11" || curCase == "X21")
            {
                coordBase = circleCoords[1];
                sign = 1;
                useCosX = true;
            }
            else if (curCase == "X12" || curCase == "X22")
            {
                coordBase = circleCoords[1];
                sign = -1;
                useCosX = true;
            }
            else if (curCase == "Y11" || curCase == "Y21")
            {
                coordBase = circleCoords[2];
                sign = 1;
                useCosX = false;
            }
            else if (curCase == "Y12" || curCase == "Y22")
            {
                coordBase = circleCoords[2];
                sign = -1;
                useCosX = false;
            }

            double curAlpha = inAlpha;
            double valTrig = 0;
            double initialCalc = 0;
            double postCalc = 0;

            // Sampling the coordinate at inAlpha and 10° further tells which way it moves as the
            // angle grows.
            valTrig = Math.Cos(curAlpha * Math.PI / 180);
            if (!useCosX)
            {
                valTrig = Math.Sin(curAlpha * Math.PI / 180);
            }

            initialCalc = coordBase + sign * beta * valTrig;

            valTrig = Math.Cos((curAlpha + 10) * Math.PI / 180);
            if (!useCosX)
            {
                valTrig = Math.Sin((curAlpha + 10) * Math.PI / 180);
            }
            postCalc = coordBase + sign * beta * valTrig;

            // Stepping goes up by default and is reversed when the coordinate must rise but falls
            // with the angle, or must fall but rises. E.g. radius 5, case X11, inAlpha 53.13: X is
            // 3 there and about 2.26 at 63.13, so reaching 2.99 from 3 keeps the angle rising.
            int goingUp = 1;
            if (inValue < targetValue)
            {               
                if (initialCalc > postCalc)
                {
                    goingUp = -1;
                }
            }
            else if (inValue > targetValue)
            {
                if (initialCalc < postCalc)
                {
                    goingUp = -1;
                }
            }

            bool finalResSelected = false;
            double quotient = 0;
            double unchangedCalc = 0;
            double prevQuotient = 0;

            // Each pass moves 0.01° and measures the relative gap to the target the same way the
            // callers do: divided by the larger non-zero value, then made positive.
            do
            {
                curAlpha = curAlpha + (goingUp * 0.01);

                valTrig = Math.Cos(curAlpha * Math.PI / 180);
                if (!useCosX)
                {
                    valTrig = Math.Sin(curAlpha * Math.PI / 180);
                }

                unchangedCalc = coordBase + sign * beta * valTrig;

                quotient = Math.Abs(unchangedCalc - targetValue);

                if (unchangedCalc > targetValue && unchangedCalc != 0)
                {
                    quotient = quotient / unchangedCalc;
                }
                else if (targetValue != 0)
                {
                    quotient = quotient / targetValue;
                }

                quotient = Math.Abs(quotient);

                // prevQuotient 0 marks the first pass, so growth is only detected from the second
                // step on; the first increase stops the walk and keeps the coordinate just
                // computed.
                if (prevQuotient != 0)
                {
                    if (prevQuotient < quotient)
                    {
                        finalResSelected = true;
                        break;
                    }
                }
                prevQuotient = quotient;
            }
            while (quotient > targetDistance);

            // A walk that ended by reaching the tolerance returns the target itself rather than
            // the computed coordinate.
            if (finalResSelected == false)
            {
                selectedPoint = targetValue;
            }
            else
            {
                selectedPoint = unchangedCalc;
            }
            return selectedPoint;
        }
        /// <summary>
        /// Numbers the four regions around the reference point clockwise from upper left: 1 left
        /// and not below, 2 not left and not below, 3 not left and below, 4 left and below. A point
        /// on the reference X counts as right and on the reference Y as upper; NaN input matches no
        /// branch and returns 0.
        /// </summary>
        public static int determine_quadrant(double coordX, double coordY, double pointrefX, double pointrefY)
        {
            int quadrant = new int();

            if ((coordX < pointrefX) && (coordY >= pointrefY))
            {
                quadrant = 1;
            }
            else if ((coordX >= pointrefX) && (coordY >= pointrefY))
            {
                quadrant = 2;
            }
            else if ((coordX >= pointrefX) && (coordY < pointrefY))
            {
                quadrant = 3;
            }
            else if ((coordX < pointrefX) && (coordY < pointrefY))
            {
                quadrant = 4;
            }

            return quadrant;
        }
        /// <summary>
        /// Turns an acute angle measured inside a region of determine_quadrant into a direction
        /// counter-clockwise from the positive X axis: region 1 gives 180 - a, 3 gives 360 - a, 4
        /// gives 180 + a, and 2 or any other value keeps a. E.g. region 1 with 30 gives 150.
        /// </summary>
        public static double localToGlobalAngle(int inputQuadrant, double inputAngle)
        {
            double realAngle = inputAngle;

            if (inputQuadrant == 1)
            {
                realAngle = 90 - realAngle + 90;
            }
            else if (inputQuadrant == 4)
            {
                realAngle = realAngle + 180;
            }
            else if (inputQuadrant == 3)
            {
                realAngle = 90 - realAngle + 270;
            }

            return realAngle;
        }
        /// <summary>
        /// Tells whether the second point comes after the first in region order around the circle
        /// centre. Across regions it is true only for region 3 followed by 4 and region 4 followed
        /// by 1. Inside one region it compares X, needing a larger second X in regions 1 and 2 and
        /// a smaller one in 3 and 4, with Y settling equal X.
        /// </summary>
        private static bool isNegative(double point1X, double point1Y, double point2X, double point2Y, double circleX, double circleY)
        {
            bool specified = false;

            int quad1 = determine_quadrant(point1X, point1Y, circleX, circleY);
            int quad2 = determine_quadrant(point2X, point2Y, circleX, circleY);

            if (quad1 != quad2)
            {
                if (quad1 < quad2 && quad1 != 1 && quad1 != 2) //QUAD2 IS AHEAD
                {
                    specified = true;
                }
                else if (quad1 == 4 && quad2 == 1) //QUAD2 IS AHEAD
                {
                    specified = true;
                }
            }
            else if (quad1 == 1)
            {
                if (point1X < point2X)
                {
                    specified = true;
                }
                else if (point1X == point2X && point1Y < point2Y)
                {
                    specified = true;
                }
            }
            else if (quad1 == 2)
            {
                if (point1X < point2X)
                {
                    specified = true;
                }
                else if (point1X == point2X && point1Y > point2Y)
                {
                    specified = true;
                }
            }
            else if (quad1 == 3)
            {
                if (point1X > point2X)
                {
                    specified = true;
                }
                else if (point1X == point2X && point1Y > point2Y)
                {
                    specified = true;
                }
            }
            else if (quad1 == 4)
            {
                if (point1X > point2X)
                {
                    specified = true;
                }
                else if (point1X == point2X && point1Y < point2Y)
                {
                    specified = true;
                }
            }

            return specified;
        }
        /// <summary>
        /// Gives the same end reached by going the other way round: -90 becomes 270 and 90 becomes
        /// -270, while 0 stays 0; the result is rounded to 6 decimals.
        /// </summary>
        public static double inversing_clockwise(double inputIncAngle)
        {
            double res = inputIncAngle;

            if (inputIncAngle < 0)
            {
                res = inputIncAngle + 360;
            }
            else if (inputIncAngle > 0)
            {
                res = inputIncAngle - 360;
            }

            res = Math.Round(res, 6);

            return res;
        }

        /// <summary>
        /// Returns [1] the start angle and [2] the signed increment of an arc round
        /// circleCoordinates running from line1Coords' point to line2Coords' point (index 1 and 2
        /// are X and Y). For STEP Type2 input it may swap the two points and keeps a running sum of
        /// negative increments in Start.tempArcs_STEP across calls, so call order matters and
        /// first_time resets that state.
        /// </summary>
        public static double[] calculateArcAngles(double[] line1Coords, double[] line2Coords, double[] circleCoordinates, int pos1, int pos2, int posLast, bool first_time)
        {
            double[] arcAngles = new double[5];

            double alphaStart = 0;
            double alphaInc = 0;

            if (Start.curFile_Global.inputType == Variables.inputType.STEP && Start.curFile_Global.inputType2 == Variables.inputType2.STEP_Type2)
            {

                // Any of the three provoked-inversion flags swaps the two end points; only the
                // local references change, and the swapped pair is also written to
                // tempArcs_STEP.curLine1Coords and curLine2Coords.
                if (Start.tempArcs_STEP.curProvokedInversion == true || Start.tempArcs_STEP.curProvokedInversion3 || Start.tempArcs_STEP.curProvokedInversion4)
                {
                    double[] dummy = new double[5];

                    dummy = line1Coords;
                    line1Coords = line2Coords;
                    line2Coords = dummy;

                    Start.tempArcs_STEP.curLine1Coords = line1Coords;
                    Start.tempArcs_STEP.curLine2Coords = line2Coords;
                }
            }

            string[] arcStart = new string[5];
            // calculateStartAngle returns text: [1] the start angle, [2] the region (0 when the
            // point lies on an axis through the centre) and [3] the acute angle used inside that
            // region.
            arcStart = calculateStartAngle(line1Coords[1], line1Coords[2], circleCoordinates[1], circleCoordinates[2]);
            alphaStart = Functions.convertToDouble(arcStart[1]);
            // The region is parsed back to an int and steers the table in calculateIncAngle.
            int station = Convert.ToInt32(arcStart[2]);
            // Acute angle within the start region; it stays 0 when the start lies on an axis.
            double variationAlphaStart = Functions.convertToDouble(arcStart[3]);

            // A start above 360 is wrapped back by one turn.
            if (alphaStart > 360)
            {
                alphaStart = alphaStart - 360;
            }

            arcStart = new string[5];
            // The increment is measured from the start to the second point, using the start's
            // region, acute angle and full angle.
            arcStart = calculateIncAngle(station, variationAlphaStart, alphaStart, line1Coords[1], line1Coords[2], line2Coords[1], line2Coords[2], circleCoordinates[1], circleCoordinates[2]);
            alphaInc = Functions.convertToDouble(arcStart[1]);

            //Start file_1 step//
            if (Start.curFile_Global.inputType == Variables.inputType.STEP && Start.curFile_Global.inputType2 == Variables.inputType2.STEP_Type2)
            {
                // For STEP Type2 only: negative increments are summed while no positive one has
                // been seen since first_time. The first positive increment is flipped negative if,
                // taken negatively, it would close the sum to exactly -360, e.g. -90, -90, -90 sum
                // to -270 and a following +90 gives -360, so it becomes -90; either way the sum
                // clears and summing stops.
                if (first_time == true)
                {
                    Start.tempArcs_STEP.allNegative = true;
                }
                if ((alphaInc < 0) && Start.tempArcs_STEP.allNegative == true)
                {
                    Start.tempArcs_STEP.allNegativeAnglesAddition = Start.tempArcs_STEP.allNegativeAnglesAddition + ((alphaInc));
                }
                else if ((alphaInc > 0) && Start.tempArcs_STEP.allNegative == true)
                {
                    if ((Start.tempArcs_STEP.allNegativeAnglesAddition + (-1 * alphaInc)) == -360)
                    {
                        alphaInc = -1 * alphaInc;
                    }
                    Start.tempArcs_STEP.allNegativeAnglesAddition = 0;
                    Start.tempArcs_STEP.allNegative = false;
                }
            }

            // A full turn is cut to a half turn with the same sign.
            if (alphaInc == 360)
            {
                alphaInc = 180;
            }
            else if (alphaInc == -360)
            {
                alphaInc = -180;
            }

            // Slots 0, 3 and 4 stay zero.
            arcAngles[1] = alphaStart;
            arcAngles[2] = alphaInc;

            return arcAngles;
        }
        /// <summary>
        /// Direction of (line1X, line1Y) from the centre: on the horizontal through the centre 0
        /// (right) or 180 (left), on the vertical 90 (above) or 270 (below); otherwise the acute
        /// angle is mapped by region, 1 to 180 - r, 2 to r, 3 to 360 - r and 4 to 180 + r. E.g.
        /// centre (0,0) and point (-3,4): region 1, acute atan(4/3) = 53.130102, start 126.869898.
        /// </summary>
        private static string[] calculateStartAngle(double line1X, double line1Y, double circleX, double circleY)
        {
            double alpha = 0;
            int quadrant = 0;
            double degreeRatio = 0;
            string[] outputVal = new string[5];
            #region Angle checking
            //It defines the quadrant of the first cutting point, to calculate the angle from the formed triangle
            if (line1Y == circleY)
            {
                if (line1X > circleX)
                {
                    alpha = 0;
                }
                else if (line1X < circleX)
                {
                    alpha = 180;
                }
                else
                {
                    // The point equals the centre, so no direction exists: the error is reported
                    // and alpha stays 0 with region 0.
                    Functions.errorManagement("There was an error while calculating the start angle for an arc " + "in the file " + Start.curFile_Global.fileName, "", 3000, true, true);
                }
            }
            else if (line1X == circleX)
            {
                if (line1Y > circleY)
                {
                    alpha = 90;
                }
                else if (line1Y < circleY)
                {
                    alpha = 270;
                }
                else
                {
                    Functions.errorManagement("There was an error while calculating the start angle for an arc " + "in the file " + Start.curFile_Global.fileName, "", 3000, true, true);
                }
            }
            else
            {
                // Regions are taken around the centre, and the acute angle comes from the absolute
                // X and Y gaps, rounded to 6 decimals before mapping.
                quadrant = determine_quadrant(line1X, line1Y, circleX, circleY);

                double checkY = Math.Abs(line1Y - circleY);
                double checkX = Math.Abs(line1X - circleX);

                if (quadrant == 1) //First quadrant
                {
                    degreeRatio = Math.Atan(checkY / checkX);
                    degreeRatio = Math.Round((degreeRatio * 180 / Math.PI), 6);
                    alpha = (180 - degreeRatio);
                    alpha = Math.Round(alpha, 6);
                }
                else if (quadrant == 2) //Second quadrant
                {
                    degreeRatio = Math.Atan(checkY / checkX);
                    degreeRatio = Math.Round((degreeRatio * 180 / Math.PI), 6);
                    alpha = degreeRatio;
                    alpha = Math.Round(alpha, 6);
                }
                else if (quadrant == 3) //Third quadrant
                {
                    degreeRatio = Math.Atan(checkY / checkX);
                    degreeRatio = Math.Round((degreeRatio * 180 / Math.PI), 6);
                    alpha = (360 - degreeRatio);
                    alpha = Math.Round(alpha, 6);
                }
                else if (quadrant == 4) //Fourth quadrant
                {
                    degreeRatio = Math.Atan(checkY / checkX);
                    degreeRatio = Math.Round((degreeRatio * 180 / Math.PI), 6);
                    alpha = 180 + degreeRatio;
                    alpha = Math.Round(alpha, 6);
                }
            }

            outputVal[1] = Functions.convertDoubleToString(alpha);
            // The region goes out as text; on an axis it stays 0, which makes calculateIncAngle
            // use startAngle instead.
            outputVal[2] = Functions.convertDoubleToString(quadrant);
            outputVal[3] = Functions.convertDoubleToString(degreeRatio);
            #endregion
            return outputVal;
        }
        //Arc increasing angle management
        private static string[] calculateIncAngle(int startQuadrant, double variationAlphaStart, double startAngle, double line1X, double line1Y, double line2X, double line2Y, double circleX, double circleY)
        {
            // Sweep from the start point to (line2X, line2Y) round the centre. The end's region
            // and acute angle are found first, an end on an axis giving 0, 90, 180 or 270 with
            // region 0; a table keyed by the start region, or by startAngle when the start sat on
            // an axis, then gives alphaDif. For STEP Type2 input a second table and the
            // provoked-inversion flags can replace it with a negative value measured the other
            // way.
            int quadrant = 0;
            double degreeRatio = 0;
            string[] outputVal = new string[5];
            if (line2Y == circleY)
            {
                if (line2X > circleX)
                {
                    degreeRatio = 0;
                }
                else if (line2X < circleX)
                {
                    degreeRatio = 180;
                }
                else
                {
                    Functions.errorManagement("There was an error while calculating the increasing angle for an arc " + "in the file " + Start.curFile_Global.fileName, "", 3000, true, true);
                }
            }
            else if (line2X == circleX)
            {
                if (line2Y > circleY)
                {
                    degreeRatio = 90;
                }
                else if (line2Y < circleY)
                {
                    degreeRatio = 270;
                }
                else
                {
                    Functions.errorManagement("There was an error while calculating the increasing angle for an arc " + "in the file " + Start.curFile_Global.fileName, "", 3000, true, true);
                }
            }
            else
            {
                quadrant = determine_quadrant(line2X, line2Y, circleX, circleY);

                double checkY = Math.Abs(line2Y - circleY);
                double checkX = Math.Abs(line2X - circleX);

                double refAngle = 0;

                refAngle = Math.Atan(checkY / checkX);
                refAngle = refAngle * 180 / Math.PI; //Angle in degrees
                degreeRatio = refAngle;
            }
            // Worked cell: start region 1 with acute 30 (angle 150) and end region 4 with acute 20
            // (angle 200) give 20 + 30 = 50, the counter-clockwise turn from 150 to 200. In a
            // shared region the larger acute angle decides whether the plain difference or 360
            // minus it is taken, and equal angles give 0.
            double alphaDif = 0;

            //Changing the reference bar in function to the start and increasing angle quadrants
            if (startQuadrant == 1)
            {
                if (quadrant == 1)
                {
                    if (variationAlphaStart > degreeRatio)
                    {
                        alphaDif = Math.Abs(variationAlphaStart - degreeRatio);
                    }
                    else if (variationAlphaStart < degreeRatio)
                    {
                        alphaDif = 360 - Math.Abs(variationAlphaStart - degreeRatio);
                    }
                    else
                    {
                        alphaDif = 0;
                    }
                }
                else if (quadrant == 4)
                {
                    alphaDif = Math.Abs(degreeRatio + variationAlphaStart);
                }
                else if (quadrant == 3)
                {
                    alphaDif = Math.Abs(180 - degreeRatio + variationAlphaStart);
                }
                else if (quadrant == 2)
                {
                    alphaDif = Math.Abs(180 + degreeRatio + variationAlphaStart);
                }
                else if (degreeRatio == 360 || degreeRatio == 0)
                {
                    alphaDif = Math.Abs(180 + variationAlphaStart);
                }
                else if (degreeRatio == 270)
                {
                    alphaDif = Math.Abs(90 + variationAlphaStart);
                }
                else if (degreeRatio == 180)
                {
                    alphaDif = Math.Abs(variationAlphaStart);
                }
                else if (degreeRatio == 90)
                {
                    alphaDif = Math.Abs(270 + variationAlphaStart);
                }
            }
            else if (startQuadrant == 4)
            {
                if (quadrant == 4)
                {
                    if (variationAlphaStart > degreeRatio)
                    {
                        alphaDif = 360 - Math.Abs(variationAlphaStart - degreeRatio);
                    }
                    else if (variationAlphaStart < degreeRatio)
                    {
                        alphaDif = Math.Abs(variationAlphaStart - degreeRatio);
                    }
                    else
                    {
                        alphaDif = 0;
                    }
                }
                else if (quadrant == 3)
                {
                    alphaDif = Math.Abs(180 - degreeRatio - variationAlphaStart);
                }
                else if (quadrant == 2)
                {
                    alphaDif = Math.Abs(180 + degreeRatio - variationAlphaStart);
                }
                else if (quadrant == 1)
                {
                    alphaDif = Math.Abs(360 - degreeRatio - variationAlphaStart);
                }
                else if (degreeRatio == 360 || degreeRatio == 0)
                {
                    alphaDif = Math.Abs(180 - variationAlphaStart);
                }
                else if (degreeRatio == 270)
                {
                    alphaDif = Math.Abs(90 - variationAlphaStart);
                }
                else if (degreeRatio == 180)
                {
                    alphaDif = Math.Abs(360 - variationAlphaStart);
                }
                else if (degreeRatio == 90)
                {
                    alphaDif = Math.Abs(270 - variationAlphaStart);
                }
            }
            else if (startQuadrant == 3)
            {
                if (quadrant == 3)
                {
                    if (variationAlphaStart > degreeRatio)
                    {
                        alphaDif = Math.Abs(variationAlphaStart - degreeRatio);
                    }
                    else if (variationAlphaStart < degreeRatio)
                    {
                        alphaDif = 360 - Math.Abs(variationAlphaStart - degreeRatio);
                    }
                    else
                    {
                        alphaDif = 0;
                    }
                }
                else if (quadrant == 2)
                {
                    alphaDif = Math.Abs(degreeRatio + variationAlphaStart);
                }
                else if (quadrant == 1)
                {
                    alphaDif = Math.Abs(180 - degreeRatio + variationAlphaStart);
                }
                else if (quadrant == 4)
                {
                    alphaDif = Math.Abs(180 + degreeRatio + variationAlphaStart);
                }
                else if (degreeRatio == 360 || degreeRatio == 0)
                {
                    alphaDif = Math.Abs(variationAlphaStart);
                }
                else if (degreeRatio == 270)
                {
                    alphaDif = Math.Abs(270 + variationAlphaStart);
                }
                else if (degreeRatio == 180)
                {
                    alphaDif = Math.Abs(180 + variationAlphaStart);
                }
                else if (degreeRatio == 90)
                {
                    alphaDif = Math.Abs(90 + variationAlphaStart);
                }
            }
            else if (startQuadrant == 2)
            {
                if (quadrant == 2)
                {
                    if (variationAlphaStart > degreeRatio)
                    {
                        alphaDif = 360 - Math.Abs(variationAlphaStart - degreeRatio);
                    }
                    else if (variationAlphaStart < degreeRatio)
                    {
                        alphaDif = Math.Abs(variationAlphaStart - degreeRatio);
                    }
                    else
                    {
                        alphaDif = 0;
                    }
                }
                else if (quadrant == 1)
                {
                    alphaDif = Math.Abs(180 - degreeRatio - variationAlphaStart);
                }
                else if (quadrant == 4)
                {
                    alphaDif = Math.Abs(180 + degreeRatio - variationAlphaStart);
                }
                else if (quadrant == 3)
                {
                    alphaDif = Math.Abs(360 - degreeRatio - variationAlphaStart);
                }
                else if (degreeRatio == 360 || degreeRatio == 0)
                {
                    alphaDif = -1 * Math.Abs(variationAlphaStart);
                }
                else if (degreeRatio == 270)
                {
                    alphaDif = Math.Abs(270 - variationAlphaStart);
                }
                else if (degreeRatio == 180)
                {
                    alphaDif = Math.Abs(180 - variationAlphaStart);
                }
                else if (degreeRatio == 90)
                {
                    alphaDif = Math.Abs(90 - variationAlphaStart);
                }
            }
            else
            {
                // Start on an axis: startAngle picks the row and the end region the cell, and an
                // end also on an axis uses a fixed value; e.g. start 90 and end in region 4 with
                // acute 30 (angle 210) give 90 + 30 = 120.
                if (startAngle == 360 || startAngle == 0)
                {
                    if (quadrant == 2)
                    {
                        alphaDif = Math.Abs(degreeRatio);
                    }
                    else if (quadrant == 1)
                    {
                        alphaDif = Math.Abs(180 - degreeRatio);
                    }
                    else if (quadrant == 4)
                    {
                        alphaDif = Math.Abs(180 + degreeRatio);
                    }
                    else if (quadrant == 3)
                    {
                        alphaDif = Math.Abs(360 - degreeRatio);
                    }
                    else if (degreeRatio == 90)
                    {
                        alphaDif = 90;
                    }
                    else if (degreeRatio == 180)
                    {
                        alphaDif = 180;
                    }
                    else if (degreeRatio == 270)
                    {
                        alphaDif = 270;
                    }
                    else
                    {
                        alphaDif = 360;
                    }
                }
                else if (startAngle == 270)
                {
                    if (quadrant == 3)
                    {
                        alphaDif = Math.Abs(90 - degreeRatio);
                    }
                    else if (quadrant == 2)
                    {
                        alphaDif = Math.Abs(90 + degreeRatio);
                    }
                    else if (quadrant == 1)
                    {
                        alphaDif = Math.Abs(270 - degreeRatio);
                    }
                    else if (quadrant == 4)
                    {
                        alphaDif = Math.Abs(270 + degreeRatio);
                    }
                    else if (degreeRatio == 90)
                    {
                        alphaDif = 180;
                    }
                    else if (degreeRatio == 180)
                    {
                        alphaDif = 270;
                    }
                    else if (degreeRatio == 270)
                    {
                        alphaDif = 360;
                    }
                    else
                    {
                        alphaDif = 90;
                    }
                }
                else if (startAngle == 180)
                {
                    if (quadrant == 4)
                    {
                        alphaDif = Math.Abs(degreeRatio);
                    }
                    else if (quadrant == 3)
                    {
                        alphaDif = Math.Abs(180 - degreeRatio);
                    }
                    else if (quadrant == 2)
                    {
                        alphaDif = Math.Abs(180 + degreeRatio);
                    }
                    else if (quadrant == 1)
                    {
                        alphaDif = Math.Abs(360 - degreeRatio);
                    }
                    else if (degreeRatio == 90)
                    {
                        alphaDif = 270;
                    }
                    else if (degreeRatio == 180)
                    {
                        alphaDif = 360;
                    }
                    else if (degreeRatio == 270)
                    {
                        alphaDif = 90;
                    }
                    else
                    {
                        alphaDif = 180;
                    }
                }
                else if (startAngle == 90)
                {
                    if (quadrant == 1)
                    {
                        alphaDif = Math.Abs(90 - degreeRatio);
                    }
                    else if (quadrant == 4)
                    {
                        alphaDif = Math.Abs(90 + degreeRatio);
                    }
                    else if (quadrant == 3)
                    {
                        alphaDif = Math.Abs(270 - degreeRatio);
                    }
                    else if (quadrant == 2)
                    {
                        alphaDif = Math.Abs(270 + degreeRatio);
                    }
                    else if (degreeRatio == 90)
                    {
                        alphaDif = 360;
                    }
                    else if (degreeRatio == 180)
                    {
                        alphaDif = 90;
                    }
                    else if (degreeRatio == 270)
                    {
                        alphaDif = 180;
                    }
                    else
                    {
                        alphaDif = 270;
                    }
                }
            }
            // Only STEP Type2 input can invert; for any other input the first table's value is
            // returned as is.
            bool invertCalcs = false;
            if (Start.curFile_Global.inputType == Variables.inputType.STEP && Start.curFile_Global.inputType2 == Variables.inputType2.STEP_Type2)
            {
                // curProvokedInversion2 is cleared once the start plus the sweep reaches 360 with
                // a sweep under 90, e.g. start 300 and sweep 70 give 370.
                if (Start.tempArcs_STEP.curProvokedInversion2 && (startAngle + alphaDif) >= 360 && alphaDif < 90)
                {
                    Start.tempArcs_STEP.curProvokedInversion2 = false;
                }

                // Inversion applies when curProvokedInversion or curProvokedInversion2 is set, or
                // when the sweep exceeds 180 and curProvokedInversion4 is not set. E.g. start
                // region 1 acute 30 (angle 150) to end region 2 acute 20 (angle 20) gives 230 in
                // the first table, which exceeds 180.
                if (Start.tempArcs_STEP.curProvokedInversion == true || Start.tempArcs_STEP.curProvokedInversion2 == true)
                {
                    invertCalcs = true;
                }
                else if (alphaDif > 180 && Start.tempArcs_STEP.curProvokedInversion4 == false)
                {
                    invertCalcs = true;
                }
            }

            // The second table measures the other way round; for the same example it gives 180 -
            // 20 - 30 = 130, the clockwise turn from 150 down to 20.
            if (invertCalcs == true)
            {
                if (startQuadrant == 1)
                {
                    if (quadrant == 1)
                    {
                        if (variationAlphaStart > degreeRatio)
                        {
                            alphaDif = 360 - Math.Abs(variationAlphaStart - degreeRatio);
                        }
                        else if (variationAlphaStart < degreeRatio)
                        {
                            alphaDif = Math.Abs(variationAlphaStart - degreeRatio);
                        }
                        else
                        {
                            alphaDif = 0;
                        }
                    }
                    else if (quadrant == 2)
                    {
                        alphaDif = Math.Abs(180 - degreeRatio - variationAlphaStart);
                    }
                    else if (quadrant == 3)
                    {
                        alphaDif = Math.Abs(180 + degreeRatio - variationAlphaStart);
                    }
                    else if (quadrant == 4)
                    {
                        alphaDif = Math.Abs(360 - degreeRatio - variationAlphaStart);
                    }
                    else if (degreeRatio == 360 || degreeRatio == 0)
                    {
                        alphaDif = Math.Abs(180 - variationAlphaStart);
                    }
                    else if (degreeRatio == 270)
                    {
                        alphaDif = Math.Abs(270 - variationAlphaStart);
                    }
                    else if (degreeRatio == 180)
                    {
                        alphaDif = Math.Abs(360 - variationAlphaStart);
                    }
                    else if (degreeRatio == 90)
                    {
                        alphaDif = Math.Abs(90 - variationAlphaStart);
                    }
                }
                else if (startQuadrant == 2)
                {
                    if (quadrant == 2)
                    {
                        if (variationAlphaStart > degreeRatio)
                        {
                            alphaDif = Math.Abs(variationAlphaStart - degreeRatio);
                        }
                        else if (variationAlphaStart < degreeRatio)
                        {
                            alphaDif = 360 - Math.Abs(variationAlphaStart - degreeRatio);
                        }
                        else
                        {
                            alphaDif = 0;
                        }
                    }
                    else if (quadrant == 3)
                    {
                        alphaDif = Math.Abs(degreeRatio + variationAlphaStart);
                    }
                    else if (quadrant == 4)
                    {
                        alphaDif = Math.Abs(180 - degreeRatio + variationAlphaStart);
                    }
                    else if (quadrant == 1)
                    {
                        alphaDif = Math.Abs(180 + degreeRatio + variationAlphaStart);
                    }
                    else if (degreeRatio == 360 || degreeRatio == 0)
                    {
                        alphaDif = Math.Abs(variationAlphaStart);
                    }
                    else if (degreeRatio == 270)
                    {
                        alphaDif = Math.Abs(90 + variationAlphaStart);
                    }
                    else if (degreeRatio == 180)
                    {
                        alphaDif = Math.Abs(180 + variationAlphaStart);
                    }
                    else if (degreeRatio == 90)
                    {
                        alphaDif = Math.Abs(270 + variationAlphaStart);
                    }
                }
                else if (startQuadrant == 3)
                {
                    if (quadrant == 3)
                    {
                        if (variationAlphaStart > degreeRatio)
                        {
                            alphaDif = 360 - Math.Abs(variationAlphaStart - degreeRatio);
                        }
                        else if (variationAlphaStart < degreeRatio)
                        {
                            alphaDif = Math.Abs(variationAlphaStart - degreeRatio);
                        }
                        else
                        {
                            alphaDif = 0;
                        }
                    }
                    else if (quadrant == 4)
                    {
                        alphaDif = Math.Abs(180 - degreeRatio - variationAlphaStart);
                    }
                    else if (quadrant == 1)
                    {
                        alphaDif = Math.Abs(180 + degreeRatio - variationAlphaStart);
                    }
                    else if (quadrant == 2)
                    {
                        alphaDif = Math.Abs(360 - degreeRatio - variationAlphaStart);
                    }
                    else if (degreeRatio == 360 || degreeRatio == 0)
                    {
                        alphaDif = Math.Abs(360 - variationAlphaStart);
                    }
                    else if (degreeRatio == 270)
                    {
                        alphaDif = Math.Abs(90 - variationAlphaStart);
                    }
                    else if (degreeRatio == 180)
                    {
                        alphaDif = Math.Abs(180 - variationAlphaStart);
                    }
                    else if (degreeRatio == 90)
                    {
                        alphaDif = Math.Abs(270 - variationAlphaStart);
                    }
                }
                else if (startQuadrant == 4)
                {
                    if (quadrant == 4)
                    {
                        if (variationAlphaStart > degreeRatio)
                        {
                            alphaDif = Math.Abs(variationAlphaStart - degreeRatio);
                        }
                        else if (variationAlphaStart < degreeRatio)
                        {
                            alphaDif = 360 - Math.Abs(variationAlphaStart - degreeRatio);
                        }
                        else
                        {
                            alphaDif = 0;
                        }
                    }
                    else if (quadrant == 1)
                    {
                        alphaDif = Math.Abs(degreeRatio + variationAlphaStart);
                    }
                    else if (quadrant == 2)
                    {
                        alphaDif = Math.Abs(180 - degreeRatio + variationAlphaStart);
                    }
                    else if (quadrant == 3)
                    {
                        alphaDif = Math.Abs(180 + degreeRatio + variationAlphaStart);
                    }
                    else if (degreeRatio == 360 || degreeRatio == 0)
                    {
                        alphaDif = Math.Abs(180 + variationAlphaStart);
                    }
                    else if (degreeRatio == 270)
                    {
                        alphaDif = Math.Abs(270 + variationAlphaStart);
                    }
                    else if (degreeRatio == 180)
                    {
                        alphaDif = Math.Abs(variationAlphaStart);
                    }
                    else if (degreeRatio == 90)
                    {
                        alphaDif = Math.Abs(90 + variationAlphaStart);
                    }
                }
                else
                {
                    if (startAngle == 360 || startAngle == 0)
                    {
                        if (quadrant == 3)
                        {
                            alphaDif = Math.Abs(degreeRatio);
                        }
                        else if (quadrant == 4)
                        {
                            alphaDif = Math.Abs(180 - degreeRatio);
                        }
                        else if (quadrant == 1)
                        {
                            alphaDif = Math.Abs(180 + degreeRatio);
                        }
                        else if (quadrant == 2)
                        {
                            alphaDif = Math.Abs(360 - degreeRatio);
                        }
                        else
                        {
                            alphaDif = Math.Abs(360 - degreeRatio);
                        }
                    }
                    else if (startAngle == 270)
                    {
                        if (quadrant == 4)
                        {
                            alphaDif = Math.Abs(90 - degreeRatio);
                        }
                        else if (quadrant == 1)
                        {
                            alphaDif = Math.Abs(90 + degreeRatio);
                        }
                        else if (quadrant == 2)
                        {
                            alphaDif = Math.Abs(270 - degreeRatio);
                        }
                        else if (quadrant == 3)
                        {
                            alphaDif = Math.Abs(270 + degreeRatio);
                        }
                        else if (degreeRatio <= 270 && degreeRatio != 0)
                        {
                            alphaDif = Math.Abs(270 - degreeRatio);
                        }
                        else
                        {
                            alphaDif = 270;
                        }
                    }
                    else if (startAngle == 180)
                    {
                        if (quadrant == 1)
                        {
                            alphaDif = Math.Abs(degreeRatio);
                        }
                        else if (quadrant == 2)
                        {
                            alphaDif = Math.Abs(180 - degreeRatio);
                        }
                        else if (quadrant == 3)
                        {
                            alphaDif = Math.Abs(180 + degreeRatio);
                        }
                        else if (quadrant == 4)
                        {
                            alphaDif = Math.Abs(360 - degreeRatio);
                        }
                        else if (degreeRatio <= 180 && degreeRatio != 0)
                        {
                            alphaDif = Math.Abs(180 - degreeRatio);
                        }
                        else if (degreeRatio == 270)
                        {
                            alphaDif = 270;
                        }
                        else
                        {
                            alphaDif = 180;
                        }
                    }
                    else if (startAngle == 90)
                    {
                        if (quadrant == 2)
                        {
                            alphaDif = Math.Abs(90 - degreeRatio);
                        }
                        else if (quadrant == 3)
                        {
                            alphaDif = Math.Abs(90 + degreeRatio);
                        }
                        else if (quadrant == 4)
                        {
                            alphaDif = Math.Abs(270 - degreeRatio);
                        }
                        else if (quadrant == 1)
                        {
                            alphaDif = Math.Abs(270 + degreeRatio);
                        }
                        else if (degreeRatio <= 90 && degreeRatio != 0)
                        {
                            alphaDif = Math.Abs(90 - degreeRatio);
                        }
                        else if (degreeRatio == 180)
                        {
                            alphaDif = 270;
                        }
                        else if (degreeRatio == 270)
                        {
                            alphaDif = 180;
                        }
                        else
                        {
                            alphaDif = 90;
                        }
                    }
                }

                // The clockwise value is made negative, -130 in the example, unless
                // curProvokedInversion2 is still set, in which case it stays positive.
                if (Start.curFile_Global.inputType == Variables.inputType.STEP && Start.curFile_Global.inputType2 == Variables.inputType2.STEP_Type2)
                {
                    if (Start.tempArcs_STEP.curProvokedInversion2 == false)
                    {
                        alphaDif = -1 * alphaDif;
                    }
                }
            }

            // Rounded to 6 decimals; [2] carries the end's region, 0 when the end lies on an axis.
            alphaDif = Math.Round(alphaDif, 6);
            outputVal[1] = Functions.convertDoubleToString(alphaDif);
            outputVal[2] = Convert.ToString(quadrant);

            return outputVal;
        }
        /// <summary>
        /// Restarts temp slot tempVar, copies arcCoords[1..5] into its arcCircle_vals row 1 and
        /// returns that row's end points; arcCoords needs at least six slots, and whatever row 1
        /// held before is lost.
        /// </summary>
        public static string[] returnArcEnds00(double[] arcCoords, int tempVar)
        {
            XML.Running.Current_OBJECT.restart(tempVar);
            int counting = 0;

            do
            {
                counting++;
                XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[1, counting] = arcCoords[counting];                                                                                                                                    
            }
            while (counting < 5);

            string[] ends = returnArcEnds(tempVar, 1);
            return ends;
        }
        /// <summary>
        /// Start point at the angle in column 4 and end point at column 4 plus the signed sweep in
        /// column 5, each the centre plus radius times cos and sin, rounded to 6 decimals and
        /// returned as X,Y text in [1] and [2]. E.g. centre (0,0), radius 5, start 0, sweep 90 give
        /// 5,0 and 0,5, the rounding turning cos 90°'s tiny residue into 0.
        /// </summary>
        public static string[] returnArcEnds(int curTempVar, int circleIndex)
        {
            string[] arcEnds = new string[3];

            double alpha = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 4];
            double beta = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 5];

            double endAngle = alpha + beta;
            alpha = (alpha * Math.PI / 180);
            endAngle = (endAngle * Math.PI / 180);

            double xPoint1 = Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 1] + (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 3] * Math.Cos(alpha)), 6);
            double yPoint1 = Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 2] + (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 3] * Math.Sin(alpha)), 6);
            double xPoint2 = Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 1] + (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 3] * Math.Cos(endAngle)), 6);
            double yPoint2 = Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 2] + (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 3] * Math.Sin(endAngle)), 6);

            arcEnds[1] = Functions.convertDoubleToString(xPoint1) + "," + Functions.convertDoubleToString(yPoint1);
            arcEnds[2] = Functions.convertDoubleToString(xPoint2) + "," + Functions.convertDoubleToString(yPoint2);

            return arcEnds;
        }
        /// <summary>
        /// Loads the arc the same way as returnArcEnds00 and also sets arcCircle_count to 1 before
        /// returning the arc's start, end and middle points.
        /// </summary>
        public static double[,] threePointsArc00(double[] curArc, int tempVar)
        {
            double[,] threePoints = new double[4, 3];

            XML.Running.Current_OBJECT.restart(tempVar);
            XML.XMLObjects.Main.tempObject[tempVar].arcCircle_count = 1;
            int counting = 0;

            do
            {
                counting++;
                XML.XMLObjects.Main.tempObject[tempVar].arcCircle_vals[1, counting] = curArc[counting];
            }
            while (counting < 5);

            threePoints = threePointsArc(tempVar, 1);
            return threePoints;
        }
        /// <summary>
        /// Rows 1, 2 and 3 are start, end and middle, column 1 X and column 2 Y, rounded to 6
        /// decimals. The middle uses half the signed sweep, so it follows the arc's direction:
        /// radius 5, start 0 and sweep -90 put it at -45°, about (3.535534, -3.535534).
        /// </summary>
        public static double[,] threePointsArc(int curTempVar, int circleIndex)
        {
            double[,] metrics = new double[4, 3];

            double alpha = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 4];
            double beta = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 5];

            double endAngle = alpha + beta;
            double midAngle = alpha + beta / 2;

            alpha = (alpha * Math.PI / 180);
            endAngle = (endAngle * Math.PI / 180);
            midAngle = (midAngle * Math.PI / 180);

            metrics[1, 1] = Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 1] + (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 3] * Math.Cos(alpha)), 6);
            metrics[1, 2] = Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 2] + (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 3] * Math.Sin(alpha)), 6);

            metrics[2, 1] = Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 1] + (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 3] * Math.Cos(endAngle)), 6);
            metrics[2, 2] = Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 2] + (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 3] * Math.Sin(endAngle)), 6);

            metrics[3, 1] = Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 1] + (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 3] * Math.Cos(midAngle)), 6);
            metrics[3, 2] = Math.Round(XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 2] + (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[circleIndex, 3] * Math.Sin(midAngle)), 6);

            return metrics;
        }
        /// <summary>
        /// Loads curArc into row 1 of slot lastTempVar like the other loaders, then widens
        /// maxMinArray with that arc's points.
        /// </summary>
        public static double[] updateMaxMinFrom3PointsArc00(double[] curArc, double[] maxMinArray, bool considerJustMiddle, int lastTempVar)
        {
            XML.Running.Current_OBJECT.restart(lastTempVar);
            XML.XMLObjects.Main.tempObject[lastTempVar].arcCircle_count = 1;
            int counting = 0;

            do
            {
                counting++;
                XML.XMLObjects.Main.tempObject[lastTempVar].arcCircle_vals[1, counting] = curArc[counting];
            }
            while (counting < 5);

            maxMinArray = updateMaxMinFrom3PointsArc(lastTempVar, 1, maxMinArray, considerJustMiddle);
            return maxMinArray;
        }
        /// <summary>
        /// maxMinArray holds [1] min X, [2] max X, [3] min Y and [4] max Y, with -1111 meaning not
        /// yet set, and is changed in place as well as returned. considerJustMiddle uses the middle
        /// point only, otherwise start, end and middle all count; e.g. from all -1111, radius 5,
        /// start 0, sweep 90 gives X 0..5 and Y 0..5.
        /// </summary>
        public static double[] updateMaxMinFrom3PointsArc(int curTempVar, int circleIndex, double[] maxMinArray, bool considerJustMiddle)
        {
            double[,] pointVals = new double[4, 3];
            pointVals = threePointsArc(curTempVar, circleIndex);

            if (considerJustMiddle == true)
            {
                if (maxMinArray[1] == -1111 || pointVals[3, 1] < maxMinArray[1])
                {
                    maxMinArray[1] = pointVals[3, 1];
                }
                if (maxMinArray[2] == -1111 || pointVals[3, 1] > maxMinArray[2])
                {
                    maxMinArray[2] = pointVals[3, 1];
                }
                if (maxMinArray[3] == -1111 || pointVals[3, 2] < maxMinArray[3])
                {
                    maxMinArray[3] = pointVals[3, 2];
                }
                if (maxMinArray[4] == -1111 || pointVals[3, 2] > maxMinArray[4])
                {
                    maxMinArray[4] = pointVals[3, 2];
                }
            }
            else
            {
                int counting = 0;
                do
                {
                    counting++;

                    if (maxMinArray[1] == -1111 || pointVals[counting, 1] < maxMinArray[1])
                    {
                        maxMinArray[1] = pointVals[counting, 1];
                    }

                    if (maxMinArray[2] == -1111 || pointVals[counting, 1] > maxMinArray[2])
                    {
                        maxMinArray[2] = pointVals[counting, 1];
                    }

                    if (maxMinArray[3] == -1111 || pointVals[counting, 2] < maxMinArray[3])
                    {
                        maxMinArray[3] = pointVals[counting, 2];
                    }

                    if (maxMinArray[4] == -1111 || pointVals[counting, 2] > maxMinArray[4])
                    {
                        maxMinArray[4] = pointVals[counting, 2];
                    }

                }
                while (counting < 3);
            }
            return maxMinArray;
        }
        /// <summary>
        /// Angle of the line from point1 to point2 in degrees, placed into 0..360 by this class's
        /// quadrants around refPoint. Near-vertical lines (ratio 0.99 against 0) return 90 and
        /// near-horizontal ones return 0, or 270 and 180 when quadrants are applied around a given
        /// refPoint that lies above or right of the other point.
        /// </summary>
        public static double angleFromTwoPoints(double[] point1, double[] point2, bool applyQuadrants, double[] refPoint)
        {
            double angle = 90;

            double valX = Math.Abs(point2[1] - point1[1]);
            double valY = Math.Abs(point2[2] - point1[2]);

            // farPoint is the end that is not refPoint, so an axis-aligned line is judged by where
            // the other end lies relative to refPoint.
            double[] farPoint = point2;
            if (refPoint != null && refPoint[1] == point2[1] && refPoint[2] == point2[2])
            {
                farPoint = point1;
            }

            if (Functions.comparingSimilarVals(valX, 0, 0.99) == true)
            {
                if (applyQuadrants == true && refPoint != null && farPoint[2] < refPoint[2])
                {
                    return 270;
                }
                return 90;
            }
            else if (Functions.comparingSimilarVals(valY, 0, 0.99) == true)
            {
                if (applyQuadrants == true && refPoint != null && farPoint[1] < refPoint[1])
                {
                    return 180;
                }
                return 0;
            }
            else
            {
                // refPoint2 is the point whose region around refPoint sets the final angle; it
                // starts as point2.
                double[] refPoint2 = new double[3]  {0,   point2[1],        point2[2]};
                // Without a refPoint the acute angle is taken from the vertical (atan of X gap
                // over Y gap); with applyQuadrants the left point then becomes refPoint and the
                // right point refPoint2.
                if (refPoint == null)
                {//tan(angle)=opp/adj --> angle=180*arctan(opp/adj)/PI
                    if (valY != 0)
                    {
                        angle = 180 * Math.Abs(Math.Atan(valX / valY)) / Math.PI;
                    }

                    // If refPoint is null and applyQuadrants is false, refPoint stays null and the
                    // quadrant step below is skipped.
                    if (applyQuadrants == true)
                    {
                        refPoint = new double[3]    {0,   point1[1],        point1[2]};
                        if (point1[1] > point2[1])
                        {
                            refPoint2 = new double[3]   {0,   point1[1],        point1[2]};
                            refPoint = new double[3]    {0,   point2[1],        point2[2]};
                        }
                    }
                }
                else
                {
                    // With a refPoint the acute angle is from the horizontal. When refPoint
                    // coincides with point2, refPoint2 switches to point1, as in pointInArc's call
                    // where the centre is both; e.g. point1 (-3,4) with centre (0,0) gives 53.13
                    // in region 1, returning 126.87.
                    if (valX != 0)
                    {
                        angle = 180 * Math.Abs(Math.Atan(valY / valX)) / Math.PI;
                    }

                    if (applyQuadrants == true)
                    {
                        if ((refPoint[1] == refPoint2[1]) && (refPoint[2] == refPoint2[2]))
                        {
                            refPoint2 = new double[3]   {0,   point1[1],        point1[2]};
                        }
                    }
                }

                // Region stays 0, leaving the acute angle unchanged, when there is still no
                // refPoint here, as in pointContourArc's call.
                int quadrant1 = 0;
                if (refPoint != null)
                {
                    quadrant1 = determine_quadrant(refPoint2[1], refPoint2[2], refPoint[1], refPoint[2]);
                }

                // Same mapping as localToGlobalAngle: region 1 to 180 - a, 3 to 360 - a, 4 to 180
                // + a, 2 unchanged.
                if (quadrant1 == 1)
                {
                    angle = 180 - angle;
                }
                else if (quadrant1 == 3)
                {
                    angle = 360 - angle;
                }
                else if (quadrant1 == 4)
                {
                    angle = 180 + angle;
                }
            }

            return angle;
        }
        /// <summary>
        /// Tells whether curPoint lies on curArc: its distance from the centre must be similar to
        /// the radius at comparisonRatio, and then an angle built from the start direction must
        /// stay short of the normalised end angle in the sweep's direction; a zero sweep never
        /// passes.
        /// </summary>
        public static bool pointContourArc(double[] curPoint, double[] curArc, double comparisonRatio)
        {
            bool isIn = false;

            double valX = Math.Abs(curPoint[1] - curArc[1]);
            double valY = Math.Abs(curPoint[2] - curArc[2]);
            double dist = Math.Pow((Math.Pow(valX, 2) + Math.Pow(valY, 2)), 0.5);

            if (Functions.comparingSimilarVals(dist, curArc[3], comparisonRatio) == true)
            {
                double initialAngle = curArc[4];
                double angDiff = curArc[5];
                double endAngle = curArc[4] + curArc[5];
                endAngle = normalisingAngle(endAngle);

                // point2 lies one unit from the centre in the start direction, not on the arc
                // itself.
                double point2X = curArc[1] + Math.Cos(initialAngle * Math.PI / 180);
                double point2Y = curArc[2] + Math.Sin(initialAngle * Math.PI / 180);

                double[] point2 = new double[3] { 0, point2X, point2Y };

                // Acute angle, 0 to 90, of the line from point2 to curPoint measured from the
                // vertical, since no refPoint or regions are applied; it is added to the start
                // angle.
                double referenceAngle = angleFromTwoPoints(point2, curPoint, false, null);

                double newAngle = initialAngle + referenceAngle;

                newAngle = normalisingAngle(newAngle);

                // Positive sweeps need the normalised new angle below the normalised end, negative
                // sweeps need it above.
                if ((angDiff > 0 && newAngle < endAngle) || (angDiff < 0 && newAngle > endAngle))
                {
                    isIn = true;
                }
            }

            return isIn;
        }
        /// <summary>
        /// Wraps an angle into (0, 360) by whole turns, mapping exact 0 and 360 to 359; e.g. 725
        /// gives 5, -30 gives 330 and 720 gives 359. diffBetweenTwoAngles turns that 359 back into
        /// 360 where it needs the full-turn value.
        /// </summary>
        public static double normalisingAngle(double curAngle)
        {
            if (curAngle > 360)
            {
                do
                {
                    curAngle = curAngle - 360;
                }
                while (curAngle > 360);
            }
            if (curAngle < 0)
            {
                do
                {
                    curAngle = curAngle + 360;
                }
                while (curAngle < 0);
            }
            if (curAngle == 0)
            {
                curAngle = 359;
            }
            if (curAngle == 360)
            {
                curAngle = 359;
            }
            return curAngle;
        }
        /// <summary>
        /// Acute angle in degrees between the line through line[1] and line[2] and the X axis
        /// (respectToX) or the Y axis; a zero divisor leaves 90, so a vertical line is 90 from X
        /// and a horizontal one 90 from Y. E.g. (0,0) to (3,3) gives 45 either way.
        /// </summary>
        public static double angleFormedByLine(string[] line, bool respectToX)
        {
            double angle = 90;

            double[] point1 = Functions.valsInStraightString(line[1]);
            double[] point2 = Functions.valsInStraightString(line[2]);

            double valX = Math.Abs(point1[1] - point2[1]);
            double valY = Math.Abs(point1[2] - point2[2]);

            if (respectToX == true)
            {
                if (valX != 0)
                {
                    angle = 180 * Math.Abs(Math.Atan(valY / valX)) / Math.PI;
                }
            }
            else
            {
                if (valY != 0)
                {
                    angle = 180 * Math.Abs(Math.Atan(valX / valY)) / Math.PI;
                }
            }
            return angle;
        }
        /// <summary>
        /// Finds what meets each end of arc arcCount in slot curTempVar: result row 1 is for the
        /// arc start and row 2 for its end, with column 0 the kind ("3" arc, "1" straight, "2"
        /// spline), column 1 the shared point and column 2 the neighbour's other end, as X,Y text.
        /// Other arcs are searched first, then straights, then splines, and the first match for an
        /// end wins. curTempInts is replaced and receives each neighbour's row; cell [0,0] ends "2"
        /// for both ends, "1" for one, or null.
        /// </summary>
        public static string[,] surroundingLinesForArc(int curTempVar, int arcCount)
        {
            Start.curItem_Global.curTempInts = new int[3];
            string[,] surrLines = new string[3, 3];
            double[,] curVals = threePointsArc(curTempVar, arcCount);

            // allDone[k] marks end k as matched so later candidates cannot overwrite it; index 0
            // is not used.
            bool[] allDone = new bool[3];

            int counting = 0;

            // With one arc or none there is no other arc to check, so the search goes on to
            // straights and splines.
            if (XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count > 1)
            {
                do
                {
                    counting++;
                    // Skips the arc whose ends are being matched.
                    if (counting != arcCount)
                    {
                        double[,] threeVals = threePointsArc(curTempVar, counting);

                        int counting2 = 0;
                        bool found = false;
                        do
                        {
                            counting2++;

                            int counting3 = 0;
                            // Compares the neighbour's start (counting2 1) and end (2) with this
                            // arc's start and end (counting3 1 and 2); the middle point in curVals
                            // row 3 is never compared.
                            do
                            {
                                counting3++;
                                if (allDone[counting3] == false)
                                {
                                    if (Functions.comparingSimilarVals(threeVals[counting2, 1], curVals[counting3, 1], 0.99) == true)
                                    {
                                        if (Functions.comparingSimilarVals(threeVals[counting2, 2], curVals[counting3, 2], 0.99) == true)
                                        {
                                            allDone[counting3] = true;
                                            surrLines[counting3, 0] = "3";
                                            surrLines[counting3, 1] = Functions.convertDoubleToString(threeVals[counting2, 1]) + "," + Functions.convertDoubleToString(threeVals[counting2, 2]);
                                            // The neighbour's other end: its end when its start
                                            // matched, and the reverse.
                                            int valueToStore = 2;
                                            if (counting2 == 2)
                                            {
                                                valueToStore = 1;
                                            }
                                            surrLines[counting3, 2] = Functions.convertDoubleToString(threeVals[valueToStore, 1]) + "," + Functions.convertDoubleToString(threeVals[valueToStore, 2]);

                                            found = true;

                                            Start.curItem_Global.curTempInts[counting3] = counting;

                                            // break and found end the work on this neighbour after
                                            // its first match, so one neighbour arc is tied to at
                                            // most one end of the arc.
                                            break;
                                        }
                                    }
                                }
                            }
                            while (counting3 < 2);
                        }
                        while ((found == false && counting2 < 2));

                    }
                }
                while (counting < XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_count);
            }

            // Straights and splines are searched only while an end is still open and the slot
            // holds any of them.
            if (allDone[1] == false || allDone[2] == false)
            {
                if (XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count + XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count > 0)
                {
                    // Pass 1 reads arcStraight_vals with ends in columns 1 and 2, pass 2 reads
                    // arcSpline_vals with ends in columns 1 and 4.
                    int counting4 = 0;
                    do
                    {
                        counting4++;

                        int arcTypeCounter = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count;
                        string[,] arcToAdd = XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals;
                        if (counting4 == 2)
                        {
                            if (XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count > 0)
                            {
                                arcTypeCounter = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_count;
                                arcToAdd = XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else if (counting4 == 1 && XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_count == 0)
                        {
                            // continue in a do-while jumps to the loop test, so an empty straight
                            // table moves on to the spline pass.
                            continue;
                        }

                        // counting is reused as the row index into the straight or spline table.
                        counting = 0;
                        do
                        {
                            counting++;
                            string[] curLine = new string[3] { "", arcToAdd[counting, 1], arcToAdd[counting, 2] };

                            if (counting4 == 2)
                            {
                                curLine = new string[3] { "", arcToAdd[counting, 1], arcToAdd[counting, 4] };
                            }

                            // Entries rejected by Straights.straightIsValid are skipped.
                            if (Straights.straightIsValid(curLine))
                            {
                                int counting2 = 0;
                                bool found = false;
                                do
                                {
                                    counting2++;
                                    double[] tempVal1 = Functions.valsInStraightString(curLine[counting2]);
                                    int indexAdd = 2;
                                    if (counting2 == 2)
                                    {
                                        indexAdd = 1;
                                    }
                                    double[] tempVal2 = Functions.valsInStraightString(curLine[indexAdd]);

                                    int counting3 = 0;
                                    do
                                    {
                                        counting3++;
                                        if (allDone[counting3] == false)
                                        {
                                            if (Functions.comparingSimilarVals(tempVal1[1], curVals[counting3, 1], 0.99) == true)
                                            {
                                                if (Functions.comparingSimilarVals(tempVal1[2], curVals[counting3, 2], 0.99) == true)
                                                {
                                                    allDone[counting3] = true;
                                                    // Here curTempInts holds a row of the straight or
                                                    // spline table, not of the arc table; column 0 of
                                                    // surrLines tells which table.
                                                    Start.curItem_Global.curTempInts[counting3] = counting;

                                                    // counting4 doubles as the kind code, 1 for
                                                    // straights and 2 for splines.
                                                    surrLines[counting3, 0] = Convert.ToString(counting4);
                                                    surrLines[counting3, 1] = Functions.convertDoubleToString(tempVal1[1]) + "," + Functions.convertDoubleToString(tempVal1[2]);
                                                    surrLines[counting3, 2] = Functions.convertDoubleToString(tempVal2[1]) + "," + Functions.convertDoubleToString(tempVal2[2]);

                                                    found = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    while ((counting3 < 2));
                                }
                                while ((found == false && counting2 < 2));

                                // Both ends matched ends the row scan, and the same check after
                                // the loop ends the pass loop.
                                if (allDone[1] == true && allDone[2] == true)
                                {
                                    break;
                                }
                            }
                        }
                        while (counting < arcTypeCounter);

                        if (allDone[1] == true && allDone[2] == true)
                        {
                            break;
                        }
                    }
                    while (counting4 < 2);
                }
            }

            if (allDone[1] == true && allDone[2] == true)
            {
                surrLines[0, 0] = "2";
            }
            else if (allDone[1] == true || allDone[2] == true)
            {
                surrLines[0, 0] = "1";
            }

            return surrLines;
        }
        /// <summary>
        /// Reports whether two angles match after normalisingAngle. Angles that are not similar at
        /// comparisonRatio, and not even at 0.1, but lie on opposite sides of 180 are also compared
        /// as 360 minus the larger against the smaller; e.g. 350 and 10 count as equal because 360
        /// - 350 = 10.
        /// </summary>
        public static bool compareTwoAngles(double angle1, double angle2, double comparisonRatio)
        {
            bool areEqual = false;

            angle1 = normalisingAngle(angle1);
            angle2 = normalisingAngle(angle2);

            if (Functions.comparingSimilarVals(angle1, angle2, comparisonRatio) == true)
            {
                areEqual = true;
            }
            else
            {
                if (Functions.comparingSimilarVals(angle1, angle2, 0.1) == false)
                {
                    if ((angle1 > 180 && angle2 < 180) || (angle1 < 180 && angle2 > 180))
                    {
                        double biggest = angle1;
                        double smallest = angle2;
                        if (angle2 > angle1)
                        {
                            biggest = angle2;
                            smallest = angle1;
                        }
                        biggest = Math.Abs(biggest - 360);
                        if (Functions.comparingSimilarVals(biggest, smallest, comparisonRatio) == true)
                        {
                            areEqual = true;
                        }
                    }
                }
            }
            return areEqual;
        }
        /// <summary>
        /// Compares two arcs given as [1] start and [2] signed increment. Equal pairs match
        /// directly, swapped pairs match when equivalentStartInc is set, and otherwise normalised
        /// start and end angles are compared, each end tried as start plus and as start minus the
        /// increment. E.g. (30, 60) and (90, -60) cover one span in opposite directions: end1 90
        /// meets start2 90 and start1 30 meets end2 30, so the result is true.
        /// </summary>
        public static bool compareTwoAngleVariations(double[] angleVar1, double[] angleVar2, double comparisonRatio, bool equivalentStartInc)
        {
            bool result = false;
            if (Functions.comparingSimilarVals(angleVar1[1], angleVar2[1], comparisonRatio) == true && Functions.comparingSimilarVals(angleVar1[2], angleVar2[2], comparisonRatio) == true)
            {
                result = true;
            }
            else if (equivalentStartInc == true && Functions.comparingSimilarVals(angleVar1[1], angleVar2[2], comparisonRatio) == true && Functions.comparingSimilarVals(angleVar1[2], angleVar2[1], comparisonRatio) == true)
            {
                result = true;
            }
            else
            {
                double startAngle1 = normalisingAngle(angleVar1[1]);
                double endAngle1 = normalisingAngle(angleVar1[1] + angleVar1[2]);
                double endAngle12 = normalisingAngle(angleVar1[1] - angleVar1[2]);

                double startAngle2 = normalisingAngle(angleVar2[1]);
                double endAngle2 = normalisingAngle(angleVar2[1] + angleVar2[2]);
                double endAngle22 = normalisingAngle(angleVar2[1] - angleVar2[2]);

                // Start of each meeting the end of the other counts here only with
                // equivalentStartInc; the checks below can still set result whatever that flag is.
                if (equivalentStartInc && Functions.comparingSimilarVals(startAngle1, endAngle2, comparisonRatio) == true && Functions.comparingSimilarVals(startAngle2, endAngle1, comparisonRatio) == true)
                {
                    result = true;
                }

                if (Functions.comparingSimilarVals(startAngle1, startAngle2, comparisonRatio) == true)
                {
                    if (Functions.comparingSimilarVals(endAngle1, endAngle2, comparisonRatio) == true || Functions.comparingSimilarVals(endAngle1, endAngle22, comparisonRatio) == true)
                    {
                        result = true;
                    }
                    else if (Functions.comparingSimilarVals(endAngle12, endAngle2, comparisonRatio) == true || Functions.comparingSimilarVals(endAngle12, endAngle22, comparisonRatio) == true)
                    {
                        result = true;
                    }
                }
                if (Functions.comparingSimilarVals(endAngle1, startAngle2, comparisonRatio) == true || Functions.comparingSimilarVals(endAngle12, startAngle2, comparisonRatio) == true)
                {
                    if (Functions.comparingSimilarVals(startAngle1, endAngle2, comparisonRatio) == true || Functions.comparingSimilarVals(startAngle1, endAngle22, comparisonRatio) == true)
                    {
                        result = true;
                    }
                }
                if (Functions.comparingSimilarVals(endAngle2, startAngle1, comparisonRatio) == true || Functions.comparingSimilarVals(endAngle22, startAngle1, comparisonRatio) == true)
                {
                    if (Functions.comparingSimilarVals(startAngle2, endAngle1, comparisonRatio) == true || Functions.comparingSimilarVals(startAngle2, endAngle12, comparisonRatio) == true)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Treats two arcs as the same when centre X, centre Y and radius are each similar at
        /// comparisonRatio (any mismatch returns false at once) and either start and sweep both
        /// match, or one arc starts where the other ends with the same start-to-end span. E.g.
        /// start 30 sweep 60 and start 90 sweep -60 match through the second test.
        /// </summary>
        public static bool comparingTwoArcs_SIMPLE(double[] arc1, double[] arc2, double comparisonRatio, bool notExact)
        {
            bool result = false;

            int counting2 = 0;
            do
            {
                counting2++;

                if (Functions.comparingSimilarVals(arc1[counting2], arc2[counting2], comparisonRatio) == false)
                {
                    return false;
                }
            }

            while (counting2 < 3);

            double startAngle1 = normalisingAngle(arc1[4]);
            double endAngle1 = normalisingAngle(arc1[4] + arc1[5]);
            double diffAngle1 = arc1[5];
            double startAngle2 = normalisingAngle(arc2[4]);
            double endAngle2 = normalisingAngle(arc2[4] + arc2[5]);
            double diffAngle2 = arc2[5];

            if (Functions.comparingSimilarVals(startAngle1, startAngle2, comparisonRatio) == true && Functions.comparingSimilarVals(diffAngle1, diffAngle2, comparisonRatio) == true)
            {
                result = true;
            }

            else if (Functions.comparingSimilarVals(startAngle1, endAngle2, comparisonRatio) == true && Functions.comparingSimilarVals(Math.Abs(startAngle1 - endAngle1), Math.Abs(startAngle2 - endAngle2), comparisonRatio) == true)
            {
                bool considerCandidate = true;
                // With notExact and a ratio below 0.99, this reversed match is refused when start
                // and end also agree at 0.99.
                if (notExact && comparisonRatio < 0.99 && Functions.comparingSimilarVals(startAngle1, endAngle2, 0.99) == true)
                {
                    considerCandidate = false;
                }
                if (considerCandidate)
                {
                    result = true;
                }
            }
            else if (Functions.comparingSimilarVals(startAngle2, endAngle1, comparisonRatio) == true && Functions.comparingSimilarVals(Math.Abs(startAngle1 - endAngle1), Math.Abs(startAngle2 - endAngle2), comparisonRatio) == true)
            {
                bool considerCandidate = true;
                if (notExact && comparisonRatio < 0.99 && Functions.comparingSimilarVals(startAngle2, endAngle1, 0.99) == true)
                {
                    considerCandidate = false;
                }
                if (considerCandidate)
                {
                    result = true;
                }
            }

            return result;
        }
        /// <summary>
        /// Same circle test as comparingTwoArcs_SIMPLE, then true when any start or end angle of
        /// one arc is similar to a start or end angle of the other; the spans themselves are not
        /// compared.
        /// </summary>
        public static bool arcContainsOther(double[] arc1, double[] arc2, double comparisonRatio)
        {
            bool result = false;
            int counting2 = 0;
            do
            {
                counting2++;

                if (Functions.comparingSimilarVals(arc1[counting2], arc2[counting2], comparisonRatio) == false)
                {
                    return false;
                }
            }

            while (counting2 < 3);

            double startAngle1 = normalisingAngle(arc1[4]);
            double endAngle1 = normalisingAngle(arc1[4] + arc1[5]);
            double startAngle2 = normalisingAngle(arc2[4]);
            double endAngle2 = normalisingAngle(arc2[4] + arc2[5]);

            if (Functions.comparingSimilarVals(startAngle1, startAngle2, comparisonRatio) == true || Functions.comparingSimilarVals(endAngle1, endAngle2, comparisonRatio) == true)
            {
                result = true;
            }
            else if (Functions.comparingSimilarVals(startAngle1, endAngle2, comparisonRatio) == true || Functions.comparingSimilarVals(startAngle2, endAngle1, comparisonRatio) == true)
            {
                result = true;
            }

            return result;
        }
        /// <summary>
        /// Returns the point of linkedStraight away from the arc: if its first point matches the
        /// arc's start or end (similar at 0.99 in X and Y), the second point is returned, otherwise
        /// the first. threePointsArc00 overwrites row 1 of slot tempVar on the way.
        /// </summary>
        public static double[] otherEndForAnArc(double[] curArc, string[] linkedStraight, int tempVar)
        {
            double[] otherEnd = new double[3];

            double[,] threeVals = threePointsArc00(curArc, tempVar);

            double[] straightVal1 = Functions.valsInStraightString(linkedStraight[1]);
            double[] straightVal2 = Functions.valsInStraightString(linkedStraight[2]);
            if (Functions.comparingSimilarVals(straightVal1[1], threeVals[1, 1], 0.99) == true && Functions.comparingSimilarVals(straightVal1[2], threeVals[1, 2], 0.99) == true)
            {
                otherEnd = straightVal2;
            }
            else if (Functions.comparingSimilarVals(straightVal1[1], threeVals[2, 1], 0.99) == true && Functions.comparingSimilarVals(straightVal1[2], threeVals[2, 2], 0.99) == true)
            {
                otherEnd = straightVal2;
            }
            else
            {
                otherEnd = straightVal1;
            }


            return otherEnd;

        }
        /// <summary>
        /// Returns -1 when the usable neighbour lines head, along X or else along Y, the same way
        /// as the arc's bulge from its chord, 1 otherwise, and 0 when
        /// Straights.twoLinesAreParallel_simple reports the two neighbour lines as non-zero, i.e.
        /// before any sign test.
        /// </summary>
        public static int arcPointsTowardsOutside(int curTempVar, int curIndex)
        {
            int invert = 1;

            bool outPointing = true;

            double[] curArc = arcFromTempToArray(curTempVar, curIndex);
            double[,] threeVals = threePointsArc(curTempVar, curIndex);

            // surroundingLinesForArc must run right before the two reads below, since it is what
            // fills Start.curItem_Global.curTempInts with each neighbour's row.
            string[,] surroundingLines = surroundingLinesForArc(curTempVar, curIndex);

            int addingPositionTemp1 = Start.curItem_Global.curTempInts[1];
            int addingPositionTemp2 = Start.curItem_Global.curTempInts[2];

            // Each neighbour becomes a two-point line; arc neighbours are cut to a short chord
            // near the shared end by adaptedSurrLine.
            string[] adaptedLine1 = adaptedSurrLine(surroundingLines, 1, addingPositionTemp1, curTempVar, true);
            double[] maxMinVal1 = new double[5] { 0, -1111, -1111, -1111, -1111 };
            maxMinVal1 = Functions.maxMinFromString(adaptedLine1[1], maxMinVal1);
            maxMinVal1 = Functions.maxMinFromString(adaptedLine1[2], maxMinVal1);

            string[] adaptedLine2 = adaptedSurrLine(surroundingLines, 2, addingPositionTemp2, curTempVar, true);
            double[] maxMinVal2 = new double[5] { 0, -1111, -1111, -1111, -1111 };
            maxMinVal2 = Functions.maxMinFromString(adaptedLine2[1], maxMinVal2);
            maxMinVal2 = Functions.maxMinFromString(adaptedLine2[2], maxMinVal2);

            // A side whose adapted line is rejected by straightIsValid is left out of the sign
            // tests below.
            bool overlapping1 = Straights.straightIsValid(adaptedLine1);
            bool overlapping2 = Straights.straightIsValid(adaptedLine2);

            string[] joiningLine = new string[3];
            joiningLine[1] = Functions.convertDoubleToString(threeVals[1, 1]) + "," + Functions.convertDoubleToString(threeVals[1, 2]);
            joiningLine[2] = Functions.convertDoubleToString(threeVals[2, 1]) + "," + Functions.convertDoubleToString(threeVals[2, 2]);
            // Middle of the chord joining the arc's start and end.
            double[] middlePoint = Functions.middlePointLine(joiningLine);

            if (Straights.twoLinesAreParallel_simple(adaptedLine1, adaptedLine2, 0.985, 0.7, true) != 0)
            {
                return 0;
            }

            double[] middlePointDif = new double[3];
            // Chord middle minus arc middle, pointing from the bulge back to the chord; e.g.
            // radius 5 from (5,0) to (0,5) round the origin gives (2.5,2.5) minus about
            // (3.535534,3.535534), roughly (-1.04,-1.04).
            middlePointDif[1] = middlePoint[1] - threeVals[3, 1];
            middlePointDif[2] = middlePoint[2] - threeVals[3, 2];

            // Takes the neighbour point that is not the arc start (similar at 0.99), i.e. its far
            // end; the second neighbour is handled the same way against the arc end.
            double[] adaptedLine1ClosestPoint = Functions.valsInStraightString(adaptedLine1[1]);
            if (Functions.comparingSimilarVals(adaptedLine1ClosestPoint[1], threeVals[1, 1], 0.99) == true && Functions.comparingSimilarVals(adaptedLine1ClosestPoint[2], threeVals[1, 2], 0.99) == true)
            {
                adaptedLine1ClosestPoint = Functions.valsInStraightString(adaptedLine1[2]);
            }

            double[] adaptedLine2ClosestPoint = Functions.valsInStraightString(adaptedLine2[1]);
            if (Functions.comparingSimilarVals(adaptedLine2ClosestPoint[1], threeVals[2, 1], 0.99) == true && Functions.comparingSimilarVals(adaptedLine2ClosestPoint[2], threeVals[2, 2], 0.99) == true)
            {
                adaptedLine2ClosestPoint = Functions.valsInStraightString(adaptedLine2[2]);
            }

            // Arc end minus the neighbour's far end: sharing a sign with middlePointDif on an axis
            // means the neighbour heads off towards the bulge side.
            double[] prePoint1 = new double[3];
            prePoint1[1] = threeVals[1, 1] - adaptedLine1ClosestPoint[1];
            prePoint1[2] = threeVals[1, 2] - adaptedLine1ClosestPoint[2];
            double[] prePoint2 = new double[3];
            prePoint2[1] = threeVals[2, 1] - adaptedLine2ClosestPoint[1];
            prePoint2[2] = threeVals[2, 2] - adaptedLine2ClosestPoint[2];

            // With both sides usable, one axis on which both neighbours and the bulge agree in
            // sign is enough; a zero difference never agrees.
            if (overlapping1 == true && overlapping2 == true)
            {
                if ((prePoint1[1] < 0 && prePoint2[1] < 0 && middlePointDif[1] < 0) || (prePoint1[1] > 0 && prePoint2[1] > 0 && middlePointDif[1] > 0))
                {
                    outPointing = false;
                }
                else if ((prePoint1[2] < 0 && prePoint2[2] < 0 && middlePointDif[2] < 0) || (prePoint1[2] > 0 && prePoint2[2] > 0 && middlePointDif[2] > 0))
                {
                    outPointing = false;
                }
            }
            else if (overlapping1 == true && overlapping2 == false)
            {
                // With one side usable only that side is tested; e.g. a straight at the start from
                // (5,0) to (5,-10) gives prePoint1 (0,10) against (-1.04,-1.04), so nothing agrees
                // and the result stays 1.
                if ((prePoint1[1] < 0 && middlePointDif[1] < 0) || (prePoint1[1] > 0 && middlePointDif[1] > 0))
                {
                    outPointing = false;
                }
                else if ((prePoint1[2] < 0 && middlePointDif[2] < 0) || (prePoint1[2] > 0 && middlePointDif[2] > 0))
                {
                    outPointing = false;
                }
            }
            else if (overlapping1 == false && overlapping2 == true)
            {
                if ((prePoint2[1] < 0 && middlePointDif[1] < 0) || (prePoint2[1] > 0 && middlePointDif[1] > 0))
                {
                    outPointing = false;
                }
                else if ((prePoint2[2] < 0 && middlePointDif[2] < 0) || (prePoint2[2] > 0 && middlePointDif[2] > 0))
                {
                    outPointing = false;
                }
            }

            // Disagreement on every tested axis, or no usable side, keeps the default 1.
            if (outPointing == false)
            {
                invert = -1;
            }

            return invert;
        }
        /// <summary>
        /// Gives the neighbour of one arc end as a two-point line from the kind code in column 0:
        /// "1" reads straight row surrTempVarIndex (columns 1 and 2), "2" the spline row (columns 1
        /// and 4), "3" the arc row, shortened by improvedSurrArcToLine. Any other code, including
        /// null when no neighbour was found, returns an array of nulls.
        /// </summary>
        private static string[] adaptedSurrLine(string[,] surrLines0, int surrLinesCurIndex, int surrTempVarIndex, int curTempVar, bool mostLikelyScenario)
        {
            string[] surrLine = new string[3];
            if (surrLines0[surrLinesCurIndex, 0] == "1")
            {
                string[] visitingStraight = new string[3] { "", XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[surrTempVarIndex, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcStraight_vals[surrTempVarIndex, 2] };
                surrLine = visitingStraight;
            }
            else if (surrLines0[surrLinesCurIndex, 0] == "2")
            {
                string[] visitingStraight = new string[3] {"", XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[surrTempVarIndex, 1], XML.XMLObjects.Main.tempObject[curTempVar].arcSpline_vals[surrTempVarIndex, 4] };
                surrLine = visitingStraight;
            }
            else if (surrLines0[surrLinesCurIndex, 0] == "3")
            {
                double[] surroundingArc = new double[6];
                surroundingArc[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[surrTempVarIndex, 1];
                surroundingArc[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[surrTempVarIndex, 2];
                surroundingArc[3] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[surrTempVarIndex, 3];
                surroundingArc[4] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[surrTempVarIndex, 4];
                surroundingArc[5] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[surrTempVarIndex, 5];
                if (mostLikelyScenario == true)
                {
                    // With mostLikelyScenario a neighbour arc sweeping 225° or more either way is
                    // read as going the other way round, e.g. -270 becomes 90, before the short
                    // chord is taken.
                    if (Math.Abs(surroundingArc[5]) >= (225))
                    {
                        surroundingArc[5] = inversing_clockwise(surroundingArc[5]);
                    }
                }
                surrLine = improvedSurrArcToLine(surroundingArc, new string[3] { surrLines0[surrLinesCurIndex, 0], surrLines0[surrLinesCurIndex, 1], surrLines0[surrLinesCurIndex, 2] });
            }
            return surrLine;
        }
        /// <summary>
        /// For arc neighbours (kind "3") replaces the far end with a point partway along that arc
        /// from the shared point: 30% of the sweep, capped at 50° with the sweep's sign. E.g. sweep
        /// 90 gives 27°, sweep -200 gives -60 and then -50. Other kinds are copied through
        /// unchanged.
        /// </summary>
        public static string[] improvedSurrArcToLine(double[] curArc, string[] surrLine0)
        {

            string[] surrLine = new string[3];
            surrLine[1] = surrLine0[1];
            surrLine[2] = surrLine0[2];
            if (surrLine0[0] == "3")
            {
                double startInc = 0.3 * curArc[5];
                if (Math.Abs(startInc) >= (50))
                {
                    startInc = 50;
                    if (curArc[5] < 0)
                    {
                        startInc = -50;
                    }
                }

                double[] surrLineVal1 = Functions.valsInStraightString(surrLine0[1]);
                double[] endPointForAngle = endPoinDiffInc(curArc, surrLineVal1, startInc);
                // When endPoinDiffInc cannot tie the shared point to either end of the arc, the
                // far end given in surrLine0 is kept.
                if (endPointForAngle[1] == -1111 || endPointForAngle[2] == -1111)
                {
                    endPointForAngle = Functions.valsInStraightString(surrLine0[2]);
                }
                surrLine[1] = Functions.convertDoubleToString(surrLineVal1[1]) + "," + Functions.convertDoubleToString(surrLineVal1[2]);
                surrLine[2] = Functions.convertDoubleToString(endPointForAngle[1]) + "," + Functions.convertDoubleToString(endPointForAngle[2]);
            }
            return surrLine;

        }
        /// <summary>
        /// Point on curArc newInc degrees from one of its ends, chosen by which end newStartPoint
        /// matches at 0.99. From the end, the point lies newInc back along the arc (start plus
        /// sweep minus newInc, with the sweep's sign); from the start it lies at start plus newInc.
        /// E.g. start 0, sweep 90, newInc 27 from the end give the point at 63°. No match, or a
        /// zero step, leaves the {0, -1111, -1111} marker.
        /// </summary>
        public static double[] endPoinDiffInc(double[] curArc, double[] newStartPoint, double newInc)
        {
            double[] endPoint = new double[3] { 0, -1111, -1111 };
            double startInc = curArc[4];
            double diff = curArc[5];
            double endAngle = curArc[4] + curArc[5];

            startInc = startInc * Math.PI / 180;
            diff = diff * Math.PI / 180;
            endAngle = endAngle * Math.PI / 180;
            newInc = newInc * Math.PI / 180;

            double[] initPoint = new double[3] { 0, curArc[1] + curArc[3] * Math.Cos(startInc), curArc[2] + curArc[3] * Math.Sin(startInc) };
            double[] postPoint = new double[3] { 0, curArc[1] + curArc[3] * Math.Cos(endAngle), curArc[2] + curArc[3] * Math.Sin(endAngle) };

            // diff is reused as the angle step from the start, so it is cleared before the end
            // tests.
            diff = 0;
            if (Functions.comparingSimilarVals(newStartPoint[1], postPoint[1], 0.99) == true && Functions.comparingSimilarVals(newStartPoint[2], postPoint[2], 0.99) == true)
            {
                diff = Math.Abs(curArc[5] * Math.PI / 180 - newInc);
                if (curArc[5] < 0)
                {
                    diff = -1 * diff;
                }
            }
            else if (Functions.comparingSimilarVals(newStartPoint[1], initPoint[1], 0.99) == true && Functions.comparingSimilarVals(newStartPoint[2], initPoint[2], 0.99) == true)
            {
                diff = newInc;
            }

            if (diff != 0)
            {
                endAngle = startInc + diff;
                endPoint[1] = curArc[1] + curArc[3] * Math.Cos(endAngle);
                endPoint[2] = curArc[2] + curArc[3] * Math.Sin(endAngle);
            }

            return endPoint;
        }
        /// <summary>
        /// Copies row curIndex of the slot's arcCircle_vals, columns 1 to 5, into a new 1-based
        /// array of six slots.
        /// </summary>
        public static double[] arcFromTempToArray(int curTempVar, int curIndex)
        {
            double[] curArc = new double[6];
            curArc[1] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 1];
            curArc[2] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 2];
            curArc[3] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 3];
            curArc[4] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 4];
            curArc[5] = XML.XMLObjects.Main.tempObject[curTempVar].arcCircle_vals[curIndex, 5];
            return curArc;
        }
        /// <summary>
        /// Shortest turn between two angles in degrees, from 0 to 359. Both are normalised and a
        /// 359 from normalisingAngle is read as 360; on opposite sides of 180 the way round through
        /// 0 is also tried. E.g. 350 and 10: plain difference 340, round through 0 is 10 + 10 = 20,
        /// so 20.
        /// </summary>
        public static double diffBetweenTwoAngles(double angle1, double angle2)
        {
            double lowestDif = 0;
            angle1 = normalisingAngle(angle1);
            if (angle1 == 359)
            {
                angle1 = 360;
            }
            angle2 = normalisingAngle(angle2);
            if (angle2 == 359)
            {
                angle2 = 360;
            }
            lowestDif = Math.Abs(angle1 - angle2);
            if ((angle1 > 180 && angle2 < 180) || (angle1 < 180 && angle2 > 180))
            {
                double biggest = angle1;
                double smallest = angle2;
                if (angle2 > angle1)
                {
                    biggest = angle2;
                    smallest = angle1;
                }

                double dif = (360 - biggest) + smallest;
                if (dif < lowestDif)
                {
                    lowestDif = dif;
                }
            }

            if (lowestDif == 360)
            {
                lowestDif = 359;
            }
            return lowestDif;
        }
        /// <summary>
        /// Tells whether curPoint's direction from the arc centre lies between the arc's start and
        /// end. The direction comes from angleFromTwoPoints with regions around the centre; the end
        /// is normalised and, when the sweep crosses 0, the start or end is lifted by 360. A zero
        /// sweep returns false. The threePointsArc00 call also restarts slot lastTempVar and loads
        /// the arc into its row 1.
        /// </summary>
        public static bool pointInArc(double[] curArc, double[] curPoint, int lastTempVar)
        {
            bool inArc = false;

            double[,] curArc_V = threePointsArc00(curArc, lastTempVar);
            double[] centreArc = new double[3] { 0, curArc[1], curArc[2] };

            double angleRef = angleFromTwoPoints(curPoint, centreArc, true, centreArc);

            double startAngle = curArc[4];
            double endDegreeRatio = curArc[4] + curArc[5];
            double dummyTest = endDegreeRatio;
            endDegreeRatio = normalisingAngle(endDegreeRatio);

            // Positive sweep ending past 360: e.g. start 300, sweep 120 gives 420, normalised to
            // 60, so the end becomes 420 again and a point at 330 passes; the point's direction is
            // raised as well only when normalising left the end unchanged.
            if (curArc[5] > 0 && endDegreeRatio < startAngle)
            {
                if (dummyTest == endDegreeRatio)
                {
                    angleRef = angleRef + 360;
                }
                endDegreeRatio = endDegreeRatio + 360;
            }

            else if (curArc[5] < 0 && endDegreeRatio > startAngle)
            {
                // Negative sweep ending below 0: e.g. start 30, sweep -90 gives -60, normalised to
                // 300, so the start becomes 390 and a point at 350 lies between 390 and 300.
                if (dummyTest == endDegreeRatio)
                {
                    angleRef = angleRef + 360;
                }
                startAngle = startAngle + 360;
            }

            if (curArc[5] > 0)
            {
                if (startAngle <= angleRef && endDegreeRatio >= angleRef)
                {
                    inArc = true;
                }
            }
            else if (curArc[5] < 0)
            {
                if (startAngle >= angleRef && endDegreeRatio <= angleRef)
                {
                    inArc = true;
                }
            }

            return inArc;
        }
        /// <summary>
        /// Two lines from the three points of threePointsArc: row 1 joins the start to the middle
        /// and row 2 the end to the middle, each point as X,Y text in columns 1 and 2.
        /// </summary>
        public static string[,] linesFromThreePoints(double[,] threePoints1)
        {
            string[,] joiningLines = new string[3, 3];
            joiningLines[1, 1] = Functions.convertDoubleToString(threePoints1[1, 1]) + "," + Functions.convertDoubleToString(threePoints1[1, 2]);
            joiningLines[1, 2] = Functions.convertDoubleToString(threePoints1[3, 1]) + "," + Functions.convertDoubleToString(threePoints1[3, 2]);
            joiningLines[2, 1] = Functions.convertDoubleToString(threePoints1[2, 1]) + "," + Functions.convertDoubleToString(threePoints1[2, 2]);
            joiningLines[2, 2] = Functions.convertDoubleToString(threePoints1[3, 1]) + "," + Functions.convertDoubleToString(threePoints1[3, 2]);
            return joiningLines;
        }
    }
}
