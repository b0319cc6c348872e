/*
 * Builds a table of height rows for a revolve and stores it in the shared curRevolve_XML fields:
 * revolveCalcsSortComplex holds a height in column 0 followed by that height's radii,
 * revolveCalcsSortComplexLocal holds the number of radii per row, and revolveCalcsSortComplexTot
 * holds the number of rows, all counted from 1. Both methods get valid heights and radii from
 * GartaTia.Revolve.Functions as arrays whose slot 0 holds the entry count.
 * sortingRevolveArraysSimple handles at most three heights and two radii and writes fixed row
 * patterns for them. sortingRevolveArraysComplex walks the heights upward and then downward and
 * appends one row for each height where Functions.allExternalRadiiGivenHeight returns radii.
 */
using System;
using GartaTia;
using Common;
using XML;
using XMLObjects = XML.XMLObjects;

namespace GartaTia.Revolve.Generation
{
    /// <summary>
    /// Static helpers only; both methods read and write the global XMLObjects.Main.curFile_XML and
    /// curRevolve_XML objects rather than taking parameters.
    /// </summary>
    class Main
    {   
        /// <summary>
        /// Returns true as soon as there are at most three valid heights, at most two valid radii
        /// and the main circle counts as inside, even when none of the fixed patterns below matches
        /// and no row is written; a false result leaves the shared table untouched.
        /// </summary>
        public static bool sortingRevolveArraysSimple()
        {
            bool sortingRevolveArrays = false;
            // Slot 0 of the returned array holds the number of heights and the heights follow from
            // slot 1; with one height or none, the call is repeated with true and that count is
            // used instead.
            double[] validHeights = GartaTia.Revolve.Functions.getAllValidHeights(false);

            int validHeightsCount = (int)validHeights[0];
            if (validHeightsCount <= 1)
            {
                validHeights = GartaTia.Revolve.Functions.getAllValidHeights(true);
                validHeightsCount = (int)validHeights[0];
            }
            validHeights = Common.Functions.orderAscendently(validHeights, validHeightsCount, false);
            // One less than the array length, i.e. the number of slots after the count slot; it is
            // the base of the 90% test below.
            int heightsMax = validHeights.GetLength(0) - 1;

            // Counts negative entries in the file's raw revolvePreValsHeight values, not in
            // validHeights.
            int heightCircleCountBelowZero = 0;
            foreach (double revolvePreValsHeight in XMLObjects.Main.curFile_XML.revolvePreValsHeight)
            {
                double height = (double)revolvePreValsHeight;
                if (height < 0) { heightCircleCountBelowZero++; }
            }

            bool MainCircleInside = true;
            // The main circle is taken as outside only when negative raw heights exceed 90% of
            // heightsMax; with heightsMax 3 the limit is 2.7, so three negative heights mark it
            // outside and two do not.
            if (heightCircleCountBelowZero > 0.9 * heightsMax)
            {
                MainCircleInside = false;
            }

            double[] validRadii = GartaTia.Revolve.Functions.getAllValidRadii();
            int validRadiiCount = (int)validRadii[0];
            validRadii = Common.Functions.orderAscendently(validRadii, validRadiiCount, false);

            // Only a very small profile is handled here; with more heights or radii the result
            // stays false and nothing is written.
            if (validHeightsCount <= 3 && validRadiiCount <= 2)
            {
                if (MainCircleInside)
                {
                    sortingRevolveArrays = true;
                    double height = 0;
                    // One row per height, 1-based: column 0 holds the number of radii found at
                    // that height and columns 1 onward hold the radii, so two radii at the second
                    // height give radiiValid[2,0] = 2 with the values in [2,1] and [2,2].
                    double[,] radiiValid = new double[validHeightsCount + 1, validRadiiCount + 1];
                    int countZero = 0;
                    int countOne = 0;
                    // These record the positions (1 to 3) of heights with exactly one radius and
                    // with exactly two radii; four slots fit the at most three heights with slot 0
                    // unused.
                    int[] heights_1Radius = new int[3 + 1];
                    int countTwo = 0;
                    int[] heights_2Radii = new int[3 + 1];
                    // A do-while, so position 1 is always read; it stops after validHeightsCount
                    // positions.
                    do
                    {
                        countZero++;
                        height = validHeights[countZero];
                        // The returned array uses the same layout: radii[0] is the count and
                        // radii[1] onward the radii.
                        double[] radii = GartaTia.Revolve.Functions.getRadiiGivenHeight(height, false, false);
                        radiiValid[countZero, 0] = radii[0];
                        int count = 0;
                        // A height without radii keeps only the 0 count in column 0 and joins
                        // neither position list.
                        if (radii[0] > 0)
                        {
                            if (radii[0] == 1)
                            {
                                countOne++;
                                heights_1Radius[countOne] = countZero;
                            }
                            else if (radii[0] == 2)
                            {
                                countTwo++;
                                heights_2Radii[countTwo] = countZero;
                            }
                            do
                            {
                                count++;
                                radiiValid[countZero, count] = radii[count];
                            }
                            while (count < radii[0]);
                        }
                    }
                    while (countZero < validHeightsCount);



                    // n is the row being written and f the column of the next radius in that row,
                    // both read back from the shared counters after each increment.
                    int n = 0;
                    int f = 0;
                    // The fixed patterns are written only for exactly three heights.
                    if (validHeightsCount == 3)
                    {
                        // Pattern of two single-radius heights and one two-radius height; nothing
                        // is written when revolveCalcsHasZeroRadius is -1.
                        if (countOne == 2 && countTwo == 1)
                        {
                            if (XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroRadius != -1)
                            {
                                // Case where positions 1 and 2 each have one radius, so position 3
                                // carries the two radii; rows are written only when the first
                                // height's radius is larger than the second's.
                                if (heights_1Radius[1] == 1 && heights_1Radius[2] == 2 || heights_1Radius[1] == 2 && heights_1Radius[2] == 1)
                                {
                                    if (radiiValid[1, 1] > radiiValid[2, 1])
                                    {
                                        // These four rows are appended after any rows already in
                                        // the table, raising revolveCalcsSortComplexTot and each
                                        // row's Local count from their current values. Sequence:
                                        // first height with radius 0, second height with 0 then
                                        // its radius, third height with both its radii, then the
                                        // first height again with its radius.
                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot + 1;
                                        n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[1];
                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] + 1;
                                        f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 1] = 0;

                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot + 1;
                                        n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[2];
                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] + 1;
                                        f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, f] = 0;
                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] + 1;
                                        f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, f] = radiiValid[2, 1];

                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot + 1;
                                        n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[3];
                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] + 1;
                                        f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, f] = radiiValid[3, 1];
                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] + 1;
                                        f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, f] = radiiValid[3, 2];

                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot + 1;
                                        n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[1];
                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] + 1;
                                        f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, f] = radiiValid[1, 1];
                                    }
                                }
                                else if (heights_2Radii[1] == 2)
                                {
                                    // Case where the middle position carries the two radii. Unlike
                                    // the branch above, Tot and the Local counts are set to fixed
                                    // values, so rows 1 to 5 are overwritten instead of appended
                                    // to.
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = 1;
                                    n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                                    // Rows written: first height with 0, third height with 0,
                                    // third height with its radius, middle height with both radii,
                                    // first height with its radius.
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[1];
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = 1;
                                    f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 1] = 0;

                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = 2;
                                    n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[3];
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = 1;
                                    f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 1] = 0;

                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = 3;
                                    n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[3];
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = 1;
                                    f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 1] = radiiValid[3, 1];

                                    // aa and bb set the order of the middle height's two radii: if
                                    // its second radius equals the third height's radius, that one
                                    // is written first, so row 4 starts with the value row 3 ended
                                    // on. Middle radii 6 and 9 with a third-height radius of 9
                                    // give row 4 = 9, 6.
                                    int aa = 1;
                                    int bb = 2;
                                    if (radiiValid[2, 2] == radiiValid[3, 1])
                                    {
                                        aa = 2;
                                        bb = 1;
                                    }

                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = 4;
                                    n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[2];
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = 1;
                                    f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 1] = radiiValid[2, aa];
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = 2;
                                    f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 2] = radiiValid[2, bb];

                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = 5;
                                    n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[1];
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = 1;
                                    f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                                    XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 1] = radiiValid[1, 1];
                                }
                            }
                        }
                        else if (validHeightsCount == 3 && validRadiiCount >= 2)
                        {
                            // Two radii are padded with 0 as a third value so the rows below can
                            // use three radius slots.
                            if (validRadiiCount == 2)
                            {
                                double[] validRadiiAA = validRadii;
                                validRadii = new double[3 + 1];
                                validRadii[1] = validRadiiAA[1];
                                validRadii[2] = validRadiiAA[2];
                                validRadii[3] = 0;
                                validRadiiCount = 3;
                            }
                            // Both arrays are reordered over three slots after the padding. If the
                            // ordering leaves 0, 5 and 10 in slots 1 to 3 (radii 5 and 10), the
                            // rows become: first height 5, second height 5 and 0, third height 0,
                            // third height 10, first height 10.
                            validRadii = Common.Functions.orderAscendently(validRadii, 3, false);
                            validHeights = Common.Functions.orderAscendently(validHeights, 3, false);

                            // Rows 1 to 5 and their Local counts are set to fixed values here too,
                            // overwriting rather than appending.
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = 1;
                            n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[1];
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = 1;
                            f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, f] = validRadii[2];

                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = 2;
                            n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[2];
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = 2;
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 1] = validRadii[2];
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 2] = validRadii[1];

                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = 3;
                            n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[3];
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = 1;
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 1] = validRadii[1];

                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = 4;
                            n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[3];
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = 1;
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 1] = validRadii[3];

                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = 5;
                            n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = validHeights[1];
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = 1;
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 1] = validRadii[3];
                        }
                    }
                }
            }
            return sortingRevolveArrays;
        }



        /// <summary>
        /// Builds the table row by row from allExternalRadiiGivenHeight, optionally starting with a
        /// zero-height row, then making an upward and a downward pass over the heights; rows are
        /// appended after the current revolveCalcsSortComplexTot, which this method does not reset.
        /// </summary>
        public static void sortingRevolveArraysComplex()
        {
            // Reset on every call, before calculatingAverGoingUpGap is run on the heights.
            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAver = 9999;
            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexMinGapRadiiAverCount = 0;

            int n = 0;
            int f = 0;
            double height = 0;
            double[] validHeights = GartaTia.Revolve.Functions.getAllValidHeights(false);
            int validHeightsCount = (int)validHeights[0];
            // With two heights or fewer only the array is replaced by the true variant;
            // validHeightsCount changes later only if the negative-height test fires.
            if (validHeightsCount <= 2)
            {
                validHeights = GartaTia.Revolve.Functions.getAllValidHeights(true);
            }


            int heightCircleCountBelowZero = 0;
            // Walks every slot of validHeights, slot 0 included.
            foreach (double h in validHeights)
            {
                double height2 = (double)h;
                if (height2 < 0)
                    heightCircleCountBelowZero++;
            }

            bool onlyWorkRawHeights = false;
            // When at least half of validHeightsCount are negative (2 of 4 is enough), raw heights
            // are used: the true variant is loaded, the count updated, and
            // revolveCalcsHasZeroRadius is forced to 1 below so a zero-height row starts the
            // table.
            if (heightCircleCountBelowZero >= validHeightsCount * 0.5)
            {
                onlyWorkRawHeights = true;
                validHeights = GartaTia.Revolve.Functions.getAllValidHeights(true);
                validHeightsCount = (int)validHeights[0];
            }

            validHeights = Common.Functions.orderAscendently(validHeights, validHeightsCount, false);

            // Holds the radii of the last row appended during the passes and is passed to every
            // allExternalRadiiGivenHeight call; null until a row is added there.
            double[] lastRadii = null;

            Functions.calculatingAverGoingUpGap(validHeights);

            double[] validRadii = null;
            bool MainCircleOkay = true;
            // count numbers the pass: 1 is the upward pass and 2 the downward pass; the outer loop
            // ends when it reaches 3.
            int count = 1;
            // Lower radius bound passed to allExternalRadiiGivenHeight: 0 at start, -1 after a
            // zero-height row, then read from row 1 and lowered as smaller radii are stored.
            double minRadius = 0;
            validRadii = GartaTia.Revolve.Functions.getAllValidRadii();
            int validRadiiCount = (int)validRadii[0];
            validRadii = Common.Functions.orderAscendently(validRadii, (int)validRadii[0], false);
            // After ordering, slot 1 and slot validRadiiCount are saved as the file's minimum and
            // maximum radius; the maximum feeds the 10% and 65% tests below.
            XMLObjects.Main.curFile_XML.revolvePreValsMinRadius = validRadii[1];
            XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius = validRadii[validRadiiCount];

            if (onlyWorkRawHeights == true)
            {
                XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroRadius = 1;
            }

            // Values 1 and 2 start the table with a row at height 0 whose first radius is 0.
            if (XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroRadius == 1 || XMLObjects.Main.curRevolve_XML.revolveCalcsHasZeroRadius == 2)
            {
                height = 0;
                XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot + 1;
                n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = height;
                XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = 1;
                f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, f] = 0;

                minRadius = -1;
                // Asks for the radii at height 0 with the main circle allowed, position 1 and
                // lower bound 0; any positive radii returned are appended to the same row after
                // the 0.
                double[] radiiValid = Functions.allExternalRadiiGivenHeight(height, true, validHeights, 1, 0, onlyWorkRawHeights, lastRadii);
                if (radiiValid[0] > 0)
                {
                    int count2 = 0;
                    do
                    {
                        count2++;
                        if (radiiValid[count2] > 0)
                        {
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] + 1;
                            f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, f] = radiiValid[count2];
                        }
                    }
                    while (count2 < radiiValid[0]);
                }
                else
                {
                    //SOME RANDOM CASE OF 'radiiValid[0] == 0' DECIDED TO BE STOPPED HERE
                    bool toDo = true;
                    // No search is made when the smallest radius is positive and at most 10% of
                    // the largest (4 against a maximum of 50 passes, since the limit is 5), or
                    // when there are eight or more radii.
                    if (validRadii[1] > 0 && validRadii[1] <= 0.1 * XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius) { toDo = false; }
                    if (toDo == true)
                    {
                        if (validRadiiCount >= 8) { toDo = false; }
                    }
                    bool toDov = false;
                    if (toDo == true)
                    {
                        // Starts at position 2 and stops at the first height with radii under
                        // lower bound -1; the radii found are not stored.
                        int count3 = 1;
                        do
                        {
                            count3++;
                            if (count3 <= validHeightsCount)
                            {
                                height = validHeights[count3];
                                radiiValid = Functions.allExternalRadiiGivenHeight(height, true, validHeights, count3, -1, onlyWorkRawHeights, lastRadii);
                                if (radiiValid[0] > 0)
                                {
                                    toDov = true;
                                    break;
                                }
                            }
                        }
                        while (count3 < validHeightsCount);
                    }
                    // If nothing was found, or raw heights are in use, a row at the file's maximum
                    // height with radius 0 is appended, count set to 2 skips the upward pass, and
                    // the main circle is switched off for the remaining pass.
                    if (toDov == false || onlyWorkRawHeights == true)
                    {
                        height = XMLObjects.Main.curFile_XML.revolvePreValsMaxHeight;
                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot + 1;
                        n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;

                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = height;
                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = 1;
                        f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                        XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, f] = 0;

                        count = 2; //START AT THE BEGINNING, THE NEXT TRIPS UPON THIS RANDOM CASE
                        MainCircleOkay = false;
                    }
                }
                // Reset whenever the zero-height row was started.
                XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLastRadius = 0;
            }

            // With no heights neither pass runs.
            if (validHeightsCount > 0)
            {
                do
                {
                    int count2 = 0;
                    if (count == 2)
                    {
                        // The second pass walks the same heights in reverse order; count2 then
                        // counts positions in this reversed array.
                        validHeights = Common.Functions.orderDescendently(validHeights, validHeightsCount, false);
                    }
                    do
                    {
                        count2++;
                        height = validHeights[count2];
                        // A height equal to the last stored row's height is stepped over once, so
                        // a pass does not write two rows for the same height back to back; the
                        // first height of the downward pass is exempt, and stepping past the end
                        // stops the pass.
                        if (XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot >= 1)
                        {
                            if (!(count == 2 && count2 == 1))
                            {
                                if (height == XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot, 0])
                                {
                                    count2++;
                                    if (count2 > validHeightsCount)
                                    {
                                        break;
                                    }
                                    height = validHeights[count2];
                                }
                            }
                        }

                        // The main circle is allowed only in the first pass; the current position,
                        // lower bound and previous row are passed along.
                        double[] radiiValidNew = Functions.allExternalRadiiGivenHeight(height, MainCircleOkay, validHeights, count2, minRadius, onlyWorkRawHeights, lastRadii);

                        // Single large radius check, first pass only: the height is at or below
                        // the file's minimum height, the radius is at least 20 and at least 65% of
                        // the largest radius; 30 against a maximum of 40 gives 0.75 and passes.
                        if (MainCircleOkay && radiiValidNew[0]== 1 
                            && height <= XMLObjects.Main.curFile_XML.revolvePreValsMinHeight && radiiValidNew[1] >= 20
                            && radiiValidNew[1] / XMLObjects.Main.curFile_XML.revolvePreValsMaxRadius >= 0.65)
                        {
                            // Loads each arcsbundle object into tempObject[1] and, for a positive
                            // region not marked wrong, compares each arc circle with the main
                            // circle: centres rounded to whole numbers, radius to three decimals.
                            // A centre of (100.4, 199.6) matches a main centre of (100, 200), and
                            // radius 30.0004 matches 30.0001.
                            if (XMLObjects.Main.curFile_XML.arcsBundleCount > 0)
                            {
                                int n2 = 1;
                                bool stopme = false;
                                int count3 = 0;
                                do
                                {
                                    count3++;
                                    if (XMLObjects.Main.curFile_XML.objectType2[count3] == Common.Variables.XMLObjectType2.arcsbundle)
                                    {
                                        XMLObjects.Functions.fromObjectToValues(count3, false, n2);
                                        int region = XMLObjects.Main.tempObject[n2].region;
                                        if (region > 0 && XMLObjects.Main.curFile_XML.regionWrong[region] == false)
                                        {
                                            int count4 = 0;
                                            do
                                            {
                                                count4++;

                                                if (Math.Round(XMLObjects.Main.tempObject[n2].arcCircle_vals[count4, 1], 0) == Math.Round(XMLObjects.Main.curFile_XML.revolvePreValsMainCoords[1], 0) &&
                                                    Math.Round(XMLObjects.Main.tempObject[n2].arcCircle_vals[count4, 2], 0) == Math.Round(XMLObjects.Main.curFile_XML.revolvePreValsMainCoords[2], 0) &&
                                                    Math.Round(XMLObjects.Main.tempObject[n2].arcCircle_vals[count4, 3], 3) == Math.Round(radiiValidNew[1], 3))
                                                {
                                                    stopme = true;
                                                    break;
                                                }
                                            }
                                            while (count4 < XMLObjects.Main.tempObject[n2].arcCircle_count);
                                        }

                                        if (stopme == true)
                                        {
                                            break;
                                        }
                                    }
                                }
                                while (count3 < XMLObjects.Main.curFile_XML.object2Count);
                                // A match replaces the result with one radius of 0, so the row is
                                // still written but holds 0 instead of the arc's radius.
                                if (stopme == true)
                                {
                                    radiiValidNew[0] = 1;
                                    radiiValidNew[1] = 0;
                                }
                            }
                        }
                        if (radiiValidNew[0] > 0)
                        {
                            // Kept by reference as the previous row for the next call.
                            lastRadii = radiiValidNew;
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot + 1;
                            n = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot;
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, 0] = height;
                            // str joins the row's radii with "*", so radii 5 and 12 give "5*12";
                            // it is stored by position in the current pass, so the downward pass
                            // overwrites entries left at the same positions by the upward pass.
                            string str = "";
                            int i = 0;
                            do
                            {
                                i++;
                                // Each returned radius goes to the next column of row n, in
                                // returned order.
                                XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n] + 1;
                                f = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLocal[n];
                                XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[n, f] = radiiValidNew[i];
                                if (i == 1)
                                {
                                    str = radiiValidNew[i].ToString();
                                }
                                else
                                {
                                    str = str + "*" + radiiValidNew[i].ToString();
                                }
                                // minRadius only moves down here; from a start of 0 or -1 positive
                                // radii cannot lower it, so it first gets a real value from the
                                // row-1 rule below.
                                if (radiiValidNew[i] < minRadius)
                                {
                                    minRadius = radiiValidNew[i];
                                }
                            }
                            while (i < radiiValidNew[0]);

                            // After the loop i equals the count, so this is the row's last radius.
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLastRadius = radiiValidNew[i];
                            XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexLastRadiiGoingUp[count2] = str;
                        }
                        // While the table holds exactly one row, minRadius is re-read from that
                        // row's first radius on every step, with 0 mapped to -1; a first row of 12
                        // gives 12, and a later stored 8 then lowers it to 8.
                        if (XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplexTot == 1)
                        {
                            minRadius = XMLObjects.Main.curRevolve_XML.revolveCalcsSortComplex[1, 1];
                            if (minRadius == 0)
                            {
                                minRadius = -1;
                            }
                        }
                    }
                    while (count2 < validHeightsCount);
                    // After the first pass the main circle is no longer offered to
                    // allExternalRadiiGivenHeight.
                    MainCircleOkay = false;
                    count++;
                }
                while (count < 3);
            }
        }
    }
}
