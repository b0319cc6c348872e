/*
 * Decides from three parallel triples of values whether a geometry item keeps its requested view
 * or is switched to top, and corrects the sweep direction of an arc by comparing it with the
 * elements joined at its two ends. Corrections_viewType2 parses the string triples and tries
 * shortcuts that set a relative height. It then asks vals2Vals3WrongSetups and nonTopIsRight
 * whether the requested view holds, and writes its outcome into the shared Start.curItem_Global.
 * arcAngles_CORRECTIONS2 first turns any neighbouring arc into a nearby point through
 * arcToStraight, which relies on sortFirstCoors and coordinatesArc, then works through a long
 * table of endpoint and centre positions. Vectors are read from index 1, so slot 0 is left alone.
 */
using System;
using Common;
using System.Windows.Forms;
using static Common.Functions;
using Common.Calcs;

namespace STEP.Corrections
{
    using Arcs = Common.Calcs.Arcs;

    /// <summary>
    /// Has only static methods and no fields of its own; the view-type path reports through both
    /// its return code and the shared current item.
    /// </summary>
    class Main
    {
        //Corrections_viewType - Validation - start
        public static int Corrections_viewType2(Variables.viewType inputViewType,
                                                double[] vals1, string[] vals2, string[] vals3)
        {
            // Returns 1 when the requested view stands, 2 when the item is switched to top, and 3
            // when a relative height was computed by hand. vals1, vals2 and vals3 are read at
            // indices 1 to 3. vals2 must hold three non-empty strings, because their last
            // character is taken, while vals3 may be null as a whole. Any path returning 2 or 3
            // has already written viewType or relHeight on the shared item, so callers need both
            // the code and that item.
            int aReturnVal = 1;

            int i = 0;
            //if the setup is "...." as such and no relevant arc information given
            //check for geometry-relevant input -> X11111
            if (vals3 == null)
            {
                // A null vals3 sets the view to top before any test, so even a later return of 1
                // leaves the item in top view.
                Start.curItem_Global.viewType = Variables.viewType.top;
                // The shortcut applies only when all three vals2 strings end in a dot. An empty
                // string here makes Substring throw, because Length - 1 is then negative.
                if (vals2[1].Substring(vals2[1].Length - 1, 1) == "." &&
                    vals2[2].Substring(vals2[2].Length - 1, 1) == "." &&
                    vals2[3].Substring(vals2[3].Length - 1, 1) == ".")
                {
                    i = 0;
                    // Scans axes 1 to 3 and stops at the first one whose value converts to plus or
                    // minus one and whose vals1 entry is non-zero. relHeight is a tenth of that
                    // entry's magnitude. Example: if the second entry converts to -1 and vals1[2]
                    // is -25, relHeight becomes 2.5 and 3 is returned. Axes whose value is 0 are
                    // skipped because their absolute value is not 1.
                    do
                    {
                        i++;
                        if (Math.Abs(convertToDouble(vals2[i])) == 1
                            && vals1[i] != 0)
                        {
                            Start.curItem_Global.relHeight = 0.1 * Math.Abs(vals1[i]);
                            return 3; //special case -> manually calculated
                        }
                    } while (i < 3);
                }
            }

            // A null vals3 that did not return above leaves every vals3_double entry at zero.
            i = 0; double[] vals2_double = new double[4]; double[] vals3_double = new double[4];

            //convert to double
            Start.curItem_Global.dontRoundValue = true;

            // dontRoundValue is raised only for these conversions and lowered right after, so any
            // reader of that flag sees it true during this loop alone. Nothing lowers it again if
            // a conversion throws.
            i = 0;
            do
            {
                i++;
                vals2_double[i] = convertToDouble(vals2[i]);
                vals3_double[i] = vals3 != null ? convertToDouble(vals3[i]) : 0;

            } while (i < 3);

            Start.curItem_Global.dontRoundValue = false;


            //special case: beides 0-0-.
            if (comparingSimilarVals(vals2_double[1], 0, 0.9999) &&
                comparingSimilarVals(vals2_double[2], 0, 0.9999) &&
                comparingSimilarVals(vals2_double[3], 0, 0.9999))
            {
                // Reached when comparingSimilarVals judges all three vals2 values similar to 0 at
                // 0.9999. The item goes to top regardless of vals3 and of the requested view.
                Start.curItem_Global.viewType = Variables.viewType.top;
                return 2; //standard case
            }

            // indexArcPara keeps the last axis, 1 to 3, whose vals2 value is exactly plus or minus
            // one, and 0 means none was found. arcPara_ifTrue stays true only while every vals2
            // string ends in a dot.
            int indexArcPara = 0;
            bool arcPara_ifTrue = true;

            // Runs when vals3 is null or holds three null entries. In the null case the first
            // shortcut has already looked at the same axes, but it needed a non-zero vals1 and
            // took the first match. This pass takes the last match and does not look at vals1.
            if ((vals3 == null) ||
                (vals3[1] == null && vals3[2] == null && vals3[3] == null))
            {
                indexArcPara = 0;
                i = 0;       //if arc parameters are kept for this case - it could mean that the direction is implied (check)

                arcPara_ifTrue = true;
                do
                {
                    i++;
                    // A vals2 string without a trailing dot ends the scan and rules out the
                    // shortcut, even if an axis has already been recorded.
                    if (vals2[i].Substring(vals2[i].Length - 1, 1) != ".")
                    {
                        arcPara_ifTrue = false;
                        break;
                    }
                    else if (Math.Abs(vals2_double[i]) == 1)
                    {
                        // Later matches overwrite earlier ones. With -1 at axis 1 and 1 at axis 3,
                        // axis 3 is used.
                        indexArcPara = i;
                    }
                } while (i < 3);

                // we have an easy case: .-0-.
                if (arcPara_ifTrue && indexArcPara > 0)
                {
                    Start.curItem_Global.viewType = Variables.viewType.top;
                    // Unlike the first shortcut, the sign of vals1 is kept and the result is
                    // rounded to six places. With indexArcPara 3 and vals1[3] = -25, relHeight
                    // becomes -2.5. A zero vals1 entry gives a height of 0 and still returns 3.
                    Start.curItem_Global.relHeight = Math.Round(0.1 * (vals1[indexArcPara]), 6);
                    return 3;
                }
            }

            // Slots 1 and 2 name the two axes around the middle one. vals2 is read at axes 1 and 3
            // and vals3 at axes 3 and 1, pairing each vals2 axis with the opposite vals3 axis.
            // Slot 0 is unused.
            int[] surroundingPos2 = new int[3]; surroundingPos2[1] = 1; surroundingPos2[2] = 3;
            int[] surroundingPos3 = new int[3]; surroundingPos3[1] = 3; surroundingPos3[2] = 1;

            if (inputViewType == Variables.viewType.left || inputViewType == Variables.viewType.right)
            {
                surroundingPos2[1] = 1; surroundingPos2[2] = 3;
                surroundingPos3[1] = 3; surroundingPos3[2] = 1;
            }

            // When all four paired values are exactly zero (vals2 at axes 1 and 3, vals3 at axes 3
            // and 1), the setup checks are skipped and the method returns 1 with the requested
            // view.
            bool checkSetups = true;

            //XYZZ + XZZY
            if (vals2_double[surroundingPos2[1]] == vals2_double[surroundingPos2[2]] &&
                vals2_double[surroundingPos2[1]] == 0 &&
                vals2_double[surroundingPos2[1]] == vals3_double[surroundingPos3[1]] &&
                vals2_double[surroundingPos2[2]] == vals3_double[surroundingPos3[2]]) //special case resultierende sachen
            {
                checkSetups = false;
            }

            if (checkSetups)
            {
                // A true answer from the setup check is only provisional, because nonTopIsRight
                // can still overturn it. A false answer from either one switches the item to top
                // and returns 2. The double arrays are shared by reference, so any tiny values
                // snapped to zero inside the checks are what nonTopIsRight then sees.
                bool nonTopRight = vals2Vals3WrongSetups(vals2, vals2_double, vals3, vals3_double, inputViewType);
                if (nonTopRight)
                {
                    nonTopRight = nonTopIsRight(vals2_double, vals3_double, surroundingPos2, surroundingPos3);
                }

                if (!nonTopRight)
                {
                    Start.curItem_Global.viewType = Variables.viewType.top;
                    aReturnVal = 2;
                }
            }

            // Gives 1 when the setup checks were skipped or both of them kept the requested view.
            return aReturnVal;
        }
        //Corrections_viewType - Validation - end

        private static bool nonTopIsRight(double[] vals2_double, double[] vals3_double, int[] surroundingPos2,
            int[] surroundingPos3)
        {
            // Returns false, meaning top fits better, in two situations and true otherwise. Both
            // compare the magnitudes of axes 1 to 3 of vals2_double and vals3_double.
            bool aReturnVal = true;

            // First situation: axis 3 is zero on both sides and axes 1 and 2 appear swapped
            // between the tabs, with all four values non-zero. Example: vals2 = (0.6, 0.8, 0) and
            // vals3 = (0.8, -0.6, 0) match |0.6| with |-0.6| and |0.8| with |0.8|, so false is
            // returned.
            if (vals2_double[3] == vals3_double[3] &&
                vals2_double[3] == 0.000 &&
                (comparingSimilarVals(Math.Abs(vals2_double[1]),
                                      Math.Abs(vals3_double[2]), 0.9999)) &&
                vals2_double[1] != 0.000 &&
                vals3_double[2] != 0.000 &&
                (comparingSimilarVals(Math.Abs(vals2_double[2]),
                                      Math.Abs(vals3_double[1]), 0.9999)) &&
                vals2_double[2] != 0.000 &&
                vals3_double[1] != 0.000)
            {
                return false;
            }

            // The second situation starts from one fractional value. surroundingsEqual takes the
            // surrounding vals2 axis whose value is non-zero and below 1 in magnitude: the first
            // axis keeps its sign, the second is stored as an absolute value. If both axes
            // qualify, it is reset to 0 and the test is skipped, so exactly one must qualify.
            double surroundingsEqual = 0.00;

            //check if the two surroundingAxis have the same values on the other tab
            //only if we are not mixed up elsewhere
            if (vals2_double[surroundingPos2[1]] != 0.000
                && Math.Abs(vals2_double[surroundingPos2[1]]) < 1)
            {
                surroundingsEqual = vals2_double[surroundingPos2[1]];
            }

            if (vals2_double[surroundingPos2[2]] != 0.000
                && Math.Abs(vals2_double[surroundingPos2[2]]) < 1)
            {
                if (surroundingsEqual == 0.000)
                {
                    surroundingsEqual = Math.Abs(vals2_double[surroundingPos2[2]]);
                }
                else
                {
                    surroundingsEqual = 0.000;
                }
            }

            if (surroundingsEqual != 0.000)
            {
                // Counts matches in vals3 by magnitude. The flag turns true on the first matching
                // axis and back to false on a second one, which also ends the loop, so it is true
                // only when exactly one vals3 axis carries the value.
                bool surroundingsEqual_Directions = false;
                int index = 0;
                //check other tab, if they have the same thing set but different directions,
                // which basically would mean the top view is the right one
                do
                {
                    index++;
                    if (Math.Abs(vals3_double[index]) == surroundingsEqual)
                    {
                        if (!surroundingsEqual_Directions)
                        {
                            surroundingsEqual_Directions = true;
                        }
                        else
                        {
                            surroundingsEqual_Directions = false;
                            break;
                        }
                    }
                } while (index < 3);

                // The last test also needs |vals2[3]| to equal the value, which, with the caller's
                // surroundingPos2, can only hold when axis 3 supplied it. Example: vals2 = (0, 1,
                // 0.5) and vals3 = (0.5, 0, 1) give surroundingsEqual 0.5 and a single match at
                // vals3[1]. Since 0.5 equals |0.5|, false is returned.
                if (surroundingsEqual_Directions && surroundingsEqual == Math.Abs(vals2_double[3]))
                {
                    aReturnVal = false;
                }
            }

            return aReturnVal;
        }

