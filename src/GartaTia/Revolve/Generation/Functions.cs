/*
 * Sorts the radii that GartaTia.Revolve.Functions.getRadiiGivenHeight reports at one height into
 * external and internal ones. Arrays are count-first: slot 0 holds the count and the values start
 * at slot 1. allExternalRadiiGivenHeight skips radii already stored for the height in the shared
 * revolveCalcsSortComplex tables and asks radiusIsExternal about each remaining one. It then
 * merges near-equal results, drops duplicates and sorts them. The merge tolerance,
 * revolveCalcsSortComplexMaxRadiusGap, is computed in this class only by
 * calculatingAverGoingUpGap, so that call has to come first. State lives in XML.XMLObjects.Main
 * fields and in two private statics that carry information from one radius test to the next.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using GartaTia.Revolve;

namespace GartaTia.Revolve.Generation
{
    /// <summary>
    /// All members are static, so the two private fields are shared by every call in the process.
    /// </summary>
    class Functions
    {
        /// <summary>
        /// Running internal radius. It is set from the first radius judged internal. For each later
        /// internal radius it takes the smaller of the two when they are within 20% of each other,
        /// and the larger otherwise. Nothing in this class resets it, so it carries over between
        /// heights and calls. radiusIsExternal compares new radii against 0.7 and 0.95 of it.
        /// </summary>
        private static double minRadiusGoingDown;
        /// <summary>
        /// radiusIsExternal sets this to -3 when, at the maximum height with two entries, it
        /// promotes the first radius to external. The test of the second radius reads it and
        /// demotes that radius, so at most one of the pair ends external.
        /// </summary>
        private static int prevRadiusType;

        /// <summary>
        /// Returns the external radii at curHeight as a count-first array, ascending when goingUp
        /// and descending otherwise; a count of 0 means none. A radius goes to radiusIsExternal
        /// only if it is positive and not already stored for this height. Going up, it must also
        /// not be similar to the file's maximum radius. Radii judged internal update
        /// minRadiusGoingDown instead. An internalRadius of -1 gets its own handling below and is
        /// mapped to 0 when a zero radius is inserted.
        /// </summary>
        public static double[] allExternalRadiiGivenHeight(double curHeight, bool goingUp, double[] allHeights, int curHeightCount, double internalRadius, bool negativeHeightsCase, double[] lastExternalRadii)
        {
            // The result array matches the number of radii n, so it holds at most n externals
            // unless the zero-plus-radius case below enlarges it.
            double[] allRadiiArr = GartaTia.Revolve.Functions.getRadiiGivenHeight(curHeight, goingUp, negativeHeightsCase);
            double[] allExtRadiiArr = new double[Convert.ToInt32(allRadiiArr[0]) + 1];
            int extRadiiCount = 0;

            // Early exit going up applies when internalRadius is 0 or -1, the file's maximum
            // radius is at most 40, and the smallest radius is at least 85% of that maximum. If
            // the radii here are also within 15% of each other, the all-zero array is returned.
            // The exception is when a previous result exists whose first radius equals the current
            // smallest. Example: a file maximum of 20 and a smallest radius of 17 give 17/20 =
            // 0.85, which passes the first test.
            if ((allRadiiArr[0] >= 2) && (goingUp == true))
            {
                double[] sortedArr = Common.Functions.orderAscendently(allRadiiArr, Convert.ToInt32(allRadiiArr[0]), false);
                double maxRadius = sortedArr[Convert.ToInt32(allRadiiArr[0]) - 1];
                double minRadius = sortedArr[1];

                if ((internalRadius <= 0) && ((minRadius / XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius) >= 0.85) && (XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius <= 40))
                {
                    if ((lastExternalRadii == null) || (lastExternalRadii.GetLength(0) < 1))
                    {
                        if ((minRadius / maxRadius) >= 0.85)
                            return allExtRadiiArr;
                    }
                    else
                    {
                        if ((minRadius != lastExternalRadii[1]) && ((minRadius / maxRadius) >= 0.85))
                            return allExtRadiiArr;
                    }
                }
            }

            // This is cleared so that a -3 left by the previous height cannot demote the second
            // radius here. The loop below tests radii in slot order, and the -3 rule in
            // radiusIsExternal depends on that order.
            prevRadiusType = 0;
            int rCount = 0;
            do // determine internal and external radii
            {
                rCount++;

                // Non-positive radii are skipped. Going up, a radius that comparingSimilarVals at
                // 0.99 matches to the file's maximum radius is also skipped.
                if (allRadiiArr[rCount] > 0)
                {
                    if ((goingUp != true) || (Common.Functions.comparingSimilarVals(allRadiiArr[rCount], XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius, 0.99) != true))
                    {
                        bool alreadyPresent = false;
                        XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius = XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius;

                        // Radii already recorded for this height take no further part.
                        // alreadyPresentComplexArrays matches on rounded absolute height, and
                        // checkAlreadyUsedGoingUp on exact height. Such radii neither become
                        // external nor feed minRadiusGoingDown.
                        alreadyPresent = alreadyPresentComplexArrays(allRadiiArr[rCount], curHeight);
                        
                        if ((alreadyPresent == false) && (checkAlreadyUsedGoingUp(curHeight, allRadiiArr[rCount]) == false)) // to avoid issues, special algorithm limitations, etc.
                        {
                            int extResult = radiusIsExternal(allRadiiArr[rCount], allRadiiArr, curHeight, goingUp, allHeights, curHeightCount, internalRadius, negativeHeightsCase, lastExternalRadii);

                            // A result of 2 only takes effect for the first external radius. The
                            // array is regrown by one slot so that 0 sits in slot 1 and this
                            // radius in slot 2. A later 2 is handled like 1.
                            if (extResult > 0)
                            {
                                if ((extResult == 2) && (extRadiiCount == 0))// only '0' in '0.05' type case, internal and external
                                {
                                    allExtRadiiArr = new double[Convert.ToInt32(allRadiiArr[0]) + 2];
                                    extRadiiCount = 1;
                                    allExtRadiiArr[extRadiiCount] = 0;
                                }
                                extRadiiCount++;
                                allExtRadiiArr[extRadiiCount] = allRadiiArr[rCount];
                            }
                            else
                            {   // internal radius in between height of interest and max height (3 or more calculated radii possible as currently)
                                if (minRadiusGoingDown == 0)
                                {
                                    minRadiusGoingDown = allRadiiArr[rCount];
                                }
                                else
                                {
                                    double bigRadius = allRadiiArr[rCount];
                                    double smallRadius = minRadiusGoingDown;
                                    if (allRadiiArr[rCount] < minRadiusGoingDown)
                                    {
                                        bigRadius = minRadiusGoingDown;
                                        smallRadius = allRadiiArr[rCount];                                        
                                    }

                                    // A first internal radius (stored value 0) is taken as is.
                                    // Example: stored 10 and new 9 give 9/10 = 0.9, so 9 is kept.
                                    // New 20 gives 10/20 = 0.5, so 20 is kept. New 5 also gives
                                    // 0.5, but it is smaller, so 10 stays.
                                    if ((smallRadius / bigRadius) >= 0.8)
                                    {
                                        if (allRadiiArr[rCount] < minRadiusGoingDown)
                                        {
                                            minRadiusGoingDown = allRadiiArr[rCount];
                                        }
                                    }
                                    else
                                    {
                                        if (allRadiiArr[rCount] > minRadiusGoingDown)
                                        {
                                            minRadiusGoingDown = allRadiiArr[rCount];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            } while (rCount < allRadiiArr[0]);

            // Fallback when nothing was classed external at a height with exactly two radii and
            // internalRadius -1. Going up, if the last stored complex radius equals either radius
            // exactly, both become external in their unsorted order.
            if ((extRadiiCount == 0) && ((allRadiiArr[0] == 2) && (internalRadius == -1)))
            {
                if (goingUp == true)
                {
                    if (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLastRadius != 0)
                    {                        
                        if ((XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLastRadius == allRadiiArr[1]) || (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLastRadius == allRadiiArr[2]))
                        {
                            extRadiiCount = 2;
                            allExtRadiiArr[1] = allRadiiArr[1];
                            allExtRadiiArr[2] = allRadiiArr[2];
                        }
                    }
                }
            }

            if (extRadiiCount > 0)
            {
                if (extRadiiCount == 2) // prevent cases 0 and 0.3 from being detected incorrectly as 0.3 and 0.3
                {
                    // Two externals within revolveCalcsSortComplexMaxRadiusGap of each other are
                    // collapsed to the first. Example: a gap of 0.02 with radii 0.30 and 0.31
                    // (difference 0.01) clears slot 2 and drops the count to 1. With a gap of 0,
                    // only equal values collapse.
                    bool threeDecimals = false;                    
                    if ((allExtRadiiArr[1] + XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMaxRadiusGap >= allExtRadiiArr[2]) && (allExtRadiiArr[1] - XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMaxRadiusGap <= allExtRadiiArr[2]))
                        threeDecimals = true;
                    else if ((allExtRadiiArr[2] + XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMaxRadiusGap >= allExtRadiiArr[1]) && (allExtRadiiArr[2] - XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMaxRadiusGap <= allExtRadiiArr[1]))
                        threeDecimals = true;

                    if (threeDecimals == true)
                    {
                        extRadiiCount = 1;
                        allExtRadiiArr[2] = 0;
                    }
                }

                int j = 0;
                if ((goingUp == false) && (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLastRadiiGoingUp[curHeightCount] != null))
                {
                    // reconciliation between predefined and previous data (GOING UP)                    
                    string locStr = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLastRadiiGoingUp[curHeightCount];
                    string[] locStrArr = locStr.Split('*');
                    double[] locArr = new double[locStrArr.GetLength(0) + 1];
                    int locCount = 0;
                    foreach (string locStrMember in locStrArr)
                    {
                        if (locStrMember != null)
                        {
                            locCount++;
                            locArr[locCount] = Convert.ToDouble(locStrMember.Trim());
                        }
                    }
                    j = 0;
                    bool alreadySorted = false;
                    do
                    {
                        j++;
                        alreadySorted = false;
                        int k = 0;

                        do
                        {
                            k++;

                            if (((Math.Round(allExtRadiiArr[j] + XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMaxRadiusGap, 3) >= Math.Round(locArr[k], 3)) && (Math.Round(allExtRadiiArr[j] - XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMaxRadiusGap, 3) <= Math.Round(locArr[k], 3))))
                            {
                                alreadySorted = true;
                                break;
                            }
                        } while (k < locCount);

                    } while (j < extRadiiCount);
                }

                if (extRadiiCount > 0)
                {
                    // Handles the negative end of the height range: curHeight is negative and its
                    // magnitude equals the file's maximum height. There, a single external radius
                    // larger than a nonzero internalRadius becomes a pair: internalRadius first (0
                    // when it is -1), then the radius. Example: internalRadius -1 and external 5
                    // give slots 1 and 2 as 0 and 5.
                    if ((curHeight < 0) && (Math.Abs(curHeight) == Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight)) && (extRadiiCount == 1) && (allExtRadiiArr[1] > internalRadius) && (internalRadius != 0))
                    {
                        double zeroValue = internalRadius;
                        if (zeroValue == -1)
                            zeroValue = 0;
                        double bigValue = allExtRadiiArr[1];
                        allExtRadiiArr = new double[3];
                        extRadiiCount = 2;
                        allExtRadiiArr[1] = zeroValue;
                        allExtRadiiArr[2] = bigValue;
                    }

                    // Copies entries 1..extRadiiCount into an array of exact size. An entry is
                    // left out when another slot holds the same positive value at 3 decimals.
                    // Since each of two such entries finds the other, neither is copied; 3.0001
                    // and 3.0004 leave nothing. Entries equal to -1111 skip the search and are
                    // kept, and so is a lone entry.
                    int truncCount = 0;
                    double[] tempArr2 = allExtRadiiArr;
                    allExtRadiiArr = new double[extRadiiCount + 1];
                    j = 0;
                    do
                    {
                        j++;
                        bool duplicateFound = false;
                        if (extRadiiCount > 1)
                        {
                            if (tempArr2[j] != -1111)
                            {
                                int k = 0;
                                do
                                {
                                    k++;
                                    if ((k != j) && (Math.Round(tempArr2[j], 3) == Math.Round(tempArr2[k], 3)) && (Math.Round(tempArr2[k], 3) > 0))
                                    {
                                        duplicateFound = true;
                                        break;
                                    }
                                } while (k < extRadiiCount);
                            }
                        }

                        if (duplicateFound == false)
                        {
                            truncCount++;
                            allExtRadiiArr[truncCount] = tempArr2[j];
                        }

                    } while (j < extRadiiCount);

                    extRadiiCount = truncCount;
                    // The count goes into slot 0 before sorting because
                    // sortExternalRadiiGivenHeight reads it from there. It is written again
                    // afterwards so the returned slot 0 holds the count.
                    allExtRadiiArr[0] = extRadiiCount;

                    if (extRadiiCount > 1)
                    {
                        allExtRadiiArr = sortExternalRadiiGivenHeight(allExtRadiiArr, goingUp, curHeight);
                    }
                    // rewriting array count

                    allExtRadiiArr[0] = extRadiiCount;
                }
            }

            return allExtRadiiArr;
        }

        /// <summary>
        /// Orders slots 1..n of a count-first array with the Common helpers: ascending going up,
        /// descending going down. It then copies the count back into slot 0, whatever the helper
        /// left there.
        /// </summary>
        private static double[] sortExternalRadiiGivenHeight(double[] unsortedExternalRadii, bool goingUp, double curHeight)
        {
            double[] sortedExternalRadii = new double[Convert.ToInt32(unsortedExternalRadii[0]) + 1];
            if (goingUp == true)
            {
                sortedExternalRadii = Common.Functions.orderAscendently(unsortedExternalRadii, Convert.ToInt32(unsortedExternalRadii[0]), false);
            }
            else
            {
                sortedExternalRadii = Common.Functions.orderDescendently(unsortedExternalRadii, Convert.ToInt32(unsortedExternalRadii[0]), false);
            }

            sortedExternalRadii[0] = unsortedExternalRadii[0];

            return sortedExternalRadii;
        }

        
        /// <summary>
        /// Reports whether inputRadius is already stored for inputHeight in
        /// revolveCalcsSortComplex. Each row j from 1 to revolveCalcsSortComplexTot holds a height
        /// in column 0 and revolveCalcsSortComplexLocal[j] radii from column 1. Heights match on
        /// absolute value rounded to 3 decimals, so -2.0004 matches 2. Radii match on value rounded
        /// to 3 decimals. The scan stops at the first hit.
        /// </summary>
        public static bool alreadyPresentComplexArrays(double inputRadius, double inputHeight)
        {
            bool alreadyPresent = false;
            double otherRadii = 0;
            double otherHeight = 0;
            int j = 0;
            do
            {
                j++;
                otherHeight = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[j, 0];

                if (Math.Round(Math.Abs(inputHeight), 3) == Math.Round(Math.Abs(otherHeight), 3))
                {
                    int k = 0;
                    do
                    {
                        k++;
                        otherRadii = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[j, k];
                        if (Math.Round(inputRadius, 3) == Math.Round(otherRadii, 3))
                        {
                            alreadyPresent = true;
                            break;
                        }
                    } while ((k < XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[j]));
                }
            } while ((alreadyPresent == false) && (j < XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot));

            return alreadyPresent;
        }


        /// <summary>
        /// Classifies one radius at curHeight, taking a count-first allRadii. It returns 1 for
        /// external, -1 for internal, and 2 for external with a 0 radius placed before it. Going
        /// up, a chain of rules decides, using the radius's rank among the sorted radii,
        /// internalRadius, and indices from determineOriginalIndexFromVals. Going down, four or
        /// more entries are judged directly; fewer are judged from a recursive going-up verdict.
        /// The going-up path never recurses, so recursion is one level deep, but that path can
        /// write prevRadiusType and the revolveHasHole tables.
        /// </summary>
        private static int radiusIsExternal(double curRadius, double[] allRadii, double curHeight, bool goingUp, double[] allHeights, int curHeightCount, double internalRadius, bool negativeHeightsCase, double[] lastExternalRadii)
        {
            int extVal = -1;
            bool maxRadius = false;
            bool minRadius = false;
            // maxVal and minVal cover positive radii only.
            double maxVal = 0;
            double minVal = 999999;

            int cLoc = GartaTia.Revolve.Functions.determineOriginalIndexFromVals(curRadius, curHeight);

            int i = 0;
            do
            {
                i++;

                if (allRadii[i] > 0)
                {
                    if (allRadii[i] > maxVal)
                        maxVal = allRadii[i];
                    
                    if (allRadii[i] < minVal)
                        minVal = allRadii[i];
                }

            } while (i < allRadii[0]);

            double[] smallRadii = Common.Functions.orderAscendently(allRadii, Convert.ToInt32(allRadii[0]), false);
            double[] smallRadii2 = null;
            // smallRadii2 repeats the sorted radii from slot 1. The exception is going up with a
            // nonzero internalRadius below every positive radius: that value is put first and the
            // rest shift up a slot. An internalRadius of -1 counts as below, so -1 can appear as
            // smallRadii2[1]. Example: radii 4 and 6 with internalRadius 2 give 2, 4, 6 and
            // smallCount 3.
            if ((internalRadius != 0) && (goingUp != false))
            {
                smallRadii2 = new double[smallRadii.GetLength(0) + 1];
                if (internalRadius < minVal)
                {
                    smallRadii2[1] = internalRadius;
                    System.Array.Copy(smallRadii, 1, smallRadii2, 2, smallRadii.GetLength(0) - 1);
                }
                else
                {
                    smallRadii2 = new double[smallRadii.GetLength(0)];
                    System.Array.Copy(smallRadii, 1, smallRadii2, 1, smallRadii.GetLength(0) - 1);
                }
            }
            else
            {
                smallRadii2 = new double[smallRadii.GetLength(0)];
                System.Array.Copy(smallRadii, 1, smallRadii2, 1, smallRadii.GetLength(0) - 1);
            }
            int smallCount = smallRadii2.GetLength(0) - 1;

            if (maxVal == curRadius)
                maxRadius = true;

            if (minVal == curRadius)
                minRadius = true;

            // Quick rules apply when the radii differ, there are at least two, and internalRadius
            // is nonzero. Going up, the smallest radius is external if it rounds to 0 or equals
            // internalRadius at 3 decimals. Going down, the largest radius is external unless it
            // equals internalRadius.
            if ((minVal != maxVal) && (internalRadius != 0) && (allRadii[0] >= 2))
            {
                if ((goingUp == true) && (minRadius != false))
                {
                    if ((Math.Round(curRadius, 3) == 0) || (Math.Round(curRadius, 3) == Math.Round(internalRadius, 3)))
                        extVal = 1;
                }
                else if (goingUp == false)
                {
                    if ((maxRadius == true) && (Math.Round(curRadius, 3) != Math.Round(internalRadius, 3)))
                        extVal = 1;
                }
            }

            if (extVal == -1)
            {
                
                if (goingUp == true)
                {
                    // External radii (max. 2) (possibly 3)
                    if (smallCount <= 2)
                    {
                        // firstRadius is the first positive entry of smallRadii2 other than
                        // curRadius, and it is only looked for when there are exactly two entries.
                        // Otherwise it stays 0, so the rule curRadius < firstRadius cannot fire.
                        double firstRadius = 0;
                        if (smallCount == 2) // two external radii
                        {
                            int k = 0;
                            do
                            {
                                k++;
                                if (smallRadii2[k] > 0)
                                {
                                    if (smallRadii2[k] != curRadius)
                                    {
                                        firstRadius = smallRadii2[k];
                                        break;
                                    }
                                }
                            } while (k < smallCount);
                        }

                        double biggerRadius = curRadius;
                        double smallerRadius = internalRadius;
                        if (internalRadius > curRadius)
                        {
                            biggerRadius = internalRadius;
                            smallerRadius = curRadius;
                        }

                        // The first rule that holds wins. (1) A lone radius equal to
                        // internalRadius. (2) A lone radius, with internalRadius -1, that equals
                        // the file's minimum radius away from the maximum height. (3) A radius
                        // smaller than the other entry. (4) A radius not equal to internalRadius,
                        // with the other entry at or below internalRadius, and the radius itself
                        // at or below internalRadius or within 8% of it. Example: internalRadius
                        // 10 and radius 9.5 give 0.5/10 = 0.05, which passes; radius 11 gives 1/11
                        // = 0.09, which fails.
                        if ((smallRadii.GetLength(0) == 2) && (internalRadius == curRadius))
                        {
                            extVal = 1;
                        }
                        else if ((smallRadii.GetLength(0) == 2) && (internalRadius == -1) && (curRadius == XML.XMLObjects.Main.curFile_XML.revolvePreValsMinRadius) && (Math.Abs(curHeight) != Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight)))
                        {
                            extVal = 1;
                        }
                        else if (curRadius < firstRadius)
                        {
                            extVal = 1;
                        }
                        else if ((firstRadius <= internalRadius) && (curRadius != internalRadius) && ((curRadius <= internalRadius) || (((biggerRadius - smallerRadius) / biggerRadius) <= 0.08)))
                        {
                            extVal = 1;
                        }
                        else if (firstRadius == internalRadius)
                        {
                            if (smallRadii.GetLength(0) == 3)
                            {
                                extVal = 1;
                            }
                            else if ((smallRadii.GetLength(0) == 2) && (firstRadius != 0) && (curHeight < 0) && (Math.Abs(curHeight) != Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight)))
                            {
                                double[] rowRadii = GartaTia.Revolve.Functions.getRadiiGivenHeight(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight, true, negativeHeightsCase); // get externals for max height
                                rowRadii = Common.Functions.orderAscendently(rowRadii, Convert.ToInt32(rowRadii[0]), false);

                                if (Math.Round(rowRadii[1], 3) == Math.Round(curRadius, 3))
                                {
                                    extVal = 1;
                                }
                            }
                        }
                    }
                    else if (smallCount == 3) // internal (maybe 0)
                    {
                        // With three entries, the smallest is external. The middle one is external
                        // when its index is one less than the smallest's. If the smallest has
                        // index 0, the middle one is also external in two cases. One is at the
                        // maximum height, with its index one less than the largest's. The other is
                        // within 8% above internalRadius, with its index one more than the
                        // largest's.
                        if (smallRadii2[1] == curRadius)
                        {
                            extVal = 1;
                        }
                        else if (smallRadii2[2] == curRadius)
                        {
                            int loc1 = GartaTia.Revolve.Functions.determineOriginalIndexFromVals(smallRadii2[1], curHeight);
                            int loc2 = GartaTia.Revolve.Functions.determineOriginalIndexFromVals(smallRadii2[3], curHeight);

                            if ((cLoc + 1 == loc1))
                            {
                                extVal = 1;
                            }
                            else if ((loc1 == 0) && (Math.Round(Math.Abs(curHeight), 3) == Math.Round(Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight), 3)) && ((cLoc + 1 == loc2)))
                            {
                                extVal = 1;
                            }
                            else if ((loc1 == 0) && (curRadius > internalRadius) && ((curRadius - internalRadius) / curRadius) <= 0.08 && (cLoc == loc2 + 1))
                            {
                                extVal = 1;
                            }
                        }
                    }
                    else if (smallCount >= 4)
                    {
                        // With four or more entries at the maximum height (by magnitude), only the
                        // smallest calculated radius is external.
                        if (Math.Abs(curHeight) == Math.Abs(XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight))
                        {
                            if (curRadius == smallRadii[1])
                            {
                                extVal = 1;
                            }
                        }
                        else
                        {
                            // slope should 'never' be sudden here (the algorithm supposes continuity)
                            // o1 - smaller
                            // o2 - bigger
                            // o3 - intermediate               
                            int[] origInd = new int[smallRadii2.GetLength(0)];
                            // Away from the maximum height, every entry's index is looked up. If
                            // the two smallest entries have neighbouring indices, either of them
                            // is external. Otherwise the second smallest is external when the
                            // smallest equals internalRadius.
                            int k = 0;
                            do
                            {
                                k++;
                                origInd[k] = GartaTia.Revolve.Functions.determineOriginalIndexFromVals(smallRadii2[k], curHeight);
                            } while (k < smallRadii2.GetLength(0) - 1);

                            if (origInd[1] == 0) // is 0 internal
                            {
                                // do nothing i.e. no external radius to be calculated
                            }
                            else if (((origInd[1] + 1 == origInd[2]) || (origInd[2] + 1 == origInd[1])))
                            {
                                if ((curRadius == smallRadii2[1]) || (curRadius == smallRadii2[2]))
                                {
                                    extVal = 1;
                                    // external radius should be determined in some segments, e.g. higher and lower than radiusTemp is, then select radiusTemp, otherwise select the other one
                                }
                            }
                            else // also [1] must equal internalRadius for current algorithm
                            {
                                if ((curRadius > smallRadii2[1]) && (smallRadii2[1] == internalRadius) && (curRadius == smallRadii2[2]))
                                {
                                    extVal = 1;
                                }
                            }
                        }
                    }
                    
                    if (extVal == -1)
                    {
                        // This is the only case that returns 2. It needs two entries with the
                        // inserted -1 first, the second height index, and exactly one stored
                        // complex row, at height 0. allExternalRadiiGivenHeight then places a 0
                        // before this radius.
                        if ((smallCount == 2) && (smallRadii2[1] == -1) && (curHeightCount == 2) && (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot == 1) && (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[1, 0] == 0))
                        {
                            extVal = 2;
                        }
                        else if ((smallCount == 3) && (internalRadius == -1))
                        {
                            // With three entries and internalRadius -1, entry 1 is the inserted
                            // -1. The test is whether the middle entry's index is one more than
                            // the largest's.
                            int loc1 = GartaTia.Revolve.Functions.determineOriginalIndexFromVals(smallRadii2[2], curHeight);
                            int loc2 = GartaTia.Revolve.Functions.determineOriginalIndexFromVals(smallRadii2[3], curHeight);

                            if ((loc1 == loc2 + 1))
                            {
                                extVal = 1;
                            }
                        }
                        else if ((goingUp != false) && (curRadius < (0.7 * minRadiusGoingDown)) && (lastExternalRadii != null) && (smallCount > 2) && (lastExternalRadii[0] > 0) && (internalRadius > 0) && (curRadius > (1.1 * internalRadius)))
                        {
                            // conditions for possible scaling by addition - growing structure with big steps
                            // made only for cases of (more than 2) calculated radii                            
                            int radDim = Convert.ToInt32(allRadii[0]);
                            // The scaling rule has entry conditions. curRadius must be below 0.7
                            // of minRadiusGoingDown and above 1.1 times a positive internalRadius.
                            // There must be more than two entries and a non-empty
                            // lastExternalRadii. Then curRadius must be the smallest calculated
                            // radius and at most 35% of the largest. Example: radii 3, 5 and 10
                            // give 3/10 = 0.3, which passes.
                            double[] rads3 = Common.Functions.orderAscendently(allRadii, radDim, false);

                            if ((curRadius == rads3[1]) && ((curRadius / rads3[radDim]) <= 0.35))
                            {
                                bool useExt = true;

                                // The last height index has no next height, so the rule stops
                                // there. Otherwise the radius stays internal when the next
                                // height's smallest radius is below it.
                                if (curHeightCount >= allHeights.GetLength(0) - 1)
                                    useExt = false;

                                if (useExt != false)
                                {
                                    // check the next height's smallest calculated radius
                                    double nextHeight = allHeights[curHeightCount + 1];
                                    double[] nextHeightRadii = GartaTia.Revolve.Functions.getRadiiGivenHeight(nextHeight, goingUp, negativeHeightsCase);
                                    nextHeightRadii = Common.Functions.orderAscendently(nextHeightRadii, Convert.ToInt32(nextHeightRadii[0]), false);

                                    useExt = true;
                                    if ((nextHeightRadii[1] < curRadius))
                                        useExt = false;

                                    if (useExt != false)
                                    {
                                        // curRadius is compared with the stored externals,
                                        // normally with the smallest stored value and then
                                        // bracketed by that value. If curRadius exceeds the
                                        // largest stored value, it is compared with that value
                                        // instead and bracketed by curRadius. The brackets are up
                                        // to 8, 15, 25 and above, needing ratios of 0.1, 0.25, 0.4
                                        // and 0.6. Example: stored 12 and 30 with curRadius 4 give
                                        // 4/12 = 0.33 in the 15 bracket, which passes 0.25. Stored
                                        // 5 and 6 with curRadius 20 give 6/20 = 0.3 in the 25
                                        // bracket, which fails 0.4.
                                        int biggestStored = Convert.ToInt32(lastExternalRadii[0]);
                                        double[] storedRadii = Common.Functions.orderAscendently(lastExternalRadii, biggestStored, false);
                                        double smallerStored = storedRadii[1];
                                        bool biggerStored = true;

                                        if (curRadius > storedRadii[biggestStored])
                                        {
                                            smallerStored = storedRadii[biggestStored];
                                            biggerStored = false;
                                        }

                                        useExt = false;
                                        if (biggerStored == true)
                                        {
                                            if (smallerStored <= 8)
                                            {
                                                if ((curRadius / smallerStored) >= 0.1)
                                                    useExt = true;
                                            }
                                            else if (smallerStored <= 15)
                                            {
                                                if ((curRadius / smallerStored) >= 0.25)
                                                    useExt = true;
                                            }
                                            else if (smallerStored <= 25)
                                            {
                                                if ((curRadius / smallerStored) >= 0.4)
                                                    useExt = true;
                                            }
                                            else
                                            {
                                                if ((curRadius / smallerStored) >= 0.6)
                                                    useExt = true;
                                            }
                                        }
                                        else
                                        {
                                            if (curRadius <= 8)
                                            {
                                                if ((smallerStored / curRadius) >= 0.1)
                                                    useExt = true;
                                            }
                                            else if (curRadius <= 15)
                                            {
                                                if ((smallerStored / curRadius) >= 0.25)
                                                    useExt = true;
                                            }
                                            else if (curRadius <= 25)
                                            {
                                                if ((smallerStored / curRadius) >= 0.4)
                                                    useExt = true;
                                            }
                                            else
                                            {
                                                if ((smallerStored / curRadius) >= 0.6)
                                                    useExt = true;
                                            }
                                        }

                                        if (useExt != false)
                                            extVal = 1;

                                    } // else keep to internal
                                }
                            }
                        }
                    }
                    
                    if ((extVal == -1) && (smallCount >= 2)) // for multiple radii: check for height sudden changes - then would be internal, not external
                    {
                        // The radius is recorded as a hole radius for its pair of heights when
                        // curRadius is below 95% of minRadiusGoingDown and a next height exists
                        // that is higher and within 10% (curHeight/nextHeight at least 0.9, e.g. 9
                        // and 10). The verdict stays -1.
                        if ((curRadius < (0.95 * minRadiusGoingDown)) && (curHeightCount < allHeights.GetLength(0) - 1)) // if the radius is substantially lower than the one being considered internal here
                        {
                            double nextHeight = allHeights[curHeightCount + 1];
                            double prevHeight = allHeights[curHeightCount - 1];

                            if ((nextHeight > curHeight) && (((curHeight / nextHeight) >= 0.9)))
                            {
                                // check if already present in complex array; also if next is still higher or not

                                int cnt = 0;
                                bool foundComplex = false;
                                int unCnt = 0;
                                // Rows 1..revolveHasHoleExternalHeightsCount hold a pair of
                                // heights in columns 1 and 2. Their radii sit in
                                // revolveHasHoleExternalRadii and are counted in
                                // revolveHasHoleExternalRadiiCount. A row matches when, by
                                // magnitude, it is (curHeight, nextHeight) or (prevHeight,
                                // curHeight). The scan stops at the first matching row, remembered
                                // in unCnt, after checking it for curRadius at 2 decimals.
                                if (XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeightsCount > 0)
                                {                                  
                                    do // take it into account when checking in the future (2 or 3 heights - larger)
                                    {
                                        cnt++;
                                        bool foundComplexLevel = false;
                                        if ((Math.Abs(curHeight) == Math.Abs(XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeights[cnt, 1]) && (Math.Abs(nextHeight) == Math.Abs(XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeights[cnt, 2]))))
                                        {
                                            foundComplexLevel = true;
                                        }
                                        else if ((Math.Abs(curHeight) == Math.Abs(XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeights[cnt, 2]) && (Math.Abs(prevHeight) == Math.Abs(XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeights[cnt, 1]))))
                                        {
                                            foundComplexLevel = true;
                                        }
                                        
                                        if (foundComplexLevel == true)
                                        {
                                            unCnt = cnt;
                                            // check if radius already exists at this level
                                            int cnt2 = 0;
                                            do
                                            {
                                                cnt2++;
                                                if (Math.Round(curRadius, 2) == Math.Round(XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadii[cnt, cnt2], 2))
                                                {
                                                    foundComplex = true;
                                                    break;
                                                }
                                            } while (cnt2 < XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadiiCount[cnt]);
                                        }
                                    } while ((foundComplex == false) && ((unCnt == 0) && (cnt < XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeightsCount)));
                                }

                                // A new radius is added to the matching row only while that row
                                // holds fewer than two. With no matching row, a new row is opened
                                // for (curHeight, nextHeight) with this radius as its first entry.
                                if (foundComplex == false)
                                {
                                    if (unCnt > 0)
                                    {
                                        if (XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadiiCount[unCnt] < 2)
                                        {
                                            XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadiiCount[unCnt] = XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadiiCount[unCnt] + 1;
                                            XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadii[unCnt, XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadiiCount[unCnt]] = curRadius;
                                        }
                                    }
                                    else
                                    {
                                        XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeightsCount = XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeightsCount + 1;
                                        XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeights[XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeightsCount, 1] = curHeight;
                                        XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeights[XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeightsCount, 2] = nextHeight;
                                        XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadiiCount[XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeightsCount] = 1;
                                        XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadii[XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeightsCount, XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalRadiiCount[XML.XMLObjects.Main.curRevolve_XML.revolveHasHoleExternalHeightsCount]] = curRadius;
                                    }
                                }
                            }
                        }
                    }                    
                }
                else if (smallCount >= 4) // GOING DOWN CASE
                {
                    // o1 - smaller
                    // o2 - bigger
                    // o3 - intermediate               
                    int[] origInd = new int[smallRadii2.GetLength(0)];
                    // Going down with four or more entries uses the same index test as going up,
                    // but on the third and fourth smallest entries. Either is external when their
                    // indices are neighbours, unless the smallest has index 0.
                    int k = 0;
                    do
                    {
                        k++;
                        origInd[k] = GartaTia.Revolve.Functions.determineOriginalIndexFromVals(smallRadii2[k], curHeight);                        
                    } while (k < smallRadii2.GetLength(0) - 1);

                    if (origInd[1] == 0) // is 0 internal
                    {
                        // do nothing i.e. no external radius to be calculated                        
                    }
                    else if (((origInd[3] + 1 == origInd[4]) || (origInd[4] + 1 == origInd[3])))
                    {
                        if ((curRadius == smallRadii2[3]) || (curRadius == smallRadii2[4]))
                        {
                            extVal = 1;
                            // external radius should be determined in some segments, e.g. higher and lower than radiusTemp is, then select radiusTemp, otherwise select the other one
                        }
                    }
                }
                else
                {
                    // With fewer than four entries going down, the going-up verdict for the same
                    // radius comes first. The cases below may return 1 at once. Otherwise a
                    // going-up -1 makes this radius external, and a going-up 1 leaves it internal.
                    int extVal2 = radiusIsExternal(curRadius, allRadii, curHeight, true, allHeights, curHeightCount, internalRadius, negativeHeightsCase, lastExternalRadii);
                    if (allRadii[0] == 1) // supposing stronger case eg 'z <= 12.8-0.3z' giving '-19.899' and thus considering only the external case, but NOT considering that both could be external (needs iterations).
                    {
                        // another requirement: if eg '0.3 with 0.4' exists, '-19.899' should now be 0.4 also!
                        // now eg '-19.899' type case
                        if (negativeHeightsCase == true)
                            return 1;

                        // A lone radius that the going-up test calls external is returned as
                        // external. The exception is a stored complex row whose absolute height
                        // comparingSimilarVals matches curHeight and that already holds a similar
                        // radius. In that case it falls through with extVal2 at 1 and ends
                        // internal.
                        if (extVal2 == 1)
                        {
                            bool alreadyPresent = true;
                            double prevRadius = 0;
                            double prevHeight = 0;
                            double[] prevArr;
                            int j = 0;
                            do
                            {
                                j++;
                                prevHeight = Math.Abs(XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[j, 0]);
                                if (Common.Functions.comparingSimilarVals(prevHeight, curHeight, 0.99))
                                {
                                    prevArr = GartaTia.Revolve.Functions.getComplexRadiiFromHeight(j);
                                    foreach (double radInd in prevArr)
                                    {
                                        prevRadius = Convert.ToDouble(radInd);
                                        if (Common.Functions.comparingSimilarVals(prevRadius, curRadius, 0.99))
                                        {
                                            alreadyPresent = false; // from this info - eg '-19.899'
                                            break;                                            
                                        }
                                    }
                                }

                            } while ((alreadyPresent != false) && (j < XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot));

                            if (alreadyPresent != false)
                            {
                                return 1; // important internal/external opposing instruction
                            }
                        }                        
                    }
                    else if (allRadii[0] == 2)
                    {
                        // 2 radii down then see external for one down
                        if (smallRadii2.GetLength(0) == 3)
                        {
                            // With two radii in the negative-heights case, 1 is returned when the
                            // smaller one's index is one more than the larger's.
                            int cLoc2 = GartaTia.Revolve.Functions.determineOriginalIndexFromVals(smallRadii2[1], curHeight);
                            int cLoc3 = GartaTia.Revolve.Functions.determineOriginalIndexFromVals(smallRadii2[2], curHeight);

                            if ((negativeHeightsCase == true) && (cLoc2 == cLoc3 + 1))
                            {
                                return 1;
                            }
                        }

                        // Both radii get the going-up test, which may record hole radii as a side
                        // effect. r counts those called external, and preds counts which of those
                        // are already stored for this height. When both are external and exactly
                        // one is stored, the unstored one ends external and the stored one
                        // internal.
                        double[] extRadii = new double[3];
                        int p = 0;
                        int r = 0;
                        int preds = 0;
                        do
                        {
                            p++;
                            int isExt = radiusIsExternal(allRadii[p], allRadii, curHeight, true, allHeights, curHeightCount, internalRadius, negativeHeightsCase, lastExternalRadii);
                            if (isExt > 0)
                            {
                                r++;

                                bool presCheck = alreadyPresentComplexArrays(allRadii[p], curHeight);

                                if (presCheck == true)
                                    preds++;

                                extRadii[r] = allRadii[p];
                            }
                        } while (p < allRadii[0]);

                        if (r == 2)
                        {
                            if (preds == 1)
                            {
                                // determine if discrepancy already exists, only then
                                if (alreadyPresentComplexArrays(curRadius, curHeight) != true)
                                {
                                    extVal2 = -1;
                                }
                            }
                        }                        
                    }

                    if (extVal2 == -1)
                        extVal = 1;
                }
            }

            // A pair rule applies at exactly the maximum height (not its magnitude) with two
            // entries, in allRadii slot order. The first radius, if still internal and above
            // internalRadius, becomes external when internalRadius is at least 65% of it. With
            // internalRadius -1, it becomes external when it is at most 55% of the file's maximum
            // radius. prevRadiusType then turns the second radius internal if it was external.
            // Example: internalRadius 7 with radii 10 then 12 gives 7/10 = 0.7, so 10 is external
            // and 12 internal.
            if ((curHeight == XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight) && (smallCount == 2))
            {
                if ((curRadius == allRadii[1]) && (extVal == -1)) // both cases
                {
                    if ((curRadius > internalRadius) && ((internalRadius != -1 && ((internalRadius / curRadius) >= 0.65)) || ((internalRadius == -1) && ((curRadius / XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius) <= 0.55))))
                    {
                        prevRadiusType = -3;
                        extVal = 1;
                    }
                }
                else if ((curRadius == allRadii[2]) && (extVal == 1) && (prevRadiusType == -3) && (allRadii[1] > internalRadius)) // internal always and also check previous, etc.
                {
                    if ((internalRadius != -1 && ((internalRadius / allRadii[1]) >= 0.65)) || ((internalRadius == -1) && ((allRadii[1] / XML.XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius) <= 0.55)))
                        extVal = -1;
                }
            }

            return extVal;
        }


        /// <summary>
        /// Derives revolveCalcsSortComplexMaxRadiusGap as one tenth of the mean absolute difference
        /// between the radii found over all heights. allHeights is read from slot 1, skipping slot
        /// 0. The radii are gathered into an array sized from revolvePreValsCount, so their total
        /// must not exceed that count.
        /// </summary>
        public static void calculatingAverGoingUpGap(double[] allHeights)
        {
            // calculating average gap, for each complex height
            int maxIndex = allHeights.GetLength(0) - 1;
            int i = 0;
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAver = 0;
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAverCount = 0;
            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMaxRadiusGap = 0;

            double[] radiiComplexArr = new double[XML.XMLObjects.Main.curFile_XML.revolvePreValsCount + 1];
            int radiiComplexCount = 0;

            do // collecting the radii of all heights into 'radiiComplexArr'
            {
                i++;
                // Radii are taken going up and without the negative-heights case.
                double[] allRadiiArr2 = GartaTia.Revolve.Functions.getRadiiGivenHeight(allHeights[i], true, false);
                int j = 0;
                do
                {
                    j++;
                    radiiComplexCount++;
                    radiiComplexArr[radiiComplexCount] = allRadiiArr2[j];
                } while (j < allRadiiArr2[0]);

            } while (i < maxIndex);           

            i = 0;
            // Every ordered pair of positive radii that differ at 3 decimals adds its difference,
            // so each pair counts twice and the mean is unchanged. Example: radii 2, 3 and 5 give
            // differences 1, 3 and 2, twice each, so the mean is 12/6 = 2 and the gap 0.2. With no
            // such pair the mean and gap stay 0.
            do // determining per-height average increment
            {
                i++;
                int j = 0;
                do
                {
                    j++;
                    if ((i != j) && (Math.Round(radiiComplexArr[i], 3) != Math.Round(radiiComplexArr[j], 3)) && (radiiComplexArr[i] > 0) && (radiiComplexArr[j] > 0))
                    {
                        XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAver = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAver +  Math.Abs(radiiComplexArr[i] - radiiComplexArr[j]);
                        XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAverCount = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAverCount + 1;
                    }
                } while (j < radiiComplexCount);
            } while (i < radiiComplexCount);

            if (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAverCount > 0)
            {
                XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAver = XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAver / XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAverCount;
            }
            else
            {
                XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAverCount = 0;
            }

            XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMaxRadiusGap = 0.1 * (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAver);
        }


        /// <summary>
        /// Reports whether targetRadius is already stored for targetHeight. Rows match on exact
        /// height, with no magnitude or rounding, unlike alreadyPresentComplexArrays. Radii are
        /// compared with comparingSimilarVals at 0.99 against the list from
        /// getComplexRadiiFromHeight. Once found, true is kept.
        /// </summary>
        public static bool checkAlreadyUsedGoingUp(double targetHeight, double targetRadius)
        {
            bool checkVal = false;
            int cnt = 0;
            do
            {
                cnt++;

                if (XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[cnt, 0] == targetHeight)
                {
                    double[] tempArr = GartaTia.Revolve.Functions.getComplexRadiiFromHeight(cnt);

                    foreach (double ind in tempArr)
                    {
                        double tempVal = Convert.ToDouble(ind);
                        if (Common.Functions.comparingSimilarVals(targetRadius, tempVal, 0.99))
                        {
                            checkVal = true;
                            break;
                        }
                    }                    
                }
            } while (cnt < XML.XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot);

            return checkVal;
        }


    }
}
