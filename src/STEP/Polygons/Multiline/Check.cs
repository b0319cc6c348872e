/*
 * Validates the coordinate strings of the multiline steps held in the shared
 * STEP.Main.curFile_STEP, with one check per sub type and one combined check. Each check reads
 * multiLines[step, line, point], where step is usually the current multiLinesCount, line runs from
 * 1 to 4 and point is 1 or 2. It parses each string with valsInStraightString and compares
 * elements 1 and 2 of the results through comparingSimilarVals. A check returns false at its first
 * failed test and true otherwise. The sub type 4 check also clears the shared multiline state at
 * step 4, so code that reads multiLines afterwards finds it null.
 */
using System.Windows.Forms;
using XML;
using Common;

namespace STEP.Polygons.Multiline
{
    //6.2. The Multiline class
    class Check
    {
        // 6.2.1. Check function
        public static bool multiLinePreCheck_subType1()
        {
            // Checks the current step as sub type 1; val is never changed, so false comes only
            // from an early return.
            bool val = true;
            {
                double[] val1 = null;
                double[] val2 = null;

                //checking coordinates     1.1. sub type 1
                if (1 == STEP.Main.curFile_STEP.multiLinesCount)
                {
                    val1 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 1]);
                    val2 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 2]);
                    if (Common.Functions.comparingSimilarVals(val1[1], val2[1], 0.985) && Common.Functions.comparingSimilarVals(val1[2], val2[2], 0.985))
                    {
                        return false;
                    }
                }
                else if (1 < STEP.Main.curFile_STEP.multiLinesCount)
                {
                    double[] val3 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount - 1, 1, 2]);
                    val1 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 1]);
                    if (!Common.Functions.comparingSimilarVals(val1[1], val3[1], 0.99) || !Common.Functions.comparingSimilarVals(val1[2], val3[2], 0.99))
                    {
                        return false;
                    }
                }

                //checking coordinates     1.2. sub type 1
                val1 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 1]);
                val2 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 2]);
                int linesCount = 1;
                do
                {
                    linesCount++;
                    double[] val3 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, linesCount, 1]);
                    double[] val4 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, linesCount, 2]);
                    if (2 == linesCount)
                    {
                        if (!Common.Functions.comparingSimilarVals(val3[1], val2[1], 0.99) || !Common.Functions.comparingSimilarVals(val3[2], val2[2], 0.99))
                        {
                            return false;
                        }
                        if (!Common.Functions.comparingSimilarVals(val4[1], val2[1], 0.99) || !Common.Functions.comparingSimilarVals(val4[2], val2[2], 0.99))
                        {
                            return false;
                        }
                    }
                    else if (3 == linesCount)
                    {
                        if (!Common.Functions.comparingSimilarVals(val3[1], val1[1], 0.99) || !Common.Functions.comparingSimilarVals(val3[2], val1[2], 0.99))
                        {
                            return false;
                        }
                        if (!Common.Functions.comparingSimilarVals(val4[1], val2[1], 0.99) || !Common.Functions.comparingSimilarVals(val4[2], val2[2], 0.99))
                        {
                            return false;
                        }
                    }
                    else if (4 == linesCount)
                    {
                        if (!Common.Functions.comparingSimilarVals(val3[1], val1[1], 0.99) || !Common.Functions.comparingSimilarVals(val3[2], val1[2], 0.99))
                        {
                            return false;
                        }
                        if (!Common.Functions.comparingSimilarVals(val4[1], val1[1], 0.99) || !Common.Functions.comparingSimilarVals(val4[2], val1[2], 0.99))
                        {
                            return false;
                        }
                    }
                } while (!(4 <= linesCount));
            }
            return val;
        }

        //2. Adding a pre check for the multiline option - Case type 2 
        public static bool multiLinePreCheck_subType2()
        {
            bool val = true;
            {
                double[] val1 = null;
                double[] val2 = null;

                //checking coordinates     1.1. sub type 2
                if (1 == STEP.Main.curFile_STEP.multiLinesCount)
                {
                    val1 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 1]);
                    val2 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 2]);
                    if (Common.Functions.comparingSimilarVals(val1[1], val2[1], 0.985) && Common.Functions.comparingSimilarVals(val1[2], val2[2], 0.985))
                    {
                        return false;
                    }
                }
                else if (1 < STEP.Main.curFile_STEP.multiLinesCount)
                {
                    double[] val3 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount - 1, 1, 1]);
                    val1 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 2]);
                    if (!Common.Functions.comparingSimilarVals(val1[1], val3[1], 0.99) || !Common.Functions.comparingSimilarVals(val1[2], val3[2], 0.99))
                    {
                        return false;
                    }
                }

                //checking coordinates     1.2. sub type 2
                val1 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 1]);
                // val2 is loaded here because the chaining branch sets only val1.
                val2 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 2]);
                int linesCount = 1;
                do
                {
                    linesCount++;
                    double[] val3 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, linesCount, 1]);
                    double[] val4 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, linesCount, 2]);

                    if (2 == linesCount)
                    {
                        if (!Common.Functions.comparingSimilarVals(val3[1], val1[1], 0.99) || !Common.Functions.comparingSimilarVals(val3[2], val1[2], 0.99))
                        {
                            return false;
                        }
                        if (!Common.Functions.comparingSimilarVals(val4[1], val1[1], 0.99) || !Common.Functions.comparingSimilarVals(val4[2], val1[2], 0.99))
                        {
                            return false;
                        }
                    }
                    else if (3 == linesCount)
                    {
                        if (!Common.Functions.comparingSimilarVals(val3[1], val2[1], 0.99) || !Common.Functions.comparingSimilarVals(val3[2], val2[2], 0.99))
                        {
                            return false;
                        }
                        if (!Common.Functions.comparingSimilarVals(val4[1], val1[1], 0.99) || !Common.Functions.comparingSimilarVals(val4[2], val1[2], 0.99))
                        {
                            return false;
                        }
                    }
                    else if (4 == linesCount)
                    {
                        if (!Common.Functions.comparingSimilarVals(val3[1], val2[1], 0.99) || !Common.Functions.comparingSimilarVals(val3[2], val2[2], 0.99))
                        {
                            return false;
                        }
                        if (!Common.Functions.comparingSimilarVals(val4[1], val2[1], 0.99) || !Common.Functions.comparingSimilarVals(val4[2], val2[2], 0.99))
                        {
                            return false;
                        }
                    }
                } while (!(4 <= linesCount));
            }
            return val;
        }

        //3. Adding a pre check for the multiline option - Case type 3  
        public static bool multiLinePreCheck_subType3()
        {
            // Checks sub type 3. Steps 2 and 4 pass without any test, and every other step count
            // goes through the line tests below.
            bool val = true;
            {
                double[] val1 = null;
                double[] val2 = null;

                if (STEP.Main.curFile_STEP.multiLinesCount == 2 || STEP.Main.curFile_STEP.multiLinesCount == 4)
                {
                    return true;
                }

                //checking coordinates     1.1. sub type 3
                val1 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 1]);
                val2 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 2]);
                if (!Common.Functions.comparingSimilarVals(val1[1], val2[1], 0.985) || !Common.Functions.comparingSimilarVals(val1[2], val2[2], 0.985))
                {
                    return false;
                }

                //checking coordinates     1.2. sub type 3
                int linesCount = 1;
                do
                {
                    linesCount++;
                    double[] val3 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, linesCount, 1]);
                    double[] val4 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, linesCount, 2]);
                    if (2 == linesCount)
                    {
                        if (Common.Functions.comparingSimilarVals(val3[1], val1[1], 0.99) && Common.Functions.comparingSimilarVals(val3[2], val1[2], 0.99))
                        {
                            return false;
                        }
                        if (!Common.Functions.comparingSimilarVals(val4[1], val1[1], 0.99) || !Common.Functions.comparingSimilarVals(val4[2], val1[2], 0.99))
                        {
                            return false;
                        }
                    }
                    else if (3 == linesCount)
                    {
                        double[] val5 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 2, 1]);
                        if (!Common.Functions.comparingSimilarVals(val3[1], val5[1], 0.99) || !Common.Functions.comparingSimilarVals(val3[2], val5[2], 0.99))
                        {
                            return false;
                        }
                        if (!Common.Functions.comparingSimilarVals(val4[1], val5[1], 0.99) || !Common.Functions.comparingSimilarVals(val4[2], val5[2], 0.99))
                        {
                            return false;
                        }
                    }
                    else if (4 == linesCount)
                    {
                        double[] val5 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 3, 1]);
                        if (!Common.Functions.comparingSimilarVals(val3[1], val5[1], 0.99) || !Common.Functions.comparingSimilarVals(val3[2], val5[2], 0.99))
                        {
                            return false;
                        }
                        if (!Common.Functions.comparingSimilarVals(val4[1], val1[1], 0.99) || !Common.Functions.comparingSimilarVals(val4[2], val1[2], 0.99))
                        {
                            return false;
                        }
                    }
                } while (!(4 <= linesCount));
            }
            return val;
        }

        //4. Adding a pre check for the multiline option - Case type 4     //4_20200424_1 start
        public static bool multiLinePreCheck_subType4()
        {
            // Checks sub type 4. Steps 1 and 3 get the single-line test and then the line tests,
            // steps 2 and 4 pass at once, and any other step count goes straight to the line
            // tests.
            bool val = true;
            {
                double[] val1 = null;
                double[] val2 = null;

                if (STEP.Main.curFile_STEP.multiLinesCount == 1 || STEP.Main.curFile_STEP.multiLinesCount == 3)
                {
                    //checking coordinates     1.1. sub type 4
                    val1 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 1]);
                    val2 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 2]);
                    if (Common.Functions.comparingSimilarVals(val1[1], val2[1], 0.985) && Common.Functions.comparingSimilarVals(val1[2], val2[2], 0.985))
                    {
                        return false;
                    }
                }
                else if (STEP.Main.curFile_STEP.multiLinesCount == 2 || STEP.Main.curFile_STEP.multiLinesCount == 4)
                {
                    // Step 4 ends the sequence: the sub type and step count go to 0 and multiLines
                    // to null before true is returned, so multiLines must be set again before
                    // anything indexes it.
                    if (STEP.Main.curFile_STEP.multiLinesCount == 4)
                    {
                        STEP.Main.curFile_STEP.multiLineCurSubType = 0;
                        STEP.Main.curFile_STEP.multiLinesCount = 0;
                        STEP.Main.curFile_STEP.multiLines = null;
                    }
                    return true;
                }

                //checking coordinates     1.2. sub type 4
                val1 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 1]);
                val2 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, 1, 2]);
                int linesCount = 1;
                do
                {
                    linesCount++;
                    double[] val3 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, linesCount, 1]);
                    double[] val4 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[STEP.Main.curFile_STEP.multiLinesCount, linesCount, 2]);
                    if (2 == linesCount)
                    {
                        if (!Common.Functions.comparingSimilarVals(val3[1], val4[1], 0.99) || !Common.Functions.comparingSimilarVals(val3[2], val4[2], 0.99))
                        {
                            return false;
                        }

                    }
                    else if (3 == linesCount)
                    {
                        if (!Common.Functions.comparingSimilarVals(val3[1], val1[1], 0.99) || !Common.Functions.comparingSimilarVals(val3[2], val1[2], 0.99))
                        {
                            return false;
                        }
                        if (!Common.Functions.comparingSimilarVals(val4[1], val2[1], 0.99) || !Common.Functions.comparingSimilarVals(val4[2], val2[2], 0.99))
                        {
                            return false;
                        }
                    }
                    else if (4 == linesCount)
                    {
                        if (!Common.Functions.comparingSimilarVals(val3[1], val1[1], 0.99) || !Common.Functions.comparingSimilarVals(val3[2], val1[2], 0.99))
                        {
                            return false;
                        }
                        if (!Common.Functions.comparingSimilarVals(val4[1], val1[1], 0.99) || !Common.Functions.comparingSimilarVals(val4[2], val1[2], 0.99))
                        {
                            return false;
                        }
                    }
                } while (!(4 <= linesCount));
            }
            return val;
        }

        //5. Case type 5
        public static bool allInOnePreCheck()
        {
            bool val = true;
            {
                //5.0. Organizing the values
                double[,] valsInMLine = new double[5, 3];
                int count = 1;

                double[] bottomRight = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[1, 3, 2]);
                valsInMLine[count, 1] = bottomRight[1];
                valsInMLine[count, 2] = bottomRight[2];

                double[] bottomLeft = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[1, 3, 1]);
                count++;
                valsInMLine[count, 1] = bottomLeft[1];
                valsInMLine[count, 2] = bottomLeft[2];

                double[] topLeft = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[1, 1, 2]);
                count++;
                valsInMLine[count, 1] = topLeft[1];
                valsInMLine[count, 2] = topLeft[2];

                double[] topRight = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[1, 1, 1]);
                count++;
                valsInMLine[count, 1] = topRight[1];
                valsInMLine[count, 2] = topRight[2];

                //5.1.	Points on the multiline are too similar
                int count1 = 0;
                // The nested loops compare each pair of rows once. count1 runs from 1 to 3 and
                // count2 from count1+1 to 4, giving the six pairs (1,2), (1,3), (1,4), (2,3),
                // (2,4) and (3,4). Any pair similar in both columns at 0.99 fails the check.
                do
                {
                    count1++;
                    int count2 = count1;
                    do
                    {
                        count2++;
                        if (Common.Functions.comparingSimilarVals(valsInMLine[count1, 1], valsInMLine[count2, 1], 0.99) && Common.Functions.comparingSimilarVals(valsInMLine[count1, 2], valsInMLine[count2, 2], 0.99))
                        {
                            return false;
                        }
                    } while (!(4 <= count2));
                } while (!(3 <= count1));

                //5.2.	Reducing the region coordinates after ending the multiline case
                count1 = 0;
                do
                {
                    count1++;     //4_20200627_1 start
                    switch (count1)
                    {
                        case 1:
                            //top right is okay
                            break;
                        case 3:
                            //bottom left is okay
                            break;
                        default:
                            double[] val1 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[1, count1, 1]);
                            double[] val2 = Common.Functions.valsInStraightString(STEP.Main.curFile_STEP.multiLines[1, count1, 2]);
                            if (2 == count1)
                            {
                                if (!Common.Functions.comparingSimilarVals(val1[1], topRight[1], 0.99) || !Common.Functions.comparingSimilarVals(val1[2], topRight[2], 0.99))
                                {
                                    return false;
                                }
                                if (!Common.Functions.comparingSimilarVals(val2[1], bottomLeft[1], 0.99) || !Common.Functions.comparingSimilarVals(val2[2], bottomLeft[2], 0.99))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                if (4 == count1)
                                {
                                    if (!Common.Functions.comparingSimilarVals(val1[1], topLeft[1], 0.99) || !Common.Functions.comparingSimilarVals(val1[2], topLeft[2], 0.99))
                                    {
                                        return false;
                                    }
                                    if (!Common.Functions.comparingSimilarVals(val2[1], bottomRight[1], 0.99) || !Common.Functions.comparingSimilarVals(val2[2], bottomRight[2], 0.99))
                                    {
                                        return false;
                                    }
                                }
                            }
                            break;
                    }
                } while (!(4 <= count1));
            }
            // Reaching this line means every pair was distinct and both connecting lines matched.
            return val;
        }
    }
}