        /// <summary>
        /// Returns false when the parsed triples form a setup the requested view cannot have, and
        /// true otherwise. It first derives allDots, then hands off to the left/right or front/back
        /// table. Any other view, such as top, returns true and leaves the decision to
        /// nonTopIsRight.
        /// </summary>
        private static bool vals2Vals3WrongSetups(string[] vals2, double[] vals2_double, string[] vals3,
            double[] vals3_double, Variables.viewType curViewType)
        {
            bool aReturnVal = true;

            // allDots stays true only while every non-null entry of both triples ends in a dot and
            // parses to exactly 0 or 1, so a -1 clears it just as a missing dot does. If either
            // array is null the loop is skipped and allDots stays true.
            bool allDots = true;

            int i = 0;
            if (vals2 != null && vals3 != null)
            {
                do
                {
                    i++;
                    if (vals2[i] != null)
                    {
                        if (vals2[i].Substring(vals2[i].Length - 1, 1) != "." || (!(vals2_double[i] == 0) && (!(vals2_double[i] == 1))))
                        {
                            allDots = false;
                            break;
                        }
                    }
                    if (vals3[i] != null)
                    {
                        if (vals3[i].Substring(vals3[i].Length - 1, 1) != "." || (!(vals3_double[i] == 0) && (!(vals3_double[i] == 1))))
                        {
                            allDots = false;
                            break;
                        }
                    }
                } while (i < 3);
            }

            if (curViewType == Variables.viewType.left || curViewType == Variables.viewType.right)
            {
                aReturnVal = vals2Vals3WrongSetups_LEFT(vals2, vals2_double, vals3, vals3_double, allDots);
            }
            else if (curViewType == Variables.viewType.front || curViewType == Variables.viewType.back)
            {
                aReturnVal = vals2Vals3WrongSetups_FRONT(vals2, vals2_double, vals3, vals3_double, allDots);
            }
            return aReturnVal;
        }





        /// <summary>
        /// Front/back table: returns false for a fixed set of sign and value patterns, all with
        /// vals2 axes 1 and 3 at zero, and true for everything else. Signs are read from the first
        /// character of each string rather than from the doubles, because a negative zero compares
        /// equal to 0 as a double and only the text keeps its sign.
        /// </summary>
        private static bool vals2Vals3WrongSetups_FRONT(string[] vals2, double[] vals2_double, string[] vals3,
      double[] vals3_double, bool allDots)
        {
            bool aReturnVal = true;

            int aa = 0;

            // Snaps magnitudes under 0.00001 to exactly zero so the equality tests below can
            // match. This writes into the caller's arrays. At each axis only one of the two arrays
            // is snapped: a vals3 entry is cleared only when the vals2 entry at the same index was
            // not tiny.
            do
            {
                aa++;
                if (vals2_double[aa] > -0.00001 && vals2_double[aa] < 0.00001)
                {
                    vals2_double[aa] = 0;
                }
                else if (vals3_double[aa] > -0.00001 && vals3_double[aa] < 0.00001)
                {
                    vals3_double[aa] = 0;
                }

            } while (aa < 3);

            // With vals2 axes 1 and 3 at zero, vals2 axis 2 is the only axis that can be non-zero.
            // The vals3 side then splits into a value of exactly plus or minus one on axis 3
            // alone, or the same on axis 1 alone.
            if (vals2_double[1] == 0 && vals2_double[3] == 0)
            {
                if (vals3_double[1] == 0 && vals3_double[2] == 0)
                {
                    //x+, y+, y+ - y+ should be ok
                    if (vals3_double[3] == 1)
                    {
                        // Axis-3 value +1: the setup is rejected only when vals2[3] is written
                        // with a minus while vals2[2] and every vals3 string are not.
                        if (vals2[3].Substring(0, 1) == "-" && vals2[2].Substring(0, 1) != "-" && vals3[1].Substring(0, 1) != "-" && vals3[2].Substring(0, 1) != "-" && vals3[3].Substring(0, 1) != "-")
                        {
                            aReturnVal = false;
                        }
                    }
                    else if (vals3_double[3] == -1)
                    {
                        //x+, y-, z-
                        if (vals2[2].Substring(0, 1) == "-" && vals2[3].Substring(0, 1) != "-" && vals3[1].Substring(0, 1) != "-" && vals3[3].Substring(0, 1) == "-")
                        {
                            // Axis-3 value -1: the setup is rejected when vals2[2] and vals3[3]
                            // start with a minus and vals2[3] and vals3[1] do not.
                            if (vals3[2].Substring(0, 1) == "-")
                            {
                                if (vals2[1].Substring(0, 1) == "-")
                                {
                                    aReturnVal = false;
                                }
                                else
                                {
                                    aReturnVal = false;
                                }
                            }
                            else
                            {
                                aReturnVal = false;
                            }
                        }
                    }
                }
                else if (Math.Abs(vals3_double[1]) == 1 && vals3_double[2] == 0 && vals3_double[3] == 0)
                {
                    // Axis-1 value +1 splits on the sign of vals2[1]. With a minus there, vals2[3]
                    // must be positive, and either every other string is positive, or vals2[2] and
                    // vals3[2] are negative with vals3[1] and vals3[3] positive. Without a minus
                    // on vals2[1], rejection needs vals2[2] to be the only negative string.
                    if (vals3_double[1] == 1)
                    {
                        //x+, x+, x- or x+, x+, z+ - x+ should be right
                        if (vals2[1].Substring(0, 1) == "-")
                        {
                            if (vals2[3].Substring(0, 1) != "-")
                            {
                                if (vals2[2].Substring(0, 1) != "-" && vals3[1].Substring(0, 1) != "-" && vals3[2].Substring(0, 1) != "-" && vals3[3].Substring(0, 1) != "-")
                                {
                                    aReturnVal = false;
                                }
                                else if (vals2[1].Substring(0, 1) == "-" && vals2[2].Substring(0, 1) == "-" && vals3[1].Substring(0, 1) != "-" && vals3[2].Substring(0, 1) == "-" && vals3[3].Substring(0, 1) != "-")
                                {
                                    aReturnVal = false;
                                }
                            }
                        }
                        else if (vals2[2].Substring(0, 1) == "-" && vals2[3].Substring(0, 1) != "-" && vals2[1].Substring(0, 1) != "-" && vals3[1].Substring(0, 1) != "-" && vals3[2].Substring(0, 1) != "-" && vals3[3].Substring(0, 1) != "-")
                        {
                            aReturnVal = false;
                        }
                    }
                    else
                    {
                        // Axis-1 value -1 has three sign groups, tested in order. If all three
                        // vals2 strings are negative, vals3[2] and vals3[3] must be positive.
                        // Otherwise a negative vals2[3] needs the rest of vals2 and vals3[2] and
                        // vals3[3] positive. Otherwise vals2[1], vals3[1] and vals3[2] must be the
                        // only negative strings.
                        if (vals2[2].Substring(0, 1) == "-" && vals2[3].Substring(0, 1) == "-" && vals2[1].Substring(0, 1) == "-")
                        {
                            if (vals3[2].Substring(0, 1) != "-" && vals3[3].Substring(0, 1) != "-")
                            {
                                aReturnVal = false;
                            }
                        }
                        else if (vals2[3].Substring(0, 1) == "-")
                        {
                            if (vals2[1].Substring(0, 1) != "-" && vals2[2].Substring(0, 1) != "-" && vals3[2].Substring(0, 1) != "-" && vals3[3].Substring(0, 1) != "-")
                            {
                                aReturnVal = false;
                            }
                        }
                        else
                        {
                            if (vals2[1].Substring(0, 1) == "-" && vals2[2].Substring(0, 1) != "-" && vals2[3].Substring(0, 1) != "-" && vals3[1].Substring(0, 1) == "-" && vals3[2].Substring(0, 1) == "-" && vals3[3].Substring(0, 1) != "-")
                            {
                                aReturnVal = false;
                            }
                        }
                    }
                }
            }

            return aReturnVal;
        }

