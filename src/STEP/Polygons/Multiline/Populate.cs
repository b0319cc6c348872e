/*
 * Turns entries collected in STEP.Main.curFile_STEP.multiLines into four chained straights in
 * XML.XMLObjects.Main.tempObject[tempVar].straights, where column 1 holds a straight's start and
 * column 2 its end. Each method carries one straight's end into the next straight's start through
 * baseStraight, then sets the last end to straights[1,1], so the rows close into a loop. The
 * subtype methods choose which multiLines cells become corners and return whether they wrote
 * anything. populateTempArrays_allInOne restarts the temporary object first and writes with no
 * count check.
 */
namespace STEP.Polygons.Multiline
{
    internal class Populate
    {
        /// <summary>
        /// Appends four straights after the current straightsCount from cells [k,1,1] of entries 4,
        /// 3, 2 and 1. Returns false and writes nothing when there are fewer than three entries.
        /// </summary>
        public static bool populateTempArrays_subType1(int tempVar)
        {
            bool allRight = false;

            if (STEP.Main.curFile_STEP.multiLinesCount >= 3)
            {
                allRight = true;
                string baseStraight = "";
                // k starts at 5 so the first pass decrements it to 4 and takes the k == 4 branch.
                // Passes then run entry 4 to 3 (the branch drops k to 3 before the end is read), 3
                // to 2, 2 to 1, and 1 to index 0, and the loop stops when k reaches 0.
                int k = 5;
                do
                {
                    k = k - 1;
                    XML.XMLObjects.Main.tempObject[tempVar].straightsCount = XML.XMLObjects.Main.tempObject[tempVar].straightsCount + 1;
                    if (k == 4)
                    {
                        XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 1] = STEP.Main.curFile_STEP.multiLines[k, 1, 1];
                        k--;
                    }
                    else
                    {
                        // After the first pass, each start is the previous end held in
                        // baseStraight, so consecutive straights share a point.
                        XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 1] = baseStraight;
                    }
                    XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 2] = STEP.Main.curFile_STEP.multiLines[k, 1, 1];
                    baseStraight = XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 2];
                } while (k > 0);

                // Replaces the last end, the value read from index 0, with straights[1,1], closing
                // the chain; that is this call's first row only when straightsCount started at 0.
                XML.XMLObjects.Main.tempObject[tempVar].straights[XML.XMLObjects.Main.tempObject[tempVar].straightsCount, 2] =
                    XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];

                // With exactly three entries, row 1's start and row 4's end both become
                // multiLines[3,1,2], replacing the entry-4 value read in the first pass.
                if (STEP.Main.curFile_STEP.multiLinesCount == 3)
                {
                    XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1] = STEP.Main.curFile_STEP.multiLines[3, 1, 2];
                    XML.XMLObjects.Main.tempObject[tempVar].straights[4, 2] = STEP.Main.curFile_STEP.multiLines[3, 1, 2];
                }
            }
            return allRight;
        }

        /// <summary>
        /// Writes rows 1 to 4 directly from cells [1,1,1], [1,2,1], [3,1,1] and [3,2,1], and sets
        /// straightsCount to 4 instead of adding to it. Entry 2 is never read. Returns true only
        /// for exactly three entries.
        /// </summary>
        public static bool populateTempArrays_subType3(int tempVar)
        {
            bool allRight = false;

            if (STEP.Main.curFile_STEP.multiLinesCount == 3)
            {
                allRight = true;
                int straightCurNr = 1;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 1] = STEP.Main.curFile_STEP.multiLines[1, 1, 1];
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2] = STEP.Main.curFile_STEP.multiLines[1, 2, 1];
                string baseStraight = XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2];
                straightCurNr++;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 1] = baseStraight;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2] = STEP.Main.curFile_STEP.multiLines[3, 1, 1];
                baseStraight = XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2];
                straightCurNr++;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 1] = baseStraight;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2] = STEP.Main.curFile_STEP.multiLines[3, 2, 1];
                baseStraight = XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2];
                straightCurNr++;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 1] = baseStraight;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
                XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;
            }
            else if (STEP.Main.curFile_STEP.multiLinesCount == 4)
            {
                // Four entries clear the multiline subtype, count and array, so multiLines is null
                // after this call and false is returned. Other counts return false with no change.
                STEP.Main.curFile_STEP.multiLineCurSubType = 0;
                STEP.Main.curFile_STEP.multiLinesCount = 0;
                STEP.Main.curFile_STEP.multiLines = null;
                allRight = false;
            }
            return allRight;
        }

        /// <summary>
        /// Same shape as populateTempArrays_subType3, but the corners are [1,1,2], [1,1,1], [3,1,2]
        /// and [3,1,1], taking each entry's cells in the order 2 then 1.
        /// </summary>
        public static bool populateTempArrays_subType4(int tempVar)
        {
            bool allRight = false;

            if (STEP.Main.curFile_STEP.multiLinesCount == 3)
            {
                allRight = true;
                int straightCurNr = 1;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 1] = STEP.Main.curFile_STEP.multiLines[1, 1, 2];
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2] = STEP.Main.curFile_STEP.multiLines[1, 1, 1];
                string baseStraight = XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2];
                straightCurNr++;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 1] = baseStraight;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2] = STEP.Main.curFile_STEP.multiLines[3, 1, 2];
                baseStraight = XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2];
                straightCurNr++;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 1] = baseStraight;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2] = STEP.Main.curFile_STEP.multiLines[3, 1, 1];
                baseStraight = XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2];
                straightCurNr++;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 1] = baseStraight;
                XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
                XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;
            }
            else if (STEP.Main.curFile_STEP.multiLinesCount == 4)
            {
                STEP.Main.curFile_STEP.multiLineCurSubType = 0;
                STEP.Main.curFile_STEP.multiLinesCount = 0;
                STEP.Main.curFile_STEP.multiLines = null;
                allRight = false;
            }
            return allRight;
        }

        /// <summary>
        /// Restarts the temporary object before any write. It then builds four rows from entry 1
        /// alone, with corners [1,3,1], [1,3,2], [1,1,2] and [1,1,1], and closes on row 1's start.
        /// </summary>
        public static void populateTempArrays_allInOne(int tempVar)
        {
            XML.Running.Current_OBJECT.restart(tempVar);
            int straightCurNr = 1;
            XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 1] = STEP.Main.curFile_STEP.multiLines[1, 3, 1];
            XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2] = STEP.Main.curFile_STEP.multiLines[1, 3, 2];
            string baseStraight = XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2];
            straightCurNr++;
            XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 1] = baseStraight;
            XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2] = STEP.Main.curFile_STEP.multiLines[1, 1, 2];
            baseStraight = XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2];
            straightCurNr++;
            XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 1] = baseStraight;
            XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2] = STEP.Main.curFile_STEP.multiLines[1, 1, 1];
            baseStraight = XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2];
            straightCurNr++;
            XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 1] = baseStraight;
            XML.XMLObjects.Main.tempObject[tempVar].straights[straightCurNr, 2] = XML.XMLObjects.Main.tempObject[tempVar].straights[1, 1];
            XML.XMLObjects.Main.tempObject[tempVar].straightsCount = 4;
        }
    }
}