        /// <summary>
        /// Left/right table: every rejecting pattern needs vals2 axes 2 and 3 at exactly zero, and
        /// all other setups return true. Unlike the front table, it compares the doubles without
        /// first snapping tiny values. allDots is consulted in one case only.
        /// </summary>
        private static bool vals2Vals3WrongSetups_LEFT(string[] vals2, double[] vals2_double, string[] vals3,
            double[] vals3_double, bool allDots)
        {
            bool aReturnVal = true;

            if (vals2_double[2] == 0 && vals2_double[3] == 0)
            {
                //x+, y+, y- - should be ok
                if (vals2_double[1] == 1)
                {
                    // vals2 at +1 on axis 1 with vals3 at plus or minus one on axis 2 alone is
                    // rejected unless allDots is true. When vals3[2] is a non-null string, a value
                    // of -1 there clears allDots, so that variant is always rejected.
                    if (vals3_double[1] == 0 && Math.Abs(vals3_double[2]) == 1 &&
                        vals3_double[3] == 0)
                    {
                        if (!allDots)
                        {
                            aReturnVal = false;
                        }
                    }
                    //x+, y+, z-- - should be false
                    else if (vals3_double[1] == 0 && vals3_double[2] == 0 &&
                             vals3_double[3] == -1
                             && vals2[2].Substring(0, 1) == "-" &&
                             vals2[3].Substring(0, 1) != "-")
                    {
                        // Same vals2, but vals3 at -1 on axis 3 alone: rejected when vals2[2]'s
                        // text carries a minus and vals2[3]'s does not. Both of those values are
                        // zero here, so only the strings can tell them apart.
                        aReturnVal = false;
                    }
                }
                //x+, y-, z+ - z- should be right
                else if (vals3_double[1] == 0 && vals3_double[2] == 0 &&
                         vals3_double[3] == 1)
                {
                    // vals2 axis 1 is not +1 here and vals3 is +1 on axis 3 alone. The setup is
                    // rejected when vals2[1]'s text is negative and vals2[2] and vals2[3] are not.
                    if (vals2[1].Substring(0, 1) == "-")
                    {
                        if (vals2[2].Substring(0, 1) != "-")
                        {
                            if (vals2[3].Substring(0, 1) != "-")
                            {
                                aReturnVal = false;
                            }
                        }
                    }
                }
                //x-, z-, y- - should be right
                else if (vals3_double[1] == 0 && vals3_double[3] == 0
                         && vals3[2].Substring(0, 1) != "-" &&
                         vals2[2].Substring(0, 1) != "-" && vals2[3].Substring(0, 1) != "-" &&
                         vals3[1].Substring(0, 1) != "-" &&
                         vals3[2].Substring(0, 1) != "-" &&
                         vals3[3].Substring(0, 1) != "-")
                {
                    // The last pattern needs vals3 axes 1 and 3 at zero, and no minus on vals2[2],
                    // vals2[3] or any vals3 string. vals2[1] can be anything other than exactly 1,
                    // and vals3[2] can hold any non-negative value.
                    aReturnVal = false;
                }
            }

            return aReturnVal;
        }

        //Bogenfunktionen
        public static double[] arcAngles_CORRECTIONS2(double[] tempResults, double[,] firstCoords_WHOLE, double[,] lastCoords_WHOLE,
                                                      double[] circleCoords,
                                                      bool goAheadNoMatterWhat, Variables.viewType curViewType)
        {

            // Returns a four-slot vector. Slot 1 is the start angle copied from tempResults, slot
            // 2 is the sweep, replaced when a correction is found, and slot 3 is a code 1 or 2 set
            // only for straight vertical or horizontal neighbours, otherwise 0. In each coordinate
            // matrix, rows 1 and 2 are two points whose difference gives the neighbour's heading,
            // with x in column 1 and y in column 2. circleCoords holds centre x, centre y and
            // radius. Both matrices are written to, so callers see the replaced row-2 points.
            double[] resultsFinished = new double[4];
            resultsFinished[1] = tempResults[1];
            resultsFinished[2] = tempResults[2];

            // correctThis stays 0 until a rule stores Arcs.inversing_clockwise of the sweep or the
            // result of dealingWithConvergDivergCases. ifTrueButIncreased takes 1 or 2 only in the
            // straight-neighbour cases below.
            double correctThis = 0;
            int ifTrueButIncreased = 0;

            // Slots 1 and 2 record whether the first or the last neighbour was rebuilt from an
            // arc; slot 0 is unused. Only dealingWithConvergDivergCases receives this array.
            bool[] wichMatChanged = new bool[3];

            //information about surrounding lines at begin/end
            if (firstCoords_WHOLE[2, 0] == -1111)
            {
                // A marker of -1111 in column 0 of row 2 sends the first neighbour through
                // arcToStraight. Row 2 supplies centre x, centre y and radius, the arc's start
                // angle becomes the neighbour's start, and the sweep is fixed at 90. Row 2's x and
                // y are then overwritten with one of the returned candidate points. The marker
                // itself is kept, and the later checks rely on it.
                wichMatChanged[1] = true;

                double[] oneEdge = new double[6];
                oneEdge[1] = firstCoords_WHOLE[2, 1];
                oneEdge[2] = firstCoords_WHOLE[2, 2];
                oneEdge[3] = firstCoords_WHOLE[2, 3];
                oneEdge[4] = tempResults[1];
                oneEdge[5] = 90;

                double[] circleValues = new double[6];
                circleValues[1] = circleCoords[1];
                circleValues[2] = circleCoords[2];
                circleValues[3] = circleCoords[3];
                circleValues[4] = tempResults[1];
                circleValues[5] = tempResults[2];

                // Rows 2 and 4 of positions are the two candidates, and x and y here are just
                // those row numbers. Row 2 is taken first.
                double[,] positions = arcToStraight(oneEdge, circleValues);
                int x = 2;
                int y = 4;

                firstCoords_WHOLE[2, 1] = positions[x, 1];
                firstCoords_WHOLE[2, 2] = positions[x, 2];

                // The candidate is replaced by row 4 when it lands on row 1 (both coordinates
                // similar at 0.8) and row 4 differs from row 1 in both x and y.
                if (comparingSimilarVals(firstCoords_WHOLE[1, 1], firstCoords_WHOLE[2, 1], 0.8) &&
                    comparingSimilarVals(firstCoords_WHOLE[1, 2], firstCoords_WHOLE[2, 2], 0.8))
                {
                    if (!comparingSimilarVals(firstCoords_WHOLE[1, 1], positions[y, 1], 0.8) &&
                        !comparingSimilarVals(firstCoords_WHOLE[1, 2], positions[y, 2], 0.8))
                    {
                        firstCoords_WHOLE[2, 1] = positions[y, 1];
                        firstCoords_WHOLE[2, 2] = positions[y, 2];
                    }
                }
                else
                {
                    // Otherwise, when the candidate's x and y are similar to each other, row 4 is
                    // taken if its y is not similar to the candidate's x. This test compares
                    // across axes, x against y.
                    if (comparingSimilarVals(firstCoords_WHOLE[2, 1], firstCoords_WHOLE[2, 2], 0.9))
                    {
                        if (!comparingSimilarVals(firstCoords_WHOLE[2, 1], positions[y, 2], 0.9))
                        {
                            firstCoords_WHOLE[2, 1] = positions[y, 1];
                            firstCoords_WHOLE[2, 2] = positions[y, 2];
                        }
                    }
                    else
                    {
                        //precheck for mirror case x-
                        double circleBox1 = circleCoords[2] + circleCoords[3] * Math.Sin((tempResults[1] * Math.PI) / 180);
                        // circleBox1 and circleBox2 are the y values of the arc's start and end
                        // points: centre y plus radius times the sine of the start and end angles.
                        // Example: centre y 0, radius 10, start 200 and sweep 100 give about -3.42
                        // and -8.66, both below zero. A candidate with positive y is then swapped
                        // for row 4, provided comparingSimilarVals does not judge the two values
                        // similar at 0.9.
                        double circleBox2 = circleCoords[2] + circleCoords[3] * Math.Sin(((tempResults[1] + tempResults[2]) * Math.PI) / 180);

                        //next, is one of the these points downwards?
                        if (firstCoords_WHOLE[2, 2] > 0 && circleBox1 < 0 && circleBox2 < 0 && !comparingSimilarVals(circleBox1, circleBox2, 0.9))
                        {
                            firstCoords_WHOLE[2, 1] = positions[y, 1];
                            firstCoords_WHOLE[2, 2] = positions[y, 2];
                        }
                        else if (firstCoords_WHOLE[2, 2] < 0 && circleBox1 > 0 && circleBox2 > 0 && !comparingSimilarVals(circleBox1, circleBox2, 0.9))
                        {
                            firstCoords_WHOLE[2, 1] = positions[y, 1];
                            firstCoords_WHOLE[2, 2] = positions[y, 2];
                        }
                    }
                }
            }

            //lastCoords
            if (lastCoords_WHOLE[2, 0] == -1111)
            {
                // The last neighbour goes through the same procedure, with two differences: its
                // start angle is the arc's end angle, start plus sweep, and its sweep is 45 rather
                // than 90.
                wichMatChanged[2] = true;

                double[] oneEdge = new double[6];
                oneEdge[1] = lastCoords_WHOLE[2, 1];
                oneEdge[2] = lastCoords_WHOLE[2, 2];
                oneEdge[3] = lastCoords_WHOLE[2, 3];

                // Folds the end angle back by at most one turn. Example: start 300 with sweep 100
                // gives 400, stored as 40, and start 20 with sweep -50 gives -30, stored as 330.
                // Exactly 360 is kept, and values more than one turn out stay outside 0 to 360.
                double angleStartPosPlus90 = tempResults[1] + tempResults[2];

                if (angleStartPosPlus90 < 0)
                {
                    angleStartPosPlus90 += 360;
                }

                if (angleStartPosPlus90 > 360)
                {
                    angleStartPosPlus90 -= 360;
                }

                oneEdge[4] = angleStartPosPlus90;
                oneEdge[5] = 45;

                double[] circleValues = new double[6];
                circleValues[1] = circleCoords[1];
                circleValues[2] = circleCoords[2];
                circleValues[3] = circleCoords[3];
                circleValues[4] = tempResults[1];
                circleValues[5] = tempResults[2];

                // The candidate selection that follows uses the same rules and tolerances as for
                // the first neighbour.
                double[,] positions = arcToStraight(oneEdge, circleValues);
                int x = 2;
                int y = 4;

                lastCoords_WHOLE[2, 1] = positions[x, 1];
                lastCoords_WHOLE[2, 2] = positions[x, 2];

                if (comparingSimilarVals(lastCoords_WHOLE[1, 1], lastCoords_WHOLE[2, 1], 0.8) &&
                    comparingSimilarVals(lastCoords_WHOLE[1, 2], lastCoords_WHOLE[2, 2], 0.8))
                {
                    if (!comparingSimilarVals(lastCoords_WHOLE[1, 1], positions[y, 1], 0.8) &&
                        !comparingSimilarVals(lastCoords_WHOLE[1, 2], positions[y, 2], 0.8))
                    {
                        lastCoords_WHOLE[2, 1] = positions[y, 1];
                        lastCoords_WHOLE[2, 2] = positions[y, 2];
                    }
                }
                else
                {
                    if (comparingSimilarVals(lastCoords_WHOLE[2, 1], lastCoords_WHOLE[2, 2], 0.9))
                    {
                        if (!comparingSimilarVals(lastCoords_WHOLE[2, 1], positions[y, 2], 0.9))
                        {
                            lastCoords_WHOLE[2, 1] = positions[y, 1];
                            lastCoords_WHOLE[2, 2] = positions[y, 2];
                        }
                    }
                    else
                    {
                        //precheck for mirror case x-
                        double circleBox1 = circleCoords[2] + circleCoords[3] * Math.Sin((tempResults[1] * Math.PI) / 180);
                        double circleBox2 = circleCoords[2] + circleCoords[3] * Math.Sin(((tempResults[1] + tempResults[2]) * Math.PI) / 180);

                        //next, is one of the these points downwards?
                        if (lastCoords_WHOLE[2, 2] > 0 && circleBox1 < 0 && circleBox2 < 0 && !comparingSimilarVals(circleBox1, circleBox2, 0.9))
                        {
                            lastCoords_WHOLE[2, 1] = positions[y, 1];
                            lastCoords_WHOLE[2, 2] = positions[y, 2];
                        }
                        else if (lastCoords_WHOLE[2, 2] < 0 && circleBox1 > 0 && circleBox2 > 0 && !comparingSimilarVals(circleBox1, circleBox2, 0.9))
                        {
                            lastCoords_WHOLE[2, 1] = positions[y, 1];
                            lastCoords_WHOLE[2, 2] = positions[y, 2];
                        }
                    }
                }
            }

            //beides schon überschrieben, also abfragen
            if (firstCoords_WHOLE[2, 0] == -1111 && lastCoords_WHOLE[2, 0] == -1111)
            {
                // When both neighbours were rebuilt from arcs and each candidate sits on row 1,
                // the result is returned unchanged. The two tests mirror each other, one neighbour
                // at 0.9 and the other at 0.8. These early returns also skip the back/left step at
                // the end and leave slot 3 at 0.
                if (comparingSimilarVals(firstCoords_WHOLE[1, 1], firstCoords_WHOLE[2, 1], 0.9) &&
                    comparingSimilarVals(firstCoords_WHOLE[1, 2], firstCoords_WHOLE[2, 2], 0.9) &&
                    comparingSimilarVals(lastCoords_WHOLE[1, 1], lastCoords_WHOLE[2, 1], 0.8) &&
                    comparingSimilarVals(lastCoords_WHOLE[1, 2], lastCoords_WHOLE[2, 2], 0.8))
                {
                    return resultsFinished;
                }
                if (comparingSimilarVals(firstCoords_WHOLE[1, 1], firstCoords_WHOLE[2, 1], 0.8) &&
                    comparingSimilarVals(firstCoords_WHOLE[1, 2], firstCoords_WHOLE[2, 2], 0.8) &&
                    comparingSimilarVals(lastCoords_WHOLE[1, 1], lastCoords_WHOLE[2, 1], 0.9) &&
                    comparingSimilarVals(lastCoords_WHOLE[1, 2], lastCoords_WHOLE[2, 2], 0.9))
                {
                    return resultsFinished;
                }
            }

            // Orders each coordinate pair as larger and smaller, so that the relative differences
            // below are measured against the larger value. A larger value of 0 cannot be divided
            // by, so there the plain difference is taken, as comparingSimilarVals does for 0.
            double firstCoords_WHOLEDouble1_First = firstCoords_WHOLE[1, 1];
            double firstCoords_WHOLEDouble1_Second = firstCoords_WHOLE[2, 1];

            //get highest val
            if (firstCoords_WHOLE[2, 1] > firstCoords_WHOLE[1, 1])
            {
                firstCoords_WHOLEDouble1_First = firstCoords_WHOLE[2, 1];
                firstCoords_WHOLEDouble1_Second = firstCoords_WHOLE[1, 1];
            }

            double firstCoords_WHOLEDouble2_First = firstCoords_WHOLE[1, 2];
            double firstCoords_WHOLEDouble2_Second = firstCoords_WHOLE[2, 2];

            if (firstCoords_WHOLE[2, 2] > firstCoords_WHOLE[1, 2])
            {
                firstCoords_WHOLEDouble2_First = firstCoords_WHOLE[2, 2];
                firstCoords_WHOLEDouble2_Second = firstCoords_WHOLE[1, 2];
            }

            double lastCoords_WHOLEDouble1_First = lastCoords_WHOLE[1, 1];
            double lastCoords_WHOLEDouble1_Second = lastCoords_WHOLE[2, 1];
            //get highest val
            if (lastCoords_WHOLE[2, 1] > lastCoords_WHOLE[1, 1])
            {
                lastCoords_WHOLEDouble1_First = lastCoords_WHOLE[2, 1];
                lastCoords_WHOLEDouble1_Second = lastCoords_WHOLE[1, 1];
            }

            double lastCoords_WHOLEDouble2_First = lastCoords_WHOLE[1, 2];
            double lastCoords_WHOLEDouble2_Second = lastCoords_WHOLE[2, 2];
            if (lastCoords_WHOLE[2, 2] > lastCoords_WHOLE[1, 2])
            {
                lastCoords_WHOLEDouble2_First = lastCoords_WHOLE[2, 2];
                lastCoords_WHOLEDouble2_Second = lastCoords_WHOLE[1, 2];
            }

            //generelle abfrage..dh überprüfung machen
            //first_items
            double firstDifference = Math.Abs(((firstCoords_WHOLEDouble1_First) - (firstCoords_WHOLEDouble1_Second)) /
                                              (firstCoords_WHOLEDouble1_First == 0 ? 1 : firstCoords_WHOLEDouble1_First));
            double firstDifference2 = Math.Abs(((firstCoords_WHOLEDouble2_First) - (firstCoords_WHOLEDouble2_Second)) /
                                               (firstCoords_WHOLEDouble2_First == 0 ? 1 : firstCoords_WHOLEDouble2_First));

            // Each neighbour's spread is the mean of the relative x and y gaps between rows 1 and
            // 2. Example: first rows at (10, 5) and (8, 5) give 0.2 and 0, so 0.1. Last rows at
            // (4, 0) and (2, 0) give 0.5 and, with the zero divisor replaced by 1, 0, so 0.25.
            double firstDifference_END = (firstDifference + firstDifference2) / 2;

            //last_items
            double secondDifference = Math.Abs(((lastCoords_WHOLEDouble1_First) - (lastCoords_WHOLEDouble1_Second)) /
                                              (lastCoords_WHOLEDouble1_First == 0 ? 1 : lastCoords_WHOLEDouble1_First));
            double secondDifference2 = Math.Abs(((lastCoords_WHOLEDouble2_First) - (lastCoords_WHOLEDouble2_Second)) /
                                               (lastCoords_WHOLEDouble2_First == 0 ? 1 : lastCoords_WHOLEDouble2_First));

            double secondDifference_END = (secondDifference + secondDifference2) / 2;

            bool pushIt = true;

            if (firstDifference_END == 0 || secondDifference_END == 0)
            {
                pushIt = false;
            }
            else
            {
                // pushIt asks whether the two spreads are alike enough to go on. With spreads of
                // 0.1 and 0.25, the relative gap is (0.25 - 0.1) / 0.25 = 0.6, below 0.9, so
                // pushIt is true. Spreads of 0.01 and 0.5 give 0.98 and stop it, and so does a
                // spread of exactly zero on either side.
                double checkDifference = (secondDifference_END - firstDifference_END) / secondDifference_END;

                if (firstDifference_END > secondDifference_END)
                {
                    checkDifference = (firstDifference_END - secondDifference_END) / firstDifference_END;
                }

                if (checkDifference >= 0.9)
                {
                    pushIt = false;
                }
                else
                {
                    pushIt = true;
                }
            }

            //eigentlich zur generellen abfrage checkt er hier allerdings , ob bei konstanten werten einfach nur swithcbar..
            if (pushIt == false)
            {
                // A stop is overridden when each neighbour has at least one coordinate with no
                // gap, that is, an axis-aligned or degenerate segment at both ends.
                if (firstDifference == 0 || firstDifference2 == 0)
                {
                    if ((secondDifference == 0 || secondDifference2 == 0))
                    {
                        pushIt = true;
                    }
                }
            }

            // A sweep of 250 degrees or more in either direction always proceeds.
            if (pushIt == false && Math.Abs(tempResults[2]) >= 250)
            {
                pushIt = true;
            }

            // goAheadNoMatterWhat forces the case table even when pushIt is false. Otherwise the
            // else at the end of this block returns the result unchanged.
            if (pushIt == true || goAheadNoMatterWhat)
            {
                // All four points share one x, so both neighbours lie on one vertical line. Only
                // the slot-3 code is set, and the sweep is not corrected in this case. The code is
                // 1 for a first y below the last y with a positive sweep, or above it with a
                // negative one, 2 for the other two pairings, and 0 for a zero sweep. Example:
                // first y 0, last y 10 and sweep 90 give 1.
                if (firstCoords_WHOLE[1, 1] == lastCoords_WHOLE[1, 1] &&
                    firstCoords_WHOLE[1, 1] == firstCoords_WHOLE[2, 1] &&
                    firstCoords_WHOLE[2, 1] == lastCoords_WHOLE[2, 1])
                {
                    if (firstCoords_WHOLE[1, 2] < lastCoords_WHOLE[1, 2])
                    {
                        if (tempResults[2] > 0)
                        {
                            ifTrueButIncreased = 1;
                        }
                        else if (tempResults[2] < 0)
                        {
                            ifTrueButIncreased = 2;
                        }
                    }
                    else
                    {
                        if (tempResults[2] > 0)
                        {
                            ifTrueButIncreased = 2;
                        }
                        else if (tempResults[2] < 0)
                        {
                            ifTrueButIncreased = 1;
                        }
                    }
                }
                else if (firstCoords_WHOLE[1, 2] == lastCoords_WHOLE[1, 2] &&
                         firstCoords_WHOLE[1, 2] == firstCoords_WHOLE[2, 2] &&
                         firstCoords_WHOLE[2, 2] == lastCoords_WHOLE[2, 2])
                {
                    // Shared y uses the same coding, with the x order deciding: a first x left of
                    // the last x with a positive sweep gives 1.
                    if (firstCoords_WHOLE[1, 1] < lastCoords_WHOLE[1, 1])
                    {
                        if (tempResults[2] > 0)
                        {
                            ifTrueButIncreased = 1;
                        }
                        else if (tempResults[2] < 0)
                        {
                            ifTrueButIncreased = 2;
                        }
                    }
                    else
                    {
                        if (tempResults[2] > 0)
                        {
                            ifTrueButIncreased = 2;
                        }
                        else if (tempResults[2] < 0)
                        {
                            ifTrueButIncreased = 1;
                        }
                    }
                }
                else if (Math.Round(firstCoords_WHOLE[1, 2], 3) == Math.Round(circleCoords[2], 3) &&
                         Math.Round(lastCoords_WHOLE[1, 2], 3) == Math.Round(circleCoords[2], 3))
                {
                    // Both arc points are level with the centre's y to three decimals. The side of
                    // the centre the first neighbour leaves on, below or above, together with
                    // which arc point lies left of the centre, fixes the required sweep sign. A
                    // sweep of the other sign is inverted.
                    if (firstCoords_WHOLE[2, 2] < circleCoords[2])
                    {
                        if (firstCoords_WHOLE[1, 1] < circleCoords[1] && lastCoords_WHOLE[1, 1] > circleCoords[1])
                        {
                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (firstCoords_WHOLE[1, 1] > circleCoords[1] && lastCoords_WHOLE[1, 1] < circleCoords[1])
                        {
                            if (tempResults[2] < 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                    }
                    else if (firstCoords_WHOLE[2, 2] > circleCoords[2])
                    {
                        if (firstCoords_WHOLE[1, 1] < circleCoords[1] && lastCoords_WHOLE[1, 1] > circleCoords[1])
                        {
                            if (tempResults[2] < 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (firstCoords_WHOLE[1, 1] > circleCoords[1] && lastCoords_WHOLE[1, 1] < circleCoords[1])
                        {
                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                    }
                }
                else if (firstCoords_WHOLE[1, 2] > circleCoords[2] && lastCoords_WHOLE[1, 2] < circleCoords[2])
                {

                    // First arc point above the centre and the last one below it. The sub-cases go
                    // by the first point's x relative to the centre and by whether both neighbours
                    // head the same x direction from their arc points. Same-direction neighbours
                    // are checked with linesAreParallel, and non-parallel ones go to
                    // dealingWithConvergDivergCases, whose value is taken as the correction as is.
                    if (firstCoords_WHOLE[1, 1] < circleCoords[1])
                    {
                        if (firstCoords_WHOLE[2, 1] > firstCoords_WHOLE[1, 1] &&
                            lastCoords_WHOLE[2, 1] > lastCoords_WHOLE[1, 1])
                        {
                            if (tempResults[2] < 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (firstCoords_WHOLE[2, 1] < firstCoords_WHOLE[1, 1] &&
                                 lastCoords_WHOLE[2, 1] < lastCoords_WHOLE[1, 1])
                        {
                            if (linesAreParallel(firstCoords_WHOLE, lastCoords_WHOLE, false))
                            {
                                if (tempResults[2] > 0)
                                {
                                    correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                correctThis = dealingWithConvergDivergCases(firstCoords_WHOLE, lastCoords_WHOLE,
                                                                            circleCoords,
                                                                            tempResults, wichMatChanged);
                            }
                        }
                    }
                    else if (firstCoords_WHOLE[1, 1] > circleCoords[1])
                    {
                        if (firstCoords_WHOLE[2, 1] > firstCoords_WHOLE[1, 1] &&
                            lastCoords_WHOLE[2, 1] > lastCoords_WHOLE[1, 1])
                        {
                            if (linesAreParallel(firstCoords_WHOLE, lastCoords_WHOLE, false))
                            {
                                if (tempResults[2] < 0)
                                {
                                    correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                correctThis = dealingWithConvergDivergCases(firstCoords_WHOLE, lastCoords_WHOLE,
                                                                            circleCoords,
                                                                            tempResults, wichMatChanged);
                            }
                        }
                        else if (firstCoords_WHOLE[2, 1] < firstCoords_WHOLE[1, 1] &&
                                 lastCoords_WHOLE[2, 1] < lastCoords_WHOLE[1, 1])
                        {
                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else
                        {
                            //izvadanje
                            //now check x-range of circle (which need to be in x-range of beginning and end)
                            bool convergDivergIsOut = false;

                            // Mixed headings with the first point right of the centre. When the
                            // centre's x lies between the two arc points, the first neighbour's
                            // slope decides. convergDivergIsOut records that one of the position
                            // tests claimed the case, so the fallback below runs only when none
                            // did.
                            if ((firstCoords_WHOLE[1, 1] >= circleCoords[1] && circleCoords[1] >= lastCoords_WHOLE[1, 1])
                                ||
                                (firstCoords_WHOLE[1, 1] <= circleCoords[1] &&
                                 circleCoords[1] <= lastCoords_WHOLE[1, 1]))
                            {
                                convergDivergIsOut = true;
                                //first get tangent trenchancy
                                double deltaX = Math.Abs(firstCoords_WHOLE[1, 1] - firstCoords_WHOLE[2, 1]);
                                //estimate starting coordinate for second line for straight edges
                                double deltaY = Math.Abs(firstCoords_WHOLE[1, 2] - firstCoords_WHOLE[2, 2]);
                                if (deltaX > 0 & deltaY > 0)
                                {
                                    // angle2 is the first neighbour's slope in degrees from the
                                    // horizontal. When the last point lies left of the centre, its
                                    // complement is used instead. Example: deltaX 1 and deltaY 2
                                    // give atan 2, about 63.4, which exceeds 60; the complement,
                                    // 26.6, does not.
                                    double angle2 = Math.Atan(deltaY / deltaX) * 180 / Math.PI;
                                    if (firstCoords_WHOLE[1, 1] > circleCoords[1] && circleCoords[1] >
                                               lastCoords_WHOLE[1, 1])
                                    {
                                        angle2 = 90 - angle2;
                                    }

                                    bool correctAll = false;
                                    if (angle2 > 60)
                                    {
                                        correctAll = true;
                                    }
                                    else
                                    {
                                        // Below 60 degrees the slope still counts when both
                                        // neighbours were rebuilt from arcs and
                                        // comparingSimilarVals judges the angle similar to 60 at
                                        // 0.7.
                                        if (firstCoords_WHOLE[2, 0] == -1111 && lastCoords_WHOLE[2, 0] == -1111 &&
                                            comparingSimilarVals(angle2, 60, 0.7))
                                        {
                                            correctAll = true;
                                        }
                                    }

                                    if (correctAll)
                                    {
                                        // With the slope steep enough, a first neighbour heading
                                        // right needs a sweep that is not positive, and one
                                        // heading left needs a sweep that is not negative. The
                                        // other sign is inverted.
                                        if (firstCoords_WHOLE[2, 1] > firstCoords_WHOLE[1, 1])
                                        {
                                            if (tempResults[2] > 0)
                                            {
                                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                            }
                                        }
                                        else if (firstCoords_WHOLE[2, 1] < firstCoords_WHOLE[1, 1])
                                        {
                                            if (tempResults[2] < 0)
                                            {
                                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (circleCoords[1] < firstCoords_WHOLE[1, 1] &&
                                     circleCoords[1] < lastCoords_WHOLE[1, 1])
                            {
                                //2 special cases: may be indeed in a straight line
                                if (firstCoords_WHOLE[1, 1] < firstCoords_WHOLE[2, 1] &&
                                    lastCoords_WHOLE[1, 1] < lastCoords_WHOLE[2, 1])
                                {
                                    // Centre left of both arc points: both neighbours heading
                                    // right, or both heading left, claim the case. The y order of
                                    // the arc points then fixes the sweep sign, and the two
                                    // headings give opposite signs.
                                    convergDivergIsOut = true;

                                    if (firstCoords_WHOLE[1, 2] > lastCoords_WHOLE[1, 2])
                                    {
                                        if (tempResults[2] < 0)
                                        {
                                            correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                        }
                                    }
                                    else if (firstCoords_WHOLE[1, 2] < lastCoords_WHOLE[1, 2])
                                    {
                                        if (tempResults[2] > 0)
                                        {
                                            correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                        }
                                    }
                                }
                                else if (firstCoords_WHOLE[1, 1] > firstCoords_WHOLE[2, 1] && lastCoords_WHOLE[1, 1] > lastCoords_WHOLE[2, 1])
                                {
                                    convergDivergIsOut = true;

                                    if (firstCoords_WHOLE[1, 2] > lastCoords_WHOLE[1, 2])
                                    {
                                        if (tempResults[2] > 0)
                                        {
                                            correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                        }
                                    }
                                    else if (firstCoords_WHOLE[1, 2] < lastCoords_WHOLE[1, 2])
                                    {
                                        if (tempResults[2] < 0)
                                        {
                                            correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                        }
                                    }
                                }
                            }
                            else if (circleCoords[1] > firstCoords_WHOLE[1, 1] && circleCoords[1] > lastCoords_WHOLE[1, 1])
                            {
                                // Centre right of both arc points: only the first neighbour's
                                // heading is tested, and the sign rules are the reverse of the
                                // centre-left case.
                                if (firstCoords_WHOLE[1, 1] < firstCoords_WHOLE[2, 1])
                                {
                                    convergDivergIsOut = true;

                                    if (firstCoords_WHOLE[1, 2] > lastCoords_WHOLE[1, 2])
                                    {
                                        if (tempResults[2] > 0)
                                        {
                                            correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                        }
                                    }
                                    else if (firstCoords_WHOLE[1, 2] < lastCoords_WHOLE[1, 2])
                                    {
                                        if (tempResults[2] < 0)
                                        {
                                            correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                        }
                                    }
                                }
                                else if (firstCoords_WHOLE[1, 1] > firstCoords_WHOLE[2, 1])
                                {
                                    convergDivergIsOut = true;

                                    if (firstCoords_WHOLE[1, 2] > lastCoords_WHOLE[1, 2])
                                    {
                                        if (tempResults[2] < 0)
                                        {
                                            correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                        }
                                    }
                                    else if (firstCoords_WHOLE[1, 2] < lastCoords_WHOLE[1, 2])
                                    {
                                        if (tempResults[2] > 0)
                                        {
                                            correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                        }
                                    }
                                }
                            }

                            //wenn noch nicht geschehen
                            if (!convergDivergIsOut)
                            {
                                //first get tangent trenchancy
                                double deltaX = Math.Abs(firstCoords_WHOLE[1, 1] - firstCoords_WHOLE[2, 1]);
                                //estimate starting coordinate for second line for straight edges
                                double deltaY = Math.Abs(firstCoords_WHOLE[1, 2] - firstCoords_WHOLE[2, 2]);
                                // Fallback when no position test claimed the case. It is the same
                                // slope test as above, without the near-60 allowance for rebuilt
                                // arcs.
                                if (deltaX > 0 & deltaY > 0)
                                {
                                    double angle2 = Math.Atan(deltaY / deltaX) * 180 / Math.PI;
                                    if (firstCoords_WHOLE[1, 1] > circleCoords[1] && circleCoords[1] >
                                               lastCoords_WHOLE[1, 1])
                                    {
                                        angle2 = 90 - angle2;
                                    }

                                    if (angle2 > 60)
                                    {
                                        if (firstCoords_WHOLE[2, 1] > firstCoords_WHOLE[1, 1])
                                        {
                                            if (tempResults[2] > 0)
                                            {
                                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                            }
                                        }
                                        else if (firstCoords_WHOLE[2, 1] < firstCoords_WHOLE[1, 1])
                                        {
                                            if (tempResults[2] < 0)
                                            {
                                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (firstCoords_WHOLE[1, 1] == circleCoords[1])
                    {
                        // First arc point exactly on the centre's x. Same-direction neighbours
                        // decide directly, with no parallel test: heading right keeps only a
                        // positive sweep and heading left only a negative one.
                        if (firstCoords_WHOLE[2, 1] > firstCoords_WHOLE[1, 1] &&
                            lastCoords_WHOLE[2, 1] > lastCoords_WHOLE[1, 1])
                        {
                            if (tempResults[2] < 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (firstCoords_WHOLE[2, 1] < firstCoords_WHOLE[1, 1] &&
                                 lastCoords_WHOLE[2, 1] < lastCoords_WHOLE[1, 1])
                        {
                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else
                        {
                            if ((firstCoords_WHOLE[1, 1] >= circleCoords[1] && circleCoords[1] >= lastCoords_WHOLE[1, 1])
                                ||
                                (firstCoords_WHOLE[1, 1] <= circleCoords[1] &&
                                 circleCoords[1] <= lastCoords_WHOLE[1, 1]))
                            {
                                //first get tangent trenchancy
                                double deltaX = Math.Abs(firstCoords_WHOLE[1, 1] - firstCoords_WHOLE[2, 1]);
                                //estimate starting coordinate for second line for straight edges
                                double deltaY = Math.Abs(firstCoords_WHOLE[1, 2] - firstCoords_WHOLE[2, 2]);

                                if (deltaX > 0 & deltaY > 0)
                                {
                                    double angle2 = Math.Atan(deltaY / deltaX) * 180 / Math.PI;
                                    if (firstCoords_WHOLE[1, 1] > circleCoords[1] && circleCoords[1] >
                                               lastCoords_WHOLE[1, 1])
                                    {
                                        angle2 = 90 - angle2;
                                    }

                                    if (angle2 > 60)
                                    {
                                        // The first branch tests "<" and the second tests ">".
                                        if (firstCoords_WHOLE[2, 1] < firstCoords_WHOLE[1, 1])
                                        {
                                            if (tempResults[2] < 0)
                                            {
                                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                            }
                                        }
                                        else if (firstCoords_WHOLE[2, 1] > firstCoords_WHOLE[1, 1])
                                        {
                                            if (tempResults[2] > 0)
                                            {
                                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // With a zero x or y gap the slope is not computed. A
                                    // horizontal first neighbour, meaning a y gap of zero to three
                                    // decimals, has a positive sweep inverted.
                                    if (Math.Round(deltaY, 3) == 0 && tempResults[2] > 0)
                                    {
                                        correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                    }
                                }
                            }
                            else if (circleCoords[1] < firstCoords_WHOLE[1, 1] &&
                                     circleCoords[1] < lastCoords_WHOLE[1, 1])
                            {
                                // Centre left of both arc points: a negative sweep is inverted.
                                if (tempResults[2] < 0)
                                {
                                    correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else if (circleCoords[1] < firstCoords_WHOLE[1, 1] &&
                                     circleCoords[1] < lastCoords_WHOLE[1, 1])
                            {
                                if (tempResults[2] > 0)
                                {
                                    correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                        }
                    }
                }
                else if (firstCoords_WHOLE[1, 2] < circleCoords[2] && lastCoords_WHOLE[1, 2] > circleCoords[2])
                {
                    // First arc point below the centre and the last one above it, mirroring the
                    // case above with the sweep signs swapped. Where the first point lies right of
                    // the centre, the y of the first neighbour's second point, relative to the
                    // centre, adds a further split.
                    if (firstCoords_WHOLE[1, 1] < circleCoords[1])
                    {
                        if (firstCoords_WHOLE[2, 1] > firstCoords_WHOLE[1, 1] &&
                            lastCoords_WHOLE[2, 1] > lastCoords_WHOLE[1, 1])
                        {
                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (firstCoords_WHOLE[2, 1] < firstCoords_WHOLE[1, 1] &&
                                 lastCoords_WHOLE[2, 1] < lastCoords_WHOLE[1, 1])
                        {
                            if (linesAreParallel(firstCoords_WHOLE, lastCoords_WHOLE, false))
                            {
                                if (tempResults[2] < 0)
                                {
                                    correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                correctThis = dealingWithConvergDivergCases(firstCoords_WHOLE, lastCoords_WHOLE,
                                                                            circleCoords,
                                                                            tempResults, wichMatChanged);
                            }
                        }
                    }
                    else if (firstCoords_WHOLE[1, 1] > circleCoords[1])
                    {
                        if(firstCoords_WHOLE[2, 2] < circleCoords[2])
                        {
                          if (firstCoords_WHOLE[2, 1] > firstCoords_WHOLE[1, 1] &&
                              lastCoords_WHOLE[2, 1] > lastCoords_WHOLE[1, 1])
                          {
                            if (linesAreParallel(firstCoords_WHOLE, lastCoords_WHOLE, false))
                            {
                              if (tempResults[2] > 0)
                              {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                              }
                            }
                            else
                            {
                              correctThis = dealingWithConvergDivergCases(firstCoords_WHOLE, lastCoords_WHOLE,
                                                                          circleCoords,
                                                                          tempResults, wichMatChanged);
                            }
                          }
                          else if (firstCoords_WHOLE[2, 1] < firstCoords_WHOLE[1, 1] &&
                                   lastCoords_WHOLE[2, 1] < lastCoords_WHOLE[1, 1])
                          {
                            if (tempResults[2] < 0)
                            {
                              correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                          }
                        }
                        else if (firstCoords_WHOLE [2,2] > circleCoords [2]) {
                          // The first neighbour's second point lies above the centre. With the
                          // last arc point left of the centre, a positive sweep is inverted.
                          if(lastCoords_WHOLE[1,1] < circleCoords[1]
                          && lastCoords_WHOLE[1,2] > circleCoords[2])
                          {
                            if (tempResults[2] > 0)
                            {
                              correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                          }
                        }
                    }
                    else if (firstCoords_WHOLE[1, 1] == circleCoords[1])
                    {
                        if (firstCoords_WHOLE[2, 1] > firstCoords_WHOLE[1, 1] &&
                            lastCoords_WHOLE[2, 1] > lastCoords_WHOLE[1, 1])
                        {
                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (firstCoords_WHOLE[2, 1] < firstCoords_WHOLE[1, 1] &&
                                 lastCoords_WHOLE[2, 1] < lastCoords_WHOLE[1, 1])
                        {
                            if (tempResults[2] < 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else
                        {
                            //still not entered into a decision process
                            if (firstCoords_WHOLE[2, 1] > circleCoords[1])
                            {
                                // Mixed headings with the first point on the centre's x. The side
                                // of the centre's x where the first neighbour's second point lies
                                // decides: right keeps only a positive sweep, left only a negative
                                // one. A point exactly on the centre's x changes nothing.
                                if (tempResults[2] < 0)
                                {
                                    correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                if (firstCoords_WHOLE[2, 1] < circleCoords[1] && tempResults[2] > 0)
                                {
                                    correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                        }
                    }
                }
                else if (firstCoords_WHOLE[1, 2] > circleCoords[2] && lastCoords_WHOLE[1, 2] > circleCoords[2])
                {
                    // Both arc points above the centre. The x order of the arc points, and whether
                    // both neighbours head up or both head down, fix the sign, with non-parallel
                    // upward pairs sent to dealingWithConvergDivergCases. Mixed vertical headings,
                    // or equal x, leave the sweep as it is.
                    if (firstCoords_WHOLE[1, 1] < lastCoords_WHOLE[1, 1])
                    {
                        if (firstCoords_WHOLE[2, 2] > firstCoords_WHOLE[1, 2] &&
                            lastCoords_WHOLE[2, 2] > lastCoords_WHOLE[1, 2])
                        {
                            if (linesAreParallel(firstCoords_WHOLE, lastCoords_WHOLE, false))
                            {
                                if (tempResults[2] < 0)
                                {
                                    correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                correctThis = dealingWithConvergDivergCases(firstCoords_WHOLE, lastCoords_WHOLE,
                                                                            circleCoords,
                                                                            tempResults, wichMatChanged);
                            }
                        }
                        else if (firstCoords_WHOLE[2, 2] < firstCoords_WHOLE[1, 2] &&
                                 lastCoords_WHOLE[2, 2] < lastCoords_WHOLE[1, 2])
                        {
                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                    }
                    else if (firstCoords_WHOLE[1, 1] > lastCoords_WHOLE[1, 1])
                    {
                        if (firstCoords_WHOLE[2, 2] > firstCoords_WHOLE[1, 2] &&
                            lastCoords_WHOLE[2, 2] > lastCoords_WHOLE[1, 2])
                        {
                            if (linesAreParallel(firstCoords_WHOLE, lastCoords_WHOLE, false))
                            {
                                if (tempResults[2] > 0)
                                {
                                    correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                correctThis = dealingWithConvergDivergCases(firstCoords_WHOLE, lastCoords_WHOLE,
                                                                            circleCoords,
                                                                            tempResults, wichMatChanged);
                            }
                        }
                        else if (firstCoords_WHOLE[2, 2] < firstCoords_WHOLE[1, 2] &&
                                 lastCoords_WHOLE[2, 2] < lastCoords_WHOLE[1, 2])
                        {
                            if (tempResults[2] < 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                    }
                }
                else if (firstCoords_WHOLE[1, 2] < circleCoords[2] && lastCoords_WHOLE[1, 2] < circleCoords[2])
                {
                    // Both arc points below the centre: same sign rules as above the centre, but
                    // here the downward pairs go through the parallel test.
                    if (firstCoords_WHOLE[1, 1] < lastCoords_WHOLE[1, 1])
                    {
                        if (firstCoords_WHOLE[2, 2] > firstCoords_WHOLE[1, 2] &&
                            lastCoords_WHOLE[2, 2] > lastCoords_WHOLE[1, 2])
                        {
                            if (tempResults[2] < 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (firstCoords_WHOLE[2, 2] < firstCoords_WHOLE[1, 2] &&
                                 lastCoords_WHOLE[2, 2] < lastCoords_WHOLE[1, 2])
                        {
                            if (linesAreParallel(firstCoords_WHOLE, lastCoords_WHOLE, false))
                            {
                                if (tempResults[2] > 0)
                                {
                                    correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                correctThis = dealingWithConvergDivergCases(firstCoords_WHOLE, lastCoords_WHOLE,
                                                                            circleCoords,
                                                                            tempResults, wichMatChanged);
                            }
                        }
                    }
                    else if (firstCoords_WHOLE[1, 1] > lastCoords_WHOLE[1, 1])
                    {
                        if (firstCoords_WHOLE[2, 2] > firstCoords_WHOLE[1, 2] &&
                            lastCoords_WHOLE[2, 2] > lastCoords_WHOLE[1, 2])
                        {
                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (firstCoords_WHOLE[2, 2] < firstCoords_WHOLE[1, 2] &&
                                 lastCoords_WHOLE[2, 2] < lastCoords_WHOLE[1, 2])
                        {
                            if (linesAreParallel(firstCoords_WHOLE, lastCoords_WHOLE, false))
                            {
                                if (tempResults[2] < 0)
                                {
                                    correctThis = Arcs.inversing_clockwise(tempResults[2]);
                                }
                            }
                            else
                            {
                                correctThis = dealingWithConvergDivergCases(firstCoords_WHOLE, lastCoords_WHOLE,
                                                                            circleCoords,
                                                                            tempResults, wichMatChanged);
                            }
                        }
                    }
                }
                else if (firstCoords_WHOLE[1, 2] == circleCoords[2] &&
                         ((firstCoords_WHOLE[1, 1] > circleCoords[1] && lastCoords_WHOLE[1, 1] < circleCoords[1])
                          ||
                          (firstCoords_WHOLE[1, 1] < circleCoords[1] && lastCoords_WHOLE[1, 1] > circleCoords[1])))
                {

                    // First arc point level with the centre and the two arc points on either side
                    // of its x. The sign rules match the below-centre case, with no parallel test
                    // and no hand-off.
                    if (firstCoords_WHOLE[1, 1] < lastCoords_WHOLE[1, 1])
                    {
                        if (firstCoords_WHOLE[2, 2] > firstCoords_WHOLE[1, 2] &&
                            lastCoords_WHOLE[2, 2] > lastCoords_WHOLE[1, 2])
                        {
                            if (tempResults[2] < 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (firstCoords_WHOLE[2, 2] < firstCoords_WHOLE[1, 2] &&
                                 lastCoords_WHOLE[2, 2] < lastCoords_WHOLE[1, 2])
                        {
                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                    }
                    else if (firstCoords_WHOLE[1, 1] > lastCoords_WHOLE[1, 1])
                    {
                        if (firstCoords_WHOLE[2, 2] > firstCoords_WHOLE[1, 2] &&
                            lastCoords_WHOLE[2, 2] > lastCoords_WHOLE[1, 2])
                        {
                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (firstCoords_WHOLE[2, 2] < firstCoords_WHOLE[1, 2] &&
                                 lastCoords_WHOLE[2, 2] < lastCoords_WHOLE[1, 2])
                        {
                            if (tempResults[2] < 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                    }
                }
            }
            else
            {
                // There is no reason to proceed: the start angle and sweep come back unchanged,
                // skipping the checks below and the back/left step.
                return resultsFinished;
            }

            // The remaining checks run only when the case table left the sweep alone. pushIt is
            // reused as a local flag in the 270-degree block.
            if (correctThis == 0)
            {
                //circle is small && there is a change to both start and end points => then distiguish if direction of circle is flawed
                if (circleCoords[3] <= 5 && firstCoords_WHOLE[2, 0] != -1111 && lastCoords_WHOLE[2, 0] != -1111)
                {
                    //x1strichxxx|xxstrich1
                    if (Math.Round(firstCoords_WHOLE[1, 2], 2) == Math.Round(firstCoords_WHOLE[2, 2], 2) &&
                        Math.Round(lastCoords_WHOLE[1, 1], 2) == Math.Round(lastCoords_WHOLE[2, 1], 2))
                    {
                        // Each of the four blocks below needs one neighbour horizontal and the
                        // other vertical, compared to two decimals. In this first block the last
                        // neighbour heads down. A first neighbour heading left with its arc point
                        // left of the last one keeps only a negative sweep, and one heading right
                        // with its point to the right keeps only a positive sweep.
                        if (firstCoords_WHOLE[2, 1] < firstCoords_WHOLE[1, 1] &&
                            lastCoords_WHOLE[2, 2] < lastCoords_WHOLE[1, 2] &&
                            firstCoords_WHOLE[1, 1] < lastCoords_WHOLE[1, 1])
                        {

                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (firstCoords_WHOLE[2, 1] > firstCoords_WHOLE[1, 1] &&
                                 lastCoords_WHOLE[2, 2] < lastCoords_WHOLE[1, 2] &&
                                 firstCoords_WHOLE[1, 1] > lastCoords_WHOLE[1, 1])
                        {
                            if (tempResults[2] < 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                    }
                    //0ben strich x 2 xxstrich 2
                    if (Math.Round(lastCoords_WHOLE[1, 2], 2) == Math.Round(lastCoords_WHOLE[2, 2], 2) &&
                        Math.Round(firstCoords_WHOLE[1, 1], 2) == Math.Round(firstCoords_WHOLE[2, 1], 2))
                    {
                        // Last neighbour horizontal and first vertical, heading down: the roles of
                        // the two neighbours are swapped and the required signs are mirrored.
                        if (lastCoords_WHOLE[2, 1] < lastCoords_WHOLE[1, 1] &&
                            firstCoords_WHOLE[2, 2] < firstCoords_WHOLE[1, 2] &&
                            lastCoords_WHOLE[1, 1] < firstCoords_WHOLE[1, 1])
                        {

                            if (tempResults[2] < 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (lastCoords_WHOLE[2, 1] > lastCoords_WHOLE[1, 1] &&
                                 firstCoords_WHOLE[2, 2] < firstCoords_WHOLE[1, 2] &&
                                 lastCoords_WHOLE[1, 1] > firstCoords_WHOLE[1, 1])
                        {
                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                    }
                    //x1optenstrich|xx5nutenstrich
                    if (Math.Round(firstCoords_WHOLE[1, 2], 2) == Math.Round(firstCoords_WHOLE[2, 2], 2) &&
                        Math.Round(lastCoords_WHOLE[1, 1], 2) == Math.Round(lastCoords_WHOLE[2, 1], 2))
                    {
                        // Same shape as the first block, but with the last neighbour heading up,
                        // which reverses both sign rules.
                        if (firstCoords_WHOLE[2, 1] < firstCoords_WHOLE[1, 1] &&
                            lastCoords_WHOLE[2, 2] > lastCoords_WHOLE[1, 2] &&
                            firstCoords_WHOLE[1, 1] < lastCoords_WHOLE[1, 1])
                        {

                            if (tempResults[2] < 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (firstCoords_WHOLE[2, 1] > firstCoords_WHOLE[1, 1] &&
                                 lastCoords_WHOLE[2, 2] > lastCoords_WHOLE[1, 2] &&
                                 firstCoords_WHOLE[1, 1] > lastCoords_WHOLE[1, 1])
                        {
                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                    }
                    //0ben strich x 5 xxstrich 2
                    if (Math.Round(lastCoords_WHOLE[1, 2], 2) == Math.Round(lastCoords_WHOLE[2, 2], 2) &&
                        Math.Round(firstCoords_WHOLE[1, 1], 2) == Math.Round(firstCoords_WHOLE[2, 1], 2))
                    {
                        // Same shape as the second block, with the first neighbour heading up,
                        // which again reverses its signs.
                        if (lastCoords_WHOLE[2, 1] < lastCoords_WHOLE[1, 1] &&
                            firstCoords_WHOLE[2, 2] > firstCoords_WHOLE[1, 2] &&
                            lastCoords_WHOLE[1, 1] < firstCoords_WHOLE[1, 1])
                        {

                            if (tempResults[2] > 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                        else if (lastCoords_WHOLE[2, 1] > lastCoords_WHOLE[1, 1] &&
                                 firstCoords_WHOLE[2, 2] > firstCoords_WHOLE[1, 2] &&
                                 lastCoords_WHOLE[1, 1] > firstCoords_WHOLE[1, 1])
                        {
                            if (tempResults[2] < 0)
                            {
                                correctThis = Arcs.inversing_clockwise(tempResults[2]);
                            }
                        }
                    }
                }

                //360 mirroring correction or 270 one
                if (Math.Abs(tempResults[2]) >= 270)
                {
                    // For sweeps of 270 or more, the slopes of both neighbour segments are
                    // compared as angles in radians. A zero x gap makes the division infinite, and
                    // Atan then gives π/2. Zero gaps on both axes give NaN.
                    double curTempResults_cur = Math.Abs(firstCoords_WHOLE[1, 1] - firstCoords_WHOLE[2, 1]);
                    double curTempResults_cur2 = Math.Abs(firstCoords_WHOLE[1, 2] - firstCoords_WHOLE[2, 2]);
                    double curTempResults_cur1 = Math.Atan(curTempResults_cur2 / curTempResults_cur);

                    double curTempResults_next = Math.Abs(lastCoords_WHOLE[1, 1] - lastCoords_WHOLE[2, 1]);
                    double curTempResults_next2 = Math.Abs(lastCoords_WHOLE[1, 2] - lastCoords_WHOLE[2, 2]);
                    double curTempResults_next1 = Math.Atan(curTempResults_next2 / curTempResults_next);

                    // This applies only when both neighbour segments are shorter than 1 in x and
                    // in y and their slopes are alike at 0.25. The sweep is inverted when the arc
                    // points lie on one side of the centre in x but on opposite sides in y, or the
                    // reverse. Example: centre (0, 0), first point (3, 4) and last point (3, -4)
                    // match the first pattern.
                    if (curTempResults_cur < 1 && curTempResults_cur2 < 1 &&
                    curTempResults_next < 1 && curTempResults_next2 < 1 &&
                    comparingSimilarVals(Math.Abs(curTempResults_cur1), Math.Abs(curTempResults_next1), 0.25))
                    {
                        pushIt = false;
                        //6er lösung x + x
                        if ((firstCoords_WHOLE[1, 1] < circleCoords[1] && lastCoords_WHOLE[1, 1] < circleCoords[1])
                           || (firstCoords_WHOLE[1, 1] > circleCoords[1] && lastCoords_WHOLE[1, 1] > circleCoords[1])
                           )
                        {
                            if ((firstCoords_WHOLE[1, 2] < circleCoords[2] && lastCoords_WHOLE[1, 2] > circleCoords[2])
                               || (firstCoords_WHOLE[1, 2] > circleCoords[2] && lastCoords_WHOLE[1, 2] < circleCoords[2])
                            )
                            {
                                pushIt = true;
                            }
                        }

                        if (!pushIt)
                        {
                            if ((firstCoords_WHOLE[1, 2] < circleCoords[2] && lastCoords_WHOLE[1, 2] < circleCoords[2])
                               || (firstCoords_WHOLE[1, 2] > circleCoords[2] && lastCoords_WHOLE[1, 2] > circleCoords[2])
                               )
                            {
                                if ((firstCoords_WHOLE[1, 1] < circleCoords[1] && lastCoords_WHOLE[1, 1] > circleCoords[1])
                                 || (firstCoords_WHOLE[1, 1] > circleCoords[1] && lastCoords_WHOLE[1, 1] < circleCoords[1])
                                )
                                {
                                    pushIt = true;
                                }
                            }
                        }

                        if (pushIt)
                        {
                            correctThis = Arcs.inversing_clockwise(tempResults[2]);
                        }
                    }
                }
            }

            // A found correction replaces the sweep. The start angle in slot 1 is never changed by
            // this method.
            if (correctThis != 0)
            {
                resultsFinished[2] = correctThis;
            }

            if (ifTrueButIncreased > 0)
            {
                resultsFinished[3] = ifTrueButIncreased;
            }

            // For back and left views, a start angle near 90 or 270 (comparingSimilarVals at
            // 0.925) with a sweep over 180 in size is inverted. This acts on slot 2 after any
            // correction made above.
            if (curViewType == Variables.viewType.back || curViewType == Variables.viewType.left)
            {
                //this following is a bit on doubtful ground - tiny values (but not minus) are treated well - but its probably not very stable
                if (comparingSimilarVals(resultsFinished[1], 270, 0.925) ||
                    comparingSimilarVals(resultsFinished[1], 90, 0.925))
                {
                    if (Math.Abs(resultsFinished[2]) > 180)
                    {
                        resultsFinished[2] =
                            Arcs.inversing_clockwise(resultsFinished[2]);
                    }
                }
            }

            return resultsFinished;
        }
        //Bogenfunktionen

        //Bogenfunktionen
        public static double[,] arcToStraight(double[] curSurroundingArc, double[] mainArc)
        {
            //input: vals[1..5] = {xpos, ypos, radius, StartAngle, arcDegrees}
            double[] arc1;
            // Returns a 5 by 3 matrix whose rows 1 to 4 hold candidate points, with x in column 1
            // and y in column 2. Row 1 is the start of the surrounding arc after sortFirstCoors.
            // That call may reverse the arc inside the caller's own array, because the same array
            // comes back.
            arc1 = sortFirstCoors(curSurroundingArc, mainArc);

            //create positions of existing arc  [1] start, [2] end
            double[,] arc2;
            arc2 = coordinatesArc(arc1);

            double[,] retCoords = new double[5, 3];

            //initialize array with conclusion
            retCoords[1, 1] = arc2[1, 1];
            retCoords[1, 2] = arc2[1, 2];
            retCoords[3, 1] = arc2[1, 1];
            retCoords[3, 2] = arc2[1, 2];

            //special case: = straight line
            double[] arc3 = new double[6];
            // arc3 is a helper arc centred on row 1, with the surrounding arc's radius, starting
            // opposite the surrounding arc's start angle. Its end after a sweep of 84 either way
            // gives the candidates. Because arc1 and curSurroundingArc are one array, slots 3 and
            // 4 are read after any reversal.
            arc3[1] = arc2[1, 1];
            arc3[2] = arc2[1, 2];
            arc3[3] = curSurroundingArc[3];
            arc3[4] = curSurroundingArc[4] + 180;

            // Sweeps over 6 in size take this branch. Row 2 is the helper's end after -84 when the
            // surrounding sweep is positive, and after +84 otherwise. Row 4 is the end after the
            // opposite sweep, and row 3 keeps the row-1 point. From arcAngles_CORRECTIONS2 the
            // sweep is 90 or 45, or their negation after a reversal, so that caller always reaches
            // this branch.
            if (arc1[5] > 6 || arc1[5] < -6)
            {
                if (curSurroundingArc[5] > 0)
                {
                    arc3[5] = -84;
                }
                else
                {
                    arc3[5] = 84;
                }

                arc2 = coordinatesArc(arc3);

                arc3[5] = -arc3[5];
                double[,] arc2_2 = coordinatesArc(arc3);

                retCoords[2, 1] = arc2[2, 1];
                retCoords[2, 2] = arc2[2, 2];

                retCoords[4, 1] = arc2_2[2, 1];
                retCoords[4, 2] = arc2_2[2, 2];
            }
            else
            {
                // Short sweeps halve slot 4, the start angle in coordinatesArc's layout, and take
                // the resulting end point as row 2. Row 3 becomes the helper's end after +84 for a
                // positive sweep and -84 otherwise. Row 4 stays at 0, 0. The halving also lands in
                // the caller's array.
                arc1[4] = arc1[4] / 2;
                arc2 = coordinatesArc(arc1);
                retCoords[2, 1] = arc2[2, 1];
                retCoords[2, 2] = arc2[2, 2];

                if (arc1[5] > 0)
                {
                    arc3[5] = 84;
                }
                else
                {
                    arc3[5] = -84;
                }

                double[,] arc2_2 = coordinatesArc(arc3);

                retCoords[3, 1] = arc2_2[2, 1];
                retCoords[3, 2] = arc2_2[2, 2];
            }

            return retCoords;
        }

        //arcxy = always arc1 pls
        public static double[] sortFirstCoors(double[] arc1, double[] arc2)
        {
            // Reverses arc1 in place when its end point matches either end of arc2 to three
            // decimals, so the shared point becomes arc1's start. Example: start 0 and sweep 90
            // become start 90 and sweep -90, tracing the same points the other way. A match only
            // at arc1's start leaves it as it is. The array returned is arc1 itself.
            double[,] posNow = coordinatesArc(arc1);
            double[,] posOld = coordinatesArc(arc2);

            double[] retValue = arc1;

            if ((Math.Round(posNow[2, 1], 3) == Math.Round(posOld[1, 1], 3) && Math.Round(posNow[2, 2], 3) == Math.Round(posOld[1, 2], 3))
                ||
                (Math.Round(posNow[2, 1], 3) == Math.Round(posOld[2, 1], 3) && Math.Round(posNow[2, 2], 3) == Math.Round(posOld[2, 2], 3))
                )
            {
                // These slots are treated as start angle and sweep, matching coordinatesArc's
                // layout, which reads the start angle from [4] and the sweep from [5].
                retValue[4] = retValue[4] + retValue[5];
                retValue[5] = -retValue[5];
            }
            return retValue;
        }

        /// <summary>
        /// Returns a 3 by 3 matrix with the start point in row 1 and the end point in row 2, x in
        /// column 1 and y in column 2. The input layout is {_, centre x, centre y, radius, start
        /// angle, sweep}, in degrees. Every coordinate is rounded to six places, which turns
        /// near-zero trig noise into exact values. Example: centre (10, 0), radius 5, start 90 and
        /// sweep -90 give start (10, 5) and end (15, 0).
        /// </summary>
        public static double[,] coordinatesArc(double[] arc)
        {
            double[,] retValue = new double[3, 3];

            double xcoord = arc[1];
            double ycoord = arc[2];
            double radius = arc[3];
            double angleStartPos = arc[4];
            double arcDegrees = arc[5];

            // The end angle is rounded to six places before use, so a sum such as 0.1 + 0.2
            // becomes 0.3 and the cosine and sine work from the intended angle.
            double angleEnd = Math.Round((arcDegrees + angleStartPos), 6);

            //calculate values
            retValue[1, 1] = ((Math.Cos(angleStartPos * Math.PI / 180)) * radius);
            retValue[1, 2] = ((Math.Sin(angleStartPos * Math.PI / 180)) * radius);
            retValue[2, 1] = ((Math.Cos(angleEnd * Math.PI / 180)) * radius);
            retValue[2, 2] = ((Math.Sin(angleEnd * Math.PI / 180)) * radius);

            retValue[1, 1] = Math.Round((retValue[1, 1] + xcoord), 6);
            retValue[1, 2] = Math.Round((retValue[1, 2] + ycoord), 6);
            retValue[2, 1] = Math.Round((retValue[2, 1] + xcoord), 6);
            retValue[2, 2] = Math.Round((retValue[2, 2] + ycoord), 6);

            return retValue;
        }
        //Bogenfunktionen
    }
}
